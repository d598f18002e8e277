/*
 * Manages which evaluation objects belong to one sort code (BM0000). H14 holds a single row per
 * sort with its state H1403, condition H1404 and H1405, and H19 holds the selected object codes in
 * H1903. The constructor reads the object mode from H12, then the state and condition from H14.
 * ObjectSave stores a condition-based setting as state "02" and clears H19. SaveSelect and
 * DeleteSelect maintain an explicit list in H19 and rebuild H1404 from it through InitCond as
 * state "01". Mode "02" matches A01.A0188 unquoted; any other mode matches B01.Dept_Code in
 * quotes.
 */
using System;
using System.Data.Common;
using MyHRDAL;
using System.Collections;

namespace TelleLia.Perform
{
	/// <summary>
	/// PerTarget 的摘要说明。
	/// </summary>
	public class PerTarget
	{
		/// <summary>
		/// A message placed between AlertBegin and AlertEnd forms a script block that shows it in a
		/// browser alert.
		/// </summary>
		public const string AlertBegin="<script langue=\"javascript\">alert(\"";
		public const string AlertEnd="\");</script>";
		public const string sSaveSuccess="设定条件保存成功！";
		public const string sSaveFail="设定条件保存失败";
		public const string sSaveSelectSucc="选择的考核对象，已经全部保存！";
		public const string sSaveSelectFail="选择的考核对象，保存失败";
		public const string sNullCon="请设定条件后，再保存！";
		public const string sSelectDeleFail="选择的考核对象，删除失败";
		public const string sSelectDeleNull="没有选择考核对象，无法删除";
		public const string sSelectDeleSucc="选择的考核对象，已经全部删除！";
		public const string TiShi="提示：";
		/// <summary>
		/// _Mode is "01", "02", or "" when H12 has no row; _State is "00" when H14 has no row for
		/// the sort.
		/// </summary>
		private string _Condition="";
		private string _Mode="";
		private int _ProjId;
		private string _SortId="";
		private string _State="";

		public PerTarget(string SortId)
		{
			// The sort code is set first because each of the three lookups queries by it.
			_SortId=SortId;
			_Mode=GetObjectType();
			_State=GetStatus();
			_Condition=GetCond();
		}

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		public bool ExecuteSql(string tSql)
		{
			THRDAL tDAL=new THRDAL();
			return tDAL.ExecuteNonQuery(tSql);			
		}

		/// <summary>
		/// Joins the saved H19 values into an OR expression. In mode "02", rows 101 and 205 give
		/// "A01.A0188=101 or A01.A0188=205 ", including the trailing space left by the trim. With
		/// no rows the result is "".
		/// </summary>
		public string InitCond()
		{
			string strCond="";
			string tField="";
			bool hasData=false;
			string strSql="select H1903 from H19 where BM0000='"+SqlText(this._SortId)+"'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			string sP="";
			string sP2="";
			if(this._Mode=="02")
			{
				tField="A01.A0188";
				sP="";
				sP2="";
			}
			else
			{
				tField="B01.Dept_Code";
				sP="'";
				sP2="'";
			}
			while(dData.Read())
			{
				hasData=true;
				strCond+=tField+"="+sP+SqlText(dData.GetString(0))+sP2+" or ";
			}
			if(!hasData)
				strCond="";
			else
				strCond=strCond.Substring(0,strCond.Length-3);
			dData.Close();
			tDAL.Close();
			return strCond;

		}

		public string GetCond()
		{
			// Returns H1404 of the first matching H14 row, or "" when there is none.
			string strResult="";
			string strSql="select H1404 from H14 where BM0000='"+SqlText(this._SortId)+"'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			if(dData.Read())
			{
				strResult=dData.GetValue(0).ToString();
			}
			else
				strResult="";
			dData.Close();
			tDAL.Close();
			return strResult;
		}

		/// <summary>
		/// Returns the first column of the first row; DeleteSelect treats a null result as meaning
		/// no rows are left.
		/// </summary>
		public object GetData(string tSql)
		{
			THRDAL tDAL=new THRDAL();
			return tDAL.ExecuteScalar(tSql);
		}

		public string GetMinDept()
		{
			string strResult="";
			// An aggregate over no rows yields DBNull, whose ToString is "", so the result is ""
			// in that case as well.
			string strSql="select min(Dept_code) from b01 where parentcode='root'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			if(dData.Read())
			{
				strResult=dData.GetValue(0).ToString();
			}
			else
				strResult="";
			dData.Close();
			tDAL.Close();
			return strResult;
		}

