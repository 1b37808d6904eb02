/*
 * Stores key/value records stamped with UTC ticks in a local SQLite file and reads per-key counts
 * back. Open builds an instance and calls Initialize, which resolves the file path and makes up to
 * two attempts to open it. After a failed attempt it closes the connection and requests deletion
 * of the file before retrying. OpenConnection creates the schema when SchemaExists reports none.
 * InsertRecord and LoadCounts use the connection directly, so they rely on an instance that Open
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using log4net;

namespace QuickJump
{
    /// <summary>
    /// Owns a single SQLite connection. Open returns an instance only when that connection opened.
    /// </summary>
    internal sealed class CacheStore : IDisposable
    {
        /// <summary>
        /// Null before OpenConnection and after a failed attempt in Initialize; Open treats null
        /// here as the failure signal.
        /// </summary>
        private SQLiteConnection connection;

        private readonly ILog log = LogManager.GetLogger(ResourceStrings.GetString(-1386159289));

        public CacheStore()
        {
        }

        /// <summary>
        /// Writes one record in its own transaction, binding the key, the value and
        /// DateTime.UtcNow.Ticks; if ExecuteNonQuery throws, Commit is skipped and disposing the
        /// transaction rolls the insert back.
        /// </summary>
        internal void InsertRecord(string key, string value)
        {
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = ResourceStrings.GetString(-1386159287);
                    command.Parameters.AddWithValue(ResourceStrings.GetString(-1386156975), key);
                    command.Parameters.AddWithValue(ResourceStrings.GetString(-1386156966), value);
                    command.Parameters.AddWithValue(ResourceStrings.GetString(-1386156977), DateTime.UtcNow.Ticks);
                    command.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        private static string QuoteIdentifier(string name)
        {
            string quote = ResourceStrings.GetString(-1386156932);
            string escaped = name.Replace(ResourceStrings.GetString(-1386156932), ResourceStrings.GetString(-1386156956));
            return quote + escaped + ResourceStrings.GetString(-1386156932);
        }

        /// <summary>
        /// Adds query rows to counts without overwriting: a key already present, whether passed in
        /// or read earlier in this loop, keeps its first count. Column 0 is read as the key and
        /// column 1 as an Int32. Example: counts {a:5} with rows (a,2),(b,3) ends as {a:5,b:3}.
        /// </summary>
        internal void LoadCounts(string prefix, ref Dictionary<string, int> counts)
        {
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = ResourceStrings.GetString(-1386156945);
                // The bound value is the prefix followed by a fixed resource suffix.
                command.Parameters.AddWithValue(ResourceStrings.GetString(-1386156569), prefix + ResourceStrings.GetString(-1386160955));
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string key = reader.GetString(0);
                        int count = reader.GetInt32(1);
                        if (counts.ContainsKey(key))
                            continue;
                        counts[key] = count;
                    }
                }
            }
        }

        internal static CacheStore Open()
        {
            CacheStore store = new CacheStore();
            store.Initialize();
            // A null connection here means both attempts in Initialize failed; the half-built
            // store is disposed and the caller gets null.
            if (store.connection == null)
            {
                store.Dispose();
                store = null;
            }

            return store;
        }

        internal void Initialize()
        {
            string filePath = AppHost.GetInstance().GetFilePath(ResourceStrings.GetString(-1386156780), true);

            // Two attempts at most: a successful open breaks out at once, while a failure clears
            // the connection and requests the file's deletion, so the second attempt reopens the
            // same path. If both fail the connection stays null.
            for (int attempt = 0; attempt < 2; attempt++)
            {
                try
                {
                    OpenConnection(filePath);
                }
                catch (Exception ex)
                {
                    log.Debug(ResourceStrings.GetString(-1386156797), ex);
                    // The connection can be non-null if Open or the schema step threw after it was
                    // created; closing and clearing it lets Open see the failure.
                    if (connection != null)
                    {
                        connection.Close();
                        connection = null;
                    }

                    BackgroundRunner.RunSafely(() => File.Delete(filePath));
                    continue;
                }

                break;
            }
        }

        internal void OpenConnection(string filePath)
        {
            string connectionString = BuildConnectionString(filePath);

            // Assigned before Open, so a failure in Open or in schema creation still leaves an
            // object for Initialize's catch to close.
            connection = new SQLiteConnection(connectionString);
            connection.Open();

            if (!SchemaExists())
                CreateSchema();
        }

        private static string BuildConnectionString(string filePath)
        {
            // The generic builder only formats key/value pairs into a string; the keys and values
            // come from resources, the last value being the integer 4096.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.Add(ResourceStrings.GetString(-1386156751), filePath);
            builder.Add(ResourceStrings.GetString(-1386156765), ResourceStrings.GetString(-1386156707));
            builder.Add(ResourceStrings.GetString(-1386156729), ResourceStrings.GetString(-1386156686));
            builder.Add(ResourceStrings.GetString(-1386156698), 4096);
            return builder.ConnectionString;
        }

        private bool SchemaExists()
        {
            // The scalar is compared to 1 as a long; a null result or any other value leaves
            // exists false, which makes OpenConnection run CreateSchema.
            bool exists = false;
            using (SQLiteCommand command = new SQLiteCommand(ResourceStrings.GetString(-1386156394)))
            {
                command.Connection = connection;
                object result = command.ExecuteScalar();
                if (result != null)
                    exists = (long)result == 1L;
            }

            return exists;
        }

        private void CreateSchema()
        {
            // The schema script and the follow-up statement share one transaction, so if either
            // throws, neither is committed.
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = GetSchemaSql();
                    command.ExecuteNonQuery();

                    command.CommandText = ResourceStrings.GetString(-1386156361);
                    command.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        private static string GetSchemaSql()
        {
            return ResourceStrings.GetString(-1386156335);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // Disposes the connection when one is held; a store that Open rejects reaches here
            // with it already null.
            if (connection != null)
                connection.Dispose();
        }
    }
}
