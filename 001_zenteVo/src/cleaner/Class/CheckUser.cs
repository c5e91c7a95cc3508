/*
 * Checks whether the UserDetails table holds any row matching a given value, on the Email column
 * or on the PlanPrice column, and reports 1 for a match and 0 otherwise. Each call gets its own
 * connection from ClassCon.Connection, and the using declaration disposes it when the method
 * returns.
 */
using System.Data;
using System.Data.SqlClient;
namespace cleaner.Class
{
    public class CheckUser
    {
        /// <summary>
        /// Returns 0 both when no row matches and when opening the connection or running the query
        /// throws, because the catch hands back the still-zero result; callers cannot tell the two
        /// cases apart.
        /// </summary>
        public static int usertest(string testname)
        {
            int returnvalue = 0;
            try
            {
                using SqlConnection SqlCon = ClassCon.Connection();
                SqlCon.Open();
                string sc = "select * from UserDetails WHERE Email=@Email";
                SqlCommand Sqlcmdd = new SqlCommand(sc, SqlCon);
                // A null argument is sent as an empty string, so the parameter always carries a
                // value.
                Sqlcmdd.Parameters.AddWithValue("@Email", testname ?? string.Empty);
                SqlDataAdapter Sqlda = new SqlDataAdapter(Sqlcmdd);
                DataTable DT1 = new DataTable();
                Sqlda.Fill(DT1);
                if (DT1.Rows.Count > 0)
                {
                    returnvalue = 1;
                }
                return returnvalue;
            }
            catch
            {
                return returnvalue;
            }
        }
        public static int usertest2(string testname)
        {
            int returnvalue = 0;
            try
            {
                using SqlConnection SqlCon = ClassCon.Connection();
                SqlCon.Open();
                string sc = "select * from UserDetails WHERE PlanPrice=@PlanPrice";
                SqlCommand Sqlcmdd = new SqlCommand(sc, SqlCon);
                Sqlcmdd.Parameters.AddWithValue("@PlanPrice", testname ?? string.Empty);
                SqlDataAdapter Sqlda = new SqlDataAdapter(Sqlcmdd);
                DataTable DT1 = new DataTable();
                Sqlda.Fill(DT1);
                if (DT1.Rows.Count > 0)
                {
                    returnvalue = 1;
                }
                return returnvalue;
            }
            catch
            {
                return returnvalue;
            }
        }
    }
}
