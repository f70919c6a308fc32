/*
 * Holds one flag, flowTempSensor, and reports changes to it. Its setter does nothing when the
 * value is unchanged. Otherwise it stores the value and passes the name with the old and new boxed
 * values to PropertyChangedNotificationInterceptor, along with a callback that raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    public class InstrumentError : INotifyPropertyChanged
    {
        private bool _flowTempSensor;
        public bool flowTempSensor
        { get { return _flowTempSensor; } set { if (!_flowTempSensor.Equals(value)) { object before = this.flowTempSensor; _flowTempSensor = value; object after = this.flowTempSensor; OnPropertyChanged("flowTempSensor", before, after); } } }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void OnPropertyChanged(string propertyName, object before, object after) { PropertyChangedNotificationInterceptor.Intercept(this, () => OnPropertyChanged(propertyName), propertyName, before, after); }
    }
}
