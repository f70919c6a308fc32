using System.Collections.Generic;

namespace LORLEDOR.Core
{
    /// <summary>
    /// The application's configuration as key/value pairs.
    /// </summary>
    public interface IConfigurationProvider : IDictionary<string, string>
    {
    }
}
