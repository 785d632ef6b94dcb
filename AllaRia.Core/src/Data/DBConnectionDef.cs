using System;
using System.Data.Common;

namespace AllaRia.Core.Data
{
	/// <summary>
	/// A named database connection: the DbProviderFactories invariant name of its provider and
	/// the provider's connection string.
	/// </summary>
	[Serializable]
	public class DBConnectionDef : BaseNamedObject
	{
		private string _providerName;
		private string _connectionString;

		public DBConnectionDef() { }

		public DBConnectionDef(string name, string providerName, string connectionString) : base(name)
		{
			_providerName = providerName;
			_connectionString = connectionString;
		}

		/// <summary>
		/// Invariant name, e.g. "System.Data.SqlClient".
		/// </summary>
		public string ProviderName
		{
			get { return _providerName; }
			set { _providerName = value; }
		}

		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
		/// Creates an unopened connection through the provider's factory.
		/// </summary>
		public DbConnection CreateConnection()
		{
			DbProviderFactory factory = DbProviderFactories.GetFactory(ProviderName);
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = ConnectionString;
			return conn;
		}
	}

	[Serializable]
	public class DBConnectionDefList : NamedObjectList<DBConnectionDef>
	{
	}
}
