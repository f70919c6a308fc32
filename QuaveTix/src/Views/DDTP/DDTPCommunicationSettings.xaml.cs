/*
 * Fills the serial-port combo boxes with fixed choices once, at construction; the selected values
 * are bound or read elsewhere.
 */
using System.IO.Ports;
using System.Windows.Controls;

namespace QuaveTix.Views.DDTP
{
    /// <summary>
    /// Interaction logic for DDTPCommunicationSettings.xaml
    /// </summary>
    public partial class DDTPCommunicationSettings : UserControl
    {
        public DDTPCommunicationSettings()
        {
            InitializeComponent();
            LoadDisplaySettings();
        }

        private void LoadDisplaySettings()
        {
            SerialAddressComboBox.Items.Clear();
            // The upper bound is exclusive, giving addresses 1 through 64.
            for (int bankIndex = 1; bankIndex < 65; bankIndex++)
                SerialAddressComboBox.Items.Add(bankIndex);

            SerialBaudrateComboBox.Items.Clear();
            // Seven baud rates are offered, from 4800 to 115200, added as Int32 values.
            SerialBaudrateComboBox.Items.Add(4800);
            SerialBaudrateComboBox.Items.Add(9600);
            SerialBaudrateComboBox.Items.Add(14400);
            SerialBaudrateComboBox.Items.Add(19200);
            SerialBaudrateComboBox.Items.Add(38400);
            SerialBaudrateComboBox.Items.Add(57600);
            SerialBaudrateComboBox.Items.Add(115200);

            SerialDataBitsComboBox.Items.Clear();
            SerialDataBitsComboBox.Items.Add(7);
            SerialDataBitsComboBox.Items.Add(8);

            SerialStopBitComboBox.Items.Clear();
            // The items are System.IO.Ports enum values rather than numbers, and only One and Two
            // stop bits are offered.
            SerialStopBitComboBox.Items.Add(StopBits.One);
            SerialStopBitComboBox.Items.Add(StopBits.Two);
            
            SerialParityComboBox.Items.Clear();
            SerialParityComboBox.Items.Add(Parity.None);
            SerialParityComboBox.Items.Add(Parity.Odd);
            SerialParityComboBox.Items.Add(Parity.Even);
        }
    }
}
