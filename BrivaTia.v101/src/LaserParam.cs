using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v101.Concretes;

/// <summary>
///    Provides settings and life parameters about the resonator
/// </summary>
[DataContract]
public class LaserParam : INotifyPropertyChanged
{
	/// <summary>
	/// Because the class carries DataContract, only DataMember properties are serialized. Each
	/// setter raises PropertyChanged only when the stored value changes.
	/// </summary>
	private double laserPower;
	private double laserPowerHigh;
	private double laserPowerLow;
	private double laserCurrent;
	private double laserCurrentHigh;
	private double laserCurrentLow;
	private double laserSupply;
	/// <summary>
	/// The supply high limit is an int, unlike its double siblings, so it holds whole volts only
	/// and a fractional limit cannot be stored.
	/// </summary>
	private int laserSupplyHigh;
	private double laserSupplyLow;
	private double laserReference;
	private double laserLife;
	private double laserLifeHigh;

	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	///    Present laser power in percentage
	/// </summary>
	[DataMember(Name = "laserPower")]
	public double LaserPower
	{
		get => laserPower;
		set
		{
			// Exact double comparison: NaN never equals itself, so assigning NaN raises the event
			// every time. 0.0 and -0.0 count as equal, so switching between them raises nothing.
			// The same holds for every double setter in this class.
			if (laserPower == value)
			{
				return;
			}

			laserPower = value;
			// Listeners are told after the field is updated, so reading the property from a
			// handler returns the new value.
			OnPropertyChanged(PropertyChangeArgs.LaserPower);
		}
	}

	/// <summary>
	///    Threshold upper limit value for laser power diagnostic in percentage
	/// </summary>
	[DataMember(Name = "laserPowerHigh")]
	public double LaserPowerHigh
	{
		get => laserPowerHigh;
		set
		{
			if (laserPowerHigh == value)
			{
				return;
			}

			laserPowerHigh = value;
			OnPropertyChanged(PropertyChangeArgs.LaserPowerHigh);
		}
	}

	/// <summary>
	///    Threshold lower limit value for laser power diagnostic in percentage
	/// </summary>
	[DataMember(Name = "laserPowerLow")]
	public double LaserPowerLow
	{
		get => laserPowerLow;
		set
		{
			if (laserPowerLow == value)
			{
				return;
			}

			laserPowerLow = value;
			OnPropertyChanged(PropertyChangeArgs.LaserPowerLow);
		}
	}

	/// <summary>
	///    Present laser preheat current in mV
	/// </summary>
	[DataMember(Name = "laserCurrent")]
	public double LaserCurrent
	{
		get => laserCurrent;
		set
		{
			if (laserCurrent == value)
			{
				return;
			}

			laserCurrent = value;
			OnPropertyChanged(PropertyChangeArgs.LaserCurrent);
		}
	}

	/// <summary>
	///    Threshold upper limit value for laser preheat current diagnostic in mV
	/// </summary>
	[DataMember(Name = "laserCurrentHigh")]
	public double LaserCurrentHigh
	{
		get => laserCurrentHigh;
		set
		{
			if (laserCurrentHigh == value)
			{
				return;
			}

			laserCurrentHigh = value;
			OnPropertyChanged(PropertyChangeArgs.LaserCurrentHigh);
		}
	}

	/// <summary>
	///    Threshold lower limit value for laser preheat current diagnostic in mV
	/// </summary>
	[DataMember(Name = "laserCurrentLow")]
	public double LaserCurrentLow
	{
		get => laserCurrentLow;
		set
		{
			if (laserCurrentLow == value)
			{
				return;
			}

			laserCurrentLow = value;
			OnPropertyChanged(PropertyChangeArgs.LaserCurrentLow);
		}
	}

	/// <summary>
	///    Present laser power supply voltage in V
	/// </summary>
	[DataMember(Name = "laserSupply")]
	public double LaserSupply
	{
		get => laserSupply;
		set
		{
			if (laserSupply == value)
			{
				return;
			}

			laserSupply = value;
			OnPropertyChanged(PropertyChangeArgs.LaserSupply);
		}
	}

	/// <summary>
	///    Threshold upper limit value for laser power supply voltage diagnostic in V
	/// </summary>
	[DataMember(Name = "laserSupplyHigh")]
	public int LaserSupplyHigh
	{
		get => laserSupplyHigh;
		set
		{
			// Integer comparison, so unlike the other limits this one has no NaN or signed-zero
			// case.
			if (laserSupplyHigh == value)
			{
				return;
			}

			laserSupplyHigh = value;
			OnPropertyChanged(PropertyChangeArgs.LaserSupplyHigh);
		}
	}

	/// <summary>
	///    Threshold lower limit value for laser power supply voltage diagnostic in V
	/// </summary>
	[DataMember(Name = "laserSupplyLow")]
	public double LaserSupplyLow
	{
		get => laserSupplyLow;
		set
		{
			if (laserSupplyLow == value)
			{
				return;
			}

			laserSupplyLow = value;
			OnPropertyChanged(PropertyChangeArgs.LaserSupplyLow);
		}
	}

	/// <summary>
	///    Present laser reference voltage
	/// </summary>
	[DataMember(Name = "laserReference")]
	public double LaserReference
	{
		get => laserReference;
		set
		{
			if (laserReference == value)
			{
				return;
			}

			laserReference = value;
			OnPropertyChanged(PropertyChangeArgs.LaserReference);
		}
	}

	/// <summary>
	///    Present laser lifetime in hours
	/// </summary>
	[DataMember(Name = "laserLife")]
	public double LaserLife
	{
		get => laserLife;
		set
		{
			if (laserLife == value)
			{
				return;
			}

			laserLife = value;
			OnPropertyChanged(PropertyChangeArgs.LaserLife);
		}
	}

	/// <summary>
	///    Threshold upper limit value for laser lifetime diagnostic in hours
	/// </summary>
	[DataMember(Name = "laserLifeHigh")]
	public double LaserLifeHigh
	{
		get => laserLifeHigh;
		set
		{
			if (laserLifeHigh == value)
			{
				return;
			}

			laserLifeHigh = value;
			OnPropertyChanged(PropertyChangeArgs.LaserLifeHigh);
		}
	}

	#region INPC

	/// <summary>
	/// Protected so subclasses can raise the event. The handler is read once, so a listener removed
	/// on another thread between the check and the call does not throw.
	/// </summary>
	protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
	{
		PropertyChanged?.Invoke(this, eventArgs);
	}

	#endregion
}
