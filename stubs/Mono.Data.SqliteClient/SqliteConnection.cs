// Replacement for Mono.Data.SqliteClient, Unity's old SQLite client: a connection opened from
// "URI=file:PATH", handing on to Microsoft.Data.Sqlite.
namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString) : base("Data Source=" + connectionString.Replace("URI=file:", ""))
        {
        }
    }
}
