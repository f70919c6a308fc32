/*
 * Lets the user pick an Express database file named main.db3, imports it on a background task
 * behind a cancellable progress overlay, and then reports the result in a confirmation overlay.
 * The progress bar and the cancellation token go to DatabaseHelper.ImportFromExpress, so the
 * import can update progress and stop early. The overlay is hidden in finally on success,
 * cancellation and error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using Forms = System.Windows.Forms;
using Serilog;

namespace QuaveTix.Views.Data.DataImport
{
    public partial class DatabaseImportPanel
    {
        public DatabaseImportPanel()
        {
            InitializeComponent();
        }

        private async void ImportFromExpress_OnClick(object sender, RoutedEventArgs e)
        {
            var dialog = new Forms.OpenFileDialog
            {
                DefaultExt = "db3",
                Filter = string.Format("{0}|main.db3", FindResource("Label_Express_Database")),
                InitialDirectory = @"C:\LMS Express 8"
            };

            // Closing or cancelling the file dialog returns before any overlay or import starts.
            if (dialog.ShowDialog() != Forms.DialogResult.OK) return;

            var source = new CancellationTokenSource();

            var progress = new LorledorProgressBar
            {
                ProgressLabel = (string) FindResource("Message_Importing_Data"),
                ProgressBar = {Value = 0},
                CancellationTokenSource = source
            };
            
            progress.ShowOverlay();
            
            try
            {
                // The token goes to Task.Run as well as to the import, so cancelling before the
                // task starts throws OperationCanceledException without running the import.
                var (samples, projects) = await Task.Run(() => DatabaseHelper.ImportFromExpress(dialog.FileName, progress.ProgressBar, source.Token), source.Token);
                
                new ConfirmationDialog
                {
                    // The resource string is expected to hold {0} for the sample count and {1} for
                    // the project count.
                    MessageText = string.Format((string) FindResource("AuditLog_Data_Imported_From_Express"), samples, projects)
                }.ShowConfirmationDialogOverlay();
            }
            catch (OperationCanceledException)
            {
                // Cancellation shows the same error message as a failure, but it is not logged.
                new ConfirmationDialog
                {
                    MessageText = (string) FindResource("Message_Error_Data_Imported_From_Express")
                }.ShowConfirmationDialogOverlay();
            }
            catch (Exception exception)
            {
                Log.Warning(exception, "Error importing data from Express database");
                
                new ConfirmationDialog
                {
                    MessageText = (string) FindResource("Message_Error_Data_Imported_From_Express")
                }.ShowConfirmationDialogOverlay();
            }
            finally
            {
                progress.HideOverlay();
            }
        }
    }
}
