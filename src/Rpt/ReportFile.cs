/*
 * Represents a report definition kept in WebReports joined to WebModuleInfo, along with static
 * queries that list reports and manage cached result file names in WebReportResult. The Rpt_ID and
 * uguid constructors run the same join query and pass the first row to InitReportFile.
 * InitReportFile reads plain columns, then overlays settings parsed from the Rpt_Other text by
 * ReportFun.String2RptFile, and a non-empty SqlParams column takes final precedence. NoFilter,
 * ReadOnly and NoOutPut are loaded lazily by GetOtherInfo, which needs RptID to be set first.
 * Assigning GroupItems or SqlParams keeps the matching count field in step.
 */
using System;
using System.Data;
using MyHRDAL;

namespace TelleLia.Rpt
{
    public class ReportFile
    {
        /// <summary>
        /// Backing store for GroupItems; assigning through that property also refreshes _groupNum.
        /// </summary>
        private GroupStruct[] _groupItems;
        private int _groupNum;
        /// <summary>
        /// _paramNum follows _sqlParams when set through SqlParams, but ParamNum can also change it
        /// on its own.
        /// </summary>
        private int _paramNum;
        private SqlPama[] _sqlParams;

        public FilterStruct ColCondition;
        public DateTime CrtTime;
        public string CrtUser;
        public string MainSql;  //主查询表Sql  
        public string MainSql2;  //主查询表Sql;多数据源
        public int MaxRow;
        public DateTime ModTime;
        public string ModuleId;
        public string ModuleName;
        public string ModUser;
        public PageModeEnum PageType;

        public FilterStruct RowCondition;
        public string RptClass;
        public int RptID;
        //标准文件名
        public string RptName;

        public int RptRight;

        public ReportCategoryEnum RptType;
        public int RptVisible;
        public StatContent[] Statics;
        public decimal ValidLife;
        /// <summary>
        /// Lazily loaded values where null or empty means not read yet; GetOtherInfo fills all
        /// three together and stores "0" for database nulls.
        /// </summary>
        private string _readOnly;
        private string _noOutPut;
        private string _noFilter;
        //报表输出格式  auto,html,pdf cpt
        public string OutType;

        //显示费cpt报表的URL或Url生成方式
        public string RptUrl;
        public string uguid;
        public int ExportPdf;
        public int ExcelToHtml;
        public string BackImageSet;

        //创建一个基本的报表文件，并初始化各种变量
        public ReportFile()
        {
            // -1 marks an object with no WebReports row loaded; the lookup constructors leave it
            // at -1 when their query finds nothing.
            RptID = -1;
            ModuleId = string.Empty;
            RptName = string.Empty;
            RptType = ReportCategoryEnum.RtNone;
            PageType = PageModeEnum.PnNone;
            MaxRow = 0;
            _groupNum = 0;
            _paramNum = 0;
            RptClass = string.Empty;
            RptVisible = 1;
            CrtUser = string.Empty;
            CrtTime = DateTime.Now;
            ModUser = string.Empty;
            ModTime = DateTime.Now;
            RptRight = 1;
            ColCondition = null;
            RowCondition = null;
            // Empty arrays rather than null, so Length reads and loops work before a definition is
            // loaded; the setters also set the counts to 0.
            GroupItems = new GroupStruct[0];
            SqlParams = new SqlPama[0];
            MainSql = string.Empty;
            MainSql2 = string.Empty;
            ValidLife = 0;
            ModuleName = string.Empty;
            Statics = new StatContent[0];
            OutType = string.Empty;
            ExportPdf = 0;
            ExcelToHtml = 0;
        }

