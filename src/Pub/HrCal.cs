/*
 * Keeps rows of WebAutoCalculate, each holding a SQL statement in Expression. The id constructor
 * loads one row; InsertCal, UpdateCal, CalAutoSetting and DeleteCal write rows, and GetCalList
 * reads many. ExecuteCal runs Expression for a user and ANDs on that user's row filter when
 * RightControl is positive and BaseTable is set; its second overload first fills parameters kept
 * in the SqlParams column. CheckTimingCal is the scheduled path: for each row with CalAuto 1 it
 * loads the row, and ExecTimingCal tests CalCycle, CalTime and LastTime, runs the statement when
 * due and stamps LastTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using MyHRDAL;
using TelleLia.DBObject;
using TelleLia.Rpt;
using TelleLia.HrLog;

namespace TelleLia.Pub
{
	public class HrCal
	{
		/// <summary>
		/// Only rows stored with CalAuto 1 are picked up by CheckTimingCal.
		/// </summary>
		public int CalAuto;
		/// <summary>
		/// Chooses the due test in ExecTimingCal: 1 yearly, 2 monthly, 3 weekly, 4 daily, 5 at an
		/// hour and minute. Any other value, the default 0 included, skips the test, so the
		/// statement runs on every check.
		/// </summary>
		public int CalCycle;
		/// <summary>
		/// Read according to CalCycle: "month/day" such as "3/15" for 1, a day of the month for 2,
		/// a weekday number with Sunday 0 for 3, an hour for 4, and "hour,minute" such as "8,30"
		/// for 5. int.Parse throws on a part that is not a number.
		/// </summary>
		public string CalTime;
		/// <summary>
		/// Time of the last scheduled run; ExecTimingCal compares it with now so that each period
		/// runs once.
		/// </summary>
		public DateTime LastTime;
		public string BaseTable;
		public int CalId;
		public string CalName;
		public string Expression;
		public string ModuleId;
		/// <summary>
		/// When above zero and BaseTable is set, ExecuteCal restricts the statement with the
		/// caller's table filter.
		/// </summary>
		public int RightControl;
		public HrCal()
		{
			this.CalId = -1;
			this.CalName = String.Empty;
			this.ModuleId = String.Empty;
			this.BaseTable = String.Empty;
			this.Expression = String.Empty;
			this.RightControl = 1;
			this.CalCycle = 0;
			this.CalTime = String.Empty;
			// One year back, so an object whose stored LastTime is NULL never looks as if it
			// already ran this day, month or year.
			this.LastTime =  DateTime.Now.AddYears(-1);
			this.CalAuto = 0;
		}
		/// <summary>
		/// Defaults are set before the query so that a missing row or NULL columns leave them in
		/// place. Name survives only when no row is found, because column 1 is copied without a
		/// NULL check, and a NULL there becomes an empty string.
		/// </summary>
		public HrCal(int id, string Name="")
		{
			this.CalId = id;
			this.CalName = Name;
	        this.ModuleId = String.Empty;
	        this.BaseTable = String.Empty;
	        this.Expression = String.Empty;
	        this.RightControl = 1;
	        this.CalCycle = 0;
	        this.CalTime = String.Empty;
	        this.LastTime =  DateTime.Now.AddYears(-1);
	        this.CalAuto = 0;
	         // The reads below go by column ordinal, so this column order must not change.
	         THRCommand MyCmd = new MyHRDAL.THRCommand("select CalId,CalName,ModuleId,BaseTable,Expression,RightControl,CalCycle,CalTime,LastTime,CalAuto from WebAutoCalculate  where CalId=@CalId");
	        MyCmd.Parameters.AddWithValue("@CalId", id);
			THRDAL MyDAL=new THRDAL();
			IDataReader dr =MyDAL.ExecuteReader(MyCmd);
			if ( dr != null)
			{
				if (dr.Read())
				{
					this.CalName = dr[1].ToString();
					if (!dr.IsDBNull(2))
					{
						this.ModuleId = dr[2].ToString();
                    }
					if (!dr.IsDBNull(3))
					{
						this.BaseTable = dr[3].ToString();
                    }
					if (!dr.IsDBNull(4))
					{
						this.Expression = dr[4].ToString();
                    }
					if (!dr.IsDBNull(5))
					{
						this.RightControl = Int32.Parse(dr[5].ToString());
					}
					if (!dr.IsDBNull(6))
					{
						this.CalCycle = Int32.Parse(dr[6].ToString());
					}
					if (!dr.IsDBNull(7))
					{
						this.CalTime = dr[7].ToString();
					}
					if (!dr.IsDBNull(8))
					{
						// LastTime is parsed from the value's string form with Convert.ToDateTime,
						// which uses the current culture.
						this.LastTime = Convert.ToDateTime(dr[8].ToString());
					}
					if (!dr.IsDBNull(9))
					{
						this.CalAuto = Int32.Parse(dr[9].ToString());
					}
				}
				dr.Close();
			}
			// The DAL is closed whether or not a reader or a row came back.
			MyDAL.Close();
		}
		public bool InsertCal()
		{
			// Name, module and expression are required; when any is empty nothing is written and
			// false is returned. The schedule fields are not part of the insert, and CalId is
			// neither sent nor read back, so this object keeps its CalId.
			if (this.CalName==String.Empty || this.ModuleId==String.Empty || this.Expression == String.Empty)
			{
				return false;
			}
			string strSql = "insert into WebAutoCalculate(CalName,ModuleId,BaseTable,Expression,RightControl)";
			strSql = strSql + " values(@CalName,@ModuleId,@BaseTable,@Expression,@RightControl)";
			THRCommand MyCmd = new THRCommand(strSql);
			MyCmd.Parameters.AddWithValue("@CalName", this.CalName);
			MyCmd.Parameters.AddWithValue("@ModuleId", this.ModuleId);
			MyCmd.Parameters.AddWithValue("@BaseTable", this.BaseTable);
			MyCmd.Parameters.AddWithValue("@Expression", this.Expression);
			MyCmd.Parameters.AddWithValue("@RightControl", this.RightControl);
			THRDAL MyDAL = new THRDAL();
			return MyDAL.ExecuteNonQuery(MyCmd);
		}

		/// <summary>
		/// Returns false without running anything, and without touching message, when the module
		/// has no WebFuncFrame entry of that function name; otherwise returns the result of running
		/// the statement.
		/// </summary>
		public bool ExecuteCal(int UserId,ref string message,bool handleParam=false)
		{
			THRDAL MydDAL = new THRDAL();
			HrUserFun hr_fun = new HrUserFun(UserId);
			THRCommand funCmd = new THRCommand("select Func_Code from WebFuncFrame where Func_Name='自动计算' and ModuleId=@ModuleId");
			funCmd.Parameters.AddWithValue("@ModuleId", this.ModuleId);
			object obDBFunID =MydDAL.ExecuteScalar(funCmd);
			if (obDBFunID == null)
			{
				return false;
			}
			// With handleParam false the trimmed text runs as it is; the other overload passes
			// false because it has already substituted its parameters.
			string sqlText = this.Expression.Trim();
			if(handleParam)
			{
				sqlText = HrSqlFun.HandleParamSql(sqlText,UserId.ToString());
			}
			if (this.RightControl > 0 && this.BaseTable != String.Empty)
			{
				// The filter key is Func_Code followed by CalId as text; for example, code 12 and
				// CalId 7 give "127".
				string strFilterSql = hr_fun.GetTableFilterSql(this.BaseTable, obDBFunID.ToString()+this.CalId.ToString());
				// the statement's own WHERE: the last one outside brackets
				string upperSql = sqlText.ToUpper();
				// The scan keeps a bracket depth and remembers the last " WHERE " seen at depth 0,
				// so a WHERE inside a subquery is passed over. In "update T set a=(select max(b)
				// from U where c=1) where d>0" the inner WHERE sits at depth 1 and the outer one
				// is chosen. The match is on the exact seven characters space, WHERE, space.
				int whereIndex = -1;
				for (int i = 0, depth = 0; i < upperSql.Length; i++)
				{
					if (upperSql[i] == '(') depth++;
					else if (upperSql[i] == ')') depth--;
					else if (depth == 0 && string.CompareOrdinal(upperSql, i, " WHERE ", 0, 7) == 0) whereIndex = i;
				}
				if (whereIndex > 0)
				{
					// The statement's own condition is bracketed before the filter is ANDed on, so
					// an OR in it cannot widen the rows: "where d>0 or e=1" becomes "where (d>0 or
					// e=1) and (filter)".
					sqlText = sqlText.Substring(0, whereIndex + 7) + "(" + sqlText.Substring(whereIndex + 7) + ") and (" + strFilterSql + ")";
				}
				else
				{
					// With no top-level WHERE the filter becomes the whole condition.
					sqlText = sqlText + " where " + strFilterSql;
				}
			}
            bool blTrue = MydDAL.ExecuteNonQuery(sqlText);
            // The message of a failure comes from LastException; message is left unchanged when
            // there is none.
            if (MydDAL.LastException != null)
			{
                message = MydDAL.LastException.Message;
			}
			return blTrue;
		}

        public bool ExecuteCal(int userId,string sqlParamValues,ref string message)
        {
            // Parameter definitions come from this row's SqlParams column and are matched to the
            // values by position.
            SqlPama[] pamas = GetSqlPamasBy(this.CalId);
            // Values are split on "|||" and applied in order; surplus values or definitions are
            // ignored. "10|||A" sets the first parameter to "10" and the second to "A".
            string[] values = sqlParamValues.Split(new string[]{"|||"},StringSplitOptions.None);
            for(int i = 0;i<values.Length && i<pamas.Length;i++)
                pamas[i].ParamValue = values[i];
            string expression = this.Expression;
            // Substitution works on a copy; when ReportClassBase.HandleParamSql reports false,
            // nothing runs and message is untouched.
            if(!new TelleLia.Rpt.ReportClassBase().HandleParamSql(ref expression,pamas,null,userId.ToString()))
                return false;
            // Expression holds the substituted text only for the nested call and is put back
            // afterwards, so the object keeps the template.
            string temp = this.Expression;
            this.Expression = expression;
            bool result = this.ExecuteCal(userId,ref message,false);
            this.Expression = temp;
            return result;
        }

		public bool DeleteCal(int Id)
		{
			// Deletes the row given by Id, not this object's CalId.
			string strSql = "delete WebAutoCalculate where CalId=" + Id.ToString() ;
			THRDAL MyDAL=new THRDAL();
			return MyDAL.ExecuteNonQuery(strSql);
		}
		#region  定时计算

		/// <summary>
		/// 判定是否到了定时计算的时间
		/// </summary>
		public static void CheckTimingCal()
		{
			THRDAL MydDAL = new THRDAL();
			string strCalId;
			string strCalName;
			// Only rows with CalAuto 1 are read. Each is then reloaded in full through the id
			// constructor, one extra query per row, before its schedule is checked.
			DataView dv_param = MydDAL.ExecuteWithQuery("select CalId,CalName from WebAutoCalculate where CalAuto=1").Tables[0].DefaultView;
			foreach(DataRowView drv in dv_param)
			{
				// An exception for one row is saved to that row's ErrorInfo and logged, and the
				// loop goes on with the next row. Errors thrown while testing the schedule, such
				// as a CalTime that does not parse, end up here, because ExecTimingCal catches
				// only around running the statement.
				try
				{
					strCalId = drv["CalId"].ToString();
					strCalName = drv["CalName"].ToString();
					TelleLia.Pub.HrCal hr_cal = new HrCal(Convert.ToInt32(strCalId),strCalName);
					hr_cal.ExecTimingCal();		
				}
				catch(Exception e)
				{
                    DoSaveModuleCalErrorInfo(e.Message,Convert.ToInt32(drv["CalId"]),drv["CalName"].ToString());
					HrLogClass.WriteLog(string.Format("Error:CalId:{0}:{1}",drv["CalId"],e.Message),"HrCal");
				}
			}
		}
        private static void DoSaveModuleCalErrorInfo(string message,int CalId,string CalName)
        {
            // The error text is stored on the row with a fixed operator name; the parameters are
            // limited to 1000 and 100 characters.
            THRCommand cmd = new THRCommand("update WebAutoCalculate set ErrorInfo=@ErrorInfo, OPName=@OPName where CalId=@CalId");
			cmd.Parameters.Add("@ErrorInfo", SqlDbType.VarChar, 1000).Value =message;
            cmd.Parameters.Add("@OPName", SqlDbType.VarChar, 100).Value ="定时计算服务";
			cmd.Parameters.Add("@CalId", SqlDbType.Int).Value = CalId;
			THRDAL MyDAL = new THRDAL();
            MyDAL.ExecuteNonQuery(cmd);
            // The alarm setting is read from the database on every error. When it is on, the
            // AutoCalErrorAlarm procedure gets the id, name, message and current time.
            if (GetEnableErrorAlarm() == true)
            {
                cmd = new THRCommand("Exec AutoCalErrorAlarm @CalId,@CalName,@ErrorInfo,@ErrorTime");
                cmd.Parameters.Add("@CalId", SqlDbType.Int).Value = CalId;
                cmd.Parameters.Add("@CalName", SqlDbType.VarChar, 100).Value =CalName;
			    cmd.Parameters.Add("@ErrorInfo", SqlDbType.VarChar, 1000).Value =message;
                cmd.Parameters.Add("@ErrorTime", SqlDbType.DateTime).Value = System.DateTime.Now;
                MyDAL.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// 是否启用邮箱提醒
        /// </summary>
        /// <returns></returns>
        private static bool GetEnableErrorAlarm()
        {
            THRCommand cmd = new THRCommand("select EnableErrorAlarm from AutoCalParas where ParaName='默认'");
            THRDAL MyDAL = new THRDAL();
            object obj = MyDAL.ExecuteScalar(cmd);
            // No row, NULL or 0 mean the alarm is off; any other number turns it on.
            if (obj == null || obj == DBNull.Value)
            {
                return false;
            }
            else if(Convert.ToInt32(obj)==0)
            {
                return false;
            }
            return true;
        }
		#endregion	
		
		#region  -- GetCalList
		/// <summary>
		/// 返回模块对应的自动计算列表
		/// </summary>
		/// <param name="strModuleId"></param>
		/// <returns></returns>
		public static HrCal[] GetCalList(string strModuleId)
		{
			// Only six columns are read, so the schedule fields of each returned object keep the
			// defaults of the parameterless constructor.
			string strSql = "select CalId,CalName,ModuleId,BaseTable,Expression,RightControl from WebAutoCalculate ";
			// An empty module id returns every row; @ModuleId is added anyway and the query text
			// simply does not use it.
			if(strModuleId.Length> 0)
			{
				strSql = strSql + " where ModuleId=@ModuleId";
            }
            THRCommand MyCmd = new THRCommand(strSql);
            MyCmd.Parameters.AddWithValue("@ModuleId", strModuleId);
            THRDAL MyDAL=new THRDAL();
			IDataReader dr =MyDAL.ExecuteReader(MyCmd);
			List<HrCal> sysList = new List<HrCal>();
			while ( dr.Read())
			{
				HrCal sys=new HrCal();
				sys.CalId = Int32.Parse(dr[0].ToString());
				sys.CalName = dr[1].ToString();
				if (!dr.IsDBNull(2))
				{
					sys.ModuleId = dr[2].ToString();
                }
				if (!dr.IsDBNull(3))
				{
					sys.BaseTable = dr[3].ToString();
                }
				if (!dr.IsDBNull(4))
				{
					sys.Expression = dr[4].ToString();
                }
				if (!dr.IsDBNull(5))
				{
					sys.RightControl = Int32.Parse(dr[5].ToString());
				}
				sysList.Add(sys);
			}
			dr.Close();
			MyDAL.Close();
			HrCal[] result=new HrCal[sysList.Count];
			for(int i=0;i < sysList.Count;i++)
				result[i] =sysList[i];
			return result;
		}
		#endregion

		public bool UpdateCal()
		{
			// Same required fields as InsertCal. The schedule columns are left alone here and are
			// written by CalAutoSetting.
			if (this.CalName==String.Empty || this.ModuleId==String.Empty || this.Expression == String.Empty)
			{
				return false;
			}
			THRCommand MyCmd = new THRCommand("update WebAutoCalculate set  CalName=@CalName,ModuleId=@ModuleId,BaseTable=@BaseTable,Expression=@Expression,RightControl=@RightControl where CalId=@CalId");
			MyCmd.Parameters.Add("@CalName", SqlDbType.VarChar, 100).Value = this.CalName;
			MyCmd.Parameters.AddWithValue("@ModuleId", this.ModuleId);
			MyCmd.Parameters.AddWithValue("@BaseTable", this.BaseTable);
			MyCmd.Parameters.AddWithValue("@Expression", this.Expression);
			MyCmd.Parameters.AddWithValue("@RightControl", this.RightControl);
			MyCmd.Parameters.AddWithValue("@CalId", this.CalId);
			THRDAL MyDAL = new THRDAL();
			return MyDAL.ExecuteNonQuery(MyCmd);
		}

		public void ExecTimingCal()
		{
            DateTime nowTime = DateTime.Now;
            int index;
            int month;
            int day;
            string[] times;
            // Each case returns early when the statement is not due; leaving the switch means it
            // runs now. LastTime keeps a due slot from running twice when checks repeat.
            switch (this.CalCycle)
            {
                case 1:  //每年
                    // "3/15" gives month 3 and day 15, so the statement runs on 15 March, and only
                    // when LastTime lies in an earlier year.
                    index = this.CalTime.IndexOf("/");
                    if (index < 0)
                    {
                        return;
                    }
                    month = int.Parse(this.CalTime.Substring(0, index));
                    day = int.Parse(this.CalTime.Remove(0, index + 1));
                    if (nowTime.Month != month || nowTime.Day != day)
                    {
                        return;
                    }
                    if (this.LastTime.Year == nowTime.Year) 
                    {
                        return;
                    }
                    break;

                case 2:  //每月
                    // With CalTime "15" it runs on the 15th, once per calendar month as judged by
                    // LastTime's year and month.
                    if (int.Parse(this.CalTime) != nowTime.Day)
                    {
                        return;
                    }
                    if (this.LastTime.Year == nowTime.Year && this.LastTime.Month == nowTime.Month)
                    {
                        return;
                    }
                    break;
                case 3: //每周
                    // Runs at most once a day. The weekday is numbered Monday 1 to Saturday 6 and
                    // Sunday 0, and that number must equal CalTime.
                    if (this.LastTime.Date == nowTime.Date)
                    {
                        return;
                    }
                    int intWeek = 0;
                    switch (nowTime.DayOfWeek.ToString())
                    {
                        case "Monday":
                            intWeek = 1;
                            break;
                        case "Tuesday":
                            intWeek = 2;
                            break;
                        case "Wednesday":
                            intWeek = 3;
                            break;
                        case "Thursday":
                            intWeek = 4;
                            break;
                        case "Friday":
                            intWeek = 5;
                            break;
                        case "Saturday":
                            intWeek = 6;
                            break;
                        case "Sunday":
                            intWeek = 0;
                            break;
                        default:
                            intWeek = 0;
                            break;
                    }
                    if (int.Parse(this.CalTime) != intWeek)
                    {
                        return;
                    }
                    break;
                case 4: //每天
                    if (this.LastTime.Date == nowTime.Date)
                    {
                        return;
                    }
                    // With CalTime "8" the first check during the 8 o'clock hour runs it, and the
                    // LastTime date keeps it from running again that day.
                    if (int.Parse(this.CalTime) != nowTime.Hour)
                    {
                        return;
                    }
                    break;
                case 5: //指定时间
                    if (this.LastTime.Date == nowTime.Date)
                    {
                        return;
                    }
                    times = this.CalTime.Split( ',');
                    // With "8,30" a check at 8:20 waits and one at 8:35 runs. From 9:00 the hour
                    // no longer matches, so a day with no check between 8:30 and 8:59 is skipped.
                    if (int.Parse(times[0]) != nowTime.Hour || int.Parse(times[1]) > nowTime.Minute)
                    {
                        return;
                    }
                    break;
            }

            THRDAL dal = new THRDAL();
            try
            {
                HrLogClass.WriteLog("CalName:"+CalName+"开始执行", "HrCal");
                // With an empty Expression nothing runs and LastTime stays unchanged.
                if (this.Expression.Length > 0)
                {
                    string sqlText = Expression;
                    // Parameters are filled for the user code "-99", the value HrConst names
                    // StrSystemAdminCode.
                    sqlText = HrSqlFun.HandleParamSql(sqlText, "-99");
                    if (!dal.ExecuteNonQuery(sqlText))
                    {
                        // A failed statement's message goes to ErrorInfo, yet LastTime is still
                        // updated below, so the statement is not retried until its next due slot.
                        DoSaveModuleCalErrorInfo(dal.LastException.Message,this.CalId,this.CalName);
                    }
                    THRCommand cmd = new THRCommand("update WebAutoCalculate set LastTime=@LastTime where CalId=@CalId");
                    // LastTime is written as text in the fixed form yyyy-MM-dd HH:mm:ss.
                    cmd.Parameters.AddWithValue("@LastTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    cmd.Parameters.AddWithValue("@CalId", this.CalId);
                    dal.ExecuteNonQuery(cmd);
                }
            }
            catch (Exception e)
            {
                // Exceptions here are only logged, not written to ErrorInfo.
                HrLogClass.WriteLog(string.Format("Error:CalId:{0}:{1}", this.CalId,e.Message),"HrCal");
            }
		}

		#region  -- 设置自动计算
		/// <summary>
		/// 设置定时计算
		/// </summary>
		/// <returns></returns>
		public bool CalAutoSetting()
		{
			// Saving the schedule also writes this object's LastTime, so it decides which periods
			// count as already run; the year-old default of a new object lets the next due slot
			// run.
			string strSql="update WebAutoCalculate set CalCycle=@CalCycle,CalTime=@CalTime,LastTime=@LastTime,CalAuto=@CalAuto where CalId=@CalId";
			THRCommand MyCmd = new THRCommand(strSql);
			MyCmd.Parameters.AddWithValue("@CalCycle", this.CalCycle);
			MyCmd.Parameters.AddWithValue("@CalTime", this.CalTime);
			// LastTime is sent as text in the current culture's format, unlike the fixed format
			// written by ExecTimingCal.
			MyCmd.Parameters.AddWithValue("@LastTime", this.LastTime.ToString());
			MyCmd.Parameters.AddWithValue("@CalAuto", this.CalAuto);
			MyCmd.Parameters.AddWithValue("@CalId", this.CalId);
			THRDAL MyDAL = new THRDAL();
			return MyDAL.ExecuteNonQuery(MyCmd);
		}
		#endregion

        public static TelleLia.Rpt.SqlPama[] GetSqlPamasBy(int calId)
        {
            THRCommand cmd = new THRCommand("select SqlParams from WebAutoCalculate where CalId=@CalId");
            cmd.Parameters.AddWithValue("@CalId",calId);
            // A NULL SqlParams column becomes an empty string here and so an empty array.
            return GetSqlPamasFrom(new THRDAL().ExecuteScalar(cmd).ToString());
        }

        /// <summary>
        /// Parses "count;&lt;PARAM&gt;…&lt;/PARAM&gt;&lt;PARAM&gt;…&lt;/PARAM&gt;" and hands each
        /// block's inner text to SqlPama.StringToParam.
        /// "2;&lt;PARAM&gt;a&lt;/PARAM&gt;&lt;PARAM&gt;b&lt;/PARAM&gt;" gives count 2, then "a",
        /// then "b".
        /// </summary>
        public static TelleLia.Rpt.SqlPama[] GetSqlPamasFrom(string sqlParamsString)
        {
            if(string.IsNullOrEmpty(sqlParamsString))
                return new TelleLia.Rpt.SqlPama[]{};
            int index = sqlParamsString.IndexOf(";");
            int pamaCount = int.Parse(sqlParamsString.Substring(0,index));
            // The count and its semicolon are removed so the loop sees only the blocks.
            sqlParamsString = sqlParamsString.Remove(0,index + 1);
            SqlPama[] pamas = new SqlPama[pamaCount];
            for(int i = 0;i<pamaCount;i++)
            {
                index = sqlParamsString.IndexOf("<PARAM>");
                int lastIndex = sqlParamsString.IndexOf("</PARAM>");
                // When the blocks run out before the count is reached, the loop stops and the
                // remaining array entries stay null.
                if(index < 0 || lastIndex < index) break ;
                pamas[i] = SqlPama.StringToParam(sqlParamsString.Substring(index + "<PARAM>".Length,lastIndex - index - "<PARAM>".Length));
                // The block just read is removed so the next IndexOf finds the following one.
                sqlParamsString = sqlParamsString.Remove(index,lastIndex - index + "</PARAM>".Length);
            }
            return pamas;
        }

        public static bool UpdateCalculateFor(int calId, string sqlParams)
        {
            // Stores the string unchanged; it has to be in the form GetSqlPamasFrom parses.
            THRCommand cmd = new THRCommand("update WebAutoCalculate set SqlParams=@SqlParams where CalId=@CalId");
            cmd.Parameters.AddWithValue("@CalId", calId);
            cmd.Parameters.AddWithValue("@SqlParams",sqlParams);
            return new THRDAL().ExecuteNonQuery(cmd);
        }
    }
}
