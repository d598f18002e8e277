/*
 * Represents one HCheck row identified by plan (H2101), H12id and Type, whose CheckItem holds a
 * comma list of WebColumns ColumnId values. The constructor loads that row or falls back to the
 * given keys with id 0 and an empty CheckItem. Every later query uses the stored _planId, _sortId
 * and _type, so changing those properties redirects all following reads and writes.
 * GenDefaultFieldSql chooses the WebColumns query by _type, and the id/name conversions and column
 * lists all read it. Writes pass through ExecuteSql, which reports failure by returning false from
 * THRDAL.LastException rather than by throwing.
 */
using System;
using System.Web;
using MyHRDAL;

namespace TelleLia.PerformDept
{
	public class FeedBackColumn
	{     
        /// <summary>
		/// FeedBackColumn，构造一对象，从数据库HCheck中选择信息result赋给弈对象。
		/// </summary>
		/// <param name="PlanId">登记计划编号</param>
		/// <param name="SortId">登记项目编号</param>
		public  FeedBackColumn(int PlanId, int SortId,int Type)
		{
			//设置sql查询
			string sql = "select ID,H2101,H12id,CheckItem,Type from HCheck ";
			// The keys are ints, so they are appended directly without quoting.
			sql = sql +"where H2101=" + PlanId + " and H12id=" + SortId + " and Type="+Type;
			THRDAL tObj=new THRDAL();
            System.Data.Common.DbDataReader myReader = tObj.ExecuteReader(sql);
            if (myReader.Read()){
				// If THRDAL recorded an exception, the object falls back to the passed keys
				// exactly as when no row exists.
				if(tObj.LastException==null){
					// int.Parse needs non-null numeric columns; a null ID gives "" and throws. A
					// null CheckItem becomes "".
					_id=int.Parse(myReader["ID"].ToString());
					_planId=int.Parse(myReader["H2101"].ToString());
					_sortId=int.Parse(myReader["H12id"].ToString());
					_checkItem=myReader["CheckItem"].ToString();
					_type=int.Parse(myReader["Type"].ToString());
				}
				else{
					_id=0;
					_planId=PlanId;
					_sortId=SortId;
					_checkItem="";
					_type=Type;
				}
			}	
			else{
				_id=0;
				_planId=PlanId;
				_sortId=SortId;
				_checkItem="";
				_type=Type;
			}
			myReader.Close();
            tObj.Close();
		}

		/// <summary>
        /// ExecuteSql，数据库操作用，可以做增、删、改操作。
		/// </summary>
        /// <param name="strSql">sql语句</param>
		public bool ExecuteSql(string strSql){
			// Runs the statement as given and returns false when THRDAL set LastException, true
			// otherwise; no exception reaches the caller from here.
			THRDAL tObj=new THRDAL();
            tObj.ExecuteNonQuery(strSql);
			if(tObj.LastException!=null){
				tObj.Close();
                return false;
			}
            tObj.Close();
			return true;
		}

		/// <summary>
		/// 根据传进的字段编号返回相应的字段名
		/// </summary>
		/// <param name="CItem">字段编号</param>
		/// <returns></returns>
		private string GetFieldNameById(string CItem)
		{
			string ASql = "";
			string strResult="";
			// Input ids are trimmed before matching, so "12, 5" matches ColumnIds 12 and 5.
			string[] TargetArray = CItem.Split(',');
			if(TargetArray.Length<1) return "";
			ASql = GenDefaultFieldSql();
			if(ASql=="") strResult="";
			else
			{
				THRDAL MyDataObj=new THRDAL();
				System.Data.Common.DbDataReader myReader=MyDataObj.ExecuteReader(ASql);

				// Output follows the WebColumns row order, not the input order, and the break adds
				// each row's label at most once. For example, input "12,5" with rows
				// (5,"A"),(12,"B") gives "A,B".
				while (myReader.Read())
				{
					for(int i=0;i<TargetArray.Length;i++)
					{
						if(TargetArray[i].Trim()==myReader["ColumnId"].ToString()){
							strResult=strResult+myReader["DisplayLabel"].ToString()+",";break;}
					}
				}

				myReader.Close();MyDataObj.Close();
			}
			if(strResult!=""){strResult=strResult.Substring(0,strResult.Length-1);}//删掉最后一个逗号
			return strResult;
		}