        public ReportFile(int rptId)
            : this()
        {
            THRDAL dalTHR = new THRDAL();

            // Inner join on ModuleId, so a report whose module has no WebModuleInfo row is not
            // found and the object keeps its defaults.
            THRCommand mySqlCommand = new THRCommand("select Rpt_ID,Rpt_Name,Rpt_Class,WebModuleInfo.ModuleId,ModuleName,Rpt_Other,ValidLife,Rpt_Visible,NoFilter,OutType,RptUrl,SqlParams,uguid,ExportPdf,ExcelToHtml,BackImageSet from WebReports,WebModuleInfo where WebReports.ModuleId=WebModuleInfo.ModuleId and Rpt_ID=@RptId");
            mySqlCommand.Parameters.Add("@RptId", SqlDbType.Int).Value = rptId;
            DataView objView = dalTHR.ExecuteWithQuery(mySqlCommand).Tables[0].DefaultView;
            // Only the first returned row is used.
            if (objView != null && objView.Count > 0)
            {
                DataRowView reportRow = objView[0];
                InitReportFile(reportRow);
            }
        }

        private void InitReportFile(DataRowView reportRow)
        {
            // Direct cast, so Rpt_ID must come back as a non-null int or this line throws.
            RptID = (int)reportRow["Rpt_ID"];

            ModuleId = reportRow["ModuleId"].ToString();
            ModuleName = reportRow["ModuleName"].ToString();
            RptName = reportRow["Rpt_Name"].ToString();
            OutType = reportRow["OutType"].ToString();
            RptUrl = reportRow["RptUrl"].ToString();
            RptClass = reportRow["Rpt_Class"].ToString();
            uguid = reportRow["uguid"].ToString();

            // A null flag becomes 0, so ExportPdf and ExcelToHtml are 0 unless the column holds a
            // value.
            ExportPdf = reportRow["ExportPdf"] == DBNull.Value ? 0 : Convert.ToInt32(reportRow["ExportPdf"]);
            ExcelToHtml = reportRow["ExcelToHtml"] == DBNull.Value ? 0 : Convert.ToInt32(reportRow["ExcelToHtml"]);
            BackImageSet = reportRow["BackImageSet"].ToString();

            if (reportRow["ValidLife"] != Convert.DBNull)
            {
                ValidLife = decimal.Parse(reportRow["ValidLife"].ToString());
            }

            // When the column is null, _noFilter stays null, and the NoFilter property will query
            // the database through GetOtherInfo on first read.
            if (reportRow["NoFilter"] != Convert.DBNull)
            {
                _noFilter = reportRow["NoFilter"].ToString();
            }

            // The ReportFile parsed from Rpt_Other supplies the values copied below, and these
            // replace the RptClass and ValidLife already read from the row columns above.
            ReportFile rptFile = ReportFun.String2RptFile(reportRow["Rpt_Other"].ToString());

            RptType = rptFile.RptType;
            PageType = rptFile.PageType;
            MaxRow = rptFile.MaxRow;
            RptClass = rptFile.RptClass;
            RptVisible = rptFile.RptVisible;
            CrtUser = rptFile.CrtUser;
            CrtTime = rptFile.CrtTime;
            ModUser = rptFile.ModUser;
            ModTime = rptFile.ModTime;
            RptRight = rptFile.RptRight;
            ColCondition = rptFile.ColCondition;
            RowCondition = rptFile.RowCondition;
            // Assigning through the properties also sets GroupNum and ParamNum from the array
            // lengths, or 0 for null.
            GroupItems = rptFile.GroupItems;
            SqlParams = rptFile.SqlParams;
            MainSql = rptFile.MainSql;
            MainSql2 = rptFile.MainSql2;
            ValidLife = rptFile.ValidLife;
            

            // A non-empty SqlParams column overrides the parameters that came from Rpt_Other; an
            // empty or null column keeps them.
            if (!string.IsNullOrEmpty(reportRow["SqlParams"].ToString()))
            {
                SqlParams = ThirdReportClass.GetSqlPamasFrom(reportRow["SqlParams"].ToString());
                ParamNum = SqlParams.Length;
            }
        }

