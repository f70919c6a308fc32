/*
 * Supplies a resource dictionary that merges in the English string resources.
 */
using QuaveTix.Helpers;
using System.Windows;

namespace SimpleSocketIOConfig
{
    public class DefaultStringResourceDictionary : ResourceDictionary
    {
        public DefaultStringResourceDictionary()
        {
            // Asks for English by name, not the current locale's strings.
            MergedDictionaries.Add(LocalizationHelper.GetStringResources("en"));
        }
    }
}
