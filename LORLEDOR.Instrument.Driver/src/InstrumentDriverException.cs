using System;
using System.Linq;

namespace LORLEDOR.Instrument.Driver
{
    #region InstrumentDriverException

    /// <summary>
    /// An exception thrown when a driver exception occurs.
    /// Inherits from the standard C# Exception class to create a custom exception that can be caught with try/catch.
    /// By default it is serializable
    /// </summary>
    [Serializable]
    public class InstrumentDriverException : Exception
    {
        #region Constructor
        public InstrumentDriverException() { }
        /// <summary>
        /// A lone string binds to this overload rather than the params one, so braces in it stay as
        /// written. The format overloads call string.Format, which throws FormatException on a
        /// malformed or out-of-range placeholder.
        /// </summary>
        public InstrumentDriverException(string message) : base(message) { }

        /// <summary>
        /// Constructor that takes in a format string as well as arguement substitution for description of the error
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args">any number of arguements of any type</param>
        public InstrumentDriverException(string format, params object[] args) : base(string.Format(format, args)) { }

        /// <summary>
        /// With a string and an exception, this overload wins over the params one, so the exception
        /// becomes the inner exception, not a format argument.
        /// </summary>
        public InstrumentDriverException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Format string description of error followed by a serializable inner exception and any number of arguements
        /// </summary>
        /// <param name="format"></param>
        /// <param name="innerException"></param>
        /// <param name="args"></param>
        public InstrumentDriverException(string format, Exception innerException, params object[] args) : base(string.Format(format, args), innerException) { }

        /// <summary>
        /// Constructor required for serializables classes
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected InstrumentDriverException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
    }
    #endregion
}
