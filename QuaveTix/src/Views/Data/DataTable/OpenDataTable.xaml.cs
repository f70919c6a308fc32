/*
 * Overlay listing saved data tables, newest LastAccessed first, from which the user opens,
 * creates, copies or deletes one. Creating and copying are handed to the DataTablePanel held in
 * Tag, whose callback clears the grid selection and closes the overlay on success. Deleting runs
 * behind a Yes/No confirmation and records an audit entry before the same save. On close,
 * SelectedDataTable holds the chosen table for Open and is null after any other button.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.Data.DataTable
{
    /// <summary>
    /// Interaction logic for OpenDataTable.xaml
    /// </summary>
    public partial class OpenDataTable : UserControl
    {
        public Database.Model.DataTable SelectedDataTable
        {
            get { return this.DataTablesGridView.SelectedItem as Database.Model.DataTable; }
        }

        public ObservableCollection<Database.Model.DataTable> DataTables { get; set; }

        public OpenDataTable()
        {
            InitializeComponent();

            // Rows are read without tracking and the context is disposed here, so each listed
            // table is detached from any later context.
            using (var dbContext = new ConfigDbContext())
            {
                this.DataTables =
                    new ObservableCollection<Database.Model.DataTable>(dbContext.DataTables.AsNoTracking()
                        .OrderByDescending(dt => dt.LastAccessed).ToList());
            }
        }

        private void LorledorPanelHeader_OnAddButtonClicked(object sender, RoutedEventArgs e)
        {
            if (!(this.Tag is DataTablePanel dataTablePanel))
            {
                return;
            }

            // Passes no prototype to the panel; nothing happens when Tag is not a DataTablePanel.
            dataTablePanel.AddDataTable(null, (isDataTableCreated) =>
            {
                if (!isDataTableCreated)
                {
                    return;
                }

                this.DataTablesGridView.SelectedItem = null;
                this.HideOverlay();
            });
        }

        private void LorledorPanelHeader_OnEditButtonClicked(object sender, RoutedEventArgs e)
        {
            if (this.SelectedDataTable == null || !(this.Tag is DataTablePanel dataTablePanel))
            {
                return;
            }

            // A JSON round trip gives a separate object, so renaming it leaves the listed row
            // untouched. The key is reset to 0 so the copy does not keep the source table's id.
            var dataTablePrototype = JsonConvert.DeserializeObject<Database.Model.DataTable>(JsonConvert.SerializeObject(this.SelectedDataTable));
            dataTablePrototype.DataTableId = 0;
            dataTablePrototype.Name += " - Copy";

            // Example: a 60-character name grows to 67 with the suffix and is cut back to 64,
            // dropping "opy".
            if (dataTablePrototype.Name.Length > 64)
            {
                dataTablePrototype.Name = dataTablePrototype.Name.Substring(0, 64);
            }

            dataTablePanel.AddDataTable(dataTablePrototype, (isDataTableCreated) =>
            {
                if (!isDataTableCreated)
                {
                    return;
                }

                this.DataTablesGridView.SelectedItem = null;
                this.HideOverlay();
            });
        }

        private void LorledorPanelHeader_OnDeleteButtonClicked(object sender, RoutedEventArgs e)
        {
            if (this.SelectedDataTable == null || !(this.Tag is DataTablePanel dataTablePanel))
            {
                return;
            }

            ConfirmationDialog confirmationDialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format(this.TryFindResource("Message_Generic_Delete_Confirmation") as string, this.SelectedDataTable.Name)
            };

            confirmationDialog.ShowConfirmationDialogOverlay(() =>
            {
                if (confirmationDialog.Result != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // Remove attaches the detached row as deleted. The audit entry is recorded through
                // the same context before the single SaveChanges call.
                using (var dbContext = new ConfigDbContext())
                {
                    dbContext.DataTables.Remove(this.SelectedDataTable);
                    DatabaseHelper.Record(new Database.Model.AuditLog() 
                    {
                        Identifier = string.Format(this.FindResource("AuditLog_Data_Table_Deleted") as string, this.SelectedDataTable.Name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, dbContext);
                    dbContext.SaveChanges();
                }

                // If the deleted table is the one the panel has open, the panel's selection is
                // cleared as well.
                if (this.SelectedDataTable.DataTableId == dataTablePanel.SelectedDataTable?.DataTableId)
                {
                    dataTablePanel.SelectedDataTable = null;
                }

                this.DataTablesGridView.Items.Remove(this.SelectedDataTable);
            }, false);
        }

        private void DataTable_OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            string query = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(query, this.DataTablesGridView);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Open does nothing until a row is chosen, so the overlay stays up. Any other button
            // clears the selection, so no table counts as picked.
            if (sender is Button button && button == this.OpenButton)
            {
                if (this.SelectedDataTable == null)
                {
                    return;
                }
            }
            else
            {
                this.DataTablesGridView.SelectedItem = null;
            }

            this.HideOverlay();
        }
    }
}
