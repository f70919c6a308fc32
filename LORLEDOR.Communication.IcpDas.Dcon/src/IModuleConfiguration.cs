using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// A module's configuration as read by "$AA2" (reply "!AATTCCFF"): type code TT, baud rate
    /// code CC and data format FF. Two configurations are the same when their ToString() is.
    /// </summary>
    public interface IModuleConfiguration
    {
        IDataConfiguration Configuration { get; set; }

        /// <summary>
        /// The data format byte FF, with the option "Checksum Enabled" (bit 6).
        /// </summary>
        IBitmap DataSettings { get; set; }

        string BaudRateCode { get; set; }
    }
}
