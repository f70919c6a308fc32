/*
 * Declares a contract that exposes a list of type and assembly pairs and looks up an instrument
 * point for a driver and connection type.
 */
using LORLEDOR.Core;
using LORLEDOR.Core.Extensions;
using LORLEDOR.Instrument.Driver;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORLEDOR.Instrument.Class
{
    public interface IPointManager
    {
        IList<Tuple<Type, Assembly>> ClassTypes { get; }

        IInstrumentPoint FindCompatibleClassPoint(LORLEDOR.Instrument.Driver.IDriver driver, ConnectionTypes connectionType, string preAssginedPoint = "");
    }
}
