using LORLEDOR.Communication.IcpDas.Dcon;

namespace LORLEDOR.Instrument.Driver.IcpDas.Dcon_7017
{
    /// <summary>
    /// A 7017 module configuration. A module whose inputs are set per channel reports no analog
    /// range in "$AA2"; then the default type code stands for the module.
    /// </summary>
    public class Module7017Configuration : ModuleConfiguration
    {
        protected override string GetTypeCode(DataUtility utility, string typeCode, string defaultTypeCode)
        {
            if (!utility.IsAnalogInput(typeCode) && !string.IsNullOrEmpty(defaultTypeCode))
            {
                return defaultTypeCode;
            }

            return base.GetTypeCode(utility, typeCode, defaultTypeCode);
        }
    }
}
