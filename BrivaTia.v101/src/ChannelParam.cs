using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v101.Concretes;

/// <summary>
///    Provides settings about the device channel
/// </summary>
[DataContract]
public class ChannelParam : INotifyPropertyChanged
{
	/// <summary>
	/// Because the class carries DataContract, only members marked DataMember are serialized; these
	/// backing fields and the event are left out.
	/// </summary>
	private int channelMax;
	private IList<string> channelLabels;
	private IList<int> channelThreshold;
	private bool pwdEnable;
	private int pwdValue;
	private int pwdChannel;

	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	///    Maximum size of all channels. Depend on the total number of channels
	/// </summary>
	[DataMember(Name = "channelMax")]
	public int ChannelMax
	{
		get => channelMax;
		set
		{
			// Every setter in this class returns early on an unchanged value, so PropertyChanged
			// means the value really changed.
			if (channelMax == value)
			{
				return;
			}

			channelMax = value;
			OnPropertyChanged(PropertyChangeArgs.ChannelMax);
		}
	}

	/// <summary>
	///    Labels of each channel, in nanometer
	/// </summary>
	[DataMember(Name = "channelLabels")]
	public IList<string> ChannelLabels
	{
		get => channelLabels;
		set
		{
			// Lists compare by reference here. Assigning a new list with equal contents still
			// raises the event, and changing the current list in place raises none.
			if (Equals(channelLabels, value))
			{
				return;
			}

			channelLabels = value;
			OnPropertyChanged(PropertyChangeArgs.ChannelLabels);
		}
	}

	/// <summary>
	///    Represents the current threshold for each channel in counts.
	/// </summary>
	[DataMember(Name = "channelThreshold")]
	public IList<int> ChannelThreshold
	{
		get => channelThreshold;
		set
		{
			// The same reference rule as for ChannelLabels applies: edit a copy and assign it so
			// listeners are notified.
			if (Equals(channelThreshold, value))
			{
				return;
			}

			channelThreshold = value;
			OnPropertyChanged(PropertyChangeArgs.ChannelThreshold);
		}
	}

	/// <summary>
	///    Set to true if the password is enabled
	/// </summary>
	[DataMember(Name = "pwdEnable")]
	public bool PwdEnable
	{
		get => pwdEnable;
		set
		{
			if (pwdEnable == value)
			{
				return;
			}

			pwdEnable = value;
			OnPropertyChanged(PropertyChangeArgs.PwdEnable);
		}
	}

	/// <summary>
	///    Set the value of the password(range 0-5000)
	/// </summary>
	[DataMember(Name = "pwdValue")]
	public int PwdValue
	{
		get => pwdValue;
		set
		{
			if (pwdValue == value)
			{
				return;
			}

			pwdValue = value;
			OnPropertyChanged(PropertyChangeArgs.PwdValue);
		}
	}

	/// <summary>
	///    Set the channel for password
	/// </summary>
	[DataMember(Name = "pwdChannel")]
	public int PwdChannel
	{
		get => pwdChannel;
		set
		{
			if (pwdChannel == value)
			{
				return;
			}

			pwdChannel = value;
			OnPropertyChanged(PropertyChangeArgs.PwdChannel);
		}
	}

	#region INPC

	protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
	{
		PropertyChanged?.Invoke(this, eventArgs);
	}

	#endregion
}
