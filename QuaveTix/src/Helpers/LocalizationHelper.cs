/*
 * Loads translated strings from XLIFF files embedded in the assembly and exposes them as WPF
 * resource dictionaries, cached per locale. GetStringResources checks the cache first; otherwise
 * it asks GetStringResourcesEmbeddedFile for the raw bytes, parses each trans-unit's id and target
 * into a dictionary and stores it. A locale with no embedded file yields null, and that miss is
 * not cached, so the assembly is searched again on the next call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Contains helper methods for dealing with localization.
    /// </summary>
    public static class LocalizationHelper
    {
        /// <summary>
        /// Keyed by the locale string as passed, using the default case-sensitive comparer.
        /// </summary>
        private static Dictionary<string, ResourceDictionary> StringResources = new Dictionary<string, ResourceDictionary>();

        /// <summary>
        /// Returns the string resource dictionary for the provided locale.
        /// </summary>
        /// <param name="locale">Desired locale, default is English (en).</param>
        public static ResourceDictionary GetStringResources(string locale = "en")
        {
            if (StringResources.ContainsKey(locale))
            {
                return StringResources[locale];
            }

            byte[] stringResourcesFile = GetStringResourcesEmbeddedFile(locale);

            if (stringResourcesFile == null)
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            using(MemoryStream memStream = new MemoryStream(stringResourcesFile))
            {
                doc.Load(memStream);
            }

            ResourceDictionary resourceDictionary = new ResourceDictionary();
            foreach (var transUnit in doc.GetElementsByTagName("trans-unit").Cast<XmlElement>())
            {
                // Get key and target
                string key = transUnit.GetAttribute("id");
                // Single throws if a trans-unit has no target or more than one; a repeated id
                // keeps the value of the last unit read.
                string value = transUnit.GetElementsByTagName("target").Cast<XmlElement>().Single().InnerText;

                // Set it in the RD
                resourceDictionary[key] = value;

            }
            StringResources[locale] = resourceDictionary;
            return resourceDictionary;
        }

        private static byte[] GetStringResourcesEmbeddedFile(string locale = "en")
        {
            TypeInfo typeInfo = typeof(LocalizationHelper).GetTypeInfo();
            Assembly assembly = typeInfo.Assembly;

            // Matches by suffix, with a space before the locale: for "de" the name must end in
            // "StringResources de.xlf". SingleOrDefault throws if several resources match.
            string resourcePath = assembly.GetManifestResourceNames()
                .SingleOrDefault(manifestResourceName => manifestResourceName.EndsWith("StringResources " + locale + ".xlf"));

            if(resourcePath == null)
            {
                return null;
            }

            using (Stream resourceStream = assembly.GetManifestResourceStream(resourcePath))
            {
                using (BinaryReader reader = new BinaryReader(resourceStream))
                {
                    return reader.ReadBytes((int)resourceStream.Length);
                }
            }
        }
    }
}
