using BrivaTia.v210.Concretes;

namespace BrivaTia.v210
{
    /// <summary>
    /// The v200 password hashing (see BrivaTia.v200.GalriNorPasswords) for v210 users.
    /// </summary>
    public static class GalriNorPasswords
    {
        public static string CreateHash(string clearText, string salt)
        {
            return BrivaTia.v200.GalriNorPasswords.CreateHash(clearText, salt);
        }

        public static bool CheckPassword(string clearText, string hash, string salt)
        {
            return BrivaTia.v200.GalriNorPasswords.CheckPassword(clearText, hash, salt);
        }

        public static bool SetPassword(User user, string clearText, bool updateSalt = true)
        {
            if (user == null || string.IsNullOrEmpty(clearText))
            {
                return false;
            }
            if (updateSalt || string.IsNullOrEmpty(user.salt))
            {
                user.salt = BrivaTia.v200.GalriNorPasswords.GenerateSalt();
            }
            user.password = CreateHash(clearText, user.salt);
            return true;
        }
    }
}
