/*
 * Stand-in for the two SQL Server Management Objects that 003 calls: Server and ServerConnection.
 * The SMO packages served here take Microsoft.Data.SqlClient connections only, and 003 hands a
 * System.Data.SqlClient one, so only these called members are written. ExecuteNonQuery does the
 * real work: it splits the script at its GO lines and runs each batch through SqlCommand on the
 * connection. It needs a SQL Server, which this machine does not have.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private readonly SqlConnection connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            connection = sqlConnection;
        }

        public string DatabaseName { get { return connection.Database; } }

        public int ExecuteNonQuery(string sqlCommand)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            int rows = 0;
            foreach (string batch in Regex.Split(sqlCommand, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0)
                    continue;
                using (SqlCommand command = new SqlCommand(batch, connection))
                    rows += command.ExecuteNonQuery();
            }
            return rows;
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext { get; private set; }
    }
}

namespace Microsoft.SqlServer.Management.Smo.Agent
{
}
