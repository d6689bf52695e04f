// Stand-in for Cara, the maker's database-access library, which no registry serves.
// It holds the interface that migrate_common calls and one class that hands it on to MySqlConnector.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Cara
{
    public interface InterfaceConnection
    {
        object GetScalar(string sql);
        object GetScalar(string sql, params object[] values);
        int Update(string sql);
        List<DataRow> GetDataList(string sql);
    }

    /// <summary>
    /// One open connection to MariaDB/MySQL, so that a "use" holds for the statements after it.
    /// </summary>
    public class MariaDbConnection : InterfaceConnection
    {
        private static Regex regParameter = new Regex(@"\?\w+");
        private MySqlConnection connection;

        public MariaDbConnection(string connectionString)
        {
            connection = new MySqlConnection(connectionString);
            connection.Open();
        }

        public object GetScalar(string sql)
        {
            return GetScalar(sql, new object[0]);
        }

        /// <summary>
        /// Binds the values to the ?name parameters in the order in which the names first appear.
        /// </summary>
        public object GetScalar(string sql, params object[] values)
        {
            using (var cmd = new MySqlCommand(sql, connection))
            {
                var names = regParameter.Matches(sql).Cast<Match>().Select(m => m.Value).Distinct().ToList();
                for (int i = 0; i < names.Count && i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue(names[i], values[i]);
                }
                return cmd.ExecuteScalar();
            }
        }

        public int Update(string sql)
        {
            using (var cmd = new MySqlCommand(sql, connection))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public List<DataRow> GetDataList(string sql)
        {
            var table = new DataTable();
            using (var cmd = new MySqlCommand(sql, connection))
            using (var reader = cmd.ExecuteReader())
            {
                table.Load(reader);
            }
            return table.Rows.Cast<DataRow>().ToList();
        }
    }
}
