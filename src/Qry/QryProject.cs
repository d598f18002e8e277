/*
 * Holds one saved query case: a row of RYQuerySuites with its select fields, sort fields and
 * condition set. It loads the case from the database, compiles it into a SQL statement, and saves
 * or deletes it. Loading runs GetBase and then GetSelectFieldList and GetSortFieldList. Compiling
 * runs CaseCompileSql, which fills the private _selectExp, _tableListExp, _tableJoinExp, _conExp
 * and _sortExp strings that GetSqlExp assembles into a statement. CheckExecuteExp, GetSql and
 * CaseSave all compile first, so the values CaseCompileSql reads (JoinFields, AnnexKeys,
 * PrimaryTable, ConditionSet and both field lists) need to be set beforehand. Saving writes the
 * suite row before its field and sort rows, because those rows take the SuiteId it assigns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using System.Globalization;
using MyHRDAL;
using TelleLia.DBObject;
using TelleLia.DBFun;

namespace TelleLia.Qry
{
	/// <summary>
	/// 查询case
	/// </summary>
	public class QryProject
	{
		#region 成员变量
		/// <summary>
		/// Fallback join field names. CaseCompileSql tries them only for a related table that has
		/// none of the _colJoinFields names, and joins that table to PrimaryTable on each one it
		/// has. Set only through AnnexKeys.
		/// </summary>
		private ArrayList _colAnnexKeys;
		/// <summary>
		/// Field names CaseCompileSql tries first, joining each related table to PrimaryTable on a
		/// field of the same name. Set only through JoinFields.
		/// </summary>
		private ArrayList _colJoinFields;
		/// <summary>
		/// Select fields in OrderNo order when loaded by GetSelectFieldList. CaseCompileSql reads
		/// index 0 without a check, so compiling needs at least one.
		/// </summary>
		private HrFieldList _colSelectHrFields;
		/// <summary>
		/// Sort fields. An empty list gives an empty sort clause, and SaveSort then calls the
		/// SuiteId-only DeleteItems for the suite.
		/// </summary>
		private HrFieldList _colSortHrFields;
		/// <summary>
		/// Rebuilt from scratch on every CaseCompileSql call. Its relations become _tableJoinExp.
		/// </summary>
		private HrTableRelationList _colHrTableRelations;
		private HrTableList _colHrTables;
		private ConSet _conditionSet;
		private int _classId = 0;
        /// <summary>
        /// These five strings are written by CaseCompileSql and read by GetSqlExp. They stay null
        /// until the first compile, and _sortExp is also the backing field of the SortExp property.
        /// </summary>
        private string _conExp;
        private string _selectExp;
        private string _sortExp;
        private string _tableJoinExp;
        private string _tableListExp; 
		#endregion
		
		#region 构造函数

		/// <summary>
		/// Used by GetQueryCaseList for list rows, which fill only a few properties. A case built
		/// this way has no field lists or condition set until GetQueryCase or the setters provide
		/// them.
		/// </summary>
		public QryProject()
		{
		}

        /// <summary>
        /// Loads the whole case at once: the base row with its condition set read in full, then the
        /// select and sort fields. If no row has this id, SuiteId keeps the given value, the other
        /// properties keep their defaults and both lists stay null.
        /// </summary>
        public QryProject(int suiteId)
        {
            this.SuiteId = suiteId;
            this.GetQueryCase();
        }

        /// <summary>
        /// Sets only the id and the caption; nothing is read from the database.
        /// </summary>
        public QryProject(int suiteId, string caption)
        {
            this.SuiteId = suiteId;
            this.Caption = caption;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 检验执行报表语句是否正确
        /// </summary>
        /// <returns></returns>
        public bool CheckExecuteExp()
        {
            CaseCompileSql();
            string ConExp1 = _conExp;
            // When the compiled condition is empty, the text from GetSqlExpression(1) is tried
            // instead, but only for this test run. GetSql and CaseSave keep the empty _conExp.
            if (ConExp1.Length == 0)
            {
                ConExp1 = ConditionSet.GetSqlExpression(1);
            }
            //用top 1 检验
            string SqlExp = GetSqlExp(" top 1 " + _selectExp, _tableListExp, _tableJoinExp, ConExp1, _sortExp, "");
            // " top 1 " is put in front of the select list, so the test run returns at most one
            // row. The sort clause is included, but no additional where text.
            return CheckExecuteExp(SqlExp);
        }	
		/// <summary>
		/// Runs the statement through the DAL and returns its success flag unchanged. The
		/// parameterless overload uses it to test-run a compiled case.
		/// </summary>
		public bool CheckExecuteExp(string sqlExp)
		{
			MyHRDAL.THRDAL objDAL=new THRDAL();
			if(objDAL.ExecuteNonQuery(sqlExp))

				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns an open reader over the statement. The caller must close it, because this method
		/// keeps no reference to the DAL object.
		/// </summary>
		public System.Data.Common.DbDataReader ExecuteReader(string sqlExp)
		{
			MyHRDAL.THRDAL objDAL=new THRDAL();
			return objDAL.ExecuteReader(sqlExp);
		}
        /// <summary>
        /// 是否已经存在 相同的名称
        /// </summary>
        /// <returns></returns>
        public bool IsSameName(string Caption, string ModuleId, string GroupCode, int ClassID, int SuiteId)
        {
            MyHRDAL.THRDAL objDAL = new THRDAL();
            // Looks for a suite with the same caption, module, group and class, excluding the row
            // whose SuiteId equals the passed one, so a case being renamed does not clash with its
            // own row. Returns true when any row comes back.
            string sqlExp = "select Caption from RyQuerysuites where Caption like '" + CommonFun.Soften4Sql(Caption) + "' and ModuleId like '" + CommonFun.Soften4Sql(ModuleId) + "' and GroupCode like '" + CommonFun.Soften4Sql(GroupCode) + "' and ClassID= " + ClassID + " and SuiteId <>" + SuiteId;
            return (objDAL.ExecuteScalar(sqlExp) != null);
        }
        /// <summary>
        /// 获取由SuiteID标识的查询问卷
        /// </summary>
        /// <returns>SuiteId</returns>
        private int GetBase(int SuiteId,int WithCondition)
        {
            // Returns 0 and leaves every property as it was when no row has this id. Otherwise it
            // copies each column into the properties and returns the row's SuiteId.
            int RetSuiteId = 0;
            MyHRDAL.THRDAL objDAL = new THRDAL();
            string sqlExp = "SELECT SuiteId, Caption, ConditionSetID, A0188, ModuleId, QueryType, SQLDesc,TopNumber, PageSize, Description, GroupCode, JoinType, SortDesc,ClassID,isnull(share,0) As share,isnull(Complex,0) As Complex,ComplexSql,SqlParams  FROM RYQuerySuites where SuiteId =" + SuiteId.ToString();
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(sqlExp);
            if (dr.Read())
            {
                RetSuiteId = (int)dr["SuiteId"];
                this.SuiteId = RetSuiteId;
                Caption = dr["Caption"].ToString();
                if(Convert.IsDBNull(dr["ClassID"]))
                    this.ClassID = 0;
                else
                    this.ClassID = (int)dr["ClassID"];
                // With WithCondition 1, the set is built through ConSet(id, 1), which the inline
                // note says reads it in one go. Any other value gives an empty ConSet that carries
                // only the stored SetId.
                if (WithCondition == 1)
                    ConditionSet = new ConSet((int)dr["ConditionSetID"], 1); //一次性读进来
                else
                {
                    ConditionSet = new TelleLia.Qry.ConSet();
                    ConditionSet.SetId = (int)dr["ConditionSetID"];
                }
                Description = dr["Description"].ToString();
                GroupCode = dr["GroupCode"].ToString();
                joinTypeEnum = (TelleLia.DBFun.JoinTypeEnum)int.Parse(dr["JoinType"].ToString());
                ModuleId = dr["ModuleId"].ToString();
                OwnerID = (int)dr["A0188"];
                // SaveBase writes PageSize as Char(10) text, so it is read back as a string and
                // parsed; int.Parse accepts the surrounding padding spaces.
                PageSize = int.Parse(dr["PageSize"].ToString());
                TopNumber = int.Parse(dr["TopNumber"].ToString());
                QueryType = (QryEnum)int.Parse(dr["QueryType"].ToString());
                SortExp = dr["SortDesc"].ToString();
                SqlExp = dr["SQLDesc"].ToString();
                // share and Complex are turned from NULL into 0 by isnull in the select, so
                // Convert.ToInt32 always receives a value.
                Share = Convert.ToInt32(dr["share"]);
                Complex = Convert.ToInt32(dr["Complex"]);
                ComplexSql = dr["ComplexSql"].ToString();
                SqlParams = dr["SqlParams"].ToString();
            }
            dr.Close();
            objDAL.Close();
            return RetSuiteId;
        }
		/// <summary>
		/// 根据Suiteid获取CondSetId
		/// </summary>
		/// <returns></returns>
		public int GetConSetId()
		{
			// Reads the ConditionSetID stored on this case's database row, not the id held by the
			// in-memory ConditionSet.
			return GetConSetId(SuiteId);
		}
		/// <summary>
		/// 根据Suiteid获取CondSetId
		/// </summary>
		/// <param name="SuiteId"></param>
		/// <returns></returns>
		public int GetConSetId(int SuiteId)
		{
			int RetConsid;
			MyHRDAL.THRDAL objDAL = new THRDAL();
			string sqlExp = "select ConditionSetID from RYQuerySuites where SuiteId =" + SuiteId.ToString();
			// The scalar is converted to text and then parsed, so any numeric type the DAL returns
			// ends up as an int.
			RetConsid = int.Parse(objDAL.ExecuteScalar(sqlExp).ToString());

			objDAL.Close();
			return RetConsid;
		}

		/// <summary>
		/// 根据选择字段存放的数组，选择条件的表达式，以及JOIN各表的字段存放的数组，来得到SQL表达式
		/// </summary>
		/// <returns></returns>
        private string GetSqlExp(string SelectExp, string TableListExp, string JoinExp, string ConExp, string SortExp, string AdditionalWhere)
        {
            // Builds ' select S[,key] from T where  1=1 [ and J][ and (C)][ and A01.Deleted =0 [
            // and (W) ]]' followed by the sort text. Example: with S 'A01.A0101', T 'A01,B02', J
            // 'J1', C 'x>1', empty sort and W, in a UserQuery, the result is ' select
            // A01.A0101,A01.A0188 from A01,B02 where  1=1  and J1 and (x>1) and A01.Deleted =0 '.
            System.Text.StringBuilder sqlExp = new System.Text.StringBuilder(" select ");

            sqlExp.Append(SelectExp);
            //普通查询时附加主键字段
            if (QueryType == QryEnum.UserQuery)
            {
                // For a UserQuery at most one key column is appended. It is chosen by the first
                // table test that matches, and only when the select text does not already contain
                // it. The table tests are substring checks on the table list.
                if (TableListExp.IndexOf("A01") > -1 && SelectExp.LastIndexOf("A01.A0188") == -1)
                {
                    sqlExp.Append(",A01.A0188");
                }
                else if (TableListExp.IndexOf("C21") > -1 && SelectExp.LastIndexOf("C21.A0188") == -1)
                {
                    sqlExp.Append(",C21.A0188");
                }
                else if (TableListExp.IndexOf("ZPResumeInfo") > -1 && SelectExp.LastIndexOf("ZPResumeInfo.ID") == -1)
                {
                    sqlExp.Append(",ZPResumeInfo.ZPResumeInfo_ID");
                }
            }
            sqlExp.Append(" from ");
            sqlExp.Append(TableListExp);

            int JoinExpLength = JoinExp.Length;
            int ConExpLength = ConExp.Length;
            // '1=1' lets every later clause start with ' and ', whether or not a join or condition
            // came before it.
            sqlExp.Append(" where  1=1 ");
            if (JoinExpLength > 0)
            {
                sqlExp.Append(" and ");
                sqlExp.Append(JoinExp);
            }
            if (ConExpLength > 0)
            {
                sqlExp.Append(" and ");
                // The condition is wrapped in parentheses so that OR terms inside it cannot bind
                // with the join terms before it.
                sqlExp.AppendFormat("({0})", ConExp);
            }

            // The deleted-row filter and the AdditionalWhere text are added only when A01 appears
            // in the table list. Without A01, AdditionalWhere is dropped.
            if (("," + TableListExp + ",").IndexOf("A01") > -1)
            {
                    sqlExp.Append(" and A01.Deleted =0 ");
                    //是不是有连接结转
                    if (AdditionalWhere.Length > 0)
                    {
                        sqlExp.AppendFormat(" and ({0}) ", AdditionalWhere);
                    }
            }


            if (SortExp.Length > 0)
            {
                // The sort text is appended as given, so it must carry its own leading keyword, as
                // CaseCompileSql's ' Order By ...' or ' Group By ... order by ...' does.
                sqlExp.Append(SortExp);
            }
            return sqlExp.ToString();
        }
		/// <summary>
		/// 得到SQL表达式
		/// </summary>
		/// <param name="additionalWhere"></param>
		/// <returns></returns>
		public string GetSql(string additionalWhere)
		{
			// Recompiles and test-runs the case first, and returns an empty string if that run
			// fails. Otherwise it returns the full statement with its sort clause and the caller's
			// extra where text, which is used only when A01 is among the tables.
			if (!this.CheckExecuteExp())
			{
				return "";
			}

			return GetSqlExp(_selectExp, _tableListExp, _tableJoinExp, _conExp, _sortExp, additionalWhere);
		}
        /// <summary>
        /// 获取本类所表示的查询问卷等
        /// </summary>
        /// <returns></returns>
        public bool GetQueryCase()
        {
            // Reloads this case by its current SuiteId, with the full condition set and both field
            // lists.
            return GetQueryCase(SuiteId, 1);
        }
        /// <summary>
        /// 获取由SuiteID标识的查询问卷等
        /// </summary>
        /// <param name="SuiteId"></param>
        /// <returns></returns>
        public bool GetQueryCase(int SuiteId)
        {
            return GetQueryCase(SuiteId, 1);
        }
        /// <summary>
        /// 获取由SuiteID标识的查询问卷
        /// </summary>
        /// <param name="SuiteId"></param>
        /// <param name="WithOther">是否包含查询字段和排序字段等</param>
        /// <returns></returns>
        public bool GetQueryCase(int SuiteId, int WithOther)
        {
            bool bRet = false;
            // WithOther 1 loads the base row with its full condition set, then the select and sort
            // lists. Any other value loads only the base row, leaving the lists as they were and
            // the condition set holding just its id. The result is true when a row with a non-zero
            // SuiteId was found.
            if (WithOther == 1)
            {
                if (GetBase(SuiteId, 1) > 0)
                {
                    this.GetSelectFieldList(SuiteId);
                    this.GetSortFieldList(SuiteId);
                    bRet = true;
                }
                return bRet;
            }
            if (GetBase(SuiteId, 0) > 0)
            {
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// GetQueryCaseList
        /// </summary>
        /// <param name="ModuleId"></param>
        /// <param name="GroupCode"></param>
        /// <param name="SuiteName"></param>
        /// <param name="QueryType"></param>
        /// <param name="PageSize"></param>
        /// <param name="PageIndex"></param>
        /// <returns></returns>
        public QryProjectList GetQueryCaseList(string ModuleId, string GroupCode,
                                               string SuiteName, QryEnum QueryType,
                                               int PageSize, int PageIndex)
        {
            QryProjectList QueryCaseList = new QryProjectList();
            MyHRDAL.THRDAL objDAL = new THRDAL();
            QueryCaseList.PageSize = PageSize;
            // ModuleId and GroupCode filter every row. The type filter below is appended to the
            // same where text, which the count query and the row query both reuse.
            string SqlWhere = " where ModuleId like '" + CommonFun.Soften4Sql(ModuleId) + "' and GroupCode like '" + CommonFun.Soften4Sql(GroupCode) + "' ";
            string sqlExp = "";
            // QueryType 0 means any type except 3, which the inline note marks as statistic
            // reports not shown yet.
            if (QueryType != 0)
                SqlWhere += " and QueryType = " + ((int)QueryType).ToString();
            else
                SqlWhere += " and QueryType <> 3";//暂不显示统计报表的查询

            MyHRDAL.THRCommand objCMD = new THRCommand();
            // The name filter is passed as a parameter and matches captions containing SuiteName
            // anywhere. The same command object, with its parameter, serves both the count query
            // and the row query.
            if (SuiteName.Length > 0)
            {
                SqlWhere += " and Caption like @SuiteName ";
                objCMD.Parameters.AddWithValue("@SuiteName", "%" + SuiteName + "%");
            }
            sqlExp = " select Count(suiteID) from RYQuerySuites " + SqlWhere;
            QueryCaseList.PageSize = PageSize;
            objCMD.CommandText = sqlExp;
            // RecordCount counts every matching case, not just this page, so
            // QryProjectList.PageCount can be derived from it.
            QueryCaseList.RecordCount = (int)objDAL.ExecuteScalar(objCMD);
            string sqlExpTop = "";
            // Paging happens in memory. The query asks for the first PageSize*(PageIndex+1) rows,
            // and the loop keeps the ones after the first PageSize*PageIndex. With PageSize 10 and
            // PageIndex 2 (PageIndex starts at 0), 'top 30' is read and rows 21 to 30 are kept. A
            // PageSize of 0 adds no top clause and starts at row 1, so every row is kept.
            if (PageSize > 0)
                sqlExpTop = " top " + (PageSize * (PageIndex + 1)).ToString();
            sqlExp = " select " + sqlExpTop + " SuiteId, Caption, Description, QueryType, ClassID from RYQuerySuites  " + SqlWhere;
            objCMD.CommandText = sqlExp;
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(objCMD);
            int StartIndex = (PageSize * PageIndex);
            int i = 1;
            while (dr.Read())
            {
                // i counts rows from 1, so rows 1 to StartIndex are read and skipped.
                if (i > StartIndex)
                {
                    QryProject qry = new QryProject();
                    qry.SuiteId = (int)dr["SuiteId"];
                    if (Convert.IsDBNull(dr["ClassID"]))
                        qry.ClassID = 0;
                    else
                        qry.ClassID = (int)dr["ClassID"];
                    qry.Caption = (string)dr["Caption"];
                    qry.Description = (string)dr["Description"];
                    qry.QueryType = (QryEnum)int.Parse(dr["QueryType"].ToString());
                    QueryCaseList.Add(qry);
                }
                i++;
            }
            dr.Close();
            objDAL.Close();
            return QueryCaseList;
        }
        /// <summary>
        /// GetSelectFieldList
        /// </summary>
        /// <returns></returns>
        private int GetSelectFieldList(int suiteId)
        {
            // Replaces the select list with the suite's stored fields in OrderNo order, each
            // joined to WebColumns for its column id. A NULL ExtraAl comes back as an empty
            // string. Returns how many fields were loaded.
            string sqlExp = " SELECT   FieldID,  RYQueryFields.ColumnID as ColumnID,  Caption , OrderNo, StatType,isnull(ExtraAl,'') ExtraAl FROM RYQueryFields join WebColumns on RyQueryFields.ColumnID = WebColumns.ColumnId  WHERE SuiteId =" + suiteId.ToString() + " order by OrderNo ";
            MyHRDAL.THRDAL objDAL = new THRDAL();
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(sqlExp);
            _colSelectHrFields = new HrFieldList();
            while (dr.Read())
            {
                SelField qryField = new SelField();
                qryField.ColumnID = (int)dr["ColumnID"];
                qryField.RecordID = (int)dr["FieldID"];
                qryField.OrderNo = (int)dr["OrderNo"];
                qryField.Caption = dr["Caption"].ToString();
                qryField.ExtraAl = dr["ExtraAl"].ToString();
                qryField.StatFun = (StatFunEnum)int.Parse(dr["StatType"].ToString());
                _colSelectHrFields.Add(qryField);
            }
            dr.Close();
            objDAL.Close();

            return _colSelectHrFields.Count;
        }
        /// <summary>
        /// 获取SortField列表
        /// </summary>
        /// <param name="suiteId"></param>
        /// <returns></returns>
        private int GetSortFieldList(int suiteId)
        {
            // Replaces the sort list with the suite's stored sorts in OrderNo order. Each
            // SortField's DisplayLabel is taken from WebColumns.DisplayLabel. Returns how many
            // were loaded.
            string sqlExp = " SELECT  SortID, ryQuerySorts.ColumnID as ColumnID , OrderNo, Direction, DisplayLabel as Caption  FROM dbo.RYQuerySorts join WebColumns on WebColumns.columnID = ryquerysorts.columnid WHERE SuiteId = " + suiteId.ToString() + " ORDER BY OrderNo ";
            MyHRDAL.THRDAL objDAL = new THRDAL();
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(sqlExp);
            _colSortHrFields = new HrFieldList();
            while (dr.Read())
            {
                SortField qrySort = new SortField();
                qrySort.ColumnID = (int)dr["ColumnID"];
                qrySort.RecordID = (int)dr["SortID"];
                qrySort.OrderNo = (int)dr["OrderNo"];
                qrySort.Direction = (SortDirectionEnum)int.Parse(dr["Direction"].ToString());
                qrySort.DisplayLabel = dr["Caption"].ToString();
                _colSortHrFields.Add(qrySort);
            }
            dr.Close();
            objDAL.Close();

            return _colSortHrFields.Count;
        }
        /// <summary>
        /// 保存用户Case
        /// </summary>
        /// <returns></returns>
        private int SaveBase()
        {
            // SuiteId 0 means a new case: the row is inserted and SuiteId takes the new id.
            // Otherwise the existing row is updated, and the id is returned on success or 0 on
            // failure.
            int RetSuiteId = 0;
            string sqlExp;
            MyHRDAL.THRDAL objDAL = new THRDAL();
            if (SuiteId == 0)
            {
                MyHRDAL.THRCommand objCMD = new THRCommand();
                sqlExp = "INSERT INTO RYQuerySuites (Caption, ConditionSetID, A0188, ModuleId, QueryType, SQLDesc, TopNumber, PageSize, Description, GroupCode, JoinType,SortDesc,ClassID,Share)  VALUES (@Caption, @ConditionSetID, @A0188, @ModuleId, @QueryType, @SQLDesc, @TopNumber, @PageSize, @Description, @GroupCode, @JoinType, @SortDesc, @ClassID, @Share)";

                objCMD.Parameters.Add("@Caption", SqlDbType.VarChar, 255).Value = this.Caption;
                objCMD.Parameters.Add("@ConditionSetID", SqlDbType.Int).Value = this.ConditionSet.SetId;
                objCMD.Parameters.Add("@A0188", SqlDbType.Int).Value = this.OwnerID;
                objCMD.Parameters.Add("@ModuleId", SqlDbType.Char, 2).Value = this.ModuleId;
                objCMD.Parameters.Add("@QueryType", SqlDbType.SmallInt).Value = (int)this.QueryType;
                objCMD.Parameters.Add("@SQLDesc", SqlDbType.Text).Value = this.SqlExp;
                objCMD.Parameters.Add("@TopNumber", SqlDbType.Int).Value = this.TopNumber;
                // PageSize is stored as text of up to ten characters; GetBase parses it back.
                objCMD.Parameters.Add("@PageSize", SqlDbType.Char, 10).Value = this.PageSize.ToString();
                objCMD.Parameters.Add("@Description", SqlDbType.Text).Value = this.Description;
                objCMD.Parameters.Add("@GroupCode", SqlDbType.VarChar, 20).Value = this.GroupCode;
                objCMD.Parameters.Add("@JoinType", SqlDbType.SmallInt).Value = (int)this.joinTypeEnum;
                objCMD.Parameters.Add("@SortDesc", SqlDbType.Text).Value = this.SortExp;
                objCMD.Parameters.Add("@ClassID", SqlDbType.Int).Value = this.ClassID;
                objCMD.Parameters.Add("@Share", SqlDbType.Int).Value = this.Share;
                
                // Ends the insert with a clause that returns the new id as a scalar: RETURNING for
                // PostgreSQL, SCOPE_IDENTITY() for other databases.
                if (THRDAL.DBType == DBType.Postgre)
                    {
                        sqlExp = sqlExp + " returning SuiteId;";
                    }
                    else
                    {
                      sqlExp = sqlExp + "; Select SCOPE_IDENTITY();";  
                    }
                
                objCMD.CommandText = sqlExp;
                RetSuiteId = int.Parse(objDAL.ExecuteScalar(objCMD).ToString());
                SuiteId = RetSuiteId;
            }
            else
            {
                // The update writes the same columns as the insert, but builds the values into the
                // statement text, with each string passed through CommonFun.Soften4Sql.
                sqlExp = "UPDATE RYQuerySuites SET Caption = '" + CommonFun.Soften4Sql(this.Caption) + "', ConditionSetID = " +
                         this.ConditionSet.SetId + ", A0188 = " + this.OwnerID + ", ModuleId = '" + CommonFun.Soften4Sql(this.ModuleId) + "', SQLDesc = '" + CommonFun.Soften4Sql(this.SqlExp) +
                         "', TopNumber = " + this.TopNumber + ", PageSize =  " + this.PageSize + ", Description = '" + CommonFun.Soften4Sql(this.Description) + "', GroupCode = '" +
                         CommonFun.Soften4Sql(this.GroupCode) + "', JoinType = " + (int)this.joinTypeEnum + ", SortDesc = '" + CommonFun.Soften4Sql(this.SortExp) + "',ClassID =" + this.ClassID + ",Share=" + this.Share + " WHERE SuiteId = " + this.SuiteId;
                if (objDAL.ExecuteNonQuery(sqlExp))
                {
                    RetSuiteId = SuiteId;
                }
            }

            return RetSuiteId;
        }
        /// <summary>
        /// 保存字段列表
        /// </summary>
        /// <returns></returns>
        private bool SaveFieldList()
        {
            // Runs only when the list has fields, so an empty list leaves the stored rows as they
            // are. Each field is saved under this SuiteId (already set by SaveBase) and its id
            // collected, then the suite's rows whose FieldID is not collected are deleted. With
            // saved ids 5 and 9 the list is '0,5,9'; the leading 0 keeps the list non-empty.
            if (_colSelectHrFields.Count > 0)
            {
                string sIdList = "0";
                foreach (SelField field in _colSelectHrFields)
                {
                    field.SuiteId = this.SuiteId;
                    field.SaveField();
                    sIdList = sIdList + "," + field.RecordID.ToString();
                }
                //Delete the fields those are not in the list any more.
                SelField field1 = new SelField();
                field1.DeleteFieldItems(SuiteId, sIdList, IncludeEnum.Exclude);
            }

            return true;
        }
        /// <summary>
        /// 保存排序表
        /// </summary>
        /// <returns></returns>

        private bool SaveSort()
        {
            // Works like SaveFieldList: each sort is saved under this SuiteId, and rows whose
            // SortID is no longer listed are deleted. Unlike SaveFieldList, an empty list still
            // reaches the database through the SuiteId-only DeleteItems call.
            if (_colSortHrFields.Count > 0)
            {
                string sIdList = "0";
                foreach (SortField field in _colSortHrFields)
                {
                    field.SuiteId = this.SuiteId;
                    field.SaveSort();
                    sIdList = sIdList + "," + field.RecordID.ToString();
                }
                //Delete the fields those are not in the list any more.
                SortField field1 = new SortField();
                field1.DeleteItems(SuiteId, sIdList, IncludeEnum.Exclude);
            }
            else
            {
                SortField field1 = new SortField();
                field1.DeleteItems(SuiteId);
            }

            return true;
        }
        /// <summary>
        /// 将Case编译成相应的SQL语句
        /// </summary>
        public void CaseCompileSql()
        {
            HrTable dic = new HrTable();
            ArrayList arr = new ArrayList();

            // Collects the column ids of all select, sort and condition fields into one
            // comma-separated list. HrTable.GetForeignTablesByIds then returns, for PrimaryTable,
            // the tables those columns need.
            arr.Add(_colSelectHrFields.GetColumnIds());
            arr.Add(_colSortHrFields.GetColumnIds());  
            arr.Add(_conditionSet.ConditionCollection.GetColumnIds());
            HrTableList colHrTable = dic.GetForeignTablesByIds(PrimaryTable, CommonFun.JoinString(arr, ","));

            _colHrTableRelations = new HrTableRelationList();
            #region 逻辑：先指定通过外码关联。否则指定table之间的 TransactionID
            // Each table gets relations in three tiers. First, one relation to PrimaryTable for
            // every join field it has. If there are none, one for every annex key it has. If there
            // are still none, a TransactionID relation from every other listed table that also has
            // TransactionID. A table matching two join fields gets two relations.
            foreach (HrTable hrTable in colHrTable)
            {
                int ifExistsRelation = 0;
                foreach (string field in _colJoinFields) //检查预定义的关系
                {
                    if (hrTable.CheckFieldExist(field) > 0)//需要判断是否有此字段
                    {
                        HrTableRelation relation = new HrTableRelation(PrimaryTable + "." + field, hrTable.TableName + "." + field, this.joinTypeEnum);
                        _colHrTableRelations.Add(relation); 
                        ifExistsRelation++; 
                    }
                }
                if (ifExistsRelation <= 0)
                {
                    foreach (string field in _colAnnexKeys) //检查预定义的关系
                    {
                        if (hrTable.CheckFieldExist(field) > 0)
                        {
                            HrTableRelation relation = new HrTableRelation(PrimaryTable + "." + field, hrTable.TableName + "." + field, this.joinTypeEnum); 
                            _colHrTableRelations.Add(relation); 
                            ifExistsRelation++; 
                        }
                    }

                    
                    //添加TransactionId关联
                    if (ifExistsRelation <= 0)
                    {
                        // When tables B and C both reach this tier and both have TransactionID,
                        // the pass for B adds C.TransactionID with B.TransactionID, and the pass
                        // for C adds B.TransactionID with C.TransactionID.
                        foreach (HrTable table in colHrTable)
                        {
                            if (table.TableName != hrTable.TableName)
                            {
                                if (hrTable.CheckFieldExist("TransactionID") > 0&&table.CheckFieldExist("TransactionID")>0)
                                {
                                    HrTableRelation relation = new HrTableRelation(table.TableName + ".TransactionID", hrTable.TableName + ".TransactionID", this.joinTypeEnum);
                                    _colHrTableRelations.Add(relation);
                                    ifExistsRelation++;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            //选择字段表达式
            System.Text.StringBuilder sbSelect = new StringBuilder();
            // Each entry comes from SelField.GetSelectString for this QueryType, joined with ', '.
            // Index 0 is read without a check, so at least one select field is required.
            sbSelect.Append(((SelField)_colSelectHrFields[0]).GetSelectString(this.QueryType));
            for (int i = 1; i < _colSelectHrFields.Count; i++)
            {
                sbSelect.Append(", " + ((SelField)_colSelectHrFields[i]).GetSelectString(this.QueryType));
            }
            _selectExp = sbSelect.ToString();

            //数据表列表表达式
            System.Text.StringBuilder sbTblLst = new StringBuilder();
            // PrimaryTable leads the list, and every returned table follows after a comma. The
            // empty-builder branch applies only when PrimaryTable is null or empty. With
            // PrimaryTable A01 and tables B01 and C01, the result is 'A01,B01,C01'.
            sbTblLst.Append(this.PrimaryTable);
            foreach (HrTable table in colHrTable)
            {
                if (sbTblLst.Length == 0)
                    sbTblLst.Append(table.TableName);
                else
                    sbTblLst.Append("," + table.TableName);
            }
            _tableListExp = sbTblLst.ToString();

            //关联表达式
            ArrayList arrRelation = new ArrayList();
            foreach (HrTableRelation relation in _colHrTableRelations)
            {
                arrRelation.Add(relation.GetRelation());
            }
            // Relation texts are joined with ' and ' into _tableJoinExp, which GetSqlExp places
            // after 'where 1=1'.
            _tableJoinExp = CommonFun.JoinString(arrRelation, " and ");

            //查询条件表达式
            _conExp = _conditionSet.GetSqlExpression();

            //排序表达式
            string sortString = "";
            // Sort fields become a comma list. A UserStat case uses the same list to group and to
            // order: sort fields A and B give ' Group By A, B order by A, B', while other types
            // give ' Order By A, B'. No sort fields give an empty string.
            if (_colSortHrFields.Count > 0)
            {
                sortString = ((SortField)_colSortHrFields[0]).GetSortFormat(this.QueryType);
                for (int i = 1; i < _colSortHrFields.Count; i++)
                {
                    sortString += ", " + ((SortField)_colSortHrFields[i]).GetSortFormat(this.QueryType);
                }
                if (this.QueryType == QryEnum.UserStat)
                {
                    sortString = " Group By " + sortString + " order by " + sortString;
                }
                else
                {
                    sortString = " Order By " + sortString;
                }
            }
            _sortExp = sortString;
        }
        /// <summary>
        /// 对Case进行保存
        /// </summary>
        /// <returns></returns>
        public int CaseSave()
        {
            // A failed test run stops the save with 0, unless ConditionSet.CheckIsPre() returns
            // true, in which case the save goes on.
            if (CheckExecuteExp() == false)
            {
                if (ConditionSet.CheckIsPre() == false)
                    return 0;
            }

            // For an existing case the condition set takes the id stored on the suite row, so Save
            // and SaveBase both use the stored id.
            if (SuiteId > 0)
                this.ConditionSet.SetId = GetConSetId();
            ConditionSet.Save();
            // The stored SQL has no sort clause and no additional where text. The sort text is
            // saved separately as SortDesc through SortExp.
            this.SqlExp = GetSqlExp(_selectExp, _tableListExp, _tableJoinExp, _conExp, "", "");

            this.SortExp = _sortExp;

            // The order matters: SaveBase assigns SuiteId to a new case, and SaveFieldList and
            // SaveSort then stamp that id on every child row.
            this.SaveBase();
            this.SaveFieldList();
            this.SaveSort();
            return this.SuiteId;
        }
        /// <summary>
        /// 删除查询问卷
        /// </summary>
        /// <param name="IDList"></param>
        /// <returns></returns>
        public bool CaseDelete(string IDList)
        {
            // If any id in the list fails to parse as an integer, the whole call returns false
            // before any SQL runs.
            string idList = ToIdList(IDList);
            if (idList == null)
                return false;
            // The condition sets are deleted first, because their ids are found through the suite
            // rows that the second statement deletes.
            string sqlExp = "delete from WebConditionSet where setid in (select conditionsetid from ryquerysuites where suiteid in (" + idList + "));  delete from ryquerysuites where suiteid in (" + idList + ")";

            MyHRDAL.THRDAL objDAL = new THRDAL();
            return objDAL.ExecuteNonQuery(sqlExp);
        }

        /// <summary>
        /// Splits on commas, then trims each part, parses it as an invariant integer and rebuilds
        /// the list from the parsed values, so ' 3, 7' gives '3,7'. A null input, an empty part or
        /// any non-integer part gives null, so '3,,4' and '' are both rejected.
        /// </summary>
        private static string ToIdList(string idList)
        {
            if (idList == null)
                return null;
            string[] parts = idList.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                int id;
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    return null;
                parts[i] = id.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
        #endregion
        #region 属性
        /// <summary>
		/// 用来保存FieldField对应另外几个字段，比如组织信息在export字段中，如果该表没条记录保存的组织ID都是一样的，
        /// 在导出的时候，将这几个字段，作为其table的一条字段关系。
		/// </summary>
		public ArrayList AnnexKeys
		{
			// Write-only. CaseCompileSql iterates this list for any table that matched no join
			// field.
			set { _colAnnexKeys = value;}
		}
        /// <summary>
        /// 方案名称
        /// </summary>
        public string Caption { get; set; }

      
        /// <summary>
		/// 类别ID
		/// </summary>
		public int ClassID
		{
			get {return _classId;}
			set{_classId = value;}
		}
        /// <summary>
        /// 查询条件集
        /// </summary>
        public ConSet ConditionSet 
        {
            // GetBase replaces this on every load. CaseCompileSql reads its ConditionCollection
            // for column ids and its GetSqlExpression for the condition text.
            get{return _conditionSet;}
            set{_conditionSet = value;}
        }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///所属模块代号
        /// </summary>
        public string GroupCode { get; set; }
        /// <summary>
        /// 需要保存的join的字段列表
        /// </summary>
        public ArrayList JoinFields
		{
			// Write-only. CaseCompileSql iterates this list for every related table.
			set { _colJoinFields = value;}
		}
        /// <summary>
        ///表的连接方式 0,内连接 1左连接 
        /// </summary>
        public TelleLia.DBFun.JoinTypeEnum joinTypeEnum { get; set; }
        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleId { get; set; }
        /// <summary>
        /// 创建该Case的用户ID
        /// </summary>
        public int OwnerID { get; set; }       
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 主要表
        /// </summary>
        public string PrimaryTable { get; set; }       
        /// <summary>
        /// 查询方式
        /// </summary>
        public QryEnum QueryType { get; set; }

        public HrFieldList SelectHrFields
		{
			// Setting this replaces the list that CaseCompileSql and SaveFieldList use.
			// GetSelectFieldList replaces it again on the next load.
			get { return _colSelectHrFields; }
			set { _colSelectHrFields = value; }
		}
        /// <summary>
        /// 是否共享
        /// </summary>
        public int Share { get; set; }
        
        /// <summary>
        /// 排序表达式
        /// </summary>
        public string SortExp
        {
            // Shares _sortExp with CaseCompileSql, so a value loaded by GetBase or set here is
            // replaced on the next compile. The value at hand is what CheckExecuteExp and GetSql
            // append and what SaveBase stores.
            get { return _sortExp; }
            set { _sortExp = value; }
        }

        public HrFieldList SortHrFields
		{
			// Setting this replaces the list that CaseCompileSql and SaveSort use.
			// GetSortFieldList replaces it again on the next load.
			get { return _colSortHrFields; }
			set { _colSortHrFields = value; }
		}
        /// <summary>
        /// SQL表达式
        /// </summary>
        public string SqlExp { get; set; }

        /// <summary>
        /// 查询问卷ID
        /// </summary>
        public int SuiteId { get; set; }
        /// <summary>
        /// 数据表列表表达式
        /// </summary>
        public string TableListExp
		{
            // Null until the first CaseCompileSql call.
            get { return _tableListExp; }
		}
        /// <summary>
        /// 表之间关联关系
        /// </summary>
        public HrTableRelationList HrTableRelations
        {
            // CaseCompileSql replaces this list, so a value set here lasts only until the next
            // compile.
            set { _colHrTableRelations = value; }
        }
        /// <summary>
        /// 表
        /// </summary>
        public HrTableList HrTables
        {
            set { _colHrTables = value; }
        }
        /// <summary>
        /// 返回顶部记录数
        /// </summary>
        public int TopNumber { get; set; }
        /// <summary>
        /// 是否复合查询
        /// </summary>
        public int Complex { get; set; }
        /// <summary>
        /// 复合查询的SQL语句
        /// </summary>
        public string ComplexSql { get; set; }
        /// <summary>
        /// SQL参数
        /// </summary>
        public string SqlParams { get; set; }
        #endregion
	}
    /// <summary>
    /// Case列表
    /// </summary>
    public class QryProjectList : ArrayList
    {
        #region 成员变量
        private int _pageSize = 0;
        private int _recordCount = 0;
        #endregion
        #region 构造函数
        public QryProjectList()
        {           
        }

        #endregion
        #region 属性
        /// <summary>
        /// Ceiling of RecordCount divided by PageSize: 25 records at 10 per page give 2, plus 1 for
        /// the remainder, so 3. Returns -1 when PageSize is 0 or less.
        /// </summary>
        public int PageCount
        {
            get
            {
                int retcount = -1;
                if (_pageSize > 0)
                {
                    retcount = _recordCount / _pageSize;
                    if ((_recordCount % _pageSize) > 0)
                        retcount += 1;
                }

                return retcount;
            }
        }

        public int PageSize
        {
            set
            {
                _pageSize = value;
            }
        }

        public int RecordCount
        {
            set { _recordCount = value; }
            get { return _recordCount; }
        } 
        #endregion
    }
}
