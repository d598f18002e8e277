/*
 * Builds SQL text for the dormitory screens: a fee-month list read into a dictionary, and
 * insert/update batches for moving a person into a bed or changing rooms. The Get*Sql methods
 * return CRLF-joined statements for the caller to execute; only the move-condition check in the
 * full move-in overload reads the database. Each one first passes its arguments through SqlText,
 * for values placed inside quotes, or SqlNumber, for values placed bare. Flags from DormClass
 * decide the Signed value and whether a DormChgA01 history row is written at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using log4net;
using MyHRDAL;
using System.Data.Common;
namespace TelleLia.Dorm
{
    public class DormPublic
    {
        /// <summary>
        /// Adds each distinct gz_ym of DormFeeStat for TableName, newest first, with the same
        /// string as key and value; distinct keeps Add from throwing within one call, but a month
        /// already in ddlYM makes it throw.
        /// </summary>
        public void GetFeeMonth(string TableName,Dictionary<string,string>ddlYM,string SelYM)
        {
            THRDAL hrdal = new THRDAL();
            string strSql = string.Format("select distinct gz_ym from DormFeeStat where tablename='{0}' order by gz_ym desc ", TableName == null ? null : TableName.Replace("'", "''"));
            DbDataReader dr=hrdal.ExecuteReader(strSql);
            while (dr.Read())
            {
                string StrYM=dr[0].ToString();
                ddlYM.Add(StrYM,StrYM);
            }
            dr.Close();
            hrdal.Close();
        }

        #region GetMoveInSql
        /// <summary>
        /// Doubles single quotes so a value stays inside its '...' literal; null stays null, which
        /// string.Format renders as nothing, giving ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Validates without changing: the text is split on commas so a list for in (...) such as
        /// "12, 15" passes, each part must parse as an invariant-culture decimal or be the word
        /// null, and the original text is returned. "12a" throws ArgumentException; null or blank
        /// is returned as is.
        /// </summary>
        private static string SqlNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }
            foreach (string part in value.Split(','))
            {
                string item = part.Trim();
                if (string.Equals(item, "null", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                decimal number;
                if (!decimal.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    throw new ArgumentException("Invalid numeric value: " + value);
                }
            }
            return value;
        }

        /// <summary>
        /// Writes the same values twice: into DormA01, where Memo goes to moveMsg, and into
        /// DormChgA01 as the history row, where it goes to Memo.
        /// </summary>
        public static string GetMoveInSql(string A0188,string BM0000,string BedID,string BegDate,string Memo)
        {
            A0188 = SqlNumber(A0188);
            BM0000 = SqlText(BM0000);
            BedID = SqlNumber(BedID);
            BegDate = SqlText(BegDate);
            Memo = SqlText(Memo);
            string strSql = string.Format("insert into DormA01 (a0188,bm0000,bedid,begDate,moveMsg) values({0},'{1}',{2},'{3}','{4}') \r\n",A0188,BM0000,BedID,BegDate,Memo);
            strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,Memo) values({0},'{1}',{2},'{3}','{4}')\r\n", A0188, BM0000, BedID, BegDate, Memo);
            return strSql;
        }
        /// <summary>
        /// Same pair of inserts with no memo column.
        /// </summary>
        public static string GetMoveInSql(string A0188, string BM0000, string BedID, string BegDate)
        {
            A0188 = SqlNumber(A0188);
            BM0000 = SqlText(BM0000);
            BedID = SqlNumber(BedID);
            BegDate = SqlText(BegDate);
            string strSql = "";
            strSql += string.Format("insert into DormA01 (a0188,bm0000,bedid,begDate) values({0},'{1}',{2},'{3}') \r\n", A0188, BM0000, BedID, BegDate);
            strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate) values({0},'{1}',{2},'{3}')\r\n", A0188, BM0000, BedID, BegDate);
            return strSql;
        }

        /// <summary>
        /// Full move-in: an optional check against A01, then the DormA01 row and, depending on
        /// DormClass flags, a DormChgA01 history row stamped with GETDATE().
        /// </summary>
        public static string GetMoveInSql(string A0188,string BM0000,string BedID,string BegDate,string Signed,string OldBM0000,string OldBedId,string MoveMsg,string ChangType,string OPName)
        {
            A0188 = SqlNumber(A0188);
            BM0000 = SqlText(BM0000);
            BedID = SqlNumber(BedID);
            BegDate = SqlText(BegDate);
            Signed = SqlNumber(Signed);
            OldBM0000 = SqlText(OldBM0000);
            // OldBedId is placed inside quotes in the inserts below, so it is escaped as text
            // here.
            OldBedId = SqlText(OldBedId);
            MoveMsg = SqlText(MoveMsg);
            ChangType = SqlNumber(ChangType);
            OPName = SqlText(OPName);
            string strSql = "";

            // When DormClass supplies a condition, the person must match it in A01; if
            // ExecuteScalar finds nothing, an empty string is returned, so the caller gets no
            // statements rather than an error.
            string sqlWhere = DormClass.GetMoveCond();
            if (!string.IsNullOrEmpty(sqlWhere))
            {
                string SqlA01 = "select * from A01 where a0188= " + A0188 + " and (" + sqlWhere + ")";
                THRDAL hrdal = new THRDAL();
                Object obj = hrdal.ExecuteScalar(SqlA01);
                if (obj == null || Convert.IsDBNull(obj))
                {
                    return strSql;
                }
            }

            // With checking set to "1", DormA01 keeps the caller's Signed value and the history
            // row is added only when GetCheckWay is also "1".
            if (DormClass.GetMoveInIsCheck() == "1")
            {
                strSql += string.Format("insert into DormA01 (a0188,bm0000,bedid,begDate,signed,oldbm0000,oldbedid,movemsg,changtype) values({0},'{1}',{2},'{3}',{4},'{5}','{6}','{7}',{8}) \r\n", A0188, BM0000, BedID, BegDate, Signed, OldBM0000, OldBedId, MoveMsg, ChangType);
                if (DormClass.GetCheckWay() == "1")
                {
                    strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,OPName,OPDate) values({0},'{1}',{2},'{3}','{4}',GETDATE())\r\n", A0188, BM0000, BedID, BegDate, OPName);
                }
            }
            else
            {
                // Without checking, Signed is forced to 1 and the history row is always written.
                strSql += string.Format("insert into DormA01 (a0188,bm0000,bedid,begDate,signed,oldbm0000,oldbedid,movemsg,changtype) values({0},'{1}',{2},'{3}',{4},'{5}','{6}','{7}',{8}) \r\n", A0188, BM0000, BedID, BegDate, "1", OldBM0000, OldBedId, MoveMsg, ChangType);
                strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,OPName,OPDate) values({0},'{1}',{2},'{3}','{4}',GETDATE())\r\n", A0188, BM0000, BedID, BegDate, OPName);
            }
            return strSql;
        }
       #endregion

        #region 寝室变更
        /// <summary>
        /// Order matters: the open DormChgA01 row (empty EndDate) matching the current DormA01
        /// bm0000 and bedid is closed first, then DormA01 gets the new bed, then the new history
        /// row is added. Updating DormA01 first would make the close-out join match the new bed
        /// instead of the old one.
        /// </summary>
        public static string GetMoveDormSql(string A0188, string BM0000, string BedID, string BegDate, string Memo,string OldBM0000,string OldBedId,string ID,string ChangType,string OPName)
        {
            A0188 = SqlNumber(A0188);
            BM0000 = SqlText(BM0000);
            BedID = SqlNumber(BedID);
            BegDate = SqlText(BegDate);
            Memo = SqlText(Memo);
            OldBM0000 = SqlText(OldBM0000);
            OldBedId = SqlNumber(OldBedId);
            ID = SqlNumber(ID);
            ChangType = SqlNumber(ChangType);
            OPName = SqlText(OPName);
            // A0188 goes into in (...), so a comma list passes SqlNumber; isnull(...,0) lets null
            // bedids on both sides match. Placeholder {2} is A0188 and {3} is OPName.
            string strSql = string.Format("update  DormChgA01 set EndDate='{0}',Memo='{1}',OPName='{3}',OPDate=GETDATE() from DormA01 a where a.a0188=DormChgA01.a0188 and  a.bm0000=DormChgA01.bm0000 and isnull(a.bedid,0)=isnull(DormChgA01.bedid,0) and isnull(DormChgA01.EndDate,'')='' and  a.a0188 in ({2})\r\n", BegDate, Memo, A0188,OPName);

            if (DormClass.GetMoveChgIsCheck() == "1")
            {
                // The new stay starts the day after BegDate, the EndDate just written: closing on
                // day D starts on D+1. With checking on, the row is found by ID and Signed is
                // reset to 0, and history follows only when GetCheckWay is "1".
                strSql += string.Format("update DormA01 set bm0000='{1}',bedid={2},begDate=dateadd(day,1,'{3}') ,OldBM0000='{4}',OldBedId={5},MoveMsg='{6}' ,ChangType={7} ,Signed=0 where ID={0}\r\n", ID, BM0000, BedID, BegDate, OldBM0000, OldBedId, Memo, ChangType);

                if (DormClass.GetCheckWay() == "1")
                {
                    strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,Memo,OPName,OPDate) values({0},'{1}',{2},dateadd(day,1,'{3}'),'{4}','{5}',GETDATE())\r\n", A0188, BM0000, BedID, BegDate, Memo, OPName);
                }
            }
            else
            {
                // Without checking, Signed=1 and the history row is always added.
                strSql += string.Format("update DormA01 set bm0000='{1}',bedid={2},begDate=dateadd(day,1,'{3}') ,OldBM0000='{4}',OldBedId={5},MoveMsg='{6}' ,ChangType={7} ,Signed=1 where ID={0}\r\n", ID, BM0000, BedID, BegDate, OldBM0000, OldBedId, Memo, ChangType);
                strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,Memo,OPName,OPDate) values({0},'{1}',{2},dateadd(day,1,'{3}'),'{4}','{5}',GETDATE())\r\n", A0188, BM0000, BedID, BegDate, Memo, OPName);
            }
            return strSql;
        }

        /// <summary>
        /// Shorter change with no flags or OPName: the close-out join compares bedid with = (no
        /// isnull), so a null bedid on either side does not match; DormA01 is found by A0188, and
        /// the new stay starts on BegDate itself.
        /// </summary>
        public static string GetMoveDormSql(string A0188, string BM0000, string BedID, string BegDate, string Memo)
        {
            A0188 = SqlNumber(A0188);
            BM0000 = SqlText(BM0000);
            BedID = SqlNumber(BedID);
            BegDate = SqlText(BegDate);
            Memo = SqlText(Memo);
             string strSql=string.Format("update  DormChgA01 set EndDate='{0}',Memo='{1}' from DormA01 a where a.a0188=DormChgA01.a0188 and  a.bm0000=DormChgA01.bm0000 and a.bedid=DormChgA01.bedid and isnull(DormChgA01.EndDate,'')='' and  a.a0188 in ({2})\r\n",BegDate,Memo,A0188);
            strSql += string.Format("update DormA01 set bm0000='{1}',bedid={2},begDate='{3}' where A0188={0} \r\n", A0188, BM0000, BedID, BegDate);
            strSql += string.Format("insert into DormChgA01(a0188,bm0000,BedId,BegDate,Memo) values({0},'{1}',{2},'{3}','{4}')\r\n", A0188, BM0000, BedID, BegDate,Memo);
            return strSql;
        }
        #endregion
    }
}
