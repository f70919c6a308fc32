/*
 * Shows a stored compliance report as a PDF in a Telerik PDF viewer, and writes an audit log entry
 * when the viewer's own save or print toolbar button is clicked. DisplayComplianceReport loads the
 * report by id, builds and stores the PDF first if none is stored yet, and keeps the report's
 * name. OnLoaded finds the toolbar buttons and attaches the click handlers, which put that name
 * into the audit entries they write.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Authentication;
using Database.Model;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace QuaveTix.Views.Data.ComplianceReport
{

	/// <summary>
	/// Interaction logic for ViewComplianceReport.xaml
	/// </summary>
	public partial class ViewComplianceReport : UserControl
	{
        /// <summary>
        /// The viewer toolbar's built-in buttons. Each stays null until it is found, so later
        /// Loaded events neither search again nor attach a second handler.
        /// </summary>
        private RadButton PdfViewerToolBarSaveButton { get; set; }
	    private RadButton PdfViewerToolBarPrintButton { get; set; }

	    /// <summary>
	    /// Name of the report from the latest DisplayComplianceReport call, or null when that id
	    /// matched no report.
	    /// </summary>
	    private string ComplianceReportNameForAuditLog { get; set; }

	    public ViewComplianceReport()
	    {
	        InitializeComponent();
	        // The lookup waits for Loaded because the toolbar's template children are searched for
	        // only then.
	        Loaded += OnLoaded;
	    }

	    private void OnLoaded(object sender, RoutedEventArgs e)
	    {
	        if (PdfViewerToolBarSaveButton == null)
	        {
	            // The button is matched by its template part name. If no match is found, the
	            // property stays null and the search runs again on the next Loaded event.
	            var button = PdfViewerToolBar.ChildrenOfType<RadButton>().FirstOrDefault(i => i.Name == "PART_SaveButton");
	            if (button != null)
	            {
	                PdfViewerToolBarSaveButton = button;
	                PdfViewerToolBarSaveButton.Click += PdfViewerToolBarSaveButtonOnClick;
	            }
	        }

	        if (PdfViewerToolBarPrintButton == null)
	        {
	            var button = PdfViewerToolBar.ChildrenOfType<RadButton>().FirstOrDefault(i => i.Name == "PART_PrintButton");
	            if (button != null)
	            {
	                PdfViewerToolBarPrintButton = button;
	                PdfViewerToolBarPrintButton.Click += PdfViewerToolBarPrintButtonOnClick;
	            }
	        }
	    }

        private void PdfViewerToolBarSaveButtonOnClick(object sender, RoutedEventArgs e)
	    {
	        // The message comes from a resource format string filled with the report name. The
	        // time is recorded in UTC.
	        var auditLog = new Database.Model.AuditLog
            {
                Identifier = string.Format((string)FindResource("AuditLog_Compliance_Report_Saved"), ComplianceReportNameForAuditLog),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            };            
	        DatabaseHelper.Record(auditLog);	        
	    }

	    private void PdfViewerToolBarPrintButtonOnClick(object sender, RoutedEventArgs e)
	    {
            var auditLog = new Database.Model.AuditLog
            {
                Identifier = string.Format((string)FindResource("AuditLog_Compliance_Report_Printed"), ComplianceReportNameForAuditLog),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow
            };            
            DatabaseHelper.Record(auditLog);            
	    }

	    private void PdfViewer_OnDocumentChanged(object sender, DocumentChangedEventArgs e)
	    {
	        // Every newly loaded document is fitted to the viewer's width.
	        PdfViewer.CommandDescriptors.FitToWidthCommandDescriptor.Command.Execute(null);
	    }

	    public void DisplayComplianceReport(int complianceReportId)
	    {
	        using (var db = new ConfigDbContext())
	        {
	            var complianceReport = db.ComplianceReports.SingleOrDefault(c => c.ComplianceReportId == complianceReportId);
                // The name is set before the null check, so a missing report clears the previous
                // name rather than leaving it for later audit entries.
                ComplianceReportNameForAuditLog = complianceReport?.Name; 
	            if (complianceReport == null)
	            {
	                PdfViewer.DocumentSource = null;
                    return;
	            }

	            // When no PDF is stored, one is generated and saved through this context, so later
	            // views reuse the stored bytes.
	            if (complianceReport.GeneratedPdf == null)
	            {
	                var doc = QuaveTix.ComplianceReport.GenerateComplianceReportDocument(complianceReport);
	                QuaveTix.ComplianceReport.GenerateComplianceReportPdf(complianceReport, doc);
                    db.SaveChanges();
	            }

	            // This is checked again because generating the PDF can still leave GeneratedPdf
	            // null.
	            if (complianceReport.GeneratedPdf != null)
	            {
	                var stream = new System.IO.MemoryStream(complianceReport.GeneratedPdf);
	                PdfViewer.DocumentSource = new PdfDocumentSource(stream);
	            }
	            else
	            {
	                // The viewer is cleared so it does not keep showing an earlier report next to
	                // the failure message.
	                PdfViewer.DocumentSource = null;

	                var confirmationDialog = new ConfirmationDialog()
	                {
	                    MessageText = (string)TryFindResource("Message_Compliance_Report_Creation_Fail")
	                };
	                TelerikRadWindowExt.ShowConfirmationDialogOverlay(confirmationDialog);
	            }
	        }
	    }
	}
}
