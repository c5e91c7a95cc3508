/*
 * Builds new, unopened SqlConnection objects; callers open them and own their disposal.
 */
using System.Data.SqlClient;

namespace cleaner.Class
{
    public class ClassCon
    {
        /// <summary>
        /// Each call returns a fresh connection to the remote database with a SQL login; CheckUser
        /// wraps it in a using declaration.
        /// </summary>
        public static SqlConnection Connection()
        {
            return new SqlConnection(@"Data Source=203.0.113.25;Initial Catalog=elvilia_SoldaVio;Persist Security Info=True;User ID=<db-user>;Password=<db-password>;");
        }

        /// <summary>
        /// Uses the same catalog on a local machine, with Windows authentication and multiple
        /// active result sets.
        /// </summary>
        public static SqlConnection ConnectionLocal()
        {
            return new SqlConnection(@"Data Source=devpc.example;Initial Catalog=elvilia_SoldaVio;Integrated Security=True;MultipleActiveResultSets=True");
        }

        public class PlaceholderConnection
        {
            public static readonly string ConnectionString =
                "your connection string here";

            public PlaceholderConnection()
            {

            }
        }
    }
}
