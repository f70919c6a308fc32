/*
 * Shows the audit-trail custom comments from the instrument settings in a grid, and keeps the grid
 * rows and the settings list in step. Each grid row wraps one string, and wrapper i always stands
 * for settings entry i. Loading happens when the data context changes. Edits, adds and deletes
 * then write the same change into both lists at the same index. After each text edit, the settings
 * list is checked for duplicates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v230;
using BrivaTia.v240;
using BrivaTia.v250;
using BrivaTia.v260;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.ApexConfigView.Settings.Options
{
    /// <summary>
    /// Interaction logic for AuditTrailCommentsPanel.xaml
    /// </summary>
    public partial class AuditTrailCommentsPanel : UserControl
    {
        private IGalriNorViewModel GalriNorViewModel => DataContext as IGalriNorViewModel;

        /// <summary>
        /// Tries each supported settings version in turn and takes the first match. It is null when
        /// there is no view model or the settings are none of these four types. It is worked out
        /// again on every access, so it follows the current data context.
        /// </summary>
        private BrivaTia.v230.Concretes.AuditTrailParam AuditTrailParam => (GalriNorViewModel?.Settings as BrivaTia.v230.Concretes.InstrumentSettings)?.auditTrailParam ??
                                                                              (GalriNorViewModel?.Settings as BrivaTia.v240.Concretes.InstrumentSettings)?.auditTrailParam ??
                                                                              (GalriNorViewModel?.Settings as BrivaTia.v250.Concretes.InstrumentSettings)?.auditTrailParam ??
                                                                              (GalriNorViewModel?.Settings as BrivaTia.v260.Concretes.InstrumentSettings)?.auditTrailParam;

        public AuditTrailCommentsPanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // With no usable settings, the grid is cleared so rows from an earlier context are not
            // left on screen.
            if (DataContext == null || AuditTrailParam == null)
            {
                GridViewAuditTrailComments.ItemsSource = null;
                return;
            }

            GridViewAuditTrailComments.ItemsSource =
                new ObservableCollection<AuditTrailCommentWrapper>(AuditTrailParam
                    .customComments.Select(auditTrailComment => new AuditTrailCommentWrapper()
                    {
                        AuditTrailComment = auditTrailComment,
                    }));
        }

        private void AuditTrailComment_OnTextChanged(object sender, RoutedEventArgs e)
        {
            if(!(GridViewAuditTrailComments.ItemsSource is ObservableCollection<AuditTrailCommentWrapper> panelComments)) return;

            // Copies edited row text back by position; this relies on the settings list being at
            // least as long as the row collection.
            for (var i = 0; i < panelComments.Count; i++)
            {
                if (AuditTrailParam.customComments[i] != panelComments[i].AuditTrailComment)
                {
                    AuditTrailParam.customComments[i] = panelComments[i].AuditTrailComment;
                }
            }

            var removedDuplicate = false;

            // For each entry, it checks all earlier entries for the same text. After a removal the
            // index is stepped back, so the entry that shifts into that slot is checked too. For
            // example, A,B,A,A: index 2 is removed, the loop checks index 2 again, finds the
            // second A and removes it, leaving A,B.
            for (var index = 1; index < AuditTrailParam.customComments.Count; index++)
            {
                if (AuditTrailParam.customComments.Take(index)
                    .Any(comment => comment == AuditTrailParam.customComments[index]))
                {
                    // Removes the duplicate from the rows and the settings at the same index so
                    // the two lists stay aligned.
                    panelComments.RemoveAt(index);
                    AuditTrailParam.customComments.RemoveAt(index--);
                    removedDuplicate = true;
                }
            }

            if (removedDuplicate)
            {
                new ConfirmationDialog {MessageText = (string) TryFindResource("Error_Duplicate_Audit_Trail_Comments_Removed")}.ShowConfirmationDialogOverlay();
            }
        }

        private void AddingNewAuditTrailCommentItem(object sender, RoutedEventArgs e)
        {
            if (!(GridViewAuditTrailComments.ItemsSource is ObservableCollection<AuditTrailCommentWrapper> panelComments))
                return;

            // Caps the list at five comments; the same 5 fills the placeholder in the localized
            // message.
            if (panelComments.Count >= 5)
            {
                new ConfirmationDialog()
                    {MessageText = string.Format((string) TryFindResource("Message_Error_Max_Audit_Trail_Comments"), 5)}.ShowConfirmationDialogOverlay();
                return;
            }

            // Numbering starts after the current count and skips taken names. With three comments
            // where "Comment 4" already exists, it tries 4, then settles on "Comment 5".
            var commentNumber = AuditTrailParam.customComments.Count;
            string newCommentName;

            do
            {
                newCommentName = $"Comment {++commentNumber}";
            } while (panelComments.Any(comment => comment.AuditTrailComment == newCommentName));

            panelComments.Add(new AuditTrailCommentWrapper()
            {
                AuditTrailComment = newCommentName
            });

            AuditTrailParam.customComments.Add(newCommentName);
        }

        private void DeletingAuditTrailCommentItem(object sender, RoutedEventArgs e)
        {
            if(!(GridViewAuditTrailComments.ItemsSource is ObservableCollection<AuditTrailCommentWrapper> panelComments))
                return;

            if(!(GridViewAuditTrailComments.SelectedItem is AuditTrailCommentWrapper selectedPanelComment))
                return;

            // The row index is also the settings index, because both lists change together.
            var selectedCommentIndex = panelComments.IndexOf(selectedPanelComment);
            panelComments.RemoveAt(selectedCommentIndex);
            AuditTrailParam.customComments.RemoveAt(selectedCommentIndex);
        }

        /// <summary>
        /// Selects the row whose text box was clicked, so a following delete acts on that row; the
        /// delete handler reads the grid's SelectedItem.
        /// </summary>
        private void AuditTrailCommentTextBox_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!(sender is InputValidatedTextBox inputValidatedTextBox)) return;
            if (!(inputValidatedTextBox.ParentOfType<Telerik.Windows.Controls.GridView.GridViewRow>() is {} row)) return;
            row.IsSelected = true;
        }

        /// <summary>
        /// Gives each grid row a settable property, so an edited cell can be written back and then
        /// copied into the settings list.
        /// </summary>
        private class AuditTrailCommentWrapper
        {
            public string AuditTrailComment { get; set; }
        }
    }
}
