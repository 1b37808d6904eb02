/*
 * Brings a database schema up to the target version an IMigrationSource reports. It reads the
 * current version, runs the source's statements for that version and records the target, all
 * inside one serializable transaction.
 */
using System;
using System.Data;
using System.Globalization;

namespace QuickJump
{
    internal sealed class SchemaMigrator
    {
        internal static void MigrateSchema(IDbConnection connection, IMigrationSource source)
        {
            using (IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable))
            {
                int currentVersion = GetSchemaVersion(connection, transaction);
                // Already at or past the target: returning disposes the transaction uncommitted,
                // so nothing changes.
                if (currentVersion >= source.GetTargetVersion())
                    return;

                using (IDbCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    // Example: current version 2 with target 4 runs every statement from
                    // GetStatements(2) and then stores 4. If any statement throws, the transaction
                    // is never committed and the stored version stays 2.
                    foreach (string sql in source.GetStatements(currentVersion))
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }

                    SetSchemaVersion(connection, transaction, source.GetTargetVersion());

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Any failure in the query or the conversion reads as version 0; a null scalar also
        /// converts to 0, so a database with no recorded version gets the statements for version 0.
        /// </summary>
        private static int GetSchemaVersion(IDbConnection connection, IDbTransaction transaction)
        {
            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = ResourceStrings.GetString(-1386178820);
                    object result = command.ExecuteScalar();
                    return Convert.ToInt32(result, CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                return 0;
            }
        }

        private static void SetSchemaVersion(IDbConnection connection, IDbTransaction transaction, int version)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = ResourceStrings.GetString(-1386179065);
                command.AddParameter(ResourceStrings.GetString(-1386178682), version);
                command.ExecuteNonQuery();
            }
        }
    }
}
