/*
 * Shows the graphs stored in the configuration database and lets the user open one, add a new one,
 * copy one, or delete one. The host GraphPanel must be placed in Tag. Without it, add, copy and
 * delete do nothing. Add and copy hand the work to the panel's AddGraph and close the overlay only
 * when creation succeeds. Open closes the overlay and keeps the grid selection. Cancel clears the
 * selection before closing, so SelectedGraph stays non-null only when a graph was opened.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Telerik.Windows.Controls;

#endregion

namespace QuaveTix.Views.Data.Graphs
{
    public partial class OpenGraph
    {
        #region Properties

        public Graph SelectedGraph => GraphsGridView.SelectedItem as Graph;

        public ObservableCollection<Graph> Graphs { get; set; }

        #endregion

        #region Constructors

        public OpenGraph()
        {
            InitializeComponent();

            using (var context = new ConfigDbContext())
            {
                // AsNoTracking loads entities that the context does not track, and the context is
                // disposed right away. Sorting descending by LastAccessed lists the most recently
                // used graphs first.
                Graphs = new ObservableCollection<Graph>(context.Graphs.AsNoTracking().OrderByDescending(dt => dt.LastAccessed).ToList());
            }
        }

        #endregion

        #region Buttons - Add, Edit, Delete

        private void LorledorPanelHeader_OnAddButtonClicked(object sender, RoutedEventArgs e)
        {
            if (!(Tag is GraphPanel graphPanel))
            {
                return;
            }

            // A null graph asks the panel to create a new one. The callback gets whether creation
            // succeeded, and only on success are the selection cleared and the overlay hidden.
            graphPanel.AddGraph(null, (isGraphCreated) =>
            {
                if (!isGraphCreated)
                {
                    return;
                }

                GraphsGridView.SelectedItem = null;

                this.HideOverlay();
            });
        }

        private void LorledorPanelHeader_OnEditButtonClicked(object sender, RoutedEventArgs e)
        {
            if (SelectedGraph == null || !(Tag is GraphPanel graphPanel))
            {
                return;
            }

            // A JSON round trip gives a deep copy, so changes here leave the grid's item
            // untouched. This button therefore creates a copy rather than editing the selected
            // graph in place.
            var graph = JsonConvert.DeserializeObject<Graph>(JsonConvert.SerializeObject(SelectedGraph));
            // A zero key makes the copy count as a new record instead of overwriting the source
            // graph.
            graph.GraphId = 0;
            graph.Name += " - Copy";

            // The name is capped at 64 characters after the suffix is added. For example, a
            // 60-character name plus " - Copy" (7 characters) gives 67 characters, which is cut
            // back to 64.
            if (graph.Name.Length > 64)
            {
                graph.Name = graph.Name.Substring(0, 64);
            }

            graphPanel.AddGraph(graph, (isGraphCreated) =>
            {
                if (!isGraphCreated)
                {
                    return;
                }

                GraphsGridView.SelectedItem = null;

                this.HideOverlay();
            });
        }

        private void LorledorPanelHeader_OnDeleteButtonClicked(object sender, RoutedEventArgs e)
        {
            if (SelectedGraph == null || !(Tag is GraphPanel graphPanel))
            {
                return;
            }

            var confirmationPanel = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk)
            {
                MessageText = string.Format((string)TryFindResource("Message_Generic_Delete_Confirmation"), SelectedGraph.Name)
            };
            confirmationPanel.ShowConfirmationDialogOverlay(() =>
                {
                    // This callback runs once the dialog closes, and only a Yes answer goes on to
                    // delete.
                    if (confirmationPanel.Result != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    using (var context = new ConfigDbContext())
                    {
                        // The selected graph came from a context that no longer exists, so Remove
                        // on this new context is what marks it for deletion.
                        context.Graphs.Remove(SelectedGraph);

                        DatabaseHelper.Record(new Database.Model.AuditLog { Identifier = string.Format((string)FindResource("AuditLog_Graph_Deleted"), SelectedGraph.Name), Username = QuaveTix.Authentication.AuthenticationService.Current.AuthenticatedUsername, CreatedOn = DateTime.UtcNow }, context);

                        context.SaveChanges();
                    }

                    // If the graph being shown in the panel was deleted, the panel's selection is
                    // cleared as well.
                    if (SelectedGraph.GraphId == graphPanel.SelectedGraph?.GraphId)
                    {
                        graphPanel.SelectedGraph = null;
                    }

                    GraphsGridView.Items.Remove(SelectedGraph);
                },
                false);
        }

        #endregion

        #region Textboxes

        private void Graph_OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = e.OriginalSource as RadWatermarkTextBox;
            // The text is passed to the grid's built-in SearchByText command, which filters the
            // rows. A null text box gives a null search term.
            var text = textBox?.Text;

            (RadGridViewCommands.SearchByText as System.Windows.Input.RoutedUICommand)?.Execute(text, GraphsGridView);
        }

        #endregion

        #region Buttons - Open, Cancel

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only the Open button needs a selection. Any other button acts as cancel and clears
            // the selection so that nothing counts as chosen.
            if (sender is Button btn && btn == OpenButton)
            {
                if (SelectedGraph == null)
                {
                    return;
                }
            }
            else
            {
                GraphsGridView.SelectedItem = null;
            }

            this.HideOverlay();
        }

        #endregion
    }
}
