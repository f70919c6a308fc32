using System.Collections.Generic;

namespace LORLEDOR.Core
{
    /// <summary>
    /// An integer split into named 4-bit fields; Options maps each name to its nibble position.
    /// </summary>
    public interface INibble
    {
        int Data { get; set; }

        IDictionary<string, int> Options { get; set; }
    }
}
