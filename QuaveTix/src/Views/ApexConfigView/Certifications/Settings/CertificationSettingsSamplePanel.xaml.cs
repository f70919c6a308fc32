/*
 * Connects the sample-parameter editors to the bound CertificationViewModel and keeps a cached
 * reference so its certification-type handler can be removed when the DataContext changes. Flow
 * unit options come from the view model's validator and are reloaded on binding and whenever the
 * certification type of that same view model changes. Cleared time and numeric editors are turned
 * into explicit values on the certification's sampleParam, so an empty field does not leave the
 * previous value in the model. FlowUnits reads and writes sampleParam.sampleVolumeUnits directly
 * and raises PropertyChanged so bindings on this control refresh.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using QuaveTix.Annotations;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TimeSpanPicker;

namespace QuaveTix.Views.ApexConfigView.Certifications.Settings
{
    /// <summary>
    /// Interaction logic for CertificationSettingsSamplePanel.xaml
    /// </summary>
    public partial class CertificationSettingsSamplePanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Cached copy of the DataContext, needed because DataContext already holds the new value
        /// when OnDataContextChanged runs, so the old view model can only be reached through this
        /// field.
        /// </summary>
        private ViewModels.CertificationViewModel viewModel;
        
        public CertificationSettingsSamplePanel()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        
        /// <summary>
        /// Flow Units for the Sample Volume fields
        /// </summary>
        public string FlowUnits
        {
            // Returns null while no view model is bound.
            get => viewModel?.Certification.sampleParam.sampleVolumeUnits;
            set
            {
                if (string.Equals(FlowUnits, value, StringComparison.Ordinal))
                    return;

                // A null value is never written to the model, but PropertyChanged is still raised
                // so the binding reads the current unit back.
                if (value?.Equals(viewModel.Certification.sampleParam.sampleVolumeUnits) == false)
                    viewModel.Certification.sampleParam.sampleVolumeUnits = value; // We only need to update the data model, as the setter will force a validation
                OnPropertyChanged();
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            //Unsubscribe
            if (viewModel != null)
                viewModel.CertificationTypeChanged -= ViewModelOnCertificationTypeChanged; 
            
            // A non-null DataContext of another type leaves the cached reference in place, even
            // though its handler was already removed above.
            if (this.DataContext is ViewModels.CertificationViewModel model)
            {
                viewModel = model;
                viewModel.CertificationTypeChanged += ViewModelOnCertificationTypeChanged;
                UpdateFlowUnitOptions();
            }
            else if (this.DataContext == null)
            {
                viewModel = null;
            }
        }
        
        private void ViewModelOnCertificationTypeChanged(ViewModels.CertificationViewModel certificationViewModel)
        {
            // The event passes the view model whose type changed; only a change on the one bound
            // here rebuilds the options.
            if (ReferenceEquals(certificationViewModel, viewModel))
                UpdateFlowUnitOptions();
        }
        /// <summary>
        /// If value is null, set field to 0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimePickerChanged(object sender, Telerik.Windows.Controls.TimeSpanPicker.ValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue && viewModel != null)
            {
                // The sender is matched against the three named pickers, and each one resets its
                // own sampleParam field.
                if (sender.Equals(this.SampleTimePicker))
                {
                    viewModel.Certification.sampleParam.sampleTime = 0;
                }
                else if (sender.Equals(this.HoldTimePicker))
                {
                    viewModel.Certification.sampleParam.sampleHold = 0;
                }
                else if (sender.Equals(this.DelayTimePicker))
                {
                    viewModel.Certification.sampleParam.sampleDelay = 0;
                }
                
                (sender as RadTimeSpanPicker)?.GetBindingExpression(RadTimeSpanPicker.ValueProperty).UpdateTarget();
            }
        }

        /// <summary>
        /// Update the available flow unit options based on model
        /// </summary>
        private void UpdateFlowUnitOptions()
        {
            FlowUnitsTextBox.Items.Clear();
            
            foreach (string item in viewModel.Validator.GetAllowedFlowUnits)
            {
                FlowUnitsTextBox.Items.Add(item);
            }

            // With exactly one allowed unit there is no choice to make, so the box is read-only;
            // zero or several units leave it editable.
            FlowUnitsTextBox.IsReadOnly = FlowUnitsTextBox.Items.Count == 1;

            // Raised after the items are replaced so the bound FlowUnits value is read again
            // against the new list.
            OnPropertyChanged(nameof(FlowUnits));
        }

        #region Property Changed

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private void CyclesTextBox_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if (!e.NewValue.HasValue && viewModel != null) 
            {
                // we need to double set the property to take into account if the cycle has been set to 1 and it is trying to be updated to -1
                viewModel.Certification.sampleParam.sampleCycles = -2;
                viewModel.Certification.sampleParam.sampleCycles = -1;
            }
        }

        private void VolumeTextBox_OnValueChanged(object sender, RadRangeBaseValueChangedEventArgs e)
        {
            if(!e.NewValue.HasValue && viewModel!=null)
            {
                // Passing through -1 makes the final assignment of 0 a real change even when the
                // volume is already 0.
                viewModel.SampleVolume = -1;
                viewModel.SampleVolume = 0;
            }
        }
    }
}
