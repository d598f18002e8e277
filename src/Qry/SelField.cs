/*
 * Represents one selected column of a query case together with its RYQueryFields row. QryProject
 * loads these in GetSelectFieldList and calls GetSelectString on each while compiling to get its
 * select-list entry. On save, QryProject sets SuiteId, calls SaveField for each field and then
 * DeleteFieldItems to drop rows no longer listed. RecordID decides between insert and update, and
 * carries the new id back after an insert.
 */
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using MyHRDAL;
using TelleLia.DBObject;
using TelleLia.DBFun;

namespace TelleLia.Qry
{
	/// <summary>
	/// 选择字段的属性和方法
	/// </summary>
	public class SelField : HrField
	{
		#region 成员变量
		private int _orderNo;
		private int _recordId;
		private int _suiteId;
		private string _caption;
		private StatFunEnum _statFun;
        private string _extraAl;
		#endregion

		#region 方法
        /// <summary>
        /// 删除选择字段
        /// </summary>
        /// <param name="SuiteId"></param>
        /// <param name="IDList"></param>
        /// <param name="Include">是删除选择的IDList中的纪录 还是删除IDList中以外的记录</param>
        /// <returns></returns>
        public bool DeleteFieldItems(int SuiteId, string IDList, IncludeEnum Include)
        {
            // With IncludeEnum.Exclude, the suite's rows whose FieldID is not in the list are
            // deleted; with any other value, the rows in the list are deleted. With SuiteId 4,
            // '0,5,9' and Exclude, every field of suite 4 except 5 and 9 is removed. An id list
            // that fails to parse returns false and deletes nothing.
            string idList = ToIdList(IDList);
            if (idList == null)
                return false;
            string sqlWhere;
            sqlWhere = (Include == IncludeEnum.Exclude) ? " not in " : " in ";
            string sqlExp =  " delete from RYQueryFields where SuiteId=" + SuiteId + " and FieldID " + sqlWhere + "(" + idList + ")";
            MyHRDAL.THRDAL objDAL = new THRDAL();
            bool retValue = objDAL.ExecuteNonQuery(sqlExp);
            objDAL.Close();

            return retValue;
        }

