/*
 * Ranks the H24 or H31 rows of one H2101 and H12id pair by score, lists the h12id values recorded
 * in h22 for an H2101, and writes quality index totals from H30 into H24. SetOrder uses
 * competition ranking: equal scores share a rank, and the next distinct score takes its row
 * position. CalQualityIndexResult builds one UPDATE per call. It uses MySQL multi-table syntax or
 * UPDATE ... FROM form, depending on THRDAL.DBType. The one-argument overload repeats the update
 * for every h12id from GetCaseByPlanId.
 */
using System.Collections.Generic;
using MyHRDAL;
using Nito.AsyncEx;
using TelleLia.Caching;
using System.Collections.Immutable;

namespace TelleLia.Perform
{
    public class PerFunc
    {
        public  bool SetOrder(string H2101, string H12ID,string ObjectType)
        {
            bool Flag = true;
            THRDAL myDal = new MyHRDAL.THRDAL();
            try
            {
                string sql = "";
                // Both queries alias their columns to H2401 and H2402, so the loop below reads
                // either table the same way; a null score sorts and ranks as 0.
                if (ObjectType == PerResx.resPSEmplObj)
                {
                    sql = "select H2401,isnull(H2402,0) H2402 from H24 where H2101=@H2101 and H12id=@H12id order by H2402 Desc";
                }
                else if (ObjectType == PerResx.resPSDeptObj)
                {
                    sql = "select H3101 H2401,isnull(H3102,0) H2402 from H31 where H2101=@H2101 and H12id=@H12id order by H3102 Desc";
                }
                THRCommand cmd = new THRCommand(sql);
                cmd.Parameters.AddWithValue("@H2101", H2101 ?? "");
                cmd.Parameters.AddWithValue("@H12id", H12ID ?? "");
                System.Data.Common.DbDataReader rs = myDal.ExecuteReader(cmd);
                // All updates are collected into one batch and run once on the same THRDAL, after
                // the reader is closed.
                string updateSql = "";
                int xuhao = 1;
                int count = 0;
                string lastColumn = "";
                while(rs.Read())
                {
                    count = count + 1;
                    // Trace for scores 90, 90, 80: rows 1 and 2 get rank 1, and row 3 gets rank 3
                    // because count has reached 3 when the score changes.
                    if (lastColumn == "")        //第一次
                    {
                        xuhao = 1;
                        lastColumn = rs["H2402"].ToString();
                    }
                    else if (lastColumn != rs["H2402"].ToString())
                    {
                        xuhao = count;
                        lastColumn = rs["H2402"].ToString();
                    }
                   
                    if (ObjectType == PerResx.resPSEmplObj)
                    {
                       updateSql = updateSql + " Update H24 set H2405=" + xuhao.ToString() + " where H2401="
                                         + rs["H2401"].ToString();
                    }
                    else if (ObjectType == PerResx.resPSDeptObj)
                    {
                        updateSql = updateSql + " Update H31 set H3105=" + xuhao.ToString() + " where H3101="
                                         + rs["H2401"].ToString();
                    }
                }
                rs.Close();

                if (updateSql.Length > 0)
                    myDal.ExecuteNonQuery(updateSql);
                myDal.Close();
            }
            catch
            {
                // Any exception from the query, the loop or the batch gives false.
                Flag = false;
            }
            return Flag;
        }

