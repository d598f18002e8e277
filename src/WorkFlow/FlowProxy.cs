/*
 * Looks up, for one A0188, the A0188_2 values of proxy rows that are active. A row counts only
 * when Status is 1, the current date falls within BeginDate and EndDate, and the row either covers
 * all flow types or lists flowType.
 */
using System.Collections.Generic;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
  public class FlowProxy
  {
    public int A0188_2 { get; set; }
    public static List<FlowProxy> GetFlowProxys(int a0188, string flowType)
    {
      List<FlowProxy> ret = new List<FlowProxy>();
      THRDAL da = new THRDAL();
      string cmdText = @"Select A0188_2 From FlowProxy Where A0188=@A0188 And Status=1 And BeginDate<=getdate() And EndDate>=getdate() ";
      if (THRDAL.DBType == DBType.SQLServer)
      {
        // Both sides are wrapped in commas so only whole list items match. For example, FlowTypes
        // 'A1,B2' becomes ',A1,B2,', which contains ',B2,' but not ',B,'.
        cmdText += "and (AllFlowType=1 or CHARINDEX(',' + @FlowType + ',', ',' + FlowTypes + ',') > 0)";
      }
      else
      {
        cmdText += "and (AllFlowType=1 or instr(CONCAT(',',FlowTypes,','),CONCAT(',',@FlowType,',')) > 0)";
      }
      THRCommand cmd = new THRCommand(cmdText);
      cmd.Parameters.Add("@A0188", System.Data.SqlDbType.Int).Value = a0188;
      cmd.Parameters.Add("@FlowType", System.Data.SqlDbType.VarChar, 20).Value = flowType;
      var reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowProxy item = new FlowProxy() { A0188_2 = (int)reader["A0188_2"] };
        ret.Add(item);
      }
      reader.Close();
      da.Close();
      return ret;
    }
  }
}
