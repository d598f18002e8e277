/*
 * Loads and saves the SqlParams text of a WebReports row keyed by Rpt_Id and parses that text into
 * SqlPama objects. The parser reads a count, a semicolon, then up to that many <PARAM>…</PARAM>
 * blocks, each holding one StringToParam string.
 */
using System;
using MyHRDAL;

namespace TelleLia.Rpt
{
    public class ThirdReportClass
    {
        /// <summary>
        /// 获取当前报表的报表参数
        /// </summary>
        /// <returns></returns>
        public static SqlPama[] GetSqlPamasBy(int rptId)
        {

            THRDAL myConn = new THRDAL();
            THRCommand myCmd = new THRCommand(@"select SqlParams from WebReports where Rpt_Id=@Rpt_Id");
            myCmd.Parameters.AddWithValue("@Rpt_Id", rptId);
            return GetSqlPamasFrom(myConn.ExecuteScalar(myCmd).ToString());
        }

        /// <summary>
        /// 获取报表参数表
        /// </summary>
        /// <param name="sqlParamsString"></param>
        /// <returns></returns>
        public static SqlPama[] GetSqlPamasFrom(string sqlParamsString)
        {
            if (string.IsNullOrEmpty(sqlParamsString)) return new SqlPama[0];
            int index = sqlParamsString.IndexOf(";");
            // The text before the first ';' must be an integer; with no ';', IndexOf returns -1
            // and Substring throws.
            int length = int.Parse(sqlParamsString.Substring(0, index));
            sqlParamsString = sqlParamsString.Remove(0, index + 1);
            SqlPama[] sqlPamas = new SqlPama[length];
            for (int i = 0; i < length; i++)
            {
                index = sqlParamsString.IndexOf("<PARAM>");
                int end = sqlParamsString.IndexOf("</PARAM>");
                // Stops at the first missing or malformed block and leaves the later array slots
                // null, e.g. "2;<PARAM>a;b;c;d;e</PARAM>" gives a two-element array whose second
                // slot is null.
                if (index < 0 || end < index) break;
                sqlPamas[i] = SqlPama.StringToParam(sqlParamsString.Substring(index + "<PARAM>".Length, end - index - "<PARAM>".Length));
                // Each parsed block is removed, so the next IndexOf finds the following block.
                sqlParamsString = sqlParamsString.Remove(index, end - index + "</PARAM>".Length);
            }
            return sqlPamas;
        }
        public static bool UpdateReportFor(int rptId, string sqlParams)
        {
            THRDAL myConn = new THRDAL();
            THRCommand myCmd = new THRCommand(@"update WebReports set SqlParams=@SqlParams where Rpt_Id=@Rpt_Id");
            myCmd.Parameters.AddWithValue("@Rpt_Id", rptId);
            myCmd.Parameters.AddWithValue("@SqlParams", sqlParams);
            return myConn.ExecuteNonQuery(myCmd);
        }
    }
}
