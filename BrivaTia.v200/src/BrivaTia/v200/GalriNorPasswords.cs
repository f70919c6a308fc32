using System;
using System.Security.Cryptography;
using System.Text;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v200
{
    /// <summary>
    /// Salted password hashes of instrument users (User.password holds the hash, User.salt the
    /// salt) and of the program's own local users: PBKDF2 (HMAC-SHA256, 10000 rounds, 32 bytes) of
    /// the clear text with the salt's UTF-8 bytes, Base64. A salt is 16 random bytes, Base64.
    /// </summary>
    public static class GalriNorPasswords
    {
        private const int Iterations = 10000;
        private const int HashBytes = 32;
        private const int SaltBytes = 16;

        public static string GenerateSalt()
        {
            var salt = new byte[SaltBytes];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }

        public static string CreateHash(string clearText, string salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(clearText ?? string.Empty), Encoding.UTF8.GetBytes(salt ?? string.Empty), Iterations, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(HashBytes));
            }
        }

        public static bool CheckPassword(string clearText, string hash, string salt)
        {
            if (clearText == null || string.IsNullOrEmpty(hash))
            {
                return false;
            }
            return string.Equals(CreateHash(clearText, salt), hash, StringComparison.Ordinal);
        }

        public static bool CheckPassword(User user, string clearText)
        {
            return user != null && CheckPassword(clearText, user.password, user.salt);
        }

        /// <summary>
        /// Stores the hash of the new password in the user, with a new salt when asked or when the
        /// user has none. False when there is no user or password.
        /// </summary>
        public static bool SetPassword(User user, string clearText, bool updateSalt = true)
        {
            if (user == null || string.IsNullOrEmpty(clearText))
            {
                return false;
            }
            if (updateSalt || string.IsNullOrEmpty(user.salt))
            {
                user.salt = GenerateSalt();
            }
            user.password = CreateHash(clearText, user.salt);
            return true;
        }
    }
}
