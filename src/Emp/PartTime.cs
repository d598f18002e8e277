/*
 * Rewrites SQL text so that A01 columns flagged in WebColumns under table A01B are referenced
 * through A01B instead.
 */
using System;
using System.Data.SqlClient;


namespace TelleLia.Emp
{
    public class PartTime
    {
        public PartTime()
        {
        }

        public string FieldReplace(string strSql)
        {
            MyHRDAL.THRDAL myDal = new MyHRDAL.THRDAL();
            string strReplace ="SELECT * FROM WebColumns WHERE TableName='A01B' AND ColTag LIKE '%ReplaceA01%'";
            var myReader = myDal.ExecuteReader(strReplace);
            try
            {
                while (myReader.Read())
                {
                    // Each pass uppercases the whole string, literals included, and with no
                    // flagged rows the input comes back unchanged. Example: a flagged A0101 turns
                    // "select a01.a0101" into "SELECT A01B.A0101".
                    strSql = strSql.ToUpper()
                        .Replace("A01." + myReader["ColName"].ToString().ToUpper(), "A01B." + myReader["ColName"].ToString().ToUpper())
                        .Replace("A01_" + myReader["ColName"].ToString().ToUpper(), "A01B_" + myReader["ColName"].ToString().ToUpper());
                }   
            }
            finally
            {
                // Closes the reader and the DAL even when a read throws.
                if (myReader != null) myReader.Close();
                myDal.Close();
            }

            return strSql;
        }
    }
}
