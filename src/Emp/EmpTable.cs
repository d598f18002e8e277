/*
 * Describes employee-related tables and builds lists of them from the WebTables catalogue.
 * GetMainTable fills the current instance with the A01 table's names and labels. Each list method
 * opens a THRDAL reader, copies visible rows in tableorder into new EmpTable objects, then closes
 * the reader and the data layer. GetAllTableList and GetJoinTableList put the A01 entry first and
 * append subtables, and GetAllTableList also appends tables of type 8. GetHasRightTables then
 * narrows any such list to the tables the user may select from.
 */
using System;
using System.Data.SqlClient;
using MyHRDAL;
using TelleLia.Pub;
using TelleLia.DBFun;

namespace TelleLia.Emp
{
	/// <summary>
	/// 代表数据库中的一个表
	/// </summary>
	public class EmpTable : HrTable
	{
		#region 私有属性
		private int FUserId;
		#endregion
		
		#region 构造方法
		public EmpTable()
		{

		}

		public EmpTable(int AUserId)
		{
			FUserId = AUserId;
		}
		#endregion

		#region 公共方法
		/// <summary>
		/// 获取全部人员相关的数据表
		/// </summary>
		public EmpTableList GetAllTableList()
		{
			EmpTableList hrTables = new EmpTableList();
			// GetMainTable returns this instance after overwriting its names, so the first entry
			// of the list is the EmpTable this method was called on.
			hrTables.Add(GetMainTable());
			EmpTableList _tempList;
			_tempList = GetSubTableList();
			hrTables.AddRange(_tempList);
			_tempList = GetTypeTableList();
			hrTables.AddRange(_tempList);
			return hrTables;
		}

		/// <summary>
		/// 获取存在人员姓名标识的
		/// </summary>
		public EmpTableList GetJoinTableList()
		{
			EmpTableList hrTables = new EmpTableList();
			hrTables.Add(GetMainTable());
			EmpTableList _tempList;
			_tempList = GetSubTableList();
			hrTables.AddRange(_tempList);
			return hrTables;
		}

		public EmpTableList GetJoinTableList(string tableTypeId)
		{
			EmpTableList hrTables = new EmpTableList();
			hrTables.Add(GetMainTable());
			EmpTableList _tempList;
			_tempList = GetSubTableList(tableTypeId);
			hrTables.AddRange(_tempList);
			return hrTables;
		}

		/// <summary>
		/// 获得员工基本信息
		/// </summary>
		public EmpTable GetMainTable()
		{
			// Copies the names of HrTable("A01") into this instance and returns it, so calling
			// this method changes the object it is called on.
			HrTable hrTable = new HrTable("A01");
			TableName = hrTable.TableName;
			TableLabel = hrTable.TableLabel;
			EnUs = hrTable.EnUs;
			ZhTw = hrTable.ZhTw;
			OtherLanguage = hrTable.OtherLanguage;
			return this;
		}

		/// <summary>
		/// 返回用户权限允许的数据表
		/// </summary>
		/// <param name="HrTables">要验证的数据表</param>
		/// <param name="UserID">用户标识</param>
		/// <param name="ConnectString">连接字符串</param>
		public EmpTableList GetHasRightTables(EmpTableList HrTables, int UserID, string ConnectString)
		{
			HrUserFun hrUserFun = new HrUserFun(UserID, ConnectString);
			// Walks backwards so that RemoveAt does not shift entries not yet checked. The list
			// passed in is itself changed and returned. Every entry must be an EmpTable or the
			// cast throws.
			for (int i = HrTables.Count - 1; i > -1; i--)
			{
				EmpTable empTable = (EmpTable)HrTables[i];
				if (!hrUserFun.GetTableSelectPermission(empTable.TableName))
				{
					HrTables.RemoveAt(i);
				}
			}
			return HrTables;
		}

