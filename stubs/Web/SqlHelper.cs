// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper (Microsoft's Data Access Application
// Block), outside code that is not served here: the two members the pages call, over SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return Command(connection, commandType, commandText, commandParameters).ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return Command(connection, commandType, commandText, commandParameters).ExecuteNonQuery();
            }
        }

        static SqlCommand Command(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            var command = new SqlCommand(commandText, connection) { CommandType = commandType };
            // Null input values stay null here, unlike the Application Block, which turns them
            // into DBNull.Value; null parameters are skipped in both.
            if (commandParameters != null)
                foreach (var p in commandParameters)
                    if (p != null)
                        command.Parameters.Add(p);
            return command;
        }
    }
}
