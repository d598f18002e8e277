/*
 * Supplies field metadata, sequence numbers and system parameters, mostly by forwarding. Field
 * lookups go to HrWebColumns and parameters go to WebParams, while GetNextCode and GetCode call
 * stored procedures through a THRDAL opened on the connection string fixed at construction.
 * SetField fills an HrDBField from one DataView row and adds two derived values: the column right,
 * worked out by HrUserFun under the EssMode and DicTableColRight settings, and the table type id.
 * GetOtherColInA01 and GetA01ColTag sort the A01 table's fields by ColTag into comma-separated
 * lists of column ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace TelleLia.Pub
{
	/// <summary>
	/// HRDictionary
	/// </summary>
	public class HrDictionary
	{
	    /// <summary>
	    /// When true, SetField asks HrUserFun.GetColumnPermissionEss instead of GetColumnPermission
	    /// for each field's right.
	    /// </summary>
	    public bool EssMode; //是否是ess模式，如果是ess模式，获取列的属性时(GetColumnPermissionEss)
	    /// <summary>
	    /// When not null, SetField hands this dictionary to each HrUserFun it creates.
	    /// </summary>
	    public Dictionary<string, int> DicTableColRight;
	    
		#region -- Constants --
		/// <summary>
		/// Set by every constructor and used by each THRDAL and HrUserFun this class creates.
		/// </summary>
		private readonly string FConnectString;
		/// <summary>
		/// FPage
		/// </summary>
		public object FPage;
		/// <summary>
		/// 所有数据源
		/// </summary>
		private DataSet FWebColumnsDataSet;
		#endregion

		#region -- Constructors --
		/// <summary>
		///  
		/// </summary>
		public HrDictionary() {
		    // Constructors that take no connection string use THRDAL.GetConnectString2().
		    FConnectString = MyHRDAL.THRDAL.GetConnectString2();
		}
		/// <summary>
		/// HrDictionary
		/// </summary>
		/// <param name="ConnectString"></param>
		public HrDictionary(string ConnectString) {
			FConnectString = ConnectString;
		}
        
        /// <summary>
		///  
		/// </summary>
		public HrDictionary(Object APage) 
        {
            FPage = APage;
            FConnectString = MyHRDAL.THRDAL.GetConnectString2();
		}

		/// <summary>
		/// HrDictionary
		/// </summary>
		/// <param name="SysDataSet"></param>
		/// <param name="ConnectString"></param>
		private HrDictionary(DataSet SysDataSet, string ConnectString) {
			FConnectString = ConnectString;
			FWebColumnsDataSet = SysDataSet;
		}
		/// <summary>
		/// APage
		/// </summary>
		/// <param name="ConnectString"></param>
		/// <param name="APage"></param>
		public HrDictionary(string ConnectString, Object APage) {
			FPage = APage;
			FConnectString = ConnectString;
		}
		/// <summary>
		/// SysDataSet
		/// </summary>
		/// <param name="SysDataSet"></param>
		/// <param name="ConnectString"></param>
		/// <param name="APage"></param>
		public HrDictionary(DataSet SysDataSet, string ConnectString, object APage) {
			FConnectString = ConnectString;
			FWebColumnsDataSet = SysDataSet;
			FPage = APage;
		}
		#endregion

        #region "GetDbField"
        /// <summary>
        /// 表中的字段
        /// </summary>
        /// <param name="TableName">TableName</param>
        /// <param name="ColumnName">ColumnName</param>
        /// <param name="UserID">UserID</param>
        /// <returns></returns>
        public TelleLia.DBObject.HrDBField GetDbField(string TableName, string ColumnName, int UserID)
        {
            // UserID is ignored; the result is the same as from the two-argument overload.
            return GetDbField(TableName, ColumnName);
        }

        /// <summary>
        /// 表中的字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public ArrayList GetDbFieldList(string TableName, int UserID)
        {
            // UserID is ignored here as well.
            return GetDbFieldList(TableName);
        }



        /// <summary>
        /// 表中的字段
        /// </summary>
        /// <param name="TableName">TableName</param>
        /// <param name="ColumnName">ColumnName</param>
        /// <returns></returns>
        public TelleLia.DBObject.HrDBField GetDbField(string TableName, string ColumnName)
        {
            // The field comes from HrWebColumns.GetFeild; no connection string of this instance is
            // involved.
            return TelleLia.DBObject.HrWebColumns.GetFeild(TableName, ColumnName);
        }


        public ArrayList GetDbFieldList(string TableName)
        {
            return TelleLia.DBObject.HrWebColumns.GetFeildList(TableName);
        }
        #endregion

        #region -- 代码生成器 GetNextCode; GetParamValueByName --
        /// <summary>
		/// GetNextCode 获取下个编号 永久编号
		/// </summary>
        /// <param name="SeqName">代码名称</param>
		/// <returns>int.</returns>
		public int GetNextCode(string SeqName) {
			int ResultValue; 
            // Runs GetNextSeqValue for the name, and Convert.ToInt32 turns a null scalar into 0.
            // The DAL is closed in finally, so it is released even when the call throws and the
            // exception passes on.
            MyHRDAL.THRDAL MyDAL = new MyHRDAL.THRDAL(FConnectString);
            MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand("Exec GetNextSeqValue @SeqName");
            cmd.Parameters.AddWithValue("@SeqName", SeqName);
			try {
                ResultValue =Convert.ToInt32(MyDAL.ExecuteScalar(cmd));
			}
			finally {
				// 清除内存
                MyDAL.Close();
			}
			return ResultValue;
		}

		/// <summary>
		/// GetNextCode 获取下个编号 永久编号
		/// </summary>
        /// <param name="SeqName">代码名称</param>
        /// <param name="Length">结果长度</param>
        /// <param name="FillChar">填充字符</param>
		/// <returns>string.</returns>
		public string GetNextCode(string SeqName, int Length, char FillChar) {
			// PadLeft only lengthens: 42 with length 5 and '0' gives "00042", while 123456 stays
			// "123456".
			return Convert.ToString(GetNextCode(SeqName)).PadLeft(Length, FillChar);
		}

		/// <summary>
		/// GetParamValueByName 取得系统参数的值
		/// </summary>
		/// <param name="paramName">参数名称</param>
		/// <returns></returns>
		public string GetParamValueByName(string paramName) {
			// Parameter values are read through WebParams, not through this instance's connection
			// string.
			return WebParams.GetParamValueByName(paramName);
		}
        #endregion

        #region -- 代码生成器 GetCode --
        /// <summary>
        /// 获得公用编号 临时编号
        /// </summary>
        /// <param name="SeqName">代码名称</param>
        /// <returns>int.</returns>
        public int GetCode(string SeqName)
        {
            MyHRDAL.THRDAL MyDAL = new MyHRDAL.THRDAL(FConnectString);
            // Runs GetSeqValue rather than GetNextSeqValue; a null result returns 0, and the DAL
            // is closed in finally as in GetNextCode.
            MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand("Exec GetSeqValue @SeqName");
            cmd.Parameters.AddWithValue("@SeqName", SeqName);
            try
            {
                object obj = MyDAL.ExecuteScalar(cmd);
                if (obj == null)
                    return 0;
                else
                    return System.Convert.ToInt32(obj);
            }
            finally
            {
                MyDAL.Close();
            }
        }
        /// <summary>
        /// 获得公用编号 临时编号
        /// </summary>
        /// <param name="SeqName">代码名称</param>
        /// <param name="Length">结果长度</param>
        /// <param name="FillChar">填充字符</param>
        /// <returns>string.</returns>
        public string GetCode(string SeqName, int Length, char FillChar)
        {
            // Padding works as in GetNextCode: 7 with length 3 and '0' gives "007".
            return System.Convert.ToString(GetCode(SeqName)).PadLeft(Length, FillChar);
        }

        #endregion

        #region -- SetField --
        private void SetField(DBObject.HrDBField SysField, DataView dvSystem, int i, int UserID) {
            // Copies row i of dvSystem. The (int) casts unbox, so those columns have to hold
            // non-null int values, or an InvalidCastException is thrown.
            DataRowView drvSystem = dvSystem[i];
            SysField.ColumnID = (int)drvSystem["ColumnID"];
            // Names, types, formats and tags are upper-cased and trimmed, while DisplayLabel,
            // ColDefault, ColVarify and DisplayFormat keep their case and spaces.
            SysField.TableName = drvSystem["TableName"].ToString().ToUpper().Trim();
            SysField.ColDefault = drvSystem["ColDefault"].ToString();
            SysField.ColNull = (int)drvSystem["ColNull"];
            SysField.ColOrder = (int)drvSystem["ColOrder"];
            SysField.ColPrecision = (int)drvSystem["ColPrecision"];
            SysField.ColProperty = (int)drvSystem["ColProperty"];
            SysField.ColName = drvSystem["ColName"].ToString().ToUpper().Trim();
            SysField.DisplayLabel = drvSystem["DisplayLabel"].ToString();
            SysField.ColType = drvSystem["ColType"].ToString().ToUpper().Trim();
            SysField.ColVarify = drvSystem["ColVarify"].ToString();
            SysField.ColVisible = (int)drvSystem["ColVisible"];
            SysField.ColWidth = (int)drvSystem["ColWidth"];
            SysField.DisplayFormat = drvSystem["DisplayFormat"].ToString();
            SysField.DisplayWidth = (int)drvSystem["DisplayWidth"];
            SysField.EditFormat = drvSystem["EditFormat"].ToString().ToUpper().Trim();
            SysField.ColGroup = drvSystem["ColGroup"].ToString().ToUpper().Trim();
            SysField.EnUs = drvSystem["EnUs"].ToString().ToUpper().Trim();
            SysField.ZhTw = drvSystem["ZhTw"].ToString().ToUpper().Trim();
            SysField.OtherLanguage = drvSystem["OtherLanguage"].ToString().ToUpper().Trim();
            SysField.PopupWindow = drvSystem["PopupWindow"].ToString().ToUpper().Trim();
            SysField.ColSaveChanged = drvSystem["ColSaveChanged"].ToString().ToUpper().Trim();
            SysField.ColTag = drvSystem["ColTag"].ToString().ToUpper().Trim();
			HrUserFun hr_fun;
			// A new HrUserFun is built for each field, with the page object when one was given.
			if (this.FPage == null)
				hr_fun = new HrUserFun(UserID, FConnectString);
            else
				hr_fun = new HrUserFun(UserID, FConnectString, this.FPage);
			if (DicTableColRight!=null)
			{
				hr_fun.DicTableColRight = DicTableColRight;
			}

            SysField.ColRight = !EssMode ? hr_fun.GetColumnPermission(SysField.ColumnID) : hr_fun.GetColumnPermissionEss(SysField.ColumnID);
			// The shared table-type dictionary is searched with the upper-cased TableName. When
			// the dictionary exists but lacks the table, TableTypeID stays as it was and the
			// database is not asked; Webtables is queried only when no dictionary is available.
			Dictionary<string,int> dic = new HrShareData().GetDicTableTypeId();
			if (dic != null)
			{
				if (dic.ContainsKey(SysField.TableName))
				{
					SysField.TableTypeID = dic[SysField.TableName];
				}
			}
			else
			{
				// This lookup opens its own DAL on FConnectString and closes it in finally.
				MyHRDAL.THRDAL MyDAL = new MyHRDAL.THRDAL(FConnectString);
				MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand("select TableTypeId from Webtables where tableName = @TableName");
				cmd.Parameters.AddWithValue("@TableName", SysField.TableName);
				try
				{
					object obj = MyDAL.ExecuteScalar(cmd);
					if (obj != null)
					{
						// The scalar is unboxed, so TableTypeId has to come back as an int.
						SysField.TableTypeID = (int)obj;
					}
				}
				finally
				{
					MyDAL.Close();
				}
			}
        }
        #endregion

        /// <summary>
        /// SetParamValueByName
        /// </summary>
        /// <param name="ParamName"></param>
        /// <param name="ParamValue"></param>
        /// <returns></returns>
        public bool SetParamValueByName(string ParamName, string ParamValue) {
			return WebParams.SetParamValueByName(ParamName, ParamValue);
		}

        #region httredata用到的相关方法
        public string GetOtherColInA01(string Module)
        {
            // With an empty Module, fields whose ColTag is exactly GZ, BX or KQ are chosen;
            // otherwise ColTag must equal Module. These are whole, case-sensitive comparisons,
            // unlike the substring tests in GetA01ColTag.
            var list = DBObject.HrWebColumns.GetFeildList("A01").Cast<DBObject.HrDBField>().ToList();
            IEnumerable<DBObject.HrDBField> newList;
            if (string.IsNullOrEmpty(Module))               
            {
                newList = list.Where(t => t.ColTag == "GZ" ||  t.ColTag == "BX" || t.ColTag == "KQ");
            }
            else
            {
                newList = list.Where(t => t.ColTag == Module);
            }
            // The list starts and ends with a comma, so every id sits between commas: ids 3 and 8
            // give ",3,8,", and no match gives ",".
            string sStr = ",";
            foreach (DBObject.HrDBField field in newList)
            {
                sStr = sStr + field.ColumnID.ToString() + ",";
            }
            return sStr;
        }

        // 获取字段对应的用到页面
        public void GetA01ColTag(ref string a01Ry, ref string a01Gz, ref string a01Yq, ref string a01Bx, ref string a01Kq,
            ref string a01Jx, ref string a01Ss, ref string a01St, ref string a01Day, ref string a01Gb, ref string a01Jf, ref string a01Rc, ref string a01Jj,
            ref string a01NotRy, ref string a01NotGz, ref string a01NotYq, ref string a01NotBx, ref string a01NotKq,
            ref string a01NotJx, ref string a01NotSs, ref string a01NotSt,ref string a01NotDay,ref string a01NotGb, ref string a01NotJf, ref string a01NotRc,ref string a01NotJj)
        {
            // 返回用，人事相关，工资相关，医保相关，不属于任何一个 字段列表
            a01Ry = a01Gz = a01Yq = a01Bx = a01Kq = a01Jx = a01Ss = a01St = a01Day = a01Gb = a01Jf = a01Rc = a01Jj = a01NotBx = a01NotGz = a01NotYq = a01NotKq = a01NotRy = a01NotJx = a01NotSs=a01NotSt=a01NotDay=a01NotGb=a01NotJf=a01NotRc=a01NotJj=string.Empty;
            // Every A01 field except the skipped names goes into exactly one list of each pair,
            // such as a01Gz or a01NotGz. The lists hold ids each followed by a comma with no
            // leading comma, e.g. "3,8,", and are empty when nothing matches.
            foreach (DBObject.HrDBField field in DBObject.HrWebColumns.GetFeildList("A01").Cast<DBObject.HrDBField>())
            {
                // ColTag is upper-cased and each code is found as a substring, so a tag holding
                // several codes, such as "GZ,KQ", counts for each of them.
                string str = field.ColTag.ToUpper();
                string name = field.ColName.ToUpper();
                string id = field.ColumnID.ToString();
                // 默认去除a0190,a0101等信息
                if (name == "A0190" || name == "A0101" || name == "A0191" || name == "DEPT_CODE" || name == "E0101")
                {
                    // These five fields are left out of every list.
                    continue;
                }
                if (str.IndexOf("BX") == -1)
                {
                    a01NotBx = a01NotBx + id + ",";
                }
                else
                {
                    a01Bx = a01Bx + id + ",";
                }
                if (str.IndexOf("GZ") == -1) //工资
                {
                    a01NotGz = a01NotGz + id + ",";
                }
                else
                {
                    a01Gz = a01Gz + id + ",";
                }
                if (str.IndexOf("YQ") == -1) //移情
                {
                    a01NotYq = a01NotYq + id + ",";
                }
                else
                {
                    a01Yq = a01Yq + id + ",";
                }
                if (str.IndexOf("KQ") == -1) //考勤
                {
                    a01NotKq = a01NotKq + id + ",";
                }
                else
                {
                    a01Kq = a01Kq + id + ",";
                }
                if (str.IndexOf("JX") == -1) //绩效
                {
                    a01NotJx = a01NotJx + id + ",";
                }
                else
                {
                    a01Jx = a01Jx + id + ",";
                }
                // Unlike the other pairs, an empty ColTag counts as RY: such a field goes into
                // a01Ry and into every other Not list.
                if (str.Length > 0 && str.IndexOf("RY") == -1) //人员
                {
                    a01NotRy = a01NotRy + id + ",";
                }
                else
                {
                    a01Ry = a01Ry + id + ",";
                }
                if (str.IndexOf("SS") == -1) // 实时
                {
                    a01NotSs = a01NotSs + id + ",";
                }
                else
                {
                    a01Ss = a01Ss + id + ",";
                }
                if (str.IndexOf("ST") == -1)
                {
                    a01NotSt = a01NotSt + id + ",";
                }
                else
                {
                    a01St = a01St + id + ",";
                }
                if (str.IndexOf("DAY") == -1) // 出勤
                {
                    a01NotDay = a01NotDay + id + ",";
                }
                else
                {
                    a01Day = a01Day + id + ",";
                }
                if (str.IndexOf("GB") == -1) // 奖金
                {
                    a01NotGb = a01NotGb + id + ",";
                }
                else
                {
                    a01Gb = a01Gb + id + ",";
                }
                if (str.IndexOf("JF") == -1) // 积分
                {
                    a01NotJf = a01NotJf + id + ",";
                }
                else
                {
                    a01Jf = a01Jf + id + ",";
                }
                // The TALENT code fills the Rc pair.
                if (str.IndexOf("TALENT") == -1) // 人才评价
                {
                    a01NotRc = a01NotRc + id + ",";
                }
                else
                {
                    a01Rc = a01Rc + id + ",";
                }
                if (str.IndexOf("JJ") == -1)
                {
                    a01NotJj = a01NotJj + id + ",";
                }
                else
                {
                    a01Jj = a01Jj + id + ",";
                }
            }
        }

        #endregion
	}
}
