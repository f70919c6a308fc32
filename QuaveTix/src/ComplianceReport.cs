/*
 * Builds a Telerik report of per-location cleanroom compliance data and turns a rendered report
 * into a PDF. The constructor takes one example certification and uses its concrete type, grade
 * and room state to choose units, visible columns, a footer code and header text. It writes
 * Telerik expression strings that have the current thread's culture name baked in, and fills
 * labels from WPF application resources. Two ItemDataBound handlers colour the pass/fail cell and
 * swap in a user logo at render time. The static GenerateComplianceReportPdf renders a finished
 * report document to PDF, adds info entries with PdfSharp, and stores the bytes and a UTC
 * timestamp on the database model.
 */
namespace QuaveTix {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using Telerik.Reporting.Processing;
    using BrivaTia.Communication;
    using QuaveTix.Helpers;
    using QuaveTix.CleanRoomStandards;
    using QuaveTix.Authentication;
    using System.Globalization;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    ///A report that displays Compliance Report instruments
    /// </summary>
    public partial class ComplianceReport : Telerik.Reporting.Report {
        /// <summary>
        /// Indicator used to append additional text to the compliance report footer.
        /// Each of the below should correspond with a Telerik Textbox control on the report
        /// and is not applicable to locations which have not yet had their report generated.
        /// </summary>
        private enum ComplianceReportFooter {
            /// <summary>
            /// The numeric values (None = 0, then 1, 2) reach the Errors expression as plain
            /// integers, so reordering or inserting members changes what that expression receives.
            /// </summary>
            None,
            Footer_EU_GMP_2022_Custom_Alarm_Limit,
            Footer_EU_GMP_2022_Grade_D
        }

