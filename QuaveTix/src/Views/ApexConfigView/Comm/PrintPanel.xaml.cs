/*
 * Links the print output radio buttons to the print options data format in the instrument
 * settings, for both the v200 and the v230 output parameter types. When the data context changes,
 * the stored rawNorm and normalizeUnits values are shown by checking the matching buttons. The
 * Checked handlers write the user's choice back. Each handler finds the data format through the
 * same type switch, and it stops without changes when the view model, settings, print options or
 * data format are missing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BrivaTia.v200.Concretes;
using QuaveTix.ViewModels;
using RadioButton = System.Windows.Controls.RadioButton;

namespace QuaveTix.Views.ApexConfigView.Comm;

public partial class PrintPanel : UserControl, IComponentConnector
{
	private GalriNorViewModelBase GalriNorViewModel => DataContext as GalriNorViewModelBase;

	public PrintPanel()
	{
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	#region events

	private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		BrivaTia.v200.Concretes.DataFormat printOptionsDataFormat;
		// The v200 and v230 output parameter types are matched separately, but both expose a
		// DataFormat of the v200 type. A null or different outputParam ends the method in the
		// default case.
		switch (GalriNorViewModel?.Settings?.outputParam)
		{
			case InstrumentSettingsOutputParam v200 when v200.printOptions != null:
				printOptionsDataFormat = v200.printOptions.dataFormat;
				break;
			case BrivaTia.v230.Concretes.InstrumentSettingsOutputParam v230 when v230.printOptions != null:
				printOptionsDataFormat = v230.printOptions.dataFormat;
				break;
			default:
				return;
		}

		// Only "raw" and "norm" are recognised, and any other value leaves both buttons as they
		// are.
		switch (printOptionsDataFormat?.rawNorm)
		{
			case "raw":
				RawNorm_Raw.IsChecked = true;
				break;
			case "norm":
				RawNorm_Normalized.IsChecked = true;
				break;
		}

		// Each unit button is matched by its Tag against normalizeUnits. For example, if
		// normalizeUnits equals the Tag of NormalizeUnits_M3, that button is checked. If nothing
		// matches, the buttons keep their current state.
		RadioButton radioButtonSelection = new[] { NormalizeUnits_FT3, NormalizeUnits_M3, NormalizeUnits_L }.FirstOrDefault(radioButton => (string)radioButton.Tag == printOptionsDataFormat?.normalizeUnits);
		if (radioButtonSelection != null)
		{
			radioButtonSelection.IsChecked = true;
		}
	}

	private void OutputSampleOrAlarm_OnChecked(object sender, RoutedEventArgs e)
	{
		if (this.DataContext is GalriNorViewModelBase vm)
		{
			// Both CSV output flags on msdOptions are cleared through a single chained assignment.
			vm.Settings.outputParam.msdOptions.csvParams.outputOnAlarm = vm.Settings.outputParam.msdOptions.csvParams.outputOnSample = false;
		}
	}

	private void RawNorm_Checked(object sender, RoutedEventArgs e)
	{
		BrivaTia.v200.Concretes.DataFormat printOptionsDataFormat;
		switch (GalriNorViewModel?.Settings?.outputParam)
		{
			case InstrumentSettingsOutputParam v200 when v200.printOptions != null:
				printOptionsDataFormat = v200.printOptions.dataFormat;
				break;
			case BrivaTia.v230.Concretes.InstrumentSettingsOutputParam v230 when v230.printOptions != null:
				printOptionsDataFormat = v230.printOptions.dataFormat;
				break;
			default:
				return;
		}

		if (printOptionsDataFormat == null)
		{
			return;
		}

		// Any sender other than RawNorm_Raw is written as "norm".
		printOptionsDataFormat.rawNorm = sender == RawNorm_Raw ? "raw" : "norm";
	}

	private void NormalizeUnits_Checked(object sender, RoutedEventArgs e)
	{
		BrivaTia.v200.Concretes.DataFormat printOptionsDataFormat;
		switch (GalriNorViewModel?.Settings?.outputParam)
		{
			case InstrumentSettingsOutputParam v200 when v200.printOptions != null:
				printOptionsDataFormat = v200.printOptions.dataFormat;
				break;
			case BrivaTia.v230.Concretes.InstrumentSettingsOutputParam v230 when v230.printOptions != null:
				printOptionsDataFormat = v230.printOptions.dataFormat;
				break;
			default:
				return;
		}

		if (printOptionsDataFormat == null)
		{
			return;
		}

		// The unit stored is the string held in the sender's Tag, so each unit button's Tag must
		// be a string.
		printOptionsDataFormat.normalizeUnits = (string)(sender as RadioButton).Tag;
	}

	#endregion
}
