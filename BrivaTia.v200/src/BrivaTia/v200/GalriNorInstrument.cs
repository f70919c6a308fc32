using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200.Concretes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrivaTia.v200
{
    /// <summary>
    /// Driver for firmware 2.0 (level-based users).
    /// </summary>
    public class GalriNorInstrument : StandardGalriNorInstrument<InstrumentConfig, LoginStatus>
    {
        public GalriNorInstrument(IGalriNorCommunication connection, AutoDiscoverResponse instrumentInfo)
            : base(connection, instrumentInfo)
        {
        }

        public static InstrumentConfig CleanConfig(InstrumentConfig config)
        {
            return CleanConfigCollections(config);
        }

        public async Task<InstrumentSettings> GetInstrumentSettings(int timeout = 0, bool enableJsonExceptions = false)
        {
            return await GetPropertyGroup<InstrumentSettings>(GalriNorInstrumentGroups.InstrumentSetting, null, timeout, enableJsonExceptions).ConfigureAwait(false);
        }

        public async Task<IList<User>> GetUsers(bool includeTemplate = false, int timeout = 0, bool enableJsonExceptions = false)
        {
            var options = new
            {
                includeTemplate,
                pagination = new { page = 1, pageSize = 1000 }
            };
            return await GetPropertyGroup<IList<User>>(GalriNorInstrumentGroups.User, options, timeout, enableJsonExceptions).ConfigureAwait(false);
        }
    }
}
