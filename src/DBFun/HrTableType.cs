/*
 * Describes a table type with an ID, a caption and edit, add and delete permissions, and looks up
 * a type's module or its WebTables entries. The table lookups go through a new HrTable's
 * GetTablesBySqlExp with the standard option 1.
 */
using System;
using System.Text;
using MyHRDAL;

namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTableType 的摘要说明。
	/// </summary>
	public class HrTableType
	{
		#region Property
	
		/// <summary>
		/// ID
		/// </summary>
		private int _nTypeID;
		public int TypeID
		{
			get{ return _nTypeID;}
			set{ _nTypeID = value; }
		}
	
		/// <summary>
		/// 名称
		/// </summary>
		private string _sCaption;
		public string Caption
		{
			get{ return _sCaption;}
			set{ _sCaption = value; }
		}
	
		/// <summary>
		/// 允许修改
		/// </summary>
		private bool _bAllowEdit;
		public bool AllowEdit
		{
			get{ return _bAllowEdit;}
			set{ _bAllowEdit = value; }
		}
	
		/// <summary>
		/// 允许增加
		/// </summary>
		private bool _bAllowAdd;
		public bool AllowAdd
		{
			get{ return _bAllowAdd;}
			set{ _bAllowAdd = value; }
		}
	
		/// <summary>
		/// 允许删除
		/// </summary>
		private bool _bAllowDelete;
		public bool AllowDelete
		{
			get{ return _bAllowDelete;}
			set{ _bAllowDelete = value; }
		}
	
		#endregion

		public HrTableType()
		{
		}

		public HrTableType(int typeID, string caption)
		{
			TypeID = typeID;
			Caption = caption;
		}

		/// <summary>
		/// editMode holds one flag per character: position 0 is edit, 1 is add and 2 is delete.
		/// Only '1' enables a flag, so "101" allows edit and delete but not add. Fewer than three
		/// characters throws ArgumentOutOfRangeException.
		/// </summary>
		public HrTableType(int typeID, string caption, string editMode)
		{
			TypeID = typeID;
			Caption = caption;
			if (editMode.Substring(0, 1) == "1")
				AllowEdit = true;
			if (editMode.Substring(1, 1) == "1")
				AllowAdd = true;
			if (editMode.Substring(2, 1) == "1")
				AllowDelete = true;
		}

		/// <summary>
		/// Convert.ToString turns a null or DBNull result into an empty string, so an unknown type
		/// gives "".
		/// </summary>
		public string GetModuleIdByTableType(int TableTypeID)
		{
			StringBuilder strSql = new StringBuilder(" select ModuleId from WebTableType where TableTypeID=");
			strSql.Append(TableTypeID.ToString());

			return Convert.ToString(HrSqlHelper.ExecuteScalar(strSql.ToString()));
		}

		/// <summary>
		/// Returns every WebTables entry of the type, ordered by module and table order.
		/// </summary>
		public HrTableList GetTablesByTableType(int TypeID)
		{
			HrTable ctable = new HrTable();
			return ctable.GetTablesBySqlExp("TableTypeID =" + TypeID.ToString(), 1);
		}

		/// <summary>
		/// Restricts the result to tables with a non-zero TableVisible.
		/// </summary>
		public HrTableList GetTablesByTableType(int typeID, bool visible)
		{
			HrTable ctable = new HrTable();
			return ctable.GetTablesBySqlExp("TableTypeID =" + typeID.ToString() + 
				" and (TableVisible !=0 )", 1);
		}


	}
}
