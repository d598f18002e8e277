/*
 * Maps rows of the FlowOnApprove table to objects and writes them back. All loading goes through
 * SetFlowOnApproveInfo, which the by-id constructor and every static list query call for each row,
 * and which marks the object Real so that a later Save skips it until DataState changes. Save is
 * the one write entry point: it first saves any PreApprove object so that its new ApproveId can be
 * copied into PreApproveId, then inserts when ApproveId is 0 and updates otherwise. Nullable
 * integer columns are held as 0 in memory and turned back into NULL on insert. Static readers open
 * and close their own THRDAL, while Save, UpdateStat and Delete run on a THRDAL the caller
 * supplies.
 */
using System;
using MyHRDAL;
using System.Collections.Generic;


namespace TelleLia.WorkFlow
{
  /// <summary>
  /// An instance is either loaded from a row with DataState set to Real, or built with the
  /// parameterless constructor and filled in by the caller before Save.
  /// </summary>
  public class FlowOnApprove
  {
    public int ApproveId { get; set; }    
    public string Guid {　get; set; } = string.Empty;
    public int ExeId { get; set; }
    public string NodeCode { get; set; } = string.Empty;
    public string Dealer { get; set; } = string.Empty;
    public DateTime ArriveTime { get; set; }
    /// <summary>
    /// Null here stands for a NULL column in both directions: SetFlowOnApproveInfo reads DBNull as
    /// null, and Insert and Update write null back as DBNull.
    /// </summary>
    public DateTime? ApproveTime { get; set; }
    public string Comment { get; set; } = string.Empty;
    public string Stat { get; set; } = string.Empty;
    /// <summary>
    /// Zero means no value. A NULL column loads as 0 and Insert writes 0 as NULL, and MOrder,
    /// PreApproveId and MApproveId follow the same rule.
    /// </summary>
    public int PreDealer { get; set; }
    public string PreMessage { get; set; } = string.Empty;
    public string PreNodeCode { get; set; } = string.Empty;
    public int MOrder { get; set; }
    public string NoticeMsg { get; set; } = string.Empty;
    public string BrowseDevice { get; set; } = string.Empty;
    /// <summary>
    /// Outside derived classes, this is set only from a loaded row or by Save, which copies
    /// PreApprove.ApproveId here after saving PreApprove.
    /// </summary>
    public int PreApproveId { get; protected set; }
    public int MApproveId { get; set; }
    /// <summary>
    /// When this is not null, Save saves it before this object, so a linked chain is written oldest
    /// first; each recursive call returns early for objects already marked Real.
    /// </summary>
    public FlowOnApprove PreApprove { get; set; }

    //1:数据库已经反映状态,未做更改
    //0:做了更改
    public int DataState { get; set; }

    public FlowOnApprove()
    {
    }

    /// <summary>
    /// If no row matches, every property keeps its default, so ApproveId stays 0 and a later Save
    /// would insert a new row rather than update one.
    /// </summary>
    public FlowOnApprove(int approveId)
    {
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ApproveId=@ApproveId");
      cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = approveId;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      if (reader.Read())
      {
        SetFlowOnApproveInfo(reader);
      }
      reader.Close();
      da.Close();
    }

