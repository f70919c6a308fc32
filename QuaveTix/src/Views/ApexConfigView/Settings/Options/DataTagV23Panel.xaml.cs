/*
 * Manages the list of data tags on the view model and, for each tag, a drop-down grid of custom
 * annotations. Adding and deleting tags go through the view model. Adding has a limit of five and
 * then selects the new tag and starts editing it. Annotations are copied into a wrapper collection
 * when a tag's drop-down opens. They are written back and checked for duplicates when it closes.
 * Add and delete buttons change both lists at the same index while it is open. Changing the data
 * context turns validation off on the old tags and on for the new ones, then selects the first
 * tag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.DataTags;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// Interaction logic for DataTagV23Panel.xaml
    /// </summary>
    public partial class DataTagV23Panel : UserControl
    {
        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataTagV23Panel),
                new PropertyMetadata(null));

        /// <summary>
        /// Holds the current tag; it is set on a context change and after a new tag is created.
        /// </summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;
        
        public DataTagV23Panel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void ComboBoxWhen_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadComboBox comboBox)) return;
            
            // Each item pairs localized display text with a fixed value string, so the stored
            // value does not depend on the UI language.
            comboBox.ItemsSource = new[]
            {
                new { Text = (string) TryFindResource("Data_Tag_When_Post_Sample"), Value = "Post Sample" }, //0
                new { Text = (string) TryFindResource("Data_Tag_When_Pre_Sample"), Value = "Pre Sample" }
            };
        }

        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Cancels the grid's own row insertion so new tags go through AddNewDataTag, which
            // applies the limit and view-model creation.
            e.Cancel = true;
            AddNewDataTag();
        }

        private void CustomAnnotations_OnDropDownOpened(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadDropDownButton dropDownButton)) return;
            if (!(dropDownButton.DataContext is DataTagViewModel dataTag)) return;
            // The drop-down button's Tag carries the annotation grid it fills.
            if (!(dropDownButton.Tag is RadGridView panel)) return;

            // Builds a new wrapper collection each time the drop-down opens, so changes made to
            // the tag since the last open show up.
            panel.ItemsSource = new ObservableCollection<CustomAnnotationWrapper>(dataTag.DataTag.customAnnotations.Select(customAnnotation => new CustomAnnotationWrapper()
            {
                CustomAnnotation = customAnnotation
            }));
        }

        private void CustomAnnotations_OnDropDownClosed(object sender, RoutedEventArgs e)
        {
            if(!(sender is RadDropDownButton dropDownButton)) return;
            if(!(dropDownButton.DataContext is DataTagViewModel dataTag)) return;
            if(!(dropDownButton.Tag is RadGridView panel)) return;
            if(!(panel.ItemsSource is ObservableCollection<CustomAnnotationWrapper> panelComments)) return;

            // Copies edited annotation text back into the tag by position.
            for (var i = 0; i < panelComments.Count; i++)
            {
                if (dataTag.DataTag.customAnnotations[i] != panelComments[i].CustomAnnotation)
                {
                    dataTag.DataTag.customAnnotations[i] = panelComments[i].CustomAnnotation;
                }
            }

            var removedDuplicate = false;

            // Removes later repeats of any earlier annotation, stepping the index back after each
            // removal. For example, X,Y,X becomes X,Y. Only the tag's list is trimmed here; the
            // wrapper collection is rebuilt from it on the next open.
            for (var index = 1; index < dataTag.DataTag.customAnnotations.Count; index++)
            {
                if (dataTag.DataTag.customAnnotations.Take(index)
                    .Any(annotation => annotation == dataTag.DataTag.customAnnotations[index]))
                {
                    dataTag.DataTag.customAnnotations.RemoveAt(index--);
                    removedDuplicate = true;
                }
            }

            if (removedDuplicate)
            {
                new ConfirmationDialog {MessageText = (string) TryFindResource("Error_Duplicate_Custom_Annotation_Removed")}.ShowConfirmationDialogOverlay();
            }
        }

        private void AddingNewCustomAnnotationItem(object sender, RoutedEventArgs e)
        {
            // The panel header's Tag carries the annotation grid, and the grid's DataContext is
            // the owning tag.
            if(!(sender is LorledorPanelHeader header)) return;
            if(!(header.Tag is RadGridView panel)) return;
            if(!(panel.DataContext is DataTagViewModel dataTag)) return;
            if(!(panel.ItemsSource is ObservableCollection<CustomAnnotationWrapper> panelComments)) return;

            if (panelComments.Count >= 5)
            {
                new ConfirmationDialog()
                    {MessageText = string.Format((string)TryFindResource("Message_Error_Max_Custom_Annotations"), 5)}.ShowConfirmationDialogOverlay();
                return;
            }
          
            // Numbering starts from the row count and skips names in use. With two rows named
            // "Annotation 1" and "Annotation 3", it tries 3, then uses "Annotation 4".
            var commentNumber = panelComments.Count;
            string newCommentName;

            do
            {
                newCommentName = $"Annotation {++commentNumber}";
            } while (panelComments.Any(comment => comment.CustomAnnotation == newCommentName));

            panelComments.Add(new CustomAnnotationWrapper()
            {
                CustomAnnotation = newCommentName
            });

            dataTag.DataTag.customAnnotations.Add(newCommentName);
        }

        private void DeletingCustomAnnotationItem(object sender, RoutedEventArgs e)
        {
            if(!(sender is LorledorPanelHeader header)) return;
            if(!(header.Tag is RadGridView panel)) return;
            if(!(panel.DataContext is DataTagViewModel dataTag)) return;
            if(!(panel.ItemsSource is ObservableCollection<CustomAnnotationWrapper> panelComments)) return;

            if (!(panel.SelectedItem is CustomAnnotationWrapper selectedPanelComment))
                return;

            // Rows and the tag's list share indices, so the same index removes the matching
            // annotation.
            var selectedCommentIndex = panelComments.IndexOf(selectedPanelComment);
            panelComments.RemoveAt(selectedCommentIndex);
            dataTag.DataTag.customAnnotations.RemoveAt(selectedCommentIndex);
        }

        private void AddNewDataTag()
        {
            // Limits a configuration to five data tags; the 5 also fills the message placeholder.
            if (GalriNorViewModel.DataTags.Count >= 5)
            {
                new ConfirmationDialog()
                    {MessageText = string.Format((string) TryFindResource("Message_Error_Max_Data_Tags"), 5)}
                .ShowConfirmationDialogOverlay();
                return;
            }

            var dataTag = GalriNorViewModel.CreateDataTag();
            // When the view model creates no tag, selection and editing are left unchanged.
            if (dataTag == null) return;

            SelectedItem = dataTag;
            DataTagsList.ScrollIntoView(SelectedItem);
            DataTagsList.BeginEdit();
        }

        private void RemoveDataTag(DataTagViewModel dataTag)
        {
            GalriNorViewModel.DeleteDataTag(dataTag);
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewDataTag();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            
            if (DataTagsList.SelectedItems.Count == 0)
                return;

            // Names the tag when only one is selected; otherwise it shows the count with a
            // localized label.
            var deleteText = DataTagsList.SelectedItems.Count == 1 ?
                ((DataTagViewModel) DataTagsList.SelectedItems.Single()).Name 
                :
                $"{DataTagsList.SelectedItems.Count} {TryFindResource("Label_Data_Tags")}";

            var cd = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format((string) TryFindResource("Message_Generic_Delete_Confirmation"), deleteText)
            };

            // The callback runs after the dialog answers, and only Yes deletes. The selection is
            // copied to a list first, because removing tags may change the selection being looped
            // over.
            cd.ShowConfirmationDialogOverlay(() =>
            {
                if (cd.Result != System.Windows.Forms.DialogResult.Yes) return;
                foreach (var dataTag in DataTagsList.SelectedItems.ToList())
                {
                    RemoveDataTag(dataTag as DataTagViewModel);
                }
            });
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The old context comes from the event arguments, because DataContext already holds
            // the new value here.
            if (dependencyPropertyChangedEventArgs.OldValue is IGalriNorViewModel oldAmip && oldAmip.DataTags != null)
            {
                // Remove validation when the old view model is going away
                foreach (var dataTag in oldAmip.DataTags)
                {
                    dataTag.EnableValidation = false;
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is IGalriNorViewModel newAmip && newAmip.DataTags != null)
            {
                // Add validation when we have a new view model
                foreach (var dataTag in newAmip.DataTags)
                {
                    dataTag.EnableValidation = true;
                }
            }
            
            // Set the initial selection
            SelectedItem = GalriNorViewModel?.DataTags?.FirstOrDefault();
        }

        #region Validation Functions

        private void CustomAnnotationTextBox_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Selects the row whose annotation box was clicked, so the delete button removes that
            // annotation.
            if (!(sender is InputValidatedTextBox inputValidatedTextBox)) return;
            if (!(inputValidatedTextBox.ParentOfType<Telerik.Windows.Controls.GridView.GridViewRow>() is {} row)) return;
            row.IsSelected = true;
        }

        #endregion

        /// <summary>
        /// Wraps each annotation string in a settable property so grid edits can be read back on
        /// close.
        /// </summary>
        private class CustomAnnotationWrapper
        {
            public string CustomAnnotation { get; set; }
        }
    }
}
