using LORLEDOR.Communication.IcpDas.Dcon.DataTypes;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// The input range of a module or channel, given by its DCON type code.
    /// </summary>
    public interface IDataConfiguration
    {
        string TypeCode { get; set; }

        /// <summary>
        /// Unit of the input, e.g. "mA" or "V".
        /// </summary>
        string InputType { get; set; }

        double InputMinimum { get; set; }

        double InputMaximum { get; set; }

        DataFormat DataFormat { get; set; }
    }
}
