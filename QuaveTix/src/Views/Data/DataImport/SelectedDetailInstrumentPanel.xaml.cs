/*
 * Shows the instruments it was given and lets the user pick some of them. Connect passes the
 * selected InstrumentInfo items to OnResult subscribers, and Cancel passes an empty list. Because
 * Connect refuses an empty selection, an empty result always means the user cancelled. Property
 * changes go through PropertyChangedNotificationInterceptor.Intercept with the old and new values,
 * and it gets a callback that raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Forms = System.Windows.Forms;
using BrivaTia.Communication;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using Telerik.Windows.Controls;

namespace QuaveTix.Views.Data.DataImport
{
    public partial class SelectedDetailInstrumentPanel : INotifyPropertyChanged
    {
        public Forms.DialogResult Result;
        private ObservableCollection<InstrumentInfo> _instrumentInfoList;

        public ObservableCollection<InstrumentInfo> InstrumentInfoList
        {
            get { return _instrumentInfoList; }
            set
            {
                // Assigning the same collection again raises no notification.
                if (Equals(_instrumentInfoList, value)) return;
                var before = InstrumentInfoList;
                _instrumentInfoList = value;
                OnPropertyChanged(nameof(InstrumentInfoList), before, InstrumentInfoList);
            }
        }

        public SelectedDetailInstrumentPanel(IEnumerable<InstrumentInfo> selectedInstruments)
        {
            InitializeComponent();
            // A fresh collection is assigned first, so the Add calls below only raise collection
            // events, not property changes.
            InstrumentInfoList = new ObservableCollection<InstrumentInfo>();

            foreach (var graph in selectedInstruments)
            {
                InstrumentInfoList.Add(graph);
            }
        }


        public event Action<IEnumerable<InstrumentInfo>> OnResult;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnConnect(object sender, RoutedEventArgs e)
        {
            // At least one instrument must be selected; otherwise a warning is shown and no result
            // is raised.
            if (DevicesViewList.SelectedItems.Count == 0)
            {
                new ConfirmationDialog(
                    Forms.MessageBoxButtons.OK,
                    Forms.MessageBoxIcon.Exclamation)
                {
                    MessageText = TryFindResource("Label_One_Instrument_Minimum").ToString()
                }.ShowConfirmationDialogOverlay();
                return;
            }

            List<InstrumentInfo> instrumentInfoList = new List<InstrumentInfo>();
            foreach (var selectedItem in DevicesViewList.SelectedItems)
            {
                // Selected items that are not InstrumentInfo are skipped.
                if (selectedItem is InstrumentInfo detailInstrumentInfo)
                {
                    instrumentInfoList.Add(detailInstrumentInfo);
                }
            }

            OnResult?.Invoke(instrumentInfoList);
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            OnResult?.Invoke(new List<InstrumentInfo>());
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The interceptor receives the raise as a callback together with the before and after
            // values, instead of PropertyChanged being raised directly.
            PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after);
        }
    }
}
