/*
 * Checks a password against the single rule stored in WebPasswordRule and returns the messages for
 * every rule it breaks, joined in one string, or empty when it passes. The rule is loaded into the
 * "BLL-Psc" cache under key "1" and reused by every check, including the length helpers, which
 * fetch it again. ClearDictionary removes that key so the next call reloads it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MyHRDAL;
using TelleLia.Caching;

namespace TelleLia.Authorize
{
    public class PasswordStrengthChecker
    {
        /// <summary>
        /// Only the first row is read; with no row the result is null and CheckPasswordStrength
        /// accepts any password. MinLenth, EnableLoginPwdRule and MaxLenth fall back to 0 on
        /// DBNull, while the other int columns are cast directly and must be non-null.
        /// </summary>
        static PasswordRule LoadPasswordRule()
        {
            PasswordRule rule = null;
            THRDAL mydb = new THRDAL();
            System.Data.Common.DbDataReader dr = mydb.ExecuteReader("SELECT * FROM WebPasswordRule ");
            if (dr.Read())
            {
                rule = new PasswordRule();
                rule.EnableRule = (int)dr["EnableRule"];
                rule.MinLenth = dr["MinLenth"] == DBNull.Value ? 0 : (int)dr["MinLenth"];
                rule.NeedChar = (int)dr["NeedChar"];
                rule.NeedUpperCase = (int)dr["NeedUpperCase"];
                rule.NeedLowerCase = (int)dr["NeedLowerCase"];
                rule.NeedNumber = (int)dr["NeedNumber"];
                rule.NeedSpecialChar = (int)dr["NeedSpecialChar"];
                rule.SpecialCharList = dr["SpecialCharList"].ToString();

                rule.EnableLoginPwdRule = dr["EnableLoginPwdRule"] == DBNull.Value ? 0 : (int)dr["EnableLoginPwdRule"];
                rule.MaxLenth = dr["MaxLenth"] == DBNull.Value ? 0 : (int)dr["MaxLenth"];
            }

            dr.Close();
            mydb.Close();

            return rule;
        }

        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Psc").Remove("1");
        }



        public static PasswordRule GetPasswordRule()
        {
               return CacheFactory.GetCacheManager().GetCache("BLL-Psc").Get<string, PasswordRule>("1", () => LoadPasswordRule());
        }

        /// <summary>
        /// Returns empty at once when EnableRule is 0. Otherwise each enabled check appends its
        /// message in a fixed order: minimum length, letter, upper case, lower case, digit, special
        /// symbol, maximum length. For example, MinLenth 8 with NeedNumber set turns "abc" into
        /// "密码必须不少于 8 位；密码中需要有数字；". p must not be null once any check is enabled.
        /// </summary>
        public static string CheckPasswordStrength(string p)
        {
            string errMsg = string.Empty;
            PasswordRule rule = GetPasswordRule();
            if (rule != null)
            {
                if (rule.EnableRule == 0)
                {
                    return string.Empty;
                }
                if (rule.MinLenth != 0)
                {
                    errMsg += CheckLenth(p);
                }

                if (rule.NeedChar != 0)
                {
                    errMsg += CheckChar(p);
                }


                if (rule.NeedUpperCase != 0)
                {
                    errMsg += CheckUpperCase(p);
                }


                if (rule.NeedLowerCase != 0)
                {
                    errMsg += CheckLowerCase(p);
                }

                if (rule.NeedNumber != 0)
                {
                    errMsg += CheckNumber(p);
                }

                if (rule.NeedSpecialChar != 0)
                {
                    errMsg += CheckSpecialChar(p);
                }

                if (rule.MaxLenth != 0)
                {
                    errMsg += CheckMaxLenth(p);
                }
            }
            return errMsg;
        }

        /// <summary>
        /// The limit is inclusive: with MinLenth 8 an 8-character password passes.
        /// </summary>
        private static string CheckLenth(string p)
        {
            PasswordRule rule = GetPasswordRule();
            if (p.Length >= rule.MinLenth)
            {
                return string.Empty;
            }
            else
            {
                return string.Format("密码必须不少于 {0} 位；", rule.MinLenth);
            }
        }

        /// <summary>
        /// Also inclusive: with MaxLenth 16 a 16-character password passes and a 17-character one
        /// fails.
        /// </summary>
        private static string CheckMaxLenth(string p)
        {
            PasswordRule rule = GetPasswordRule();
            if (p.Length <= rule.MaxLenth)
            {
                return string.Empty;
            }
            else
            {
                return string.Format("密码必须少于 {0} 位；", rule.MaxLenth);
            }
        }

        private static string CheckChar(string p)
        {
            Regex reg = new Regex("[A-Z,a-z]");
            if (reg.IsMatch(p))
            {
                return string.Empty;
            }
            else
            {
                return "密码中需要有字母；";
            }
        }

        private static string CheckUpperCase(string p)
        {
            Regex reg = new Regex("[A-Z]");
            if (reg.IsMatch(p))
            {
                return string.Empty;
            }
            else
            {
                return "密码中需要有大写字母；";
            }
        }

        private static string CheckLowerCase(string p)
        {
            Regex reg = new Regex("[a-z]");
            if (reg.IsMatch(p))
            {
                return string.Empty;
            }
            else
            {
                return "密码中需要有小写字母；";
            }
        }

        private static string CheckNumber(string p)
        {
            Regex reg = new Regex("[0-9]");
            if (reg.IsMatch(p))
            {
                return string.Empty;
            }
            else
            {
                return "密码中需要有数字；";
            }
        }

        private static string CheckSpecialChar(string p)
        {
            // Accepted symbols are / | _ ! @ # $ % ^ & * ( ) = + . and -. The backslash only
            // escapes the pipe, and the trailing hyphen is taken literally.
            Regex reg = new Regex(@"[/\|_!@#$%^&*()=+.-]");
            if (reg.IsMatch(p))
            {
                return string.Empty;
            }
            else
            {
                return "密码中需要有特殊符号；";
            }
        }
    }
}
