/*
 * Bindable serial protocol settings: the protocol type, link parameters (address, baud rate, data
 * bits, stop bits, parity), a Modbus delay and a nested ProtocolPRSettings. Every setter returns
 * on an unchanged value and otherwise stores it and passes the old and new values to
 * OnPropertyChanged; only the type of the value differs between them. No setter checks a range,
 * unlike ProtocolPRSettings, which clamps its own values.
 */
using System;
using System.IO.Ports;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class ProtocolSerialSettings : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Fields start at their type defaults; pRSettings starts null until assigned.
        /// </summary>
        private ProtocolType protocolType;
        private int address;
        private int baudRate;
        private int dataBits;
        private StopBits stopBits;
        private Parity parity;
        private int modbusDelay;
        private ProtocolPRSettings pRSettings;

        #endregion

        #region Properties
        /// <summary>
        /// The name ProtocolType is one of those BaseViewModel turns into strings with ToString
        /// before intercepting, so its before and after values arrive as text.
        /// </summary>
        public ProtocolType ProtocolType
        {
            get { return protocolType; }
            set
            {
                if (protocolType == value) return;
                var before = ProtocolType;
                protocolType = value;
                var after = ProtocolType;
                OnPropertyChanged(nameof(ProtocolType), before, after);
            }
        }

        /// <summary>
        /// Any int is stored; nothing limits the address here.
        /// </summary>
        public int Address
        {
            get { return address; }
            set
            {
                if (address == value) return;
                var before = Address;
                address = value;
                var after = Address;
                OnPropertyChanged(nameof(Address), before, after);
            }
        }
        public int BaudRate
        {
            get { return baudRate; }
            set
            {
                if (baudRate == value) return;
                var before = BaudRate;
                baudRate = value;
                var after = BaudRate;
                OnPropertyChanged(nameof(BaudRate), before, after);
            }
        }
        public int DataBits
        {
            get { return dataBits; }
            set
            {
                if (dataBits == value) return;
                var before = DataBits;
                dataBits = value;
                var after = DataBits;
                OnPropertyChanged(nameof(DataBits), before, after);
            }
        }
        public StopBits StopBits
        {
            get { return stopBits; }
            set
            {
                if (stopBits == value) return;
                var before = StopBits;
                stopBits = value;
                var after = StopBits;
                OnPropertyChanged(nameof(StopBits), before, after);
            }
        }
        public Parity Parity
        {
            get { return parity; }
            set
            {
                if (parity == value) return;
                var before = Parity;
                parity = value;
                var after = Parity;
                OnPropertyChanged(nameof(Parity), before, after);
            }
        }
        /// <summary>
        /// Stored as given; the unit is not fixed anywhere in this class.
        /// </summary>
        public int ModbusDelay
        {
            get { return modbusDelay; }
            set
            {
                if (modbusDelay == value) return;
                var before = ModbusDelay;
                modbusDelay = value;
                var after = ModbusDelay;
                OnPropertyChanged(nameof(ModbusDelay), before, after);
            }
        }
        /// <summary>
        /// Replacing the instance notifies, and object.Equals compares references since
        /// ProtocolPRSettings overrides no Equals. Changes to MaxSampleTime or BufferSize inside it
        /// are raised by the nested object, not under PRSettings.
        /// </summary>
        public ProtocolPRSettings PRSettings
        {
            get { return pRSettings; }
            set
            {
                if (Equals(pRSettings, value)) return;

                var before = PRSettings;
                pRSettings = value;
                var after = PRSettings;

                OnPropertyChanged(nameof(PRSettings), before, after);
            }
        }

        #endregion
    }
}
