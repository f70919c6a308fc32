using BrivaTia.Helper;
using BrivaTia.v200.Concretes;
using Newtonsoft.Json;

namespace BrivaTia.v260.Concretes
{
    /// <summary>
    /// Settings of firmware 2.6: the v250 settings, with samplingParam read as the v260
    /// SamplingParam (detailed sample logging).
    /// </summary>
    public class InstrumentSettings : BrivaTia.v250.Concretes.InstrumentSettings
    {
        [JsonConverter(typeof(JsonInterfaceConverter<SamplingParam>))]
        public new ISamplingParam samplingParam
        {
            get => base.samplingParam;
            set => base.samplingParam = value;
        }
    }
}
