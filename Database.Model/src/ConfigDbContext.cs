using System;
using System.Dynamic;
using System.Net.Http.Headers;
using Microsoft.EntityFrameworkCore;
using System.Data.SQLite;
using System.Resources;
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Interfaces;
using Database.Model.Helpers;

namespace Database.Model
{
    public class ConfigDbContext : DbContext
    {
        public DbSet<User> Users { get; set; }

        public DbSet<Instrument> Instruments { get; set; }

        public DbSet<Sample> Samples { get; set; }

        public DbSet<SampleValue> SampleValues { get; set; }

        public DbSet<SampleDataTag> SampleDataTags { get; set; }

        public DbSet<AuditLog> AuditLogs { get; set; }

        public DbSet<Setting> Settings { get; set; }

        public DbSet<LegacyLocation> LegacyLocations { get; set; }

        public DbSet<LegacyLocationList> LegacyLocationLists { get; set; }

        public DbSet<DataTable> DataTables { get; set; }

        public DbSet<ComplianceReport> ComplianceReports { get; set; }

        public DbSet<Graph> Graphs { get; set; }

        public DbSet<ConfigurationFile> ConfigurationFiles { get; set; }

        public DbSet<ApplicationUpgrade> ApplicationUpgrades { get; set; }

        /// <summary>
        /// Folder that holds the database file. By default it is a fixed subfolder of the
        /// machine-wide common application data folder. If the AppDataPath app setting holds
        /// non-whitespace text, that text replaces the default entirely. For example, a setting of
        /// D:\Data puts the database at D:\Data\LMSXChange.db, while an empty or blank setting is
        /// ignored.
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                var path = Environment.GetFolderPath (Environment.SpecialFolder.CommonApplicationData) + "\\XChange";
                var appDataPath = System.Configuration.ConfigurationManager.AppSettings["AppDataPath"];
                if (appDataPath != null && !string.IsNullOrWhiteSpace (appDataPath))
                    path = appDataPath;
                return path;
            }
        }

        /// <summary>
        /// Takes MigrationLock and releases it at once, so construction blocks only while another
        /// thread holds that lock; the new context never keeps the lock afterwards.
        /// </summary>
        public ConfigDbContext()
        {
            lock (MigrationLock)
            {
            }
        }

        /// <summary>
        /// EF Core builds the model once per context type and caches it, so this runs once per
        /// process. Changes here alter the schema the code expects, and existing database files
        /// must be brought in line with them.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Setup Unique Keys
            modelBuilder.Entity<Setting>()
                        .HasIndex(setting => new {
                              setting.SettingName,
                              setting.Username
                         }).IsUnique();
            // Indexes
            modelBuilder.Entity<Setting>().HasIndex(setting => setting.Username);
            // Username is the key to User.Username (EF Core 3 would otherwise add a shadow Username1).
            modelBuilder.Entity<Setting>().HasOne(setting => setting.User).WithMany().HasForeignKey(setting => setting.Username);

            // Setup Unique Keys
            modelBuilder.Entity<Instrument>()
                        .HasIndex(instrument => instrument.SerialNumber).IsUnique();
            // Indexes
            modelBuilder.Entity<Instrument>().HasIndex(instrument => instrument.Name);
            // SerialNumber above is unique, while Name and MACAddress get only plain indexes, so
            // two instruments may share a name or a MAC address.
            modelBuilder.Entity<Instrument>().HasIndex(instrument => instrument.MACAddress);

            // Setup Unique Keys
            modelBuilder.Entity<Sample>()
                        .HasIndex(sample => new {
                              sample.InstrumentId,
                              sample.Timestamp
                         });
            // Only the triple is unique, so one instrument may store two samples with the same
            // Timestamp if their LocationName differs, for example instrument 5 at 10:00 for
            // locations A and B. The pair index above is not unique and serves lookups by
            // instrument and time. SQLite treats NULLs in a unique index as distinct, so rows with
            // a null LocationName never collide.
            modelBuilder.Entity<Sample>()
                        .HasIndex(sample => new {
                              sample.InstrumentId,
                              sample.Timestamp,
                              sample.LocationName
                         }).IsUnique();
            // Indexes
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.InstrumentId);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.Timestamp);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.LocationName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.RecipeName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.PresetName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.CertificationName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.GroupName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.UserName);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.SampleTimeSeconds);
            // The three fault-status enums have no conversion, so they are stored and indexed as
            // their numeric enum values.
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.FlowFaultStatus);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.LaserFaultStatus);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.ServiceFaultStatus);
            modelBuilder.Entity<Sample>().HasIndex(sample => sample.Tag);

            // These composite indexes start with SampleId, so a per-sample lookup by particle size
            // or by label, optionally narrowed by IsValid, can be served from one index. None of
            // them is unique, so a sample may hold repeated sizes or labels.
            modelBuilder.Entity<SampleValue>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.ParticleSize
                         });
            modelBuilder.Entity<SampleValue>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.ParticleSize,
                              sampleValue.IsValid
                         });
            modelBuilder.Entity<SampleValue>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.Label
                         });
            modelBuilder.Entity<SampleValue>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.Label,
                              sampleValue.IsValid
                         });
            // Indexes
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.SampleId);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.IsValid);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.IsWarning);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.IsAlarm);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.ParticleSize);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.Label);
            modelBuilder.Entity<SampleValue>().HasIndex(sampleValue => sampleValue.Data);

            // Nothing here is unique, so a sample can carry the same tag Name more than once, with
            // equal or different Values.
            modelBuilder.Entity<SampleDataTag>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.Name
                         });
            modelBuilder.Entity<SampleDataTag>()
                        .HasIndex(sampleValue => new {
                              sampleValue.SampleId,
                              sampleValue.Name,
                              sampleValue.Value
                         });
            // Indexes
            modelBuilder.Entity<SampleDataTag>().HasIndex(sampleValue => sampleValue.SampleId);
            modelBuilder.Entity<SampleDataTag>().HasIndex(sampleValue => sampleValue.Name);
            modelBuilder.Entity<SampleDataTag>().HasIndex(sampleValue => sampleValue.Value);

            modelBuilder.Entity<AuditLog>()
                        .HasIndex(auditLog => new {
                              auditLog.InstrumentId,
                              auditLog.CreatedOn
                         });
            // Indexes
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.InstrumentId);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.ConfigFileName);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.Identifier);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.PropertyName);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.Before);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.After);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.IsCollectionModified);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.Username);
            modelBuilder.Entity<AuditLog>().HasIndex(auditLog => auditLog.CreatedOn);
            // The enum is stored as its member name, not its number. Renaming a ConfigurationType
            // member therefore makes older rows fail to load, while reordering members does no
            // harm.
            modelBuilder.Entity<AuditLog>()
                .Property(log => log.ConfigurationType)
                .HasConversion<string>();

            // DataSource uses the same text storage, so the same renaming rule applies to
            // InstrumentDataSource.
            modelBuilder.Entity<Sample>()
                .Property(sample => sample.DataSource)
                .HasConversion<string>();

            // Rows inserted by SQL without a Type get LegacyOther from the database default; EF
            // always writes Type, as its first member GalriNor3 equals the enum's default.
            modelBuilder.Entity<LegacyLocationList>()
                .Property(list => list.Type)
                .HasDefaultValue(ConfigurationType.LegacyOther)
                .ValueGeneratedNever()
                .HasConversion<string>();

            // Alternate key: a LocationNumber is unique within one list, but the same number may
            // appear in different lists, for example location 1 in list 3 and in list 7. EF Core
            // treats the pair as a key, so it cannot be changed on a tracked entity.
            modelBuilder.Entity<LegacyLocation>()
                .HasAlternateKey(location => new
                {
                    location.LegacyLocationListId,
                    location.LocationNumber
                });
            // The Name, ShortName and GroupName indexes are not unique, so duplicate names are
            // allowed within and across lists.
            modelBuilder.Entity<LegacyLocation>()
                .HasIndex(location => new
                {
                    location.Name
                });
            modelBuilder.Entity<LegacyLocation>()
                .HasIndex(location => new {
                    location.ShortName
                });
            modelBuilder.Entity<LegacyLocation>()
                .HasIndex(location => new
                {
                    location.GroupName
                });
            modelBuilder.Entity<LegacyLocationList>()
                .HasIndex(list => new
                {
                    list.Name
                });

            // CreatedOn and LastAccessed are indexed for ordering and filtering saved tables by
            // time.
            modelBuilder.Entity<DataTable>()
                .HasIndex(dataTable => dataTable.CreatedOn);
            modelBuilder.Entity<DataTable>()
                .HasIndex(dataTable => dataTable.LastAccessed);

            modelBuilder.Entity<ComplianceReport>()
                .HasIndex(complianceReport => complianceReport.CreatedOn);

            // CertificationAlarmLimits goes through the HasJsonConversion extension from the
            // Helpers namespace, so the whole value lives in one column rather than in its own
            // table. Database-side queries therefore cannot filter on its inner members.
            modelBuilder.Entity<ComplianceReport>()
                .Property(complianceReport => complianceReport.CertificationAlarmLimits)
                .HasJsonConversion();

            modelBuilder.Entity<Graph>()
                .HasIndex(graph => graph.CreatedOn);

            // The list of axis settings uses the same single-column storage. Because of the
            // conversion, EF Core treats the list as one scalar value, not as a navigation to
            // GraphAxisSettings rows.
            modelBuilder.Entity<Graph>()
                .Property(graph => graph.AxisSettings)
                .HasJsonConversion();

            modelBuilder.Entity<ConfigurationFile>()
                .HasIndex(configurationFile => configurationFile.CreatedOn);

            modelBuilder.Entity<ConfigurationFile>()
                .HasIndex(configurationFile => configurationFile.ModifiedOn);

            // Type and GeneratedFrom below are stored as enum member names, so renaming a member
            // breaks older rows.
            modelBuilder.Entity<ConfigurationFile>()
                .Property(configurationFile => configurationFile.Type)
                .HasConversion<string>();

            modelBuilder.Entity<ConfigurationFile>()
                .Property(configurationFile => configurationFile.GeneratedFrom)
                .HasConversion<string>();

            // This index is not unique, so several upgrade rows may record the same NewVersion.
            modelBuilder.Entity<ApplicationUpgrade>()
                .HasIndex(applicationUpgrade => applicationUpgrade.NewVersion);
        }

        /// <summary>
        /// EF Core calls this once per context instance, so each context opens its own connection
        /// to the database file. The connection is opened here, before EF Core sees it, and stays
        /// open for the context's lifetime.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The connection is kept in _connection because EF Core does not dispose a connection
            // handed in from outside; Dispose below closes it.
            SQLiteConnection connection = _connection = new SQLiteConnection (@"Data Source=" + AppDataPath + "\\LMSXChange.db");
            connection.Open ();

            using (SQLiteCommand command = connection.CreateCommand ())
            {
                command.CommandText = "PRAGMA key = '<DATABASE_KEY>';";
                command.ExecuteNonQuery ();
            }

            // No lazy loading proxies: Microsoft.EntityFrameworkCore.Proxies has no net48 build for EF Core 3.1, so callers load navigations explicitly.
            optionsBuilder
                .UseSqlite(connection, builder =>
                {
                    // Each command may run for 5 minutes, which is 300 seconds, before it times
                    // out.
                    builder.CommandTimeout ((int)TimeSpan.FromMinutes (5).TotalSeconds);
                });
        }

        /// <summary>
        /// One lock object shared by every ConfigDbContext in the process. While any code holds it,
        /// new contexts cannot finish construction.
        /// </summary>
        public static object MigrationLock { get; } = new object();

        /// <summary>
        /// This is the connection the context owns, and it is null after Dispose.
        /// </summary>
        private SQLiteConnection _connection;

        /// <summary>
        /// EF Core's Dispose runs first so it stops using the connection before the connection is
        /// closed. Setting the field to null makes any later Dispose call skip the connection.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _connection?.Dispose();
            _connection = null;
        }
    }
}
