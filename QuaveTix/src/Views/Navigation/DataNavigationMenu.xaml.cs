/*
 * Shows the data section's navigation menu with four entries (data table, import, compliance
 * report and graphs) and switches an inner tab control to the tab whose Header equals the chosen
 * entry's ContentType. Before leaving the data table or graph screen with unsaved changes, the
 * selection handler shows a confirmation overlay and moves the selection back to the screen being
 * left. It reselects the chosen entry only from the overlay's callback after a Yes answer, once
 * the open table or graph has been cleared. Items and Context report changes through a shared
 * interceptor with their old and new values.
 */
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Navigation;
using QuaveTix.Views.Data.DataImport;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace QuaveTix.Views.Navigation
{
    /// <summary>
    /// Interaction logic for DataNavigationMenu.xaml
    /// </summary>
    public partial class DataNavigationMenu : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        private ObservableCollection<DataMenuItem> _Items;
        public ObservableCollection<DataMenuItem> Items { get => _Items; set { if (Equals(_Items, value)) return; object before = _Items; _Items = value; this.OnPropertyChanged("Items", before, _Items); } }
        public object Context { get => this.GetValue(ContextProperty); set { if (Equals(Context, value)) return; object before = Context; this.SetValue(ContextProperty, value); this.OnPropertyChanged("Context", before, Context); } }
        public DataNavigationMenu()
        {
            this.Items = new ObservableCollection<DataMenuItem>();
            // One item per data screen; each selects the tab whose Header is its ContentType.
            foreach (var (contentType, label, icon) in new[]
            {
                (DataMenuType.DataTable, "Label_Data_Table", Fonts.MaterialIcon.monitor),
                (DataMenuType.Import, "Label_Import", Fonts.MaterialIcon.transit_connection),
                (DataMenuType.ComplianceReport, "Label_Compliance_Report", Fonts.MaterialIcon.file_certificate),
                (DataMenuType.Graphs, "Label_Graphs", Fonts.MaterialIcon.chart_areaspline),
            })
            {
                // TryFindResource gives null for a missing key, which leaves MenuLabel null
                // instead of throwing.
                this.Items.Add(new DataMenuItem { MenuLabel = (string)this.TryFindResource(label), Icon = icon, ContentType = contentType });
            }

            this.InitializeComponent();
        }

        private void NavigationViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object retval = this.NavigationView.SelectedItem;
            if (!(retval is DataMenuItem selectedMenuItem)) return;

            // Fires when leaving the data table screen while its editor has unsaved changes; for
            // example, with edits pending and Graphs clicked, Graphs differs from DataTable, so
            // the dialog opens and the selection returns to the Data Table item, and a Yes then
            // clears the table and selects Graphs.
            if (selectedMenuItem.ContentType != ViewModels.Navigation.DataMenuType.DataTable && this.DataTablePanel.EditDataTableControl.UnsavedChanges)
            {
                ConfirmationDialog dialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                { MessageText = (string)this.TryFindResource("Message_Discard_Changes_Confirmation") };
                dialog.ShowConfirmationDialogOverlay(() =>
                {
                    // Any answer other than Yes leaves the selection on the data table entry.
                    if (dialog.Result != System.Windows.Forms.DialogResult.Yes) return;
                    this.DataTablePanel.SelectedDataTable = null;
                    this.NavigationView.SelectedItem = selectedMenuItem;
                }, false);
                // Puts the selection back on the data table entry; the user's chosen entry is
                // reselected only from the callback above.
                this.NavigationView.SelectedItem = Items.FirstOrDefault(item => item.ContentType == ViewModels.Navigation.DataMenuType.DataTable);
            }
            else if (selectedMenuItem.ContentType != ViewModels.Navigation.DataMenuType.Graphs && this.GraphPanel.UnsavedChanges)
            {
                // Follows the same pattern as the data table branch, but clears the selected graph
                // and returns the selection to the Graphs entry.
                ConfirmationDialog dialog = new ConfirmationDialog(MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                { MessageText = (string)this.TryFindResource("Message_Discard_Changes_Confirmation") };
                dialog.ShowConfirmationDialogOverlay(() =>
                {
                    if (dialog.Result != System.Windows.Forms.DialogResult.Yes) return;
                    this.GraphPanel.SelectedGraph = null;
                    this.NavigationView.SelectedItem = selectedMenuItem;
                }, false);
                this.NavigationView.SelectedItem = Items.FirstOrDefault(item => item.ContentType == ViewModels.Navigation.DataMenuType.Graphs);
            }
            else
            {
                // Every tab must be a TabItem with a non-null Header, otherwise the lookup throws;
                // when nothing matches, the tab selection is cleared.
                TabItem tab = ContentTab.Items.Cast<TabItem>()
                    .FirstOrDefault(item => item.Header.Equals(selectedMenuItem.ContentType));
                if (ContentTab.SelectedItem == null || !ContentTab.SelectedItem.Equals(tab))
                {
                    ContentTab.SelectedItem = tab;
                }
            }
        }

        /// <summary>
        /// Registered without metadata, so Context defaults to null and has no change callback;
        /// only the wrapper property raises PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(object), typeof(DataNavigationMenu));
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(String propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot lead to invoking null.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        protected void OnPropertyChanged(String propertyName, object before, object after)
        {
            void raise() => this.OnPropertyChanged(propertyName);
            ViewModels.PropertyChangedNotificationInterceptor.Intercept(this, raise, propertyName, before, after);
        }

    }
}
