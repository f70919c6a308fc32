/*
 * Declares an instrument's settings as read-write properties, one per parameter group plus a name
 * and a configuration string. Some groups are typed as interfaces and others as concrete classes
 * from the Concretes namespace.
 */
using BrivaTia.v200.Concretes;

namespace BrivaTia.v200
{
    public interface IInstrumentSettingsBase
    {
        IAuthenticationParam authenticationParam
        { get; set; }

        ProtocolParam protocolParam
        { get; set; }

        IInstrumentSettingsOutputParam outputParam
        { get; set; }

        AudioParam audioParam
        { get; set; }

        DisplayParam displayParam
        { get; set; }

        DateTimeParam dateTimeParam
        { get; set; }

        ZeroCountParam zeroCountParam
        { get; set; }

        TimeoutParam timeoutParam
        { get; set; }

        ISamplingParam samplingParam
        { get; set; }

        ChannelParamGlobal channelParam
        { get; set; }

        string instrumentName
        { get; set; }
        /// <summary>
        /// This is a plain string, and the interface enforces no format or null rule.
        /// </summary>
        string currentConfig
        { get; set; }
    }

}
