/*
 * Holds one calibration record as a data-contract type whose members serialize under camelCase
 * names. The record has instrument, channel, laser, photoamp and flow parameter objects,
 * calibration and due times, a default flag and an id. Every setter follows one path. It returns
 * early when the new value equals the stored one. Otherwise it stores the value and passes the
 * property name, old value and new value to OnPropertyChanged. That method hands an event-raising
 * action to PropertyChangedNotificationInterceptor.Intercept instead of raising PropertyChanged
 * directly.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes;

[DataContract]
public class Calibration : INotifyPropertyChanged
{
    private bool _calibrationDefault;
    private InstrumentParam _instrumentParam;
    private CalibrationChannelParam _channelParam;
    private LaserParam _laserParam;
    private PhotoampParam _photoampParam;
    private FlowParam _flowParam;
    private DateTime _calAt;
    private DateTime _dueAt;
    private string _id;

    /// <summary>
    /// The attribute targets the compiler-generated delegate field behind the event, so serializers
    /// that walk fields skip the attached subscribers. DataContractSerializer ignores the event
    /// anyway, because it carries no DataMember.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    [DataMember(Name = "calibrationDefault")]
    public bool CalibrationDefault
    {
        get => _calibrationDefault;
        set
        {
            // Assigning the same bool again raises nothing; only a real flip reaches the
            // interceptor.
            if (_calibrationDefault == value)
            {
                return;
            }

            // before and after are read through the getter, so the interceptor gets exactly what a
            // caller reading the property would see on either side of the store.
            var before = CalibrationDefault;
            _calibrationDefault = value;
            var after = CalibrationDefault;
            OnPropertyChanged(nameof(CalibrationDefault), before, after);
        }
    }

    [DataMember(Name = "instrumentParam")]
    public InstrumentParam InstrumentParam
    {
        get => _instrumentParam;
        set
        {
            // The static object.Equals treats two nulls as equal and otherwise defers to the
            // parameter type's own Equals. Whether an equal but distinct InstrumentParam counts as
            // unchanged therefore depends on that type.
            if (object.Equals(_instrumentParam, value))
            {
                return;
            }
                
            var before = InstrumentParam;
            _instrumentParam = value;
            var after = InstrumentParam;
            OnPropertyChanged(nameof(InstrumentParam), before, after);
        }
    }

    [DataMember(Name = "channelParam")]
    public CalibrationChannelParam ChannelParam
    {
        get => _channelParam;
        set
        {
            if (object.Equals(_channelParam, value))
            {
                return;
            }

            var before = ChannelParam;
            _channelParam = value;
            var after = ChannelParam;
            OnPropertyChanged(nameof(ChannelParam), before, after);
        }
    }

    [DataMember(Name = "laserParam")]
    public LaserParam LaserParam
    {
        get => _laserParam;
        set
        {
            if (object.Equals(_laserParam, value))
            {
                return;
            }
                
            var before = LaserParam;
            _laserParam = value;
            var after = LaserParam;
            OnPropertyChanged(nameof(LaserParam), before, after);
        }
    }

    [DataMember(Name = "photoampParam")]
    public PhotoampParam PhotoampParam
    {
        get => _photoampParam;
        set
        {
            if (object.Equals(_photoampParam, value))
            {
                return;
            }
            
            var before = PhotoampParam;
            _photoampParam = value;
            var after = PhotoampParam;
            OnPropertyChanged(nameof(PhotoampParam), before, after);
        }
    }

    [DataMember(Name = "flowParam")]
    public FlowParam FlowParam
    {
        get => _flowParam;
        set
        {
            if (object.Equals(_flowParam, value))
            {
                return;
            }
                
            var before = FlowParam;
            _flowParam = value;
            var after = FlowParam;
            OnPropertyChanged(nameof(FlowParam), before, after);
        }
    }

    [DataMember(Name = "calAt")]
    public DateTime CalAt
    {
        get => _calAt;
        set
        {
            // DateTime.Equals compares ticks only and ignores Kind. A UTC time replaced by a Local
            // time with the same ticks counts as no change and raises nothing.
            if (DateTime.Equals(_calAt, value))
            {
                return;
            }

            var before = CalAt;
            _calAt = value;
            var after = CalAt;
            OnPropertyChanged(nameof(CalAt), before, after);
        }
    }

    [DataMember(Name = "dueAt")]
    public DateTime DueAt
    {
        get => _dueAt;
        set
        {
            if (DateTime.Equals(_dueAt, value))
            {
                return;
            }

            var before = DueAt;
            _dueAt = value;
            var after = DueAt;
            OnPropertyChanged(nameof(DueAt), before, after);
        }
    }

    [DataMember(Name = "id")]
    public string Id
    {
        get => _id;
        set
        {
            // Ordinal comparison is case-sensitive, so changing "a1" to "A1" notifies, while null
            // to null returns early.
            if (string.Equals(_id, value, StringComparison.Ordinal))
            {
                return;
            }

            var before = Id;
            _id = value;
            var after = Id;
            OnPropertyChanged(nameof(Id), before, after);
        }
    }

    protected void OnPropertyChanged(string propertyName)
    {
        // Copying the delegate first means a handler removed between the null check and the call
        // cannot turn the invocation into a NullReferenceException.
        var handler = PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Nothing is raised here directly. PropertyChanged fires only if Intercept invokes fireEvent.
    /// The before and after values reach only Intercept, because PropertyChangedEventArgs carries
    /// just the name.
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
