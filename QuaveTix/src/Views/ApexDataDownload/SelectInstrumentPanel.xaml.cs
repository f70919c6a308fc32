/*
 * Lets the user choose where import data comes from: an instrument in the discovery list, or data
 * files found on disk or picked in a file dialog. The constructor starts a background scan of user
 * folders and drive roots. The scan adds each matching file and its parsed header to LSDxFileList
 * under _lsdxFileListLock, and WPF binding shares that lock so the grid can take rows from worker
 * threads. Selected files go through OpenFiles, which decodes xz formats, shows an import window
 * for each file and inserts the records it collects. Choosing an instrument raises
 * OnDownloadSelected, connecting first if the entry is cached.
 */
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.v200.Concretes.DataDownload;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.LSDxFileFormat;
using QuaveTix.Helpers;
using QuaveTix.Settings;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.AutoDiscovery;
using QuaveTix.Views.AutoDiscovery;
using QuaveTix.Views.Legacy;
using QuaveTix.Views.Legacy.Connection;
using QuaveTix.Views.LSDxFile;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using DataGridViewSelectionMode = Telerik.Windows.Controls.GridViewSelectionMode;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using System.IO;
using Syroot.Windows.IO;
using XZ.NET;

namespace QuaveTix.Views.ApexDataDownload
{
    public partial class SelectInstrumentPanel : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Number of directory levels searched below each root. With 3, files are read from the
        /// root and two levels of subfolders: the call at depth 3 returns at once.
        /// </summary>
        private const int MaxSearchDepth = 3;

        /// <summary>
        /// Every writer to LSDxFileList holds this lock: the parallel scan tasks and the file
        /// dialog handler. WPF binding also takes it, through EnableCollectionSynchronization.
        /// </summary>
        private readonly object _lsdxFileListLock = new object();

        /// <summary>
        /// One row of the file grid: the file on disk and the header parsed by GetFileHeader when
        /// the row was added.
        /// </summary>
        public class LSDProperty
        {
            public FileInfo FileInfo { get; set; }
            public IDataFileHeader FileHeader { get; set; }
        }

        /// <summary>
        /// Set once in the constructor and bound as the grid's items source. SearchDirectories
        /// stops early when the list it was given is not this instance.
        /// </summary>
        public ObservableCollection<LSDProperty> LSDxFileList { get; }

        public SelectInstrumentPanel()
        {
            InitializeComponent();

            // A selection in the instrument list goes to SelectInstrument, which raises
            // OnDownloadSelected.
            InstrumentList.ApexSelected += SelectInstrument;

            LSDxAutoDiscoveryList.ItemsSource = LSDxFileList = new ObservableCollection<LSDProperty>();
            // Without this, adding rows from the Task.Run worker threads to a bound collection
            // would fail, because WPF otherwise expects collection changes on the dispatcher
            // thread.
            BindingOperations.EnableCollectionSynchronization(LSDxFileList, _lsdxFileListLock);

            // USB discovery is switched on only outside the designer.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                InstrumentList.IncludeUSB = true;
            }

