using System;

namespace LORLEDOR.Cache.Instrument
{
    /// <summary>
    /// A stored record with its id.
    /// </summary>
    public interface IEntity
    {
        Guid Id { get; }
    }
}
