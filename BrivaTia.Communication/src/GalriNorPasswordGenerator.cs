using System;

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
    /// Written from its caller (UserLoginControl's service login). The instrument maker's rule that
    /// answers a passcode with the service password is not in the tree, and none is made here:
    /// GetPassword gives no valid answer, so the service login always refuses.
    /// </summary>
    public class GalriNorPasswordGenerator
    {
        public GalriNorPasswordGenerator(Version firmware, int passcode)
        {
        }

        public string GetPassword(PasscodeType passcodeType) => null;
    }
}
