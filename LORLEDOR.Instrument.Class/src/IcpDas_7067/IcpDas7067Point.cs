/*
 * Inherits IcpDas7045Point's behaviour unchanged and overrides only SupportedModules, so this
 * point reports a list holding just "7067" in place of what the 7045 class reports.
 */
using System.Collections.Generic;
using LORLEDOR.Instrument.Class.DconPoint;
using LORLEDOR.Instrument.Class.IcpDas_7045;

namespace LORLEDOR.Instrument.Class.IcpDas_7067
{
    public class IcpDas7067Point : IcpDas7045Point
    {
        private IList<string> supportedModules = new List<string>
        {
            "7067"
        };

        public override IList<string> SupportedModules
        {
            get { return supportedModules; }
        }
    }
}
