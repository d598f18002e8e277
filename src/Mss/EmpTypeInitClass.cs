/*
 * Fills the caller's dictionary with the bm_kk employee categories, except code '99', on which the
 * user holds a right above zero, each named in the requested language. It then returns the user's
 * default categories: those in the best-matching MssDefaultEmpClass row that are also in the
 * dictionary, or else the first dictionary entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using MyHRDAL;
using System.Data.Common;

namespace TelleLia.Mss
{
    public class EmpTypeInitClass
    {
        public static List<string> FillEmpType(Dictionary<string, string> chkPersonType, string userid, string lang)
        {
            THRDAL thrdal = new THRDAL();
            string sel_sql = "select bm0000,mc0000 from bm_kk where bm0000<>'99'  order by bm0000";
            // An unknown or null language keeps the zh-cn query reading mc0000.
            switch (lang)
            {
                case "zh-cn":
                    sel_sql = "select bm0000,mc0000 from bm_kk where bm0000<>'99'  order by bm0000";
                    break;
                case "en-us":
                    sel_sql = "select bm0000,enus from bm_kk where bm0000<>'99'  order by bm0000";
                    break;
                case "zh-tw":
                    sel_sql = "select bm0000,zhtw from bm_kk where bm0000<>'99'  order by bm0000";
                    break;
                case "otherlanguage":
                    sel_sql = "select bm0000,OtherLanguage from bm_kk where bm0000<>'99'  order by bm0000";
                    break;
            }
            DbDataReader drList = thrdal.ExecuteReader(sel_sql);
            while (drList.Read())
            {
                //权限大于0的
                if (GetEmpTypeRight(drList.GetString(0),userid)>0 && !drList.IsDBNull(0) && !drList.IsDBNull(1))
                {
                    // Add throws on a code already present, so the dictionary must not already
                    // hold these codes; keys and names are trimmed.
                    chkPersonType.Add(drList.GetString(0).Trim(), drList.GetString(1).Trim());
                }
            }
            drList.Close();
            thrdal.Close();

            List<string> cusClasses = new List<string>();

            // Matches rows assigned to the user directly or to a department whose code prefixes
            // the user's, taking the first by A0188 descending and then dept_code descending. For
            // a user in department '0102', a row for '0102' sorts before one for '01'.
            string maxSQLEmpClass = string.Format(@"select top 1 GroupLBBH from MssDefaultEmpClass m,(SELECT dept_code FROM a01 WHERE a0188='{0}') A where m.A0188='{0}' OR a.dept_code LIKE m.dept_code+'%' ORDER BY a0188 desc, m.dept_code DESC", SqlText(userid));
            object empClassBH = thrdal.ExecuteScalar(maxSQLEmpClass);
            if (empClassBH!=null)
            {
                // GroupLBBH is comma-separated: "01, 03,,01" yields "01" and "03", each kept once
                // and only if present in the dictionary.
                foreach (var item in empClassBH.ToString().Split(new[] { ',' },StringSplitOptions.RemoveEmptyEntries))
                {
                    var itemBH = item.Trim();
                    if (chkPersonType.ContainsKey(itemBH)
                        && !cusClasses.Contains(itemBH))
                    {
                        cusClasses.Add(itemBH);
                    }
                }
            }

            // With no usable default the first enumerated dictionary entry is taken; an empty
            // dictionary gives an empty list.
            if (cusClasses.Count==0)
            {
                foreach (var item in chkPersonType)
                {
                    cusClasses.Add(item.Key);
                    break;
                }
            }

            return cusClasses;
        }
    

        /// <summary>
        /// 返回人员类别权限
        /// </summary>
        static int GetEmpTypeRight(string strCode,string userid)
        {
            int nRightType = -1;
             string strA0188=userid;
            string sqlGetRightType = "select max(rightType) from Webworkerassign where bm='" + SqlText(strCode) + "'  and  actorid in(select actorid from Webactorassign where a0188='" + SqlText(strA0188) + "')";

            THRDAL thrdal1 = new THRDAL();
            DbDataReader drRightType = thrdal1.ExecuteReader(sqlGetRightType);
            if (drRightType.Read() && (!drRightType.IsDBNull(0)))
            {
                nRightType = drRightType.GetInt32(0);
            }
            drRightType.Close();
            thrdal1.Close();

            return nRightType;

        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal: O'Neil becomes O''Neil; null
        /// stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
