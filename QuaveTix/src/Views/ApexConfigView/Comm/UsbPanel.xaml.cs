/*
 * Links the USB and file output controls to the msdOptions of the instrument settings. When the
 * data context changes, any missing msdOptions parts are created with default objects. The stored
 * CSV and PDF formats and units are then shown on the controls, and the XLSX controls are shown or
 * hidden depending on whether configuration version "2.03" is supported. CSV raw and normalized
 * output are two independent toggles stored as "raw", "norm" or "rawAndNorm", while PDF output
 * takes exactly one of "raw" or "norm". The handlers below write the user's choices back into
 * these same objects.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using RadioButton = System.Windows.Controls.RadioButton;

namespace QuaveTix.Views.ApexConfigView.Comm;

public partial class UsbPanel : UserControl, INotifyPropertyChanged
{
	public UsbPanel()
	{
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
	{
		if (GalriNorViewModel?.Settings?.outputParam == null)
		{
			return;
		}

		// The ??= operator creates objects only where they are null, so existing settings are
		// kept. After this step the CSV and PDF parameters exist, which lets the handlers' null
		// checks pass once a data context has been applied.
		GalriNorViewModel.Settings.outputParam.msdOptions ??= new MsdOptions();

		GalriNorViewModel.Settings.outputParam.msdOptions.csvParams ??= new MsdCsvParams
		{
			dataFormat = new DataFormat2()
		};
		GalriNorViewModel.Settings.outputParam.msdOptions.lsdxParams ??= new MsdLsdxParams();
		GalriNorViewModel.Settings.outputParam.msdOptions.pdfParams ??= new MsdPdfParams
		{
			dataFormat = new DataFormat2()
		};

		// "rawAndNorm" checks both CSV toggles. An unrecognised or null value leaves the toggles
		// as they were.
		switch (GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat?.rawNorm)
		{
			case "rawAndNorm":
				CsvRawNorm_Raw.IsChecked = true;
				CsvRawNorm_Normalized.IsChecked = true;
				break;
			case "raw":
				CsvRawNorm_Raw.IsChecked = true;
				CsvRawNorm_Normalized.IsChecked = false;
				break;
			case "norm":
				CsvRawNorm_Raw.IsChecked = false;
				CsvRawNorm_Normalized.IsChecked = true;
				break;
		}

		switch (GalriNorViewModel.Settings.outputParam.msdOptions.pdfParams.dataFormat?.rawNorm)
		{
			case "raw":
				PdfRawNorm_Raw.IsChecked = true;
				break;
			case "norm":
				PdfRawNorm_Normalized.IsChecked = true;
				break;
		}

		// Unit buttons are matched by Tag, in the same way for CSV and for PDF. If none matches,
		// the current state is kept.
		RadioButton csvRadioButtonSelection = new[] { CsvNormalizeUnits_FT3, CsvNormalizeUnits_M3, CsvNormalizeUnits_L }.FirstOrDefault(radioButton => (string)radioButton.Tag == GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat?.normalizeUnits);
		if (csvRadioButtonSelection != null)
		{
			csvRadioButtonSelection.IsChecked = true;
		}

		RadioButton pdfRadioButtonSelection = new[] { PdfNormalizeUnits_FT3, PdfNormalizeUnits_M3, PdfNormalizeUnits_L }.FirstOrDefault(radioButton => (string)radioButton.Tag == GalriNorViewModel.Settings.outputParam.msdOptions.pdfParams.dataFormat?.normalizeUnits);
		if (pdfRadioButtonSelection != null)
		{
			pdfRadioButtonSelection.IsChecked = true;
		}

		// xlsxParams is created only when version "2.03" is supported, and the XLSX column then
		// takes the remaining width. Otherwise the related controls are collapsed and the column
		// shrinks to its content.
		if (GalriNorViewModel?.IsConfigurationVersionSupported("2.03") == true)
		{
			GalriNorViewModel.Settings.outputParam.msdOptions.xlsxParams ??= new MsdXlsxParams();
			HeaderReportOutput.Visibility = Visibility.Visible;
			StackPanelFileFormat.Visibility = Visibility.Visible;
			GridOutputXlsx.Visibility = Visibility.Visible;
			ColumnDataOutputXlsx.Width = new GridLength(1, GridUnitType.Star);
		}
		else
		{
			HeaderReportOutput.Visibility = Visibility.Collapsed;
			StackPanelFileFormat.Visibility = Visibility.Collapsed;
			GridOutputXlsx.Visibility = Visibility.Collapsed;
			ColumnDataOutputXlsx.Width = GridLength.Auto;
		}
	}

	/// <summary>
	/// Clears the alarm, sample and average print flags for whichever output parameter version is
	/// present. It does nothing when printOptions is null or the type matches neither version.
	/// </summary>
	private void OutputSampleOrAlarm_OnChecked(object sender, RoutedEventArgs e)
	{
		switch (GalriNorViewModel?.Settings.outputParam)
		{
			case InstrumentSettingsOutputParam v200 when v200.printOptions != null:
				v200.printOptions.outputOnAlarm = v200.printOptions.outputOnSample = v200.printOptions.outputAverage = false;
				break;
			case BrivaTia.v230.Concretes.InstrumentSettingsOutputParam v230 when v230.printOptions != null:
				v230.printOptions.outputOnAlarm = v230.printOptions.outputOnSample = v230.printOptions.outputAverage = false;
				break;
			default:
				break;
		}
	}

	private void CsvRawNorm_Checked(object sender, RoutedEventArgs e)
	{
		if (GalriNorViewModel?.Settings?.outputParam?.msdOptions?.csvParams?.dataFormat == null)
		{
			return;
		}

		// At least one CSV toggle must stay on, so if both are off, Raw is checked again. For
		// example, Raw off and Normalized on gives "norm", and turning Raw back on gives
		// "rawAndNorm".
		if (CsvRawNorm_Raw.IsChecked != true && CsvRawNorm_Normalized.IsChecked != true)
		{
			CsvRawNorm_Raw.IsChecked = true;
		}

		if (CsvRawNorm_Raw.IsChecked == true && CsvRawNorm_Normalized.IsChecked == true)
		{
			GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat.rawNorm = "rawAndNorm";
		}
		else if (CsvRawNorm_Normalized.IsChecked == true)
		{
			GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat.rawNorm = "norm";
		}
		else
		{
			GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat.rawNorm = "raw";
		}
	}

	private void PdfRawNorm_Checked(object sender, RoutedEventArgs e)
	{
		if (GalriNorViewModel?.Settings?.outputParam?.msdOptions?.pdfParams?.dataFormat == null)
		{
			return;
		}

		// Any sender other than PdfRawNorm_Raw is written as "norm".
		GalriNorViewModel.Settings.outputParam.msdOptions.pdfParams.dataFormat.rawNorm = sender == PdfRawNorm_Raw ? "raw" : "norm";
	}

	private void CsvNormalizeUnits_Checked(object sender, RoutedEventArgs e)
	{
		if (GalriNorViewModel?.Settings?.outputParam?.msdOptions?.csvParams?.dataFormat == null)
		{
			return;
		}

		// The CSV unit comes from the sender's Tag, which must be a string.
		GalriNorViewModel.Settings.outputParam.msdOptions.csvParams.dataFormat.normalizeUnits = (string)(sender as RadioButton).Tag;
	}

	private void PdfNormalizeUnits_Checked(object sender, RoutedEventArgs e)
	{
		if (GalriNorViewModel?.Settings?.outputParam?.msdOptions?.pdfParams?.dataFormat == null)
		{
			return;
		}

		GalriNorViewModel.Settings.outputParam.msdOptions.pdfParams.dataFormat.normalizeUnits = (string)(sender as RadioButton).Tag;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string propertyName)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Passes PropertyChangedNotificationInterceptor a callback that raises PropertyChanged,
	/// together with the property name and its old and new values.
	/// </summary>
	protected void OnPropertyChanged(string propertyName, object before, object after)
	{
		PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
	}
}
