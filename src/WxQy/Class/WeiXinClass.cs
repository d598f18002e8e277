/*
 * Moves check-in records between the WxQy DTOs and the HR database. GetWxAttCardBasic reads a
 * WxAttCardBasic settings row into a WxAttCardBasicDto. InsertWxCard writes CardResultDtoInfo
 * records into Wx_Card, skipping ones already stored and logging failed rows through WriteLog to
 * WxAttCardlog, and WxCardToKCard runs the stored procedure SP_WxReciveData over a time range.
 * ConvertToTime and ConvertDateTimeToInt convert between Unix time and local DateTime. Each
 * database method creates its own THRDAL, so the class keeps no state between calls.
 */
using TelleLia.WxQy.Dto;
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace TelleLia.WxQy.Class
{
    public class WeiXinClass
    {

        /// <summary>
        /// 获取企业微信的基本信息
        /// </summary>
        public WxAttCardBasicDto GetWxAttCardBasic(int id=0)
        {

            // The default id of 0 selects the row with ID 1, so passing 0 and passing 1 read the
            // same row.
            string sql = "Select * from WxAttCardBasic where ID=1";
            if (id!=0)
            {
                sql = "Select * from WxAttCardBasic where ID=" + id.ToString() ;
            }
            THRDAL objHrDal = new THRDAL();
            // Only the first row is read; if no row has the requested ID, Rows[0] throws rather
            // than returning an empty DTO.
            DataSet ds = objHrDal.ExecuteWithQuery(sql);
            WxAttCardBasicDto obj=new WxAttCardBasicDto();
            obj.CorpId = ds.Tables[0].Rows[0]["CorpId"].ToString();
            obj.Secret =  ds.Tables[0].Rows[0]["Secret"].ToString();
            obj.UserCondition = ds.Tables[0].Rows[0]["UserCondition"].ToString() ;
            obj.StartTime =  ds.Tables[0].Rows[0]["StartTime"].ToString() ;
            obj.EndTime =  ds.Tables[0].Rows[0]["EndTime"].ToString();
            // A null column converts to an empty string through DBNull.ToString, so these
            // IsNullOrEmpty tests turn nulls into defaults: 0 for flags and counters, "0" for sync
            // times, "" for last-sync times.
            obj.EnableAutoSync = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["EnableAutoSync"].ToString()) ?0 : Convert.ToInt32(ds.Tables[0].Rows[0]["EnableAutoSync"]);
            obj.AutoSyncUserCondition = ds.Tables[0].Rows[0]["AutoSyncUserCondition"].ToString();
            obj.YesTerdaySyncTime = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["YesTerdaySyncTime"].ToString()) ? "0" : ds.Tables[0].Rows[0]["YesTerdaySyncTime"].ToString();
            obj.ToDaySyncTime1 = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ToDaySyncTime1"].ToString()) ? "0" : ds.Tables[0].Rows[0]["ToDaySyncTime1"].ToString();
            obj.EnableTime2 = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["EnableTime2"].ToString()) ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["EnableTime2"].ToString());
            obj.ToDaySyncTime2 = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ToDaySyncTime2"].ToString()) ? "0" : ds.Tables[0].Rows[0]["ToDaySyncTime2"].ToString();
            obj.EnableTime3 = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["EnableTime3"].ToString()) ? 0 :Convert.ToInt32( ds.Tables[0].Rows[0]["EnableTime3"].ToString());
            obj.ToDaySyncTime3 = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ToDaySyncTime3"].ToString()) ? "0" : ds.Tables[0].Rows[0]["ToDaySyncTime3"].ToString();
            obj.LastAutoSyncTime = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString()) ? "" : ds.Tables[0].Rows[0]["LastAutoSyncTime"].ToString();
            obj.AutoAsyncErrCount = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["AutoAsyncErrCount"].ToString()) ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["AutoAsyncErrCount"]);
            obj.YLastAutoSyncTime = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["YLastAutoSyncTime"].ToString()) ? "" : ds.Tables[0].Rows[0]["YLastAutoSyncTime"].ToString();
            obj.YAutoAsyncErrCount = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["YAutoAsyncErrCount"].ToString()) ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0]["YAutoAsyncErrCount"]);
            // The fallback 3 matches the initializer on WxAttCardBasicDto.OpenCheckinDataType, so
            // a null column and an unset DTO agree.
            obj.OpenCheckinDataType = string.IsNullOrEmpty(ds.Tables[0].Rows[0]["OpenCheckinDataType"].ToString()) ?3: Convert.ToInt32(ds.Tables[0].Rows[0]["OpenCheckinDataType"]);
            return obj;
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        public void WriteLog(string userList,string errCode,string errMsg,string time,string userId,string acquisitionType,string corpid)
        {
            // userList, time and errMsg are folded into one ErrMsg text; for example "u1", "t" and
            // "m" give "userList:u1,time:t,Msg:m".
            string sqlerrmsg = "userList:" + userList + ",time:" + time+ ",Msg:"+errMsg;
            THRDAL hhr = new THRDAL();
            THRCommand com = new THRCommand("Insert WxAttCardlog(AcquisitionType,ErrCode,ErrMsg,OpDate,OpName,CorpId)values(@AcquisitionType,@ErrCode,@ErrMsg,@OpDate,@OpName,@CorpId)");
            com.Parameters.Add("@AcquisitionType", SqlDbType.VarChar, 50).Value = acquisitionType;
            com.Parameters.Add("@ErrCode", SqlDbType.VarChar,10).Value = errCode;
            com.Parameters.Add("@ErrMsg", SqlDbType.VarChar, 5000).Value = sqlerrmsg;
            com.Parameters.Add("@OpDate", SqlDbType.DateTime).Value = DateTime.Now;
            com.Parameters.Add("@OpName", SqlDbType.VarChar, 50).Value = userId;
            com.Parameters.Add("@CorpId", SqlDbType.VarChar, 100).Value = corpid;
            try
            {
                // On a failed insert the connection is rolled back and LastException is rethrown,
                // so the failure reaches the caller; Close runs in finally either way.
                if (!hhr.ExecuteNonQuery(com))
                {
                    hhr.RollBack();
                    throw hhr.LastException;
                }
            }
            finally
            {
                hhr.Close();
            }
        }

        /// <summary>
        /// 插入wx_card表
        /// </summary>
        public void InsertWxCard(List<CardResultDtoInfo> input,string userId,string corpid)
        {
            THRDAL hhr = new THRDAL();

            // The IF NOT EXISTS guard lets the same period be loaded again: a record with the same
            // CheckinTime, UserId and CheckinType is skipped when the stored CorpId matches or is
            // NULL.
            THRCommand com = new THRCommand("IF NOT EXISTS(SELECT 1 FROM Wx_Card WHERE CheckinTime=@CheckinTime And UserId=@UserId And CheckinType=@CheckinType And (CorpId=@CorpId OR CorpId IS NULL )) " +
                                                                                 "BEGIN Insert Wx_Card(UserId,ExceptionType,CheckinTime,CheckinType,LocationTitle,LocationDetail,Notes,OpDate,OpName,CorpId)values(@UserId,@ExceptionType,@CheckinTime,@CheckinType,@LocationTitle,@LocationDetail,@Notes,@OpDate,@OpName,@CorpId) End ");

            // Parameters are declared once with their types and sizes, and only their values
            // change for each item, so one command serves the whole list.
            com.Parameters.Add("@UserId",SqlDbType.VarChar,50);
            com.Parameters.Add("@ExceptionType",SqlDbType.VarChar,50);
            com.Parameters.Add("@CheckinTime",SqlDbType.DateTime);
            com.Parameters.Add("@CheckinType",SqlDbType.VarChar,50);
            com.Parameters.Add("@LocationTitle",SqlDbType.VarChar,50);
            com.Parameters.Add("@LocationDetail",SqlDbType.VarChar,500);
            com.Parameters.Add("@Notes",SqlDbType.VarChar,500);
            com.Parameters.Add("@OpDate",SqlDbType.DateTime);
            com.Parameters.Add("@OpName",SqlDbType.VarChar,50);
            com.Parameters.Add("@CorpId",SqlDbType.VarChar,100);
            // A null list throws NullReferenceException here; an empty list inserts nothing.
            foreach (var item in input)
            {
                com.Parameters["@UserId"].Value = item.userid;
                com.Parameters["@ExceptionType"].Value =item.exception_type;
                // checkin_time is an int, passed as its decimal text; ConvertToTime decides from
                // its digit count how to read it.
                com.Parameters["@CheckinTime"].Value = ConvertToTime(item.checkin_time.ToString());
                com.Parameters["@CheckinType"].Value =item.checkin_type;
                com.Parameters["@LocationTitle"].Value =string.IsNullOrEmpty(item.location_title)? "": item.location_title;
                com.Parameters["@LocationDetail"].Value =string.IsNullOrEmpty(item.location_detail) ? "" : item.location_detail;
                com.Parameters["@Notes"].Value =string.IsNullOrEmpty(item.notes) ? "" : item.notes;
                com.Parameters["@OpDate"].Value =DateTime.Now;
                com.Parameters["@OpName"].Value =userId;
                com.Parameters["@CorpId"].Value =corpid;
                try
                {
                    // A failed row is logged with code "999" and the loop moves on instead of
                    // stopping; the record's checkin_type goes in as the log's acquisition type.
                    if (!hhr.ExecuteNonQuery(com))
                    {
                        this.WriteLog(item.userid, "999", "数据写入出错", item.checkin_time.ToString(), userId,item.checkin_type, corpid);
                    }
                }
                finally
                {
                    hhr.Close();
                }

            }
        }


        /// <summary>  
        /// 将Unix时间戳（秒或毫秒）转换为本地DateTime  
        /// </summary>  
        /// <param name="timeStamp">时间戳</param>  
        /// <returns>DateTime</returns>  
        private DateTime ConvertToTime(string timeStamp)
        {
            // DateTime.Now is the result for empty or unparsable input, so a bad timestamp is
            // stored as the time of conversion rather than rejected.
            DateTime dateTimeStart = DateTime.Now;
            if (string.IsNullOrEmpty(timeStamp))
            {
                return dateTimeStart;
            }

            try
            {
                // The Unix epoch shifted to the local time zone; adding the elapsed span to it
                // gives a local time directly.
                DateTime dateTimeStart1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
                long lTime;
                // A 10-digit string is read as seconds: seven appended zeros multiply by 10^7
                // ticks per second, so "1600000000" becomes 16000000000000000 ticks. Any other
                // length is read as milliseconds, where four zeros multiply by 10^4 ticks.
                if (timeStamp.Length.Equals(10))
                {
                    lTime = long.Parse(timeStamp + "0000000");
                }
                else
                {
                    lTime = long.Parse(timeStamp + "0000");
                }
         
                TimeSpan toNow = new TimeSpan(lTime);
                dateTimeStart = dateTimeStart1.Add(toNow);
            }
            catch (Exception) {

                // Non-numeric text, or a value too large for long or for DateTime, lands here and
                // returns DateTime.Now.
                return dateTimeStart;

            }

            return dateTimeStart;
        }

        public  long ConvertDateTimeToInt(DateTime time)
        {

            DateTime dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            // Dividing the tick difference by 10,000,000 ticks per second gives whole Unix
            // seconds; integer division drops the fraction, and a time before the local epoch
            // gives a negative value.
            long lTime = (time.Ticks - dateTimeStart.Ticks) / 10000000; //除10000000调整为10位

            return lTime;
        }

        //调用存储过程处理打卡数据
        public void WxCardToKCard(string beginTime, string endTime)
        {
            THRCommand com = new THRCommand();
            // The command type must be set to StoredProcedure so that CommandText is taken as a
            // procedure name, not as SQL text.
            com.SqlCommand.CommandType = CommandType.StoredProcedure;
            com.CommandText = "SP_WxReciveData";
            com.Parameters.AddWithValue("@begin_time", beginTime);
            com.Parameters.AddWithValue("@end_time", endTime);
            THRDAL hhr = new THRDAL();
            try
            {
                // Same failure handling as WriteLog: roll back, rethrow LastException, and always
                // Close.
                if (!hhr.ExecuteNonQuery(com))
                {
                    hhr.RollBack();
                    throw hhr.LastException;
                }
            }
            finally
            {
                hhr.Close();
            }
        }

        /// <summary>
        /// 判断结束日期是否超过开始日期一个月
        /// </summary>
        public bool CompareDate(string jobDateFrom, string jobDateTo)
        {
            // Formatting to yyyy-MM-dd and parsing back drops the time of day, so only calendar
            // dates are compared; unparsable input throws FormatException.
            DateTime bdate = Convert.ToDateTime(Convert.ToDateTime(jobDateFrom).ToString("yyyy-MM-dd"));
            DateTime edate = Convert.ToDateTime(Convert.ToDateTime(jobDateTo).ToString("yyyy-MM-dd"));
            // The result is true only when the end date is strictly later than the start plus one
            // month, so an end exactly one month after the start gives false; AddMonths clamps a
            // start on the 31st to the next month's last day.
            bdate = bdate.AddMonths(1);
            if (bdate < edate)
            {
                return true;
            }
            return false;
        }
    }
}
