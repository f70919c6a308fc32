/*
 * Declares a certification record with id, name, number and type fields, the location and group
 * numbers it applies to, and alarm, room, sample and channel parameter sets.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// Implementers raise PropertyChanged so bound views can observe edits.
    /// </summary>
    public interface ICertification : INotifyPropertyChanged
    {
        string id { get; set; }
        ObservableCollection<int> locations { get; set; }
        ObservableCollection<int> groups { get; set; }
        string name { get; set; }
        AlarmParam alarmParam { get; set; }
        RoomParam roomParam { get; set; }
        SampleParam sampleParam { get; set; }
        ChannelParam channelParam { get; set; }
        int certificationNumber { get; set; }
        string certificationType { get; set; }
        string type { get; set; }
    }
}
