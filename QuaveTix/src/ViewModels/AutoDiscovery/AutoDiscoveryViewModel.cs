using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using BrivaTia.Communication.AutoDiscovery;
using BrivaTia.Communication.Concretes;
using BrivaTia.Instrument.JsonInterfaces;
using QuaveTix.Helpers;
using Database.Model;
using DDTPControls;
using LegacyPortableDriver.Concretes;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace QuaveTix.ViewModels.AutoDiscovery
{
    public class AutoDiscoveryViewModel
    {
        public static readonly object devicesLock = new object();
        private readonly int interval;
        private readonly List<ApexAutoDiscovery> autoDiscovery = new List<ApexAutoDiscovery>();
        private ApexUsbAutoDiscovery serialPortManualDiscovery;
        private ApexUsbAutoDiscovery serialPortAutoDiscovery;
        private Timer timer;

        public AutoDiscoveryViewModel(int interval = 10)
        {
            this.interval = interval;
            Devices = new ObservableCollection<ILorledorInstrument>();
            // Lets WPF bindings read the collection while background discovery threads change it,
            // as long as every change holds devicesLock.
            BindingOperations.EnableCollectionSynchronization(Devices, devicesLock);
            // Saved auto-reconnect devices start with a contact time of MinValue; since they are
            // not IP-based, the stale sweep never removes them.
            AddCachedConnections();
        }

        private void AddCachedConnections()
        {
            List<Database.Model.Instrument> instruments;
            using (var cache = new ConfigDbContext())
            {
                instruments =
                    cache.Instruments.AsNoTracking().Where(i => i.AutoReconnect == true).ToList();
            }

            foreach (Database.Model.Instrument instrument in instruments)
            {
                AddInstrument(new CachedInstrumentConnection
                {
                    DeviceIp = instrument.IpAddress,
                    Location = null,
                    MacAddress = instrument.MACAddress,
                    ModelName = instrument.ModelName,
                    Name = instrument.Name,
                    TcpPort = instrument.TcpPort,
                    ComPort = instrument.ComPort,
                    ModbusAddress = instrument.ModbusAddress,
                    SerialNumber = instrument.SerialNumber,
                    LastContact = DateTime.MinValue
                });
            }
        }

        public bool CanUserSearch { get; set; }

        public ObservableCollection<ILorledorInstrument> Devices { get; }

        public bool ErrorInAutoDiscovery { get; private set; }

        public bool IncludeUSB { get; set; }

        public async Task<IEnumerable<ILorledorInstrument>> ManualUsbScan(CancellationTokenSource cancellationToken = null)
        {
            if (!IncludeUSB)
            {
                return Enumerable.Empty<ILorledorInstrument>();
            }

            try
            {
                //only care about removal of instruments from the serial port auto discovery. Manual USB scan shouldn't need this
                if (serialPortManualDiscovery == null)
                {
                    // USB polling runs at half the network interval, 5 seconds with the default.
                    serialPortManualDiscovery = new ApexUsbAutoDiscovery(interval / 2);
                    serialPortManualDiscovery.AutoDiscoverResponseReceived += autoDiscoverResponse =>
                    {
                        AddInstrument(autoDiscoverResponse);
                    };
                }

                // Any scan failure is reported as an empty result, not an exception.
                return await serialPortManualDiscovery.GetUsbDevices(cancellationToken);
            }
            catch (Exception)
            {
                return Enumerable.Empty<ILorledorInstrument>();
            }
        }

        public bool RemoveDeviceFromList(string connectionName)
        {
            // Matching is by exact, case-sensitive connection name; a missing name is not an
            // error, and true is always returned.
            lock (devicesLock)
            {
                ILorledorInstrument match = Devices.FirstOrDefault(dr => dr.ConnectionName.Equals(connectionName));
                if (match != null)
                {
                    Devices.Remove(match);
                }
            }
            return true;
        }

        public bool RemoveDeviceFromList(ILorledorInstrument instrument)
        {
            lock (devicesLock)
            {
                Devices.Remove(instrument);
            }
            // Disposal runs off the calling thread and swallows errors, so closing a slow
            // connection does not block removal from the list.
            _ = Task.Run(()=>
            {
                try
                {
                    instrument.Dispose();
                }
                catch { }
                // most devices will cache their webserver so dispose of it.
            });
            return true;
        }

        public async void Start()
        {
            // The stale sweep runs every 10 seconds regardless of the interval.
            timer = new Timer(RemoveStaleConnections, null, TimeSpan.Zero, TimeSpan.FromSeconds(10));
            if (IncludeUSB)
            {
                StartUsb();
            }
            IEnumerable<string> networkInterfaces = MultiApexAutoDiscovery.GetNetworkInterfaces();
            //trigger the scan on the individual network interfaces
            foreach (string networkInterface in networkInterfaces)
            {
                try
                {
                    //on anet converters this causes major performance degradation if you have more than 1 network card because it will subscribe on all of them
                    MultiApexAutoDiscovery autoDisInterface = new MultiApexAutoDiscovery(networkInterface, "224.0.0.1", 30303, "LORLEDOR", interval);
                    autoDisInterface.AutoDiscoverResponseReceived += autoDiscoverResponse =>
                    {
                        AddInstrument(autoDiscoverResponse);
                    };

                    // An interface is tracked for Stop only once it has started; a failure on one
                    // interface does not stop the others but sets the error flag.
                    await autoDisInterface.Start().ConfigureAwait(false);
                    autoDiscovery.Add(autoDisInterface);
                }
                catch (Exception e)
                {
                    Log.Warning(e, "Error subscribing to network auto discovery");
                    ErrorInAutoDiscovery = true;
                }
            }
        }

        private void StartUsb()
        {
            // A dedicated thread runs only until the first await; the rest continues on the thread
            // pool.
            new Thread(async () =>
                {
                    if (serialPortAutoDiscovery == null)
                    {
                        try
                        {
                            serialPortAutoDiscovery = new ApexUsbAutoDiscovery(interval / 2);
                            serialPortAutoDiscovery.AutoDiscoverResponseReceived += autoDiscoverResponse =>
                            {
                                AddInstrument(autoDiscoverResponse);
                            };
                            await serialPortAutoDiscovery.Start().ConfigureAwait(false);
                            autoDiscovery.Add(serialPortAutoDiscovery);
                        }
                        catch (Exception)
                        {
                            ErrorInAutoDiscovery = true;
                        }
                    }
                })
                .Start();
        }

        public void Stop()
        {
            // Change(-1, -1) stops further timer callbacks before the listeners are stopped.
            timer?.Change(-1, -1);
            timer = null;

            foreach (ApexAutoDiscovery interfaceAutoDis in autoDiscovery)
            {
                interfaceAutoDis.Stop();
            }

            // Listeners are cleared so that a later Start builds fresh ones instead of stopping
            // them twice.
            autoDiscovery.Clear();
        }

        public void AddInstrument(ILorledorInstrument instrument, bool? saveToCache = null)
        {
            // The null check covers only this line; a null instrument still reaches the
            // dereferences below.
            if (instrument != null && instrument.ModelName.ToUpper() == "UMC")
            {
                //umc are connection restricted. We are not handling them. I.e. we don't let you view their EDR over this tool so do not report it.
                return;
            }

            // Only discovered connections are written to the database; cached ones came from it
            // already. If the saved record says not to auto-reconnect, the device is not listed at
            // all.
            if (!(instrument is CachedInstrumentConnection) && DatabaseHelper.Upsert(instrument, null, saveToCache).AutoReconnect == false)
            {
                return;
            }

            // Stamping contact time before merging means a copied or wrapped entry carries a fresh
            // time and is not removed as stale straight away.
            instrument.LastContact = DateTime.Now;
            lock (devicesLock)
            {
                //find existing instrument which has the same serial (if one exists)
                IEnumerable<ILorledorInstrument> matchingDevice = Devices.Where(x => instrument.SerialNumber == x.SerialNumber &&
                                                                                //if the mac address has been specified on both, then compare it also.
                                                                                (string.IsNullOrWhiteSpace(instrument.MacAddress) ||
                                                                                 string.IsNullOrWhiteSpace(x.MacAddress) ||
                                                                                 instrument.MacAddress == x.MacAddress)).ToList();

                //if we got a legacy instrument when we don't want it then don't add it
                if (instrument is AutoDiscoverResponse &&
                    matchingDevice.OfType<LegacyInstrument>().Any())
                {
                    instrument.Dispose();
                    return;
                }

                if (!matchingDevice.Any())
                {
                    Devices.Add(instrument);
                    //nothing else so add the device
                }
                else
                {
                    //single devices (DDTP) return both in 1 handshake, rather than duplicate, so pick whichever was found first and add the equiv
                    if ((instrument is AutoDiscoverResponse && matchingDevice.OfType<DDTPInstrument>().Any())
                        || (instrument is DDTPInstrument && matchingDevice.OfType<AutoDiscoverResponse>().Any()))
                    {
                        if (instrument is AutoDiscoverResponse)
                        {
                            if (matchingDevice.FirstOrDefault() is DDTPInstrument ddtpInstrument)
                            {
                                var dual = new DualInstrument(ddtpInstrument);
                                dual.AddInstrument(instrument);
                                Devices.Remove(ddtpInstrument);
                                Devices.Add(dual);
                            }
                        }
                        else //the first in the list was Auto Discovery, so wrap them up in the wrapper
                        {
                            if (matchingDevice.FirstOrDefault() is AutoDiscoverResponse autoDiscoverResponse)
                            {
                                var dual = new DualInstrument(autoDiscoverResponse);
                                dual.AddInstrument(instrument);
                                Devices.Remove(autoDiscoverResponse);
                                Devices.Add(dual);
                            }
                        }
                    }
                    else
                    {
                        //if the current entry is a dual instrument, add it as a dedicated connection
                        if (matchingDevice.Count() == 1 && matchingDevice.FirstOrDefault() is DualInstrument)
                        {
                            if (!(matchingDevice.FirstOrDefault() is DualInstrument wrapper))
                            {
                                return;
                            }

                            wrapper.AddInstrument(instrument);
                            return;
                        }

                        //try and remove the offending instrument
                        //prefer to only get the IP version
                        //1 second polling should remove USB after 3 seconds, so we are never more than 4 seconds behind.
                        if (!(instrument is CachedInstrumentConnection))
                        {
                            bool foundFirst = false;
                            foreach (ILorledorInstrument existingInstrument in matchingDevice)
                            {
                                // The first match is updated in place, keeping its position in the
                                // list; any further matches are duplicates and are removed and
                                // disposed.
                                if (!foundFirst)
                                {
                                    int indexOfExistingInstrument = Devices.IndexOf(existingInstrument);
                                    //both auto discovery responses need to be merged so that they have the same webserver.
                                    if (existingInstrument is AutoDiscoverResponse existingInstrumentWithWebSocket &&
                                        instrument is AutoDiscoverResponse newInstrumentWithWebSocket)
                                    {
                                        // Copying into the existing response, instead of swapping
                                        // it, keeps the object already bound in the UI and its
                                        // webserver.
                                        existingInstrumentWithWebSocket.Copy(newInstrumentWithWebSocket);
                                        existingInstrumentWithWebSocket.LastContact = newInstrumentWithWebSocket.LastContact;
                                    }
                                    else
                                    {
                                        //if the existing instrument isn't replaced with a fully working connection then DDTP instruments which are excluded from leaking stay in the list
                                        Devices[indexOfExistingInstrument] = instrument;
                                        existingInstrument.Dispose();
                                    }

                                    foundFirst = true;
                                }
                                else
                                {
                                    Devices.Remove(existingInstrument);
                                    existingInstrument.Dispose();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used to connect to locally cached connections (no network presence) and they be added into the auto discovery list (cached)
        /// </summary>
        /// <param name="cachedInstrumentConnection"></param>
        public async Task<ILorledorInstrument> ConnectToCachedInstrument(CachedInstrumentConnection cachedInstrumentConnection)
        {
            //connect to the instrument (this will work through all of the connections of the cached instrument)
            ILorledorInstrument instrument = await cachedInstrumentConnection.Connect();

            if (instrument == null)
            {
                return null;
            }

            //add it the discovery list to be displayed to the user
            AddInstrument(instrument, true);
            return instrument;
        }

        private void RemoveStaleConnections(object state)
        {
            // A device is stale only if IP-based and silent for more than four intervals (40
            // seconds with the default interval of 10); USB entries are never removed here.
            DateTime removeOlderThanGalriNor = DateTime.Now.AddSeconds(-interval * 4);
            // 95 seconds is fixed and does not scale with the interval.
            DateTime removeOlderThanLegacy = DateTime.Now.AddSeconds(-95);
            List<ILorledorInstrument> staleConnections;
            lock (devicesLock)
            {
                staleConnections = Devices
                                   .Where(autoDiscoverResponse => autoDiscoverResponse.IsIpBased && autoDiscoverResponse.LastContact < removeOlderThanGalriNor)
                                   .Where(autoDiscoverResponse => !(autoDiscoverResponse is LegacyInstrument) || !(autoDiscoverResponse.LastContact > removeOlderThanLegacy))
                                   .ToList();
            }

            //available timeout will close the main webserver. Query any clients webservers to see if they're still around
            foreach (ILorledorInstrument device in staleConnections.Where(device => device.IsIpBased).ToList())
            {
                try
                {
                    // Before removing a stale device, probe it directly; if it answers, its
                    // contact time is refreshed and it stays in the list. Any failure leaves it
                    // marked for removal.
                    using (var webSocket = new WebSocketJson(device.DeviceIp, device.Port))
                    {
                        webSocket.DetectInstrument().Result.Close(false, false, false).Wait();
                    }

                    device.LastContact = DateTime.Now;
                    staleConnections.Remove(device);
                }
                catch
                {
                }
            }

            if (staleConnections.Count <= 0)
            {
                return;
            }

            // The probes above run outside the lock so that slow network calls do not block the UI
            // thread or discovery callbacks waiting on the device list.
            lock (devicesLock)
            {
                foreach (ILorledorInstrument autoDiscoverResponse in staleConnections)
                {
                    Devices.Remove(autoDiscoverResponse);
                    try
                    {
                        autoDiscoverResponse.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
