/*
 * Runs a data-file import as soon as the control is initialized, showing progress in StatusLabel
 * and ProgressBar. OnInitialized awaits the view model's Init. On true it copies the parsed fields
 * into a BulkDataRecords and awaits the save callback; on false it shows the corrupt-file message
 * in red. OnFinished is raised after either path, including when an exception is caught.
 */
using System;
using System.Threading.Tasks;
using QuaveTix.Annotations;
using QuaveTix.ViewModels;
using System.Windows.Controls;
using System.Windows.Media;
using BrivaTia.v200.Concretes.DataDownload;

namespace QuaveTix.Views.LSDxFile;

public partial class DataFileImporterControl
{
  #region Data members

  [NotNull]
  private readonly Func<BulkDataRecords, Task<bool>> onSaveData;
  [NotNull]
  private readonly DataFileImporterViewModel viewModel;

  #endregion

  #region Constructor

  public DataFileImporterControl([NotNull] DataFileImporterViewModel viewModel, [NotNull] Func<BulkDataRecords, Task<bool>> onSaveData, ImageSource imageSource)
  {
    this.viewModel = viewModel;
    this.onSaveData = onSaveData;
    DataContext = this.viewModel;
    // Subscribed before InitializeComponent so the handler is attached before the element
    // completes initialization.
    Initialized += OnInitialized;

    InitializeComponent();
    // Set after InitializeComponent, since named XAML elements such as InstrumentImage are only
    // assigned there.
    this.InstrumentImage.Source = imageSource;
  }

  #endregion

  #region Event

  public event Action OnFinished;

  #endregion

  #region Event Handlers

  /// <summary>
  /// An exception from Init or the save is shown as a failure, and OnFinished is still raised.
  /// </summary>
  private async void OnInitialized(object sender, EventArgs eventArgs)
  {
    try
    {
    if(await viewModel.Init())
    {
      StatusLabel.Content = (string)TryFindResource("Message_Saving_Records");
      ProgressBar.IsIndeterminate = true;
      var bulkDataRecords = new BulkDataRecords
      {
        DataSource = viewModel.DataSource,
        SerialNumber = viewModel.SerialNumber,
        DataRecords = viewModel.DataRecords,
        AuditTrails = viewModel.AuditTrails,
        ComplianceReports = viewModel.ComplianceReports,
        Calibration = viewModel.Calibration,
        Firmware = viewModel.Firmware
      };
      await onSaveData?.Invoke(bulkDataRecords);

      ProgressBar.IsIndeterminate = false;
      StatusLabel.Content = (string)TryFindResource("Message_Import_Complete");
    }
    else
    {
      StatusLabel.Content = (string)TryFindResource("Message_File_Corrupt");
      StatusLabel.Foreground = Brushes.Red;
    }
    }
    catch(Exception)
    {
      // Turns off the spinner in case the exception came from the save after it was switched on.
      ProgressBar.IsIndeterminate = false;
      StatusLabel.Content = (string)TryFindResource("Message_File_Corrupt");
      StatusLabel.Foreground = Brushes.Red;
    }

    OnFinished?.Invoke();
  }

  #endregion
}