    /// <summary>
    /// This is public so the static queries can fill fresh objects from their own readers, and the
    /// reader must already be positioned on a row. It ends by marking the object Real, so a Save
    /// right after loading writes nothing.
    /// </summary>
    public void SetFlowOnApproveInfo(System.Data.Common.DbDataReader reader)
    {
      this.ApproveId = (Int32)reader["ApproveId"];
      // ToString turns a NULL text column into an empty string, while the Int32 and DateTime casts
      // need ApproveId, ExeId and ArriveTime to be non-NULL.
      this.Guid = reader["Guid"].ToString();
      this.ExeId = (Int32)reader["ExeId"];
      this.NodeCode = reader["NodeCode"].ToString();
      this.Dealer = reader["Dealer"].ToString();
      this.ArriveTime = (DateTime)reader["ArriveTime"];
      if (reader["ApproveTime"] == DBNull.Value)
      {
        this.ApproveTime = null;
      }
      else
      {
        this.ApproveTime = (DateTime)reader["ApproveTime"];
      }
      this.Comment = reader["Comment"].ToString();
      this.Stat = reader["Stat"].ToString();
      this.PreDealer = (reader["PreDealer"] == DBNull.Value) ? 0 : ((Int32)reader["PreDealer"]);
      this.PreMessage = reader["PreMessage"].ToString();
      this.PreNodeCode = reader["PreNodeCode"].ToString();
      this.MOrder = (reader["MOrder"] == DBNull.Value) ? 0 : ((Int32)reader["MOrder"]);
      this.BrowseDevice = reader["BrowseDevice"].ToString();
      this.PreApproveId = (reader["PreApproveId"] == DBNull.Value) ? 0 : ((Int32)reader["PreApproveId"]);
      this.MApproveId = (reader["MApproveId"] == DBNull.Value) ? 0 : ((Int32)reader["MApproveId"]);
      DataState = (int)DataStateEnum.Real;
    }

    /// <summary>
    /// Dealer is compared as text, so the integer dealer id is sent in its string form; for
    /// example, 1024 is matched as '1024'.
    /// </summary>
    public static List<FlowOnApprove> GetFlowOnApproves(int exeId, int dealer)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ExeID=@ExeID And Dealer=@Dealer");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      cmd.Parameters.Add("@Dealer", System.Data.SqlDbType.VarChar, 50).Value = dealer.ToString();
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    /// <summary>
    /// This returns every row for the ExeId in whatever order the database gives, since there is no
    /// ORDER BY. An unknown exeId gives an empty list.
    /// </summary>
    public static List<FlowOnApprove> GetFlowOnApproves(int exeId)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ExeID=@ExeID");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    /// <summary>
    /// Only rows still in the '等待' state that share mApproveId and lie strictly after position
    /// mOrder are returned, sorted by MOrder ascending. For example, with mOrder 2 and matching
    /// rows at MOrder 1, 3 and 5, the result is the row at 3 and then the row at 5.
    /// </summary>
    public static List<FlowOnApprove> GetFlowOnApproves(int exeId, int mApproveId, int mOrder)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ExeID=@ExeID And MApproveId=@MApproveId and MOrder>@MOrder and Stat='等待' order by MOrder");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = mApproveId;
      cmd.Parameters.Add("@MOrder", System.Data.SqlDbType.Int).Value = mOrder;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    public static List<FlowOnApprove> GetFlowOnApproves(int exeId, string nodeCode)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ExeID=@ExeID And NodeCode=@NodeCode");
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
      cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = nodeCode;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    /// <summary>
    /// Returns the rows whose PreApproveId points at the given step, that is, the rows linked to it
    /// as their predecessor.
    /// </summary>
    public static List<FlowOnApprove> GetFlowOnApprovesNext(int preApproveId)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where PreApproveId=@PreApproveId");
      cmd.Parameters.Add("@PreApproveId", System.Data.SqlDbType.Int).Value = preApproveId;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    /// <summary>
    /// "After" means a larger raw ApproveId value. With approveId 10, it returns rows 11, 12 and so
    /// on for the same ExeId, unordered.
    /// </summary>
    public static List<FlowOnApprove> GetFlowOnApprovesAfter(int exeId, int approveId)
    {
      List<FlowOnApprove> list = new List<FlowOnApprove>();
      THRDAL da = new THRDAL();
      THRCommand cmd = new THRCommand("Select * From FlowOnApprove Where ExeId=@ExeId And ApproveId>@ApproveId");
      cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int).Value = exeId;
      cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = approveId;
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      while (reader.Read())
      {
        FlowOnApprove app = new FlowOnApprove();
        app.SetFlowOnApproveInfo(reader);
        list.Add(app);
      }
      reader.Close();
      da.Close();
      return list;
    }

