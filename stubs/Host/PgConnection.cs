// Stand-in host program: one configured PostgreSQL connection of the host's API, over Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Npgsql;
using Quest.FastData;
using Torritix.Toad.Interface;

namespace Host
{
	public class PgConnection : IToadConnection
	{
		private readonly string connectionString;
		private Version version;

		public PgConnection(string name, string groupPath, string connectionString)
		{
			Name = name;
			ParentGroups = string.IsNullOrEmpty(groupPath) ? new string[0] : groupPath.Split('|');
			this.connectionString = connectionString;
		}

		public string Identifier { get { return Name; } }
		public string Name { get; }
		public string[] ParentGroups { get; }
		public string ConnectionType { get { return "PostgreSQL"; } }
		public string SchemaLabel { get { return "Schema"; } }
		public string DefaultSchema { get { return "public"; } }
		public Image Image { get { return null; } }
		public Image CategoryImage { get { return null; } }

		public Version DatabaseVersion
		{
			get
			{
				if (version == null)
				{
					using (NpgsqlConnection connection = (NpgsqlConnection)GetTemporaryConnection()) version = connection.PostgreSqlVersion;
				}
				return version;
			}
		}

		public IDbConnection GetConnection()
		{
			NpgsqlConnection connection = new NpgsqlConnection(connectionString);
			connection.Open();
			return connection;
		}

		public IDbConnection GetTemporaryConnection() { return GetConnection(); }
		public void ReleaseConnection(IDbConnection connection) { connection.Dispose(); }
		public void Close() { }

		public string[] GetSchemaList(bool refresh)
		{
			List<string> schemas = new List<string>();
			using (IDbConnection connection = GetTemporaryConnection())
			using (IDataReader reader = Query(connection, "select nspname from pg_namespace where nspname not like 'pg\\_%' and nspname <> 'information_schema' order by nspname"))
			{
				while (reader.Read()) schemas.Add(reader.GetString(0));
			}
			return schemas.ToArray();
		}

		/// <summary>Sets the search path to an existing schema; an unknown schema throws.</summary>
		public void ChangeSchema(IDbConnection connection, string schema)
		{
			IDbCommand command = connection.CreateCommand();
			IDataParameter parameter = CreateParameter(command, "schema");
			parameter.Value = schema;
			using (IDataReader reader = Query(connection, "select set_config('search_path', quote_ident(nspname), false) from pg_namespace where nspname = @schema", parameter))
			{
				if (!reader.Read()) throw new DataException("Schema " + schema + " does not exist");
			}
		}

		public IDataParameter CreateParameter(IDbCommand command, string name)
		{
			return new NpgsqlParameter { ParameterName = name };
		}

		public IDataReader Query(IDbConnection connection, string sql, params IDataParameter[] parameters)
		{
			return Command(connection, sql, parameters).ExecuteReader();
		}

		public IFastDataAdapter Adapter(IDbConnection connection, string sql, IDataParameter[] parameters)
		{
			return new PgAdapter(Command(connection, sql, parameters));
		}

		private static NpgsqlCommand Command(IDbConnection connection, string sql, IDataParameter[] parameters)
		{
			NpgsqlCommand command = new NpgsqlCommand(sql, (NpgsqlConnection)connection);
			foreach (IDataParameter parameter in parameters) command.Parameters.Add((NpgsqlParameter)parameter);
			return command;
		}

		/// <summary>Reads every result set of a command into its own table.</summary>
		private class PgAdapter : IFastDataAdapter
		{
			private readonly NpgsqlCommand command;

			public PgAdapter(NpgsqlCommand command) { this.command = command; }

			public IEnumerable<IFastTable> Fill()
			{
				List<IFastTable> tables = new List<IFastTable>();
				using (NpgsqlDataReader reader = command.ExecuteReader())
				{
					do
					{
						FastTable table = new FastTable();
						for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), reader.GetFieldType(i), reader.GetName(i));
						while (reader.Read())
						{
							object[] values = new object[reader.FieldCount];
							reader.GetValues(values);
							table.AddRowAccepted(values);
						}
						tables.Add(table);
					} while (reader.NextResult());
				}
				return tables;
			}

			public void Dispose() { command.Dispose(); }
		}
	}
}
