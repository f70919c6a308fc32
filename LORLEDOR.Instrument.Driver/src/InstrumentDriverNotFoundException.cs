/*
 * Exception signalling that no driver exists for an instrument, a subtype of
 * InstrumentDriverException so callers catching that base type also catch it; its constructors
 * only forward to the base.
 */
using System;

namespace LORLEDOR.Instrument.Driver
{
    #region InstrumentDriverNotFoundException

    /// <summary>
    /// An exception that indicates that there is no driver for that particular instrument
    /// </summary>
    [Serializable]
    public class InstrumentDriverNotFoundException : InstrumentDriverException
    {
        #region Constructor
        public InstrumentDriverNotFoundException() { }
        public InstrumentDriverNotFoundException(string message) : base(message) { }
        /// <summary>
        /// The text is formatted here and passed as one string, so the base message-only overload
        /// is chosen and any braces in the result are not formatted again.
        /// </summary>
        public InstrumentDriverNotFoundException(string format, params object[] args) : base(string.Format(format, args)) { }
        public InstrumentDriverNotFoundException(string message, Exception innerException) : base(message, innerException) { }
        public InstrumentDriverNotFoundException(string format, Exception innerException, params object[] args) : base(string.Format(format, args), innerException) { }
        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        protected InstrumentDriverNotFoundException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { } 
        #endregion
    }

    #endregion
}
