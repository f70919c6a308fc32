using System.IO;
using Database.Model;
using Microsoft.EntityFrameworkCore;
using QuaveTix.Authentication;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.Core
{
    /// <summary>
    /// The parts of log in that load without WPF. Login itself (AuthenticationService.Login and
    /// the credential check behind it) reads WPF string resources in the same methods, so Mono
    /// cannot compile them and the log-in job is not run here.
    /// </summary>
    [Collection("LMSXChange.db")]
    public class AuthenticationTests
    {
        /// <summary>
        /// As the program starts: the database migrated, then the service made. (Under Mono the
        /// service's static lambdas only load once the service exists.)
        /// </summary>
        public AuthenticationTests()
        {
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            using (var db = new ConfigDbContext())
                db.Database.Migrate();
            Assert.NotNull(AuthenticationService.Current);
        }

        // At least 6 characters (after trimming) and 3 of: upper, lower, digit, non-word character.
        [Theory]
        [InlineData("abc123!", true)]
        [InlineData("Abcdef", false)]      // two classes
        [InlineData(" Ab1!x ", false)]     // 5 characters once trimmed
        public void PasswordMustBeComplex(string password, bool isComplex)
        {
            Assert.Equal(isComplex, AuthenticationService.IsPasswordComplex(password));
        }

        // The principal installed at start holds no identity until someone logs in.
        [Fact]
        public void PrincipalWithoutIdentityHasNoRoles()
        {
            var principal = new CustomPrincipal();

            Assert.False(principal.IsInRole("admin"));

            principal.Identity = new CustomIdentity("alice", new[] { "admin" });
            Assert.True(principal.IsInRole("admin"));
        }
    }
}
