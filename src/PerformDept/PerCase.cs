/*
 * Reads and maintains one h12Dept node and the per-node state string kept in its state column. A
 * node is loaded by id or by code, and only a live row (endmark=1) loads; otherwise the id is 0
 * and code and name are empty. DataToLogicState rebuilds the state. GetCaseState decides a
 * CaseStateEnum for each property, EnumConvertToInt turns property and state into a position and a
 * digit, and UpdateState writes that digit with stuff(). GetStateEnum later reads a single
 * character back, and GetTypeState summarizes the first five.
 */
using MyHRDAL;

using System;
using System.Data.Common;

namespace TelleLia.PerformDept
{
	public class PerCase
	{
		#region 字段

		/// <summary>
		/// Node code (BM0000) that the code-based state queries and updates match on; empty when
		/// loading found no live row.
		/// </summary>
		private string _sortCode;
		/// <summary>
		/// Row id from h12Dept, 0 when not loaded; CheckDeleted and CheckNoWayState match on it.
		/// </summary>
		private int _sortId;
		private string _sortName;


		#endregion

		#region 构造器

		/// <summary>
		/// Empty node with id 0 and blank code and name; nothing is read from the database.
		/// </summary>
		public PerCase()
		{
			_sortCode = "";
			_sortName = "";
			_sortId = 0;
			_sortCode = "";
			_sortName = "";
		}

		/// <summary>
		/// Loads a live row by id. When no row comes back, or the data layer recorded an exception,
		/// the node stays empty. The reader and connection are closed after either branch.
		/// </summary>
		public PerCase(int sortId)
		{
			_sortCode = "";
			_sortName = "";

			string strSql = " select id,BM0000,MC0000 from h12Dept where endmark=1 and id=" + sortId.ToString();
			THRDAL hrdal = new THRDAL();
			DbDataReader objReader = hrdal.ExecuteReader(strSql);
			if (objReader.Read())
			{
				if (hrdal.LastException == null)
				{
					this._sortId = int.Parse(objReader["id"].ToString());
					this._sortCode = objReader["BM0000"].ToString();
					this._sortName = objReader["MC0000"].ToString();
				}
				else
				{
					this._sortId = 0;
					this._sortCode = "";
					this._sortName = "";
				}
			}
			else
			{
				this._sortId = 0;
				this._sortCode = "";
				this._sortName = "";
			}

			objReader.Close();
			hrdal.Close();
		}

		/// <summary>
		/// Same load as the id constructor but by code. SqlValue doubles single quotes so the value
		/// stays inside the SQL literal, e.g. A'1 is sent as 'A''1'.
		/// </summary>
		public PerCase(string sortCode)
		{
			_sortCode = "";
			_sortName = "";

			string strSql = " select id,BM0000,MC0000 from h12Dept where endmark=1 and bm0000='" + SqlValue(sortCode) + "'";
			THRDAL hrdal = new THRDAL();
			DbDataReader objReader = hrdal.ExecuteReader(strSql);
			if (objReader.Read())
			{
				if (hrdal.LastException == null)
				{
					this._sortId = int.Parse(objReader["id"].ToString());
					this._sortCode = objReader["BM0000"].ToString();
					this._sortName = objReader["MC0000"].ToString();
				}
				else
				{
					this._sortId = 0;
					this._sortCode = "";
					this._sortName = "";
				}
			}
			else
			{
				this._sortId = 0;
				this._sortCode = "";
				this._sortName = "";
			}

			objReader.Close();
			hrdal.Close();
		}
		#endregion

		#region 属性
		public string SortCode
		{
			get
			{
				return this._sortCode;
			}
		}

		public int SortId
		{
			get
			{
				return this._sortId;
			}
		}

		#endregion

		#region 私有方法

