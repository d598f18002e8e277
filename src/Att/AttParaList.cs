/*
 * Reads one K_Paras row by ParamId into an AttPara through the "BLL-Att" cache, so the query runs
 * only when the key is not already cached. ClearDictionary empties that whole cache, so the next
 * GetAttPara call for any id reloads from the database.
 */
using System;
using MyHRDAL;
using System.Data.SqlClient;
using System.Data;
using TelleLia.Caching;

namespace TelleLia.Att
{
    public class AttParaList
    {
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Att").Clear();
        }

        public static AttPara GetAttPara(int paraId)
        {
            // Keys take the form "1-{paraId}", e.g. "1-7" for id 7. The loader maps the first
            // matching row, or returns null when there is none. Date_Start and StartAtLastMonth
            // are cast straight to int, so those columns must be non-null integers, while the
            // other mode columns fall back to 0 on null.
            return CacheFactory.GetCacheManager().GetCache("BLL-Att").Get<string, AttPara>(String.Format("1-{0}", paraId), () =>
             {
                 THRDAL mydb = new THRDAL();
                 THRCommand cmd = new THRCommand("SELECT * FROM dbo.K_Paras Where ParamId=@ParamId");
                 cmd.Parameters.Add("@ParamId", SqlDbType.Int).Value = paraId;
                 DataSet ds = mydb.ExecuteWithQuery(cmd);
                 foreach (DataRowView dr in ds.Tables[0].DefaultView)
                 {
                     int id = (int)dr["ParamId"];
                     AttPara para = new AttPara();
                     para.ParaId = id;
                     para.ParaName = dr["Param_Name"].ToString();
                     para.DateStart = (int)dr["Date_Start"];
                     para.StartAtLastMonth = (int)dr["StartAtLastMonth"];
                     para.LeaveMode = Convert.IsDBNull(dr["LeaveMode"]) ? 0 : (int)dr["LeaveMode"];
                     para.CardMode = Convert.IsDBNull(dr["CardMode"]) ? 0 : (int)dr["CardMode"];
                     para.OverMode = Convert.IsDBNull(dr["OverMode"]) ? 0 : (int)dr["OverMode"];
                     para.OutMode = Convert.IsDBNull(dr["OutMode"]) ? 0 : (int)dr["OutMode"];
                     para.LeaveApproveFlag = Convert.IsDBNull(dr["LeaveApproveFlag"]) ? 0 : (int)dr["LeaveApproveFlag"];
                     para.LeaveOnOffFlag = Convert.IsDBNull(dr["LeaveOnOffFlag"]) ? 0 : (int)dr["LeaveOnOffFlag"];
                     return para;
                 }
                 return null;
             }
             );
        }
    }
}
