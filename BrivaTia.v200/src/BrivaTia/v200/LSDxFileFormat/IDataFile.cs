/*
 * Declares a data file reader that exposes a parsed header, a sample list and an audit trail list.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v200.LSDxFileFormat
{
    public interface IDataFile
    {
        IDataFileHeader FileHeader { get; }
        List<SimplifiedSample> Samples { get; }
        List<AuditTrail> AuditTrails { get; }

        IDataFileHeader ParseHeader();
        /// <summary>
        /// The progress reporter is optional and defaults to null, so callers may parse without
        /// progress updates.
        /// </summary>
        Task<bool> ParseFile(IProgress<ProgressReport> reportBack = null);
    }
}
