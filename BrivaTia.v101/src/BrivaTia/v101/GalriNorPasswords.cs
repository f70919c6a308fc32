using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BrivaTia.v101.Concretes;

namespace BrivaTia.v101
{
    /// <summary>
    /// v101 users carry the same salted hash as v200 users (see BrivaTia.v200.GalriNorPasswords).
    /// File passwords of CSV/PDF exports travel encrypted: AES-256-CBC under the key shared with
    /// the instrument, with a new random IV each time, both Base64.
    /// </summary>
    public static class GalriNorPasswords
    {
        private static readonly byte[] FilePasswordKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("GalriNor file password"));

        public static bool CheckPassword(User user, string password)
        {
            return user != null && BrivaTia.v200.GalriNorPasswords.CheckPassword(password, user.password, user.salt);
        }

        public static (string password, string iv) EncryptFilePassword(string clearText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = FilePasswordKey;
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                using (var output = new MemoryStream())
                {
                    using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(clearText ?? string.Empty);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return (Convert.ToBase64String(output.ToArray()), Convert.ToBase64String(aes.IV));
                }
            }
        }
    }
}
