/*
 * Static helpers that read grade standards and balance flags through parameterised THRCommand
 * queries. GetPfbzDataView loads the H15 rows whose BM0000 belongs to the given H12 id, sorted by
 * GradeMax descending. GetPfbz folds such a view into "max,min,name" strings and returns the
 * overall bounds. Both balance getters return "1" when the scalar is null.
 */
using System;
using MyHRDAL;
using System.Data;
using System.Collections.Generic;

namespace TelleLia.Perform
{
   public class PerTemplate
    {

        /// <summary>
        /// 公共方法，公职人员绩效考核模板调用该方法获取标准
        /// </summary>
        /// <param name="dvPFBZ"></param>
        /// <param name="listPFBZ"></param>
        /// <param name="GradeMax"></param>
        /// <param name="GradeMin"></param>
        public static void GetPfbz(DataView dvPFBZ, ref List<string> listPFBZ, ref string GradeMax, ref string GradeMin)
        {
            // A null list is replaced with a new one. An empty view then returns with GradeMax and
            // GradeMin left unchanged.
            if (listPFBZ == null)
            {
                listPFBZ = new List<string>();
            }
            // The -999 and 999 seeds are replaced by any row value beyond them. For rows (100,90)
            // and (89,80), the method returns GradeMax "100" and GradeMin "80", each as the row's
            // original text.
            string tempGradeMax = "-999";
            string tempGradeMin = "999";
            if (dvPFBZ.Count < 1)
            {
                return;
            }
            foreach (DataRowView item in dvPFBZ)
            {
                if (Convert.ToDouble(item["GradeMax"].ToString()) > Convert.ToDouble(tempGradeMax))
                {
                    tempGradeMax = item["GradeMax"].ToString();
                }
                if (Convert.ToDouble(item["GradeMin"].ToString()) < Convert.ToDouble(tempGradeMin))
                {
                    tempGradeMin = item["GradeMin"].ToString();
                }
                listPFBZ.Add(item["GradeMax"]?.ToString() + ","
                        + item["GradeMin"]?.ToString() + ","
                        + item["GradeName"]?.ToString());
            }
            GradeMax = tempGradeMax;
            GradeMin = tempGradeMin;

        }
        public static DataView GetPfbzDataView(int H12id)
        {
            DataView DataView;
            // isnull turns a null GradeMax or GradeMin into 0 and a null GradeColor into an empty
            // string.
            THRCommand cmd = new THRCommand("select isnull(GradeMax,0) GradeMax,isnull(GradeMin,0) GradeMin,GradeName,GradeStandard,isnull(GradeColor,'') GradeColor from H15 where BM0000 in (select BM0000 from H12 where id=@H12id) order by gradeMax desc");
            cmd.Parameters.Add("@H12id", SqlDbType.Int).Value = H12id;
            THRDAL thr = new THRDAL();
            DataSet ds = thr.ExecuteWithQuery(cmd);
            DataView = ds.Tables[0].DefaultView;
            return DataView;
        }
        public static string GetBalancePartResult(string h12id)
        {
            THRCommand cmd = new THRCommand("SELECT BalancePartResult FROM h12 WHERE id=@h12id");
            // h12id must parse as an int, or int.Parse throws. A DBNull scalar would reach
            // ToString and produce "".
            cmd.Parameters.AddWithValue("@h12id", int.Parse(h12id));
            THRDAL thr = new THRDAL();
            object obj = thr.ExecuteScalar(cmd);
            if (obj == null)
            {
                return "1";
            }
            else
            {
                return obj.ToString();
            }
        }
        public static string GetBalanceFinalResult(string h12id)
        {
            THRCommand cmd = new THRCommand("SELECT BalanceFinalResult FROM h12 WHERE id=@h12id");
            cmd.Parameters.AddWithValue("@h12id", int.Parse(h12id));
            THRDAL thr = new THRDAL();
            object obj = thr.ExecuteScalar(cmd);
            if (obj == null)
            {
                return "1";
            }
            else
            {
                return obj.ToString();
            }
        }
    }
}