    /// <summary>
    /// The next MApproveId is the current maximum plus one, so existing values 1 and 3 give 4. Max
    /// yields NULL when no row of that ExeId has a non-NULL MApproveId, and that case returns 1.
    /// </summary>
    public static int GenMAppoveId(int exeId)
    {
      THRCommand cmd = new THRCommand("Select Max(MApproveId) From FlowOnApprove Where ExeID=@ExeId");
      cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int).Value = exeId;

      THRDAL da = new THRDAL();
      Object objRslt = da.ExecuteScalar(cmd);
      da.Close();
      if (objRslt == DBNull.Value)
      {
        return 1;
      }
      return Convert.ToInt32(objRslt) + 1;
    }

    /// <summary>
    /// A Real object returns true at once, so two Save calls in a row write only once. On success
    /// the object is marked Real; on failure DataState is left as it was, so a retry writes again.
    /// </summary>
    public virtual bool Save(THRDAL access)
    {
      if (DataState == (int)DataStateEnum.Real)
      {
        return true;
      }
      //先存前置审批对象
      if (PreApprove != null)
      {
        // This must run before Insert below, because PreApproveId is sent as an insert parameter
        // and only exists once PreApprove has been inserted and given its identity.
        PreApprove.Save(access);
        PreApproveId = PreApprove.ApproveId;
      }
      bool saveStat = false;
      // An ApproveId of 0 marks a row not yet in the table, and Insert replaces it with the
      // identity value.
      if (this.ApproveId == 0)
      {
        saveStat = Insert(access);
      }
      else
      {
        saveStat = Update(access);
      }
      if (saveStat)
      {
        DataState = (int)DataStateEnum.Real;
      }
      return saveStat;
    }

    private bool Insert(THRDAL access)
    {
      // The Comment column name is wrapped in double quotes when the database type is DM and
      // written bare otherwise. Update builds the name the same way.
      string commentColName = (THRDAL.DBType == DBType.DM ? "\"Comment\"" : "Comment");

      // The trailing Select scope_identity() returns the identity of the inserted row as the
      // scalar result, and that value becomes ApproveId.
      THRCommand cmd = new THRCommand("Insert Into FlowOnApprove(GUID,ExeID,NodeCode,Dealer,ArriveTime,Stat,PreDealer,PreMessage," +
        "PreNodeCode,MOrder,BrowseDevice,PreApproveId,MApproveId,NoticeMsg," + commentColName + ",ApproveTime) Values(@Guid,@ExeID,@NodeCode,@Dealer,@ArriveTime,@Stat1,@PreDealer,@PreMessage," +
        "@PreNodeCode,@MOrder,@BrowseDevice,@PreApproveId,@MApproveId,@NoticeMsg,@Comment,@ApproveTime); Select scope_identity()");
      cmd.Parameters.Add("@Guid", System.Data.SqlDbType.VarChar, 38).Value = Guid;
      cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeId;
      cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = NodeCode;
      cmd.Parameters.Add("@Dealer", System.Data.SqlDbType.VarChar, 50).Value = Dealer;
      cmd.Parameters.Add("@ArriveTime", System.Data.SqlDbType.DateTime).Value = ArriveTime;
      cmd.Parameters.Add("@Stat1", System.Data.SqlDbType.VarChar,50).Value = Stat;
      // Zero-valued optional integers are written as NULL, the reverse of the mapping in
      // SetFlowOnApproveInfo, so a NULL column stays NULL through a load and insert.
      if (PreDealer == 0)
      {
        cmd.Parameters.Add("@PreDealer", System.Data.SqlDbType.Int).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@PreDealer", System.Data.SqlDbType.Int).Value = PreDealer;
      }
      cmd.Parameters.Add("@PreMessage", System.Data.SqlDbType.VarChar, 100).Value = PreMessage;
      cmd.Parameters.Add("@PreNodeCode", System.Data.SqlDbType.VarChar, 100).Value = PreNodeCode;
      if (MOrder == 0)
      {
        cmd.Parameters.Add("@MOrder", System.Data.SqlDbType.Int).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@MOrder", System.Data.SqlDbType.Int).Value = MOrder;
      }
      cmd.Parameters.Add("@BrowseDevice", System.Data.SqlDbType.VarChar, 10).Value = BrowseDevice;
      if (PreApproveId == 0)
      {
        cmd.Parameters.Add("@PreApproveId", System.Data.SqlDbType.Int).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@PreApproveId", System.Data.SqlDbType.Int).Value = PreApproveId;
      }
      if (MApproveId == 0)
      {
        cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = MApproveId;
      }
      cmd.Parameters.Add("@NoticeMsg", System.Data.SqlDbType.VarChar, 200).Value = NoticeMsg;
      cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar, 1000).Value = Comment;
      if (ApproveTime.HasValue)
      {
        cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = ApproveTime.Value;
      }
      else
      {
        cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
      }
      // Failure is detected through access.LastException rather than through the returned object,
      // and ApproveId is assigned only after that check.
      object objRslt = access.ExecuteScalar(cmd);
      if (access.LastException != null)
      {
        return false;
      }
      this.ApproveId = Convert.ToInt32(objRslt);
      return true;
    }

    /// <summary>
    /// Only MApproveId, BrowseDevice, Stat, ApproveTime and Comment are written. Changes to any
    /// other property of a row that already exists are not saved by Save.
    /// </summary>
    private bool Update(THRDAL access)
    {
      string commentColName = (THRDAL.DBType == DBType.DM ? "\"Comment\"" : "Comment");

      THRCommand cmd = new THRCommand("Update FlowOnApprove Set MApproveId=@MApproveId,BrowseDevice=@BrowseDevice,Stat=@Stat1,ApproveTime=@ApproveTime," + commentColName + "=@Comment Where ApproveID=@ApproveId");
      if (MApproveId == 0)
      {
        cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = MApproveId;
      }
      cmd.Parameters.Add("@BrowseDevice", System.Data.SqlDbType.VarChar, 10).Value = BrowseDevice;
      cmd.Parameters.Add("@Stat1", System.Data.SqlDbType.VarChar, 50).Value = Stat;
      cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = ApproveId;
      if (ApproveTime.HasValue)
      {
        cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = ApproveTime.Value;
      }
      else
      {
        cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
      }
      // Unlike Insert, which writes Comment as given, this stores an empty or null Comment as
      // NULL.
      if (string.IsNullOrEmpty(Comment))
      {
        cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar, -1).Value = DBNull.Value;
      }
      else
      {
        cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar, -1).Value = Comment;
      }
      // A false result counts as failure only when LastException is set; otherwise the method
      // returns true.
      if (access.ExecuteNonQuery(cmd) == false)
      {
        if (access.LastException != null)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Writes only Stat for this ApproveId. It neither checks nor changes DataState, so it works
    /// apart from Save.
    /// </summary>
    public virtual bool UpdateStat(THRDAL access)
    {
      THRCommand cmd = new THRCommand("Update FlowOnApprove Set Stat=@Stat Where ApproveID=@ApproveId");
      cmd.Parameters.Add("@Stat", System.Data.SqlDbType.VarChar, 50).Value = Stat;
      cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = ApproveId;
      if (access.ExecuteNonQuery(cmd) == false)
      {
        if (access.LastException != null)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Deletes only the row with this ApproveId. The PreApprove row and any successors found by
    /// GetFlowOnApprovesNext stay in place, and DataState is not changed.
    /// </summary>
    public virtual bool Delete(THRDAL access)
    {
      THRCommand cmd = new THRCommand("Delete From FlowOnApprove Where ApproveID=@ApproveId");
      cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = ApproveId;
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
