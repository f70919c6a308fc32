using System.Collections.Generic;
using LORLEDOR.Core;

namespace LORLEDOR.DataStructures
{
    public class Nibble : INibble
    {
        public Nibble()
        {
            Options = new Dictionary<string, int>();
        }

        public int Data { get; set; }

        public IDictionary<string, int> Options { get; set; }
    }
}
