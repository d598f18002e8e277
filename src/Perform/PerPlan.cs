/*
 * Loads, checks and maintains one performance plan row in H21 and its link rows in H22, and keeps
 * the Used counter on H12 in step with those links. Loading by id or by code fills the private
 * fields through GetPlanInfo. CheckPlanState then moves the plan between the two-digit state codes
 * in PerResx, and each accepted change is written at once through the private State setter. Adding
 * links raises H12.Used once per new link; removing links lowers it, but not below zero.
 * RemovePlan deletes the links before the plan row. Each method opens its own THRDAL and builds
 * SQL text by concatenation, passing string values through SqlText.
 */
using System;
using System.Collections;
using System.Data.Common;
using MyHRDAL;




namespace TelleLia.Perform
{
	/// <summary>
	/// PerPlan 的摘要说明。
	/// 根据方案异动时事先检查方案和人员记录的真实性，确定须删除的无用记录，在方案异动完成后执行Reffer方法清理数据
	/// </summary>
	public class PerPlan
	{
		/// <summary>
		/// The loaders and the properties are the only writers of these fields. _iPlanId holds the
		/// H2101 key and is set to -1 when a found row could not be parsed; _iRecordId holds H4101,
		/// read as 0 when that column is null.
		/// </summary>
		int _iPlanId;
		int _iRecordId;
		string _sCode;
		string _sCreatorId;
		string _sIssue;
		string _sName;
		string _sState;
		string _sType;

		public PerPlan()
		{
		}
		/// <summary>
		/// PlanId is assigned first because the parameterless GetPlanInfo reads it. The load result
		/// is discarded, so a missing plan leaves the string fields null.
		/// </summary>
		public PerPlan(int PlanId)
		{
			this.PlanId=PlanId;
			GetPlanInfo();
		}

