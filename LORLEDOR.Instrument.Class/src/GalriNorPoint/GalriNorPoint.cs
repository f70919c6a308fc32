/*
 * Adapts a socket point class to "APC" GALRINOR instruments through a driver that must implement
 * IBrivaTia. The point subscribes to that driver's sample and status events on Initialize and
 * unsubscribes on Dispose or after a timeout. Historic data is downloaded page by page, 1000
 * records at a time, by two paths. A single long-lived worker drains date ranges from bufferQueue
 * under bufferLock. StartFullCacheDownload starts a one-off task over the whole date range.
 * TalkToInstrument wraps every driver call: it tracks the communication state, checks
 * compatibility again when contact resumes, and drops the driver after timeouts. A heartbeat timer
 * polls the status with the timer stopped while it runs.
 */
using LORLEDOR.Cache.Instrument.Data;
using LORLEDOR.Cache.Instrument.Setting;
using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEDOR.Instrument.Class.GalriNorPoint
{
    public class GalriNorPoint : SocketPoint
    {
        private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>>() { 
            new KeyValuePair<string, string>("APC", "GALRINOR"),
            new KeyValuePair<string, string>("APC", "GALRINOR 3")
        };

        /// <summary>
        /// Typed copy of the driver; the Driver setter keeps it limited to IBrivaTia or null.
        /// </summary>
        private IBrivaTia driver;

        protected override int commFailureThreshold
        {
            get
            {
                // With a threshold of 1, the first timeout in TalkToInstrument already
                // unsubscribes and drops the driver.
                return 1;
            }//End get
        }//End property commFailureThreshold

        public override IDriver Driver
        {
            get
            {
                return driver;
            }
            set
            {
                // Null is accepted so that the driver can be cleared after a failure; any other
                // non-IBrivaTia value throws.
                if (value != null && !(value is IBrivaTia))
                {
                    throw new Exception("Invalid type exception: The ApexPoint class can only accept drivers that implement the IApexDriver interface.");
                }//End if

                driver = value as IBrivaTia;
            }//End set
        }//End property Driver

        public override IList<KeyValuePair<string, string>> SupportedProductModels
        {
            get
            {
                return supportedProductModels;
            }//End get
        }//End property SupportedProductModels


        public override bool Initialize()
        {
            // The location is pushed to the driver before base initialization, and the event
            // handlers are attached only if that initialization succeeds.
            driver.SetLocation(structure.Settings.Location);
            var config = base.Initialize();
            if (config)
            {
                driver.OnNewSample += this.RecievedSample;
                driver.OnStatusChanged += this.RecievedStatusChanged;
            }//End if

            return config;
        }//End method Initialize

        public override void Dispose()
        {
            // The handlers are detached before the base dispose, while the driver reference is
            // still available.
            if (driver != null)
            {
                driver.OnNewSample -= this.RecievedSample;
                driver.OnStatusChanged -= this.RecievedStatusChanged;
            }//End if
            base.Dispose();
        }//End method Dispose

        public override bool Start()
        {
            if (LocalBufferDownloadCancel)
            {
                // When LocalBufferDownloadCancel is set, the driver channels are rebuilt and the
                // channel settings reloaded before the base start runs.
                driver.InitializeChannels();
                LoadChannelSettings();
            }//End if

            return base.Start();
        }//End method Start

        protected override void StartDataBufferDownloadWorker()
        {
            lock (bufferLock)
            {
                // Only one worker is created; later calls return once bufferWorker is set.
                if (bufferWorker != null)
                {
                    return;
                }//End if

                bufferWorker = Task.Factory.StartNew(() =>
                {
                    while (!dataBufferCancellationToken.IsCancellationRequested)
                    {
                        KeyValuePair<DateTimeOffset?, DateTimeOffset?> range;

                        lock (bufferLock)
                        {
                            // An empty queue clears the Buffering flag and announces it once.
                            // Monitor.Wait then releases bufferLock for up to 30 seconds, or until
                            // it is pulsed, before the loop checks cancellation and the queue
                            // again.
                            if (!bufferQueue.TryDequeue(out range))
                            {
                                if (status.Buffering)
                                {
                                    status.Buffering = false;
                                    SendMessage(MessageType.HAND_SHAKE, true, Structure, String.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                                }//End if

                                Monitor.Wait(bufferLock, 30000);
                                continue;
                            }
                            else if (!status.Buffering)
                            {
                                status.Buffering = true;
                                SendMessage(MessageType.HAND_SHAKE, true, Structure, String.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                            }//End if
                        }//End lock

                        // The default pair, with both ends null, is skipped. The paging runs
                        // outside bufferLock, so new ranges can still be queued while it runs.
                        if (!range.Equals(default(KeyValuePair<DateTimeOffset?, DateTimeOffset?>)) && !dataBufferCancellationToken.IsCancellationRequested)
                        {
                            var pageSize = 1000;
                            var resultCount = 0;
                            var page = 1;
                            do
                            {
                                var records = driver.GetHistoricData(page, pageSize, range.Key.Value.DateTime, range.Value.Value.DateTime, includeDateRange: false);
                                resultCount = records.Count;
                                foreach (var record in records)
                                {
                                    var processed = ProcessRawRecord(record, SampleType.LOCAL_BUFFER);
                                    SendSample(processed);
                                }//End for
                                page += 1;

                            } while (resultCount == pageSize && !dataBufferCancellationToken.IsCancellationRequested);
                        }//End if
                    }//End while
                });
            }//End lock
        }//End method StartDataBufferDownloadWorker

        public override bool StartFullCacheDownload()
        {

            lock (bufferLock)
            {
                // The task is neither stored nor cancellable, and true is returned as soon as it
                // is scheduled. The lock covers only the scheduling, not the download.
                Task.Factory.StartNew(() =>
                {
                    var pageSize = 1000;
                    var resultCount = 0;
                    var page = 1;
                    do
                    {
                        // The full DateTime range with no location filter requests every stored
                        // record, in pages of 1000, until a short page is returned.
                        var records = driver.GetHistoricData(page, pageSize, DateTime.MinValue, DateTime.MaxValue, null, false);
                        resultCount = records.Count;
                        foreach (var record in records)
                        {
                            var processed = ProcessRawRecord(record, SampleType.LOCAL_BUFFER);
                            SendSample(processed);
                        }//End for
                        page += 1;

                    } while (resultCount == pageSize);
                });

                return true;
            }//End lock
        }//End method StartFullCacheDownload

        /// <summary>
        /// Returns one processed page synchronously to the caller, without sending the records on
        /// as samples.
        /// </summary>
        public List<IDeviceRecord> GetHistoricData(int pageCount, int pageSize, DateTime startDate, DateTime endDate, List<int> locations = null)
        {
            var records = new List<IDeviceRecord>();
            foreach (var record in driver.GetHistoricData(pageCount, pageSize, startDate, endDate, locations, false))
            {
                var processedRecord = ProcessRawRecord(record, SampleType.LOCAL_BUFFER);
                records.Add(processedRecord);
            }//End foreach

            return records;
        }//End method GetHistoricData

        public int GetHistoricDataCount(DateTime startDate, DateTime endDate, List<int> locations = null)
        {
            return driver.GetHistoricDataCount(startDate, endDate, locations, false);
        }//End method GetHistoricDataCount

        public Dictionary<string, object> GetDataBufferStats()
        {
            return driver.GetDataBufferStats(false);
        }//End method GetDataBufferStats

        protected override T TalkToInstrument<T>(Func<T> func)
        {
            try
            {
                // The state before the call is kept so that only a change from not communicating
                // to communicating triggers the compatibility check and the status message.
                var commStatus = status.Communicating;
                var funcResults = func();

                status.Communicating = true;
                status.LastContact = DateTimeOffset.Now;
                if (commStatus != status.Communicating)
                {
                    if (!commStatus)
                    {
                        // When contact resumes, both the driver and the device must still meet
                        // CompatibilityLevel. If they do, settings are loaded and saved; if not,
                        // the driver is cleared and the call is retried without it.
                        if (Driver.GetDriverCompatibility() >= CompatibilityLevel && GetDeviceCompatibility(Driver) >= CompatibilityLevel)
                        {
                            LoadSettings();
                            SaveSettings();
                        }//End if
                        else
                        {
                            Driver = null;
                            return TalkToInstrument(func);
                        }
                    }//End if
                    SendMessage(MessageType.HAND_SHAKE, true, Structure, String.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                }//End if
                commFailureCount = 0;
                return funcResults;
            }//End try
            catch (TimeoutException)
            {
                scanTimer.Stop();
                status.Communicating = false;
                // The status message goes out only when the count reaches 1, so repeated timeouts
                // do not flood messages.
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.HAND_SHAKE, true, Structure, String.Format("Error: Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                }//End if
                if (commFailureCount >= commFailureThreshold)
                {
                    if (Driver != null)
                    {
                        driver.OnNewSample -= this.RecievedSample;
                        driver.OnStatusChanged -= this.RecievedStatusChanged;
                        // The handlers are detached and the driver unsubscribed before the
                        // reference is cleared, so a dropped driver raises no further events into
                        // this point.
                        driver.Unsubscribe();
                    }//End if
                    Driver = null;
                    return TalkToInstrument(func);
                }
                else
                {
                    throw;
                }//End if
            }//End catch
            catch (NullReferenceException ex)
            {
                // A NullReferenceException with a driver present is rethrown unchanged. Only the
                // no-driver case, such as a retry after the driver was cleared, is turned into
                // InstrumentDriverNotFoundException.
                if (Driver != null)
                {
                    throw;
                }//End if

                scanTimer.Stop();
                status.Communicating = false;
                commFailureCount++;
                SendMessage(MessageType.WARNING, true, Structure, String.Format("Warning: Instrument Exception: The device at location \"{0}\" has no driver loaded.", Structure.Settings.Location.ToString()));
                throw new InstrumentDriverNotFoundException("Error: No driver was found for the device at location {0}.", ex, settings.Location.ToString());
            }//End catch
            catch (Exception)
            {
                throw;
            }//End try
        }//End method TalkToInstrument

        protected override void Heartbeat(object sender, System.Timers.ElapsedEventArgs args)
        {
            lock (heartbeatTimerLock)
            {
                // The timer is stopped for the duration of LoadStatus, so a slow status read
                // cannot overlap the next tick.
                heartBeatTimer.Stop();
            }//End lock

            try
            {
                LoadStatus();
            }//End try
            catch (TimeoutException ex)
            {
                logger.Log(String.Format("Warning: Instrument Heartbeat Exception: A timeout occured trying to talk to the instrument at location {1}.\r\n{0}", ex, settings.Location.ToString()), LogType.WARNING);
            }//End catch
            catch (InstrumentDriverException ide)
            {
                logger.Log(String.Format("Warning: Instrument Heartbeat Exception: A driver error occurred while trying to talk to the instrument at location {1}.\r\n{0}", ide, settings.Location.ToString()), LogType.WARNING);
            }//End catch
            catch (Exception e)
            {
                logger.Log(String.Format("Warning: Instrument Heartbeat Exception: An error occurred while trying to talk to the instrument at location {1}.\r\n{0}", e, settings.Location.ToString()), LogType.WARNING);
                // Timeouts and driver errors are only logged; other errors also mark the point as
                // not communicating and count toward failures.
                status.Communicating = false;
                commFailureCount++;
                if (commFailureCount < 2)
                {
                    SendMessage(MessageType.HAND_SHAKE, true, Structure, String.Format("Status Change: The device at location \"{0}\" had a status change.", Structure.Settings.Location.ToString()));
                }//End if
            }//End catch
            finally
            {
                lock (heartbeatTimerLock)
                {
                    // The interval is read again on each tick, and the timer is stopped before it
                    // is changed. Start errors are swallowed so that the heartbeat handler does
                    // not throw from here.
                    var interval = GetHeartbeatInterval();
                    if (heartBeatTimer.Interval != interval)
                    {
                        heartBeatTimer.Stop();
                        heartBeatTimer.Interval = interval;
                    }//End if

                    try
                    {
                        heartBeatTimer.Start();
                    }//End try
                    catch (Exception)
                    {
                        //no-op
                    }//End catch
                }//End lock
            }//end try

            // The clock check runs after the timer is restarted and outside the try, so its
            // exceptions are not caught by this method.
            CheckInstrumentClock();
        }//End method Heartbeat

        public override CompatibilityMatch GetDeviceCompatibility(IDriver driver)
        {
            var match = CompatibilityMatch.None;
            if(driver is IBrivaTia)
            {
                try
                {
                    // Both names are read in one driver call; a missing key comes back as a
                    // default pair whose Value is null.
                    var readResults = driver.Read(new List<string>() { "Product Name", "Model Name" });
                    var productSetting = readResults.FirstOrDefault(st => st.Key == "Product Name").Value;
                    var modelSetting = readResults.FirstOrDefault(st => st.Key == "Model Name").Value;
                    if (productSetting == null || modelSetting == null)
                    {
                        return match;
                    }//End if

                    // ToString accepts non-string data, and null Data throws inside the try, which
                    // yields no match.
                    var productName = productSetting.Data.ToString();
                    var modelName = modelSetting.Data.ToString();
                    if (productName == null || modelName == null)
                    {
                        return match;
                    }//End if

                    // Matching uses containment, so "GALRINOR" also matches "GALRINOR 3" and longer
                    // model strings.
                    var models = SupportedProductModels.Where(pm => productName.Trim().ToUpper().Contains(pm.Key));
                    var productMatch = models.Any();
                    var ModelMatch = models.Any(pm => !String.IsNullOrEmpty(pm.Value) && modelName.Trim().ToUpper().Contains(pm.Value) );
                    if (productMatch && ModelMatch)
                    {
                        // A match is reported as ModelPartNumber, whereas CompatibilityLevel is
                        // inherited and compared in TalkToInstrument.
                        match = CompatibilityMatch.ModelPartNumber;
                    }//End if
                }
                catch (Exception)
                {
                    //no-op
                }//End try
            }//End if

            return match;
        }//End method GetDeviceCompatibility

        private ISetting GetLocationSetting(ISetting locNumber = null, ISetting locID = null)
        {
            var location = locID ?? driver.GetSetting("Location ID");
            // The location number is used when the location ID is null, an empty string, or the
            // integer 0. For example, a "Location ID" of 0 falls back to "Location Number".
            if (location?.Data == null || (location.Data as string) == string.Empty || (location.Data is int && (int)location.Data == 0))
            {
                location = locNumber ?? driver.GetSetting("Location Number");
            }//End if

            return location;
        }//End method GetLocationSetting

    }//End class GalriNorPoint
}//End namespace
