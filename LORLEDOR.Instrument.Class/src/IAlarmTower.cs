using System.Collections.Generic;

namespace LORLEDOR.Instrument.Class
{
    /// <summary>
    /// A point that drives an alarm tower's lamps.
    /// </summary>
    public interface IAlarmTower
    {
        bool ResetStates(List<string> states);

        bool ToggleState(string state, bool enabled);
    }
}
