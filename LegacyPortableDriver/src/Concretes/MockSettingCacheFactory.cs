/*
 * Factory that returns a new MockSettingCache on each call; its Dispose does nothing.
 */
using LORLEDOR.Cache.Instrument.Setting;

namespace LegacyPortableDriver.Concretes
{
    public class MockSettingCacheFactory : ISettingCacheFactory
    {
        public ISettingCache CreateSettingCache()
        {
            return new MockSettingCache();
        }

        public void Dispose()
        {
        }
    }
}
