/*
 * Runs raw SQL through THRDAL and gives the next judgeId for a code in H16.
 */
using System;
using System.Data.SqlClient;
using MyHRDAL;
using System.Linq;

namespace TelleLia.Perform
{
    public class PerEvaluate
    {
        public Boolean ExecuteSql(string strSql)
        {
            THRDAL myDal = new MyHRDAL.THRDAL();

            myDal.ExecuteNonQuery(strSql);
            // Success means no LastException after the call.
            if (myDal.LastException != null)
            {
                myDal.Close();
                return false;
            }
            myDal.Close();
            return true;
        }
        public object GetDataBySql(string strSql)
        {
            THRDAL myDal = new THRDAL();
            return myDal.ExecuteScalar(strSql);
        }
        public int GetMaxOrder(string sortCode)
        {
            THRCommand cmd = new THRCommand("select max(judgeId) from H16 where bm0000=@bm0000");
            cmd.Parameters.AddWithValue("@bm0000", sortCode ?? "");
            object rObj = new THRDAL().ExecuteScalar(cmd);
            // max over no rows is DBNull, whose text is empty, so the first order is 1; a max of 4
            // gives 5.
            if (rObj != null && rObj.ToString().Length > 0)
            {
                return int.Parse(rObj.ToString()) + 1;
            }
            return 1;
        }
    }
}
