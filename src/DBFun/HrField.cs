/*
 * Extends HrDBField with a caption, a type enum and SQL names derived from the inherited TableName
 * and ColName. CheckEqual decides whether two fields' column types are compatible, and
 * GetFieldAliasName resolves a column ID through HrWebColumns to a Table.Column expression.
 */
using System;
using TelleLia.DBObject;

namespace TelleLia.DBFun
{
	/// <summary>
	/// 列字段
	/// </summary>
	public class HrField:HrDBField
	{
		private bool _bGenerateSelectName;


		private DataTypeEnum _dataTypeEnum;


		/// <summary>
		/// 对应webcolumnsID
		/// </summary>
		private int _iFieldID;


		/// <summary>
		/// 显示标题
		/// </summary>
		private string _sCaption;


		/// <summary>
		/// 字段在SQL的Select语句中使用名称
		/// </summary>
		private string _sSelectFieldName;


		/// <summary>
		/// 字段在SQL的Select语句中使用名称
		/// </summary>
		private string _sSourceFieldName;


		public HrField()
		{		
		}


		public HrField(int FieldID):base(FieldID)
		{			
		}


		/// <summary>
		/// The parameter names match the inherited properties, so this. is needed to assign them.
		/// </summary>
		public HrField(int ColumnID,string DisplayLabel)
		{
			this.ColumnID=ColumnID;
			this.DisplayLabel=DisplayLabel;
		}

		public bool CheckEqual( HrField Target )
		{
			bool isEqual = false;
			// Through GetDotNetDataType, an int column and a decimal column both count as Int.
			DataTypeEnum srcDataType = DataType.GetDotNetDataType( this.ColType );
			DataTypeEnum tgtDataType = DataType.GetDotNetDataType( Target.ColType );
			if ( srcDataType != tgtDataType ) return isEqual;
			switch ( tgtDataType )
			{
				case DataTypeEnum.Int:
				case DataTypeEnum.Date:
					break;
				case DataTypeEnum.String:
					// A wider string source fits only a target whose ColType is exactly "text";
					// e.g. an nvarchar of width 50 against a varchar of width 20 gives false,
					// while against text it gives true.
					if ( this.ColWidth > Target.ColWidth ) 
					{
						if ( srcDataType != DataTypeEnum.String || Target.ColType != "text" )
							return isEqual;
					}
					break;
				// None and any other kind give false, even when both sides share the same
				// unrecognised type.
				default:
					return isEqual;
			}

			return true;
		}


		private void FieldAliasName()
		{
			// While _bGenerateSelectName is false, both names are rebuilt on each read from the
			// current TableName and ColName, e.g. Emp and Name give Emp_Name and Emp.Name.
			if ( !_bGenerateSelectName )
			{
				this._sSelectFieldName=this.TableName + "_" + this.ColName;
				this._sSourceFieldName = this.TableName + '.' + this.ColName;
			}
		}

		
		/// <summary>
		/// 根据columnsID获取字段在SQL的Select语句中使用名称
		/// </summary>
		/// <returns>SQL的Select语句中使用名称</returns>
		public string GetFieldAliasName()
		{
			return GetFieldAliasName(ColumnID);
		}


        /// <summary>
        /// 根据columnsID获取字段在SQL的Select语句中使用名称
        /// </summary>
        /// <param name="columnId">columnsID</param>
        /// <returns>SQL的Select语句中使用名称</returns>
        public string GetFieldAliasName(int columnId)
        {
            HrDBField objField = HrWebColumns.GetFeild(columnId);
            // An unknown column ID yields the empty string; otherwise the names come from the
            // looked-up field, not from this object.
            if (objField == null)
            {
                return string.Empty;
            }
            return string.Format("{0}.{1}",objField.TableName,objField.ColName);
        }


		public DataTypeEnum dataTypeEnum
		{
			get
			{
				return _dataTypeEnum;
			}
			set
			{
				_dataTypeEnum = value;
			}
		}


		/// <summary>
		/// 字段在SQL的Select语句中使用名称
		/// </summary>
		public string SelectFieldName
		{
			get
			{
				FieldAliasName();
				return _sSelectFieldName;
			}
		}


		public string SourceFieldName
		{
			get
			{
				FieldAliasName();
				return _sSourceFieldName;
			}		
		}
	}
}
