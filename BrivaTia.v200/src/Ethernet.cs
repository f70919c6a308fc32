/*
 * Holds a network connection's state (a connected flag plus address, mask, gateway and MAC
 * strings) and reports each change through PropertyChanged. Every setter drops a value equal to
 * the stored one, stores the new one, and passes the property name with its old and new values to
 * the three-argument OnPropertyChanged. That method hands them to
 * PropertyChangedNotificationInterceptor together with a callback that raises the event.
 */
using System;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
	// contains the ethernet information
	public class Ethernet : INotifyPropertyChanged
	{
		// connected boolean
		private bool connectedInternal = false;
		public bool connected
		{
			get => connectedInternal;
			set
			{
				if (connectedInternal == value) return;
				var before = connected;
				connectedInternal = value;
				var after = connected;
				OnPropertyChanged(nameof(connected), before, after);
			}
		}


		// IP address
		private string ipInternal = null;
		public string ip
		{
			get => ipInternal;
			set
			{
				// Ordinal comparison: null equals null, but null against an empty string counts as
				// a change, and so does any difference in letter case, such as "abc" against
				// "ABC".
				if (String.Equals(ipInternal, value, StringComparison.Ordinal)) return;
				var before = ip;
				ipInternal = value;
				var after = ip;
				OnPropertyChanged(nameof(ip), before, after);
			}
		}

		// subnet mask
		private string subnetInternal = null;
		public string subnet
		{
			get => subnetInternal;
			set
			{
				if (String.Equals(subnetInternal, value, StringComparison.Ordinal)) return;
				var before = subnet;
				subnetInternal = value;
				var after = subnet;
				OnPropertyChanged(nameof(subnet), before, after);
			}
		}

		// subnet gateway
		private string gatewayInternal = null;
		public string gateway
		{
			get => gatewayInternal;
			set
			{
				if (String.Equals(gatewayInternal, value, StringComparison.Ordinal)) return;
				var before = gateway;
				gatewayInternal = value;
				var after = gateway;
				OnPropertyChanged(nameof(gateway), before, after);
			}
		}

		// subnet MAC address
		private string macAddressInternal = null;
		public string macAddress
		{
			get => macAddressInternal;
			set
			{
				if (String.Equals(macAddressInternal, value, StringComparison.Ordinal)) return;
				var before = macAddress;
				macAddressInternal = value;
				var after = macAddress;
				OnPropertyChanged(nameof(macAddress), before, after);
			}
		}

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first means a handler removed after the null check cannot turn
			// the call into a null dereference.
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
