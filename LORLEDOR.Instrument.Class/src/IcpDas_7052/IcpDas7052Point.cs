/*
 * Subclasses DconPoint and overrides only SupportedModules, which returns a per-instance list
 * holding the single module string "7052".
 */
using System.Collections.Generic;
using LORLEDOR.Instrument.Class.DconPoint;

namespace LORLEDOR.Instrument.Class.IcpDas_7052
{
    public class IcpDas7052Point : DconPoint.DconPoint
    {
        private IList<string> supportedModules = new List<string>
        {
            "7052"
        };

        public override IList<string> SupportedModules
        {
            get { return supportedModules; }
        }
    }
}
