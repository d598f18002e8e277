/*
 * Classifies database column type names into DataTypeEnum groups by matching the lowercased name
 * as a whole comma-delimited token in fixed lists, and holds a name, format and enum for one type.
 * GetDataTypeToFunc and GetDotNetDataType build on the Is* tests, and HrField.CheckEqual uses
 * GetDotNetDataType to compare columns.
 */
using System;

namespace TelleLia.DBFun
{
	/// <summary>
	/// DataType 的摘要说明。
	/// </summary>
	public class DataType
	{
		private DataTypeEnum _typeEnum;
		private string _sFormat;
		private string _sName;
		/// <summary>
		/// 是否字符类型
		/// </summary>
		public static bool IsChar( string DataType )
		{
			// Wrapping the name in commas means only whole tokens match, so "CHAR" matches but
			// "var" does not; a null name throws on ToLower.
			if ( ",char,varchar,text,string,nchar,nvarchar,ntext,".IndexOf( "," + DataType.ToLower() + "," ) > -1 )
				return true;
			else
				return false;
		}
		/// <summary>
		/// 是否为日期类型
		/// </summary>
		public static bool IsDate( string DataType )
		{
			if ( ",smalldatetime,datetime,date,".IndexOf( "," + DataType.ToLower() + "," ) > -1 )
				return true;
			else
				return false;
		}


        public static bool IsDateTime(string editFormat)
        {
            if (",datetime,".IndexOf(","+editFormat.ToLower()+",") > -1)
				return true;
			else
				return false;
        }

        public static bool IsTime(string editFormat)
        {
            if (",time,".IndexOf(","+editFormat.ToLower()+",") > -1)
				return true;
			else
				return false;
        }

		/// <summary>
		/// 是否为小数类型
		/// </summary>
		public static bool IsFloat( string DataType )
		{
			if ( ",smallmoney,float,money,decimal,numeric,".IndexOf( "," + DataType.ToLower() +","  ) > - 1 )
				return true;
			else
				return false;
		}
		/// <summary>
		/// 是否整数类型
		/// </summary>
		public static bool IsInt( string DataType )
		{
			// A token may contain a space, so "int identity" is matched as one name.
			if ( ",smallint,int,int identity,".IndexOf( "," + DataType.ToLower() + "," ) > -1 )
				return true;
			else
				return false;
		}


		/// <summary>
		/// 是否数值类型
		/// </summary>
		public static bool IsNumeric( string DataType )
		{
			// This list is the union of the IsFloat and IsInt lists.
			if ( ",smallmoney,float,smallint,int,money,int identity,decimal,numeric,".IndexOf( "," + DataType.ToLower() + "," ) > -1 )
				return true;
			else
				return false;
		}


		/// <summary>
		/// Returns the empty string for None and for any value not listed.
		/// </summary>
		public string GetCaptionByDataType(DataTypeEnum dataTypeEnum)
		{
			switch(dataTypeEnum)
			{
				case DataTypeEnum.Int:
					return "整数类型";
				case DataTypeEnum.String:
					return "字符类型";
				case DataTypeEnum.Image:
					return "二进制类型";
				case DataTypeEnum.Date:
					return "日期类型";
				case DataTypeEnum.Float:
					return "小数类型";
			}
			return "";
		}


		/// <summary>
		/// Returns Float for money, decimal and similar names, unlike GetDotNetDataType; unknown
		/// names such as "bit" give None. The tested lists do not overlap, so the order of checks
		/// does not change the result.
		/// </summary>
		public static DataTypeEnum GetDataTypeToFunc( string DataType)
		{
			if(IsInt(DataType))
				return DataTypeEnum.Int;
			if(IsFloat(DataType))
				return DataTypeEnum.Float;
			if(IsChar(DataType))
				return DataTypeEnum.String;
			if (IsDate(DataType))
				return DataTypeEnum.Date;

			return DataTypeEnum.None;
		}


		/// <summary>
		/// Every numeric name maps to Int, so "decimal" gives Int and Float is never returned.
		/// </summary>
		public static DataTypeEnum  GetDotNetDataType(string DataType )
		{
			if ( IsNumeric(DataType))
				return DataTypeEnum.Int;
			if(IsChar(DataType))
				return DataTypeEnum.String;
			if (IsDate(DataType))
				return DataTypeEnum.Date;

			return DataTypeEnum.None;
		}


		/// <summary>
		/// Any exception from parsing, including the NullReferenceException of a null obj, yields
		/// false; double.Parse reads the text with the current culture.
		/// </summary>
		public static bool IsNumeric(object obj)
		{
			bool flag = true;
			try
			{
				double.Parse(obj.ToString());
				return flag;
			}
			catch(Exception)
			{
				flag = false;
			}
			return flag;
		}


		/// <summary>
		/// 格式
		/// </summary>
		public string Format
		{
			get
			{
				return _sFormat;
			}
			 set
			{
				_sFormat = value;
			}

		}


		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return _sName;
			}
			set
			{
				_sName = value;
			}
		}


		/// <summary>
		/// Operators
		/// </summary>
		public OperatorList Operators
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// 数据类型枚举
		/// </summary>
		public DataTypeEnum TypeEnum
		{
			get
			{
				return _typeEnum;
			}
			set
			{
				_typeEnum = value;
			}
		}
	}
}
