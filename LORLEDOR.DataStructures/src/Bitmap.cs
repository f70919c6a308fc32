using System;
using System.Collections.Generic;
using System.Linq;
using LORLEDOR.Core;

namespace LORLEDOR.DataStructures
{
    /// <summary>
    /// An integer whose bits are named options. Options maps each option name to its position;
    /// positions count from zero, or from one after SetOneIndex(true).
    /// </summary>
    public class Bitmap : IBitmap
    {
        /// <summary>
        /// Separates setting name, bit and option name in the keys of GetSettingsFromBitmap.
        /// </summary>
        private const char KeySeparator = '|';

        private bool oneIndex;

        public Bitmap()
        {
            Options = new Dictionary<string, int>();
        }

        public int Data { get; set; }

        public IDictionary<string, int> Options { get; set; }

        public bool OptionEnabled(string option)
        {
            if (Options == null || !Options.TryGetValue(option, out var position))
                return false;
            return (Data & (1 << Bit(position))) != 0;
        }

        public void SetOption(string option, bool enabled)
        {
            if (Options == null || !Options.TryGetValue(option, out var position))
                return;
            if (enabled)
                Data |= 1 << Bit(position);
            else
                Data &= ~(1 << Bit(position));
        }

        public void SetOneIndex(bool oneIndex)
        {
            this.oneIndex = oneIndex;
        }

        /// <summary>
        /// One pair per option, in bit order: key "settingName|bit|option", value "True" or "False".
        /// </summary>
        public static IList<KeyValuePair<string, string>> GetSettingsFromBitmap(string settingName, IBitmap bitmap)
        {
            var one = (bitmap as Bitmap)?.oneIndex == true ? 1 : 0;
            return bitmap.Options
                .Select(o => new { Option = o.Key, Bit = o.Value - one })
                .OrderBy(o => o.Bit)
                .Select(o => new KeyValuePair<string, string>(
                    string.Join(KeySeparator.ToString(), settingName, o.Bit, o.Option),
                    ((bitmap.Data & (1 << o.Bit)) != 0).ToString()))
                .ToList();
        }

        /// <summary>
        /// Rebuilds a bitmap from the pairs GetSettingsFromBitmap made; with a setting name, only
        /// that setting's pairs are read. Pairs of another form are skipped.
        /// </summary>
        public static IBitmap GetBitmapFromSettings(IEnumerable<KeyValuePair<string, string>> settings, string settingName = null)
        {
            var bitmap = new Bitmap();
            foreach (var setting in settings)
            {
                var parts = setting.Key?.Split(new[] { KeySeparator }, 3);
                if (parts == null || parts.Length != 3 || !int.TryParse(parts[1], out var bit))
                    continue;
                if (settingName != null && parts[0] != settingName)
                    continue;
                bitmap.Options[parts[2]] = bit;
                if (bool.TryParse(setting.Value, out var enabled) && enabled)
                    bitmap.Data |= 1 << bit;
            }
            return bitmap;
        }

        private int Bit(int position)
        {
            return oneIndex ? position - 1 : position;
        }
    }
}
