/*
 * Loads and changes one plan row in H21Dept, plus the links from that plan to items in H12Dept,
 * which H22Dept stores as (H2101 plan id, H12id item id) pairs. Each link insert here raises
 * H12Dept.Used by one, and each removal lowers it, but only while it is above zero. GetPlanInfo
 * fills the private fields from the plan row. CheckPlanState checks a requested state change
 * against the stored H2109 code and saves accepted changes through the private State setter, which
 * updates the database at once. Methods that reach the database open their own THRDAL and close it
 * before returning.
 */
using System;
using System.Data.Common;
using System.Collections;
using MyHRDAL;

namespace TelleLia.PerformDept
{
    /// <summary>
    /// PerPlan 的摘要说明。
    /// </summary>
    public class PerPlan
    {
        /// <summary>
        /// Cached copy of the plan row, filled by GetPlanInfo; _iPlanId is -1 after a row whose
        /// values failed to parse.
        /// </summary>
        private int _iPlanId,_iRecordId;
        private string _sCode,_sCreatorId,_sIssue,_sName,_sState,_sType;

        public PerPlan() { }
        /// <summary>
        /// PlanId is set first because the parameterless GetPlanInfo loads by that property.
        /// </summary>
        public PerPlan(int PlanId) { this.PlanId = PlanId; GetPlanInfo(); }
        /// <summary>
        /// Loads by plan code (H2102); when no row is found, only Code is set.
        /// </summary>
        public PerPlan(string PlanCode) { _sCode = PlanCode; GetPlanInfo(PlanCode); }

        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Links each listed item to the plan. Each id gets its own batch, which inserts the link
        /// (H2202 and H2203 set to '01') and raises the item's Used only if the link does not exist
        /// yet; so the list {5, 5} adds one link and raises Used by one. A failed statement makes
        /// the result false, but the remaining ids are still processed.
        /// </summary>
        public bool InsertPlanProj(int PlanId,ArrayList ProjIdList)
        {
     	    bool ret=true;
            if(PlanId==0 || ProjIdList==null || ProjIdList.Count==0) {return false;}
            int iCount = ProjIdList.Count;
            THRDAL dalHr = new THRDAL();
            for(int i=0;i<iCount;i++)
            {
                string strSql = string.Format("if not exists(select 1 from H22Dept where H2101={0} and H12id={1}) begin    Insert into H22Dept (H2101,H12id,H2202,H2203) Values ({0},{1},'01','01' )    Update H12Dept set Used = Used + 1 where id={1} end", PlanId, ProjIdList[i]);
                if(!dalHr.ExecuteNonQuery(strSql)) {ret=false;}
            }
            dalHr.Close();
            return ret;
        }

