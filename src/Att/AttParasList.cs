/*
 * Looks up one enabled KQParas row by name and maps it to an AttParas. Results are kept in the
 * "BLL-Atts" cache keyed by "1-" plus the name, e.g. "1-Std" for the name "Std". ClearDictionary
 * clears that whole cache so later lookups query again.
 */
using System;
using MyHRDAL;
using System.Data.SqlClient;
using System.Data;
using TelleLia.Caching;

namespace TelleLia.Att
{
    public class AttParasList
    {
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Atts").Clear();
            

        }

        public static AttParas GetAttPara(string paraName)
        {
            // The loader runs only on a cache miss. It maps the first row returned and returns
            // null when no row with Enable=1 has that name.
            return CacheFactory.GetCacheManager().GetCache("BLL-Atts").Get<string,AttParas>(   "1-" + paraName,
             () =>
             {
                 THRDAL mydb = new THRDAL();
                 THRCommand cmd = new THRCommand("SELECT * FROM dbo.KQParas Where Enable=1 And ParaName=@ParaName");
                 cmd.Parameters.Add("@ParaName", SqlDbType.VarChar, 30).Value = paraName;
                 DataSet ds = mydb.ExecuteWithQuery(cmd);
                 foreach (DataRowView dr in ds.Tables[0].DefaultView)
                 {
                     string name = dr["ParaName"].ToString();
                     AttParas para = new AttParas();
                     // ParamID is cast straight to int, so it must be a non-null integer.
                     para.ParaId = (int)dr["ParamID"];
                     para.ParaName = name;
                     para.Issue = Convert.IsDBNull(dr["Issue"]) ? string.Empty : dr["Issue"].ToString();
                     para.DayProc = Convert.IsDBNull(dr["DayProc"]) ? string.Empty : dr["DayProc"].ToString();
                     para.DayFmu = Convert.IsDBNull(dr["DayFmu"]) ? string.Empty : dr["DayFmu"].ToString();
                     para.OverFmu = Convert.IsDBNull(dr["OverFmu"]) ? string.Empty : dr["OverFmu"].ToString();
                     para.OverIsWork = Convert.IsDBNull(dr["OverIsWork"]) ? string.Empty : dr["OverIsWork"].ToString();
                     para.ErrorCollect = Convert.IsDBNull(dr["ErrorCollect"]) ? string.Empty : dr["ErrorCollect"].ToString();
                     para.CardIsShift = Convert.IsDBNull(dr["CardIsShift"]) ? string.Empty : dr["CardIsShift"].ToString();
                     para.MonthProc = Convert.IsDBNull(dr["MonthProc"]) ? string.Empty : dr["MonthProc"].ToString();
                     para.MonthFmu = Convert.IsDBNull(dr["MonthFmu"]) ? string.Empty : dr["MonthFmu"].ToString();
                     // IsDaiQing is true only when the column text is exactly "1"; any other text
                     // gives false.
                     para.IsDaiQing = Convert.IsDBNull(dr["IsDaiQing"]) ? false : dr["IsDaiQing"].ToString() == "1";
                     // A null DaiQingCond becomes "1=1", and null MonthApprove, LeaveApprove and
                     // OutApprove become "0" rather than empty strings.
                     para.DaiQingCond = Convert.IsDBNull(dr["DaiQingCond"]) ? "1=1" : dr["DaiQingCond"].ToString();
                     para.MonthApprove = Convert.IsDBNull(dr["MonthApprove"]) ? "0" : dr["MonthApprove"].ToString();
                     // Limit columns go through int.Parse on their text, so null gives 0 but a
                     // non-numeric value throws FormatException out of the loader.
                     para.ShiftRecordLimits = Convert.IsDBNull(dr["ShiftRecordLimits"]) ? 0 : int.Parse(dr["ShiftRecordLimits"].ToString());
                     para.CardRecordLimits = Convert.IsDBNull(dr["CardRecordLimits"]) ? 0 : int.Parse(dr["CardRecordLimits"].ToString());
                     para.DayRecordLimits = Convert.IsDBNull(dr["DayRecordLimits"]) ? 0 : int.Parse(dr["DayRecordLimits"].ToString());
                     para.FindOver = Convert.IsDBNull(dr["FindOver"]) ? string.Empty : dr["FindOver"].ToString();
                     para.LeaveApprove = Convert.IsDBNull(dr["LeaveApprove"]) ? "0" : dr["LeaveApprove"].ToString();
                     para.OutApprove = Convert.IsDBNull(dr["OutApprove"]) ? "0" : dr["OutApprove"].ToString();
                     para.WeekAttJoinA01B = Convert.IsDBNull(dr["WeekAttJoinA01B"]) ? 0 : int.Parse(dr["WeekAttJoinA01B"].ToString());
                    
                     return para;
                 }
                 return null;
             }
             );
           
        }
    }
}