        /// <summary>
        /// 根据UGUID生成报表
        /// </summary>
        /// <param name="uguid"></param>
        public ReportFile(string uguid)
            : this()
        {
            THRDAL dalTHR = new THRDAL();
            
            // Same column list and join as the Rpt_ID constructor, so InitReportFile can read
            // either result; the uguid is sent as VarChar(50).
            THRCommand mySqlCommand = new THRCommand("select Rpt_ID,Rpt_Name,Rpt_Class,WebModuleInfo.ModuleId,ModuleName,Rpt_Other,ValidLife,Rpt_Visible,NoFilter,OutType,RptUrl,SqlParams,uguid,ExportPdf,ExcelToHtml,BackImageSet from WebReports,WebModuleInfo where WebReports.ModuleId=WebModuleInfo.ModuleId and uguid=@uguid");
            mySqlCommand.Parameters.Add("@uguid", SqlDbType.VarChar, 50).Value = uguid;

            DataView objView = dalTHR.ExecuteWithQuery(mySqlCommand).Tables[0].DefaultView;
            if (objView != null && objView.Count > 0)
            {
                DataRowView reportRow = objView[0];
                InitReportFile(reportRow);
            }
        }

        /// <summary>
        /// 删除标准报表
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            // Result rows for the report are deleted before the report row itself, with both
            // statements sent in one command text; the return value is whatever ExecuteNonQuery
            // reports.
            string strSql = "Delete WebReportResult where Rpt_ID = " + this.RptID.ToString() + " Delete WebReports where Rpt_ID = " + this.RptID.ToString();
            THRDAL dalTHR = new THRDAL();
            return dalTHR.ExecuteNonQuery(strSql);
        }

        public static ReportFile[] GetReportList(string userA0188, string typeBm0000, string linkTable, string linkTable2, string LinkFlows)
        {
            // Lists reports across all modules and classes, filtered only by user, type and link
            // values.
            return GetReportList(string.Empty, string.Empty, userA0188, typeBm0000, linkTable, linkTable2, LinkFlows);
        }

