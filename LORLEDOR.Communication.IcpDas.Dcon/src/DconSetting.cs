using System;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    public class DconSetting : IDconSetting
    {
        public string Name { get; set; }

        public object Data { get; set; }

        public Type DataType { get; set; }

        public string ReadCommand { get; set; }

        public string WriteCommand { get; set; }

        public string ReplyPattern { get; set; }

        /// <summary>
        /// The value's text, e.g. a module configuration's "TTCCFF".
        /// </summary>
        public override string ToString()
        {
            return Data == null ? string.Empty : Data.ToString();
        }
    }
}
