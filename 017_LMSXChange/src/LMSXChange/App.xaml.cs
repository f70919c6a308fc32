using QuaveTix.Authentication;
using QuaveTix.Logging;
using Database.Model;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Threading;
using System.Windows;

namespace LMSXChange
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        const string systemUniqueAppGuid = "a706a6c5-7b54-4745-aa00-8c5ecadd16e2"; // Random GUID unique to this app.
        private static Mutex mutex { get; set; }
        private static Logger CreateLogger()
        {
            return new LoggerConfiguration()
                .Enrich.With(new XChangeLogEnricher())
                .WriteTo.SQLite($"{ConfigDbContext.AppDataPath}{@"\Logs.db"}", "Logs", LogEventLevel.Verbose)
                .CreateLogger();
        }
        void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // Builds a fresh logger per exception and disposes it, flushing the entry to the
            // SQLite log before the process may end.
            using (var logger = CreateLogger())
            {
                // ExceptionObject can be a non-Exception object, in which case the cast yields
                // null and only the message is logged.
                logger.Error(args.ExceptionObject as Exception, "Unhandled Exception");
            }
        }

        public App()
        {
            
        }
        private static void PreviewInput(object sender, EventArgs e)
        {
            // Stored in UTC so session timeout comparisons are unaffected by local time zone
            // changes.
            AuthenticationService.Current.LastActivity = DateTime.UtcNow;
        }
    }
}
