/*
 * Lets the user view, add and delete data tags held by the IGalriNorViewModel in the DataContext,
 * and pick when a tag applies from a localized Post Sample or Pre Sample list. The grid's add-new
 * action and the add button both create tags through the view model, and creation is refused once
 * five tags exist. Deleting asks for confirmation in an overlay and removes the selected tags only
 * on Yes. On a DataContext change, validation is turned off for the old view model's tags and on
 * for the new one's, and the first tag is selected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.DataTags;
using Telerik.Windows.Controls.GridView;

namespace QuaveTix.Views.ApexConfigView.Settings
{
    /// <summary>
    /// Interaction logic for DataTagPanel.xaml
    /// </summary>
    public partial class DataTagPanel : UserControl
    {
        /// <summary>
        /// Bindable selection, set here to a newly created tag or to the first tag after a
        /// DataContext change; it is null when there are no tags.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataTagPanel), new PropertyMetadata(null));
        public object SelectedItem
        {
            get => this.GetValue(SelectedItemProperty);
            set => this.SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Null whenever the DataContext is not an IGalriNorViewModel.
        /// </summary>
        private IGalriNorViewModel GalriNorViewModel => this.DataContext as IGalriNorViewModel;

        public DataTagPanel()
        {
            this.InitializeComponent();
            this.Loaded += this.OnLoaded;
            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Display text comes from resources and is null if a key is missing, while Value holds
            // fixed strings. The list is rebuilt each time Loaded fires.
            this.ComboBoxWhen.ItemsSource = new[]
            {
                new {Display = (string) this.TryFindResource("Data_Tag_When_Post_Sample"), Value = "Post Sample"},
                new {Display = (string) this.TryFindResource("Data_Tag_When_Pre_Sample"), Value = "Pre Sample"}
            };
         }

        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Cancelling stops the grid from inserting its own blank row, so new tags go through
            // the view model and the five-tag limit.
            e.Cancel = true;
            AddNewDataTag();
        }

        private void AddNewDataTag()
        {
            if (GalriNorViewModel.DataTags.Count >= 5)
            {
                TelerikRadWindowExt.ShowConfirmationDialogOverlay(new ConfirmationDialog
                {
                    MessageText = string.Format((string)this.TryFindResource("Message_Error_Max_Data_Tags"), 5)
                }, null);
                return;
            }

            var createDataTag = GalriNorViewModel
                .CreateDataTag();

            // A null result means no tag was created, so selection and editing stay as they were.
            if (createDataTag == null)
            {
                return;
            }

            this.SelectedItem = createDataTag;
            this.DataTagsList.ScrollIntoView(this.SelectedItem);
            // Set Focus on the DataTag textbox
            this.DataTagsList.BeginEdit();
        }

        private void RemoveDataTag(DataTagViewModel dataTag)
        {
            GalriNorViewModel.DeleteDataTag(dataTag);
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            this.AddNewDataTag();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            if (this.DataTagsList.SelectedItems.Count == 0)
            {
                return;
            }

            // One selected tag shows its name, and several show a count and a label, for example
            // "3 " followed by the Label_Data_Tags text.
            var onDeleteMessage = this.DataTagsList.SelectedItems.Count == 1
                ? ((DataTagViewModel) this.DataTagsList.SelectedItems.Single()).Name
                : $"{this.DataTagsList.SelectedItems.Count} {this.TryFindResource("Label_Data_Tags")}";

            var dialog = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, onClosed: null)
            {
                MessageText = string.Format((string) this.TryFindResource("Message_Generic_Delete_Confirmation"), onDeleteMessage)
            };

            TelerikRadWindowExt.ShowConfirmationDialogOverlay(dialog, () =>
            {
                if (dialog.Result != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // The selection is copied first because removing tags can change SelectedItems
                // while it is being enumerated.
                foreach (var dataTag in this.DataTagsList.SelectedItems.ToList())
                {
                    RemoveDataTag(dataTag as DataTagViewModel);
                }
            });
        }

        /// <summary>
        /// Basically OnIsViewActiveChanged
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyPropertyChangedEventArgs.OldValue is IGalriNorViewModel oldValue && oldValue.DataTags != null)
            {
                foreach (var dataTagViewModel in oldValue.DataTags)
                {
                    dataTagViewModel.EnableValidation = false;
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is IGalriNorViewModel newValue && newValue.DataTags != null)
            {
                foreach (var dataTagViewModel in newValue.DataTags)
                {
                    dataTagViewModel.EnableValidation = true;
                }
            }

            // This runs after validation is updated and yields null when the new context is not
            // the interface or has no tags.
            SelectedItem = GalriNorViewModel?.DataTags?.FirstOrDefault();
        }
    }
}
