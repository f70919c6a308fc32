using System.Collections.Generic;

namespace LORLEDOR.Communication.IcpDas.Dcon.Interfaces
{
    /// <summary>
    /// The settings a module type offers, with their DCON commands, by setting name.
    /// </summary>
    public interface IDconSettingMap
    {
        IDictionary<string, IDconSetting> AvailableSettings { get; }

        IDconSetting GetSetting(string name);
    }
}
