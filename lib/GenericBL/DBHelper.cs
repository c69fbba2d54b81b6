using System.Data;
using Npgsql;

namespace LORVETRO.GenericBL
{
    /// <summary>
    /// Runs SQL against the database. The values are passed as the parameters @p0, @p1 and so on.
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// Adds the rows of the query to objDataSet as its next table.
        /// </summary>
        public static DataSet Fill(DataSet objDataSet, string sConString, string sSQL, params object[] values)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(sConString))
            using (NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter(CreateCommand(objConnection, sSQL, values)))
            {
                objAdapter.Fill(objDataSet, "Table" + objDataSet.Tables.Count);
            }
            return objDataSet;
        }

        public static int ExecuteNonQuery(string sConString, string sSQL, params object[] values)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(sConString))
            {
                objConnection.Open();
                return CreateCommand(objConnection, sSQL, values).ExecuteNonQuery();
            }
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection objConnection, string sSQL, object[] values)
        {
            NpgsqlCommand objCommand = new NpgsqlCommand(sSQL, objConnection);
            for (int i = 0; i < values.Length; i++)
                objCommand.Parameters.AddWithValue("p" + i, values[i]);
            return objCommand;
        }
    }
}
