using BrivaTia.v200.Concretes;
using Database.Model;
using System;
using System.Threading.Tasks;

namespace QuaveTix.ViewModels.ConfigFiles
{
    /// <summary>
    /// Describes a view model for an instrument configuration
    /// </summary>
    public interface IInstrumentConfigViewModel : IDisposable
    {
        /// <summary>
        /// Logger for audited changes to this configuration; may be null until the owner assigns
        /// it.
        /// </summary>
        AuditLogger AuditLogger { get; set; }

        /// <summary>
        /// Gets the configuration type
        /// </summary>
        ConfigurationType ConfigType { get; }

        /// <summary>
        /// Gets the number of groups
        /// </summary>
        int? GroupCount { get; }

        /// <summary>
        /// Gets or sets a flag indicating whether the configuration has been initiated
        /// </summary>
        bool IsInitiated { get; set; }

        /// <summary>
        /// Gets the number of locations
        /// </summary>
        int? LocationCount { get; }

        /// <summary>
        /// Gets or sets the name of the configuration
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the number of sample plans
        /// </summary>
        int? SamplePlanCount { get; }

        /// <summary>
        /// Gets the number of users
        /// </summary>
        int? UserCount { get; }

        /// <summary>
        /// Initializes the configuration
        /// </summary>
        /// <returns></returns>
        Task<bool> Initialize();

        /// <summary>
        /// Gets a snapshot of the configuration
        /// </summary>
        /// <returns></returns>
        object GetSnapshot();
    }
}
