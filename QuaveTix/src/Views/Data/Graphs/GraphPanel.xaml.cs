/*
 * Hosts the graph editor around one selected Graph entity, building a GraphsViewModel for it and
 * tracking unsaved edits by comparing a SHA-256 hash of the graph's JSON with the hash taken when
 * it was loaded or saved. Each settings change re-hashes through CheckUnsavedChanges, and
 * UnsavedChanges decides whether Add and Open first ask to discard changes. Selections made in
 * this class go through the SelectedGraph setter, which rebuilds the view model and resets both
 * hashes. Add, Open and Save each write through a short-lived ConfigDbContext, and Save As goes
 * through Add. Export moves the chart and legends into a temporary grid, renders it to PNG, PDF or
 * Excel, then puts them back.
 */
using Database.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Media.Imaging;
using QuaveTix.Authentication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.Data.Graphs
{
    public partial class GraphPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field, read and written only through the _SelectedGraph wrapper so every change
        /// raises notifications.
        /// </summary>
        private Graph _selectedGraph;
        /// <summary>
        /// Assigning the graph already selected returns at once, which is why RefreshLoadedGraph
        /// has to pass through null to force a rebuild. Any other value swaps the view model and,
        /// when it is not null, sets both hashes to one value, so a newly selected graph starts
        /// with UnsavedChanges false.
        /// </summary>
        public Graph SelectedGraph
        {
            get => _SelectedGraph;
            set
            {
                if (Equals(SelectedGraph, value))
                {
                    return;
                }
                
                // Old values are taken before anything changes so the two notifications at the end
                // can report before and after.
                var oldSelectedGraph = SelectedGraph;
                var oldUnsavedChanges = UnsavedChanges;
                
                // The handler comes off before the swap so edits made through the dropped view
                // model no longer rewrite CurrentGraphHash.
                if (SelectedGraphViewModel?.Settings != null)
                {
                    SelectedGraphViewModel.Settings.PropertyChanged -= CheckUnsavedChanges;
                }

                _SelectedGraph = value;

                // Clearing the selection leaves both hashes as they were, but UnsavedChanges still
                // reads false because it requires a selected graph.
                if (value == null)
                {
                    SelectedGraphViewModel = null;
                }
                else
                {
                    // Options are built before the graph is loaded and Apply runs after it; the
                    // handler is attached only after loading, so changes raised while loading do
                    // not trigger a re-hash.
                    var graphViewModel = new GraphsViewModel();
                    graphViewModel.Settings.BuildOutOptions();
                    graphViewModel.LoadFromDataBaseObject(SelectedGraph);
                    graphViewModel.Apply.Execute(null);
                    graphViewModel.Settings.PropertyChanged += CheckUnsavedChanges;

                    // The view model has to be assigned before GetDataHash, which returns null
                    // while SelectedGraphViewModel is null.
                    SelectedGraphViewModel = graphViewModel;

                    // GetDataHash also writes the view model back into SelectedGraph, so this
                    // baseline hash covers the graph as the new view model sees it.
                    var hash = GetDataHash();
                    CurrentGraphHash = hash;
                    LastSavedGraphHash = hash;
                }
                
                OnPropertyChanged("UnsavedChanges", oldUnsavedChanges, UnsavedChanges);
                OnPropertyChanged("SelectedGraph", oldSelectedGraph, SelectedGraph);
            }
        }
        /// <summary>
        /// Wrapper whose setter raises notifications for SelectedGraph, UnsavedChanges and itself,
        /// since both depend on the field.
        /// </summary>
        private Graph _SelectedGraph
        {
            get => this._selectedGraph;
            set
            {
                if (object.Equals(this._selectedGraph, value))
                    return;
                object oldPrivateSelectedGraph = this._SelectedGraph;
                object oldUnsavedChanges = this.UnsavedChanges;
                object oldSelectedGraph = this.SelectedGraph;
                this._selectedGraph = value;
                object newSelectedGraph = this.SelectedGraph;
                this.OnPropertyChanged("SelectedGraph", oldSelectedGraph, newSelectedGraph);
                object newUnsavedChanges = this.UnsavedChanges;
                this.OnPropertyChanged("UnsavedChanges", oldUnsavedChanges, newUnsavedChanges);
                object newPrivateSelectedGraph = this._SelectedGraph;
                this.OnPropertyChanged("_SelectedGraph", oldPrivateSelectedGraph, newPrivateSelectedGraph);
            }
        }
        private GraphsViewModel _SelectedGraphViewModel;
        /// <summary>
        /// Only the SelectedGraph setter assigns this, and it is null whenever no graph is
        /// selected.
        /// </summary>
        public GraphsViewModel SelectedGraphViewModel
        {
            get => this._SelectedGraphViewModel;
            private set
            {
                if (object.Equals(this._SelectedGraphViewModel, value))
                    return;
                object before = this.SelectedGraphViewModel;
                this._SelectedGraphViewModel = value;
                object after = this.SelectedGraphViewModel;
                this.OnPropertyChanged("SelectedGraphViewModel", before, after);
            }
        }
        private string _CurrentGraphHash;
        /// <summary>
        /// Compared ordinally; every real change also notifies UnsavedChanges, because that
        /// property is derived from this hash.
        /// </summary>
        public string CurrentGraphHash
        {
            get => this._CurrentGraphHash;
            private set
            {
                if (string.Equals(this._CurrentGraphHash, value, StringComparison.Ordinal))
                    return;
                object oldCurrentGraphHash = this.CurrentGraphHash;
                object oldUnsavedChanges = this.UnsavedChanges;
                this._CurrentGraphHash = value;
                object newUnsavedChanges = this.UnsavedChanges;
                this.OnPropertyChanged("UnsavedChanges", oldUnsavedChanges, newUnsavedChanges);
                object newCurrentGraphHash = this.CurrentGraphHash;
                this.OnPropertyChanged("CurrentGraphHash", oldCurrentGraphHash, newCurrentGraphHash);
            }
        }
        private string _LastSavedGraphHash;
        /// <summary>
        /// Public so that RefreshLoadedGraph can restore it and Save can align it with the current
        /// hash; it notifies UnsavedChanges the same way as CurrentGraphHash.
        /// </summary>
        public string LastSavedGraphHash
        {
            get => this._LastSavedGraphHash;
            set
            {
                if (string.Equals(this._LastSavedGraphHash, value, StringComparison.Ordinal))
                    return;
                object oldLastSavedGraphHash = this.LastSavedGraphHash;
                object oldUnsavedChanges = this.UnsavedChanges;
                this._LastSavedGraphHash = value;
                object newUnsavedChanges = this.UnsavedChanges;
                this.OnPropertyChanged("UnsavedChanges", oldUnsavedChanges, newUnsavedChanges);
                object newLastSavedGraphHash = this.LastSavedGraphHash;
                this.OnPropertyChanged("LastSavedGraphHash", oldLastSavedGraphHash, newLastSavedGraphHash);
            }
        }
        public bool UnsavedChanges
        {
            // For example, right after selection both hashes match and this is false; once a
            // settings edit yields a different hash it becomes true, and it returns to false if an
            // edit restores the saved state.
            get => this.SelectedGraph != null && this.CurrentGraphHash != this.LastSavedGraphHash;
        }
        private bool _IsFirstGraphLoadCompleted;
        /// <summary>
        /// Stays false until the first Loaded, so RefreshLoadedGraph does nothing before the
        /// control is on screen.
        /// </summary>
        private bool IsFirstGraphLoadCompleted
        {
            get => _IsFirstGraphLoadCompleted;
            set
            {
                if (_IsFirstGraphLoadCompleted == value)
                {
                    return;
                }

                var oldValue = IsFirstGraphLoadCompleted;
                _IsFirstGraphLoadCompleted = value;
                OnPropertyChanged("IsFirstGraphLoadCompleted", oldValue, IsFirstGraphLoadCompleted);
            }
        }

        public GraphPanel()
        {
            this.InitializeComponent();
            this.Loaded += OnLoaded;
        }
        /// <summary>
        /// The first Loaded sets the flag and loads a graph. Each later Loaded reloads the graph.
        /// </summary>
        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!this.IsFirstGraphLoadCompleted)
            {
                this.IsFirstGraphLoadCompleted = true;
            }

            await this.RefreshLoadedGraph();
        }
        /// <summary>
        /// With no graph selected, it opens the graph with the latest LastAccessed and stamps it as
        /// accessed now. An empty table leaves nothing selected. With a graph selected, it rebuilds
        /// that graph's view model and resets the current hash, keeping the last saved hash.
        /// </summary>
        public async Task RefreshLoadedGraph()
        {
            // Calls made before the first Loaded return here without touching the database.
            if (!this.IsFirstGraphLoadCompleted)
            {
                return;
            }
            
            if (this.SelectedGraph == null)
            {
                // The graph read here belongs to this context only; once it is disposed, later
                // writes attach the same object to a fresh context.
                using (var db = new ConfigDbContext())
                {
                    // The graph with the most recent LastAccessed wins.
                    var lastAccessedGraph = db.Graphs
                        .OrderByDescending(dt => dt.LastAccessed)
                        .FirstOrDefault();

                    if (lastAccessedGraph != null)
                    {
                        // The stamp is saved before selection, so opening the same graph makes it
                        // the latest one next time.
                        lastAccessedGraph.LastAccessed = DateTime.UtcNow;
                        await db.SaveChangesAsync();
                        this.SelectedGraph = lastAccessedGraph;
                    }
                }
            }
            else
            {
                // Passing through null gets past the equality check in the setter, which rebuilds
                // the view model from the graph object. GetDataHash has already written earlier
                // edits into that object. Restoring the old saved hash means the rebuilt state is
                // compared with the last save rather than with itself.
                var oldGraph = this.SelectedGraph;
                var oldLastSavedGraphHash = this.LastSavedGraphHash;
                this.SelectedGraph = null;
                this.SelectedGraph = oldGraph;
                this.LastSavedGraphHash = oldLastSavedGraphHash;
            }
        }
        private void OnAdd(object sender, RoutedEventArgs e)
        {
            // Check if there are unsaved changes
            if (!this.UnsavedChanges)
            {
                this.AddGraph();
                return;
            }

            // Only a Yes answer proceeds; any other result leaves the current graph and its edits
            // untouched.
            var promptUser = new ConfirmationDialog(
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, null);
            promptUser.MessageText = (string)this.TryFindResource("Message_Discard_Changes_Confirmation");
            promptUser.ShowConfirmationDialogOverlay(() =>
            {
                if (promptUser.Result == System.Windows.Forms.DialogResult.Yes)
                {
                    this.AddGraph();
                }
            }, false);
        }
        /// <summary>
        /// Without an argument, a fresh graph is created with a particle axis scaled 0 to 1000 and
        /// an environmental axis scaled 0 to 100, both auto-scaled and linear. A passed graph, as
        /// from Save As, is used as it is. The callback reports false on cancel and true after the
        /// save and selection.
        /// </summary>
        public void AddGraph(Database.Model.Graph graphWithPreconfiguredFilters = null, Action<bool> callback = null)
        {
            var graph = graphWithPreconfiguredFilters ?? new Database.Model.Graph()
            {
                Name = "New Graph",
                CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow,
                LastAccessed = DateTime.UtcNow,
                AxisSettings = new List<GraphAxisSettings> {
                    new GraphAxisSettings {
                        Type = (int)QuaveTix.ViewModels.Graphs.GraphAxisSettingsViewModel.AxisType.Particle,
                        NormFeetCubed = true,
                        Series = new List<GraphAxisSeries>(),
                        ControlLines = new List<GraphControlLine>(),
                        AxisScale = new GraphAxisScale {
                            Max = 1_000,
                            Min = 0,
                            UseAutoScale = true,
                            UseLinearAxis = true,
                        },
                    },
                    new GraphAxisSettings {
                        Type = (int)QuaveTix.ViewModels.Graphs.GraphAxisSettingsViewModel.AxisType.Environmental,
                        Series = new List<GraphAxisSeries>(),
                        ControlLines = new List<GraphControlLine>(),
                        AxisScale = new GraphAxisScale {
                            Max = 100,
                            Min = 0,
                            UseAutoScale = true,
                            UseLinearAxis = true,
                        }
                    }
                }
            };

            // The dialog is shown with the graph itself as its DataContext, and the same object is
            // the one later saved.
            var dialog = new NewGraphControl
            {
                DataContext = graph
            };

            dialog.ShowOverlay(async () =>
            {
                // Any result other than OK drops the graph without touching the database.
                if (dialog.Result != System.Windows.Forms.DialogResult.OK)
                {
                    callback?.Invoke(false);
                    return;
                }

                using (var db = new ConfigDbContext())
                {
                    await db.Graphs.AddAsync(graph);

                    // The audit entry is handed the same context before the single
                    // SaveChangesAsync.
                    DatabaseHelper.Record(new Database.Model.AuditLog
                    {
                        Identifier = string.Format((string)this.TryFindResource("AuditLog_Graph_Created"), graph.Name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow,
                    }, db);

                    await db.SaveChangesAsync();
                }

                // Selection happens only after the save, and it builds the view model and sets
                // both hashes equal.
                this.SelectedGraph = graph;

                callback?.Invoke(true);
            });
        }

        private void Open_OnClick(object sender, RoutedEventArgs e)
        {
            // Check if there are unsaved changes
            if (!this.UnsavedChanges)
            {
                this.LaunchOpenGraphWindow();
                return;
            }

            var promptUser = new ConfirmationDialog(
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, null);
            promptUser.MessageText = (string)this.TryFindResource("Message_Discard_Changes_Confirmation");
            promptUser.ShowConfirmationDialogOverlay(() =>
            {
                if (promptUser.Result == System.Windows.Forms.DialogResult.Yes)
                {
                    this.LaunchOpenGraphWindow();
                }
            }, false);
        }

        private void LaunchOpenGraphWindow()
        {
            // Tag gives the dialog a reference to this panel.
            var dialog = new OpenGraph()
            {
                Tag = this,
            };
            dialog.ShowOverlay(async () =>
            {
                // A null selection means the dialog closed without a choice, so nothing is stamped
                // or changed.
                if (dialog.SelectedGraph == null) return;

                dialog.SelectedGraph.LastAccessed = DateTime.UtcNow;

                using (var db = new ConfigDbContext())
                {
                    // The chosen graph comes from elsewhere, so it is attached to this new context
                    // and marked updated before the LastAccessed stamp is saved.
                    var lastAccessedUpdated = db.Graphs.Attach(dialog.SelectedGraph).Entity;
                    db.Graphs.Update(lastAccessedUpdated);
                    await db.SaveChangesAsync();
                }

                this.SelectedGraph = dialog.SelectedGraph;
            });
        }

        private async void Save_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.SelectedGraph == null)
            {
                return;
            }

            // LastAccessed is stamped before hashing, so it is part of the hash that both
            // properties receive.
            this.SelectedGraph.LastAccessed = DateTime.UtcNow;
            this.SelectedGraphViewModel.Apply.Execute(null);
            // Besides hashing, GetDataHash copies the view model into SelectedGraph, which is what
            // puts the edited settings into the entity written below. With both hashes equal,
            // UnsavedChanges turns false.
            this.LastSavedGraphHash = this.CurrentGraphHash = this.GetDataHash();
            using (var db = new ConfigDbContext())
            {
                // The selected graph is not tracked by this new context, so it is attached and
                // marked updated before the audit entry and save.
                Graph o = db.Graphs.Attach(this.SelectedGraph).Entity;
                db.Graphs.Update(o);
                DatabaseHelper.Record(new Database.Model.AuditLog
                {
                    Identifier = string.Format((string)this.TryFindResource("AuditLog_Graph_Edited"), this.SelectedGraph.Name),
                    Username = AuthenticationService.Current.AuthenticatedUsername,
                    CreatedOn = DateTime.UtcNow,
                }, db);
                await db.SaveChangesAsync();
            }
        }

        private void SaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.SelectedGraph == null)
            {
                return;
            }

            this.SelectedGraphViewModel.Apply.Execute(null);
            // Applying and copying first makes the duplicate include edits that have not been
            // saved.
            this.SelectedGraphViewModel.SaveToDataBaseObject(this.SelectedGraph);

            // A JSON round trip gives a separate object graph, so changes to the copy do not reach
            // SelectedGraph.
            var copyGraph = JsonConvert.DeserializeObject<Graph>(JsonConvert.SerializeObject(this.SelectedGraph));
            // A zero id leaves the copy as a new entity when AddGraph adds it.
            copyGraph.GraphId = 0;
            copyGraph.Name += " - Copy";
            copyGraph.CreatedByUsername = AuthenticationService.Current.AuthenticatedUsername;
            copyGraph.CreatedOn = DateTime.UtcNow;
            copyGraph.LastAccessed = DateTime.UtcNow;

            // Example: a 60-character name plus " - Copy" is 67 characters and is cut back to its
            // first 64.
            if (copyGraph.Name.Length > 64)
            {
                copyGraph.Name = copyGraph.Name.Substring(0, 64);
            }

            // The copy still goes through the New Graph dialog, so Cancel discards it and
            // SelectedGraph stays as it was.
            this.AddGraph(copyGraph);
        }

        private void Export_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.SelectedGraph == null)
            {
                return;
            }

            // Save file dialog
            var defaultFilterIndex = 1;

            // FilterIndex is 1-based and follows the order of the Filter string below; an unknown
            // stored format keeps PNG.
            switch (SettingsService.Current.PreferredGraphExportFileFormat)
            {
                case ".png":
                    defaultFilterIndex = 1;
                    break;
                case ".pdf":
                    defaultFilterIndex = 2;
                    break;
                case ".xlsx":
                    defaultFilterIndex = 3;
                    break;
            }

            var invalidChars = Path.GetInvalidFileNameChars();
            // Invalid characters split the name, empty pieces are dropped, the rest are joined
            // with underscores, and trailing dots are trimmed. For example, "Room A/B: test."
            // becomes "Room A_B_ test", and "a//b" becomes "a_b".
            var defaultFileName = string.Join(
                        "_",
                        this.SelectedGraph.Name.Split(invalidChars, StringSplitOptions.RemoveEmptyEntries)
                    ).TrimEnd(new char[] { '.' });

            string filename = null;
            using (System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog()
            {
                FileName = defaultFileName,
                Filter = "Png files|*.png|Pdf files|*.pdf|Excel files|*.xlsx",
                FilterIndex = defaultFilterIndex,
            })
            {
                // Closing the dialog any other way ends the export before anything changes.
                if (saveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // Ensure the filestream is available to write to
                try
                {
                    // Opening and closing the chosen file tests that it can be written before any
                    // UI is rearranged. An IOException or UnauthorizedAccessException shows the
                    // unavailable message and stops.
                    using (Stream stream = saveDialog.OpenFile())
                    {
                        // This check will throw if the user can't access the filename
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // error writing to file
                    var dialog = new ConfirmationDialog()
                    {
                        MessageText = (string)this.TryFindResource("Message_File_Unavailable")
                    };
                    dialog.ShowConfirmationDialogOverlay(null, false);
                    return;
                }

                filename = saveDialog.FileName;
            }

            var extension = System.IO.Path.GetExtension(filename);
            // The dialog lets a user type another extension, so the name is checked again
            // case-insensitively, and anything other than the three formats shows the unavailable
            // message.
            if (!(extension.Equals(".png", StringComparison.InvariantCultureIgnoreCase)
                || extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase)
                || extension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase)))
            {
                var unsupportedDialog = new ConfirmationDialog()
                {
                    MessageText = (string)this.TryFindResource("Message_File_Unavailable")
                };
                unsupportedDialog.ShowConfirmationDialogOverlay(null, false);
                return;
            }
            // The extension is stored as the user typed it and picks the default filter next time.
            SettingsService.Current.PreferredGraphExportFileFormat = extension;

            // This is a hack to get the graph and the legend to print properly
            // What we are doing is creating a new Grid, moving the chart and the legend into it, forcing it to Arrange with a set size, exporting it to a
            // file stream, then moving the chart and legend back to their original painels.
            this.ViewGraphControl.ChartContainer.Children.Remove(this.ViewGraphControl.Chart);
            this.EditGraphControl.LegendContainer.Children.Clear();

            // Rows from top to bottom: a 50-pixel title, the chart filling the remaining space,
            // then one auto-sized row for each legend.
            Grid chartPrint = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255))
            };

            var graphTitle = new TextBlock
            {
                Text = this.SelectedGraph.Name,
                FontSize = 22,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            Grid.SetRow(graphTitle, 0);
            chartPrint.Children.Add(graphTitle);

            Grid.SetRow(this.ViewGraphControl.Chart, 1);
            chartPrint.Children.Add(this.ViewGraphControl.Chart);

            // Each legend is expanded so its full content appears in the export.
            this.EditGraphControl.LegendParticleSizes.Expand();
            Grid.SetRow(this.EditGraphControl.LegendParticleSizes, 2);
            chartPrint.Children.Add(this.EditGraphControl.LegendParticleSizes);

            this.EditGraphControl.LegendEnvironmentals.Expand();
            Grid.SetRow(this.EditGraphControl.LegendEnvironmentals, 3);
            chartPrint.Children.Add(this.EditGraphControl.LegendEnvironmentals);

            this.EditGraphControl.LegendControlLines.Expand();
            Grid.SetRow(this.EditGraphControl.LegendControlLines, 4);
            chartPrint.Children.Add(this.EditGraphControl.LegendControlLines);

            // The grid is not part of any window, so it is measured and arranged by hand at 1920
            // by 1080 before rendering.
            var finalRenderSize = new Size(1920, 1080);
            chartPrint.Measure(finalRenderSize);
            chartPrint.Arrange(new Rect(finalRenderSize));
            chartPrint.UpdateLayout();

            using (Stream stream = System.IO.File.OpenWrite(filename))
            {
                // Only these three extensions get past the check above, and each has its own
                // writer.
                if (extension.Equals(".png", StringComparison.InvariantCultureIgnoreCase))
                {
                    ExportHelper.ExportPNGToImage(chartPrint, stream);
                }
                else
                {
                    if (extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ExportHelper.ExportToPdf(chartPrint, stream);
                    }
                    else
                    {
                        if (extension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
                        {
                            chartPrint.ExportToExcelMLImage(stream);
                        }
                        else
                        {
                            throw new NotImplementedException("Attempting to export graph to an unsupported file type");
                        }
                    }
                }
            }

            // Clearing the grid frees the chart and legends so each can be added back to its
            // original panel, the legends in this order.
            chartPrint.Children.Clear();
            this.ViewGraphControl.ChartContainer.Children.Add(this.ViewGraphControl.Chart);
            this.EditGraphControl.LegendContainer.Children.Add(this.EditGraphControl.LegendParticleSizes);
            this.EditGraphControl.LegendContainer.Children.Add(this.EditGraphControl.LegendEnvironmentals);
            this.EditGraphControl.LegendContainer.Children.Add(this.EditGraphControl.LegendControlLines);

            // Add audit log
            DatabaseHelper.Record(new Database.Model.AuditLog
            {
                Identifier = string.Format((string)this.TryFindResource("AuditLog_Graph_Exported"), extension),
                Username = AuthenticationService.Current.AuthenticatedUsername,
                CreatedOn = DateTime.UtcNow,
            }, null);
        }

        /// <summary>
        /// Any settings property change re-hashes, and the CurrentGraphHash setter then notifies
        /// UnsavedChanges.
        /// </summary>
        private void CheckUnsavedChanges(object sender, PropertyChangedEventArgs e)
        {
            this.CurrentGraphHash = GetDataHash();
        }

        /// <summary>
        /// Returns null when no graph or settings exist. It also writes the view model into
        /// SelectedGraph before serializing, so it changes the entity as well as measuring it.
        /// </summary>
        protected string GetDataHash()
        {
            if (this.SelectedGraph == null || this.SelectedGraphViewModel?.Settings == null)
            {
                return null;
            }

            this.SelectedGraphViewModel.SaveToDataBaseObject(this.SelectedGraph);

            var dataJson = JsonConvert.SerializeObject(this.SelectedGraph);
            var dataBytes = System.Text.Encoding.UTF8.GetBytes(dataJson);

            using (var sha = new SHA256CryptoServiceProvider())
            {
                var dataHashBytes = sha.ComputeHash(dataBytes);

                // The 32 hash bytes are turned into a string by UTF-8 decoding, and the result is
                // only compared with other results of this method.
                return System.Text.Encoding.UTF8.GetString(dataHashBytes);
            }
        }

        #region Property changed event

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes the name, old and new values to PropertyChangedNotificationInterceptor.Intercept,
        /// with a callback that raises the plain event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            PropertyChangedNotificationInterceptor.Intercept(
                this, () => this.OnPropertyChanged(propertyName), propertyName, before, after);
        }

        #endregion
    }
}