        public static List<string> GetCaseByPlanId(string strH2101)
        {
            // Values come back as strings in reader order; no match gives an empty list.
            List<string> arrList = new List<string>();
            THRCommand cmd = new THRCommand("SELECT h12id FROM h22 WHERE H2101=@H2101");
            cmd.Parameters.AddWithValue("@h2101",strH2101);
            MyHRDAL.THRDAL dal = new THRDAL();
            System.Data.Common.DbDataReader read = dal.ExecuteReader(cmd);
            while (read.Read())
                arrList.Add(read[0].ToString());
            read.Close();
            dal.Close();
            return arrList;
        }
        public static void CalQualityIndexResult(string strH2101)
        {
            // Each h12id gets its own update covering all its A0188 values.
            foreach (string strH12id in GetCaseByPlanId(strH2101))
                CalQualityIndexResult(strH2101, strH12id, string.Empty);
        }
        public static void CalQualityIndexResult(string strH2101, string strH12id)
        {
            CalQualityIndexResult(strH2101, strH12id, string.Empty);
        }
        #region 暂时先用动态SQL执行
        public static void CalQualityIndexResult(string strH2101,string strH12id,string strA0188)
        {
            string strCalType = "1";

            THRDAL myDal = new THRDAL();
            string strSql = " H2101=@H2101 and H12id=@H12id";
            // A non-empty A0188 narrows the update to that one A0188. strA0188 must not be null,
            // because its Length is read.
            if (strA0188.Length > 0)
                strSql += " and A0188=@A0188";

            if (strCalType == "2")
            {
                if (THRDAL.DBType == DBType.MySql)
                {
                    // Type "2" writes the plain sum of H3004 into both columns.
                    strSql = "update H24,(select H2101,H12id,A0188,sum(isnull(H3004,0)) Result from H30 " +
                             " where " + strSql + " AND h3002='02'  and (ParentBM='' or ParentBM is null)" +
                             " group by H2101,H12id,A0188) A " +
                                 " set QIndexResult=Result,QIndexFakeResult=Result where h24.H2101=A.H2101 and h24.H12id=A.H12id and H24.A0188=A.A0188";
                }
                else
                {
                    strSql = "update H24 set QIndexResult=Result,QIndexFakeResult=Result from " +
                             "(select H2101,H12id,A0188,sum(isnull(H3004,0)) Result from H30 " +
                             " where " + strSql + " AND h3002='02'  and (ParentBM='' or ParentBM is null)" +
                             " group by H2101,H12id,A0188) A " +
                                 "where h24.H2101=A.H2101 and h24.H12id=A.H12id and H24.A0188=A.A0188";
                }
            }
            else
            {
                // When GetBalancePartResult returns "1" for this H12id, FakeResult divides the
                // weighted sum by the total of H3003 and multiplies by 100. This rescales it as if
                // the weights added up to 100; otherwise FakeResult equals Result.
                string strInh = PerTemplate.GetBalancePartResult(strH12id) == "1" ? "/sum(H3003)*100 " : string.Empty;
                if (THRDAL.DBType == DBType.MySql)
                {
                    // Result sums H3004*H3003/100, nulls as 0, over the top-level H30 rows
                    // (ParentBM empty or null) with h3002 '02', grouped by H2101, H12id and A0188.
                    // E.g. scores 80 and 90 with weights 30 and 50 give 24 + 45 = 69. The rescaled
                    // FakeResult is then 69/80*100 = 86.25 when the columns are decimal. Only H24
                    // rows that match a group are changed.
                    strSql = "update H24,(select H2101,H12id,A0188, sum(CASE WHEN h3002='04' THEN ISNULL(H3004,0) ELSE  " +
                             "isnull(H3004,0)*isnull(H3003,0)/100 end) Result,sum(CASE WHEN h3002='04' " +
                             "THEN ISNULL(H3004,0) ELSE  isnull(H3004,0)*isnull(H3003,0)/100 end)" + strInh + " FakeResult " +
                             " from H30 WHERE " + strSql +
                             " AND h3002='02'  and (ParentBM='' or ParentBM is null)" +
                             " group by H2101,H12id,A0188" +
                             ") A " +
                             " set QIndexResult=Result,QIndexFakeResult=FakeResult " +
                             " where h24.H2101=A.H2101 and H24.H12id=A.H12id " +
                             " and H24.A0188=A.A0188";
                }
                else
                {
                    // Same computation in UPDATE ... FROM form.
                    strSql = "update H24 set QIndexResult=Result,QIndexFakeResult=FakeResult from " +
                             "(select H2101,H12id,A0188, sum(CASE WHEN h3002='04' THEN ISNULL(H3004,0) ELSE  " +
                             "isnull(H3004,0)*isnull(H3003,0)/100 end) Result,sum(CASE WHEN h3002='04' " +
                             "THEN ISNULL(H3004,0) ELSE  isnull(H3004,0)*isnull(H3003,0)/100 end)" + strInh + " FakeResult " +
                             " from H30 WHERE " + strSql +
                             " AND h3002='02'  and (ParentBM='' or ParentBM is null)" +
                             " group by H2101,H12id,A0188" +
                             ") A " +
                             " where h24.H2101=A.H2101 and H24.H12id=A.H12id " +
                             " and H24.A0188=A.A0188"; 
                }
            }
            THRCommand cmd = new THRCommand(strSql);
            cmd.Parameters.AddWithValue("@H2101", strH2101 ?? "");
            cmd.Parameters.AddWithValue("@H12id", strH12id ?? "");
            if (strA0188.Length > 0)
                cmd.Parameters.AddWithValue("@A0188", strA0188);
            // ExecuteScalar runs the UPDATE; its return value is not used.
            myDal.ExecuteScalar(cmd);
        }
        #endregion
    }
}
