/*
 * Holds pump-startup and stop-disable flags plus an integer flow scalar and offset. It hands each
 * real change to the shared interceptor along with a callback that raises PropertyChanged. The
 * class implements ISamplingParam, and the interface-typed sampling section in InstrumentSettings
 * is deserialized as this concrete type.
 */
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    public class SamplingParam : ISamplingParam, INotifyPropertyChanged
    {
        private bool _pumpStartup;
        public bool pumpStartup
        {
            get { return _pumpStartup; }
            set
            {
                // This is a value comparison on bool, so writing the current value again produces
                // no notification.
                if (_pumpStartup == value)
                    return;

                object before = this.pumpStartup;
                _pumpStartup = value;
                object after = this.pumpStartup;

                this.OnPropertyChanged(nameof(pumpStartup), before, after);
            }
        }

        private bool _stopDisable;
        public bool stopDisable
        {
            get { return _stopDisable; }
            set
            {
                if (_stopDisable == value)
                    return;

                object before = this.stopDisable;
                _stopDisable = value;
                object after = this.stopDisable;

                this.OnPropertyChanged(nameof(stopDisable), before, after);
            }
        }

        private int _customerFlowScalar;
        public int customerFlowScalar
        {
            get { return _customerFlowScalar; }
            set
            {
                // A plain int comparison, so any integer, including zero or negatives, is accepted
                // without a range check; only a differing value notifies.
                if (_customerFlowScalar == value)
                    return;

                // before and after are boxed ints here: changing 10 to 12 passes boxed 10 and 12
                // to the interceptor. Anyone comparing them as object must use Equals, since == on
                // object compares references.
                object before = this.customerFlowScalar;
                _customerFlowScalar = value;
                object after = this.customerFlowScalar;

                this.OnPropertyChanged(nameof(customerFlowScalar), before, after);
            }
        }

        private int _customerFlowOffset;
        public int customerFlowOffset
        {
            get { return _customerFlowOffset; }
            set
            {
                if (_customerFlowOffset == value)
                    return;

                object before = this.customerFlowOffset;
                _customerFlowOffset = value;
                object after = this.customerFlowOffset;

                this.OnPropertyChanged(nameof(customerFlowOffset), before, after);
            }
        }

        [field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// This method runs only through the callback given to the interceptor in
		/// OnPropertyChanged, and it reports the property name alone, not the values.
		/// </summary>
		protected void NotifyPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		protected void OnPropertyChanged(string propertyName, object before, object after) {
            BrivaTia.Helper.PropertyChangedNotificationInterceptor.Intercept(
                this,
                () => this.NotifyPropertyChanged(propertyName),
                propertyName,
                before,
                after);
		}
	}
}
