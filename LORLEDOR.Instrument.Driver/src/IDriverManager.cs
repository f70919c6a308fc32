/*
 * Contract for listing discovered driver types and choosing a loaded, compatible driver for one
 * instrument on a connection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;

namespace LORLEDOR.Instrument.Driver
{
    public interface IDriverManager
    {
        #region Properties
        IList<Tuple<Type, Assembly>> DriverTypes { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// DriverManager returns a driver already loaded at the given address, or null when none
        /// matches.
        /// </summary>
        IDriver FindCompatibleDriver(ICommunicationConnection connection, IInstrument instrument,
            int instrumentAddress);
        #endregion
    }
}
