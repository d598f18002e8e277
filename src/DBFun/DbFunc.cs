/*
 * Describes built-in functions stored in the WebInlineFuns table and loads them through THRDAL
 * readers. LoadFuncInfo fills the current object by FunID, while GetFuncList returns new objects
 * filtered by a scope flag and by first-parameter type. Both hand each row to ConvertObject, which
 * reads columns by ordinal, so the SELECT column order must stay FunID, Caption, ReturnType,
 * FunName, then the Para/DataType pairs. A Simple load sets only FunctionID and Caption.
 * FormatFuncName renders the loaded name and parameters as a call signature.
 */
using System;
using System.Data.Common;
using System.Text;

namespace TelleLia.DBFun
{
	/// <summary>
	/// DbFunc 
	/// </summary>
	[Serializable()]
	public class DbFunc
	{
		/// <summary>
		/// 函数参数
		/// </summary>
		private DbFunParaList _colParameters;


		/// <summary>
		/// 函数ID
		/// </summary>
		private int _iFunctionID;


		private DataTypeEnum _returnDataTypeEnum;

		[Serializable()]
		public enum EFunctionScope
		{
			/// <summary>
			/// Values are 1-based character positions in the ScopeFlag column: ConditionFun checks
			/// the first character and CBFun (2) checks the second.
			/// </summary>
			ConditionFun = 1,
			CBFun
		}
		[Serializable()]
		public enum ELoadOption
		{
			Simple = 1,
			All
		}

		/// <summary>
		/// 标题
		/// </summary>
		private string _sCaption;


		/// <summary>
		/// 函数名称
		/// </summary>
		private string _sFunName;


		private const string conSelectExp = "SELECT FunID, Caption, ReturnType,FunName, Para0, DataType0, Para1, DataType1, Para2, DataType2, Para3, DataType3, Para4, DataType4\tFROM WebInlineFuns ";


		/// <summary>
		/// Selects only FunID and Caption, which is all that ConvertObject reads for
		/// ELoadOption.Simple.
		/// </summary>
		private const string conSelectSimpleExp = " select FunID, Caption from WebInlineFuns ";
		/// <summary>
		/// DBFunc 的构造函数
		/// </summary>
		public DbFunc()
		{			
		}

		public DbFunc(int FunctionID)
		{
			LoadFuncInfo(FunctionID);
		}


		/// <summary>
		/// Passes SqlExp to HrSqlHelper.ExecuteNonQuery and returns its success flag.
		/// </summary>
		public bool CheckSqlExp( string SqlExp)
		{
			return HrSqlHelper.ExecuteNonQuery( SqlExp );
		}


        /// <summary>
        /// 格式化函数名称
        /// </summary>
        /// <returns></returns>
        public string FormatFuncName()
        {
            System.Text.StringBuilder sFuncName = new System.Text.StringBuilder(FunName);
            sFuncName.Append("(");
            int paraCount = 0;
            // Parameters is set only by a full load; on a DbFunc from the default constructor or
            // from a Simple load it is null and this foreach throws. With FunName "Age" and
            // parameters "birth" and "now", the result is "Age(birth,now)".
            foreach (DbFunPara para in this.Parameters)
            {
                if (paraCount != 0)
                {
                    sFuncName.Append(",");
                }
                sFuncName.Append(para.ParameterName);
                paraCount++;
            }
            sFuncName.Append(")");
            return sFuncName.ToString();
        }


		/// <summary>
		/// 根据数据类型和内置函数的使用级别来加载
		/// </summary>
		/// <param name="dataTypeEnum"></param>
		/// <param name="Scope"></param>
		/// <returns></returns>
		public DbFuncList GetFuncList(DataTypeEnum dataTypeEnum,EFunctionScope Scope, ELoadOption LoadOption)
		{
			DbFuncList _locals = new DbFuncList();
            System.Text.StringBuilder strSelect = new System.Text.StringBuilder("SELECT FunID, Caption, ReturnType,FunName, Para0, DataType0, Para1, DataType1, Para2, DataType2, Para3, DataType3, Para4, DataType4 FROM WebInlineFuns ");
			
			// Simple swaps in the shorter SELECT before the WHERE clause is appended.
			if (LoadOption == ELoadOption.Simple) 
				strSelect=new System.Text.StringBuilder(conSelectSimpleExp);

			strSelect.AppendFormat(" where substring(ScopeFlag,{0},1)=1",(int)Scope);
			// None adds no type filter. Int also accepts functions whose first parameter is float,
			// and other values match their enum name, e.g. String gives DataType0 like 'String'.
			if (dataTypeEnum!=DataTypeEnum.None)
			{
				if (dataTypeEnum==DataTypeEnum.Int)
					strSelect.Append(" and (DataType0 like 'int' or DataType0 like 'float') ");
				else
					strSelect.AppendFormat(" and DataType0 like '{0}'",dataTypeEnum.ToString());
			}

			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr=_objTHRDAL.ExecuteReader(strSelect.ToString());
			while (dr.Read())
			{								
				DbFunc _fun=new DbFunc();
				ConvertObject(dr,_fun,LoadOption);
				_locals.Add(_fun);
			}
			dr.Close();
			_objTHRDAL.Close();

			return _locals;
		}		