		/// <summary>
		/// 获得人员中的附表
		/// </summary>
		public EmpTableList GetAllSubTables()
		{
			EmpTableList empTables = new EmpTableList();

			THRDAL myHRDAL = new THRDAL();

			// isnull turns missing translations into empty strings, so the language fields are
			// never null. Only visible tables with TableTypeID 6, 79, 80 or 81 are read.
			System.Data.Common.DbDataReader rowSet = myHRDAL.ExecuteReader(
				"SELECT TableName, TableLabel,isnull(enus,'') enus,isnull(zhtw,'') zhtw,isnull(OtherLanguage,'') OtherLanguage FROM dbo.WebTables " +
				"WHERE (TableTypeID = '6' or TableTypeID = '79' or TableTypeID = '80' or TableTypeID = '81' ) AND (TableVisible >0 ) " +
				"ORDER BY tableorder"
			);
			while (rowSet.Read())
			{
				EmpTable empTable = new EmpTable();
				empTable.TableName = rowSet["TableName"].ToString();
				empTable.TableLabel = rowSet["TableLabel"].ToString();
				empTable.EnUs = rowSet["enus"].ToString();
				empTable.ZhTw = rowSet["zhtw"].ToString();
				empTable.OtherLanguage = rowSet["OtherLanguage"].ToString();
				empTables.Add(empTable);
			}
			rowSet.Close();
			myHRDAL.Close();

			return empTables;
		}

		//获取附表类型的相关附表
		public EmpTableList GetSubTableList()
		{
			EmpTableList empTables = new EmpTableList();
			THRDAL myHRDAL = new THRDAL();
			// Reads only visible tables with TableTypeID 6.
			System.Data.Common.DbDataReader rowSet = myHRDAL.ExecuteReader(
				"SELECT TableName, TableLabel,isnull(enus,'') enus,isnull(zhtw,'') zhtw,isnull(OtherLanguage,'') OtherLanguage FROM dbo.WebTables " +
				"WHERE (TableTypeID = '6') AND (TableVisible >0 ) " +
				"ORDER BY tableorder"
			);
			while (rowSet.Read())
			{
				EmpTable empTable = new EmpTable();
				empTable.TableName = rowSet["TableName"].ToString();
				empTable.TableLabel = rowSet["TableLabel"].ToString();
				empTable.EnUs = rowSet["enus"].ToString();
				empTable.ZhTw = rowSet["zhtw"].ToString();
				empTable.OtherLanguage = rowSet["OtherLanguage"].ToString();
				empTables.Add(empTable);
			}
			rowSet.Close();
			myHRDAL.Close();
			return empTables;
		}

		//获取附表类型的相关附表
		public EmpTableList GetSubTableList(string tableTypeId)
		{
			EmpTableList empTables = new EmpTableList();
			// The type id is spliced into the query text with quotes doubled. A null id becomes ''
			// and matches only rows with an empty TableTypeID.
			string selectSql =
						string.Format(
						"SELECT TableName, TableLabel,isnull(enus,'') enus,isnull(zhtw,'') zhtw,isnull(OtherLanguage,'') OtherLanguage FROM dbo.WebTables " +
						"WHERE (TableTypeID = '{0}') AND (TableVisible >0 ) " +
						"ORDER BY tableorder", (tableTypeId ?? string.Empty).Replace("'", "''"));

			THRDAL myHRDAL = new THRDAL();
			System.Data.Common.DbDataReader rowSet = myHRDAL.ExecuteReader(selectSql);
			while (rowSet.Read())
			{
				EmpTable empTable = new EmpTable();
				empTable.TableName = rowSet["TableName"].ToString();
				empTable.TableLabel = rowSet["TableLabel"].ToString();
				empTable.EnUs = rowSet["enus"].ToString();
				empTable.ZhTw = rowSet["zhtw"].ToString();
				empTable.OtherLanguage = rowSet["OtherLanguage"].ToString();
				empTables.Add(empTable);
			}
			rowSet.Close();
			myHRDAL.Close();
			return empTables;
		}

		public EmpTableList GetTypeTableList()
		{
			EmpTableList empTables = new EmpTableList();
			// Only names and labels are read for type 8 tables, so EnUs, ZhTw and OtherLanguage
			// keep whatever values a new EmpTable starts with.
			string selectSql =
						"SELECT TableName, TableLabel FROM dbo.WebTables " +
						"WHERE (TableTypeID = '8') AND (TableVisible >0 ) order by tableorder";

			THRDAL myHRDAL = new THRDAL();
			System.Data.Common.DbDataReader rowSet = myHRDAL.ExecuteReader(selectSql);
			while (rowSet.Read())
			{
				EmpTable empTable = new EmpTable();
				empTable.TableName = rowSet["TableName"].ToString();
				empTable.TableLabel = rowSet["TableLabel"].ToString();
				empTables.Add(empTable);
			}
			rowSet.Close();
			myHRDAL.Close();
			return empTables;
		}
		#endregion
	}

	/// <summary>
	/// Adds no members; it names the list type that the EmpTable methods return.
	/// </summary>
	public class EmpTableList : HrTableList
	{
		public EmpTableList()
			: base()
		{ }
	}
}
