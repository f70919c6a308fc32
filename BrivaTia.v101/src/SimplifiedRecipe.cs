/*
 * Holds a recipe name together with a ParticleParam and a SampleParam as a bindable object, built
 * directly or from any object through the Create and CreateArray JSON round trips. Its data
 * contract makes serializers that honor it, Json.NET included, read and write only the three
 * members marked DataMember, under the names given there. Setters raise PropertyChanged only on
 * change, and subscribers are kept in a delegate field updated by compare-and-swap.
 */
namespace BrivaTia.v101.Concretes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    #pragma warning disable CS8618
    #pragma warning disable CS0649
    #pragma warning disable CS8601
    #pragma warning disable CS8073

    /// <summary>
    /// With DataContract present, members without DataMember are left out of JSON. A new property
    /// needs the attribute, or Create will never fill it.
    /// </summary>
    [DataContract()]
    public class SimplifiedRecipe : INotifyPropertyChanged
    {
        private string _name;

        private ParticleParam _particleParam;

        private SampleParam _sampleParam;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// A JSON round trip through Json.NET. Input keys are matched against the DataMember names,
        /// and a null input yields null.
        /// </summary>
        public static SimplifiedRecipe Create(Object data) {
            return JsonConvert.DeserializeObject<SimplifiedRecipe>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// The input must serialize to a JSON array. Each element becomes a separate recipe with
        /// its own empty subscriber list.
        /// </summary>
        public static SimplifiedRecipe[] CreateArray(Object data) {
            return JsonConvert.DeserializeObject<SimplifiedRecipe[]>(JsonConvert.SerializeObject(data));
        }

        [DataMember(Name = "name")]
        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    _name = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("name"));
                }
            }
        }

        /// <summary>
        /// The JSON key is ParticleParam with a capital P, while the event reports particleParam.
        /// Json.NET matches keys case-insensitively on read, so either spelling fills this
        /// property, but output uses the capital form.
        /// </summary>
        [DataMember(Name = "ParticleParam")]
        public ParticleParam particleParam
        {
            get
            {
                return _particleParam;
            }

            set
            {
                // Whether an equal but distinct ParticleParam counts as a change depends on the
                // Equals that ParticleParam defines.
                if (!object.Equals(_particleParam, value))
                {
                    _particleParam = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("particleParam"));
                }
            }
        }

        [DataMember(Name = "SampleParam")]
        public SampleParam sampleParam
        {
            get
            {
                return _sampleParam;
            }

            set
            {
                if (!object.Equals(_sampleParam, value))
                {
                    _sampleParam = value;
                    RaisePropertyChanged(new PropertyChangedEventArgs("sampleParam"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Same compare-and-swap loop as the other records: combine with the snapshot, swap
                // only if unchanged, otherwise retry from the newer value.
                var subscribers = propertyChanged;
                while (true)
                {
                    var deleg = (PropertyChangedEventHandler)Delegate.Combine(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }

            remove
            {
                var subscribers = propertyChanged;
                while (true)
                {
                    var deleg = (PropertyChangedEventHandler)Delegate.Remove(subscribers, value);
                    var updated = System.Threading.Interlocked.CompareExchange(ref propertyChanged, deleg, subscribers);
                    if (ReferenceEquals(updated, subscribers))
                    {
                        break;
                    }

                    subscribers = updated;
                }
            }
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var handler = propertyChanged;
            if (!(handler is null))
            {
                handler(this, eventArgs);
            }
        }
    }
}