		public string GetMinCode(string A0188)
		{
			string strResult="";
			// Takes the smallest bm0000 among H12 rows owned by the given A0188, or with share
			// equal to '1' or null.
			string strSql="select min(bm0000) from H12 where A0188='"+SqlText(A0188)+"' or isnull(share,1)='1'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			if(dData.Read())
			{
				strResult=dData.GetValue(0).ToString();
			}
			else
				strResult="";
			dData.Close();
			tDAL.Close();
			return strResult;
		}

		public string GetObjectType()
		{
			string strResult="";
			string strSql="select ObjectType from H12 where BM0000='"+SqlText(this._SortId)+"'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			if(dData.Read())
			{
				// The result is "02" only when the trimmed ObjectType is "02"; any other value
				// gives "01".
				if(dData.GetValue(0).ToString().Trim()=="02")
					strResult="02";
				else
					strResult="01";
			}
			else
				strResult="";
			dData.Close();
			tDAL.Close();
			return strResult;
		
		}

		public string GetModeTableName()
		{
			string tempMode="";
			tempMode=_Mode;
			// "02" gives "A01" and "01" gives "B01"; any other mode, such as "", is returned
			// unchanged.
			switch(tempMode)
			{
				case "02":
					return "A01";
				case "01":
					tempMode="B01";
					break;
			}
			return tempMode;

		}

		/// <summary>
		/// Builds quoted equality tests joined by " or ". ["a","b"] with H1903 gives "H1903='a' or
		/// H1903='b'", and an empty array gives "".
		/// </summary>
		public string GetSelect(string[] tSelectId,string tField)
		{
			string wSql="";
			for(int k=0;k<tSelectId.Length;k++)
			{				
					wSql+=tField+"='"+SqlText(tSelectId[k])+"'";			
				if(k+1!=tSelectId.Length)
					wSql+=" or ";
			}
			return wSql;		
		}

		/// <summary>
		/// When the sort already has H19 rows, only ids not yet saved are kept. With {"D1"} saved,
		/// ["D1","D2"] gives "Dept_Code='D2' ". If every id is already saved the result is "", and
		/// SaveSelect then returns true without writing.
		/// </summary>
		public string GetSelectWhere(string[] tSelectId,string tField)
		{
			string wSql="";
			bool sign=false;
			string tSign="";
			string tSign2="";
			ArrayList hasSaveData=new ArrayList();
			string strSql="select H1903 from H19 where BM0000='"+SqlText(this._SortId)+"'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			while(dData.Read())
			{
				hasSaveData.Add(dData["H1903"].ToString());
			}
			dData.Close();
			tDAL.Close();
			tSign="'";
			tSign2="'";
			
			if(hasSaveData.Count>0)
			{
				//如果该分类已经保存过相关数据
				for(int k=0;k<tSelectId.Length;k++)
				{
					sign=true;
					for(int j=0;j<hasSaveData.Count;j++)
					{
						if(tSelectId[k].ToString()==hasSaveData[j].ToString())
						{
							sign=false;
							break;
						}
					}
					if(sign)
					{
						//没有保存过
						wSql+=tField+"="+tSign+SqlText(tSelectId[k])+tSign2+" or ";
					}
				}
			}
			else
			{
				//如果该分类未保存任何数据
				for(int k=0;k<tSelectId.Length;k++)
				{				
					wSql+=tField+"='"+SqlText(tSelectId[k])+"'";			
					if(k+1!=tSelectId.Length)
						wSql+=" or ";
				}
			}
			// Removes the trailing "or " from the accumulated text, leaving a space at the end.
			if(wSql.EndsWith(" or "))
				wSql=wSql.Substring(0,wSql.Length-3);

			return wSql;		
		}

		public string GetStatus()
		{
			// The result is "00" when there is no H14 row, "01" when the trimmed H1403 is "01",
			// and "02" otherwise.
			string strResult="";
			string strSql="select H1403 from H14 where BM0000='"+SqlText(this._SortId)+"'";
			THRDAL tDAL=new THRDAL();
			DbDataReader dData=tDAL.ExecuteReader(strSql);
			if(dData.Read())
			{
				if(dData.GetValue(0).ToString().Trim()=="01")
					strResult="01";
				else
					strResult="02";
			}
			else
				strResult="00";
			dData.Close();
			tDAL.Close();
			return strResult;

		}