        /// <summary>
        /// Re-renders the ids as invariant integers, so ' 5, 9' gives '5,9'. Returns null when the
        /// input is null or any part is empty or not an integer, which DeleteFieldItems treats as
        /// failure.
        /// </summary>
        internal static string ToIdList(string idList)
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
        /// <summary>
        /// 得到选择表达式
        /// </summary>
        /// <param name="QueryType"></param>
        /// <returns></returns>
        public string GetSelectString(QryEnum QueryType)
        {
            string aliasName = GetFieldAliasName();//这样结果集中，栏目间的信息不再丢失，然后再通过转换，改回相映的栏目名，例如 A0101.A0101。这样与外部交互信息正常，又解决的栏目问题。
            // Only a UserStat query changes the text; every other query type gets the alias
            // unchanged. In a UserStat query, a field whose StatFun is none of the five aggregates
            // also stays bare.
            if (QueryType == QryEnum.UserStat)
            {
                string statString = "";
                switch (this.StatFun)
                {
                    case StatFunEnum.StatCount:
                        statString = "Count";
                        break;
                    case StatFunEnum.StatSum:
                        statString = "Sum";
                        break;
                    case StatFunEnum.StatAvg:
                        statString = "Avg";
                        break;
                    case StatFunEnum.StatMin:
                        statString = "Min";
                        break;
                    case StatFunEnum.StatMax:
                        statString = "Max";
                        break;
                }
                if (statString.Length > 0)
                {
					//判断字段类型
					 HrDBField dbField = new HrDBField(aliasName.Replace(".", "_"));

                    // Field metadata is looked up by the alias with dots turned into underscores,
                    // so A01.A0101 becomes A01_A0101. Encrypted values are passed through dbo.d
                    // and converted before aggregation: float types to their own type with the
                    // stored width and precision, integer types to INT. Other types are aggregated
                    // unconverted.
                    if (dbField.IsEncrypt)
                    {
						if(DataType.IsFloat(dbField.ColType))
						{
							aliasName = "CONVERT(" + dbField.ColType + "(" + dbField.ColWidth.ToString() + "," + dbField.ColPrecision.ToString() + "),dbo.d(" + aliasName + "))";
						}
						else if(DataType.IsInt(dbField.ColType))
						{
							aliasName = "CONVERT(INT,dbo.d(" + aliasName + "))";
						}
                    }
                    // With StatSum, an empty ExtraAl and the caption Total, the result is
                    // 'Sum(A01.A0101)  "Total"'. Double quotes inside the caption are doubled, so
                    // a"b becomes "a""b".
                    aliasName = statString + "(" + aliasName + ") " + ExtraAl + " \"" + this.Caption.Replace("\"", "\"\"") + "\"";
                }

            }

            return aliasName;
        }
        /// <summary>
        /// Saves the Select filed object
        /// </summary>
        /// <returns></returns>
        public int SaveField()
        {
            string sqlExp;
            int iRet;
            MyHRDAL.THRDAL objDAL = new THRDAL();
            // RecordID 0 inserts a row and stores the new FieldID in RecordID. Otherwise the row
            // is updated, and RecordID is returned on success or 0 on failure.
            if (RecordID == 0)
            {
                MyHRDAL.THRCommand objCMD = new THRCommand();
                sqlExp = "INSERT INTO RYQueryFields(SuiteId,ColumnID,OrderNo,StatType,Caption,ExtraAl) VALUES (@SuiteId, @ColumnID, @OrderNo, @StatType, @Caption, @ExtraAl)";
                objCMD.Parameters.Add("@SuiteId", SqlDbType.Int).Value = this.SuiteId;
                objCMD.Parameters.Add("@ColumnID", SqlDbType.Int).Value = this.ColumnID;
                objCMD.Parameters.Add("@OrderNo", SqlDbType.Int).Value = this.OrderNo;                
                objCMD.Parameters.Add("@StatType", SqlDbType.SmallInt).Value = (int)this.StatFun;
                objCMD.Parameters.Add("@Caption", SqlDbType.VarChar, 255).Value = this.Caption;
                // A null ExtraAl is stored as NULL; GetSelectFieldList reads it back as an empty
                // string.
                if (ExtraAl == null)
                {
                    objCMD.Parameters.Add("@ExtraAl", SqlDbType.VarChar, 255).Value = System.DBNull.Value;
                }
                else
                {
                    objCMD.Parameters.Add("@ExtraAl", SqlDbType.VarChar, 255).Value = this.ExtraAl;
                }
                // The insert must return the new FieldID as a scalar: through RETURNING on
                // PostgreSQL, or through SCOPE_IDENTITY() on other databases.
                if (THRDAL.DBType == DBType.Postgre)
                {
                    sqlExp = sqlExp + " returning FieldId;";
                }
                else
                {
                    sqlExp = sqlExp + "; Select SCOPE_IDENTITY();";
                }
                objCMD.CommandText = sqlExp;
                iRet = int.Parse(objDAL.ExecuteScalar(objCMD).ToString());
                RecordID = iRet;
            }
            else
            {
                sqlExp = "UPDATE RYQueryFields SET SuiteId = " + SuiteId + ", ColumnID =" + ColumnID + ", OrderNo =" + OrderNo + ",  StatType =" + (int)StatFun + ", Caption = '" + CommonFun.Soften4Sql(this.Caption) + "', ExtraAl = '" + CommonFun.Soften4Sql(this.ExtraAl) + "'\tWHERE FieldID =" + RecordID;
                iRet = objDAL.ExecuteNonQuery(sqlExp) ? RecordID : 0;

            }
            objDAL.Close();
            return iRet;
        }
		#endregion
		#region 属性
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}
        /// <summary>
        /// 如果不为NULL 则用NVL代替
        /// </summary>
		public string ExtraAl
		{
			// GetSelectString places this text between the aggregate and the caption alias.
			get { return _extraAl; }
			set { _extraAl = value; }
		}
		/// <summary>
		/// 选择顺序号
		/// </summary>
		public int OrderNo
		{
			get{return _orderNo;}
			set{_orderNo = value;}
		}

		/// <summary>
		/// 记录ID
		/// </summary>
		public int RecordID
		{
			// 0 marks a field not yet stored. SaveFieldList collects this value after each save to
			// decide which rows to keep.
			get {return _recordId;}
			set {_recordId = value;}
		}
		/// <summary>
		/// 统计方式
		/// </summary>
		public StatFunEnum StatFun
		{
			get { return _statFun; }
			set { _statFun = value; }
		}
		/// <summary>
		/// 查询问卷ID
		/// </summary>
		public int SuiteId
		{
			// QryProject.SaveFieldList sets this just before calling SaveField.
			get { return _suiteId; }
			set { _suiteId = value; }
		}
		#endregion
	}
}
