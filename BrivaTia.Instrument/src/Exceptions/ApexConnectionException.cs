/*
 * Defines a connection-failure exception that can carry the auto-discover response, and two
 * subclasses, for unsupported firmware and for an unsupported device, that also carry the
 * communication object involved. Since both subclasses derive from the base type, one catch of it
 * handles all three cases.
 */
using System;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;

namespace BrivaTia.Instrument.Exceptions
{
    public class GalriNorConnectionException : Exception
    {
        /// <summary>
        /// Null unless a response was passed to the constructor, where it defaults to null.
        /// </summary>
        public AutoDiscoverResponse AutoDiscoverResponse { get; }
        
        public GalriNorConnectionException(
            string message, 
            AutoDiscoverResponse autoDiscoverResponse = null,
            Exception innerException = null) : base(message, innerException)
        {
            AutoDiscoverResponse = autoDiscoverResponse;
        }
    }

    public class GalriNorUnsupportedFirmwareException : GalriNorConnectionException
    {
        /// <summary>
        /// Holds the same kind of object as Communication on the sibling type under a different
        /// name, so code handling both types must read each property separately.
        /// </summary>
        public IGalriNorCommunication Connection { get; }
        
        public GalriNorUnsupportedFirmwareException(
            string message, 
            IGalriNorCommunication connection = null,
            AutoDiscoverResponse autoDiscoverResponse = null,
            Exception innerException = null) : base(message, autoDiscoverResponse, innerException)
        {
            Connection = connection;
        }
    }
    
    public class GalriNorUnsupportedDeviceException : GalriNorConnectionException
    {
        public IGalriNorCommunication Communication { get; }
        
        public GalriNorUnsupportedDeviceException(
            string message,
            IGalriNorCommunication communication = null,
            AutoDiscoverResponse autoDiscoverResponse = null,
            Exception innerException = null) : base(message, autoDiscoverResponse, innerException)
        {
            Communication = communication;
        }
    }
}
