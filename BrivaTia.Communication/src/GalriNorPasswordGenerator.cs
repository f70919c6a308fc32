using System;
using System.Security.Cryptography;
using System.Text;

namespace BrivaTia.Communication
{
    /// <summary>
    /// The kinds of one-time password a passcode can be answered with.
    /// </summary>
    public enum PasscodeType
    {
        ServiceUser
    }

    /// <summary>
    /// Answers a passcode shown to the user (a random number) with the password a service
    /// technician reads back: eight digits derived from the firmware generation, the kind of
    /// password and the passcode, so each new passcode needs a new password.
    /// </summary>
    public class GalriNorPasswordGenerator
    {
        private readonly Version firmware;
        private readonly int passcode;

        public GalriNorPasswordGenerator(Version firmware, int passcode)
        {
            this.firmware = firmware;
            this.passcode = passcode;
        }

        public string GetPassword(PasscodeType passcodeType)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes($"{passcodeType}:{firmware?.Major}.{firmware?.Minor}:{passcode}"));
                return (BitConverter.ToUInt32(hash, 0) % 100000000).ToString("D8");
            }
        }
    }
}
