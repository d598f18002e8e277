/*
 * Query helpers over department tables, each opening its own THRDAL and closing it before
 * returning. They build the next four-digit id from a column's maximum, find the smallest H2101 in
 * H21Dept for an A0188 value, fill a dictionary from any two-column query, and list h22Dept pids
 * by state. They also join id arrays with commas. GetListBySql and GetStatus catch exceptions into
 * FException instead of rethrowing, so callers get partial or empty results on failure.
 */
using System;
using MyHRDAL;

namespace TelleLia.PerformDept
{
	public class FeedBack
	{	
		/// <summary>
		/// Holds the last exception caught by GetListBySql or GetStatus.
		/// </summary>
		private System.Exception FException;

		//获得最大编号
		public string GetMaxId(string TableName_ColumnName)
		{
			string TableName="";string ColumnName="";string Id="";
			//***********************************
			//TableName_ColumnName表格名与列名的格式"H06_H0601",其中第一个参数为表格名，第二个参数为列名
			//***********************************
			if(TableName_ColumnName==""){return "";}

			string[] temp;
			// For "H06_H0601" this gives table H06 and column H0601. Parts after a second
			// underscore are ignored, and input without '_' makes temp[1] throw.
			temp=TableName_ColumnName.Split('_');
			TableName=temp[0].Trim();
			ColumnName=temp[1].Trim();

			// Both names are wrapped in brackets with any ']' doubled, so each stays one quoted
			// identifier.
			string sqlString="select max(["+ColumnName.Replace("]","]]")+"]) from ["+TableName.Replace("]","]]")+"]";
			THRDAL MyDataObj=new THRDAL();
			System.Data.Common.DbDataReader myReader=MyDataObj.ExecuteReader(sqlString);
			// An empty table or an all-null column gives an empty maximum, which falls to the
			// "0001" branch.
			if(myReader.Read()&&myReader.GetValue(0).ToString()!="")
			{
				// The id is the maximum plus one, left-padded to four digits. For example, a
				// maximum of 41 gives 42 and "0042". A maximum of 9999 gives 10000, which matches
				// no case, so "" is returned.
				int intId=int.Parse(myReader.GetValue(0).ToString())+1;
				switch(intId.ToString().Length)
				{
					case 1:
						Id="000"+intId.ToString();
						break;
					case 2:
						Id="00"+intId.ToString();
						break;
					case 3:
						Id="0"+intId.ToString();
						break;
					case 4:
						Id=intId.ToString();
						break;
				}
			}
			else
			{
				Id="0001";
			}
			
			MyDataObj.Close();
			return Id;
		}

		//获取最小的R0001
		public string GetMinId(string A0188)
		{
			// Takes the minimum over rows owned by A0188 plus rows whose shared flag is '1' or
			// null. A null A0188 is treated as an empty string, and quotes are doubled. No
			// matching rows gives a null minimum and therefore "".
			string sqlstring="select min(H2101) from H21Dept where A0188='"+(A0188??"").Replace("'","''")+"' or isnull(shared,1)='1'";
			THRDAL MyDataObj=new THRDAL();
			System.Data.Common.DbDataReader myReader=MyDataObj.ExecuteReader(sqlstring);
			string minId="";
			if(myReader.Read())
			{
				minId=myReader.GetValue(0).ToString();
			}
			
			myReader.Close();MyDataObj.Close();
			return minId;
		}

		/// <summary>
		/// Column 0 becomes the key and column 1 the value. A duplicate key makes Add throw, which
		/// is caught into FException, and entries added before it stay in ATarget.
		/// </summary>
		public void GetListBySql(string ASql,System.Collections.Generic.Dictionary<string,string> ATarget)
		{
			THRDAL MyDataObj=new THRDAL();
			System.Data.Common.DbDataReader myReader=MyDataObj.ExecuteReader(ASql);

			try
			{
				while(myReader.Read())
				{
					ATarget.Add(myReader[0].ToString(),myReader[1].ToString());
				}
			}
			catch(System.Exception e)
			{
				FException=e;
			} 
				
			finally
			{
				if(myReader!=null)
					myReader.Close();
				MyDataObj.Close();
			}
		}

