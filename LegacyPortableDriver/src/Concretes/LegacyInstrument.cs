/*
 * Presents one legacy instrument point as a bindable ILorledorInstrument. The constructor copies
 * the point's connection, serial, location and model data into string properties and subscribes to
 * the point's status and last-contact events. Every setter compares with the stored value and
 * raises PropertyChanged only on a real change, also naming any derived property (ConnectionName,
 * IsIpBased, IsSerialPortBased, ConfigurationName) that follows from it. LastContact and
 * RunningStatus are read live from the point, so the two event handlers only raise PropertyChanged
 * to make listeners re-read them. Copy moves the wrapper onto another instance's point, and
 * Dispose detaches and disposes the current point.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using BrivaTia.Communication.AutoDiscovery;
using Database.Model;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.DataStructures;

namespace LegacyPortableDriver.Concretes
{
    public class LegacyInstrument : ILorledorInstrument, IDisposable, INotifyPropertyChanged
    {
        #region Fields

        private string _deviceIp;
        private string _location;
        private string _macAddress;
        private string _modelName;
        private string _name;
        private string _port;
        private string _serialNumber;
        private LegacyLocationList _locationList;
        /// <summary>
        /// The wrapped point; LastContact and RunningStatus read through it, and its events are
        /// relayed while it is attached.
        /// </summary>
        private ILegacyInstrumentPoint _instrument;
        #endregion Fields

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        public string DeviceIp
        {
            get => _deviceIp;
            set
            {
                if (string.Equals(_deviceIp, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deviceIp = value;
                // ConnectionName, IsSerialPortBased and IsIpBased are all computed from DeviceIp,
                // so listeners are told to re-read them too.
                this.NotifyChange(nameof(ConnectionName));
                this.NotifyChange(nameof(IsSerialPortBased));
                this.NotifyChange(nameof(IsIpBased));
                this.NotifyChange(nameof(DeviceIp));
            }
        }

        public string Location
        {
            get => _location;
            set
            {
                if (string.Equals(_location, value, StringComparison.Ordinal))
                {
                    return;
                }

                _location = value;
                this.NotifyChange(nameof(Location));
            }
        }

        public string MacAddress
        {
            get => _macAddress;
            set
            {
                if (string.Equals(_macAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _macAddress = value;
                this.NotifyChange(nameof(MacAddress));
            }
        }

        public string ModelName
        {
            get => _modelName;
            set
            {
                if (string.Equals(_modelName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _modelName = value;
                this.NotifyChange(nameof(ModelName));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                this.NotifyChange(nameof(Name));
            }
        }

        public string Port
        {
            get => _port;
            set
            {
                if (string.Equals(_port, value, StringComparison.Ordinal))
                {
                    return;
                }

                _port = value;
                this.NotifyChange(nameof(Port));
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (string.Equals(_serialNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _serialNumber = value;
                this.NotifyChange(nameof(SerialNumber));
            }
        }

        #endregion Properties

        #region ILorledorInstrument Members

        public string ConnectionName => DeviceIp;

        public DateTime LastContact
        {
            // A missing point, structure or status, or a null LastContact, yields
            // DateTime.MinValue, which this class uses to mean no contact yet.
            get => Instrument?.Structure?.Status?.LastContact?.LocalDateTime ?? DateTime.MinValue;
            set
            {
                if (DateTime.Equals(LastContact, value))
                {
                    return;
                }

                // The value is written only when the point already holds a contact time; otherwise
                // nothing is stored, but the notification below is still raised.
                if (Instrument?.Structure?.Status.LastContact != null)
                {
                    // Uses value's Kind: a Local or Unspecified time gets the local offset, so it
                    // reads back unchanged through LocalDateTime.
                    // MinValue stands for no contact and is stored as null, which the getter maps back.
                    Instrument.Structure.Status.LastContact = value == DateTime.MinValue ? null : new DateTimeOffset(value);
                }

                this.NotifyChange(nameof(LastContact));
            }
        }

        public bool IsIpBased => !IsSerialPortBased;
        public bool IsUsbBased => false;

        /// <summary>
        /// Serial connections keep the COM port name in DeviceIp, so a value such as "COM3" counts
        /// as serial-port based and an IP address string as IP based; USB is never reported.
        /// </summary>
        public bool IsSerialPortBased => DeviceIp.Contains("COM");

        /// <summary>
        /// Null when no location list is assigned.
        /// </summary>
        public string ConfigurationName => LocationList?.Name;

        public LegacyLocationList LocationList
        {
            get => _locationList;
            set
            {
                if (Equals(_locationList, value))
                {
                    return;
                }

                _locationList = value;
                this.NotifyChange(nameof(ConfigurationName));
                this.NotifyChange(nameof(LocationList));
            }
        }

        #endregion ILorledorInstrument Members

        #region Constructors

        public LegacyInstrument(ILegacyInstrumentPoint instrumentPoint)
        {
            // The point is assigned before its events are subscribed; no PropertyChanged listener
            // can exist yet, so the setter's notifications reach no one here.
            this.Instrument = instrumentPoint;
            this.Instrument.StatusChanged += this.Instrument_StatusChanged;
            this.Instrument.LastContactChanged += this.Instrument_LastContactChanged;

            // A null or empty ComPort means a network connection: DeviceIp gets the IP address and
            // Port the port. Otherwise DeviceIp holds the COM port name and Port stays null, which
            // is what IsSerialPortBased detects.
            if (string.IsNullOrEmpty(this.Instrument.ConnectionStructure.ComPort))
            {
                this.DeviceIp = this.Instrument.ConnectionStructure.IPAddress;
                this.Port = this.Instrument.ConnectionStructure.Port;
            }
            else
            {
                this.DeviceIp = this.Instrument.ConnectionStructure.ComPort;
            }

            this.SerialNumber = this.Instrument.SerialNumber;
            this.Location = this.Instrument.Structure.Settings.Location.ToString();
            this.ModelName = this.Instrument.Structure.Settings.ModelName;
            this.LastContact = this.Instrument.Structure.Status.LastContact?.LocalDateTime ?? DateTime.MinValue;
        }

        #endregion Constructors

        #region Properties

        public ILegacyInstrumentPoint Instrument
        {
            get => _instrument;
            protected set
            {
                if (Equals(_instrument, value))
                {
                    return;
                }

                _instrument = value;
                this.NotifyChange(nameof(LastContact));
                this.NotifyChange(nameof(RunningStatus));
                this.NotifyChange(nameof(Instrument));
            }
        }

        public string RunningStatus
        {
            get
            {
                // A missing point, structure or status yields "UNKNOWN".
                if (this.Instrument?.Structure?.Status is null)
                {
                    return "UNKNOWN";
                }
                
                // Sampling is checked first, so a point that is both sampling and running reports
                // "SAMPLING"; with neither flag set the result is "IDLE".
                if (this.Instrument.Structure.Status.Sampling)
                {
                    return "Sampling".ToUpperInvariant();
                }
                if (this.Instrument.Structure.Status.Running)
                {
                    return "Running".ToUpperInvariant();
                }

                return "IDLE";
            }
        }

        #endregion Properties

        #region ILorledorInstrument Members

        /// <summary>
        /// Each value goes through its setter, so only values that differ raise notifications.
        /// LastContact is applied before Instrument is replaced, so it is written to the current
        /// point. The point is taken only from another LegacyInstrument; any other ILorledorInstrument
        /// leaves Instrument null.
        /// </summary>
        public void Copy(ILorledorInstrument newInstrument)
        {
            var legacyInstrument = newInstrument as LegacyInstrument;

            this.DeviceIp = newInstrument.DeviceIp;
            this.Location = newInstrument.Location;
            this.MacAddress = newInstrument.MacAddress;
            this.ModelName = newInstrument.ModelName;
            this.Name = newInstrument.Name;
            this.Port = newInstrument.Port;
            this.SerialNumber = newInstrument.SerialNumber;
            this.LastContact = newInstrument.LastContact;
            // Handlers are removed from the old point before it is replaced, so it no longer
            // raises events into this object. If the new point is the same object, the removal and
            // re-adding leave exactly one subscription of each handler.
            if (this.Instrument != null)
            {
                this.Instrument.StatusChanged -= this.Instrument_StatusChanged;
                this.Instrument.LastContactChanged -= this.Instrument_LastContactChanged;
            }

            // Replacing the point raises LastContact and RunningStatus through the Instrument
            // setter, since both are read from the point.
            this.Instrument = legacyInstrument?.Instrument;
            if (this.Instrument != null)
            {
                this.Instrument.StatusChanged += this.Instrument_StatusChanged;
                this.Instrument.LastContactChanged += this.Instrument_LastContactChanged;
            }
        }

        #endregion ILorledorInstrument Members

        #region Methods

        public void Dispose()
        {
            // Any exception from detaching or disposing the point is swallowed, so a repeated
            // call, made when Instrument is already null, ends quietly. The finally block always
            // clears Instrument, which notifies LastContact and RunningStatus when a point was
            // attached.
            try
            {
                this.Instrument.StatusChanged -= this.Instrument_StatusChanged;
                this.Instrument.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                this.Instrument = null;
            }
        }

        /// <summary>
        /// The protected overload lets derived classes raise PropertyChanged with their own event
        /// args; the string overload below wraps a property name for this class.
        /// </summary>
        protected void NotifyChange(PropertyChangedEventArgs eventArgs)
        {
            this.PropertyChanged?.Invoke(this, eventArgs);
        }

        private void NotifyChange(string propertyName)
        {
            this.NotifyChange(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The event argument is not used; raising PropertyChanged makes listeners re-read
        /// LastContact, whose getter converts the point's stored time to local time.
        /// </summary>
        private void Instrument_LastContactChanged(object sender, DateTimeOffset? e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LastContact)));
        }

        /// <summary>
        /// The passed status is not used; listeners re-read RunningStatus, which is computed from
        /// the point's current Status.
        /// </summary>
        private void Instrument_StatusChanged(object sender, IDeviceStatus e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RunningStatus)));
        }

        #endregion Methods
    }
}
