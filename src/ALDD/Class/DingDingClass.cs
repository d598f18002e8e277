/*
 * Loads the sync settings row, writes sync log entries, stores fetched card records and passes a
 * date range to a stored procedure, each through its own THRDAL instance. GetDdAttCardBasic reads
 * one settings row into a DdAttCardBasicDto and fills fallbacks for empty columns. InsertDdCard
 * converts each CardResultDtoInfo's millisecond timestamp strings with ConvertToTime. It then
 * inserts the record into Dd_Card unless that user, date and time is already stored. WriteLog,
 * InsertDdCard and DdCardToKCard handle failure the same way: a false result from ExecuteNonQuery
 * rolls back and rethrows LastException, and the connection is closed in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelleLia.ALDD.Dto;
using MyHRDAL;

namespace TelleLia.ALDD.Class
{
    public class DingDingClass
    {
        /// <summary>
        /// Reads only the row with ID 1, so Rows[0] throws if that row is missing. A DBNull column
        /// gives an empty string from ToString, which is what each IsNullOrEmpty test catches.
        /// </summary>
        public DdAttCardBasicDto GetDdAttCardBasic()
        {
            THRDAL mydb = new THRDAL();
            DataSet ds = mydb.ExecuteWithQuery("Select * from DdAttCardBasic where ID=1");
            DdAttCardBasicDto ddAc = new DdAttCardBasicDto();
            ddAc.AppKey = ds.Tables[0].Rows[0]["AppKey"].ToString();
            ddAc.AppSecret = ds.Tables[0].Rows[0]["AppSecret"].ToString();
            ddAc.UserCondition = ds.Tables[0].Rows[0]["UserCondition"].ToString();

            // Date columns are parsed and rewritten as yyyy-MM-dd HH:mm:ss, while an empty column
            // stays empty instead of becoming a date.
            ddAc.CheckDateFrom = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["CheckDateFrom"].ToString()) ? ""
                : Convert.ToDateTime(ds.Tables[0].Rows[0]["CheckDateFrom"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");

            ddAc.CheckDateTo = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["CheckDateTo"].ToString()) ? ""
                : Convert.ToDateTime(ds.Tables[0].Rows[0]["CheckDateTo"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");

            ddAc.EnableAytoSync = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["EnableAytoSync"].ToString()) ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["EnableAytoSync"]);

            ddAc.AutoSyncUserCondition = ds.Tables[0].Rows[0]["AutoSyncUserCondition"].ToString();

            // Empty text settings get fixed fallbacks: "0" for AutoSyncTime, DefaultDate and
            // AutoSyncType, "1" for SyncTimeType, and "" for LastAutoSyncTime, which is otherwise
            // kept as raw column text.
            ddAc.AutoSyncTime = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["AutoSyncTime"].ToString()) ? "0" : ds.Tables[0].Rows[0]["AutoSyncTime"].ToString();


            ddAc.DefaultDate = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["DefaultDate"].ToString()) ? "0" : ds.Tables[0].Rows[0]["DefaultDate"].ToString();

            ddAc.LastAutoSyncTime = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString()) ? "" : ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString();

            ddAc.AutoAsyncErrCount = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["AutoAsyncErrCount"].ToString()) ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["AutoAsyncErrCount"]);

            ddAc.SyncTimeType = String.IsNullOrEmpty(ds.Tables[0].Rows[0]["SyncTimeType"].ToString()) ? "1" : ds.Tables[0].Rows[0]["SyncTimeType"].ToString();

            ddAc.AutoSyncType =String.IsNullOrEmpty(ds.Tables[0].Rows[0]["AutoSyncType"].ToString()) ? "0" : ds.Tables[0].Rows[0]["AutoSyncType"].ToString();
            // When THRDAL.IsLinux() is true, the three date columns are parsed again with
            // DateTime.TryParse. Each value set above is overwritten only when parsing succeeds,
            // so LastAutoSyncTime also ends in yyyy-MM-dd HH:mm:ss form.
            if (THRDAL.IsLinux())
            {
                DateTime time;
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["CheckDateFrom"].ToString(), out time))
                {
                    ddAc.CheckDateFrom = time.ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["CheckDateTo"].ToString(), out time))
                {
                    ddAc.CheckDateTo = time.ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString(), out time))
                {
                    ddAc.LastAutoSyncTime = time.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            if (THRDAL.IsLinux())
            {
                DateTime Get;
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["CheckDateFrom"].ToString(), out Get))
                {
                    ddAc.CheckDateFrom = Get.ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["CheckDateTo"].ToString(), out Get))
                {
                    ddAc.CheckDateTo = Get.ToString("yyyy-MM-dd HH:mm:ss");
                }
                if (DateTime.TryParse(ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString(), out Get))
                {
                    ddAc.LastAutoSyncTime = Get.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            return ddAc;
        }

        /// <summary>
        /// Only acquisitionType, errCode and userId get their own columns. userList, time and
        /// errMsg are joined into one ErrMsg text such as "userList:a,b,time:...,Msg:...". A failed
        /// insert rolls back and throws.
        /// </summary>
        public void WriteLog(string userList, string errCode, string errMsg, string time, string userId, string acquisitionType)
        {
            string input = "userList:" + userList + ",time:" + time + ",Msg:" + errMsg;
            THRDAL mydb2 = new THRDAL();
            THRCommand cmd = new THRCommand("Insert into DdAttCardlog(AcquisitionType,ErrCode,ErrMsg,OpDate,OpName)values(@AcquisitionType,@ErrCode,@ErrMsg,@OpDate,@OpName)");
            cmd.Parameters.Add("@AcquisitionType", SqlDbType.VarChar, 50).Value = acquisitionType;
            cmd.Parameters.Add("@ErrCode", SqlDbType.VarChar, 10).Value = errCode;
            cmd.Parameters.Add("@ErrMsg", SqlDbType.VarChar, 5000).Value = input;
            // Formatting Now and parsing it back drops the fraction of a second, so OpDate holds
            // whole seconds.
            cmd.Parameters.Add("@OpDate", SqlDbType.DateTime).Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.Add("@OpName", SqlDbType.VarChar, 50).Value = userId;
            try
            {
                if (!mydb2.ExecuteNonQuery(cmd))
                {
                    mydb2.RollBack();
                    throw mydb2.LastException;
                }
            }
            finally
            {
                mydb2.Close();
            }
        }


        /// <summary>
        /// Records are inserted one at a time, each with a new THRDAL. An exception from one record
        /// ends the loop, so later records in the list are not attempted, and an empty list does
        /// nothing.
        /// </summary>
        public void InsertDdCard(List<CardResultDtoInfo> input, string userId)
        {
            foreach (var x in input)
            {
                DateTime workDate = ConvertToTime(x.workDate);
                DateTime userCheckTime = ConvertToTime(x.userCheckTime);
                THRDAL mydb2 = new THRDAL();
                string sql = String.Empty;
                // The NOT EXISTS guard on Card_Date, Card_Time and UserId makes a repeated import
                // of the same record skip it instead of adding a duplicate row.
                sql = "IF NOT EXISTS(SELECT 1 FROM Dd_Card WHERE Card_Date=@Card_Date AND Card_Time=@Card_Time And UserId=@UserId) ";
                sql += "BEGIN Insert Dd_Card(UserId,Card_Date,Card_Time,SourceType,UserAddress,OutsideRemark,OpDate,OpName,locationResult)values(@UserId,@Card_Date,@Card_Time,@SourceType,@UserAddress,@OutsideRemark,@OpDate,@OpName,@locationResult) End";
                // For DBType.ZuCHANG the same guard is written as INSERT ... SELECT ... FROM DUAL
                // WHERE NOT EXISTS, with the same parameter names.
                if (THRDAL.DBType == DBType.ZuCHANG)
                {
                    sql= "Insert Into Dd_Card(UserId,Card_Date,Card_Time,SourceType,UserAddress,OutsideRemark,OpDate,OpName,locationResult) select @UserId,@Card_Date,@Card_Time,@SourceType,@UserAddress,@OutsideRemark,@OpDate,@OpName,@locationResult FROM DUAL WHERE NOT EXISTS(SELECT 1 FROM Dd_Card WHERE Card_Date=@Card_Date AND Card_Time=@Card_Time And UserId=@UserId);";
                }
                THRCommand cmd = new THRCommand(sql);
                cmd.Parameters.Add("@UserId", SqlDbType.VarChar, 50).Value = x.userId;
                cmd.Parameters.Add("@Card_Date", SqlDbType.DateTime).Value = ConvertToTime(x.workDate);
                cmd.Parameters.Add("@Card_Time", SqlDbType.DateTime).Value = ConvertToTime(x.userCheckTime);
                cmd.Parameters.Add("@SourceType", SqlDbType.VarChar, 50).Value = x.sourceType;
                cmd.Parameters.Add("@UserAddress", SqlDbType.VarChar, 500).Value = String.IsNullOrEmpty(x.userAddress) ? "" : x.userAddress;
                // A present remark gets isLegal appended directly, e.g. remark "A" with isLegal
                // "B" stores "AB". An empty remark stores "" and drops isLegal.
                cmd.Parameters.Add("@OutsideRemark", SqlDbType.VarChar, 500).Value = String.IsNullOrEmpty(x.outsideRemark) ? "" : x.outsideRemark + x.isLegal;
                cmd.Parameters.Add("@OpDate", SqlDbType.DateTime).Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.Parameters.Add("@OpName", SqlDbType.VarChar, 50).Value = userId;
                cmd.Parameters.Add("@locationResult", SqlDbType.VarChar, 20).Value = String.IsNullOrEmpty(x.locationResult) ? "" : x.locationResult;
                try
                {
                    if (!mydb2.ExecuteNonQuery(cmd))
                    {
                        mydb2.RollBack();
                        throw mydb2.LastException;
                    }
                }
                finally
                {
                    mydb2.Close();
                }
            }
        }

        /// <summary>
        /// Treats timeStamp as milliseconds since 1970-01-01, which is first passed through the
        /// current time zone's ToLocalTime. Appending "0000" multiplies by 10,000 to get
        /// 100-nanosecond ticks, e.g. "1500" becomes 15,000,000 ticks, 1.5 seconds after the
        /// origin. Empty, non-numeric or out-of-range input returns DateTime.Now instead of
        /// throwing.
        /// </summary>
        private DateTime ConvertToTime(string timeStamp)
        {
            DateTime dtStart = DateTime.Now;
            if (String.IsNullOrEmpty(timeStamp))
            {
                return dtStart;
            }

            try
            {
                DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                long lTime = long.Parse(timeStamp + "0000");
                TimeSpan toNow = new TimeSpan(lTime);
                dtStart = time.Add(toNow);
            }
            catch (Exception)
            {
                return dtStart;
            }

            return dtStart;
        }

        public void DdCardToKCard(string beginTime, string endTime)
        {
            THRCommand cmd = new THRCommand();
            cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "SP_DDReciveData";
            if (THRDAL.DBType != DBType.ZuCHANG)
            {
                cmd.Parameters.AddWithValue("@begin_time", beginTime);
                cmd.Parameters.AddWithValue("@end_time", endTime);
            }
            else
            {
                cmd.Parameters.AddWithValue("@p_begin_time", beginTime);
                cmd.Parameters.AddWithValue("@p_end_time", endTime);
            }
          
            THRDAL mydb = new THRDAL();
            try
            {
                if (!mydb.ExecuteNonQuery(cmd))
                {
                    mydb.RollBack();
                    throw mydb.LastException;
                }
            }
            finally
            {
                mydb.Close();
            }
        }
    }
}
