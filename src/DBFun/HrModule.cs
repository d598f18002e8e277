/*
 * Represents a module from Webmoduleinfo and lists modules and table types from WebTableType. The
 * string constructor loads the primary table and the comma-separated join and annex keys for one
 * ModuleId. The list methods create modules through InitObject with only ModuleId and ModuleName
 * set, leaving PrimaryTable empty and the key lists null. Module IDs placed in SQL have their
 * single quotes doubled so the value stays inside its literal.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Collections;

namespace TelleLia.DBFun
{
	/// <summary>
	/// 模块
	/// </summary>
	public class HrModule
	{
		/// <summary>
		/// 连接
		/// </summary>
        private ArrayList _AnnexKeys;


		/// <summary>
		/// 连接
		/// </summary>
        private ArrayList _JoinKeys;


		/// <summary>
		/// Starts empty so that modules built by the list methods report an empty table rather than
		/// null.
		/// </summary>
		private string _PrimaryTable="";


		/// <summary>
		/// 模块编号
		/// </summary>
		private string _sModuleID;


		private string _sModuleName;


		private const string conSelectExp=" select ModuleId, ModuleName from WebModuleInfo ";

		private const string conSelectTableTypeExp=" select TableTypeID, TableTypeDes,EditMode from WebTableType ";
		
		
		/// <summary>
		/// 
		/// </summary>
		public HrModule()
		{
		}


		/// <summary>
		/// 根据模块编号加载模块信息
		/// </summary>
		/// <param name="ModuleId"></param>
		public HrModule(string ModuleId)
		{
			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            StringBuilder strSelect = new StringBuilder(" select ModuleId, MainTable,KeyFields, AnnexKeys from Webmoduleinfo ");
			// A null ModuleId becomes the empty string before quote doubling.
			strSelect.AppendFormat(" where ModuleId = '{0}' ",(ModuleId ?? "").Replace("'", "''"));
            DbDataReader dr=_objTHRDAL.ExecuteReader(strSelect.ToString());
			// Precondition: a row with this ModuleId must exist, since its columns are read
			// directly after Read.
			dr.Read();
			this.PrimaryTable=dr.GetString(1);
			// KeyFields "EmpID,DeptID" becomes the list EmpID, DeptID; AnnexKeys is set only when
			// its column is not null and otherwise stays null.
			this.JoinKeys=ConvertKeysArray(dr.GetString(2));
			if (!Convert.IsDBNull(dr[3])) 
				this.AnnexKeys=ConvertKeysArray(dr.GetString(3));
			dr.Close();
			_objTHRDAL.Close();
		}

		#region InitObject
		/// <summary>
		/// Reads ordinals 0 and 1, matching the column order of conSelectExp.
		/// </summary>
		private void InitObject(DbDataReader dr,HrModule obj)
		{
			obj.ModuleId = dr.GetString( 0 );
			obj.ModuleName = dr.GetString( 1 );
		}
		#endregion InitObject


		/// <summary>
		/// 根据输入项编辑模式加载模块列表，输入操作专用
		/// </summary>
		/// <returns></returns>
		public HrModuleList GetModulesByEditMode()
		{
            StringBuilder strSelect = new StringBuilder(conSelectExp);
            // Keeps modules that own at least one table type whose EditMode starts with 1, ordered
            // by ModuleId.
            strSelect.AppendFormat(" where  ModuleId in (select ModuleId from WebTableType where (EditMode like '1%' ))");
			strSelect.Append(" order by ModuleId ");
			
			HrModuleList _locals=new HrModuleList();				
			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr=_objTHRDAL.ExecuteReader(strSelect.ToString());
			while (dr.Read())
			{				
				HrModule _Module=new HrModule();
				InitObject(dr, _Module );
				_locals.Add(_Module);
			}
			dr.Close();
			_objTHRDAL.Close();
			return _locals;
		}


		/// <summary>
		/// 根据数据处理模式获取模块列表
		/// </summary>
		/// <returns></returns>
		public HrModuleList GetModulesByTransFlag()
		{
            StringBuilder strSelect = new StringBuilder(conSelectExp);
            // Same shape as GetModulesByEditMode, but keeps modules with a table type whose
            // TransFlag is 1.
            strSelect.AppendFormat(" where ModuleId in (select ModuleId from WebTableType where TransFlag =1 )");
			strSelect.Append(" order by ModuleId ");
			
			HrModuleList _locals=new HrModuleList();				
			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr=_objTHRDAL.ExecuteReader(strSelect.ToString());
			while (dr.Read())
			{				
				HrModule _Module=new HrModule();
				InitObject(dr, _Module );
				_locals.Add(_Module);
			}
			dr.Close();
			_objTHRDAL.Close();			
			return _locals;
		}


		/// <summary>
		/// 根据模块编号获取
		/// </summary>
		/// <param name="moduleID"></param>
		/// <returns></returns>
		public HrTableTypeList GetTableTypesByModuleId(string moduleID)
		{
            StringBuilder strSelect = new StringBuilder(conSelectTableTypeExp);
			strSelect.Append(" where ");
			strSelect.AppendFormat(" ModuleId = '{0}' ",(moduleID ?? "").Replace("'", "''"));
			// The LIKE filter excludes null EditMode values, so GetString(2) below gets a value.
			strSelect.AppendFormat(" and (EditMode like '1%' )");
			
			HrTableTypeList _locals=new HrTableTypeList();				
			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr = _objTHRDAL.ExecuteReader(strSelect.ToString());

			while (dr.Read())
			{				
				_locals.Add(new HrTableType(dr.GetInt32(0),dr.GetString(1),dr.GetString(2)));
			}
			dr.Close();
			_objTHRDAL.Close();

			return _locals;
		}
		/// <summary>
		/// Splits without trimming, so "a, b" gives "a" and " b", and an empty string gives one
		/// empty element.
		/// </summary>
		private ArrayList ConvertKeysArray(string Keys)
		{
			return new ArrayList(Keys.Split(','));
		}
		#region AnnexKeys
		/// <summary>
		/// 附加连接字段
		/// </summary>
		public ArrayList AnnexKeys
		{
			get
			{
				return _AnnexKeys;
			}
			set
			{
				_AnnexKeys = value;
			}
		}


		#endregion AnnexKeys

		#region JoinKeys
		/// <summary>
		/// 主连接字段
		/// </summary>
		public ArrayList JoinKeys
		{
			get
			{
				return _JoinKeys;
			}
			set
			{
				_JoinKeys = value;
			}
		}
		#endregion JoinKeys

		#region ModuleID
		public string ModuleId
		{
			get
			{
				return _sModuleID;
			}
			set
			{
				_sModuleID = value;
			}
		}
		#endregion ModuleID

		#region ModuleName
		public string ModuleName
		{
			get
			{
				return _sModuleName;
			}
			set
			{
				_sModuleName = value;
			}
		}
		#endregion ModuleName


		#region PrimaryTable
		public string PrimaryTable
		{
			get
			{
				return _PrimaryTable;
			}
			set
			{
				_PrimaryTable = value;
			}
		}
		#endregion PrimaryTable
	}
}
