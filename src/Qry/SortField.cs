/*
 * Saves, deletes and formats the sort fields of a query suite stored in RYQuerySorts. The delete
 * methods build SQL text and run it through a new THRDAL that is closed afterwards. SaveSort
 * inserts when RecordID is 0 and stores the new SortID back into RecordID; otherwise it updates
 * the row with that id. GetSortFormat combines the field alias with Direction.
 */
using System.Data;
using MyHRDAL;
using TelleLia.DBFun;

namespace TelleLia.Qry
{
	/// <summary>
	/// 排序字段的属性和方法（表 RYQuerySorts）
	/// </summary>
	public class SortField : HrField
	{
		#region 成员变量
		private int _orderNo;
		private int _recordId;
		private int _suiteId;
		private SortDirectionEnum _direction;
		#endregion

		#region 方法
        /// <summary>
        /// 删除排序字段
        /// </summary>
        /// <param name="SuiteId"></param>
        /// <param name="IDList"></param>
        /// <param name="Include">是删除选择的IDList中的纪录 还是删除IDList中以外的记录</param>
        /// <returns></returns>
        public bool DeleteItems(int SuiteId, string IDList, IncludeEnum Include)
        {
            // A null result from SelField.ToIdList returns false before any SQL runs. Exclude
            // deletes rows outside the list, and any other value deletes rows inside it. For
            // example, SuiteId 5, list 1,2 and Exclude give "SortID not in (1,2)".
            string idList = SelField.ToIdList(IDList);
            if (idList == null)
                return false;
            string sqlWhere = (Include == IncludeEnum.Exclude) ? " not in " : " in ";
            string sqlExp = " delete from RYQuerySorts where SuiteId=" + SuiteId + " and SortID " + sqlWhere + "(" + idList + ")";
            MyHRDAL.THRDAL objDAL = new THRDAL();
            bool retValue = objDAL.ExecuteNonQuery(sqlExp);
            objDAL.Close();
            return retValue;
        }

        /// <summary>
        /// 删除查询问卷的全部排序字段
        /// </summary>
        public bool DeleteItems(int SuiteId)
        {
            MyHRDAL.THRDAL objDAL = new THRDAL();
            bool retValue = objDAL.ExecuteNonQuery(" delete from RYQuerySorts where SuiteId=" + SuiteId);
            objDAL.Close();
            return retValue;
        }

        /// <summary>
        /// 得到排序表达式；统计查询只返回字段（调用方同时用于 Group By）
        /// </summary>
        public string GetSortFormat(QryEnum QueryType)
        {
            string aliasName = GetFieldAliasName();
            // Statistics queries get the bare alias, so the same text can serve GROUP BY.
            // Otherwise ASC is appended only for SortDirectionEnum.ASC, and DESC for every other
            // value.
            if (QueryType == QryEnum.UserStat)
                return aliasName;
            return aliasName + (Direction == SortDirectionEnum.ASC ? " ASC" : " DESC");
        }

        /// <summary>
        /// 保存排序字段
        /// </summary>
        public int SaveSort()
        {
            int iRet;
            MyHRDAL.THRDAL objDAL = new THRDAL();
            MyHRDAL.THRCommand objCMD = new THRCommand();
            // These four parameters are shared by the INSERT and the UPDATE; only the UPDATE adds
            // @SortID.
            objCMD.Parameters.Add("@SuiteId", SqlDbType.Int).Value = this.SuiteId;
            objCMD.Parameters.Add("@ColumnID", SqlDbType.Int).Value = this.ColumnID;
            objCMD.Parameters.Add("@OrderNo", SqlDbType.Int).Value = this.OrderNo;
            objCMD.Parameters.Add("@Direction", SqlDbType.SmallInt).Value = (int)this.Direction;
            if (RecordID == 0)
            {
                string sqlExp = "INSERT INTO RYQuerySorts(SuiteId,ColumnID,OrderNo,Direction) VALUES (@SuiteId, @ColumnID, @OrderNo, @Direction)";
                // The new key comes back in the same round trip: RETURNING on PostgreSQL,
                // SCOPE_IDENTITY otherwise. ExecuteScalar reads the first value, which is then
                // parsed as an int.
                if (THRDAL.DBType == DBType.Postgre)
                    sqlExp = sqlExp + " returning SortID;";
                else
                    sqlExp = sqlExp + "; Select SCOPE_IDENTITY();";
                objCMD.CommandText = sqlExp;
                iRet = int.Parse(objDAL.ExecuteScalar(objCMD).ToString());
                RecordID = iRet;
            }
            else
            {
                objCMD.CommandText = "UPDATE RYQuerySorts SET SuiteId = @SuiteId, ColumnID = @ColumnID, OrderNo = @OrderNo, Direction = @Direction WHERE SortID = @SortID";
                objCMD.Parameters.Add("@SortID", SqlDbType.Int).Value = RecordID;
                // Returns the unchanged RecordID on success and 0 on failure. An update that
                // matches no rows still counts as success, because only an exception makes
                // ExecuteNonQuery return false.
                iRet = objDAL.ExecuteNonQuery(objCMD) ? RecordID : 0;
            }
            objDAL.Close();
            return iRet;
        }
		#endregion

		#region 属性
		/// <summary>
		/// 排序方向
		/// </summary>
		public SortDirectionEnum Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}
		/// <summary>
		/// 排序顺序号
		/// </summary>
		public int OrderNo
		{
			get { return _orderNo; }
			set { _orderNo = value; }
		}
		/// <summary>
		/// 记录ID
		/// </summary>
		public int RecordID
		{
			get { return _recordId; }
			set { _recordId = value; }
		}
		/// <summary>
		/// 查询问卷ID
		/// </summary>
		public int SuiteId
		{
			get { return _suiteId; }
			set { _suiteId = value; }
		}
		#endregion
	}
}
