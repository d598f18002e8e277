/*
 * Sets or resets the SIGNED flag on rows of a caller-named table by building UPDATE text from the
 * table name, the key column and a comma-separated list of key literals. Each update path first
 * passes IsValidTarget and returns false before any database work when that check fails. The
 * static ApproveItems asks HrWebColumns.GetFeild which optional columns the table has (SIGNER,
 * SIGNDATE, ApproveName, ApproveDate) and adds matching SET clauses. The whole batch goes through
 * one THRDAL.ExecuteNonQuery call, and its bool is returned.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using TelleLia.DBFun;
using TelleLia.DBObject;
using MyHRDAL;

////系统公共函数类////
namespace TelleLia.Pub
{
    public class HRPublicFuntion
    {
        /// <summary>
        /// Joins the keys with commas and no spaces, so {"3","7","9"} gives "3,7,9". An empty array
        /// gives "", and a null array throws when Length is read.
        /// </summary>
        public string GetStringFromSelKey(string[] selectedKey)
        {
            string strKey = "";
            if (selectedKey.Length != 0)
            {
                strKey = selectedKey[0];
                for (int i = 1; i < selectedKey.Length; i++)
                    strKey += "," + selectedKey[i];
            }
            return strKey;
        }

        //不更新流程名字，在不走流程的情况下也可以修改
        public bool ApproveItems(string tableName, string idField, string idList)
        {
            if (!IsValidTarget(tableName, idField, idList))
                return false;
            THRDAL DA = new THRDAL();
            // Only rows whose SIGNED is not 1, or is NULL, are set to 1. Approving the same ids
            // again therefore changes nothing.
            string strSql = " update " + tableName + " set SIGNED=1 where " + idField + " in (" + idList + ") AND (SIGNED<>1 or SIGNED is null)";
            return DA.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 批准单据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="idField">ID字段</param>
        /// <param name="idList">所有ID值,多个ID之间用逗号分开</param>
        /// <param name="signer">签核人编号</param>
        /// <param name="user">批准人姓名</param>
        public static bool ApproveItems(string tableName, string idField, string idList, string signer, string user)
        {
            if (!IsValidTarget(tableName, idField, idList))
                return false;
            // When the table has a SIGNER column, signer goes into the SQL without added quotes,
            // so it must be one integer or one quoted literal, such as "15" or "N'ab'". A null
            // signer is tested as an empty string, fails, and the method returns false.
            if (HrWebColumns.GetFeild(tableName.ToUpper(), "SIGNER") != null && !Regex.IsMatch(signer ?? string.Empty, @"^\s*(-?\d+|N?'(?:[^']|'')*')\s*$"))
                return false;
            THRDAL DA = new THRDAL();
            string strSql = string.Empty;
            if (HrWebColumns.GetFeild(tableName.ToUpper(), "SIGNER") == null) //按实际情况配置了签核人的话才进行签名
                strSql = string.Format((HrWebColumns.GetFeild(tableName.ToUpper(), "SIGNDATE") != null) ? "update {0} set SIGNED=1,SignDate=getdate() where {1} in ({2}) AND (SIGNED<>1 or SIGNED is null )" : "update {0} set SIGNED=1 where {1} in ({2}) AND (SIGNED<>1 or SIGNED is null )", tableName, idField, idList);
            else
                strSql = string.Format((HrWebColumns.GetFeild(tableName.ToUpper(), "SIGNDATE") != null) ? "update {0} set SIGNED=1, Signer={3},SignDate=getdate() where {1} in ({2}) AND (SIGNED<>1 or SIGNED is null )" : "update {0} set SIGNED=1, Signer={3} where {1} in ({2}) AND (SIGNED<>1 or SIGNED is null )", new object[]
        { tableName, idField, idList, signer });

            // The prepended statement must come before the SIGNED=1 update: its WHERE also
            // requires SIGNED<>1 or NULL, so it would match no rows afterwards. Single quotes in
            // user are doubled before the name is placed inside quotes.
            if (HrWebColumns.GetFeild(tableName.ToUpper(), "ApproveName") != null && HrWebColumns.GetFeild(tableName.ToUpper(), "ApproveDate") != null)
            {
                // The approver's name and date are written only when both columns exist. This
                // statement runs first and touches only rows not yet approved.
                strSql = " update " + tableName + " set ApproveName='" + (user == null ? null : user.Replace("'", "''")) + "',ApproveDate=getdate() where " + idField + " in (" + idList + ") AND (SIGNED<>1 or SIGNED is null )\r\n" + strSql;
            }
            return DA.ExecuteNonQuery(strSql);

        }

        public bool ApproveCancleItems(string TableName, string IDField, string IDList, string user)
        {
            if (!IsValidTarget(TableName, IDField, IDList))
                return false;
            THRDAL DA = new THRDAL();
            string strSql = "";
            if (HrWebColumns.GetFeild(TableName.ToUpper(), "ApproveName") != null && HrWebColumns.GetFeild(TableName.ToUpper(), "ApproveDate") != null)
            {
                //进行弃批，要更新流程的最后执行人，date为为弃批时间
                strSql = " update " + TableName + " set SIGNED=0,ApproveName='" + (user == null ? null : user.Replace("'", "''")) + "',ApproveDate=getdate() where " + IDField + " in (" + IDList + ")";
            }
            else
            {
                strSql = " update " + TableName + " set SIGNED=0 where " + IDField + " in (" + IDList + ")";
            }
            // This is appended after both branches, so either statement changes only rows that are
            // currently SIGNED=1. For example, with ids 4,5 where only row 5 is approved, only row
            // 5 is reset.
            strSql += "  AND SIGNED=1";
            bool flag = DA.ExecuteNonQuery(strSql);
            DA.Close();
            return flag;
        }

        private static bool IsValidTarget(string tableName, string idField, string idList)
        {
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(idField) || idList == null)
                return false;
            if (!IsRightName(tableName) || !IsRightName(idField))
                return false;
            // One item is a number with an optional minus sign and decimal part, or a
            // single-quoted string, optionally N-prefixed, with inner quotes doubled. At least one
            // item is required, with commas between items and spaces allowed around them. "1,
            // 2.5,'O''x'" matches; "" and "1;2" do not.
            string item = @"(?:-?\d+(?:\.\d+)?|N?'(?:[^']|'')*')";
            return Regex.IsMatch(idList, @"^\s*" + item + @"(?:\s*,\s*" + item + @")*\s*$");
        }

        /// <summary>
        /// 防止sql注入
        /// </summary>
        public static string Soften4Sql(string Input)
        {
            return CommonFun.Soften4Sql(Input);
        }

        /// <summary>
        /// 检查名字的合法性
        /// </summary>
        /// <param name="name">名字</param>
        public static bool IsRightName(string name)
        {
            string pattern = @"^[a-zA-Z0-9_]*$";

            //匹配模式
            return Regex.IsMatch(name, pattern);
        }
    }
}
