/*
 * Defines the shape of a user record and the two user type strings, local and Active Directory,
 * used with it.
 */
namespace BrivaTia.Helper
{
    public interface IUser
    {
        int? userNumber { get; set; }

        string username { get; set; }

        string type { get; set; }

        string accountType { get; set; }
    }

    public static class User
    {
        public const string LocalUserType = "local";
        public const string ActiveDirectoryUserType = "AD";
    }

}
