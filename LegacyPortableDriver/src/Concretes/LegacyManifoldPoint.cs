/*
 * Adapts the shared ManifoldPoint to the legacy driver's point interface. Load attaches a
 * communication connection and initializes the base point, after which ConnectionStructure is
 * available. Status is refreshed either by the base heartbeat timer or by UpdateStatus. Both
 * compare the status before and after the refresh and raise StatusChanged with a cloned status
 * when it differs. The heartbeat also raises LastContactChanged on every tick, and
 * LegacyInstrument relays this as property notifications.
 */
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Class;
using LORLEDOR.Instrument.Class.ManifoldPoint;
using LORLEDOR.Instrument.Driver;
using LORLEDOR.Instrument.Driver.Modbus_v150;
using LegacyPortableDriver.Interfaces;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace LegacyPortableDriver.Concretes
{
    public class LegacyManifoldPoint : ManifoldPoint, ILegacyInstrumentPoint
    {
        #region Fields
        /// <summary>
        /// Set by Load; until then ConnectionStructure is null.
        /// </summary>
        protected ICommunicationConnection CommunicationConnection;

        #endregion Fields

        #region Events

        public event EventHandler<IDeviceStatus> StatusChanged;

        public event EventHandler<DateTimeOffset?> LastContactChanged;

        #endregion Events
        public BitmapImage InstrumentIcon { get; }

        public uint NumberOfLocationNames { get; }

        public string SerialNumber
        {
            // Pads to nine characters with leading zeros, e.g. "12345" becomes "000012345". Longer
            // values are returned unchanged, and a missing structure, settings or serial number
            // gives null.
            get => Structure?.Settings?.SerialNumber?.PadLeft(9, '0');
        }

        public IConnectionStructure ConnectionStructure => this.CommunicationConnection?.ConnectionStructure;

        #region Methods

        public Task<IDeviceRecord> GetBufferedRecord(int index, CancellationToken token = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public Task<IList<IDeviceRecord>> GetBufferedRecords(BasicProgress downloadProgress,
            IProgress<BasicProgress> progress = null, CancellationToken token = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public void Load(IDriver driver, ICommunicationConnection connection)
        {
            this.CommunicationConnection = connection;
            // Each Load gives the base point a new random Guid, with mock factories, logger and
            // configuration provider in place of real services.
            this.Load(Guid.NewGuid(), driver, new MockSettingCacheFactory(), new MockDataCacheFactory(), new MockLogger(), new MockConfigurationProvider());
            // The driver must be a ModbusDriver, or the cast throws; its Modbus address becomes
            // the point's slave address as text.
            this.settings.SlaveAddress = ((ModbusDriver)this.Driver).ModbusAddress.ToString();
        }

        public Task<IEnumerable<IDeviceSetting>> GetLocationNames(IProgress<BasicProgress> progress = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public async Task<bool> UpdateLocationNames(IEnumerable<IDeviceSetting> locationSettings,
            IProgress<BasicProgress> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public async Task<bool> UpdateStatus()
        {
            var currentStatus = Structure.Status;
            try
            {
                // LoadStatus runs on the thread pool; any exception from it or from the comparison
                // makes the method return false instead of throwing.
                await Task.Run(() => { this.LoadStatus(); });

                if (DeviceHelper.Current.StatusChanged(currentStatus, Structure.Status))
                {
                    // StatusChanged is raised on a separate task that is not awaited, so
                    // UpdateStatus can return true before subscribers have run; they receive a
                    // clone, not the live status.
                    var t = Task.Run(() =>
                    {
                        this.OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
                    }).ConfigureAwait(false);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override void Heartbeat(object sender, System.Timers.ElapsedEventArgs args)
        {
            // The clone keeps the previous status, so it can be compared with the status that
            // base.Heartbeat refreshes.
            var oldStatus = DeviceHelper.Current.CloneStatus(Structure.Status);
            base.Heartbeat(sender, args);

            // Raised on every heartbeat, whether or not the time changed.
            this.OnLastContactChanged(Structure?.Status?.LastContact);

            if (DeviceHelper.Current.StatusChanged(oldStatus, Structure.Status))
                this.OnStatusChanged(DeviceHelper.Current.CloneStatus(Structure.Status));
        }

        protected void OnStatusChanged(IDeviceStatus deviceStatus)
        {
            this.StatusChanged?.Invoke(this, deviceStatus);
        }

        protected void OnLastContactChanged(DateTimeOffset? lastContact)
        {
            this.LastContactChanged?.Invoke(this, lastContact);
        }

        public Task<bool> StopDataDownload()
        {
            return Task.Run(() => this.ProcessCommand("Stop Data Buffer Download", null));
        }

        #endregion Methods

        #region Protected Methods

        /// <summary>
        /// Left empty, so this class saves no setting changes to a cache.
        /// </summary>
        protected override void SaveCacheSettings()
        {
        }

        #endregion Protected Methods
    }
}
