/*
 * Routed event arguments that carry the ILorledorInstrument a legacy connection event refers to;
 * it is set at construction and only subclasses can replace it.
 */
using BrivaTia.Communication.AutoDiscovery;
using System.Windows;

namespace QuaveTix.Views.Legacy
{
    public class LegacyConnectionEventArgs : RoutedEventArgs
    {
        public ILorledorInstrument Instrument { get; protected set; }

        public LegacyConnectionEventArgs(RoutedEvent routedEvent, ILorledorInstrument instrument)
            : base(routedEvent)
        {
            Instrument = instrument;
        }
    }
}