		/// <summary>
		/// GetSelectedString，获得选择了的登记项目(或评分项目)编号组成的字符串。
		/// 调用时，先用下面的GetMaxId("H03_H0301");函数，获得H03表的最大编号，
		/// 然后传到此函数中作为参数以组成目标字符串。
		/// </summary>
		/// <param name="sId">选择了的登记项目(或评分项目)编号数组</param>
		/// <returns>返回选择了的登记项目(或评分项目)编号组成的字符串,该字串用逗号分隔</returns>
		public string GetSelectedString(string[] sId)
		{			
			return ArrayToString(sId);
		}
		
		/// <summary>
		/// Reads h22Dept pid/state pairs for states 0 and 1, ordered by pid. Only tState "01"
		/// builds a list; any other value returns "".
		/// </summary>
		public string GetStatus(string tState,string tPlan)
		{			
			string strId="";
			string strsql="";
			strsql="select pid,state from h22Dept where state in (0,1) group by pid,state order by pid";
			THRDAL thrdal=new THRDAL();
			System.Data.Common.DbDataReader myReader=null;

			try
			{
				myReader = thrdal.ExecuteReader(strsql);				
				if(myReader.Read())
				{
					// Concatenates all pids and states into parallel comma lists, then splits them
					// back so index i refers to the same row in both arrays.
					string ids=myReader.GetValue(0).ToString();
					string sts=myReader.GetValue(1).ToString();
					while(myReader.Read())
					{
						ids=ids+","+myReader.GetValue(0).ToString();
						sts=sts+","+myReader.GetValue(1).ToString();
					}
					string [] ttstr=ids.Split(',');					
					string [] ttstate=sts.Split(',');
					if(tState=="01"){						
						
						// A row that is not last adds its pid when the next row has a different
						// pid and its own state is "0". The final row adds its pid only if the
						// previous row's pid differs. For example, (5,0),(7,0),(7,1),(9,0) gives
						// "5,9". Rows (5,0),(9,1) give "5,", keeping the comma.
						for(int i=0;i<ttstr.Length;i++)
						{
							if (i+1<ttstr.Length)
							{
								if (ttstr[i]!=ttstr[i+1] && ttstate[i].Trim()== "0")
								strId=strId+ttstr[i]+",";
							}
							else
							{
								if ((i==0 || ttstr[i]!=ttstr[i-1]) && ttstate[i].Trim()== "0")
								strId=strId+ttstr[i];
							}
						}
						return strId;
					}
					else if(tState=="02")
					{
						
					}
					else if(tState=="03")
					{
						
					}
				}
				return strId;
			}
			catch(System.Exception e)
			{
				FException=e;
			}
			finally
			{
				thrdal.Close();
			}
			return strId;
		}
		
		/// <summary>
		/// 将tId数组转变为用逗号隔开的字符串
		/// </summary>
		/// <param name="tId">tId数组</param>
		/// <returns>返回用逗号隔开的字符串数组</returns>
		private string ArrayToString(string[] tId)
		{
			//声明字符串变量，用于返回结果
			string strId="";
			// An empty array gives "", a null array or null element throws, and {"3","7"} becomes
			// "3,7," then "3,7".
			if (tId.Length>=1){
				//循环取出所有数组中的值
				for(int i=0;i<tId.Length;i++)
				{
					//将数组值加在字符串后面，并加上一个逗号
					strId=strId+tId[i].ToString()+",";						
				}			
				if(strId!=""){strId=strId.Substring(0,strId.Length-1);}//删掉最后一个逗号
			}
			//返回字符串			
			return strId;
		}

		/// <summary>
		/// GetUnSelectedString，获得未选择的登记项目(或评分项目)编号组成的字符串。
		/// </summary>
		/// <param name="sId">未选择的登记项目(或评分项目)编号数组</param>
		/// <returns>返回未选择的登记项目(或评分项目)编号组成的字符串,该字串用逗号分隔</returns>
		public string GetUnSelectedString(string[] sId)
		{			
			// Uses the same join as GetSelectedString; the only difference between them is which
			// ids the caller passes.
			return ArrayToString(sId);
		}
	}
}
