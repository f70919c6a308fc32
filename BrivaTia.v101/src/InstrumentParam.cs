using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v101.Concretes;

/// <summary>
///    Provides information about the instrument
/// </summary>
[DataContract]
public class InstrumentParam : INotifyPropertyChanged
{
	private string model;
	private long serialNumber;
	private long sensorNumber;
	private string type;

	/// <summary>
	/// The field: target puts NonSerialized on the hidden delegate field, so subscribers are not
	/// carried along by serializers that honour that attribute.
	/// </summary>
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	///    The model of the instrument, can be GalriNor, GalriNorRealtime, ApexOTS
	/// </summary>
	[DataMember(Name = "model")]
	public string Model
	{
		get => model;
		set
		{
			// This is an ordinal comparison: setting the same text again raises no event, while a
			// change in case does.
			if (string.Equals(model, value, StringComparison.Ordinal))
			{
				return;
			}

			model = value;
			OnPropertyChanged(PropertyChangeArgs.Model);
		}
	}

	/// <summary>
	///    The device's serial number
	/// </summary>
	[DataMember(Name = "serialNumber")]
	public long SerialNumber
	{
		get => serialNumber;
		set
		{
			// Setting the same number again raises no event; listeners hear only real changes.
			if (serialNumber == value)
			{
				return;
			}

			serialNumber = value;
			OnPropertyChanged(PropertyChangeArgs.SerialNumber);
		}
	}

	/// <summary>
	///    The device's sensor number
	/// </summary>
	[DataMember(Name = "sensorNumber")]
	public long SensorNumber
	{
		get => sensorNumber;
		set
		{
			if (sensorNumber == value)
			{
				return;
			}

			sensorNumber = value;
			OnPropertyChanged(PropertyChangeArgs.SensorNumber);
		}
	}

	/// <summary>
	///    The type of the instrument
	/// </summary>
	[DataMember(Name = "type")]
	public string Type
	{
		get => type;
		set
		{
			if (string.Equals(type, value, StringComparison.Ordinal))
			{
				return;
			}

			type = value;
			OnPropertyChanged(PropertyChangeArgs.Type);
		}
	}

	protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
	{
		// The null-conditional reads the handler once, so a listener removed on another thread
		// between the check and the call does not throw.
		PropertyChanged?.Invoke(this, eventArgs);
	}
}
