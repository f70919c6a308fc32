/*
 * Holds a calibration-due flag and notifies listeners through PropertyChanged when it flips,
 * routing each change with its old and new values through PropertyChangedNotificationInterceptor.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace BrivaTia.v200.Concretes
{
	// contains if the cal is due
	public class ServiceStatus : INotifyPropertyChanged
	{
		// calibration due
		private bool calDueInternal = false;
		public bool calDue
		{
			get => calDueInternal;
			set
			{
				// Only a real flip from false to true or back reaches the interceptor; repeated
				// writes of the same value are dropped.
				if (calDueInternal == value) return;
				var before = calDue;
				calDueInternal = value;
				var after = calDue;
				OnPropertyChanged(nameof(calDue), before, after);
			}
		}

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			PropertyChangedNotificationInterceptor.Intercept(this,
				() => OnPropertyChanged(propertyName), propertyName,
				before, after);
		}
	}
}
