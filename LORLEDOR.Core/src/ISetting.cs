using System;

namespace LORLEDOR.Core
{
    /// <summary>
    /// A named value read from or written to an instrument; DataType is the .NET type of Data.
    /// </summary>
    public interface ISetting
    {
        string Name { get; set; }

        object Data { get; set; }

        Type DataType { get; set; }
    }
}
