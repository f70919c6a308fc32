using System.Reflection;
using System.Threading;
using Serilog.Core;
using Serilog.Events;

namespace QuaveTix.Logging
{
    /// <summary>
    /// Adds to every log event the application's version and the name of the signed-in user (taken
    /// from the thread's principal, which the authentication service sets on login).
    /// </summary>
    public class XChangeLogEnricher : ILogEventEnricher
    {
        private static readonly string AppVersion = (Assembly.GetEntryAssembly() ?? typeof(XChangeLogEnricher).Assembly).GetName().Version.ToString();

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("AppVersion", AppVersion));

            var username = Thread.CurrentPrincipal?.Identity?.Name;
            if (!string.IsNullOrEmpty(username))
            {
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("Username", username));
            }
        }
    }
}
