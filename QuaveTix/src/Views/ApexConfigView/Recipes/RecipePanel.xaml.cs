/*
 * Code-behind for the recipe list panel, working against an IGalriNorViewModel data context. The
 * grid's new-row action, the add button and Enter on the last row all go to AddNewRecipe, which
 * refuses past 500 recipes and otherwise has the view model create a recipe, then selects it,
 * scrolls to it and starts editing. Delete asks for confirmation and then removes every selected
 * recipe through the view model. On a data-context change, validation is switched off for the old
 * recipes and on for the new ones, and the first recipe is selected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using QuaveTix.ViewModels;
using QuaveTix.Controls;
using QuaveTix.Helpers;

namespace QuaveTix.Views.ApexConfigView.Recipes
{
    public partial class RecipePanel
    {
        public RecipePanel()
        {
            InitializeComponent();

            // The grid's own insert is cancelled in the handler and routed to AddNewRecipe.
            RecipesList.AddingNewDataItem += AddingNewDataItem;

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Null when the data context is not that interface; AddNewRecipe and RemoveRecipe use it
        /// without a null check.
        /// </summary>
        private IGalriNorViewModel GalriNorViewModel
        {
            get { return DataContext as IGalriNorViewModel; }
        }

        private void AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Cancelled so the grid adds no item of its own and the recipe comes from the view
            // model.
            e.Cancel = true;
            AddNewRecipe();
        }

        private void AddNewRecipe()
        {
            // At 500 or more, 500 is formatted into the Message_Error_Max_Routines text, shown in
            // a dialog, and no recipe is made.
            if (GalriNorViewModel.Recipes.Count >= 500)
            {
                var message = new ConfirmationDialog
                {
                    MessageText = string.Format((string)TryFindResource("Message_Error_Max_Routines"), 500)
                };
                message.ShowConfirmationDialogOverlay(null, false);
                return;
            }

            var newRecipe = GalriNorViewModel.CreateRecipe();
            // Select, scroll, then BeginEdit, so editing opens on the new row once it is in view.
            RecipesList.SelectedItem = newRecipe;
            RecipesList.ScrollIntoView(newRecipe);
            RecipesList.BeginEdit();
        }

        private void OnAdd(object sender, RoutedEventArgs e)
        {
            AddNewRecipe();
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            if (RecipesList.SelectedItems.Count == 0)
            {
                return;
            }

            // One selection shows the recipe's name; three show "3 " followed by the
            // Header_Routines text.
            var name = RecipesList.SelectedItems.Count == 1
                ? ((RecipeViewModel)RecipesList.SelectedItems.Single()).RecipeName
                : $"{RecipesList.SelectedItems.Count} {TryFindResource("Header_Routines")}";

            var message = new ConfirmationDialog(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, null)
            {
                MessageText = string.Format((string)TryFindResource("Message_Generic_Delete_Confirmation"), name)
            };
            // The callback runs once the dialog closes, and any answer but Yes keeps the recipes.
            message.ShowConfirmationDialogOverlay(() =>
            {
                if (message.Result != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // A snapshot is taken so the loop does not walk SelectedItems while deletions
                // change the grid.
                var recipesForDelete = RecipesList.SelectedItems.ToList();
                foreach (var item in recipesForDelete)
                {
                    RemoveRecipe(item as RecipeViewModel);
                }
            }, false);
        }

        private void RemoveRecipe(RecipeViewModel recipe)
        {
            GalriNorViewModel.DeleteRecipe(recipe);

            // Adds a Selected-equals-true filter to the details' location grid only when it has no
            // filter, so repeated deletes do not stack copies.
            if (!RecipeDetails.RecipeSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors.Any())
            {
                RecipeDetails.RecipeSettingsLocationPanel.SelectedLocationsGridView.FilterDescriptors.Add(new FilterDescriptor("Selected", FilterOperator.IsEqualTo, true));
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Both checks skip a context whose Recipes is null, so only contexts with recipes are
            // touched.
            if (dependencyPropertyChangedEventArgs.OldValue is GalriNorViewModelBase oldViewModel && oldViewModel.Recipes != null)
            {
                foreach (var recipeViewModel in oldViewModel.Recipes)
                {
                    recipeViewModel.EnableValidation = false;
                }
            }

            if (dependencyPropertyChangedEventArgs.NewValue is GalriNorViewModelBase newViewModel && newViewModel.Recipes != null)
            {
                foreach (var recipeViewModel in newViewModel.Recipes)
                {
                    recipeViewModel.EnableValidation = true;
                }
            }

            // Selects the first recipe, or clears the selection when there are none or the context
            // is not that interface.
            RecipesList.SelectedItem = GalriNorViewModel?.Recipes?.FirstOrDefault();
        }

        private void RecipesList_OnKeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = DataContext as GalriNorViewModelBase;
            if (e.Key == Key.Return)
            {
                // Enter appends a recipe only when the selected item is the very same object as
                // the last recipe.
                if (ReferenceEquals(RecipesList.SelectedItem, viewModel?.Recipes.LastOrDefault()))
                {
                    AddNewRecipe();
                }
            }
        }

        private void RecipesSearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // The text comes from the event's original source, so any other source gives a null
            // search text.
            var textBoxSender = e.OriginalSource as RadWatermarkTextBox;
            var searchText = textBoxSender?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, RecipesList);
        }
    }
}
