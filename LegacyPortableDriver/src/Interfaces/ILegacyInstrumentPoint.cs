/*
 * Defines the contract for a legacy instrument point: it extends IInstrumentPoint and IDisposable,
 * adds events for status and last-contact changes, and exposes identity and connection properties.
 * It also declares asynchronous operations for reading buffered records, reading and updating
 * location names, refreshing status and stopping a data download.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Driver;
using LORLEDOR.Instrument.Driver.Modbus_v149.Commands;
using LORLEDOR.Instrument.Driver.Modbus_v150;

namespace LegacyPortableDriver.Interfaces
{
    public interface ILegacyInstrumentPoint : IInstrumentPoint, IDisposable
    {
        event EventHandler<IDeviceStatus> StatusChanged;
        /// <summary>
        /// The payload is a nullable DateTimeOffset, so handlers must accept a null value.
        /// </summary>
        event EventHandler<DateTimeOffset?> LastContactChanged;

        BitmapImage InstrumentIcon { get; }
        uint NumberOfLocationNames { get; }

        IConnectionStructure ConnectionStructure { get; }

        string SerialNumber { get; }

        Task<IDeviceRecord> GetBufferedRecord(int index, CancellationToken token = default);

        /// <summary>
        /// Takes a BasicProgress value as well as an optional progress reporter and cancellation
        /// token, which callers may omit.
        /// </summary>
        Task<IList<IDeviceRecord>> GetBufferedRecords(BasicProgress downloadProgress,
                                                      IProgress<BasicProgress> progress = default,
                                                      CancellationToken token = default);

        void Load(IDriver driver, ICommunicationConnection connection);

        Task<IEnumerable<IDeviceSetting>> GetLocationNames(IProgress<BasicProgress> progress = null,
                                                           CancellationToken cancellationToken = default);

        Task<bool> UpdateLocationNames(IEnumerable<IDeviceSetting> locationSettings,
                                       IProgress<BasicProgress> progress = null,
                                       CancellationToken cancellationToken = default);

        /// <summary>
        /// Neither this method nor StopDataDownload accepts a cancellation token, unlike the record
        /// and location-name methods.
        /// </summary>
        Task<bool> UpdateStatus();

        Task<bool> StopDataDownload();
    }
}