		/// <summary>
		/// 根据类型保存对象，设置条件
		/// </summary>
		/// <returns></returns>
		public bool ObjectSave()
		{
			// Relies on SetCondition and SetProjId having been assigned first. With no H14 row it
			// inserts one; otherwise it updates the row and deletes the sort's H19 rows in the
			// same batch.
			string strSql="";
			if(_State=="00")
			{
				//无记录
				strSql="insert into H14(BM0000,H1403,H1404,H1405) values('"+SqlText(this._SortId)+"','02','"+SqlText(this._Condition)+"',"+this._ProjId+")";
				return ExecuteSql(strSql);
			}
			strSql="update H14 set H1403='02',H1404='"+SqlText(this._Condition)+"',H1405="+this._ProjId+" where BM0000='"+SqlText(this._SortId)+"'";
			strSql+=" ;\r\n delete from H19 where BM0000='"+SqlText(this._SortId)+"'";				
			return ExecuteSql(strSql);

		}

		public bool DeleteSelect(string[] SelectId)
		{
			string strSql="";
			bool Sign=false;
			if(SelectId.Length<1)
				return Sign;
			strSql=GetSelect(SelectId,"H1903");
			if(strSql!="")
			{				
				strSql="delete from H19 where BM0000='"+SqlText(this._SortId)+"' and ("+strSql+")";
				Sign=ExecuteSql(strSql);				
				strSql="select BM0000 from H19 where BM0000='"+SqlText(this._SortId)+"'";
				if(this.GetData(strSql)==null)
				{
					strSql="delete from H14 where BM0000='"+SqlText(this._SortId)+"'";
				}
				else
				{
					string tempStr=this.InitCond();
					// Quotes in the rebuilt condition are doubled because the whole condition is
					// stored inside a quoted literal, wrapped in parentheses.
					strSql="update H14 set H1404='("+tempStr.Replace("'","''")+")' where BM0000='"+SqlText(this._SortId)+"'";
				}
				return ExecuteSql(strSql);
			}
			else
				return false;
		}

		/// <summary>
		/// Codes are inserted by selecting them from A01 or B01, so only codes that exist in the
		/// object table are added. InitCond then rebuilds the condition from all H19 rows,
		/// including the new ones.
		/// </summary>
		public bool SaveSelect(string[] SelectId)
		{
			string strSql="";
			bool Sign=false;
			string objField="";
			string objTable="";
			if(this._Mode=="02")
			{
				objTable="A01";
				objField="A0188";
			}
			else
			{
				objTable="B01";
				objField="Dept_Code";
			}
			if(SelectId.Length<1)
				return Sign;
			strSql=GetSelectWhere(SelectId,objField);
			if(strSql!="")
			{		
				strSql="insert into H19(BM0000,H1903) select '"+SqlText(this._SortId)+"',"+objField+" from "+objTable+" where "+strSql;
				Sign=ExecuteSql(strSql);
				string tempCond="";
				tempCond=InitCond();
				if(_State=="00")
				{
					//无记录
					strSql="insert into H14(BM0000,H1403,H1404) values('"+SqlText(this._SortId)+"','01','("+tempCond.Replace("'","''")+")')";                  
					return ExecuteSql(strSql);
				}
				// The WebConditionSet row referenced by H1405 is deleted before the update sets
				// H1405 to null; in the reverse order the subquery would find null and delete
				// nothing.
				string delSql="delete from WebConditionSet where SetId=(select h1405 from H14 where BM0000='"+SqlText(this._SortId)+"');\r\n ";
				strSql=delSql+"update H14 set H1403='01',H1404='("+tempCond.Replace("'","''")+")',H1405=null where BM0000='"+SqlText(this._SortId)+"';";
				return ExecuteSql(strSql);
			}
			else
				return true;
		
		}
		#region 公共属性

		public string SetCondition
		{
			get{return _Condition;}
			set{_Condition=value;}
		}
		public string SetMode
		{
			get{return _Mode;}
			set{_Mode=value;}
		}

		public int SetProjId
		{
			get{return _ProjId;}
			set{_ProjId=value;}
		}

		public string SetSortId
		{
			get{return _SortId;}
			set{_SortId=value;}
		}

		public string SetState
		{
			get{return _State;}
			set{_State=value;}
		}

		#endregion 


	}
}
