/*
 * Identity with an empty name and no roles, built on CustomIdentity.
 */
namespace QuaveTix.Authentication
{
    public class AnonymousIdentity : CustomIdentity
    {
        public AnonymousIdentity() : base(string.Empty, new string[0])
        { }
    }
}