		/// <summary>
		/// 根据传进的字段名返回相应的字员ID
		/// </summary>
		/// <param name="CItem">字段名</param>
		/// <returns></returns>
		private string GetFieldIdByName(string CItem)
		{
			string ASql = "";
			string strResult="";
			string[] TargetArray = CItem.Split(',');
			if(TargetArray.Length<1) return "";
			ASql = GenDefaultFieldSql();
			if(ASql=="") strResult="";
			else
			{
				THRDAL MyDataObj=new THRDAL();
				System.Data.Common.DbDataReader myReader=MyDataObj.ExecuteReader(ASql);

				while (myReader.Read())
				{
					// Labels must match DisplayLabel exactly after trimming the input only. There
					// is no break, so "A,A" adds A's ColumnId twice, and unmatched names are
					// dropped.
					for(int i=0;i<TargetArray.Length;i++)
					{
						if(TargetArray[i].Trim()==myReader["DisplayLabel"].ToString())
							strResult=strResult+myReader["ColumnId"].ToString()+",";	
					}
				}

				myReader.Close();MyDataObj.Close();
			}
			if(strResult!=""){strResult=strResult.Substring(0,strResult.Length-1);}//删掉最后一个逗号
			return strResult;
		}
		
		/// <summary>
		/// Returns the H12id values already stored for this plan and type in a 2000-slot array.
		/// With 2000 or more rows, writing past the end throws IndexOutOfRangeException.
		/// </summary>
		private int[] GetAlreadyClassId()
		{
			string tSql="";
			int[] tempId = new int[2000];
			tSql="select H12id from HCheck where H2101="+_planId+" and Type="+_type;
			THRDAL tObj=new THRDAL();
			System.Data.Common.DbDataReader myReader=tObj.ExecuteReader(tSql);
			int total=0;
			while (myReader.Read())
			{
				tempId[total]=int.Parse(myReader["H12id"].ToString());
				total++;
			}
			myReader.Close();tObj.Close();
			// A 0 marks the end, but the unused slots are 0 as well, so callers can only treat the
			// array as a set that includes 0.
			tempId[total]=0;
			return tempId;
		}

		/// <summary>
		/// Type 2 reads H24 columns with colproperty 3. Type 3 adds fixed H24 and H43 columns. Type
		/// 4 and any other value yield "", which callers treat as having no columns.
		/// </summary>
		private string GenDefaultFieldSql()
		{			
			switch(_type)
			{
				case 2:
			        return "select ColumnId,DisplayLabel from WebColumns where tablename='H24' and colproperty=3";					    					                    
				case 3:
					return "select ColumnId,DisplayLabel from WebColumns where" +
						" (TableName='H24' and (ColName in ('H2402','H2403','H2404','H2405','H2406','H2407'"+
						       ",'H2408','H2409','H2410','H2411','H2412') or colproperty=3))" +
						        " or (TableName='H43' and ColName in ('H4302','H4303','H4304','H4305'))";					    					                
				case 4:
					return "";
			}
			return "";
		}
		
