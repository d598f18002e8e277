/*
 * Manages the personnel change queue in EmpChangeLog, where each row has a CHGTYPE, an employee
 * key A0188 and a 30-character LOGFLAG in which ApplyLogItem writes one status digit at the
 * position of each module. InsertLog creates rows whose flag is thirty '0' characters.
 * GetLogDataList counts rows per CHGTYPE, and GetEmpLogList and GenerateLogsSql select rows,
 * either by the module's flag digit or, for a pay set, by comparing the log with the gz_patsetdata
 * table named after Patbm and with GZ_ChangeLog. For a pay set, ApplyLogItem adds or removes pay
 * set rows and records the outcome in GZ_ChangeLog.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using TelleLia.DBFun;
using TelleLia.Pub;
using MyHRDAL;
using System.Data.Common;
using TelleLia.Pay;

namespace TelleLia.Emp
{
    /// <summary>
    /// 人员异动日志
    /// </summary>
    public class EmpLog
    {
        /// <summary>
        /// 日志生成时间
        /// </summary>
        private DateTime _dteCreateOn;
        /// <summary>
        /// 触发日志的个人ID
        /// </summary>
        private int _iEmployeeID;
        /// <summary>
        /// 日志ID
        /// </summary>
        private int _iLogID;
        /// <summary>
        /// 操作员ID
        /// </summary>
        private int _iUserID;
        /// <summary>
        /// 日志类型
        /// </summary>
        private ChangeTypeEnum _logType;
        /// <summary>
        /// 触发日志的个人姓名
        /// </summary>
        private string _sEmployeeName;
        /// <summary>
        /// 触发日志的个人工号
        /// </summary>
        private string _sEmployeeNo;

        /// <summary>
        /// Writes (int)NoticeType into the 1-based LOGFLAG position ModuleId+1 of every listed log.
        /// For ModuleId "3" it keeps characters 1 to 3, inserts the digit, then appends from
        /// character 5 on, the same position GetLogDataList and GetEmpLogList read. ModuleId must
        /// parse as an int and LogIDList goes through ToIdList, so bad input throws before the
        /// update runs.
        /// </summary>
        public bool ApplyLogItem(string LogIDList, string ModuleId, ChangeNoticeTypeEnum NoticeType)
        {
            int iModuleId = int.Parse(ModuleId);
            StringBuilder StrBuilder = new StringBuilder(" update EmpChangeLog set LOGFLAG =  ");
            StrBuilder.AppendFormat(" substring(LOGFLAG,1,{0}) + '{2}' + substring(LOGFLAG,{1},30)", iModuleId, iModuleId + 2, (int)NoticeType);
            StrBuilder.AppendFormat(" where LogID in ({0})", ToIdList(LogIDList));
            return HrSqlHelper.ExecuteNonQuery(StrBuilder.ToString());
        }

        /// <summary>
        /// Same normalization as in EmpDoc: each comma-separated part is trimmed and parsed, so "4,
        /// 9" becomes "4,9", and an empty or non-integer part throws FormatException.
        /// </summary>
        private static string ToIdList(string idList)
        {
            string[] parts = idList.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// 应用指定的异动队列中的指定的异动项目,传一个人员工资档案人员列表这样效率会高一些
        /// </summary>
        /// <param name="LogIDList"></param>
        /// <param name="ModuleId"></param>
        /// <param name="Patbm"></param>
        /// <param name="LogType"></param>
        /// <param name="NoticeType"></param>
        /// <returns></returns>
        public bool ApplyLogItem(string LogIDList, string ModuleId, string Patbm, ChangeTypeEnum LogType, ChangeNoticeTypeEnum NoticeType)
        {
            // Builds one batch for pay set Patbm and runs it in a single ExecuteNonQuery: pay set
            // changes first, then the GZ_ChangeLog records. The order matters, because the pay set
            // statements join EmpChangeLog by LogID, and the Apply branch later deletes those same
            // EmpChangeLog rows in the batch.
            LogIDList = ToIdList(LogIDList);
            StringBuilder stringBuilder = new StringBuilder();

            if (NoticeType == ChangeNoticeTypeEnum.Apply)
            {
                switch (LogType)
                {
                    // Delete removes the pay set rows of the logged employees, further limited by
                    // PayConst.NotOneApproveCondition.
                    case ChangeTypeEnum.Delete:
                        stringBuilder.Append("delete from gz_patsetdata" + Patbm + " from EmpChangeLog where gz_patsetdata" + Patbm + ".A0188 = EmpChangeLog.A0188 and EmpChangeLog.LogID" +
                            " in (" + LogIDList + ") and " + PayConst.NotOneApproveCondition);
                        break;
                    // Add and Resume insert one pay set row per matching log, copying period, A_id
                    // and pay set code from Gz_stat and department fields from A01.
                    case ChangeTypeEnum.Add:
                        stringBuilder.Append("insert into gz_patsetdata" + Patbm + "(patbm,gz_ym,A_id,A0188,Dept_code,A0191) select " +
                                "Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191 from A01,Gz_stat,EmpChangeLog " +
                                "where gz_stat.patbm = '" + Patbm + "' and A01.A0188 = EmpChangeLog.A0188 and " +
                                "EmpChangeLog.LogID in (" + LogIDList + ");");
                        break;
                    case ChangeTypeEnum.Resume:
                        stringBuilder.Append("insert into gz_patsetdata" + Patbm + "(patbm,gz_ym,A_id,A0188,Dept_code,A0191) select " +
                                "Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191 from A01,Gz_stat,EmpChangeLog " +
                                "where gz_stat.patbm = '" + Patbm + "' and A01.A0188 = EmpChangeLog.A0188 and " +
                                "EmpChangeLog.LogID in (" + LogIDList + ");");
                        break;
                }
            }

            if (NoticeType == ChangeNoticeTypeEnum.Cancel)
            {
                // Cancel only clears this pay set's GZ_ChangeLog records for these logs; the pay
                // set and EmpChangeLog stay untouched, whatever LogType is.
                stringBuilder.Append("delete from GZ_ChangeLog where LogType = 1 and Patbm = '" + Patbm + "' and LogID in(" + LogIDList + ")");
            }
            else
            {
                // Every other notice type writes one GZ_ChangeLog record per log. Apply records
                // State 0 and removes the log from EmpChangeLog. Any other value, such as Suspend,
                // records State 1 and keeps the log, which is what the Suspend queries look for.
                string[] tmpArr = LogIDList.Split(new char[] { ',' });
                foreach (string tmp in tmpArr)
                {
                    if (NoticeType == ChangeNoticeTypeEnum.Apply)
                    {
                        stringBuilder.Append("  insert into GZ_ChangeLog(LogType,LogID,Patbm,State) values(1," + tmp + ",'" + Patbm + "',0);\r\n");
                        // 审核就是要从异动表中删除生效的数据
                        stringBuilder.Append("  delete from EmpChangeLog where LogID=" + tmp);
                    }
                    else
                    {
                        stringBuilder.Append(" insert into GZ_ChangeLog(LogType,LogID,Patbm,State) values(1," + tmp + ",'" + Patbm + "',1);\r\n");
                    }
                }
            }

            // The whole batch is one command, and its success flag is the method's result.
            return HrSqlHelper.ExecuteNonQuery(stringBuilder.ToString());
        }

        /// <summary>
        /// 应用指定的异动队列中的指定的异动项目1,传一个人员工资档案人员列表这样效率会高一些
        /// </summary>
        /// <param name="LogIDList"></param>
        /// <param name="ModuleId"></param>
        /// <param name="Patbm"></param>
        /// <param name="LogType"></param>
        /// <param name="NoticeType"></param>
        /// <returns></returns>
        public bool ApplyLogItem(string LogIDList, string ModuleId, string Patbm, ChangeTypeEnum LogType, ChangeNoticeTypeEnum NoticeType, string strOperateA0188)
        {
            // Same flow as the overload without an operator, with three differences: Add and
            // Resume first check the pay set table for a C21gzlb column, Apply records
            // strOperateA0188 and the current date in GZ_ChangeLog, and applied logs are copied
            // into EmpChangeLogHistory before they are deleted.
            LogIDList = ToIdList(LogIDList);
            StringBuilder stringBuilder = new StringBuilder();
            if (NoticeType == ChangeNoticeTypeEnum.Apply)
            {
                switch (LogType)
                {
                    case ChangeTypeEnum.Delete:
                        stringBuilder.Append("delete from gz_patsetdata" + Patbm + " from EmpChangeLog where gz_patsetdata" + Patbm + ".A0188 = EmpChangeLog.A0188 and EmpChangeLog.LogID" +
                            " in (" + LogIDList + ") and " + PayConst.NotOneApproveCondition);
                        break;
                    case ChangeTypeEnum.Add:
                    case ChangeTypeEnum.Resume:
                        //判断是否存在指定字段，才能生成insert
                        THRDAL thrdalPatTable = new THRDAL();
                        // The physical table behind Patbm is read from gz_patset.PAT_TABLE; when
                        // no row or an empty value comes back, the method returns false before
                        // running any statement.
                        string sqlPattable = "Select PAT_TABLE from gz_patset where BM0000=@PatBM";
                        THRCommand cmPatTable = new MyHRDAL.THRCommand(sqlPattable);
                        cmPatTable.Parameters.Add("@PatBM", System.Data.SqlDbType.VarChar, 10).Value = Patbm;
                        object objPatTable = thrdalPatTable.ExecuteScalar(cmPatTable);
                        if (objPatTable == null || objPatTable.ToString().Length == 0)
                            return false;
                        // The column check is written per database type: MySQL, DM, and otherwise
                        // SQL Server syscolumns. Each query returns a row only when the column
                        // exists, so a non-null scalar means the column is present.
                        if (THRDAL.DBType == DBType.MySql)
                        {
                            sqlPattable = "SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema=DATABASE() AND Table_Name=@TableName AND Column_Name='C21gzlb';";
                        }
                        else if (THRDAL.DBType == DBType.DM)
                        {
                            sqlPattable = "SELECT 1 FROM ALL_TAB_COLUMNS WHERE owner=SF_GET_SCHEMA_NAME_BY_ID(CURRENT_SCHID) AND TABLE_NAME=@TableName AND COLUMN_NAME='C21gzlb';";
                        }
                        else
                        {
                            sqlPattable = "select name from syscolumns where id=object_id(@TableName) and name='C21gzlb'";
                        }
                        cmPatTable = new MyHRDAL.THRCommand(sqlPattable);
                        cmPatTable.Parameters.Add("@TableName", System.Data.SqlDbType.VarChar, 50).Value = objPatTable;
                        object obj = thrdalPatTable.ExecuteScalar(cmPatTable);

                        if (obj != null)
                        {
                            #region
                            // With the column present, the pay set row also receives Gz_stat.gzlb
                            // into C21gzlb; otherwise the same insert runs without it.
                            stringBuilder.Append("insert into gz_patsetdata" + Patbm + "(patbm,gz_ym,A_id,C21gzlb,A0188,Dept_code,A0191) select " +
                                "Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,GZ_Stat.gzlb,A01.A0188,A01.Dept_code,A01.A0191 from A01,Gz_stat,EmpChangeLog " +
                                "where gz_stat.patbm = '" + Patbm + "' and A01.A0188 = EmpChangeLog.A0188 and " +
                                "EmpChangeLog.LogID in (" + LogIDList + ");");
                            #endregion
                        }
                        else
                        {
                            #region
                            stringBuilder.Append("insert into gz_patsetdata" + Patbm + "(patbm,gz_ym,A_id,A0188,Dept_code,A0191) select " +
                                "Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191 from A01,Gz_stat,EmpChangeLog " +
                                "where gz_stat.patbm = '" + Patbm + "' and A01.A0188 = EmpChangeLog.A0188 and " +
                                "EmpChangeLog.LogID in (" + LogIDList + ");");
                            #endregion
                        }
                        break;
                }
            }

            if (NoticeType == ChangeNoticeTypeEnum.Cancel) // 这段代码的意思是把系统刚生成的异动清理掉，使之不影响薪资发放
            {
                stringBuilder.Append("delete from GZ_ChangeLog where LogType = 1 and Patbm = '" + Patbm + "' and LogID in (" + LogIDList + ")");
            }
            else
            {
                string[] tmpArr = LogIDList.Split(new char[] { ',' });
                foreach (string tmp in tmpArr)
                {
                    if (NoticeType == ChangeNoticeTypeEnum.Apply)
                    {
                        // strOperateA0188 is written unquoted, so it must be numeric text; the
                        // date is DateTime.Now.Date formatted by the current culture.
                        stringBuilder.Append(" insert into GZ_ChangeLog(LogType,LogID,Patbm,State,OperateA0188,OperateDate) values(1," + tmp + ",'" + Patbm + "',0," + strOperateA0188 + ",'" + DateTime.Now.Date.ToString() + "');\r\n");
                        // 审核就是要从异动表中删除生效的数据，并保存到历史表
                        stringBuilder.Append(" insert into EmpChangeLogHistory select * from EmpChangeLog where LogID=" + tmp + ";\r\n");
                        stringBuilder.Append(" delete from EmpChangeLog where LogID=" + tmp); 
                    }
                    else
                    {
                        stringBuilder.Append("insert into GZ_ChangeLog(LogType,LogID,Patbm,State) values(1," + tmp + ",'" + Patbm + "',1);\r\n");
                    }
                }
            }

            return HrSqlHelper.ExecuteNonQuery(stringBuilder.ToString());
        }

        /// <summary>
        /// 以指定的过滤条件取得日志数据列表
        /// </summary>
        /// <param name="ModuleId">记录的模块号</param>
        /// <param name="NoticeType">日志的状态类型</param>
        /// <returns>日志数据列表</returns>
        public EmpLogDataList GetLogDataList(string ModuleId, ChangeNoticeTypeEnum NoticeType)
        {
            // Counts the queue per CHGTYPE for rows whose LOGFLAG digit at position ModuleId+1
            // equals (int)NoticeType, the position ApplyLogItem writes; with ModuleId "0", for
            // example, the first character is tested.
            StringBuilder StrBuilder = new StringBuilder(" select CHGTYPE, count(CHGTYPE) from EmpChangeLog  ");
            StrBuilder.AppendFormat(" where substring(LOGFLAG, {0},1) ='{1}'", int.Parse(ModuleId) + 1, (int)NoticeType);
            StrBuilder.Append(" group by CHGTYPE ");
            EmpLogDataList rcDataList = new EmpLogDataList();
            THRDAL thrdal = new THRDAL();
            DbDataReader dataReader = thrdal.ExecuteReader(StrBuilder.ToString());
            while (dataReader.Read())
            {
                var rcItem = new EmpLogData();
                rcItem.AffectCount = dataReader.GetInt32(1);
                // CHGTYPE is read as a 16-bit integer and the count as a 32-bit one, so the column
                // types must match these getters.
                rcItem.LogType = (ChangeTypeEnum)dataReader.GetInt16(0);
                rcItem.LogTypeCaption = GetLogTypeLabel(rcItem.LogType);
                rcDataList.Add(rcItem);
            }
            dataReader.Close();
            thrdal.Close();
            return rcDataList;
        }

        /// <summary>
        /// 以指定的过滤条件取得日志数据列表,用于应用异动的时候获取数据
        /// </summary>
        /// <param name="ModuleId">记录的模块号</param>
        /// <param name="NoticeType">日志的状态类型</param>
        /// <returns>日志数据列表</returns>
        public EmpLogDataList GetLogDataList(int UserID, string ConnStr, string ModuleId, string Patbm, ChangeNoticeTypeEnum NoticeType)
        {
            // Counts pending changes for pay set Patbm in two grouped queries and appends both
            // results to one list. The first counts additions and resumptions (CHGTYPE 1 or 3) of
            // employees inside the pay set's condition but not yet in gz_patsetdata. The second
            // counts removals (CHGTYPE 2) of employees already in it.
            EmpLogDataList rcDataList = new EmpLogDataList();
            THRDAL thrdal = new THRDAL(ConnStr);
            DbDataReader dataReader;
            try
            {
                #region 获取班组人员Sql
                string sCondition = "1=1";
                //取工资帐套对应的权限组定义方法
                sCondition = (string)thrdal.ExecuteScalar("select gz_stat.condition from gz_stat where patbm = '" + Patbm + "'");
                #endregion

                #region 异动人员增加以及复职
                StringBuilder StrBuilder = new StringBuilder("select CHGTYPE, count(CHGTYPE) from EmpChangeLog,A01 ");
                StrBuilder.Append(" where A01.A0188 = EmpChangeLog.A0188 and (" + sCondition + ") and (CHGTYPE = 1 or CHGTYPE = 3) ");

                HrUserFun thrFun = new HrUserFun(UserID, ConnStr);
                //但也要处理单据未完整导入的数据
                StrBuilder.Append(" and not exists(select 1 from gz_patsetdata" + Patbm + " where A01.A0188 = gz_patsetdata" + Patbm + ".A0188)");
                // Cancel lists logs that pass the user's 010201 table filter and have no
                // GZ_ChangeLog record for this pay set. Suspend lists logs that pass the 010203
                // filter and were recorded with State 1. Apply adds no filter of its own.
                if (NoticeType == ChangeNoticeTypeEnum.Cancel)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010201") + ")");
                    //另外，挂起的项目不能显示出来，所以要特别排除
                    StrBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "')");
                }
                else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010203") + ")");
                    //然后，现在是显示挂起数据，所以上面要加一个不应用异动的问题，选出来
                    StrBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                }
                StrBuilder.Append(" group by CHGTYPE ");
                dataReader = thrdal.ExecuteReader(StrBuilder.ToString());
                // Each reader is closed in its own finally before the next query, and the outer
                // finally closes the connection even if a query throws.
                try
                {
                    while (dataReader.Read())
                    {
                        var rcItem = new EmpLogData();
                        rcItem.AffectCount = dataReader.GetInt32(1);
                        rcItem.LogType = (ChangeTypeEnum)dataReader.GetInt16(0);
                        rcItem.LogTypeCaption = GetLogTypeLabel(rcItem.LogType);
                        rcDataList.Add(rcItem);
                    }
                }
                finally
                {
                    dataReader.Close();
                }
                #endregion

                #region 异动人员减少
                // The removal query joins the pay set table instead of applying the gz_stat
                // condition, and its permission filters are applied to GZ_PatsetData plus Patbm.
                StrBuilder = new StringBuilder("select CHGTYPE, count(CHGTYPE) from EmpChangeLog,GZ_PatsetData" + Patbm);
                StrBuilder.Append(" where GZ_PatsetData" + Patbm + ".A0188 = EmpChangeLog.A0188 and CHGTYPE = 2 ");

                if (NoticeType == ChangeNoticeTypeEnum.Cancel)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("GZ_PatsetData" + Patbm, "010201") + ")");
                    //另外，挂起的项目不能显示出来，所以要特别排除
                    StrBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "')");
                }
                else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("GZ_PatsetData" + Patbm, "010203") + ")");
                    //然后，现在是显示挂起数据，所以上面要加一个不应用异动的问题，选出来
                    StrBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                }

                StrBuilder.Append(" group by CHGTYPE ");
                dataReader = thrdal.ExecuteReader(StrBuilder.ToString());
                try
                {
                    while (dataReader.Read())
                    {
                        var rcItem = new EmpLogData();
                        rcItem.AffectCount = dataReader.GetInt32(1);
                        rcItem.LogType = (ChangeTypeEnum)dataReader.GetInt16(0);
                        rcItem.LogTypeCaption = GetLogTypeLabel(rcItem.LogType);
                        rcDataList.Add(rcItem);
                    }
                }
                finally
                {
                    dataReader.Close();
                }
                #endregion
            }
            finally
            {
                thrdal.Close();
            }
            return rcDataList;
        }

        /// <summary>
        /// 以指定的过滤条件取得日志列表
        /// </summary>
        /// <param name="ModuleId">记录的模块号</param>
        /// <param name="NoticeType">日志的状态类型</param>
        /// <returns>日志列表</returns>
        public EmpLogList GetEmpLogList(string ModuleId, ChangeTypeEnum LogType, ChangeNoticeTypeEnum NoticeType)
        {
            // Lists the logs of one LogType whose LOGFLAG digit at position ModuleId+1 equals
            // (int)NoticeType, joined to A01 for the name and number.
            StringBuilder StrBuilder = new StringBuilder(" SELECT LOGID, CHGDATE, CHGTYPE, A01.A0188, A01.A0101, A01.A0190, userid, LOGFLAG FROM EmpChangeLog,A01 where A01.A0188 = EmpChangeLog.A0188  ");
            StrBuilder.AppendFormat(" and CHGTYPE={0} ", (int)LogType);
            StrBuilder.AppendFormat(" and substring(LOGFLAG, {0},1) ='{1}'", int.Parse(ModuleId) + 1, (int)NoticeType);
            EmpLogList rcEmpLogList = new EmpLogList();
            THRDAL thrdal = new THRDAL();
            DbDataReader dataReader = thrdal.ExecuteReader(StrBuilder.ToString());
            while (dataReader.Read())
            {
                var rcEmpLog = new EmpLog();
                rcEmpLog.LogID = dataReader.GetInt32(0);
                rcEmpLog.CreateOn = dataReader.GetDateTime(1);
                rcEmpLog.LogType = (ChangeTypeEnum)dataReader.GetInt16(2);
                rcEmpLog.EmployeeID = dataReader.GetInt32(3);
                // Name and number have no setters, so they are assigned through the fields;
                // GetString expects both columns to be non-null.
                rcEmpLog._sEmployeeName = dataReader.GetString(4);
                rcEmpLog._sEmployeeNo = dataReader.GetString(5);
                rcEmpLog.UserID = dataReader.GetInt32(6);
                rcEmpLogList.Add(rcEmpLog);
            }
            dataReader.Close();
            thrdal.Close();
            return rcEmpLogList;
        }

        /// <summary>
        /// 以指定的过滤条件生成一个用于取得日志列表的Sql
        /// </summary>
        /// <param name="ModuleId">记录的模块号</param>
        /// <param name="NoticeType">日志的状态类型</param>
        /// <returns>用于取得日志列表的Sql</returns>
        public string GenerateLogsSql(string ModuleId, ChangeTypeEnum LogType, ChangeNoticeTypeEnum NoticeType)
        {
            // Returns only the SQL text for a log grid, with columns in the order GetEmpLogList
            // reads. It filters by the module's flag digit alone, so every CHGTYPE is included.
            StringBuilder StrBuilder = new StringBuilder(" SELECT LOGID, CHGDATE, CHGTYPE, A01.A0188 , A01.A0101 , A01.A0190 , userid, LOGFLAG FROM EmpChangeLog,A01 where A01.A0188 = EmpChangeLog.A0188  ");
            StrBuilder.AppendFormat(" and substring(LOGFLAG, {0},1) ='{1}'", int.Parse(ModuleId) + 1, (int)NoticeType);
            return StrBuilder.ToString();
        }

        /// <summary>
        /// 以指定的过滤条件生成一个用于取得日志列表的Sql，已经加过滤条件，用于应用异动
        /// </summary>
        /// <param name="ModuleId">记录的模块号</param>
        /// <param name="NoticeType">日志的状态类型</param>
        /// <returns>用于取得日志列表的Sql</returns>
        public string GenerateLogsSql(int UserID, string ConnStr, string ModuleId, string Patbm, ChangeTypeEnum LogType, ChangeNoticeTypeEnum NoticeType)
        {
            StringBuilder StrBuilder;

            // Builds a grid query for pay set Patbm. The two branches return different column
            // lists, so a consumer must bind the columns by name for the change type it asked for.
            HrUserFun thrFun = new HrUserFun(UserID, ConnStr);

            if (LogType == ChangeTypeEnum.Add || LogType == ChangeTypeEnum.Resume)
            {
                #region 取得班组人员Sql
                THRDAL thrDal = new THRDAL(ConnStr);
                // The pay set condition is passed through HrRegex.TransDept_code before being
                // spliced in as raw SQL over A01.
                string sCondition = (string)thrDal.ExecuteScalar("select condition from gz_stat where patbm = '" + Patbm + "'");
                sCondition = HrRegex.TransDept_code(sCondition);
                #endregion

                StrBuilder = new StringBuilder(" SELECT LOGID,CHGTYPE,A01.A0188,A01.A0190,A01.A0101,B01.Dept_Code,B01.B0110,B01.Content,A01.e0101,A01.A0141,userid,CHGDATE,LOGFLAG FROM EmpChangeLog,A01,B01 where A01.A0188 = EmpChangeLog.A0188 and A01.Dept_Code = B01.Dept_Code ");
                // Only logs whose first LOGFLAG character is '0' are listed; that is the state
                // InsertLog creates and the position ApplyLogItem writes for ModuleId "0".
                StrBuilder.Append(" and LOGFLAG like '0%' ");
                StrBuilder.Append(" and (CHGTYPE = " + (int)LogType + ") and (" + sCondition + ")");

                if (NoticeType == ChangeNoticeTypeEnum.Cancel)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010201") + ")");
                    //另外，挂起的项目不能显示出来，所以要特别排除
                    StrBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "')");
                }
                else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010203") + ")");
                    //然后，现在是显示挂起数据，所以上面要加一个不应用异动的问题，选出来
                    StrBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                }

                // Employees already in gz_patsetdata plus Patbm are left out, so a log leaves this
                // list once ApplyLogItem has inserted its pay set row.
                StrBuilder.Append(" and not exists(select 1 from gz_patsetdata" + Patbm + " where A01.A0188 = gz_patsetdata" + Patbm + ".A0188)");
            }
            else
            {
                // Any LogType other than Add or Resume lists removals: CHGTYPE 2 logs whose
                // employee is still in the pay set, with no gz_stat condition.
                StrBuilder = new StringBuilder(" SELECT LOGID,CHGDATE,CHGTYPE,A01.A0188,A01.A0101,A01.A0190,B01.Dept_Code,B01.Content,userid,LOGFLAG FROM EmpChangeLog,A01,B01,GZ_Patsetdata" + Patbm + " where A01.A0188 = EmpChangeLog.A0188 and A01.Dept_Code = B01.Dept_Code ");
                StrBuilder.Append(" and A01.A0188 = GZ_Patsetdata" + Patbm + ".A0188 and CHGTYPE = 2 ");
                if (NoticeType == ChangeNoticeTypeEnum.Cancel)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010201") + ")");
                    //另外，挂起的项目不能显示出来，所以要特别排除
                    StrBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "')");
                }
                else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
                {
                    //只显示具有异动项目处理权限的职能部门的项目的信息
                    StrBuilder.Append(" and (" + thrFun.GetTableFilterSql("A01", "010203") + ")");
                    //然后，现在是显示挂起数据，所以上面要加一个不应用异动的问题，选出来
                    StrBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 1 and GZ_ChangeLog.LogID = EmpChangeLog.LogID and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                }
            }

            return StrBuilder.ToString();
        }

        /// <summary>
        /// 根据日志类型取得日志标签
        /// </summary>
        /// <param name="LogType">日志类型</param>
        /// <returns>指定类型的日志标签</returns>
        public string GetLogTypeLabel(ChangeTypeEnum LogType)
        {
            // Only Add, Delete and Resume have labels; any other value gives an empty string.
            switch (LogType)
            {
                case ChangeTypeEnum.Add: return "新增";
                case ChangeTypeEnum.Delete: return "删除";
                case ChangeTypeEnum.Resume: return "恢复";
                default: return "";
            }
        }

        /// <summary>
        /// 插入一条日志记录
        /// </summary>
        public void InsertLog()
        {
            // Each new log gets the database time, this instance's LogType, EmployeeID and UserID,
            // and a LOGFLAG of thirty '0' characters, so every module position starts at '0'.
            StringBuilder StrBuilder = new StringBuilder("INSERT INTO EmpChangeLog (CHGDATE, CHGTYPE, A0188, userid, LOGFLAG) VALUES (");
            StrBuilder.AppendFormat("getdate(),{0},", (int)this.LogType);
            StrBuilder.AppendFormat("{0},", this.EmployeeID);
            StrBuilder.AppendFormat("{0},", this.UserID);
            StrBuilder.AppendFormat("'{0}')", new string('0', 30));
            HrSqlHelper.ExecuteNonQuery(StrBuilder.ToString());
        }

        /// <summary>
        /// 根据一个id列表插入日志记录
        /// </summary>
        /// <param name="IDList">一个id列表</param>
        public void InsertLog(string IDList)
        {
            // Each comma-separated entry is parsed with int.Parse and stored in EmployeeID before
            // a separate insert. The instance therefore keeps the last id afterwards, and an
            // invalid entry throws after the earlier rows are already inserted.
            string[] idArr = IDList.Split(new char[] { ',' });
            foreach (string EmployeeID in idArr)
            {
                this.EmployeeID = int.Parse(EmployeeID);
                this.InsertLog();
            }
        }

        /// <summary>
        /// 日志生成时间
        /// </summary>
        public DateTime CreateOn
        {
            set { this._dteCreateOn = value; }
            get { return this._dteCreateOn; }
        }
        /// <summary>
        /// 触发日志的个人ID
        /// </summary>
        public int EmployeeID
        {
            set { this._iEmployeeID = value; }
            get { return this._iEmployeeID; }
        }
        /// <summary>
        /// 触发日志的个人姓名
        /// </summary>
        public string EmployeeName
        {
            // Read-only; filled only by GetEmpLogList through the backing field.
            get { return this._sEmployeeName; }
        }
        /// <summary>
        /// 触发日志的个人工号
        /// </summary>
        public string EmployeeNo
        {
            get { return this._sEmployeeNo; }
        }
        /// <summary>
        /// 日志ID
        /// </summary>
        public int LogID
        {
            set { this._iLogID = value; }
            get { return this._iLogID; }
        }
        /// <summary>
        /// 日志类型
        /// </summary>
        public ChangeTypeEnum LogType
        {
            // Cast to int for CHGTYPE when inserted, and back from a 16-bit value when read.
            set { this._logType = value; }
            get { return this._logType; }
        }
        /// <summary>
        /// 操作员ID
        /// </summary>
        public int UserID
        {
            set { this._iUserID = value; }
            get { return this._iUserID; }
        }
    }
}
