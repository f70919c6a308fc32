using System.Collections.Generic;
using System.Globalization;
using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    public class ModuleConfiguration : IModuleConfiguration
    {
        public IDataConfiguration Configuration { get; set; }

        public IBitmap DataSettings { get; set; }

        public string BaudRateCode { get; set; }

        /// <summary>
        /// Reads "TTCCFF", or a whole "!AATTCCFF" reply. A type code that is not two hex digits is
        /// replaced by defaultTypeCode.
        /// </summary>
        public virtual bool Load(DataUtility utility, string data, string defaultTypeCode)
        {
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            data = data.Trim();

            if (data.StartsWith("!") && data.Length == 9)
            {
                data = data.Substring(3);
            }

            int baudRate;
            int format;

            if (data.Length != 6
                || !int.TryParse(data.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out baudRate)
                || !int.TryParse(data.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out format))
            {
                return false;
            }

            string typeCode = this.GetTypeCode(utility, data.Substring(0, 2).ToUpperInvariant(), defaultTypeCode);

            if (typeCode == null)
            {
                return false;
            }

            this.Configuration = utility.GetDataConfiguration(typeCode, (DataFormat)(format & 0x03));
            this.BaudRateCode = data.Substring(2, 2).ToUpperInvariant();
            this.DataSettings = new Bitmap
            {
                Data = format,
                Options = new Dictionary<string, int>
                {
                    { "Data Format Bit 0", 0 },
                    { "Data Format Bit 1", 1 },
                    { "Checksum Enabled", 6 },
                    { "Filter Select", 7 },
                }
            };

            return true;
        }

        /// <summary>
        /// The type code to use for the code read; null when there is none.
        /// </summary>
        protected virtual string GetTypeCode(DataUtility utility, string typeCode, string defaultTypeCode)
        {
            int code;

            if (int.TryParse(typeCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
            {
                return typeCode;
            }

            return string.IsNullOrEmpty(defaultTypeCode) ? null : defaultTypeCode;
        }

        /// <summary>
        /// "TTCCFF", the form "%AANNTTCCFF" writes.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}{1}{2}", this.Configuration == null ? "00" : this.Configuration.TypeCode, this.BaudRateCode, this.DataSettings == null ? "00" : this.DataSettings.Data.ToString("X2"));
        }
    }
}
