/*
 * Static helpers for values read from a database and for building SQL text. They turn a
 * DBNull-or-string object into a string, join strings while skipping empty pieces, and double
 * single quotes so text can be embedded in a literal.
 */
using System;
using System.Collections;

namespace TelleLia.DBFun
{
    public class CommonFun
    {
        public CommonFun()
        {
        }

        public static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// DBNull becomes an empty string. Any other value must already be a string, because the
        /// cast does not convert: a boxed int would throw.
        /// </summary>
        public static string GetStringFromObject(object obj)
        {   //从数据库中取出的为Object类型,有可能为NULL
            string Sret = "";
            if (!Convert.IsDBNull(obj))
            {
                Sret = (string)obj;
            }
            return Sret;
        }

        //--------------------------------------
        // JoinString 连接字符串
        //
        // 输入：
        //	cols	要连接的多个字符串，放在一个ArrayList中，
        //	JoinSignal	连接后的字符串之间的分隔符，此分隔符将插入到已结果的两个字符串之间，如果一个为空，则不插入。
        //
        public static string JoinString(ArrayList cols, string JoinSignal)
        {
            // Folds the list left to right through the two-string overload, so empty entries add
            // no separator. With "a", "", "b" and "," the second step keeps "a" and the third
            // gives "a,b". An empty list gives "".
            string Sret = "";
            if (cols.Count > 0)
            {
                Sret = (string)cols[0];
                if (cols.Count > 1)
                {
                    for (int i = 1; i < cols.Count; i++)
                    {
                        Sret = CommonFun.JoinString(Sret, (string)cols[i], JoinSignal);
                    }
                }
            }
            return Sret;
        }

        //--------------------------------------
        // JoinString 连接字符串
        //
        // 输入：
        //	String1	第一个字符串
        //	String2	第二个字符串
        //	JoinSignal	连接后的字符串之间的分隔符，此分隔符将插入到已结果的两个字符串之间，如果一个为空，则不插入。
        //
        public static string JoinString(string String1, string String2, string JoinSignal)
        {
            if (String1.Length == 0)
            {
                String1 = String2;
            }
            else if (String2.Length > 0)
            {
                String1 = String1 + JoinSignal + String2;
            }
            return String1;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null yields an empty string.
        /// </summary>
        public static string Soften4Sql(string Input)
        {
            if (Input != null)
            {
                return Input.Replace("'", "''");
            }
            else
            {
                return string.Empty;
            }
        }


    }
}
