/*
 * Holds serial link settings (address, baud rate, data bits, stop bits and parity) as a bindable
 * model. Each setter follows one pattern: return when the value is unchanged, store it, then pass
 * the old and new values to OnPropertyChanged, so listeners hear only real changes. No setter
 * checks a range, so any int is stored as given.
 */
using System;
using System.IO.Ports;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class CommunicationSerialSettings : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// A fresh instance holds zeros and the enums' zero values until each property is set.
        /// </summary>
        private int address;
        private int baudRate;
        private int dataBits;
        private StopBits stopBits;
        private Parity parity;

        #endregion

        #region Properties

        public int Address
        {
            get { return address; }
            // Returning early on an equal value means setting 9600 twice raises one notification,
            // not two; before and after are read through the getter around the store.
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
        #endregion
    }
}
