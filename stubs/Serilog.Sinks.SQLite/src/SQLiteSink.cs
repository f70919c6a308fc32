// Stand-in for the Serilog SQLite sink (not served by NuGet): each event becomes one row
// (Timestamp, Level, Exception, RenderedMessage, Properties as JSON) of the given table, written
// at once through System.Data.SQLite, so nothing is lost when the process ends.
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.SQLite
{
    public class SQLiteSink : ILogEventSink
    {
        private readonly object writeLock = new object();
        private readonly string connectionString;
        private readonly string tableName;
        private bool tableCreated;

        public SQLiteSink(string sqliteDbPath, string tableName)
        {
            connectionString = new SQLiteConnectionStringBuilder { DataSource = sqliteDbPath }.ConnectionString;
            this.tableName = tableName;
        }

        public void Emit(LogEvent logEvent)
        {
            var properties = new StringWriter();
            new JsonValueFormatter(typeTagName: null).Format(
                new StructureValue(logEvent.Properties.Select(property => new LogEventProperty(property.Key, property.Value))), properties);

            lock (writeLock)
            {
                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    if (!tableCreated)
                    {
                        using (var create = connection.CreateCommand())
                        {
                            create.CommandText = $"CREATE TABLE IF NOT EXISTS [{tableName}] (" +
                                                 "id INTEGER PRIMARY KEY AUTOINCREMENT, Timestamp TEXT, Level VARCHAR(10), " +
                                                 "Exception TEXT, RenderedMessage TEXT, Properties TEXT)";
                            create.ExecuteNonQuery();
                        }
                        tableCreated = true;
                    }

                    using (var insert = connection.CreateCommand())
                    {
                        insert.CommandText = $"INSERT INTO [{tableName}] (Timestamp, Level, Exception, RenderedMessage, Properties) " +
                                             "VALUES (@timestamp, @level, @exception, @renderedMessage, @properties)";
                        insert.Parameters.AddWithValue("@timestamp", logEvent.Timestamp.ToString("o"));
                        insert.Parameters.AddWithValue("@level", logEvent.Level.ToString());
                        insert.Parameters.AddWithValue("@exception", (object)logEvent.Exception?.ToString() ?? DBNull.Value);
                        insert.Parameters.AddWithValue("@renderedMessage", logEvent.RenderMessage());
                        insert.Parameters.AddWithValue("@properties", properties.ToString());
                        insert.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
