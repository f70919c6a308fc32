/*
 * Tracks the current working selection plus an id: batch, location, recipe, certification, preset,
 * group and user. Each change goes through PropertyChangedNotificationInterceptor.Intercept, the
 * same way as in the other data classes. Serialization differs by library. Because the class is
 * marked DataContract, Json.NET serializes opt-in and takes the members marked with JsonProperty
 * or DataMember. DataContractSerializer sees only ID, the single DataMember.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace BrivaTia.v200.Concretes;

[DataContract]
public class CurrentSettings : INotifyPropertyChanged
{
    private string _currentBatch;
    private Location _currentLocation;
    private Recipe _currentRecipe;
    private Certification _currentCertification;
    private Preset _currentPreset;
    private Group _currentGroup;
    private User _currentUser;
    private string _id;

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Ignore drops the key from Json.NET output when the value is null. An unset batch, location,
    /// preset, group or user is therefore absent rather than written as null.
    /// </summary>
    [JsonProperty("currentBatch", NullValueHandling = NullValueHandling.Ignore)]
    public string CurrentBatch
    {
        get => _currentBatch;
        set
        {
            if(string.Equals(_currentBatch, value, StringComparison.Ordinal))
            {
                return;
            }
            var before = CurrentBatch;
            _currentBatch = value;
            var after = CurrentBatch;
            OnPropertyChanged(nameof(CurrentBatch), before, after);
        }
    }

    [JsonProperty("currentLocation", NullValueHandling = NullValueHandling.Ignore)]
    public Location CurrentLocation
    {
        get => _currentLocation;
        set
        {
            if (object.Equals(_currentLocation, value))
            {
                return;
            }

            var before = CurrentLocation;
            _currentLocation = value;
            var after = CurrentLocation;
            OnPropertyChanged(nameof(CurrentLocation), before, after);
        }
    }

    /// <summary>
    /// Include writes "currentRecipe": null when no recipe is chosen. The same holds for
    /// currentCertification, so in Json.NET output these two keys appear even when empty.
    /// </summary>
    [JsonProperty("currentRecipe", NullValueHandling = NullValueHandling.Include)]
    public Recipe CurrentRecipe
    {
        get => _currentRecipe;
        set
        {
            if (object.Equals(_currentRecipe, value))
            {
                return;
            }

            var before = CurrentRecipe;
            _currentRecipe = value;
            var after = CurrentRecipe;
            OnPropertyChanged(nameof(CurrentRecipe), before, after);
        }
    }

    [JsonProperty("currentCertification", NullValueHandling = NullValueHandling.Include)]
    public Certification CurrentCertification
    {
        get => _currentCertification;
        set
        {
            // Certification does not override Equals, so this compares references. Assigning a
            // different instance with identical contents still notifies.
            if (object.Equals(_currentCertification, value))
            {
                return;
            }

            var before = CurrentCertification;
            _currentCertification = value;
            var after = CurrentCertification;
            OnPropertyChanged(nameof(CurrentCertification), before, after);
        }
    }

    [JsonProperty("currentPreset", NullValueHandling = NullValueHandling.Ignore)]
    public Preset CurrentPreset
    {
        get => _currentPreset;
        set
        {
            if (object.Equals(_currentPreset, value))
            {
                return;
            }

            var before = CurrentPreset;
            // The old and new presets go to Intercept as plain objects; nothing here copies them.
            _currentPreset= value;
            var after = CurrentPreset;
            OnPropertyChanged(nameof(CurrentPreset), before, after);
        }
    }


    [JsonProperty("currentGroup", NullValueHandling = NullValueHandling.Ignore)]
    public Group CurrentGroup
    {
        get => _currentGroup;
        set
        {
            if (object.Equals(_currentGroup, value))
            {
                return;
            }

            var before = CurrentGroup;
            _currentGroup = value;
            var after = CurrentGroup;
            OnPropertyChanged(nameof(CurrentGroup), before, after);
        }
    }

    [JsonProperty("currentUser", NullValueHandling = NullValueHandling.Ignore)]
    public User CurrentUser
    {
        get => _currentUser;
        set
        {
            if (object.Equals(_currentUser, value))
            {
                return;
            }

            var before = CurrentUser;
            _currentUser = value;
            var after = CurrentUser;
            OnPropertyChanged(nameof(CurrentUser), before, after);
        }
    }

    /// <summary>
    /// The JSON name comes from DataMember, giving "id". Json.NET's default null handling applies,
    /// so a null ID is written as null.
    /// </summary>
    [DataMember(Name = "id")]
    public string ID
    {
        get => _id;
        set
        {
            if (string.Equals(_id, value, StringComparison.Ordinal))
            {
                return;
            }

            var before = ID;
            _id = value;
            var after = ID;
            OnPropertyChanged(nameof(ID), before, after);
        }
    }

    protected void OnPropertyChanged(string propertyName)
    {
        var handler = PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    protected void OnPropertyChanged(string propertyName, object before, object after)
    {
        // Raising is deferred into this action. PropertyChanged fires only if Intercept calls it,
        // and it reads the handler when it runs, not when it is created.
        Action fireEvent = () =>
        {
            OnPropertyChanged(propertyName);
        };

        PropertyChangedNotificationInterceptor.Intercept(this, fireEvent, propertyName, before, after);
    }
}