		/// <summary>
		/// 将数据库中的数据更新为规定的逻辑形式
		/// (棒形方案, 对象, 考核, 审核, 标准)
		/// </summary>
		public bool DataToLogicState()
		{
			// Writes the six state characters in position order and stops at the first failed
			// update, returning false. Sort must come last because its state is derived from
			// positions 1 to 5, which the earlier steps have just written. Example: if only the
			// Method and Object tables have rows, positions 1 to 5 become 11000 and Sort is
			// recorded as used (1).
			bool result = true;

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Method, this.GetCaseState(this._sortCode, PerPropertyEnum.Method));
			}

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Object, this.GetCaseState(this._sortCode, PerPropertyEnum.Object));
			}

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Grade, this.GetCaseState(this._sortCode, PerPropertyEnum.Grade));
			}

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Judge, this.GetCaseState(this._sortCode, PerPropertyEnum.Judge));
			}

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Standard, this.GetCaseState(this._sortCode, PerPropertyEnum.Standard));
			}

			if (result)
			{
				result = UpdateState(PerPropertyEnum.Sort, GetCaseState(this._sortCode, PerPropertyEnum.Sort));
			}

			return result;
		}

		#region 逻辑处理

		/// <summary>
		/// 转换参数PerProperty类型到逻辑处理上的类型
		/// </summary>
		/// <param name="tP">PerProperty类型值</param>
		public int EnumConvertToInt(PerPropertyEnum tP)
		{
			// Gives the 1-based character position of a property in h12Dept.state; any other value
			// falls back to position 1.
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
		///  转换状态类型到整型类型
		/// </summary>
		/// <param name="tS">状态</param>
		public int EnumConvertToInt(CaseStateEnum tS)
		{
			// Gives the digit stored in the state string. unknown is stored as 8, which
			// GetStateEnum reads back as unknown because only 0 to 3 have a case there.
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
		/// 转义SQL字符串值中的单引号
		/// </summary>
		private static string SqlValue(string value)
		{
			// Null passes through unchanged; otherwise each single quote is doubled.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 执行sql语句
		/// </summary>
		/// <param name="strSql">执行语句</param>
		public bool ExecuteSql(string strSql)
		{
			// Success means only that the data layer recorded no exception; an update that matches
			// no rows still returns true.
			THRDAL hrdal = new THRDAL();
			hrdal.ExecuteNonQuery(strSql);
			if (hrdal.LastException != null)
			{
				hrdal.Close();
				return false;
			}
			hrdal.Close();
			return true;
		}

		/// <summary>
		/// 查询赋值为String类型
		/// </summary>
		public object GetDataBySql(string strSql)
		{
			// The connection is closed in finally, so it is released even when the query throws.
			THRDAL hrdal = new THRDAL();
			try
			{
				return hrdal.ExecuteScalar(strSql);
			}
			finally
			{
				hrdal.Close();
			}
		}

		/// <summary>
		/// 通过Bm0000获取当前用户权限范围内部门编码中最小的
		/// </summary>
		/// <param name="A0188">用户的id</param>
		public string GetInitType(string A0188)
		{
			// Only live rows (endmark=1) count; among them, the owner's rows and every shared row
			// (share null or '1') match.
			string minBM0000sql = "select min(bm0000) from H12Dept where endmark=1 and (A0188='" + SqlValue(A0188) + "' or isnull(share,1)='1')";
			// min() over no rows yields SQL NULL. DBNull.ToString() is empty, so the caller gets
			// "" whether the value comes back as null or as DBNull.
			object result = GetDataBySql(minBM0000sql);
			if (result != null)
			{
				return result.ToString();
			}
			return "";
		}

		/// <summary>
		/// 根据指定棒形方案节点的状态
		/// </summary>
		public CaseStateEnum GetCaseState(string sortCode, PerPropertyEnum pId)
		{
			// An unmapped property gives unknown, and Sort is answered by GetTypeState from the
			// summary of the other positions. Every other property depends only on whether its
			// table has a row for the code.
			string tableName = "";
			tableName = GetTableNameByProperty(pId);

			switch (tableName)
			{
				case "err":
					return CaseStateEnum.unknown;
				case "h12Dept":
					return GetTypeState();
				default:
					break;
			}

			// Exact match on the code: any row makes the property used, and none leaves it init.
			string strSql = "select top 1 bm0000 from " + tableName + " where bm0000='" + SqlValue(sortCode) + "'";

			// Standard rows (h17) match by prefix and only when live, e.g. code A01 counts as used
			// if a live row A0103 exists.
			if (tableName == "h17")
			{
				strSql = "select top 1 0 from " + tableName + " where bm0000 like'" + SqlValue(sortCode) + "%' and endmark=1";
			}

			if (GetDataBySql(strSql) != null)
			{
				return CaseStateEnum.used;
			}
			else
			{
				return CaseStateEnum.init;
			}
		}

		/// <summary>
		/// 获取序号的下个号码(int)
		/// </summary>
		public int GetNextCode(string SeqName)
		{
			int result;

			THRDAL tmpDAL = new THRDAL();
			string strProc = "Exec GetNextSeqValue '" + SqlValue(SeqName) + "'";
			try
			{
				object tRes = null;
				tRes = tmpDAL.ExecuteScalar(strProc);
				// A null or DBNull result from the stored procedure resets the sequence row's
				// CurrentValue to 1 and yields 1.
				if (tRes == null || Convert.IsDBNull(tRes))
				{
					tmpDAL.ExecuteNonQuery("update WebSequences set CurrentValue=1 where seqname='" + SqlValue(SeqName) + "'");
					tRes = "1";
				}
				result = Convert.ToInt32(tRes.ToString());
			}
			finally
			{
				tmpDAL.Close();
			}
			return result;
		}

		/// <summary>
		/// 获取序号的下个号码 (String 对位数,填充位补充结果)
		/// </summary>
		public string GetNextCode(string SeqName, int Length, char FillChar)
		{
			// Pads the number on the left, e.g. 7 with length 4 and '0' gives 0007. PadLeft never
			// shortens, so 12345 stays 12345.
			return Convert.ToString(this.GetNextCode(SeqName)).PadLeft(Length, FillChar);
		}

		/// <summary>
		/// 通过枚举类型PerProperty类型到关联的表名
		/// </summary>
		public string GetTableNameByProperty(PerPropertyEnum pId)
		{
			// Each property is backed by one table. Sort maps to h12Dept itself, which
			// GetCaseState handles separately, and an unlisted value yields err.
			switch (pId)
			{
				case PerPropertyEnum.Method:
					return "h13Dept";
				case PerPropertyEnum.Object:
					return "h14Dept";
				case PerPropertyEnum.Grade:
					return "h15Dept";
				case PerPropertyEnum.Judge:
					return "h16Dept";
				case PerPropertyEnum.Standard:
					return "h17";
				case PerPropertyEnum.Sort:
					return "h12Dept";
				default:
					return "err";
			}
		}

		/// <summary>
		/// 获取指定树节点的职务状态
		/// </summary>
		public CaseStateEnum GetTypeState()
		{
			// Reads positions 1 to 5 of this node's state. No live row gives unknown and 00000
			// gives init. 11111 gives complete, or noway when CheckNoWayState finds an h22Dept
			// row. Any mix, such as 10100, gives used.
			string strSql = "select substring(state,1,5) from h12Dept where endmark=1 and bm0000='" + SqlValue(_sortCode) + "'";
			object obj = GetDataBySql(strSql);

			if (obj == null)
			{
				return CaseStateEnum.unknown;
			}

			string Val = obj.ToString().Trim();
			if (Val.Equals("00000"))
			{
				return CaseStateEnum.init;
			}
			else if (Val.Equals("11111"))
			{
				if (CheckNoWayState())
				{
					return CaseStateEnum.noway;
				}
				else
				{
					return CaseStateEnum.complete;
				}
			}
			else
			{
				return CaseStateEnum.used;
			}
		}

		/// <summary>
		/// (详细)节点的Bm0000编号状态
		/// </summary>
		public CaseStateEnum GetStateEnum(PerPropertyEnum pId)
		{
			return GetStateEnum(this._sortCode, pId);
		}

		/// <summary>
		/// (详细)节点的Bm0000编号状态
		/// </summary>
		public CaseStateEnum GetStateEnum(string sortCode, PerPropertyEnum pId)
		{
			// Refreshes the whole state string first: on this instance when the code matches,
			// otherwise on a node loaded by that code. A failed refresh returns unknown without
			// reading.
			if ((sortCode == _sortCode ? this : new PerCase(sortCode)).DataToLogicState())
			{
				// Reads the one character at the property's position, e.g. Grade reads position 3.
				// Digits 0 to 3 map back to states, and anything else, including the 8 for
				// unknown, falls through to unknown.
				string strSql = "select substring(state,"
								+ EnumConvertToInt(pId)
								+ ",1) from h12Dept where"
								+ " endmark=1 and bm0000='" + SqlValue(sortCode) + "'";
				object obj = GetDataBySql(strSql);
				if (obj == null)
				{
					return CaseStateEnum.unknown;
				}

				switch (int.Parse(obj.ToString()))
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
			return CaseStateEnum.unknown;
		}

		#endregion
		#endregion

		#region 公共方法

		/// <summary>
		/// 用户Id和节点Id是否相符合
		/// </summary>
		/// <param name="userId">用户Id</param>
		/// <param name="sortId">树节点Id</param>
		public bool CheckFieldVisible(string userId, string sortId)
		{
			string strSql = "select id from H12Dept where endmark=1 and bm0000='"
				+ SqlValue(sortId) + "' and A0188='" + SqlValue(userId) + "'";
			THRDAL hrdal = new THRDAL();
			object tmpValue = hrdal.ExecuteScalar(strSql);
			return ((tmpValue == null) || (tmpValue.ToString() == ""));
		}

		/// <summary>
		/// 查看是否已删除
		/// </summary>
		public bool CheckDeleted()
		{
			// True when the live row for this id is unused (used below 1) and its SendState is not
			// 1; a NULL SendState counts as 0.
			string strSql = "select BM0000 from H12Dept where endmark=1 and id=" + this._sortId.ToString() + " and used<1 and isnull(SendState,0)<>1";
			return (GetDataBySql(strSql) != null);
		}

		/// <summary>
		/// 查看是否已放弃考核
		/// </summary>
		public bool CheckNoWayState()
		{
			// True when h22Dept holds a row for this node's id with h2202 '02'; GetTypeState uses
			// it to tell complete from noway.
			string strSql = "select h2202 from h22Dept where h2202='02' and h12id=" + this._sortId.ToString();
			return (GetDataBySql(strSql) != null);
		}

		//查看是否修改过
		public bool CheckUpdated()
		{
			// Applies the same test as CheckDeleted.
			return CheckDeleted();
		}

		/// <summary>
		/// 更新节点的bm0000形成后,相应表的对相状态
		/// </summary>
		/// <param name="pId">枚举类型 类型</param>
		/// <param name="sId">枚举类型 类型</param>
		public bool UpdateState(PerPropertyEnum pId, CaseStateEnum sId)
		{
			return this.UpdateState(this._sortCode, pId, sId);
		}

		/// <summary>
		/// 更新节点的bm0000形成后,相应表的对相状态
		/// </summary>
		/// <param name="sortCode">节点编号</param>
		/// <param name="pId">枚举类型 类型</param>
		/// <param name="sId">枚举类型 类型</param>
		public bool UpdateState(string sortCode, PerPropertyEnum pId, CaseStateEnum sId)
		{
			string strSql = "update h12Dept set ";

			// stuff() replaces exactly one character at the property's position with the state
			// digit, e.g. Grade and used turn 000000 into 001000. Only live rows with the code are
			// changed.
			strSql = strSql +
				"state=stuff(state,"
				+ EnumConvertToInt(pId) +
				",1,'" + EnumConvertToInt(sId).ToString() + "') "
				+ "where endmark=1 and bm0000='" + SqlValue(sortCode) + "'";
			return ExecuteSql(strSql);
		}

		#endregion

		public static bool GetHideZbLink(int id)
		{
			// Parameterized by id with no endmark filter. Returns true only when the value is 1; a
			// missing row or NULL gives false.
			var cmd = new THRCommand("select HideZbLink from h12Dept where Id=@Id");
			cmd.Parameters.AddWithValue("@Id", id);
			var hrDal = new THRDAL();
			object val = hrDal.ExecuteScalar(cmd);
			return (val != null && val != DBNull.Value && (int)val == 1);
		}
	}
}