		/// <summary>
		/// 根据FunctionID加载数据库定义的内置函数
		/// </summary>
		/// <param name="FunctionID"></param>
		public void LoadFuncInfo(int FunctionID)
		{
            System.Text.StringBuilder  strSelect = new System.Text.StringBuilder("SELECT FunID, Caption, ReturnType,FunName, Para0, DataType0, Para1, DataType1, Para2, DataType2, Para3, DataType3, Para4, DataType4 FROM WebInlineFuns ");
			strSelect.AppendFormat(" where FunID = {0}",FunctionID);

			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr=_objTHRDAL.ExecuteReader(strSelect.ToString());
			// With no matching FunID, the object keeps its current values.
			if(dr.Read())
			{
				ConvertObject(dr,this,ELoadOption.All);
			}
			dr.Close();
			_objTHRDAL.Close();
		}


        private void ConvertObject(DbDataReader dr, DbFunc objFun, ELoadOption LoadOption)
		{
			objFun.FunctionID = dr.GetInt32( 0 );
			objFun.Caption = dr.GetString( 1 );
			if (LoadOption != ELoadOption.Simple) //完整加载
			{
				// The parse is case-insensitive; ReturnType text that names no DataTypeEnum member
				// makes Enum.Parse throw.
				objFun.ReturnDataTypeEnum = (DataTypeEnum)Enum.Parse(DataTypeEnum.None.GetType(), dr.GetString(2),true);
				objFun.FunName = dr.GetString( 3 );

				DbFunParaList parameters = new DbFunParaList();
				// i runs 5, 7, 9, 11, 13 (bound 14), which are the DataTypeN ordinals; the
				// matching ParaN name sits at i-1, allowing up to five parameters.
				for (int i=5;i<(5+1+4*2);i+=2)
				{
					// The first null type column ends the list, so later pairs are not read.
					if (Convert.IsDBNull(dr[i])) break;
					DbFunPara parameter = new DbFunPara();
					parameter.ParameterName = dr.GetString( (i-1) );


					string pdataType=dr.GetString(i).Trim();
					// A blank or whitespace-only type gives None instead of a parse failure.
					if (pdataType.Length == 0) 
						parameter.DataType = DataTypeEnum.None;
					else
						parameter.DataType = (DataTypeEnum)Enum.Parse(DataTypeEnum.None.GetType(), pdataType,true);
					parameters.Add( parameter );
				}
				objFun.Parameters = parameters;
			}
		}

		/// <summary>
		/// 标题
		/// </summary>
		public string Caption
		{
			get
			{
				return _sCaption;
			}
			set
			{
				_sCaption = value;
			}
		}


		/// <summary>
		/// 函数ID
		/// </summary>
		public int FunctionID
		{
			set
			{
				_iFunctionID = value;
			}
			get
			{
				return _iFunctionID;
			}
		}


		/// <summary>
		/// 函数名称
		/// </summary>
		public string FunName
		{
			get
			{
				return _sFunName;
			}
			set
			{
				_sFunName = value;
			}
		}


		/// <summary>
		/// 函数参数
		/// </summary>
		public DbFunParaList Parameters
		{
			get
			{
				return _colParameters;
			}
			set
			{
				_colParameters = value;
			}
		}


		/// <summary>
		/// 返回值
		/// </summary>
		public DataTypeEnum ReturnDataTypeEnum
		{
			get
			{
				return _returnDataTypeEnum;
			}
			set
			{
				_returnDataTypeEnum = value;
			}
		}

	}
}
