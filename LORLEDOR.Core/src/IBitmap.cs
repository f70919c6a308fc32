using System.Collections.Generic;

namespace LORLEDOR.Core
{
    /// <summary>
    /// An integer whose bits are named options; Options maps each name to its bit position.
    /// </summary>
    public interface IBitmap
    {
        int Data { get; set; }

        IDictionary<string, int> Options { get; set; }

        bool OptionEnabled(string option);

        void SetOption(string option, bool enabled);

        /// <summary>
        /// True when the option positions count from one instead of zero.
        /// </summary>
        void SetOneIndex(bool oneIndex);
    }
}
