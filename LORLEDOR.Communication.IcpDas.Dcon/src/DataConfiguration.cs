using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    public class DataConfiguration : IDataConfiguration
    {
        public string TypeCode { get; set; }

        public string InputType { get; set; }

        public double InputMinimum { get; set; }

        public double InputMaximum { get; set; }

        public DataFormat DataFormat { get; set; }
    }
}
