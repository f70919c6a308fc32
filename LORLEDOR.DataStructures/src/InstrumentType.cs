using System;

namespace LORLEDOR.DataStructures
{
    public enum InstrumentType
    {
        Unknown,
    }

    /// <summary>
    /// Thrown when an instrument's location is not valid on its connection.
    /// </summary>
    public class InvalidLocationException : Exception
    {
    }
}