            // Asynchronous loading lets the grid show rows as the scan adds them, rather than all
            // at once.
            LSDxAutoDiscoveryList.DataLoadMode = Telerik.Windows.Controls.GridView.DataLoadMode.Asynchronous;
            // The scan runs on a pool thread, so the constructor returns at once and rows appear
            // gradually.
            Task.Run(() =>
            {
                // Special folders that do not exist on this machine resolve to blank paths and are
                // dropped. Distinct removes repeated entries such as Personal listed twice. Ready
                // fixed and removable drive roots are appended, so some folders are reached twice;
                // the full-path check in SearchDirectories keeps each file once.
                var searchFolders = new[]
                {
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory),
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                    Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                    Environment.GetFolderPath(Environment.SpecialFolder.Favorites),
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    KnownFolders.Downloads.Path,
                }
                .Distinct()
                .Where(directory => !string.IsNullOrWhiteSpace(directory))
                .Select(directory => new DirectoryInfo(directory))
                .Concat(DriveInfo.GetDrives()
                    .Where(driveInfo => driveInfo.IsReady && (driveInfo.DriveType == DriveType.Fixed || driveInfo.DriveType == DriveType.Removable))
                    .Select(driveInfo => driveInfo.RootDirectory))
                .ToList();

                // CSV files are matched only by names beginning with dataRecord, and only when the
                // CSV import setting is on.
                var filePatterns = SettingsService.Current.IsCsvFileImportEnabled
                    ? new[] { "*.lsrx", "*.lsdx", "*.lsd", "dataRecord*.csv" }
                    : new[] { "*.lsrx", "*.lsdx", "*.lsd" };

                // All roots are searched in parallel, each starting at depth 0, so several threads
                // may add to the list at the same time.
                Parallel.ForEach(searchFolders, directoryInfo => SearchDirectories(directoryInfo.ToString(), filePatterns, 0, MaxSearchDepth, LSDxFileList));
            });
        }

        /// <summary>
        /// Being async void, this returns at the first await, and callers cannot wait for the
        /// insert. Each path still on disk is shown in a modal import window, one after another,
        /// and any record it produces is collected. All collected records are then inserted in a
        /// single call.
        /// </summary>
        public async void OpenFiles(List<string> paths)
        {
            var bulkDataRecords = new List<BulkDataRecords>();

            foreach (var filePath in paths)
            {
                // If XZ encoded file, decompress
                // Then decode LSDx format into a BulkDataRecord
                // Only LSDFiles can have multiple records (all are concatenated in 1) and will be sent here as an array of BulkDataRecord
                if (!File.Exists(filePath))
                {
                    // The file has gone since it was listed (for example, deleted after the scan),
                    // so its grid row is removed and the path is skipped.
                    var itemToDelete = LSDxFileList.FirstOrDefault(i => i.FileInfo.FullName == filePath);
                    if (itemToDelete != null)
                    {
                        LSDxFileList.Remove(itemToDelete);
                    }

                    continue;
                }

                var fileBytes = File.ReadAllBytes(filePath);
                // Extensions not matched below keep this default and are xz-decoded as LSDx. For
                // example, a name ending ".LSDx.xz" from the dialog filter has the extension
                // ".xz", so it is treated as LSDx.
                var source = InstrumentDataSource.LSDxFile;
                switch (Path.GetExtension(filePath).ToLowerInvariant())
                {
                    case ".lsdx":
                        source = InstrumentDataSource.LSDxFile;
                        break;
                    case ".lsrx":
                        source = InstrumentDataSource.LSRxFile;
                        break;
                    case ".lsd":
                        source = InstrumentDataSource.LSD;
                        break;
                    case ".csv":
                        source = InstrumentDataSource.Csv;
                        break;
                }

                try
                {
                    // LSDx and LSRx files are xz encoded, and must be decompressed
                    if (source == InstrumentDataSource.LSDxFile || source == InstrumentDataSource.LSRxFile)
                    {
                        // The whole file is decoded in memory, and fileBytes is replaced by the
                        // decoded content for the reader below.
                        using (var data = new MemoryStream(fileBytes))
                        using (var xzData = new XZInputStream(data))
                        {
                            fileBytes = WindowsFileManagement.ReadToEnd(xzData);
                        }
                    }

                    using (var memoryStream = new MemoryStream(fileBytes))
                    using (var reader = new StreamReader(memoryStream))
                    {
                        // ShowDialogWithParent blocks until the window closes, so files are
                        // imported strictly in order.
                        var lsdxFile = new DataFileImportWindow(reader, onSaveData: null, imageSource: new BitmapImage(new Uri("pack://application:,,,/Icons/InstrumentLorledorGalriNor3_48x48.png")), dataSource: source);
                        lsdxFile.ShowDialogWithParent(this);

                        // Only a record that is still set after the window closes is kept. A
                        // decode or parse exception skips just this file through the catch below.
                        if (lsdxFile.BulkDataRecord != null)
                        {
                            bulkDataRecords.Add(lsdxFile.BulkDataRecord);
                        }
                    }
                }
                catch
                {
                    // File is not lsdx
                }
            }

            // Reached when every path was missing, failed or produced no record, and also when the
            // paths list is empty.
            if (!bulkDataRecords.Any())
            {
                new QuaveTix.Controls.ConfirmationDialog { MessageText = (string)TryFindResource("Message_Error_No_Valid_Data_File") }
                .ShowConfirmationDialogOverlay(null, false);
                return;
            }

            // Every record is inserted in one call and tagged as LSDx, whatever the source chosen
            // for each file.
            await DataImportHelper.InsertRecords(bulkDataRecords, InstrumentDataSource.LSDxFile);
        }

        /// <summary>
        /// Adds the picked files to the grid without opening them; they are imported later through
        /// OnLoadLSDxFiles.
        /// </summary>
        public void OnSelectFile(object sender, RoutedEventArgs e)
        {
            var filter = SettingsService.Current.IsCsvFileImportEnabled
                ? "LSDx Files(*.LSDx;*.LSDx.xz;)|*.LSDx;*.LSDx.xz;|LSRx Files(*.LSRx;)|*.LSRx;|LSD Files(*.LSD;)|*.LSD;|CSV Files(*.csv;)|*.csv;|All files (.)|*.*"
                : "LSDx Files(*.LSDx;*.LSDx.xz;)|*.LSDx;*.LSDx.xz;|LSRx Files(*.LSRx;)|*.LSRx;|LSD Files(*.LSD;)|*.LSD;|All files (.)|*.*";

            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = filter,
                Multiselect = true
            };

            // The dialog result is not checked; after a cancel, FileNames is empty and the guard
            // below returns.
            openFileDialog.ShowDialog();

            if (openFileDialog.FileNames == null || !openFileDialog.FileNames.Any())
            {
                return;
            }

            // The lock is taken again for each file, so a scan worker can add rows between files.
            // A path already listed, from the scan or an earlier pick, is skipped by comparing
            // full paths.
            foreach (var fileName in openFileDialog.FileNames)
            lock (_lsdxFileListLock)
            {
                if (LSDxFileList.Any(i => i.FileInfo.FullName == fileName))
                {
                    // File already in the list
                    continue;
                }

                // If the header cannot be parsed, the file is left out and an overlay names it;
                // the remaining picked files are still processed.
                try
                {
                    // Add entry in list
                    LSDxFileList.Add(new LSDProperty
                    {
                        FileInfo = new FileInfo(fileName),
                        FileHeader = GetFileHeader(fileName),
                    });
                }
                catch
                {
                    new QuaveTix.Controls.ConfirmationDialog { MessageText = string.Format((string)TryFindResource("Message_Error_Parsing_File"), fileName) }
                        .ShowConfirmationDialogOverlay(null, false);
                }
            }
        }
        /// <summary>
        /// Depth-first walk: all subfolders are searched before this folder's own files. The walk
        /// stops once currentDepth reaches maxDepth, or when the given list is no longer
        /// LSDxFileList.
        /// </summary>
        private void SearchDirectories(string directory, string[] filePatterns, int currentDepth, int maxDepth, ObservableCollection<LSDProperty> lsdxFileList)
        {
            if (currentDepth >= maxDepth || LSDxFileList != lsdxFileList)
            {
                return;
            }

            // Incremented before the recursion, so each child is searched one level deeper than
            // its parent.
            currentDepth++;

            try
            {
                // An access error while listing or reading subfolders ends the recursion here, but
                // this folder's own files are still searched below.
                foreach (var subDirectory in Directory.GetDirectories(directory))
                {
                    var subDirectoryInfo = new DirectoryInfo(subDirectory);
                    // Hidden and system folders are skipped along with everything under them.
                    if (subDirectoryInfo.Attributes.HasFlag(FileAttributes.System) || subDirectoryInfo.Attributes.HasFlag(FileAttributes.Hidden))
                    {
                        continue;
                    }

                    SearchDirectories(subDirectory, filePatterns, currentDepth, maxDepth, lsdxFileList);
                }
            }
            catch
            {
                // Continue search in other directories
            }

            try
            {
                // The pattern results are merged with Union, which drops repeats. On Windows, a
                // pattern with a three-character extension also matches longer extensions that
                // begin with it. So "a.lsdx" matches both "*.lsdx" and "*.lsd", yet is listed
                // once.
                IEnumerable<string> allFiles = null;

                foreach (var pattern in filePatterns)
                {
                    allFiles = allFiles == null
                        ? Directory.EnumerateFiles(directory, pattern)
                        : allFiles.Union(Directory.EnumerateFiles(directory, pattern));
                }

                // Enumeration is lazy. An error while reading the folder ends this loop through
                // the outer catch, but rows already added stay.
                foreach (var lsdxFile in allFiles)
                {
                    lock (_lsdxFileListLock)
                    {
                        // Catches files already added by another root's thread or by the file
                        // dialog.
                        if (lsdxFileList.Any(i => i.FileInfo.FullName == lsdxFile))
                        {
                            // File already in the list
                            continue;
                        }

                        try
                        {
                            lsdxFileList.Add(new LSDProperty
                            {
                                FileInfo = new FileInfo(lsdxFile),
                                FileHeader = GetFileHeader(lsdxFile),
                            });
                        }
                        catch
                        {
                            // A file whose header cannot be read is left out; the others are still added
                        }
                    }
                }
            }
            catch
            {
                // Continue search in other directories
            }
        }

        /// <summary>
        /// Opens the file and parses only its header, choosing the parser by extension. .lsd and
        /// .csv files are read as they are; .lsrx and every other extension are xz-decoded first.
        /// Open, decode and parse errors are thrown to the caller, which leaves the file out.
        /// </summary>
        private IDataFileHeader GetFileHeader(string filePath)
        {
            using (var fileStream = File.OpenRead(filePath))
            {
                switch (Path.GetExtension(filePath).ToLowerInvariant())
                {
                    // LSD files are not encoded
                    case ".lsd":
                        return new LSDFile(fileStream).ParseHeader();
                    // CSV files are not encoded
                    case ".csv":
                        using (var reader = new StreamReader(fileStream))
                        {
                            return new BrivaTia.v200.CsvFileFormat.CsvFile(reader).ParseHeader();
                        }
                    case ".lsrx":
                        using (var decodeStream = new XZInputStream(fileStream))
                        using (var decompressedReader = new StreamReader(decodeStream))
                        {
                            return new LSRxFile(decompressedReader).ParseHeader();
                        }
                    // Covers .lsdx and any unlisted extension, so a ".xz" file is parsed as
                    // xz-compressed LSDx.
                    default:
                        using (var decodeStream = new XZInputStream(fileStream))
                        using (var decompressedReader = new StreamReader(decodeStream))
                        {
                            return new BrivaTia.v200.LSDxFileFormat.LSDxFile(decompressedReader).ParseHeader();
                        }
                }
            }
        }

        /// <summary>
        /// Event to notify dashboard that download was requested
        /// </summary>
        public event Action<ILorledorInstrument> OnDownloadSelected;

        /// <summary>
        /// Opens the legacy connection window, modal over the hosting window. While it is open,
        /// each Continue adds the chosen instrument to the discovery list. The handler is detached
        /// after the window closes, so repeated calls do not stack handlers.
        /// </summary>
        public void FindInstrument(object sender, RoutedEventArgs e)
        {
            var legacyConnection = new LegacyConnectionWindow()
            {
                Owner = this.ParentOfType<Window>(),
                ContinueButtonVisibility = Visibility.Visible,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            legacyConnection.ContinueClicked += AddInstrumentHandler;
            legacyConnection.ShowDialog();
            legacyConnection.ContinueClicked  -= AddInstrumentHandler;
        }

        private void HideInstrument(object sender, RoutedEventArgs e)
        {
            // The selection is copied first, so the loop does not enumerate a collection that the
            // removals below may change.
            foreach (var instrument in InstrumentList.SelectedInstruments.ToList())
            {
                instrument.Upsert(null, false);
                ApexAutoDiscoveryList.AutoDiscoveryViewModel.RemoveDeviceFromList(instrument);
            }
        }

        /// <summary>
        /// Only the first selected instrument is used. A cached entry is connected first, and if
        /// the connection returns null, an error overlay is shown and no download is raised.
        /// </summary>
        private async void SelectInstrument(object sender, object e)
        {
            if (InstrumentList.SelectedInstruments == null || !InstrumentList.SelectedInstruments.Any())
            {
                new QuaveTix.Controls.ConfirmationDialog(MessageBoxButtons.OK, MessageBoxIcon.Warning)
                {
                    MessageText = TryFindResource("Label_One_Instrument_Minimum").ToString()
                }
                .ShowConfirmationDialogOverlay(null, false);
                return;
            }

            var instrument = InstrumentList.SelectedInstruments.First();
            if (instrument is CachedInstrumentConnection)
            {
                instrument = await InstrumentList.ConnectToCachedInstrument(instrument as CachedInstrumentConnection);
                if (instrument == null)
                {
                    new QuaveTix.Controls.ConfirmationDialog
                    {
                        MessageText = (string)TryFindResource("Message_Error_Connection_Failed")
                    }.ShowConfirmationDialogOverlay(null, false);

                    return;
                }
            }

            OnDownloadSelected?.Invoke(instrument);
        }

        private void ManualUSBScan(object sender, RoutedEventArgs e)
        {
            // The null-conditional means no scan is started when the list control is absent.
            InstrumentList?.UsbManualScan();
        }

        // Select multiple LSDx files
        private void OnLoadLSDxFiles(object sender, RoutedEventArgs e)
        {
            // With no file row selected, the user is warned and nothing is opened.
            if (LSDxAutoDiscoveryList.SelectedItems == null || LSDxAutoDiscoveryList.SelectedItems.Count == 0)
            {
                new QuaveTix.Controls.ConfirmationDialog(MessageBoxButtons.OK, MessageBoxIcon.Warning)
                {
                    MessageText = TryFindResource("Label_One_LSDx_Minimum").ToString()
                }.ShowConfirmationDialogOverlay(null, false);
                return;
            }

            var files = new List<string>();
            // Items that are not LSDProperty rows are ignored. OpenFiles is not awaited, so this
            // handler returns while the imports continue.
            foreach (var item in LSDxAutoDiscoveryList.SelectedItems)
            {
                var file = item as LSDProperty;
                if (file != null)
                {
                    files.Add(file.FileInfo.FullName);
                }
            }

            OpenFiles(files);
        }

        /// <summary>
        /// Adds the instrument chosen in the legacy connection window; a null instrument is
        /// ignored.
        /// </summary>
        private void AddInstrumentHandler(object sender, LegacyConnectionEventArgs e)
        {
            if (e.Instrument != null)
            {
                ApexAutoDiscoveryList.AutoDiscoveryViewModel.AddInstrument(e.Instrument, true);
            }
        }

        /// <summary>
        /// Defaults to true when no value has been set.
        /// </summary>
        public static readonly DependencyProperty DownloadButtonEnabledProperty = DependencyProperty.Register("DownloadButtonEnabled", typeof(bool), typeof(SelectInstrumentPanel), new PropertyMetadata(true));
        public bool DownloadButtonEnabled
        {
            get => (bool)GetValue(DownloadButtonEnabledProperty);
            // Assigning the current value returns without a notification. Otherwise the old and
            // new values are passed to the interceptor. Setting the property through SetValue or a
            // binding skips this setter, so no PropertyChanged is raised that way.
            set
            {
                if (DownloadButtonEnabled == value)
                {
                    return;
                }

                var before = DownloadButtonEnabled;
                SetValue(DownloadButtonEnabledProperty, value);
                OnPropertyChanged(nameof(DownloadButtonEnabled), before, DownloadButtonEnabled);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The interceptor receives the raising callback along with the old and new values, so
        /// whether and when PropertyChanged fires depends on it.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, object before, object after) =>
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
    }
}
