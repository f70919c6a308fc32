/*
 * Validates Active Directory credentials and looks up users and groups through
 * System.DirectoryServices. GetDomainContext builds the PrincipalContext for every query. The
 * query methods either take a context from the caller, who then owns and disposes it, or create
 * and dispose one themselves. The QueryAllGroups overload without a context runs its scan on a
 * background task and caches the summaries in a static collection. It reports results only through
 * the ActiveDirectoryGroupSummaryQueryCompleted event, raised with a null sender. While a scan is
 * running, further calls return without raising the event. Once the cache holds groups, later
 * calls raise the event immediately with it unless forceRefresh is set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;

using System.Linq;
using System.Threading.Tasks;
using Domain = System.DirectoryServices.ActiveDirectory.Domain;

namespace QuaveTix.Authentication
{
    public static class ActiveDirectoryHelper
    {
        /// <summary>
        /// Cache of the last group scan. The background task replaces it with a new collection
        /// rather than changing it, so a subscriber holding an earlier instance keeps the old list.
        /// An empty cache counts as not loaded, so a scan that found nothing is repeated on the
        /// next call.
        /// </summary>
        static ObservableCollection<ActiveDirectoryGroupSummary> _availableActiveDirectoryGroups = new ObservableCollection<ActiveDirectoryGroupSummary>();

        /// <summary>
        /// Raised on the caller's thread for a cache hit and on a thread-pool thread after a scan,
        /// so handlers can run off the UI thread.
        /// </summary>
        public static event EventHandler<ActiveDirectoryGroupSummaryQueryCompletedEventArgs> ActiveDirectoryGroupSummaryQueryCompleted;
        /// <summary>
        /// Keeps scans from overlapping. It is set before the task is queued and cleared just
        /// before the completion event is raised.
        /// </summary>
        static bool isActiveDirectoryGroupsBeingQueried = false;

        /// <summary>
        /// Returns true when binding with the given credentials yields a native directory object.
        /// Any exception, such as a rejected password or an unreachable server, is logged as a
        /// warning and returns false.
        /// </summary>
        public static bool IsValidCredentials(string domainName, bool useSsl, string username, string clearTextPassword)
        {
            try
            {
                // With useSsl the path gets the ":636" port suffix. Without it no port is added,
                // so the default LDAP port is used.
                var ldapString = $"LDAP://{domainName}{(useSsl ? ":636" : string.Empty)}";
                // Reading NativeObject forces the bind. DirectoryEntry binds lazily, so
                // constructing it alone does not contact the server.
                using (var directoryEntry = new DirectoryEntry(ldapString, username, clearTextPassword))
                    return directoryEntry.NativeObject != null;
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Login failed, exception while attempting to validate credentials for active directory username: " + username);
                return false;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the computer's domain cannot be resolved.
        /// GetDomainContext uses this as its default domain.
        /// </summary>
        public static string GetComputerDomainName()
        {
            try
            {
                return Domain.GetComputerDomain().Name;
            }
            catch
            {
                return null;
            }
        }

        // Query AD using provided credentials and return user with group details
        public static (UserPrincipal user, List<string> groups) QueryUser(string domainName, bool useSsl, string username, string clearTextPassword)
        {
            // Searches by sAMAccountName using the same credentials that authenticate the search.
            // A missing user and a failed query both yield (null, null), so callers cannot tell
            // them apart.
            try
            {
                using (var domainContext = GetDomainContext(domainName, useSsl, username, clearTextPassword))
                using (var principal = new UserPrincipal(domainContext))
                using (var searcher = new PrincipalSearcher(principal))
                {
                    searcher.QueryFilter.SamAccountName = username;
                    // Group names are read inside the using block, while the context is still
                    // open.
                    var result = (UserPrincipal)searcher.FindOne();

                    return result == null
                        ? (null, null)
                        : (
                            result,
                            result.GetGroups().Cast<GroupPrincipal>().Select((group) => group.Name).ToList()
                          );
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Login failed, exception while attempting to query user for active directory username: " + username);
                return (null, null);
            }
        }

        // Query AD using provided credentials and return all users
        public static IList<UserPrincipal> QueryAllUsers(PrincipalContext domainContext)
        {
            // The empty UserPrincipal acts as a query-by-example filter that matches every user.
            // ToList materializes the results before the searcher is disposed.
            using (var principal = new UserPrincipal(domainContext))
            using (var searcher = new PrincipalSearcher(principal))
            {
                return (from currentMatch in searcher.FindAll().Cast<UserPrincipal>() select currentMatch).ToList();
            }
        }

        // Query AD using provided credentials and return user
        public static UserPrincipal QueryUser(PrincipalContext domainContext, string username)
        {
            using (var principal = new UserPrincipal(domainContext))
            using (var searcher = new PrincipalSearcher(principal))
            {
                // Same query-by-example pattern, narrowed to one sAMAccountName. Returns null when
                // no account matches.
                searcher.QueryFilter.SamAccountName = username;
                return (UserPrincipal)searcher.FindOne();
            }
        }

        // Query AD using provided credentials and return all groups with user counts
        // This was broken out for ease of use to threading and parallel usage within tasks while a PrincipalContext is active
        // This method is painfully slow (>3s query time for ~120 groups, >25s query time for ~1000 groups)
        public static IList<(GroupPrincipal, int)> QueryAllGroups(PrincipalContext domainContext)
        {
            using (var principal = new GroupPrincipal(domainContext))
            using (var searcher = new PrincipalSearcher(principal))
            {
                // ToList enumerates the search once on this thread before AsParallel, so only the
                // per-group member counts run in parallel. Without AsOrdered, the result order is
                // not guaranteed to follow the search order.
                return (
                        from @group
                        in searcher.FindAll().Cast<GroupPrincipal>().ToList().AsParallel()
                        select (@group, @group.Members.Count)
                        ).ToList();
            }
        }

        /// <summary>
        /// Returns at once, and results arrive only through the event. Null domain and credentials
        /// fall through GetDomainContext to the computer's domain and the current Windows identity.
        /// </summary>
        public static void QueryAllGroups(string domainName = null, bool useSsl = false, string username = null, string clearTextPassword = null, bool forceRefresh = false)
        {
            // A call made during a scan raises nothing itself. A subscribed caller still receives
            // the event from the running scan.
            if (isActiveDirectoryGroupsBeingQueried)
                return;

            // On a cache hit the event fires synchronously, before this method returns.
            if (_availableActiveDirectoryGroups.Any() && !forceRefresh)
            {
                ActiveDirectoryGroupSummaryQueryCompleted?.Invoke(null, new ActiveDirectoryGroupSummaryQueryCompletedEventArgs()
                {
                    ActiveDirectoryGroupSummaries = _availableActiveDirectoryGroups
                });
                return;
            }

            // Setting the flag on the calling thread before queuing the task means a call made
            // right after this one already sees it.
            isActiveDirectoryGroupsBeingQueried = true;
            Task.Run(() => /// Task creation is mandatory, since PrincipalContext will cause application thread hang if user does not end session with Main Window / TelriTro.exe
            {
                try
                {
                    using (var domainContext = GetDomainContext(domainName, useSsl, username, clearTextPassword))
                    {
                        // Item1 supplies the group name and Item2 the member count from the
                        // context-taking overload.
                        _availableActiveDirectoryGroups = new ObservableCollection<ActiveDirectoryGroupSummary>(
                            QueryAllGroups(domainContext).Select(
                                (group) => new ActiveDirectoryGroupSummary()
                                {
                                    Name = group.Item1.Name,
                                    UserCount = group.Item2
                                }
                            )
                        );
                    }
                }
                catch { }

                // Runs whether the scan succeeded or threw. Each scan therefore ends with an event
                // carrying either the new collection or the previous one.
                isActiveDirectoryGroupsBeingQueried = false;
                ActiveDirectoryGroupSummaryQueryCompleted?.Invoke(null, new ActiveDirectoryGroupSummaryQueryCompletedEventArgs()
                {
                    ActiveDirectoryGroupSummaries = _availableActiveDirectoryGroups
                });
            });
        }

        /// <summary>
        /// Finds one group by name and counts its members, returning null if no group matches or
        /// anything throws. Without a passed context, one is created for the computer's domain and
        /// disposed in finally. A context passed in stays the caller's to dispose.
        /// </summary>
        public static ActiveDirectoryGroupSummary QueryGroup(string groupName, PrincipalContext domainContext = null)
        {
            var disposeDomainContext = domainContext == null;

            try
            {
                domainContext = disposeDomainContext ? GetDomainContext() : domainContext;
                using (var groupPrincipal = new GroupPrincipal(domainContext))
                using (var groupSearcher = new PrincipalSearcher(groupPrincipal))
                {
                    groupSearcher.QueryFilter.Name = groupName;
                    // FindOne returns only the first match, so with duplicate names the result is
                    // whichever group the search returns first.
                    var groupResult = (GroupPrincipal)groupSearcher.FindOne(); // Normally will find one group in a list
                    if (groupResult == null)
                        return null;

                    return new ActiveDirectoryGroupSummary()
                    {
                        Name = groupResult.Name,
                        UserCount = groupResult.GetMembers().Count()
                    };
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                if (disposeDomainContext)
                    domainContext?.Dispose();
            }
        }

        /// <summary>
        /// Builds a domain context using Negotiate authentication, adding SecureSocketLayer when
        /// useSsl is true.
        /// </summary>
        public static PrincipalContext GetDomainContext(string domainName = null, bool useSsl = false, string username = null, string clearTextPassword = null)
        {
            var options = ContextOptions.Negotiate;

            // The directory server to query, a port can be specified using the "domain:port" format.
            if (useSsl) options |= ContextOptions.SecureSocketLayer;

            // Query domain groups and users from windows login
            // Ap limitation is single domain
            // https://docs.microsoft.com/en-us/previous-versions/aspnet/bb356848(v%3dvs.110)?redirectedfrom=MSDN#example-2-group-principals
            domainName ??= GetComputerDomainName();

            // Both values must be null to use the caller's own identity. A username with a null
            // password, or the reverse, still takes the credentialed constructor.
            if (username == null && clearTextPassword == null)
                return new PrincipalContext(ContextType.Domain, domainName, null, options);

            return new PrincipalContext(ContextType.Domain, domainName, null, options, username, clearTextPassword);
        }
    }
}
