using System;
using BrivaTia.Communication.AutoDiscovery;

namespace BrivaTia.Instrument.Exceptions
{
    /// <summary>
    /// The instrument that answered is not the one the connection was made for (instruments may
    /// have been swapped); carries both, so callers can drop the original from their lists.
    /// </summary>
    public class InstrumentMismatchException : Exception
    {
        public ILorledorInstrument OriginalInstrument { get; }

        public ILorledorInstrument NewInstrument { get; }

        public InstrumentMismatchException(
            string message,
            ILorledorInstrument originalInstrument,
            ILorledorInstrument newInstrument,
            Exception innerException = null) : base(message, innerException)
        {
            OriginalInstrument = originalInstrument;
            NewInstrument = newInstrument;
        }
    }
}
