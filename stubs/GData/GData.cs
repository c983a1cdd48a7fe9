// Stand-in for the GDataDB2 spreadsheet client and the Google Data client types its interfaces name
// (no spreadsheet server here): a database is never found, so nothing is found in it.

namespace Google.GData.Client
{
	public interface IService { }
	public class Query { }
}

namespace GDataDB2
{
	public interface IDatabase
	{
		ITable<T> GetTable<T>(string name);
		ITable<T> CreateTable<T>(string name);
	}

	public class DatabaseClient
	{
		public DatabaseClient(string clientToken, string accessToken) { }

		public IDatabase GetDatabase(string name, ref string error)
		{
			error = "spreadsheet server not available";
			return null;
		}
	}
}