		/// <summary>
		/// Builds the ColumnId list and the DisplayLabel list in one pass over the same rows, so
		/// both lists are in matching order. It then returns one of them.
		/// </summary>
		private string GetColumnList(bool flagShowID)
		{
			string strResult="";
			string strResult1="";
			string strID="";
			string strName="";
			strID=GenDefaultFieldSql();	
			if (strID != "")                   
			{
				THRDAL tObj=new THRDAL();
				System.Data.Common.DbDataReader myReader=tObj.ExecuteReader(strID);
				while (myReader.Read()){
					strResult=strResult+myReader["ColumnId"]?.ToString()+",";
					strResult1=strResult1+myReader["DisplayLabel"]?.ToString()+",";
				}
				myReader.Close();tObj.Close();
			}
			else{
				strResult="";strResult1="";}

			if(strResult!=""){strResult=strResult.Substring(0,strResult.Length-1);}//删掉最后一个逗号
			if(strResult1!=""){strResult1=strResult1.Substring(0,strResult1.Length-1);}//删掉最后一个逗号

			if(flagShowID)
				return strResult;
			else
				return strResult1;
		}

		/// <summary>
		/// GetColumnIds，获取可选的登记项目编号或评分项目编号，用逗号分隔
		/// </summary>
		/// <returns>返回用逗号分隔的编号字符串</returns>
		public string GetColumnIds()
		{
			return GetColumnList(true);
		}

		public string GetColumnNames()
		{
			return GetColumnList(false);
		}

		/// <summary>
		/// 根据传进的登记项目编号组,修改登记项目字段
		/// </summary>
		/// <param name="sCheckItem">登记项目编号组</param>
		/// <returns></returns>
		public bool MaintCheckItemById(string sCheckItem)
		{
			// Quotes in the new value are doubled, then the statement becomes an update if a row
			// with these keys exists, else an insert.
			string safeCheckItem=(sCheckItem??"").Replace("'","''");
			string strPlan="select id from HCheck where h2101="+_planId+" and h12id="+_sortId+" and type="+_type;
			THRDAL tObj=new THRDAL();
			if(tObj.ExecuteScalar(strPlan)!=null){
				strPlan="update HCheck set CheckItem='"+safeCheckItem+"'"+
					" where h2101="+_planId+" and h12id="+_sortId+" and type="+_type;
			}
			else{
				strPlan="insert into HCheck(H2101,H12id,CheckItem,Type)";
				strPlan=strPlan+" values("+_planId+","+_sortId+",'"+safeCheckItem+"',"+_type+")";}
			return ExecuteSql(strPlan);
		}
		
		/// <summary>
		/// 根据传进的登记项目名组,修改登记项目字段
		/// </summary>
		/// <param name="sCheckItem">登记项目名组</param>
		/// <returns></returns>
		public bool MaintCheckItemByName(string sCheckItem)
		{
			// Converts names to ids first. If no name matches, CheckItem is saved as "".
			string strId=GetFieldIdByName(sCheckItem);
			return MaintCheckItemById(strId);
		}

		/// <summary>
		/// SetCheckItem，为HCheck中尚未存在的项目编号插入带默认登记项目的记录。
		/// </summary>
		/// <param name="SortId">项目编号数组</param>
		/// <returns>返回插入成功与否</returns>
		public bool SetCheckItem(string[] SortId)
		{
			// Inserts a row for each SortId not already in HCheck for this plan and type, giving
			// it every ColumnId from GetColumnIds as its default CheckItem.
			bool FResult = false;
			string strSql="";
			int[] arrSortId = new int[2000];
			bool flagExist = true;
			if(SortId.Length<1) return FResult;
			string tstr=GetColumnIds();
			arrSortId=GetAlreadyClassId();
			for(int i=0;i<SortId.Length;i++){
			    flagExist=true;
				foreach(int n in arrSortId){
			        // Each SortId must parse as an int or this throws. A SortId of 0 always counts
			        // as existing, because the array's empty slots hold 0.
			        if(n==int.Parse(SortId[i].ToString())){
			            flagExist = false;
				        break;
					}
				}
				if(flagExist){			
					strSql=strSql+ "insert into HCheck(H2101,H12id,CheckItem,Type) ";
					// All inserts go into one batch, each followed by the four-character separator
					// " \n\r ".
					strSql=strSql+ "values("+_planId+","+SortId[i].ToString()+",'"+tstr+"',"+_type+")"+" \n\r ";
				}
			}
			if(strSql!=""){
				// Removes the last separator. With nothing to insert, or an empty SortId array,
				// the method returns false.
				strSql=strSql.Substring(0,strSql.Length-4);//删掉最后一个\n\r
				return ExecuteSql(strSql);				
			}
			return false;

		}

