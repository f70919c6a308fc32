/*
 * Factory that returns a new MockDataCache on every call, ignoring useStateless; Dispose does
 * nothing.
 */
using LORLEDOR.Cache.Instrument.Data;

namespace LegacyPortableDriver.Concretes
{
    public class MockDataCacheFactory : IDataCacheFactory
    {
        public IDataCache CreateDataCache(bool useStateless)
        {
            return new MockDataCache();
        }

        public void Dispose()
        {
        }
    }
}
