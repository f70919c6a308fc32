using System;
using System.Collections.Generic;

namespace LORLEDOR.DataStructures
{
    public interface IDeviceStatus
    {
        bool Buffering { get; set; }

        bool Communicating { get; set; }

        bool Initialized { get; set; }

        bool NewData { get; set; }

        bool Running { get; set; }

        bool Sampling { get; set; }

        DateTimeOffset? LastContact { get; set; }

        IList<KeyValuePair<string, bool>> StatusList { get; set; }
    }

    public class DeviceStatus : IDeviceStatus
    {
        public DeviceStatus()
        {
            StatusList = new List<KeyValuePair<string, bool>>();
        }

        public bool Buffering { get; set; }

        public bool Communicating { get; set; }

        public bool Initialized { get; set; }

        public bool NewData { get; set; }

        public bool Running { get; set; }

        public bool Sampling { get; set; }

        public DateTimeOffset? LastContact { get; set; }

        public IList<KeyValuePair<string, bool>> StatusList { get; set; }
    }

    public class GalriNorDeviceStatus : DeviceStatus
    {
        public GalriNorDeviceStatus()
        {
        }

        /// <summary>
        /// Copies the common status; a null status gives the defaults.
        /// </summary>
        public GalriNorDeviceStatus(DeviceStatus status)
        {
            if (status == null)
                return;
            Buffering = status.Buffering;
            Communicating = status.Communicating;
            Initialized = status.Initialized;
            NewData = status.NewData;
            Running = status.Running;
            Sampling = status.Sampling;
            LastContact = status.LastContact;
            StatusList = status.StatusList;
        }

        public bool RemoteMode { get; set; }

        public bool UsersEnabled { get; set; }
    }
}
