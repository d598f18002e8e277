/*
 * Stores a file location in column A0123 of the ZPResumeInfo row with the highest ID. It reads
 * Max(ID) through the THRDAL helper, then runs an update keyed on that ID, so the two calls must
 * run in this order.
 */
using System;
using System.Data.SqlClient;
using System.Text;

namespace TelleLia.Resume.RecAnaly
{
    public class insertResumeUrl
    {
        public void insertA01ResumeUrl(string newfileUrl, string sourceUrl)
        {
            AnalyMain main = new AnalyMain();
            MyHRDAL.THRDAL thr = new MyHRDAL.THRDAL();
            string tabName = "ZPResumeInfo";
            StringBuilder str = new StringBuilder();
            str.Append("select Max(ID) from " + tabName);
            string id = Convert.ToString(thr.ExecuteScalar(str.ToString()));
            // Null becomes empty and single quotes are doubled, because both values are placed
            // inside quoted SQL literals.
            string safeUrl = (newfileUrl ?? "").Replace("'", "''");
            string safeId = (id ?? "").Replace("'", "''");
            StringBuilder str1 = new StringBuilder();
            str1.Append("update " + tabName + " set A0123='" + safeUrl + "' where ID='" + safeId + "'");
            thr.ExecuteNonQuery(str1.ToString());
        }      
    }
}