        /// <summary>
        /// Single-item form of the batch above; returns false without a query when either id is
        /// zero.
        /// </summary>
        public bool InsertPlanProj(int PlanId, int PLProjId)
        {
      	    bool ret=false;
            if(PlanId!=0 && PLProjId!=0 )
            {
                THRDAL dalHr = new THRDAL();
                string strSql = string.Format("if not exists(select 1 from H22Dept where H2101={0} and H12id={1}) begin    Insert into H22Dept (H2101,H12id,H2202,H2203) Values ({0},{1},'01','01' )    Update H12Dept set Used = Used + 1 where id={1} end", PlanId, PLProjId);

                ret = dalHr.ExecuteNonQuery(strSql);
                dalHr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Accepts or rejects a change to the given state and saves accepted ones. If another plan
        /// is loaded, this one is reloaded first, and a failed load returns false.
        /// </summary>
        public bool CheckPlanState(int PlanID, PerResx.EPLanStates state)
        {
            bool bln=false ;
            if (PlanId != PlanID)
            {
                bln = GetPlanInfo(PlanID);
                if (!bln) return bln;
            }
            // An empty stored state counts as initial; because State's setter writes to H21Dept,
            // this also saves '01' to the plan row.
            if (State == "") State = PerResx.resPlanInit;
            // Allowed moves: from '01' or '03' to '01', '02' or '03'; from '02' to those three or
            // '04'; from '04' only to '05'; from '05' only to '05'. Any other pair, or a stored
            // code outside these five, returns false. Each accepted move except '05' to '05'
            // assigns State and so rewrites H2109, even when the state is unchanged.
            switch (State)
            {
                case PerResx.resPlanInit:
                {
                    if (state == PerResx.EPLanStates.resPlanInit) { State = PerResx.resPlanInit; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckPass) { State = PerResx.resPlanCheckPass; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckNonPass) { State = PerResx.resPlanCheckNonPass; return true; }
                    break;
                }  
                case PerResx.resPlanCheckPass:
                {
                    if (state == PerResx.EPLanStates.resPlanInit) { State = PerResx.resPlanInit; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckPass) { State = PerResx.resPlanCheckPass; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckNonPass) { State = PerResx.resPlanCheckNonPass; return true; }
                    if (state == PerResx.EPLanStates.resPlanExcute) { State = PerResx.resPlanExcute; return true; }
                    break;
                }
                case PerResx.resPlanCheckNonPass:
                {
                    if (state == PerResx.EPLanStates.resPlanInit) { State = PerResx.resPlanInit; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckPass) { State = PerResx.resPlanCheckPass; return true; }
                    if (state == PerResx.EPLanStates.resPlanCheckNonPass) { State = PerResx.resPlanCheckNonPass; return true; }
                    break;
                }

                case PerResx.resPlanExcute: 
                {
                    // Closing is refused while any link of the plan has H2202 '01' or '02', or
                    // H2203 '03'.
                    if( state== PerResx.EPLanStates.resPlanClose)
                    {
                        THRDAL dalHr = new THRDAL();
                        string strSql ="SELECT count(*) FROM H22Dept WHERE ( H2101="+PlanID.ToString()+") and ( (H2202='01') or (H2202='02') or (H2203='03') ) ";
                        string sCount = dalHr.ExecuteScalar(strSql).ToString();
                        dalHr.Close();
                        if(int.Parse(sCount)>0) {return false;}
                        State = PerResx.resPlanClose; 
                        return true;
                    } 
                    break;
                }
                case PerResx.resPlanClose: //已经关闭保存后状态不变
                {
                    // A closed plan stays closed: the request returns true without any write.
                    if (state == PerResx.EPLanStates.resPlanClose) { return true; }
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the plan's links first and deletes the H21Dept row only if that step reports
        /// success, so the Used counters are lowered before the plan row goes.
        /// </summary>
        public bool RemovePlan(int PlanId)
        {
            bool ret=false;
            if(PlanId!=0) 
            {
                 ret=RemovePlanProj(PlanId);
                 if (!ret) return ret;

                THRDAL dalHr = new THRDAL();
                string strSql = "Delete FROM H21Dept WHERE ( H2101=" + PlanId.ToString() + ")";
                ret = dalHr.ExecuteNonQuery(strSql);
                dalHr .Close ();
            }
            return ret;
        }

        /// <summary>
        /// Lowers Used for each item linked to the plan, then deletes the links. The update must
        /// run first because it finds the items through the H22Dept rows; the method returns the
        /// delete's result only.
        /// </summary>
        public bool RemovePlanProj(int PlanId)
        {
            bool ret = false;
            if (PlanId != 0)
            {
                THRDAL dalHr = new THRDAL();
                string strSql = "Update H12Dept";
                // The Used > 0 condition keeps a counter already at zero from being lowered.
                strSql=strSql+ " set Used = Used - 1 from H22Dept,H12Dept where (H22Dept.H12id=H12Dept.id) and (H22Dept.H2101=" + PlanId.ToString() + ") and (H12Dept.Used>0)";
                dalHr.ExecuteNonQuery(strSql);

                strSql = "Delete FROM H22Dept WHERE ( H2101=" + PlanId.ToString() + ")";
                ret = dalHr.ExecuteNonQuery(strSql);
                dalHr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Removes the listed links one by one and lowers an item's Used only when its delete
        /// reports success. A failed delete makes the result false, but the loop continues; a zero
        /// PlanId or a null or empty list returns false at once.
        /// </summary>
        public bool RemovePlanProj(int PlanId,ArrayList ProjIdList )
        {
      	    bool ret=true;
            if(PlanId==0 || ProjIdList==null || ProjIdList.Count==0) {return false;}
            int iCount = ProjIdList.Count;
            THRDAL dalHr = new THRDAL();
            for(int i=0;i<iCount;i++)
            {
                string strSql = "Delete FROM H22Dept WHERE ( H2101=" + PlanId.ToString() + ") and (H12id=" + ProjIdList[i].ToString() + ")";
                bool bln = dalHr.ExecuteNonQuery(strSql);
                if(bln)
                {
                    //修改指标使用次数
                    strSql = "Update H12Dept";
                    strSql=strSql+ " set Used = Used - 1 where (id=" + ProjIdList[i].ToString() + ") and (Used>0)";
                    dalHr.ExecuteNonQuery(strSql);
                }
                if(!bln) {ret=false;}
            }
            dalHr.Close();
            return ret;
        }

        /// <summary>
        /// Single-item form of the removal above; only PlanId is checked for zero.
        /// </summary>
        public bool RemovePlanProj(int PlanId,int PLProjId )
        {
            bool ret=false;
            if(PlanId!=0 )
            {
                THRDAL dalHr = new THRDAL();
                string strSql = "Delete FROM H22Dept WHERE ( H2101=" + PlanId.ToString() + ") and (H12id=" + PLProjId.ToString() + ")";
                ret = dalHr.ExecuteNonQuery(strSql);
                if( ret)
                { //修改指标使用次数
                    strSql = "Update H12Dept";
                    strSql=strSql+" set Used = Used - 1 where (id=" + PLProjId.ToString() + ") and (Used>0)";
                    dalHr.ExecuteNonQuery(strSql);
                }
                dalHr.Close();
            }
            return ret;
        }
     
        /// <summary>
        /// Reloads the plan using the current PlanId property.
        /// </summary>
        public bool GetPlanInfo()
        {
            return GetPlanInfo(PlanId);
        }

        /// <summary>
        /// Reads the H21Dept row whose H2101 equals the argument into the fields, with a null H4101
        /// read as record id 0. A zero id or a missing row returns false and leaves the fields
        /// unchanged. If a value fails to parse, the fields are reset (plan id -1, creator "0") and
        /// false is returned.
        /// </summary>
        public bool GetPlanInfo(int PlanId)
        {
     	    bool ret=false;
            if(PlanId != 0 )
            {
                THRDAL dalHr=new THRDAL();

                string strSql = "SELECT H2101 AS PlanId, H2102 AS Code, H2103 as PLName, H2104 AS PLType, H2105 AS Issue ,";
                strSql=strSql+" H2109 AS PLState , A0188 AS CreatorId, isnull(H4101,0)  AS PLRecordId  FROM H21Dept WHERE ( H2101=" + PlanId.ToString() + ")";

                DbDataReader reader = dalHr.ExecuteReader(strSql);
                // Only the first returned row is read.
                if (reader.Read())
                {
                    try 
                    {
                        _iPlanId =int.Parse( reader["PlanId"].ToString());
                        _sCode =reader["Code"].ToString ();
                        _sName =reader["PLName"].ToString();
                        _sType =reader["PLType"].ToString ();
                        _sIssue =reader["Issue"].ToString ();
                        _sState =reader["PLState"].ToString ();
                        _sCreatorId =reader["CreatorId"].ToString ();
                        _iRecordId=int.Parse(reader["PLRecordId"].ToString());
                        ret = true;
                    }
                    catch 
                    {
                        _iPlanId =-1;
                        _sCode ="";
                        _sName ="";
                        _sType ="";
                        _sIssue ="";
                        _sState ="";
                        _sCreatorId ="0";
                        _iRecordId=0;
                        ret = false;
                    }
                 }
                reader.Close();
                dalHr.Close();
            }
            return ret;
        }
     
        /// <summary>
        /// Same as the id form but selects by plan code in H2102; a null or empty code returns
        /// false without a query.
        /// </summary>
        public bool GetPlanInfo(string PlanCode)
        {
     	    bool ret=false;
            if (PlanCode != "" && PlanCode != null)
            {
                THRDAL dalHr=new THRDAL();

                string strSql = "SELECT H2101 AS PlanId, H2102 AS Code, H2103 as PLName, H2104 AS PLType, H2105 AS Issue ,";
                strSql=strSql+" H2109 AS PLState , A0188 AS CreatorId, isnull(H4101,0) AS PLRecordId  FROM H21Dept WHERE ( H2102='" + SqlText(PlanCode) + "')";

                DbDataReader reader = dalHr.ExecuteReader(strSql);
                if (reader.Read())
                {
                    try 
                    {
                        _iPlanId =int.Parse( reader["PlanId"].ToString());
                        _sCode =reader["Code"].ToString ();
                        _sName =reader["PLName"].ToString();
                        _sType =reader["PLType"].ToString ();
                        _sIssue =reader["Issue"].ToString ();
                        _sState =reader["PLState"].ToString ();
                        _sCreatorId =reader["CreatorId"].ToString ();
                        _iRecordId=int.Parse(reader["PLRecordId"].ToString());
                        ret = true;
                    }
                    catch 
                    {
                        _iPlanId =-1;
                        _sCode ="";
                        _sName ="";
                        _sType ="";
                        _sIssue ="";
                        _sState ="";
                        _sCreatorId ="0";
                        _iRecordId=0;
                        ret = false;
                    }
                }
                reader.Close();
                dalHr.Close();
            }
            return ret;
        }
     
        /// <summary>
        /// True when an H21Dept row with this id exists; zero returns false without a query.
        /// </summary>
        public bool HasPlan(int PlanId)
        {
    	    bool ret=false;
            if(PlanId!=0)
            {
                THRDAL dalHr = new THRDAL();
                string strSql = "SELECT H2101 FROM H21Dept WHERE ( H2101=" + PlanId.ToString() + ")";
                DbDataReader reader = dalHr.ExecuteReader(strSql);
                ret= reader.HasRows;
                reader.Close();
                dalHr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Code form of the existence check; a null or empty code returns false without a query.
        /// </summary>
        public bool HasPlan(string PlanCode)
        {
    	    bool ret=false;
            if(PlanCode!="" && PlanCode!=null)
            {
                THRDAL dalHr = new THRDAL();
                string strSql = "SELECT H2101 FROM H21Dept WHERE ( H2102='" + SqlText(PlanCode) + "')";
                DbDataReader reader = dalHr.ExecuteReader(strSql);
                ret= reader.HasRows;
                reader.Close();
                dalHr.Close();
            }
            return ret;
        }

        public bool CheckPlanHasProj()
        {
            if(PlanId==0) {return false;}
            return CheckPlanHasProj(PlanId);
        }

        /// <summary>
        /// True when the plan has at least one H22Dept link.
        /// </summary>
        public bool CheckPlanHasProj(int PlanID)
        {
            if(PlanID==0) {return false;}
            THRDAL dalHr = new THRDAL();
            string strSql = "SELECT count(*) FROM H22Dept WHERE ( H2101=" + PlanID.ToString() + ")";
            string sCount=dalHr.ExecuteScalar(strSql).ToString();
            dalHr.Close();
            return (int.Parse(sCount)>0);
        }

        /// <summary>
        /// 将数据库中的字符串转换为枚举类型的数据
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public PerResx.EPLanStates StringToEnum(string s)
        {
            // Maps the stored codes '01' to '05' to the enum; any other string, including null,
            // maps to resPlanInit.
            switch (s)
            {
                case PerResx.resPlanInit:
                {
                    return PerResx.EPLanStates.resPlanInit;
                }  
                case PerResx.resPlanCheckPass:
                {
                    return PerResx.EPLanStates.resPlanCheckPass;
                }
                case PerResx.resPlanCheckNonPass:
                {
                    return PerResx.EPLanStates.resPlanCheckNonPass;
                }
                case PerResx.resPlanExcute:
                {
                    return PerResx.EPLanStates.resPlanExcute;
                }
                case PerResx.resPlanClose: 
                {
                    return PerResx.EPLanStates.resPlanClose;
                }
            }
            return PerResx.EPLanStates.resPlanInit;
        }

        /// <summary>
        /// Resets a loaded plan's stored state to '01' with a direct update, and skips the update
        /// when the state is already '01'. Because the update bypasses the State setter, the cached
        /// state field keeps its old value. Returns false for a zero id or a failed load, true when
        /// no update was needed, and otherwise the update's result.
        /// </summary>
        public bool UnCheckPlan(int PlanId,int UserId,string sIP)
        {
     	    if(PlanId==0) return false;
     	    bool ret=GetPlanInfo(PlanId);
            if(ret)
            {
                if (State != PerResx.resPlanInit)
                {
                    THRDAL dalHr = new THRDAL();
                    string strSql = "update H21Dept set H2109='"+PerResx.resPlanInit +"' WHERE ( H2101=" + PlanId.ToString() + ")";
                    ret = dalHr.ExecuteNonQuery(strSql);
                    dalHr.Close();
                }
            }
            return ret;
        }

        public int PlanId
        {
            get { return this._iPlanId; }
            set { this._iPlanId=value; }
        }

        public string Code
        {
            get { return this._sCode; }
            set { this._sCode=value;}
        }

        public string CreatorId
        {
            get { return this._sCreatorId; }
            set { this._sCreatorId=value;}
        }

        public string Issue
        {
            get { return this._sIssue; }
            set { this._sIssue=value;}
        }

        public string Name
        {
            get { return this._sName; }
            set { this._sName=value;}
        }

        private string State//计划状态只能内部修改
        {
            get { return this._sState; }
            // Each assignment writes the new code to H2109 of the row for the current PlanId
            // immediately, opening a connection each time; this is how CheckPlanState saves
            // transitions.
            set 
            { 
                this._sState=value;
                THRDAL dalHr=new THRDAL();
                string strSql="UPDATE H21Dept";
                strSql=strSql+" SET H2109 ='" + this._sState + "' WHERE ( H2101=" + PlanId.ToString() + ")";
                dalHr.ExecuteNonQuery(strSql);
                dalHr.Close();

            }
        }

        public string Type
        {
            get { return this._sType; }
            set { this._sType=value;}
        }
    }
}