        /// <summary>
        /// Fresh Compliance Report including not-yet-completed locations
        /// </summary>
        /// <param name="exampleCertification"></param>
        public ComplianceReport(CertBase exampleCertification) {
            // The text boxes assigned below are created by InitializeComponent, so it must run
            // before any of them is touched.
            InitializeComponent();
            // Telerik sadly seems not to grab the default font properly.
            this.Style.Font.Name = "Arial Unicode MS";
            // The culture name is read once, here, and embedded as a string literal, so formatting
            // follows the thread that built the report, not the one rendering it; for de-DE this
            // yields = FormatWithCulture("de-DE", "{0:N3}", MinSampleVolumeLimit). The doubled
            // braces escape to single ones, and nameof yields only the last identifier, so the
            // data field must carry exactly that property name.
            this.MinSampleVolume.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N3}}\", {nameof(ComplianceDatum.Location.MinSampleVolumeLimit)})";
            this.TargetConcentrationLimit.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:0.##}}\", {nameof(ComplianceDatum.Location.TargetConcentrationLimit)})";
            // Now() is a Telerik function evaluated when the report is processed, so the date
            // shown is the render time, not the construction time.
            this.ReportDateValue.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0}}\", Now())";
            this.SampleCount.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0}}\", {nameof(ComplianceDatum.Location.SampleCount)})";
            this.SampleVolume.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N3}}\", {nameof(ComplianceDatum.Location.SampleVolume)})";
            this.SampleAverage.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", {nameof(ComplianceDatum.Location.RawSampleAverage)})";
            this.AverageConcentration.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", {nameof(ComplianceDatum.Location.ConcentrationAverage)})";

            //nest iff & strings, but due to limitations of nested string support in Telerik expressions, only built-in string functions can be used here
            this.Mean.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IsNull(Avg({nameof(ComplianceDatum.Location.ConcentrationAverage)}), 'N/A'))";
            // These aggregates run over ConcentrationAverage across the data rows, and IsNull
            // shows 'N/A' in place of a null aggregate.
            this.Minimum.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IsNull(Min({nameof(ComplianceDatum.Location.ConcentrationAverage)}), 'N/A'))";
            this.Maximum.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IsNull(Max({nameof(ComplianceDatum.Location.ConcentrationAverage)}), 'N/A'))";
            // A not-a-number deviation is not null, so IsNull alone would print it; comparing its
            // CStr form to 'NaN' shows 'N/A' for that case too, while IsNull still covers a null
            // result.
            this.StandardDeviation.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IIf(CStr(StDev({nameof(ComplianceDatum.Location.ConcentrationAverage)})) = 'NaN', 'N/A', IsNull(StDev({nameof(ComplianceDatum.Location.ConcentrationAverage)}), 'N/A')))";

            // Standard error is StDev divided by the square root of the row count; a deviation of
            // 4.0 over 4 locations gives 4.0 / 2 = 2.0. Only the NaN case is mapped to 'N/A' here.
            this.StandardError.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IIf(CStr(StDev({nameof(ComplianceDatum.Location.ConcentrationAverage)}) / Sqrt(Count({nameof(ComplianceDatum.Location.ConcentrationAverage)}))) = 'NaN', 'N/A', StDev({nameof(ComplianceDatum.Location.ConcentrationAverage)}) / Sqrt(Count({nameof(ComplianceDatum.Location.ConcentrationAverage)}))))";

            this.Samples95UCL.Value = $"= FormatWithCulture(\"{Thread.CurrentThread.CurrentCulture.Name}\", \"{{0:N1}}\", IsNull({nameof(ComplianceDatum.Location.Samples95Ucl)}, 'N/A'))";

            // An exact type comparison, so a class derived from Fed209E takes the non-Fed209E
            // branch and gets litre and p/m³ units.
            bool isFed209E = exampleCertification.GetType() == typeof(Fed209E);
            string concentrationUnit = isFed209E ? "ft³" : "L";
            string concentrationLabelUnit = isFed209E ? "p/ft³" : "p/m³";

            //add appropriate visible columns
            AirFlow.Visible = isFed209E;
            // The airflow value and its label are shown only for Fed209E certifications.
            AirFlowLabel.Visible = isFed209E;

            string CertificationTypeLabel = exampleCertification.RoomType;
            // Only the exact text "EU GMP" gets the year suffix; the resulting label also feeds
            // the target-limit column header further down.
            if (exampleCertification.RoomType == "EU GMP") {
                CertificationTypeLabel = "EU GMP: 2008";
            }

            this.CertificationType.Value = CertificationTypeLabel;
            this.ClassOrGrade.Value = exampleCertification.GetGradeLookup();

            var footerType = ComplianceReportFooter.None;
            // The footer code depends on the grade-with-status lookup: "A" or "B-AR" selects the
            // custom-alarm footer, "D" counts only when the room state is "in-operation", and
            // anything else, such as D at rest, leaves None.
            if (exampleCertification is EuGmp2022 euGmp2022) {
                if (euGmp2022.GetGradeLookupWithRoomStatus() == "A" || euGmp2022.GetGradeLookupWithRoomStatus() == "B-AR") {
                    footerType = ComplianceReportFooter.Footer_EU_GMP_2022_Custom_Alarm_Limit;
                }
                else if (euGmp2022.GetGradeLookupWithRoomStatus() == "D" && euGmp2022.RoomState == "in-operation") {
                    footerType = ComplianceReportFooter.Footer_EU_GMP_2022_Grade_D;
                }
            }
            // The footer code is passed as an integer literal; for grade A this ends in ", 1)".
            Errors.Value = $"= ConcatenateComplianceErrors(CertificationFailures, DataFailures, Samples95Ucl, {(int)footerType})";

            //manual unit conversion
            var roomArea = exampleCertification.RoomArea;
            var roomAreaUnits = exampleCertification.RoomAreaUnits;

            // Conversion happens only for non-Fed209E certifications stored in ft²; 1076.391041671
            // ft² becomes 100.000 m². Fed209E keeps its stored area and units unchanged.
            if (!isFed209E && exampleCertification.RoomAreaUnits == "ft²") {
                roomAreaUnits = "m²";
                roomArea /= 10.76391041671; //area is in ft², need to convert to m²
            }

            // N3 uses the current culture at construction time, matching the culture baked into
            // the expressions above.
            this.FloorArea.Value = roomArea.ToString("N3") + " " + roomAreaUnits;
            this.AirFlow.Value = exampleCertification.RoomAirflow;
            this.State.Value = exampleCertification.RoomState;

            // The resource is used as a format string whose placeholder receives the certification
            // label, class label and grade together, and the concentration unit is appended after
            // it.
            this.ColumnHeaderTargetConcentrationLimit.Value = string.Format((string)Application.Current.TryFindResource("Label_Target_Concentration_Limit"), CertificationTypeLabel + " " + exampleCertification.GetClassLabel + " " + exampleCertification.GetGradeLookup()) + " " + concentrationLabelUnit;
            // Three outcomes: a null IsLocationFailure shows an empty cell, true shows the Fail
            // resource text and false the Pass text. The texts are fixed into the expression now,
            // and PassFail_ItemDataBound compares against the same Fail resource, so the two must
            // stay in sync.
            this.PassFail.Value = $"= iif(IsLocationFailure is null, \"\", iif(IsLocationFailure = true, \"{Application.Current.TryFindResource("Label_Compliance_Report_Fail")}\", \"{Application.Current.TryFindResource("Label_Compliance_Report_Pass")}\"))";
            // CInt turns each row's flag into 0 or 1, so the maximum exceeds 0 as soon as any row
            // has a particle-size failure, and the whole classification then reads Fail.
            this.Classification.Value = $"= iif(Max(CInt(IsParticleSizeFailure)) > 0, \"{Application.Current.TryFindResource("Label_Compliance_Report_Fail")}\", \"{Application.Current.TryFindResource("Label_Compliance_Report_Pass")}\")";
            

            // TryFindResource returns null for a missing key, which leaves the label empty instead
            // of throwing.
            this.ReportNameLabel.Value = (string)Application.Current.TryFindResource("Label_Name");
            this.ReportDateLabel.Value = (string)Application.Current.TryFindResource("Label_Created_On");
            this.ReportStatusLabel.Value = (string)Application.Current.TryFindResource("Label_Status");
            this.ReportPageLabel.Value = (string)Application.Current.TryFindResource("Report_Generic_Page");
            this.ReportPageValue.Value = $"= PageNumber + ' {Application.Current.TryFindResource("Report_Generic_Page_X_of_X")} ' + PageCount";
            this.CertificationLabel.Value = (string)Application.Current.TryFindResource("Header_Certification");
            this.ClassOrGradeLabel.Value = exampleCertification.GetClassLabel;
            this.CreatedByLabel.Value = (string)Application.Current.TryFindResource("Label_Created_By");
            this.SampleDataStartLabel.Value = (string)Application.Current.TryFindResource("Label_Created_On");
            this.FloorAreaLabel.Value = (string)Application.Current.TryFindResource("Label_Floor_Area");
            this.AirFlowLabel.Value = (string)Application.Current.TryFindResource("Label_Airflow");
            this.StateLabel.Value = (string)Application.Current.TryFindResource("Label_Room_State");

            this.SampleDataStartLabel.Value = (string)Application.Current.TryFindResource("Label_Sample_Data_Start");
            this.SampleDataEndLabel.Value = (string)Application.Current.TryFindResource("Label_Sample_Data_End");

            this.ColumnHeaderSampleData.Value = (string)Application.Current.TryFindResource("Label_Sample_Data");
            this.ColumnHeaderInstruments.Value = (string)Application.Current.TryFindResource("Header_Instruments");
            this.ColumnHeaderLocation.Value = (string)Application.Current.TryFindResource("Header_Location");
            this.ColumnHeaderSamples.Value = (string)Application.Current.TryFindResource("Header_Samples");
            // The unit is combined with the resource through string.Format arguments, so a missing
            // resource only blanks its own part, e.g. " (L)".
            this.ColumnHeaderSampledVol.Value = string.Format("{0} ({1})", Application.Current.TryFindResource("Label_Min_Sampled_Vol"), concentrationUnit);
            this.ColumnHeaderSampleAvg.Value = (string)Application.Current.TryFindResource("Label_Sample_Avg");
            this.ColumnHeaderAverageNormalized.Value = string.Format("{0} {1}", Application.Current.TryFindResource("Label_Average"), concentrationLabelUnit);
            this.ColumnHeaderStatus.Value = (string)Application.Current.TryFindResource("Label_Status");
            this.ColumnHeaderMean.Value = (string)Application.Current.TryFindResource("Label_Mean");
            this.ColumnHeaderMinimum.Value = (string)Application.Current.TryFindResource("Label_Minimum");
            this.ColumnHeaderMaximum.Value = (string)Application.Current.TryFindResource("Label_Maximum");
            this.ColumnHeaderStandardDeviation.Value = (string)Application.Current.TryFindResource("Label_Standard_Deviation");
            this.ColumnHeaderStandardError.Value = (string)Application.Current.TryFindResource("Label_Standard_Error");
            this.ColumnHeader95UCL.Value = (string)Application.Current.TryFindResource("Label_95_UCL");
            this.ColumnHeaderMinSampleVolumeLimit.Value = string.Format("{0} ({1})", Application.Current.TryFindResource("Label_Min_Sample_Volume_Limit"), concentrationUnit);
            this.ColumnHeaderClassification.Value = (string)Application.Current.TryFindResource("Label_Classification");
            this.ColumnHeaderCertification.Value = (string)Application.Current.TryFindResource("Header_Certification");
            this.ColumnHeaderCleanroom.Value = (string)Application.Current.TryFindResource("Label_Cleanroom");

        }

        /// <summary>
        /// The sender is the processed item for one data row, so the colour is set per rendered
        /// cell. Any text other than the Fail label, including the empty text for a null result, is
        /// coloured dark green.
        /// </summary>
        private void PassFail_ItemDataBound(object sender, EventArgs e) {
            Telerik.Reporting.Processing.TextBox passfail = sender as Telerik.Reporting.Processing.TextBox;
            if(passfail is null) {
                return;
            }
            passfail.Style.Color = passfail.Text == (string)Application.Current.TryFindResource("Label_Compliance_Report_Fail") ? Color.Red : Color.DarkGreen;
        }

        /// <summary>
        /// The logo is replaced only when a user logo exists; otherwise the image set in the
        /// designer stays in place.
        /// </summary>
        private void pictureBoxLogo_ItemDataBound(object sender, EventArgs e) {
            Telerik.Reporting.Processing.PictureBox pictureBox = sender as Telerik.Reporting.Processing.PictureBox;
            if (pictureBox is null) {
                return;
            }
            var userLogo = WindowsFileManagement.GetUserProvidedLogo();
            if (userLogo is not null) {
                pictureBox.Image = userLogo;
            }
        }

        /// <summary>
        /// A null document clears any stored PDF but still stamps GeneratedOn. Otherwise, the
        /// GeneratedOn written into the metadata below is the value the model held on entry, and it
        /// is overwritten only after saving, so the embedded and stored timestamps can differ.
        /// </summary>
        public static void GenerateComplianceReportPdf(Database.Model.ComplianceReport complianceReport, IReportDocument complianceReportDocument) {
            if (complianceReportDocument is null) {
                complianceReport.GeneratedPdf = null;
                complianceReport.GeneratedOn = DateTime.UtcNow;
                return;
            }

            // This is renderred from the compliance report with the most updated data, but we don't have access
            // to it because instead we're passed the rendered report. This isn't a super big deal though because
            // the compliance report itself will not have changed since it was created if we're regenerating the
            // pdf from the database. (Although if we're updating it, then we're fine too because the metadata and
            // the report itself are being generated at roughly the same time.)
            byte[] bytes = new ReportProcessor().RenderReport("PDF", new InstanceReportSource() { ReportDocument = complianceReportDocument }, null).DocumentBytes;
            // PdfSharp reopens the rendered bytes so entries can be added to the document
            // information dictionary before saving again.
            using (MemoryStream inputMemoryStream = new(bytes.ToArray())) {
                // Open the document from memory, not by disk
                using (PdfDocument outputDocument = PdfReader.Open(inputMemoryStream)) {
                    // Add some metadata to the document
                    outputDocument.Info.Creator = (string)Application.Current.TryFindResource("Window_Title_Configuration_Manager");
                    outputDocument.Info.Author = AuthenticationService.Current.AuthenticatedUsername;
                    // Custom keys sit beside the standard Creator and Author entries, carrying the
                    // report's settings inside the file.
                    outputDocument.Info.Elements["/Name"] = new PdfString(complianceReport.Name);
                    outputDocument.Info.Elements["/CertificationType"] = new PdfString(complianceReport.CertificationType);
                    outputDocument.Info.Elements["/CertificationClassOrGrade"] = new PdfString(complianceReport.CertificationClassOrGrade);
                    // Invariant culture keeps the stored value independent of the user's locale:
                    // 12.5 is written as "12.5", never "12,5".
                    outputDocument.Info.Elements["/RoomArea"] = new PdfString(complianceReport.RoomArea.ToString(CultureInfo.InvariantCulture));
                    outputDocument.Info.Elements["/RoomAreaUnits"] = new PdfString(complianceReport.RoomAreaUnits);
                    outputDocument.Info.Elements["/RoomStatus"] = new PdfString(complianceReport.RoomStatus);
                    outputDocument.Info.Elements["/RoomAirFlow"] = new PdfString(complianceReport.RoomAirFlow);
                    // A null CSV stands for no filter, so the localized "all groups" and "all
                    // locations" labels are stored instead.
                    outputDocument.Info.Elements["/SampleGroupsCsv"] = new PdfString(complianceReport.SampleGroupsCsv ?? (string)Application.Current.TryFindResource("Label_All_Groups"));
                    outputDocument.Info.Elements["/SampleLocationsCsv"] = new PdfString(complianceReport.SampleLocationsCsv ?? (string)Application.Current.TryFindResource("Label_All_Locations"));
                    // The null-conditional call yields null when no start or end date is set.
                    outputDocument.Info.Elements["/DataStartDate"] = new PdfString(complianceReport.DataStartDate?.ToString(CultureInfo.InvariantCulture));
                    outputDocument.Info.Elements["/DataEndDate"] = new PdfString(complianceReport.DataEndDate?.ToString(CultureInfo.InvariantCulture));
                    outputDocument.Info.Elements["/GeneratedOn"] = new PdfString(complianceReport.GeneratedOn.ToString(CultureInfo.InvariantCulture));
                    outputDocument.Info.Elements["/GeneratedFrom"] = new PdfString(complianceReport.GeneratedFrom);

                    // Save the document...
                    using (MemoryStream outputMemoryStream = new()) {
                        outputDocument.Save(outputMemoryStream);
                        // The original rendered bytes are replaced, so the stored PDF is the copy
                        // that carries the metadata.
                        bytes = outputMemoryStream.ToArray();
                    }
                }
            }

            // The model is updated only after the PDF has been rendered, opened and saved; an
            // exception before this point leaves its previous PDF and timestamp in place.
            complianceReport.GeneratedPdf = bytes;
            complianceReport.GeneratedOn = DateTime.UtcNow;
        }
    }
}
