/*
 * Plain data holder pairing a directory group's name with its member count.
 */
namespace QuaveTix.Authentication
{
    public class ActiveDirectoryGroupSummary
    {
        public string Name { get; set; }
        public int UserCount { get; set; }
    }
}
