/*
 * Extends IDbCommand so a named parameter can be added in one call.
 */
using System;
using System.Data;


static class DbCommandExtensions {
	internal static Int32 AddParameter( this IDbCommand command, String name, Object value ) {
		IDbDataParameter parm = command.CreateParameter();
		parm.ParameterName = name;
		// A null value is stored as DBNull.Value, which data providers send as a database NULL.
		parm.Value = value ?? DBNull.Value;
		return command.Parameters.Add(parm);
	}
}