        public static ReportFile[] GetReportList(string moduleId, string rptClass, string userA0188)
        {
            // Applies no type or link filters.
            return GetReportList(moduleId, rptClass, userA0188,string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public static ReportFile[] GetReportList(string moduleId, string rptClass)
        {
            // Passing an empty user skips the WebRptAssign check, so every matching report is
            // listed.
            return GetReportList(moduleId, rptClass, string.Empty,string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public static ReportFile[] GetReportList(string moduleId, string rptClass, string userA0188, string typeBm0000,
            string linkTable, string linkTable2, string LinkFlows)
        {
            ReportFile[] retRptFilesArray = null;

            // " 1=1 " lets each later condition start with " and ", and comparing against it below
            // shows whether any condition was added.
            string strWhere = " 1=1 ";
            THRCommand objCommand = new THRCommand();

            if (moduleId.Length > 0)
            {
                strWhere += " and WebReports.ModuleId =@moduleId";
                objCommand.Parameters.AddWithValue("@moduleId", moduleId);
            }

            // For module "21", only the module condition and NoFilter=1 apply; the class, type,
            // link and user arguments are ignored.
            if (moduleId == "21")   //自定义查询模块，传人参数都不起作用，用NoFilter过滤
            {
                strWhere += " and NoFilter=1 ";
            }
            else
            {
                //NoFilter=1的不要过滤Class
                if (rptClass.Length > 0)
                {
                    strWhere += " and Rpt_Class=@Rpt_Class";
                    objCommand.Parameters.AddWithValue("@Rpt_Class", rptClass);
                }

                if (typeBm0000.Length > 0)
                {
                    strWhere += " and TypeBM0000=@TypeBM0000";
                    objCommand.Parameters.AddWithValue("@TypeBM0000", typeBm0000);
                }

                //NoFilter=1的不要过滤linkTable
                if (THRDAL.DBType == 0)
                {

                    // Both sides are wrapped in commas so only whole list items match. For
                    // example, linkTable "A01" finds ",A01," inside ",A01,B02," but not inside
                    // ",A012,". CHARINDEX returns a position above 0 on a match.
                    if (linkTable.Length > 0)
                    {
                        strWhere += " and  CHARINDEX(','+@LinkTableValue+',',','+LinkTable+',')>0";
                        objCommand.Parameters.AddWithValue("@LinkTableValue", linkTable);
                    }
                    if (!string.IsNullOrEmpty(linkTable2))
                    {
                        // Unlike LinkTable, a report whose LinkTable2 is null or empty passes for
                        // any value; LinkFlows below follows the same rule.
                        strWhere += " and  (LinkTable2 is null or LinkTable2='' or CHARINDEX(','+@LinkTable2Value+',',','+LinkTable2+',')>0 )";
                        objCommand.Parameters.AddWithValue("@LinkTable2Value", linkTable2);
                    }

                    if (!string.IsNullOrEmpty(LinkFlows))
                    {
                        strWhere += " and  (LinkFlows is null or LinkFlows='' or CHARINDEX(','+@LinkFlowsValue+',',','+LinkFlows+',')>0 )";
                        objCommand.Parameters.AddWithValue("@LinkFlowsValue", LinkFlows);
                    }
                }
                else
                {


                    if (linkTable.Length > 0)
                    {
                        // Same whole-item comma match as the CHARINDEX branch, written with instr
                        // and CONCAT. Here instr takes the column text first and the searched
                        // value second.
                        strWhere += " and instr(CONCAT(',',LinkTable,','),CONCAT(',',@LinkTableValue,','))>0";
                        objCommand.Parameters.AddWithValue("@LinkTableValue", linkTable);
                    }
                    if (!string.IsNullOrEmpty(linkTable2))
                    {
                        strWhere += " and  (LinkTable2 is null or LinkTable2='' or instr(CONCAT(',',LinkTable2,','),CONCAT(',',@LinkTable2Value,','))>0 )";
                        objCommand.Parameters.AddWithValue("@LinkTable2Value", linkTable2);
                    }

                    if (!string.IsNullOrEmpty(LinkFlows))
                    {
                        strWhere += " and  (LinkFlows is null or LinkFlows='' or instr(CONCAT(',',LinkFlows,','),CONCAT(',',@LinkFlowsValue,','))>0 )";
                        objCommand.Parameters.AddWithValue("@LinkFlowsValue", LinkFlows);
                    }
                }
                // A user of "-99" or "" skips this filter. Otherwise, only reports assigned to an
                // actor the user holds, with a null or future ValidLife on that assignment, are
                // listed.
                if (userA0188.Length > 0 && userA0188 != "-99") //忽略用户信息
                {
                    strWhere += " and Rpt_ID in (select DISTINCT Rpt_ID from WebRptAssign where ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate())))";
                    objCommand.Parameters.AddWithValue("@A0188", userA0188);
                }
            }
            // This list query selects fewer columns than the constructors, so entries do not read
            // OutType, uguid, ExportPdf, ExcelToHtml, BackImageSet or NoFilter from the row.
            // NoFilter can still be fetched later through the property, because RptID is set.
            string strSql = "select Rpt_ID,Rpt_Name,Rpt_Class,WebModuleInfo.ModuleId,ModuleName,Rpt_Other,ValidLife,RptUrl,SqlParams from WebReports,WebModuleInfo ";
            strSql += " where WebReports.ModuleId=WebModuleInfo.ModuleId ";
            if (strWhere != " 1=1 ")
            {
                strSql = strSql + " and " + strWhere;
            }
            strSql += " order by WebModuleInfo.ModuleId,Rpt_Class,Rpt_Name";

            THRDAL dalTHR = new THRDAL();
            objCommand.CommandText=strSql;
            DataView objView=dalTHR.ExecuteWithQuery(objCommand).Tables[0].DefaultView;
            // When objView is null, the method returns null rather than an empty array.
            if (objView != null)
            {
                retRptFilesArray = new ReportFile[objView.Count];
                int i = 0;
                foreach (DataRowView view in objView)
                {
                    // Each entry starts from the parsed Rpt_Other and then takes the row's column
                    // values. Here a non-null ValidLife column wins over Rpt_Other, which is the
                    // reverse of InitReportFile.
                    ReportFile rptFile = ReportFun.String2RptFile(view["Rpt_Other"].ToString());
                    rptFile.RptID = int.Parse(view["Rpt_ID"].ToString());
                    rptFile.ModuleId = view["ModuleId"].ToString();
                    rptFile.ModuleName = view["ModuleName"].ToString();
                    if (view["ValidLife"] != Convert.DBNull)
                    {
                        rptFile.ValidLife = decimal.Parse(view["ValidLife"].ToString());
                    }
                    rptFile.RptName = view["Rpt_Name"].ToString();
                    rptFile.RptClass = view["Rpt_Class"].ToString();
                    rptFile.RptUrl = view["RptUrl"].ToString();
                    
                    if (!string.IsNullOrEmpty(view["SqlParams"].ToString()))
                    {
                        rptFile.SqlParams = ThirdReportClass.GetSqlPamasFrom(view["SqlParams"].ToString());
                        rptFile.ParamNum = rptFile.SqlParams.Length;
                    }
                    retRptFilesArray[i] = rptFile;
                    
                    i += 1;
                }
            }
            return retRptFilesArray;
        }

        public void GetOtherInfo()
        {
            // The column order in this select matches the ordinals 0, 1 and 2 read below.
            THRCommand objCommand = new THRCommand("select NoFilter,ResultReadOnly,NoOutPut from WebReports where Rpt_ID=@RptID");
            objCommand.Parameters.AddWithValue("@RptID", RptID);

            THRDAL dalTHR = new THRDAL();
            System.Data.Common.DbDataReader objReader = dalTHR.ExecuteReader(objCommand);
            // If no row matches, the fields keep their earlier values, and the lazy properties
            // query again on every read while those stay null or empty.
            if (objReader.Read())
            {
                _noFilter = objReader.IsDBNull(0) ? "0" : objReader[0].ToString();
                _readOnly = objReader.IsDBNull(1) ? "0" : objReader[1].ToString();
                _noOutPut = objReader.IsDBNull(2) ? "0" : objReader[2].ToString();
            }
            objReader.Close();
            dalTHR.Close();
        }

        public string NoFilter
        {
            get
            {
                // Queries only while _noFilter is null or empty. GetOtherInfo also fills _readOnly
                // and _noOutPut, so reading any one of the three properties primes the other two.
                if (string.IsNullOrEmpty(_noFilter))
                {
                    GetOtherInfo();
                }
                return _noFilter;
            }
        }

        public string ReadOnly
        {
            get
            {
                // Follows the same lazy rule as NoFilter.
                if (string.IsNullOrEmpty(_readOnly))
                {
                    GetOtherInfo();
                }
                return _readOnly;
            }
        }

        public string NoOutPut
        {
            get
            {
                if (string.IsNullOrEmpty(_noOutPut))
                {
                    GetOtherInfo();
                }
                return _noOutPut;
            }
        }

        /// <summary>
        /// 获取报表cll文件
        /// </summary>
        /// <param name="RptId"></param>
        /// <returns></returns>
        public static object GetRptFile(int RptId)
        {
            THRCommand objCommand = new THRCommand("select CllFile from WebReports where Rpt_ID=@RptID");
            objCommand.Parameters.AddWithValue("@RptID", RptId);

            THRDAL dalTHR = new THRDAL();
            // The CllFile value is returned untyped, exactly as ExecuteScalar gives it.
            return dalTHR.ExecuteScalar(objCommand);
        }

        /// <summary>
        /// 根据报表名字获取模板RptId
        /// </summary>
        /// <param name="rptName"></param>
        /// <returns></returns>
        public static int GetRptIdByRptname(string rptName)
        {
            // Max returns one row with a null value when no name matches, and the DBNull check
            // turns that into -1. When several reports share the name, the highest Rpt_Id wins.
            THRCommand objCommand = new THRCommand("select Max(Rpt_Id) from  WebReports where Rpt_Name = @RptName");
            objCommand.Parameters.AddWithValue("@RptName", rptName);
            THRDAL dalTHR = new THRDAL();
            object o = dalTHR.ExecuteScalar(objCommand);
            if (o == null)
            {
                return -1;
            }
            if (o == Convert.DBNull)
            {
                return -1;
            }
            // The cast needs Rpt_Id to come back as an int.
            return (int)o;
        }

        /// <summary>
        /// 获取报表结果文件
        /// </summary>
        /// <param name="iRptId"></param>
        /// <param name="Params"></param>
        /// <param name="bRefresh"></param>
        /// <param name="IsOldReport"></param>
        /// <param name="strTime"></param>
        /// <param name="AUserId"></param>
        /// <returns></returns>
        public static string GetResultFileName(int iRptId, string Params, bool bRefresh, ref bool IsOldReport, ref string strTime, int AUserId)
        {
            IsOldReport = false;

            // For iRptId 5, the name is "T5" followed by 14 digits of the current local time and
            // then ".cll"; the dot and letters in the format string are copied literally.
            string strFileName = "T" + iRptId.ToString() + DateTime.Now.ToString("yyyyMMddHHmmss.cll");

            // Finds earlier results for the same report, parameter string and user, ordered newest
            // ReportResultId first, so objView[0] below is the latest.
            THRCommand objCommand = new THRCommand("select ReportFile,CreateTime from WebReportResult where Rpt_ID =@Rpt_ID and Params=@Params and A0188=@A0188 Order By ReportResultId Desc");
            objCommand.Parameters.AddWithValue("@Rpt_ID", iRptId);
            objCommand.Parameters.AddWithValue("@Params", Params);
            objCommand.Parameters.AddWithValue("@A0188", AUserId);

            THRDAL dalTHR=new THRDAL();

            DataView objView = dalTHR.ExecuteWithQuery(objCommand).Tables[0].DefaultView;
            // With no earlier result, a new row is inserted under the fresh name, strTime is set
            // to now and IsOldReport stays false.
            if (objView.Count <= 0)
            {
                //插入语句
                objCommand = new THRCommand("insert into WebReportResult(Rpt_ID,Params,ReportFile,A0188,HostName) values (@Rpt_ID,@Params,@ReportFile,@A0188,@HostName)");
                objCommand.Parameters.AddWithValue("@Rpt_ID", iRptId);
                objCommand.Parameters.AddWithValue("@Params", Params);
                objCommand.Parameters.AddWithValue("@ReportFile", strFileName);
                objCommand.Parameters.AddWithValue("@A0188", AUserId);
                objCommand.Parameters.AddWithValue("@HostName", System.Net.Dns.GetHostName());
                strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); ;

                dalTHR.ExecuteNonQuery(objCommand);
                return strFileName;
            }

            // bRefresh forces a new file name even when a result exists. The update's where clause
            // has no ReportResultId, so every matching row gets the new name, a server-side
            // CreateTime, and IsExecute and IsCloseExecute reset to 0.
            if (bRefresh)
            {
                //更新语句
                objCommand = new THRCommand("update WebReportResult set CreateTime = GetDate(),ReportFile=@ReportFile,IsExecute=0,IsCloseExecute=0  where Rpt_ID=@Rpt_ID and Params=@Params and A0188=@A0188");
                objCommand.Parameters.AddWithValue("@Rpt_ID", iRptId);
                objCommand.Parameters.AddWithValue("@Params", Params);
                objCommand.Parameters.AddWithValue("@ReportFile", strFileName);
                objCommand.Parameters.AddWithValue("@A0188", AUserId);
                strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                dalTHR.ExecuteNonQuery(objCommand);
                return strFileName;
            }
            else
            {
                // Otherwise the newest row is reused: its file name and creation time are
                // returned, and IsOldReport set to true signals that no new file was registered.
                IsOldReport = true;
                strTime = ((DateTime)objView[0]["CreateTime"]).ToString("yyyy-MM-dd HH:mm:ss");
                return objView[0]["ReportFile"].ToString();
            }
        }

        /// <summary>
        /// This overload never looks up or reuses earlier results. Each call inserts a new row,
        /// with ReportLanguage set to ALanguage or "" when that is null, and IsOldReport is always
        /// false.
        /// </summary>
        public static string GetResultFileName(int iRptId, string Params, bool bRefresh, ref bool IsOldReport, ref string strTime, int AUserId, string ALanguage)
        {
            IsOldReport = false;

            string strFileName = "T" + iRptId.ToString() + DateTime.Now.ToString("yyyyMMddHHmmss.cll");
            THRCommand objCommand = new THRCommand("insert into WebReportResult(Rpt_ID,Params,ReportFile,A0188,HostName,ReportLanguage) values (@Rpt_ID,@Params,@ReportFile,@A0188,@HostName,@ReportLanguage)");
            objCommand.Parameters.AddWithValue("@Rpt_ID", iRptId);
            objCommand.Parameters.AddWithValue("@Params", Params);
            objCommand.Parameters.AddWithValue("@ReportFile", strFileName);
            objCommand.Parameters.AddWithValue("@A0188", AUserId);
            objCommand.Parameters.AddWithValue("@HostName", System.Net.Dns.GetHostName());
            objCommand.Parameters.AddWithValue("@ReportLanguage", ALanguage ?? string.Empty);
            strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            new THRDAL().ExecuteNonQuery(objCommand);

            return strFileName;
        }
        
        /// <summary>
        /// 返回是否应输出HTML结果
        /// </summary>
        /// <param name="rptOutputHtml">默认输出设置</param>
        /// <returns></returns>
        public bool OutputTypeIsHtml(bool rptOutputHtml)
        {
            bool bResult = false;
            // Cases: "HTML" gives true whatever rptOutputHtml is; "" or "auto" gives
            // rptOutputHtml; "pdf" or "cpt" gives false.
            string strType = this.OutType.ToLower();   // auto,html,pdf cpt
            if (strType == "html" || ((string.IsNullOrEmpty(strType) || strType == "auto") && rptOutputHtml))    //空或auto且全局默认HTML
            { 
               bResult=true;
            }
            return bResult;
        }

        public GroupStruct[] GroupItems
        {
            get
            {
                return _groupItems;
            }
            set
            {
                _groupItems = value;
                // Keeps GroupNum equal to the array length, or 0 for null.
                _groupNum = value == null ? 0 : value.Length;
            }
        }
        public int GroupNum
        {
            get
            {
                return _groupNum;
            }
            set
            {
                // Sets the count without touching GroupItems, so the two can disagree after this
                // assignment.
                _groupNum = value;
            }
        }
        public int ParamNum
        {
            get
            {
                return _paramNum;
            }
            set
            {
                // Sets the count without touching SqlParams, so ParamNum and SqlParams.Length can
                // differ afterwards.
                _paramNum = value;
            }
        }
        public SqlPama[] SqlParams
        {
            get
            {
                return _sqlParams;
            }
            set
            {
                _sqlParams = value;
                // Keeps ParamNum equal to the array length, or 0 for null; InitReportFile and
                // GetReportList rely on this before they set ParamNum again.
                _paramNum = value == null ? 0 : value.Length;
            }
        }
    }
}