		/// <summary>
		/// 根据方案编码装载数据
		/// </summary>
		/// <param name="PlanCode"></param>
		public PerPlan(string PlanCode)
		{
			// The code is stored before loading, so Code still returns the requested value when no
			// row matches.
			_sCode=PlanCode;
			GetPlanInfo(PlanCode);
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal; null
			// becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// 增加绩效方案支持指标
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <param name="ProjIdList">增加指标ID编码集合</param>
		/// <returns></returns>
		public bool InsertPlanProj(int PlanId,ArrayList ProjIdList)
		{
			// Returns false at once for a zero plan id or an empty list. Otherwise it returns true
			// only when every statement reports success, and a failure does not stop the remaining
			// ids.
			bool Result=true;
			if(PlanId==0 || ProjIdList==null || ProjIdList.Count==0)
				return false;
			int iProjCount=ProjIdList.Count;
			THRDAL tDAL=new THRDAL();
			for(int i=0;i<iProjCount;i++)
			{
				string strExeSql="";
				if(THRDAL.DBType==DBType.SqlServer)
				{
					// The SQL Server form wraps the insert and the increment in one IF NOT EXISTS
					// block, so an id that is already linked changes nothing.
					strExeSql =string.Format(@"if not exists(select 1 from H22 where H2101={0} and H12id={1}) begin    Insert into H22 (H2101,H12id,H2202,H2203) Values ({0},{1},'01','01' )    Update H12 set Used = Used + 1 where id={1} end" ,PlanId,ProjIdList[i]);
				} else
				{					
					// The Update runs before the Insert because both carry the same NOT EXISTS
					// test; once the link row exists, the update would find it and Used would
					// never rise. For example, plan 3 with ids [5,5] yields one link and Used+1,
					// since the second pass finds the link already present.
					strExeSql = string.Format(@"Update H12 set Used = Used + 1 where id={1} and not exists(select 1 from H22 where H2101={0} and H12id={1});Insert into H22 (H2101,H12id,H2202,H2203) SELECT {0},{1},'01','01' where not exists(select 1 from H22 where H2101={0} and H12id={1});",PlanId,ProjIdList[i]);
				}
				if(!tDAL.ExecuteNonQuery(strExeSql))
					Result=false;
			}
			tDAL.Close();
			return Result;
		}
		public bool InsertPlanProj(int PlanId,int PLProjId)
		{
			// Both ids must be non-zero. The same no-duplicate rule applies as in the list form,
			// and the DAL's result for the one batch is returned.
			bool Result=false;
			if(PlanId==0 || PLProjId==0)
				return Result;
			THRDAL tDAL=new THRDAL();
			string strExeSql =string.Format(@"if not exists(select 1 from H22 where H2101={0} and H12id={1}) begin    Insert into H22 (H2101,H12id,H2202,H2203) Values ({0},{1},'01','01' )    Update H12 set Used = Used + 1 where id={1} end" ,PlanId,PLProjId);

			Result=tDAL.ExecuteNonQuery(strExeSql);
			return Result;
		}

		/// <summary>
		/// 检查方案状态转换
		/// </summary>
		/// <param name="PlanID"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public bool CheckPlanState(int PlanID,PerResx.EPLanStates state)
		{
			bool blnResult=false;
			// The plan is reloaded only when a different id is passed; for the loaded plan the
			// in-memory state is used as it stands.
			if(this.PlanId!=PlanID)
			{
				blnResult=GetPlanInfo(PlanID);
				if(!blnResult)
					return blnResult;			
			}
			// An empty state is treated as initial, and assigning it here writes "01" to H2109
			// before the transition check.
			if(this.State=="")
			{
				this.State=PerResx.resPlanInit;
			}
			// From "01" or "03", the allowed targets are initial, pass and non-pass. From "02",
			// execute is also allowed. From "04", only close is allowed. From "05", only close
			// again is allowed. Each accepted move persists through the State setter.
			switch(this.State)
			{
				case PerResx.resPlanInit:
				case PerResx.resPlanCheckNonPass:
				{
					if(state==PerResx.EPLanStates.resPlanInit)
					{
						this.State=PerResx.resPlanInit;
						return true;
					}
					else if(state==PerResx.EPLanStates.resPlanCheckPass)
					{
						this.State=PerResx.resPlanCheckPass;
						return true;
					}
					else if(state==PerResx.EPLanStates.resPlanCheckNonPass)
					{
						this.State=PerResx.resPlanCheckNonPass;
						return true;
					}
					else
						return false;
					
				}
				case PerResx.resPlanCheckPass:
				{
					if(state==PerResx.EPLanStates.resPlanInit)
					{
						this.State=PerResx.resPlanInit;
						return true;
					}
					else if(state==PerResx.EPLanStates.resPlanCheckPass)
					{
						this.State=PerResx.resPlanCheckPass;
						return true;
					}
					else if(state==PerResx.EPLanStates.resPlanCheckNonPass)
					{
						this.State=PerResx.resPlanCheckNonPass;
						return true;
					}
					else if(state==PerResx.EPLanStates.resPlanExcute)
					{
						this.State=PerResx.resPlanExcute;
						return true;
					}
					else
						return false;
					
				}
				case PerResx.resPlanExcute:
				{
					if(state==PerResx.EPLanStates.resPlanClose)
					{
						THRDAL tDAL=new THRDAL();
						//检核方案关联指标的状态皆为评估完毕时才允许方案调整为完成状态
						string expression="SELECT count(*) FROM H22 WHERE ( H2101="+PlanID.ToString()+") and ( (H2202='01') or (H2202='02') or (H2203='03') ) ";
						string val=tDAL.ExecuteScalar(expression).ToString();
						tDAL.Close();						
						// The scalar's text is parsed as an int, so a non-numeric count would
						// throw here.
						if(int.Parse(val)>0)
						{
							return false;
						}
						else
						{
							this.State=PerResx.resPlanClose;
							return true;
						}
						
					}
					else
						return false;					
				}
				case PerResx.resPlanClose:
				{
					// A closed plan accepts only close again and returns true without writing
					// anything.
					if(state==PerResx.EPLanStates.resPlanClose)
						return true;
					else
						return false;									
				}
			}
			// Reached when the stored state matches none of the five codes.
			return false;
		}

		/// <summary>
		/// 删除绩效方案记录
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <returns></returns>
		public bool RemovePlan(int PlanId)
		{
			bool Result=false;
			// A zero id returns false. The links are removed first, and the H21 row is deleted
			// only if that removal reported success.
			if(PlanId!=0)
			{
				Result=RemovePlanProj(PlanId);
				if(!Result)
					return Result;
				THRDAL tDAL=new THRDAL();
				string strSql ="Delete FROM H21 WHERE ( H2101="+PlanId.ToString()+")";
				Result=tDAL.ExecuteNonQuery(strSql);
				tDAL.Close();
			}
			return Result;

		}

		/// <summary>
		/// 整体删除方案支持指标
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <returns></returns>
		public bool RemovePlanProj(int PlanId)
		{
			bool Result=false;
			if(PlanId!=0)
			{
				THRDAL tDAL=new THRDAL();
				// The decrement must run before the delete because it joins H22 to find which H12
				// rows to lower; after the delete the join would match nothing. With links to H12
				// ids 5 and 7, both Used values drop by one where they are above zero.
				string strSql="Update H12";
				strSql+=" set Used = Used - 1 from H22,H12 where (H22.H12id=H12.id) and (H22.H2101="+PlanId.ToString()+") and (H12.Used>0)";
				tDAL.ExecuteNonQuery(strSql);
				strSql ="Delete FROM H22 WHERE ( H2101="+PlanId.ToString()+")";
				// Only the delete's result is returned; the outcome of the decrement is ignored.
				Result=tDAL.ExecuteNonQuery(strSql);
				tDAL.Close();
			}
			return Result;

		}

		/// <summary>
		/// 批量删除方案支持指标
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <param name="ProjIdList">指标编码集合</param>
		/// <returns></returns>
		public bool RemovePlanProj(int PlanId,ArrayList ProjIdList)
		{
			bool Result=true;
			// A zero plan id or an empty list returns false. Each id is deleted separately, and
			// Used is lowered only when that delete reports success. A failed delete makes the
			// result false, but the loop continues.
			if(PlanId==0  || ProjIdList==null || ProjIdList.Count==0)
				return false;
			int iProjCount=ProjIdList.Count;
			THRDAL tDAL=new THRDAL();
			for(int i=0;i<iProjCount;i++)
			{
				string strSql="Delete FROM H22 WHERE ( H2101="+PlanId.ToString()+") and (H12id="+ProjIdList[i].ToString()+")";
				bool Res=tDAL.ExecuteNonQuery(strSql);
				if(Res)
				{
					strSql="Update H12";
					strSql+=" set Used = Used - 1 where (id="+ProjIdList[i].ToString()+") and (Used>0)";
					tDAL.ExecuteNonQuery(strSql);
				}
				if(!Res)
					Result=false;
			}
			tDAL.Close();
			return Result;

		}

		/// <summary>
		/// 删除方案单个指标，id=H12id
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <param name="PLProjId">支持指标ID</param>
		/// <returns></returns>
		public bool RemovePlanProj(int PlanId,int PLProjId)
		{
			bool Result=false;
			// Only a zero plan id is rejected here. The decrement follows only a delete that
			// reports success.
			if(PlanId!=0)
			{
				THRDAL tDAL=new THRDAL();
				string strSql="Delete FROM H22 WHERE ( H2101="+PlanId.ToString()+") and (H12id="+PLProjId.ToString()+")";
				Result=tDAL.ExecuteNonQuery(strSql);
				if(Result)
				{
					strSql="Update H12";
					strSql+=" set Used = Used - 1 where (id="+PLProjId.ToString()+") and (Used>0)";
					tDAL.ExecuteNonQuery(strSql);
				}
				tDAL.Close();
			}
			return Result;
		}

		/// <summary>
		/// 根据方案ID加载指标信息
		/// </summary>
		/// <returns></returns>
		public bool GetPlanInfo()
		{
			return GetPlanInfo(PlanId);
		}

		/// <summary>
		/// 根据方案ID加载指标信息
		/// </summary>
		/// <param name="PlanId">方案ID</param>
		/// <returns></returns>
		public bool GetPlanInfo(int PlanId)
		{
			bool blnResult=false;
			// A zero id returns false without a query. When no row is read, the method returns
			// false and the fields are left as they were.
			if(PlanId!=0)
			{
				THRDAL tDAL=new THRDAL();
				string expression="SELECT H2101 AS PlanId, H2102 AS Code, H2103 as PLName, H2104 AS PLType, H2105 AS Issue ,";
				// isnull maps a null H4101 to 0, so the int.Parse below still succeeds.
				expression+=" H2109 AS PLState , A0188 AS CreatorId, isnull(H4101,0)  AS PLRecordId  FROM H21 WHERE ( H2101="+PlanId.ToString()+")";
				DbDataReader dataReader = tDAL.ExecuteReader(expression);			
				if(dataReader.Read())
				{
					try
					{
						this._iPlanId=int.Parse(dataReader["PlanId"].ToString());
						this._sCode=dataReader["Code"].ToString();
						this._sName=dataReader["PLName"].ToString();
						this._sType=dataReader["PLType"].ToString();
						this._sIssue=dataReader["Issue"].ToString();
						this._sState=dataReader["PLState"].ToString();
						this._sCreatorId=dataReader["CreatorId"].ToString();
						this._iRecordId=int.Parse(dataReader["PLRecordId"].ToString());
						blnResult=true;
					}
					catch
					{
						// A value that fails to parse clears every field, sets PlanId to -1 and
						// CreatorId to "0", and reports false.
						this._iPlanId=-1;
						this._sCode="";
						this._sName="";
						this._sType="";
						this._sIssue="";
						this._sState="";
						this._sCreatorId="0";
						this._iRecordId=0;
						blnResult=false;
					}
				}
				dataReader.Close();
				tDAL.Close();
			}
			return blnResult;
		}

		/// <summary>
		/// 根据方案编码加载指标信息
		/// </summary>
		/// <param name="PlanCode">方案编码</param>
		/// <returns></returns>
		public bool GetPlanInfo(string PlanCode)
		{
			bool blnResult=false;
			// This overload works the same way as the id overload but matches on H2102; a null or
			// empty code returns false without a query.
			if((PlanCode!="" && PlanCode!=null))
			{
				THRDAL tDAL=new THRDAL();
				string expression="SELECT H2101 AS PlanId, H2102 AS Code, H2103 as PLName, H2104 AS PLType, H2105 AS Issue ,";
				expression+=" H2109 AS PLState , A0188 AS CreatorId, isnull(H4101,0) AS PLRecordId  FROM H21 WHERE ( H2102='"+SqlText(PlanCode)+"')";
				DbDataReader dataReader = tDAL.ExecuteReader(expression);			
				if(dataReader.Read())
				{
					try
					{
						this._iPlanId=int.Parse(dataReader["PlanId"].ToString());
						this._sCode=dataReader["Code"].ToString();
						this._sName=dataReader["PLName"].ToString();
						this._sType=dataReader["PLType"].ToString();
						this._sIssue=dataReader["Issue"].ToString();
						this._sState=dataReader["PLState"].ToString();
						this._sCreatorId=dataReader["CreatorId"].ToString();
						this._iRecordId=int.Parse(dataReader["PLRecordId"].ToString());
						blnResult=true;
					}
					catch
					{
						this._iPlanId=-1;
						this._sCode="";
						this._sName="";
						this._sType="";
						this._sIssue="";
						this._sState="";
						this._sCreatorId="0";
						this._iRecordId=0;
						blnResult=false;
					}
				}
				dataReader.Close();
				tDAL.Close();
			}
			return blnResult;
		}

		public bool HasPlan(int PlanId)
		{
			// Tests existence through HasRows without reading any columns; a zero id returns
			// false.
			bool Result=false;
			if(PlanId!=0)
			{
				THRDAL tDAL=new THRDAL();
				string expression="SELECT H2101 FROM H21 WHERE ( H2101="+PlanId.ToString()+")";
				DbDataReader dataReader = tDAL.ExecuteReader(expression);			
				Result=dataReader.HasRows;
				dataReader.Close();
				tDAL.Close();
			}
			return Result;
		}

		public bool HasPlan(string PlanCode)
		{
			// A null or empty code returns false; otherwise a matching H2102 row makes the result
			// true.
			bool Result=false;
			if((PlanCode!="" && PlanCode!=null))
			{
				THRDAL tDAL=new THRDAL();
				string expression="SELECT H2101 FROM H21 WHERE ( H2102='"+SqlText(PlanCode)+"')";
				DbDataReader dataReader = tDAL.ExecuteReader(expression);			
				Result=dataReader.HasRows;
				dataReader.Close();
				tDAL.Close();
			}
			return Result;
		}

		public bool CheckPlanHasProj()
		{
			if(PlanId==0)
				return false;
			return CheckPlanHasProj(PlanId);
		}
		public bool CheckPlanHasProj(int PlanID)
		{
			// A zero id returns false without a query; otherwise the result is true when at least
			// one H22 link row exists.
			if(PlanID==0)
			   return false;
			THRDAL tDAL=new THRDAL();
			string expression="SELECT count(*) FROM H22 WHERE ( H2101="+PlanID.ToString()+")";
			string val=tDAL.ExecuteScalar(expression).ToString();
			tDAL.Close();
			if(int.Parse(val)==0)
				return false;
			else
				return true;			
		}

		/// <summary>
		/// String to Enum
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public PerResx.EPLanStates StringToEnum(string s)
		{
			// Maps the stored two-digit state codes onto the enum. Any other text, including an
			// empty string, maps to resPlanInit.
			switch (s)
			{				
				case PerResx.resPlanInit:
					return PerResx.EPLanStates.resPlanInit;					
				case PerResx.resPlanCheckNonPass:
					return PerResx.EPLanStates.resPlanCheckNonPass;
				case PerResx.resPlanCheckPass:
					return PerResx.EPLanStates.resPlanCheckPass;					
				case PerResx.resPlanExcute:
					return PerResx.EPLanStates.resPlanExcute;					
				case PerResx.resPlanClose:
					return PerResx.EPLanStates.resPlanClose;
				default:
					return PerResx.EPLanStates.resPlanInit;					
			}
		}

		public bool UnCheckPlan(int PlanId,int UserId,string sIP)
		{
			// Returns false when the plan id is zero or the plan does not load. A plan already at
			// "01" returns true without a write. Otherwise H2109 is set to "01" by direct SQL
			// rather than through State, so _sState keeps the code that was loaded.
			if(PlanId==0)
				return false;
			bool Result=GetPlanInfo(PlanId);
			if(Result && this.State!=PerResx.resPlanInit)
			{
				THRDAL tDAL=new THRDAL();
				string expression="update H21 set H2109='"+PerResx.resPlanInit+"' WHERE ( H2101="+PlanId.ToString()+")";
				Result=tDAL.ExecuteNonQuery(expression);
				tDAL.Close();
			}
			return Result;

		}
		#region 公共属性

		public int PlanId
		{
			get{return _iPlanId;}
			set{_iPlanId=value;}
		}		

		public string Code
		{
			get{return _sCode;}
			set{_sCode=value;}
		}
		
		public string CreatorId
		{
			get{return _sCreatorId;}
			set{_sCreatorId=value;}
		}		

		public string Issue
		{
			get{return _sIssue;}
			set{_sIssue=value;}
		}
		
		public string Name
		{
			get{return _sName;}
			set{_sName=value;}
		}
		
		private string State
		{
			get{return _sState;}
			set{
				// Every assignment, even of the same value, issues an UPDATE on H2109 for the
				// current PlanId, so PlanId must be set before State is assigned.
				_sState=value;
				THRDAL tDAL=new THRDAL();
				string strSql="UPDATE H21";
				strSql+=" SET H2109 ='"+_sState+"'"+" WHERE ( H2101="+PlanId.ToString()+")";
				tDAL.ExecuteNonQuery(strSql);
				tDAL.Close();
			   }
		}
		
		public string Type
		{
			get{return _sType;}
			set{_sType=value;}
		}

	
		#endregion 
	}
}
