/*
 * Loads one live h12 row (endmark=1) by id or by BM0000, keeps its id, code and name, and reads
 * and writes a status string in that row's state column. Each PerPropertyEnum value owns one
 * character position of state, from Method at 1 to Sort at 6. Each position holds a CaseStateEnum
 * digit: 0 init, 1 used, 2 complete, 3 noway, 8 unknown. DataToLogicState recomputes each digit
 * from the data through GetCaseState and writes it with UpdateState; GetStateEnum runs that
 * refresh and then reads one digit back. Instance methods that take no code or id use the ones
 * loaded by the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using MyHRDAL;

namespace TelleLia.Perform
{
    public class PerCase
    {
        #region define a var
        /// <summary>
        /// These stay "" and 0 when the constructor found no usable row, and the later instance
        /// queries then run with those values.
        /// </summary>
        private string _sortCode;
        private int _sortId;
        private string _sortName;
        #endregion

        #region new func
        public PerCase()
        {
            _sortCode = "";
            _sortName = "";
            _sortId = 0;
            _sortCode = "";
            _sortName = "";
        }
        /// <summary>
        /// 通过ID找唯一一条记录
        /// </summary>
        /// <param name="sortId"></param>
        public PerCase(int sortId)
        {
            this._sortCode = "";
            this._sortName = "";
            string sql = " select id,BM0000,MC0000 from h12 where endmark=1 and id=" + sortId.ToString();
            THRDAL myDal = new THRDAL();
            System.Data.Common.DbDataReader dr = myDal.ExecuteReader(sql);
            // The row only counts when Read succeeds and the DAL has no LastException. Every other
            // path leaves id 0 with an empty code and name.
            if (dr.Read())
            {
                if (myDal.LastException == null)
                {
                    this._sortId = int.Parse(dr["id"].ToString());
                    this._sortCode = dr["BM0000"].ToString();
                    this._sortName = dr["MC0000"].ToString();
                }
                else
                {
                    _sortId = 0;
                    _sortCode = "";
                    _sortName = "";
                }
            }
            else
            {
                _sortId = 0;
                _sortCode = "";
                _sortName = "";
            }
            dr.Close();
            myDal.Close();
        }

        /// <summary>
        /// 通过BM0000找唯一一条记录
        /// </summary>
        /// <param name="sortCode"></param>
        public PerCase(string sortCode)
        {
            this._sortCode = "";
            this._sortName = "";
            // Same lookup as the id constructor but matched on code; a null code searches for "".
            THRCommand cmd = new THRCommand(" select id,BM0000,MC0000 from h12 where endmark=1 and bm0000=@bm0000");
            cmd.Parameters.AddWithValue("@bm0000", sortCode ?? "");
            THRDAL myDal = new THRDAL();
            System.Data.Common.DbDataReader dr = myDal.ExecuteReader(cmd);
            if (dr.Read())
            {
                if (myDal.LastException == null)
                {
                    this._sortId = int.Parse(dr["id"].ToString());
                    this._sortCode = dr["BM0000"].ToString();
                    this._sortName = dr["MC0000"].ToString();
                }
                else
                {
                    _sortId = 0;
                    _sortCode = "";
                    _sortName = "";
                }
            }
            else
            {
                _sortId = 0;
                _sortCode = "";
                _sortName = "";
            }
            dr.Close();
            myDal.Close();
        }
        #endregion
        /// <summary>
        /// Refreshes the six digits in position order and stops at the first failed write, leaving
        /// the later digits as they were. Sort has to come last: GetTypeState derives it from the
        /// first five digits, which the earlier steps have just written. Returns true only when all
        /// six writes succeed.
        /// </summary>
        public bool DataToLogicState()
        {
            bool flag = true;
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Method, GetCaseState(_sortCode, PerPropertyEnum.Method));
            }
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Object, GetCaseState(_sortCode, PerPropertyEnum.Object));
            }
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Grade, GetCaseState(_sortCode, PerPropertyEnum.Grade));
            }
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Judge, GetCaseState(_sortCode, PerPropertyEnum.Judge));
            }
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Standard, GetCaseState(_sortCode, PerPropertyEnum.Standard));
            }
            if (flag)
            {
                flag = UpdateState(PerPropertyEnum.Sort, GetCaseState(_sortCode, PerPropertyEnum.Sort));
            }
            return flag;
        }
        /// <summary>
        /// 枚举属性转数值
        /// </summary>
        /// <param name="tP"></param>
        /// <returns></returns>
        public int EnumConvertToInt(PerPropertyEnum tP)
        {
            // Gives the 1-based character position in state that SQL substring and stuff use. An
            // unmatched value falls back to Method's position 1.
            switch (tP)
            {
                case PerPropertyEnum.Method:
                    return 1;
                case PerPropertyEnum.Object:
                    return 2;
                case PerPropertyEnum.Grade:
                    return 3;
                case PerPropertyEnum.Judge:
                    return 4;
                case PerPropertyEnum.Standard:
                    return 5;
                case PerPropertyEnum.Sort:
                    return 6;
                default:
                    return 1;
            }
        }
        /// <summary>
        /// 属性状态码转数值
        /// </summary>
        /// <param name="tS"></param>
        /// <returns></returns>
        public int EnumConvertToInt(CaseStateEnum tS)
        {
            // Gives the digit written into state. unknown is stored as 8, which GetStateEnum has
            // no case for, so it reads back as unknown too. An unmatched value falls back to 0.
            switch (tS)
            {
                case CaseStateEnum.init:
                    return 0;
                case CaseStateEnum.used:
                    return 1;
                case CaseStateEnum.complete:
                    return 2;
                case CaseStateEnum.noway:
                    return 3;
                case CaseStateEnum.unknown:
                    return 8;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Success means no LastException after the call, not a count of affected rows.
        /// </summary>
        public bool ExecuteSql(string strSql)
        {
            THRDAL myDal = new MyHRDAL.THRDAL();

            myDal.ExecuteNonQuery(strSql);
            if (myDal.LastException != null)
            {
                myDal.Close();
                return false;
            }
            myDal.Close();
            return true;
        }
        /// <summary>
        /// Returns the first value as ExecuteScalar gives it; CheckDeleted and CheckNoWayState
        /// treat null as no row.
        /// </summary>
        public object GetDataBySql(string strSql)
        {
            THRDAL myDal = new MyHRDAL.THRDAL();
            object value = myDal.ExecuteScalar(strSql);
            myDal.Close();
            return value;
        }
        public string GetInitType(string A0188)
        {
            // Only live rows (endmark=1) count; among them, the owner's rows and every shared row
            // (share null or '1') match.
            THRCommand cmd = new THRCommand("select min(bm0000) from H12 where endmark=1 and (A0188=@A0188 or isnull(share,1)='1')");
            cmd.Parameters.AddWithValue("@A0188", A0188 ?? "");
            // min over no matching rows is a SQL NULL. Both null and DBNull end as "", because
            // DBNull's text is empty.
            object t = new THRDAL().ExecuteScalar(cmd);
            if (t != null)
                return t.ToString();
            return "";
        }
        /// <summary>
        /// 获取业务状态
        /// </summary>
        /// <param name="sortCode"></param>
        /// <param name="pId"></param>
        /// <returns></returns>
        public CaseStateEnum GetCaseState(string sortCode, PerPropertyEnum pId)
        {
            // Method, Object, Grade and Judge count as used when any row of their table has
            // exactly this code. Standard (h17) counts when a live row's code starts with it, e.g.
            // "A01" matches "A0107". Sort defers to GetTypeState, which reads this instance's code
            // instead of sortCode. So the five table-backed properties only ever give used or
            // init.
            string tableName = GetTableNameByProperty(pId);
            THRCommand cmd;

            switch (tableName)
            {
                case "err":
                    return CaseStateEnum.unknown;
                case "h12":
                    return GetTypeState();

                case "h17":
                    cmd = new THRCommand("select top 1 0 from " + tableName + " where bm0000 like @bm0000 and endmark=1");
                    cmd.Parameters.AddWithValue("@bm0000", (sortCode ?? "") + "%");
                    break;
                default:
                    cmd = new THRCommand("select top 1 bm0000 from " + tableName + " where bm0000=@bm0000");
                    cmd.Parameters.AddWithValue("@bm0000", sortCode ?? "");
                    break;
            }
            // Any returned value counts as a match, even the constant 0 selected for h17.
            if (new THRDAL().ExecuteScalar(cmd) != null)
                return CaseStateEnum.used;
            return CaseStateEnum.init;
        }
        /// <summary>
        /// Asks the GetNextSeqValue procedure for the next value of SeqName. A null or DBNull
        /// answer resets that sequence's CurrentValue in WebSequences to 1 and returns 1. The DAL
        /// is closed in finally, also when Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public int GetNextCode(string SeqName)
        {
            int retVal;
            THRDAL myDal = new THRDAL();
            THRCommand cmd = new THRCommand("Exec GetNextSeqValue @SeqName");
            cmd.Parameters.AddWithValue("@SeqName", SeqName ?? "");
            try
            {
                Object retValObj = null;
                retValObj = myDal.ExecuteScalar(cmd);
                if (retValObj == null || System.Convert.IsDBNull(retValObj))
                {
                    THRCommand resetCmd = new THRCommand("update WebSequences set CurrentValue=1 where seqname=@SeqName");
                    resetCmd.Parameters.AddWithValue("@SeqName", SeqName ?? "");
                    myDal.ExecuteScalar(resetCmd);
                    retValObj = "1";
                }
                retVal = System.Convert.ToInt32(retValObj.ToString());
            }
            finally
            {
                myDal.Close();
            }
            return retVal;
        }
        public string GetNextCode(string SeqName, int Length, char FillChar)
        {
            // PadLeft only widens: 7 with Length 4 and '0' gives "0007", while 12345 stays
            // "12345".
            return System.Convert.ToString(this.GetNextCode(SeqName)).PadLeft(Length, FillChar);
        }
        /// <summary>
        /// An unmatched property yields "err", which GetCaseState turns into unknown.
        /// </summary>
        public string GetTableNameByProperty(PerPropertyEnum pId)
        {
            switch (pId)
            {
                case PerPropertyEnum.Method:
                    return "h13";
                case PerPropertyEnum.Object:
                    return "h14";
                case PerPropertyEnum.Grade:
                    return "h15";
                case PerPropertyEnum.Judge:
                    return "h16";
                case PerPropertyEnum.Standard:
                    return "h17";
                case PerPropertyEnum.Sort:
                    return "h12";
                default:
                    return "err";
            }
        }
        /// <summary>
        /// "00000" gives init. "11111" gives complete, or noway when CheckNoWayState finds its h22
        /// row. Any other mix, e.g. "11010", gives used. No live row gives unknown.
        /// </summary>
        public CaseStateEnum GetTypeState()
        {
            THRCommand cmd = new THRCommand("select substring(state,1,5) from h12 where endmark=1 and bm0000=@bm0000");
            cmd.Parameters.AddWithValue("@bm0000", _sortCode ?? "");
            object o = new THRDAL().ExecuteScalar(cmd);
            if (o == null)
                return CaseStateEnum.unknown;
            string value = o.ToString().Trim();
            if (value.Equals("00000"))
            {
                return CaseStateEnum.init;
            }
            else if (value.Equals("11111"))
            {
                if (CheckNoWayState())
                    return CaseStateEnum.noway;
                return CaseStateEnum.complete;
            }
            else
            {
                return CaseStateEnum.used;
            }
        }
        public CaseStateEnum GetStateEnum(PerPropertyEnum pId)
        {
            return GetStateEnum(this._sortCode, pId);
        }
        /// <summary>
        /// 读取业务状态
        /// </summary>
        /// <param name="sortCode"></param>
        /// <param name="pId"></param>
        /// <returns></returns>
        public CaseStateEnum GetStateEnum(string sortCode, PerPropertyEnum pId)
        {
            // The digits of sortCode's case are refreshed from the data before every read, so each
            // call also writes h12.
            if ((sortCode == _sortCode ? this : new PerCase(sortCode)).DataToLogicState())
            {
                // EnumConvertToInt(pId) picks the character, e.g. Grade reads position 3.
                // int.Parse throws if that character is not a digit.
                THRCommand cmd = new THRCommand("select substring(state," + this.EnumConvertToInt(pId) + ",1) from h12 where endmark=1 and bm0000=@bm0000");
                cmd.Parameters.AddWithValue("@bm0000", sortCode ?? "");
                object t = new THRDAL().ExecuteScalar(cmd);
                if (t == null)
                    return CaseStateEnum.unknown;
                switch (int.Parse(t.ToString()))
                {
                    case 0:
                        return CaseStateEnum.init;
                    case 1:
                        return CaseStateEnum.used;
                    case 2:
                        return CaseStateEnum.complete;
                    case 3:
                        return CaseStateEnum.noway;
                }
            }
            // Reached when the refresh fails, when no live row matches, or when the digit is
            // outside 0 to 3.
            return CaseStateEnum.unknown;
        }
        /// <summary>
        /// 报告书等内容字段是否可见
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public bool CheckFieldVisible(string userId, string sortId)
        {
            // True when no live row pairs this code with this A0188, false as soon as one does.
            THRCommand cmd = new THRCommand("select id from H12 where endmark=1 and bm0000=@bm0000 and A0188=@A0188");
            cmd.Parameters.AddWithValue("@bm0000", sortId ?? "");
            cmd.Parameters.AddWithValue("@A0188", userId ?? "");
            THRDAL myDal = new THRDAL();
            object truth = myDal.ExecuteScalar(cmd);
            if (truth == null || truth.ToString() == "")
                return true;
            else
                return false;
        }
        public bool CheckDeleted()
        {
            // True when the live row with this instance's id has used below 1 and a SendState
            // other than 1; a null SendState counts as 0.
            string sql = "select BM0000 from H12 where endmark=1 and id=" + _sortId.ToString() + " and used<1 and isnull(SendState,0)<>1";
            if (this.GetDataBySql(sql) != null)
                return true;
            return false;
        }
        public bool CheckNoWayState()
        {
            
            // GetTypeState uses this result to turn complete into noway.
            string strNoWay = "select h2202 from h22 where h2202='02' and h12id=" + _sortId.ToString();
            if( this.GetDataBySql(strNoWay)!=null)
                return true;
            return false;
        }
        public bool CheckUpdated()
        {
            // Same rule as CheckDeleted.
            return this.CheckDeleted();
        }
        public bool UpdateState(PerPropertyEnum pId, CaseStateEnum sId)
        {
            return this.UpdateState(_sortCode, pId, sId);
        }
        /// <summary>
        /// 更新业务状态
        /// </summary>
        /// <param name="sortCode"></param>
        /// <param name="pId"></param>
        /// <param name="sId"></param>
        /// <returns></returns>
        public bool UpdateState(string sortCode, PerPropertyEnum pId, CaseStateEnum sId)
        {
            string strSql = "update h12 set ";
            // stuff replaces the one character at the property's position with the state digit:
            // state "000000" with Grade and used becomes "001000". SQL Server's STUFF returns NULL
            // when the position is past the end, so state must already be long enough. Every live
            // row with this code is updated.
            strSql = strSql + "state=stuff(state," + EnumConvertToInt(pId) + ",1,'" + EnumConvertToInt(sId).ToString() + "') ";
            strSql = strSql + "where endmark=1 and bm0000=@bm0000";
            THRCommand cmd = new THRCommand(strSql);
            cmd.Parameters.AddWithValue("@bm0000", sortCode ?? "");
            return ExecuteCommand(cmd);
        }
        /// <summary>
        /// Runs the command through ExecuteScalar, ignores the value and reports success as no
        /// LastException.
        /// </summary>
        private bool ExecuteCommand(THRCommand cmd)
        {
            THRDAL myDal = new THRDAL();
            myDal.ExecuteScalar(cmd);
            if (myDal.LastException != null)
            {
                myDal.Close();
                return false;
            }
            myDal.Close();
            return true;
        }
        /// <summary>
        /// Empty, like SortId's 0, when the constructor found no usable row.
        /// </summary>
        public string SortCode
        {
            get { return _sortCode; }
        }
        public int SortId
        {
            get { return _sortId; }
        }

        /// <summary>
        /// 不显示指标链接(部门考核)
        /// </summary>
        /// <param name="id">H12.ID</param>
        /// <returns></returns>
        public static bool GetHideZbLink(int id)
        {
            // Unlike the instance lookups, this query has no endmark filter.
            THRCommand cmd = new THRCommand("select HideZbLink from h12 where Id=@Id");
            cmd.Parameters.AddWithValue("@Id", id);
            THRDAL myDal = new THRDAL();
            object value = myDal.ExecuteScalar(cmd);
            // A DBNull value or a missing row (null) is rejected before the cast. The (int) unbox
            // throws if the column holds any other numeric type.
            return value != null && value != DBNull.Value && (int)value==1;
        }
    }
}
