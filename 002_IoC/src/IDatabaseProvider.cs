using SQLite;

/// <summary>Supplies the connection to the local SQLite database</summary>
public interface IDatabaseProvider
{
	/// <summary>
	/// The connection type is the async SQLite-net connection.
	/// </summary>
	SQLiteAsyncConnection GetConnection();
}
