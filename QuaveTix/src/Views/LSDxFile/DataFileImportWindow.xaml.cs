/*
 * Hosts a DataFileImporterControl that reads the given stream through a DataFileImporterViewModel.
 * When the control hands over the parsed records, OnProcessCompleted keeps them in BulkDataRecord
 * and passes them to the caller's save callback. When the control raises OnFinished, Finish calls
 * Close.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Concretes.DataDownload;

namespace QuaveTix.Views.LSDxFile
{
  public partial class DataFileImportWindow
  {
    #region Data Members

    private readonly Func<BulkDataRecords, Task<bool>> parentFunction;
    public BulkDataRecords BulkDataRecord;

    #endregion

    #region Constructor

    public DataFileImportWindow(StreamReader fileName, Func<BulkDataRecords, Task<bool>> onSaveData, ImageSource imageSource, InstrumentDataSource dataSource = InstrumentDataSource.File)
    {
      parentFunction = onSaveData;
      var window = new DataFileImporterControl(new ViewModels.DataFileImporterViewModel(fileName, dataSource), OnProcessCompleted, imageSource);
      window.OnFinished += Finish;
      Content = window;
      InitializeComponent();
    }

    #endregion

    #region Private Methods

    private Task<bool> OnProcessCompleted(BulkDataRecords bulkDataRecords)
    {
      BulkDataRecord = bulkDataRecords;
      // With no callback supplied, the records are still kept and a completed task holding true is
      // returned, so the control's await goes on.
      return parentFunction != null ? parentFunction?.Invoke(bulkDataRecords) : Task.FromResult(true);
    }

    private void Finish()
    {
      Close();
    }

    #endregion
  }
}
