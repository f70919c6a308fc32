/*
 * Holds pump flow settings, serialized by data contract under camelCase names: a units string, the
 * flow rate, high and low flow limits, pump life and a pump-life threshold. Each setter ignores an
 * unchanged value. Otherwise it stores the value and sends the name, old value and new value to
 * PropertyChangedNotificationInterceptor.Intercept, which decides whether the action that raises
 * PropertyChanged runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes;

[DataContract]
public class FlowParam : INotifyPropertyChanged
{
    private string _flowRateUnits;
    private double _flowRate;
    private double _flowHigh;
    private double _flowLow;
    private double _pumpLife;
    private double _pumpLifeThreshold;

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    [DataMember(Name = "flowRateUnits")]
    public string FlowRateUnits
    {
        get => _flowRateUnits;
        set
        {
            // Ordinal comparison: a unit string differing only in case counts as a change.
            if (string.Equals(_flowRateUnits, value, StringComparison.Ordinal))
            {
                return;
            }

            var before = FlowRateUnits;
            _flowRateUnits = value;
            var after = FlowRateUnits;
            OnPropertyChanged(nameof(FlowRateUnits), before, after);
        }
    }

    [DataMember(Name = "flowRate")]
    public double FlowRate
    {
        get => _flowRate;
        set
        {
            // Doubles compare with ==, so NaN never equals itself and assigning NaN over NaN
            // notifies every time. 0.0 and -0.0 are equal, so switching between them raises
            // nothing.
            if (_flowRate == value)
            {
                return;
            }

            var before = FlowRate;
            _flowRate = value;
            var after = FlowRate;
            OnPropertyChanged(nameof(FlowRate), before, after);
        }
    }

    /// <summary>
    /// No setter checks one value against another. FlowLow may be set above FlowHigh, or PumpLife
    /// past PumpLifeThreshold, without rejection here.
    /// </summary>
    [DataMember(Name = "flowHigh")]
    public double FlowHigh
    {
        get => _flowHigh;
        set
        {
            if (_flowHigh == value)
            {
                return;
            }

            var before = FlowHigh;
            _flowHigh = value;
            var after = FlowHigh;
            OnPropertyChanged(nameof(FlowHigh), before, after);
        }
    }

    [DataMember(Name = "flowLow")]
    public double FlowLow
    {
        get => _flowLow;
        set
        {
            if (_flowLow == value)
            {
                return;
            }

            var before = FlowLow;
            _flowLow = value;
            var after = FlowLow;
            OnPropertyChanged(nameof(FlowLow), before, after);
        }
    }

    [DataMember(Name = "pumpLife")]
    public double PumpLife
    {
        get => _pumpLife;
        set
        {
            if (_pumpLife == value)
            {
                return;
            }

            var before = PumpLife;
            _pumpLife = value;
            var after = PumpLife;
            OnPropertyChanged(nameof(PumpLife), before, after);
        }
    }

    [DataMember(Name = "pumpLifeThreshold")]
    public double PumpLifeThreshold
    {
        get => _pumpLifeThreshold;
        set
        {
            if (_pumpLifeThreshold == value)
            {
                return;
            }

            var before = PumpLifeThreshold;
            _pumpLifeThreshold = value;
            var after = PumpLifeThreshold;
            OnPropertyChanged(nameof(PumpLifeThreshold), before, after);
        }
    }

    protected void OnPropertyChanged(string propertyName)
    {
        // The handler is copied first so an unsubscribe between the check and the call cannot
        // cause a NullReferenceException.
        var handler = PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The doubles reach Intercept boxed as object. PropertyChangedEventArgs carries only the name,
    /// so only Intercept sees the old and new numbers.
    /// </summary>
    protected void OnPropertyChanged(string propertyName, object before, object after)
    {
        Action fireEvent = () =>
        {
            OnPropertyChanged(propertyName);
        };

        PropertyChangedNotificationInterceptor.Intercept(this, fireEvent, propertyName, before, after);
    }
}
