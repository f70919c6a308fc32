/*
 * Holds a user name and role list as an IIdentity; the identity counts as authenticated whenever
 * the name is non-empty.
 */
namespace QuaveTix.Authentication
{
    using System.Security.Principal;

    public class CustomIdentity : IIdentity
    {
        public CustomIdentity(string name, string[] roles)
        {
            this.Name = name;
            this.Roles = roles;
        }

        public string Name { get; private set; }

        public string[] Roles { get; private set; }

        public string AuthenticationType
        {
            get { return "Custom Authentication"; }
        }

        public bool IsAuthenticated
        {
            // A null or empty name yields false.
            get { return !string.IsNullOrEmpty(this.Name); }
        }
    }
}
