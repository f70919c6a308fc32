/*
 * Substring test with a chosen comparison; a null source yields false rather than throwing.
 */
using System;

namespace QuaveTix.Helpers
{
    public static class StringHelper
    {
        public static bool Contains(this string source, string toCheck,StringComparison comp)
        {
            return source?.IndexOf(toCheck, comp) >= 0;
        }
    }
}
