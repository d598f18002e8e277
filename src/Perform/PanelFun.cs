/*
 * Loads the H1803, MaxValue and MinValue rows for an index as a DataView. They come from H48 when
 * strSendState is "1" and from the template table H18 otherwise. Both queries turn null bounds
 * into 0 and sort by the highest MaxValue first.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using MyHRDAL;

namespace TelleLia.Perform
{
    public class PanelFun
    {
        public static DataView GetIndexPfbz(string H2101, string H12id, string A0188,
             string BM0000, string strSendState)
        {
            string sql;
            // Quotes in BM0000 are doubled for the string literal. The numeric arguments go
            // through ToIntegerLiteral instead and are checked only in the H48 branch, which
            // throws ArgumentException for non-integers.
            BM0000 = BM0000?.Replace("'", "''");
            if (strSendState == "1") //已下发
            {
                H2101 = ToIntegerLiteral(H2101, nameof(H2101));
                H12id = ToIntegerLiteral(H12id, nameof(H12id));
                A0188 = ToIntegerLiteral(A0188, nameof(A0188));
                sql = "select H4803 H1803,isnull(MaxValue,0) MaxValue,isnull(MinValue,0) MinValue from H48 where " +
                           "H2101=" + H2101 + " and H12id=" + H12id + " and A0188=" + A0188 + " and BM0000='" + BM0000 + "'" +
                           " order by MaxValue Desc";
            }
            else//模板
            {
                // Under OleDB the alias is quoted with backticks and the sort uses H18.MaxValue;
                // otherwise both branches run the same query.
                if (THRDAL.DBType == DBType.OleDB)
                {
                    sql = "select H1803,isnull(H18.MaxValue,0) `MaxValue`,isnull(MinValue,0) MinValue from H18 where " +
                         "BM0000='" + BM0000 + "' order by H18.MaxValue Desc";
                }
                else
                {
                    sql = "select H1803,isnull(MaxValue,0) MaxValue,isnull(MinValue,0) MinValue from H18 where " +
                          "BM0000='" + BM0000 + "' order by MaxValue Desc";
                }
            }
            THRDAL _Connection = new THRDAL();
            //返回查询得到的数据集
            return _Connection.ExecuteWithQuery(sql).Tables[0].DefaultView;
        }

        /// <summary>
        /// Converts the value to a long and back, so " +042 " becomes "42" and anything that isn't
        /// an integer throws.
        /// </summary>
        private static string ToIntegerLiteral(string value, string name)
        {
            if (!long.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long number))
            {
                throw new ArgumentException("Value must be an integer.", name);
            }
            return number.ToString(CultureInfo.InvariantCulture);
        }
    }
}
