/*
 * Loads one FlowType configuration row into properties, found either by primary table and an
 * optional form code or by BM0000, and deletes rows by BM0000. Both constructors read only the
 * first matching row through SetFlowTypeInfo. When nothing matches, the string properties stay
 * null and KeyValueType stays 0.
 */
using System;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
  public class FlowType
  {
    public string BM0000 { get; set; }
    public string PrimaryTable { get; set; }
    public string ForeignTable { get; set; }
    public string JoinKey { get; set; }
    public string PrimaryKey { get; set; }
    public string FormCode { get; set; }
    public string ApproveUpdateSql { get; set; }
    public string ApproveSp { get; set; }
    public string RefuseUpdateSql { get; set; }
    public string RefuseSp { get; set; }
    public int KeyValueType { get; set; }

    public FlowType(string primaryTable,string formCode)
    {
      THRCommand cmd = new THRCommand();
      // An empty or null formCode drops the FormCode filter, so the first row for the primary
      // table is used whatever its form code is.
      if (string.IsNullOrEmpty(formCode))
      {
        cmd.CommandText = "select * from FlowType where PrimaryTable=@PrimaryTable";
      }
      else
      {
        cmd.CommandText = "select * from FlowType where PrimaryTable=@PrimaryTable And FormCode=@FormCode";
        cmd.Parameters.Add("@FormCode", System.Data.SqlDbType.VarChar, 40).Value = formCode;
      }
      cmd.Parameters.Add("@PrimaryTable", System.Data.SqlDbType.VarChar, 40).Value = primaryTable;
      THRDAL da = new THRDAL();
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      if (reader.Read())
      {
        SetFlowTypeInfo(reader);
      }
      reader.Close();
      da.Close();
    }

    public FlowType(string bm0000)
    {
      THRCommand cmd = new THRCommand("select * from FlowType where BM0000=@BM0000");
      cmd.Parameters.Add("@BM0000", System.Data.SqlDbType.VarChar, 20).Value = bm0000;
      THRDAL da = new THRDAL();
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      if (reader.Read())
      {
        SetFlowTypeInfo(reader);
      }
      reader.Close();
      da.Close();
    }

    private void SetFlowTypeInfo(System.Data.Common.DbDataReader reader)
    {
      // ToString turns NULL text columns into empty strings, so a loaded object has no null
      // strings, unlike an unmatched one.
      this.BM0000 = reader["BM0000"].ToString();
      this.PrimaryTable = reader["PrimaryTable"].ToString();
      this.ForeignTable = reader["ForeignTable"].ToString();
      this.JoinKey = reader["JoinKey"].ToString();
      this.PrimaryKey = reader["PrimaryKey"].ToString();
      this.FormCode = reader["FormCode"].ToString();
      this.ApproveUpdateSql = reader["ApproveUpdateSql"].ToString();
      this.ApproveSp = reader["ApproveSp"].ToString();
      this.RefuseUpdateSql = reader["RefuseUpdateSql"].ToString();
      this.RefuseSp = reader["RefuseSp"].ToString();
      // A NULL KeyValueType loads as 0, the same value an unmatched constructor leaves.
      this.KeyValueType = (reader["KeyValueType"] == DBNull.Value) ? 0 : ((int)reader["KeyValueType"]);
    }

    /// <summary>
    /// Returns the raw ExecuteNonQuery result with no LastException check, and runs on the THRDAL
    /// the caller supplies.
    /// </summary>
    public static bool Delete(THRDAL access, string bm0000)
    {
      THRCommand cmd = new THRCommand("Delete From FlowType Where BM0000=@BM0000");
      cmd.Parameters.Add("@BM0000", System.Data.SqlDbType.VarChar, 20).Value = bm0000;
      return access.ExecuteNonQuery(cmd);
    }

  }
}
