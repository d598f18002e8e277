/*
 * Maps FlowWaitSelDealer rows, each of which ties A0188, ExeId and FlowId to a PreNodeCode, a
 * NextNodeCode and a memo. Rows are read through SetFlowWaitSelDealerInfo, which marks them Real.
 * Save then inserts new objects, those with Id 0, and deletes existing ones whose DataState is
 * NeedDelete. Insert and Delete are private, so Save, run on a THRDAL the caller supplies, is the
 * only write path.
 */
using System;
using MyHRDAL;
using System.Collections.Generic;

namespace TelleLia.WorkFlow
{
  public class FlowWaitSelDealer
  {
    public int Id { get; set; }
    public int ExeId { get; set; }
    public int FlowId { get; set; }
    public int A0188 { get; set; }
    public string PreNodeCode { get; set; }
    public string NextNodeCode { get; set; }
    public string Memo { get; set; }
    //1:数据库已经反映状态,未做更改
    //0:做了更改
    public int DataState { get; set; }

    public FlowWaitSelDealer()
    {
    }

    /// <summary>
    /// Id is left at 0, which Save treats as a row to insert.
    /// </summary>
    public FlowWaitSelDealer(int a0188, int exeId, int flowId, string preNodeCode, string nextNodeCode, string memo)
    {
      A0188 = a0188;
      ExeId = exeId;
      FlowId = flowId;
      PreNodeCode = preNodeCode;
      NextNodeCode = nextNodeCode;
      Memo = memo;
    }

    /// <summary>
    /// All three filters must match together, and an empty list means no row matches all three.
    /// </summary>
    public static List<FlowWaitSelDealer> GetAll(int exeId, string nextNodeCode, int a0188)
    {
      List<FlowWaitSelDealer> lst = new List<FlowWaitSelDealer>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowWaitSelDealer Where Exeid=@ExeID And NextNodeCode=@NextNodeCode And A0188=@A0188");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      cmd.Parameters.Add("@NextNodeCode", System.Data.SqlDbType.VarChar, 38).Value = nextNodeCode;
      cmd.Parameters.Add("@A0188", System.Data.SqlDbType.Int).Value = a0188;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowWaitSelDealer fw = new FlowWaitSelDealer();
        fw.SetFlowWaitSelDealerInfo(reader);
        lst.Add(fw);
      }
      reader.Close();
      da.Close();
      return lst;
    }

    public static List<FlowWaitSelDealer> GetAll(int exeId)
    {
      List<FlowWaitSelDealer> lst = new List<FlowWaitSelDealer>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowWaitSelDealer Where Exeid=@ExeID");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowWaitSelDealer fw = new FlowWaitSelDealer();
        fw.SetFlowWaitSelDealerInfo(reader);
        lst.Add(fw);
      }
      reader.Close();
      da.Close();
      return lst;
    }

    /// <summary>
    /// ID, ExeID, FlowId and A0188 are cast straight to Int32, so these columns must not be NULL,
    /// while NULL text columns become empty strings.
    /// </summary>
    public void SetFlowWaitSelDealerInfo(System.Data.Common.DbDataReader reader)
    {
      this.Id = (Int32)reader["ID"];
      this.ExeId = (Int32)reader["ExeID"];
      this.FlowId = (Int32)reader["FlowId"];
      this.A0188 = (Int32)reader["A0188"];
      this.PreNodeCode = reader["PreNodeCode"].ToString();
      this.NextNodeCode = reader["NextNodeCode"].ToString();
      this.Memo = reader["Memo"].ToString();
      DataState = (int)DataStateEnum.Real;
    }

    /// <summary>
    /// The Id check comes first, so a new object marked NeedDelete is inserted rather than deleted.
    /// An object with a nonzero Id and any state other than Real or NeedDelete writes nothing and
    /// returns false.
    /// </summary>
    public virtual bool Save(THRDAL access)
    {
      if (DataState == (int)DataStateEnum.Real)
      {
        return true;
      }
      bool saveStat = false;
      if (this.Id == 0)
      {
        saveStat = Insert(access);
      }
      else if (DataState==(int)DataStateEnum.NeedDelete)
      {
          saveStat = Delete(access);
      }
      if (saveStat)
      {
        // A successful delete also marks the object Real, so saving it again does nothing.
        DataState = (int)DataStateEnum.Real;
      }
      return saveStat;
    }

    private bool Insert(THRDAL access)
    {
      // scope_identity() returns the new row's identity as the scalar result, which becomes Id
      // after the LastException check.
      THRCommand cmd = new THRCommand("Insert Into FlowWaitSelDealer(A0188,ExeId,FlowId,PreNodeCode,NextNodeCode,Memo) Values(@A0188,@ExeID,@FlowID,@PreNodeCode,@NextNodeCode,@Memo); Select scope_identity()");
      cmd.Parameters.Add("@A0188", System.Data.SqlDbType.Int).Value = A0188;
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeId;
      cmd.Parameters.Add("@FlowID", System.Data.SqlDbType.Int).Value = FlowId;
      cmd.Parameters.Add("@PreNodeCode", System.Data.SqlDbType.VarChar, 50).Value = PreNodeCode;
      cmd.Parameters.Add("@NextNodeCode", System.Data.SqlDbType.VarChar, 50).Value = NextNodeCode;
      cmd.Parameters.Add("@Memo", System.Data.SqlDbType.VarChar, 1000).Value = Memo;
      cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
      object objRslt = access.ExecuteScalar(cmd);
      if (access.LastException != null)
      {
        return false;
      }
      this.Id = Convert.ToInt32(objRslt);
      return true;
    }

    private bool Delete(THRDAL access)
    {
      THRCommand cmd = new THRCommand("Delete From FlowWaitSelDealer Where Id=@Id");
      cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = Id;
      // A false ExecuteNonQuery result counts as failure only when LastException is set.
      if (access.ExecuteNonQuery(cmd) == false)
      {
        if (access.LastException != null)
        {
          return false;
        }
      }
      return true;
    }
  }
}
