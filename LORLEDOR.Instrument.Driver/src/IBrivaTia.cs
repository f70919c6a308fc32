using System;
using System.Collections.Generic;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver
{
    /// <summary>
    /// A driver for GalriNor instruments, which push their samples and status and keep a
    /// history of records.
    /// </summary>
    public interface IBrivaTia : IDriver
    {
        event NewSample OnNewSample;

        event Action<Dictionary<string, object>> OnStatusChanged;

        void SetLocation(int location);

        void InitializeChannels();

        /// <summary>
        /// Stops the pushed samples and status.
        /// </summary>
        void Unsubscribe();

        IList<IDeviceRecord> GetHistoricData(int page, int pageSize, DateTime startDate, DateTime endDate, List<int> locations = null, bool includeDateRange = true);

        int GetHistoricDataCount(DateTime startDate, DateTime endDate, List<int> locations, bool includeDateRange);

        Dictionary<string, object> GetDataBufferStats(bool includeDateRange);
    }
}
