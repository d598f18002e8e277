/*
 * Holds one built-in function parameter's name and type; DbFunc.ConvertObject fills it from one
 * ParaN/DataTypeN column pair, using None for a blank type.
 */
namespace TelleLia.DBFun
{
	/// <summary>
	/// DbFunPara 
	/// </summary>
	public class DbFunPara
	{
		private int _iID
		{
			get;
			set;
		}


		/// <summary>
		/// 参数类型：1整形，2字符型，3二进制，4日期型，5小数
		/// </summary>
		private DataTypeEnum _dataType;


		/// <summary>
		/// 参数名称
		/// </summary>
		private string _sParameterName;


		public DataTypeEnum DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
			}
		}


		public string ParameterName
		{
			get
			{
				return _sParameterName;
			}
			set
			{
				_sParameterName = value;
			}
		}
	}
}
