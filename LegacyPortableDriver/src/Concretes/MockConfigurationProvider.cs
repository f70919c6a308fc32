/*
 * Configuration provider backed by a dictionary, preloaded with one entry that sets the point
 * manager compatibility level to CompatibilityMatch.Only as text.
 */
using System.Collections.Generic;
using LORLEDOR.Core;
using LORLEDOR.Core.Extensions;

namespace LegacyPortableDriver.Concretes
{
    public class MockConfigurationProvider : Dictionary<string, string>, IConfigurationProvider
    {
        public MockConfigurationProvider()
        {
            Add("LORLEDOR.Instrument.Class.PointManager.CompatibilityLevel", CompatibilityMatch.Only.ToString());
        }
    }
}
