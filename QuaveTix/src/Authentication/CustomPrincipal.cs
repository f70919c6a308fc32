namespace QuaveTix.Authentication
{
    using System.Linq;
    using System.Security.Principal;

    public class CustomPrincipal : IPrincipal
    {
        private CustomIdentity identity;

        public CustomIdentity Identity
        {
            // Never returns null; with no identity set, an AnonymousIdentity stands in.
            get { return this.identity ?? new AnonymousIdentity(); }
            set { this.identity = value; }
        }

        IIdentity IPrincipal.Identity
        {
            get { return this.Identity; }
        }

        /// <summary>
        /// Role match is exact and case-sensitive, checked against the identity's roles (none for
        /// the anonymous identity).
        /// </summary>
        public bool IsInRole(string role)
        {
            return this.Identity.Roles.Contains(role);
        }
    }
}
