using System;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Conventions.Helpers;
using Oblania.Data.Mappings.NHExtensions;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

/// <summary>
///     This is a singleton class that is used to generate the mapping classes necessary to create an NHibernate ISession.
/// </summary>
public partial class DatabaseConfig : ISessionProvider {
	/// <summary>
	/// Created eagerly on first use of the class, which runs InitializeNHibernate from the private
	/// constructor.
	/// </summary>
	private static readonly DatabaseConfig _instance = new DatabaseConfig();

	public static DatabaseConfig Instance {
		get { return _instance; }
	}

	public ISessionSource SessionSource {
		get { return _sessionSource; }
	}

	private static ISessionSource _sessionSource;
	private string _connectionString;
	private string _connectionStringKey = "com.oblania.API.Database.ConnectionString"; //name of the config key to use

	public string ConnectionString {
		get { return _connectionString; }
		set {
			_connectionString = value;
			// Assigning the connection string rebuilds the NHibernate setup, so sessions made
			// afterwards use the new string.
			InitializeNHibernate();
		}
	}

	private DatabaseConfig() {
		InitializeNHibernate();
	}

	//updates the database schema to match the mappings.
	private static void SchemaBuilder(Configuration cfg) {
		// The first argument keeps the script from being written to the console; the second
		// applies the changes to the database.
		new SchemaUpdate(cfg).Execute(false, true /*export to database*/);
	}

	private static void BindMappingHandler(MappingConfiguration obj) {
		var conv = obj.FluentMappings.AddFromAssemblyOf<Project>()
			.Conventions;
		// Foreign key columns take the referenced type's lowercased name plus "id", so a reference
		// to Project maps to column "projectid".
		conv.Add(ForeignKey.Format((Member f, Type to) => to.Name.ToLower() + "id"), new EnumPropertyConvention(),
			new DateTimeKindUtcTypeConvention());
	}
}
