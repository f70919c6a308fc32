/*
 * Describes one selectable data-table column by a user-facing DisplayName, a culture-independent
 * SystemName and a FilterText. Each property raises change notifications through the same
 * interceptor pattern as the other view models. The Channel constructor derives the names from a
 * channel: particle channels are named by size, others by their label. The constant strings give
 * SystemName values for the alert and fault columns.
 */
using QuaveTix.Helpers;
using System;
using System.ComponentModel;
using System.Globalization;

namespace QuaveTix.ViewModels.DataTables
{
	public class ColumnSelectionItem : INotifyPropertyChanged
	{
		private string displayName;
		private string systemName;
		private string filterText;

		// dynamic system name
		public const string SystemNameIsAlertAlarm = "IsAlertAlarm";
		public const string SystemNameIsAlertWarning = "IsAlertWarning";
		public const string SystemNameIsAlertAnalogAlarm = "IsAlertAnalogAlarm";
		public const string SystemNameIsAlertAnalogWarning = "IsAlertAnalogWarning";
		public const string SystemNameIsFaultFlow = "IsFaultFlow";
		public const string SystemNameIsFaultLaser = "IsFaultLaser";
		public const string SystemNameIsFaultService = "IsFaultService";

		public string DisplayName
		{
			get
			{
				return this.displayName;
			}
			set
			{
				if (string.Equals(this.displayName, value, StringComparison.Ordinal))
				{
					return;
				}
				var before = DisplayName;
				this.displayName = value;
				var after = this.DisplayName;
				OnPropertyChanged("DisplayName", before, after);
			}
		}
		public string SystemName
		{
			get
			{
				return systemName;
			}
			set
			{
				if (string.Equals(this.systemName, value, StringComparison.Ordinal))
				{
					return;
				}
				var before = this.SystemName;
				this.systemName = value;
				var after = this.SystemName;
				OnPropertyChanged("SystemName", before, after);
			}
		}

		public string FilterText
		{
			get
			{
				return this.filterText;
			}
			set
			{
				if (string.Equals(this.filterText, value, StringComparison.Ordinal))
				{
					return;
				}
				var before = this.FilterText;
				this.filterText = value;
				var after = this.FilterText;
				OnPropertyChanged("FilterText", before, after);
			}
		}

		public ColumnSelectionItem()
		{
		}

		/// <summary>
		/// Uses the same string for both names, so display and system name match for plain columns.
		/// </summary>
		public ColumnSelectionItem(string name)
		{
			this.DisplayName = name;
			this.SystemName = name;
		}

		public ColumnSelectionItem(Channel channel)
		{
			// For a particle channel with ParticleSize 0.5 the display name is "0.5 μm" and the
			// system name "0.5". The 0.0### pattern keeps one to four decimals, so 1.23456 becomes
			// "1.2346".
			if (channel.IsParticleChannel)
			{
				// string.Format uses the current culture, so the display may show a comma as
				// decimal separator. The system name on the next line always uses the invariant
				// "." and so does not vary between machines.
				this.DisplayName = string.Format("{0:0.0###} μm", channel.ParticleSize.Value);
				this.SystemName = channel.ParticleSize.Value.ToString("0.0###", CultureInfo.InvariantCulture);
				return;
			}
			// Non-particle channels use the label for both names.
			this.DisplayName = channel.Label;
			this.SystemName = channel.Label;
		}

		#region INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void OnPropertyChanged(string propertyName, object before, object after)
		{
			// > Logging what caused property changed notifications
			PropertyChangedNotificationInterceptor.Intercept
			(
				this,
				() => this.OnPropertyChanged(propertyName),
				propertyName,
				before,
				after
			);
		}
		#endregion
	}
}
