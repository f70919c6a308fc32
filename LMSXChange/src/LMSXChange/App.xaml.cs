using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.Logging;
using QuaveTix.Views.ApexConfigManager;
using Database.Model;
using Database.Model.Migrations;
using Microsoft.EntityFrameworkCore;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;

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

        /// <summary>
        /// Starts the program: one instance only, logging, the thread principal, the migrated
        /// database, the string resources, then the configuration manager as the main window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            mutex = new Mutex(true, systemUniqueAppGuid, out var createdNew);
            if (!createdNew)
            {
                // Another instance holds the mutex; this one ends without touching the data.
                mutex = null;
                Shutdown();
                return;
            }

            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // Neither SQLite provider creates the folder of LMSXChange.db and Logs.db.
            Directory.CreateDirectory(ConfigDbContext.AppDataPath);
            Log.Logger = CreateLogger();

            // AuthenticationService.Login sets the user's identity on this principal.
            var principal = new CustomPrincipal();
            AppDomain.CurrentDomain.SetThreadPrincipal(principal);
            Thread.CurrentPrincipal = principal;

            lock (ConfigDbContext.MigrationLock)
            {
                using (var db = new ConfigDbContext())
                {
                    db.Database.Migrate();
                }

                // The configuration files that a migration stored are deleted only now that the
                // rows are committed; a file that can't be deleted stays.
                foreach (var importedFile in StoreConfigurationFiles.ImportedFiles)
                {
                    try
                    {
                        File.Delete(importedFile);
                    }
                    catch { }
                }
            }

            // English stays merged beneath the locale's dictionary, so a text a translation lacks
            // falls back to English.
            Resources.MergedDictionaries.Add(LocalizationHelper.GetStringResources());

            // Created on the UI thread: the auto-logout timer belongs to this thread's dispatcher.
            AuthenticationService.Current.LastActivity = DateTime.UtcNow;
            InputManager.Current.PreProcessInput += PreviewInput;

            // The program ends when the newest main window closes: a logout or restart
            // (AuthenticationService.RestartApp) closes the old one after the new one is made.
            EventManager.RegisterClassHandler(typeof(ApexConfigManagerWindow), FrameworkElement.UnloadedEvent,
                new RoutedEventHandler((sender, args) =>
                {
                    if (sender == ApexConfigManagerWindow.Current)
                    {
                        Shutdown();
                    }
                }));

            var apexConfigManagerWindow = new ApexConfigManagerWindow();
            Current.Exit += apexConfigManagerWindow.App_OnExit;
            apexConfigManagerWindow.ShowInTaskBar();
            Current.MainWindow = Window.GetWindow(apexConfigManagerWindow);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            Log.CloseAndFlush();
            mutex?.ReleaseMutex();
        }
        private static void PreviewInput(object sender, EventArgs e)
        {
            // Stored in UTC so session timeout comparisons are unaffected by local time zone
            // changes.
            AuthenticationService.Current.LastActivity = DateTime.UtcNow;
        }
    }
}