		/// <summary>
		/// SetUploadAttach(bool Checked)，从数据库表HCheck中选中或删除系统默认的附件上传
		/// </summary>
		/// <param name="Checked">是否选中附件上传</param>
		/// <returns>返回从HCheck中从系统默认的附件上传所选或删除成功与否</returns>
		public bool SetUploadAttach(bool Checked)
		{
			// Attachment upload is marked by a separate Type 4 row with the same plan and H12id,
			// and it is only handled when this object's type is 2.
			bool FResult = false;
			if(_type==2){
                string strSql="";
				string strPlan="select id from HCheck where h2101="+_planId+" and h12id="+_sortId+" and type=4";
				THRDAL tObj=new THRDAL();
				// When the requested state already holds (checked and the row exists, or unchecked
				// and no row), no SQL runs and false is returned, so false does not always mean
				// failure.
				if(tObj.ExecuteScalar(strPlan)!=null){
					if(Checked)
						strSql="";
					else
						strSql="delete from HCheck where h2101="+_planId+" and h12id="+_sortId+" and type=4";
				}
				else if(Checked){
					strSql="insert into HCheck(H2101,H12id,Type)";
					strSql=strSql+" values("+_planId+","+_sortId+",4)";
				}
				else{
					strSql="";
				}
				if(strSql!=""){
					FResult=ExecuteSql(strSql);}				
			}
			return FResult;
		}

		#region 属性
		/// <summary>
		/// CheckItem，返回或设置登记项编号。
		/// </summary>
		public string CheckItem{
			get{return _checkItem;}
			set{_checkItem=value;}
		}

		/// <summary>
		/// CheckItemName，返回登记项名称。
		/// </summary>
		public string CheckItemName{
			// Runs the WebColumns query on every read, turning the stored ids into labels.
			get{return GetFieldNameById(_checkItem);}
		}

		/// <summary>
		/// Id，返回或设置登记项编号。
		/// </summary>
		public int Id{
			get{return _id;}
			set{_id=value;}
		}

		/// <summary>
		/// IsUploadAttach，返回或设置登记项中是否包含附件上传功能。
		/// </summary>
		public bool IsUploadAttach{
			get{
                // Uses the same Type 4 lookup as SetUploadAttach, querying the database on each
                // read; for other types it returns false.
                if(_type==2){
					string str="select id from HCheck where H2101="+_planId.ToString();
					str=str+" and H12id="+_sortId+" and type=4";
					THRDAL tObj=new THRDAL();
					if(tObj.ExecuteScalar(str)!=null)
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		/// <summary>
		/// PlanId，返回或设置计划编号。
		/// </summary>
		public int PlanId
		{
			// Setting these keys does not reload _id or _checkItem; only later queries use the new
			// values.
			get { return _planId; }
			set { _planId = value; }
		}

		/// <summary>
		/// SortId，返回或设置H12编号。
		/// </summary>
		public int SortId
		{
			get { return _sortId; }
			set { _sortId = value; }
		}

		/// <summary>
		/// Type，返回或设置登记表类型。
		/// </summary>
		public int Type
		{
			get { return _type; }
			set { _type = value; }
		}

		#endregion

		#region FeedBackColumn类的内部私有变量。
        /// <summary>
        /// Zero when the constructor found no row or THRDAL reported an exception.
        /// </summary>
        private int   _id;//登记项目编号
		private int   _planId;//登记计划编号
		private int   _sortId;//登记项目表编号
		private	 string _checkItem;//登记项目
		private int   _type;//登记类型
		private	 System.Exception FException;//对象异常信息
		#endregion
	}
}
