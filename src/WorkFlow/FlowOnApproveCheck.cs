/*
 * Reads and writes approval rows of the FlowOnApproveCheck table, one object per row, through the
 * THRDAL data layer. The id constructor and every static query open their own THRDAL and run a
 * parameterized select. They fill one object per row with the inherited SetFlowOnApproveInfo, then
 * close the reader and the connection. Save instead works on a THRDAL the caller passes in, so
 * several saves can share one connection. It picks Insert or Update by whether ApproveId is still
 * 0, and Insert stores the identity the database returns in ApproveId, so a later Save of the same
 * object takes the Update path.
 */
using MyHRDAL;
using System;
using System.Collections.Generic;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// Approval record tied to the FlowOnApproveCheck table; its properties and row mapping come
    /// from FlowOnApprove.
    /// </summary>
    public class FlowOnApproveCheck : FlowOnApprove
    {
        /// <summary>
        /// ApproveId stays 0, which Save reads as a row that has not been inserted yet.
        /// </summary>
        public FlowOnApproveCheck() { }
        /// <summary>
        /// 通过审批ID获取流程审批
        /// </summary>
        /// <param name="approveId"></param>
        public FlowOnApproveCheck(int approveId)
        {
            // Loads one row by its key; if no row matches, nothing is copied and every field keeps
            // its default.
            THRDAL access = new THRDAL();
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ApproveId=@ApproveId");
            cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = approveId;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            if (reader.Read())
            {
                //已将reader的指针调整到实体数据的位置
                SetFlowOnApproveInfo(reader);
            }
            reader.Close();
            access.Close();
        }

        /// <summary>
        /// 获取当前节点当前流程的所有审批
        /// </summary>
        /// <param name="exeId"></param>
        /// <param name="dealer"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApproves(int exeId, int dealer)
        {
            // Returns every row of one execution that is assigned to one dealer, or an empty list
            // when none match.
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ExeID=@ExeID And Dealer=@Dealer");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
            // The int dealer is sent as text to fit the VarChar(50) parameter, e.g. 1024 is sent
            // as "1024".
            cmd.Parameters.Add("@Dealer", System.Data.SqlDbType.VarChar, 50).Value = dealer.ToString();

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                // Each row gets its own object; SetFlowOnApproveInfo reads the reader's current
                // row, so it has to run before the next Read moves on.
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 获取某个流程下某个节点被选择的人员
        /// </summary>
        /// <param name="exeId"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApproves(int exeId)
        {
            // Same loading pattern as the dealer overload, filtered only by execution, so rows of
            // all dealers and nodes in that execution come back.
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ExeID=@ExeID");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 获取并行节点上的后续所有节点审批
        /// </summary>
        /// <param name="exeId"></param>
        /// <param name="mApproveId"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApproves(int exeId, int mApproveId, int mOrder)
        {
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            // Keeps rows that share MApproveId, sit after position mOrder and still carry Stat
            // '等待', sorted by ascending MOrder. For mOrder 2, rows with MOrder 5 and 3 come back
            // as 3 then 5, while a row with MOrder 2 or another Stat is left out. A row saved with
            // MOrder 0 holds NULL and never passes the > test.
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ExeID=@ExeID And MApproveId=@MApproveId and MOrder>@MOrder and Stat='等待' order by MOrder");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
            cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = mApproveId;
            cmd.Parameters.Add("@MOrder", System.Data.SqlDbType.Int).Value = mOrder;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 获取当前流程的特定节点审批
        /// </summary>
        /// <param name="exeId"></param>
        /// <param name="nodeCode"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApproves(int exeId, string nodeCode)
        {
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            // Returns all rows of the execution at one node, whatever their dealer or Stat.
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ExeID=@ExeID And NodeCode=@NodeCode");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
            cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = nodeCode;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 获取后续节点
        /// </summary>
        /// <param name="preApproveId"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApprovesNext(int preApproveId)
        {
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            // Finds the rows whose PreApproveId points at the given approval; rows saved with
            // PreApproveId 0 hold NULL and never match.
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where PreApproveId=@PreApproveId");
            cmd.Parameters.Add("@PreApproveId", System.Data.SqlDbType.Int).Value = preApproveId;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 获取流程后续节点中的审批
        /// </summary>
        /// <param name="approveId"></param>
        /// <returns></returns>
        public static List<FlowOnApprove> GetFlowOnApprovesAfter(int exeId, int approveId)
        {
            List<FlowOnApprove> list = new List<FlowOnApprove>();
            THRDAL access = new THRDAL();
            // ApproveId is the identity filled in by Insert, so a larger value means a later
            // insert; passing 10 returns the execution's rows with ApproveId 11 and up.
            THRCommand cmd = new THRCommand("Select * From FlowOnApproveCheck Where ExeId=@ExeId And ApproveId>@ApproveId");
            cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int).Value = exeId;
            cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = approveId;

            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowOnApproveCheck flowOnApprove = new FlowOnApproveCheck();
                flowOnApprove.SetFlowOnApproveInfo(reader);
                list.Add(flowOnApprove);
            }
            reader.Close();
            access.Close();
            return list;
        }

        /// <summary>
        /// 生成审批ApproveId
        /// </summary>
        /// <param name="exeId"></param>
        /// <returns></returns>
        public static int GenMAppoveId(int exeId)
        {
            // MAX over no rows, or over rows whose MApproveId is all NULL, gives NULL, which the
            // check below turns into 1. Otherwise the result is the maximum plus one, e.g. a
            // maximum of 3 gives 4.
            THRCommand cmd = new THRCommand("Select Max(MApproveId) From FlowOnApproveCheck Where ExeID=@ExeId");
            cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int).Value = exeId;
            THRDAL access = new THRDAL();
            Object result = access.ExecuteScalar(cmd);
            if (result == DBNull.Value)
                return 1;
            return Convert.ToInt32(result) + 1;
        }

        /// <summary>
        /// 保存审批
        /// </summary>
        /// <param name="access"></param>
        /// <returns></returns>
        public override bool Save(THRDAL access)
        {
            if (this.DataState == (int)DataStateEnum.NotChange)//没有变更
            {
                return true;//返回true表示有效保存
            }
            //先保存前续节点
            if (this.PreApprove != null)
            {
                // The predecessor is saved first so that, if it is new, its Insert has already
                // filled its ApproveId before the link is copied. Copying it earlier would store
                // 0, which Insert writes as NULL.
                PreApprove.Save(access);
                this.PreApproveId = PreApprove.ApproveId;//此处很关键
            }

            bool result = false;
            // ApproveId 0 means the row was never inserted; Insert then sets it from the new
            // identity.
            if (this.ApproveId == 0)
            {
                result = this.Insert(access);
            }
            else
            {
                result = this.Update(access);
            }
            if (result)
            {
                // Only a successful write marks the object unchanged, so after a failure it stays
                // changed and the next Save writes it again.
                DataState = (int)DataStateEnum.NotChange;
            }
            return result;
        }

        private bool Insert(THRDAL access)
        {
            // The trailing select scope_identity() returns the identity made by this insert, and
            // ExecuteScalar hands it back as the result.
            THRCommand cmd = new THRCommand("Insert Into FlowOnApproveCheck(GUID,ExeID,NodeCode,Dealer,ArriveTime,Stat,PreDealer,PreMessage,PreNodeCode,MOrder,BrowseDevice,PreApproveId,MApproveId,NoticeMsg,Comment,ApproveTime) Values(@Guid,@ExeID,@NodeCode,@Dealer,@ArriveTime,@Stat,@PreDealer,@PreMessage,@PreNodeCode,@MOrder,@BrowseDevice,@PreApproveId,@MApproveId,@NoticeMsg,@Comment,@ApproveTime); Select scope_identity()");
            cmd.Parameters.Add("@Guid", System.Data.SqlDbType.VarChar, 38).Value = Guid;
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeId;
            cmd.Parameters.Add("@NodeCode", System.Data.SqlDbType.VarChar, 38).Value = NodeCode;
            cmd.Parameters.Add("@Dealer", System.Data.SqlDbType.VarChar, 50).Value = Dealer;
            cmd.Parameters.Add("@ArriveTime", System.Data.SqlDbType.DateTime).Value = ArriveTime;
            cmd.Parameters.Add("@Stat", System.Data.SqlDbType.VarChar, 50).Value = Stat;
            // A PreDealer of 0 is stored as NULL, not 0; MOrder, PreApproveId and MApproveId below
            // follow the same 0-to-NULL rule.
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

            // An ApproveTime with no value is written as NULL.
            if (this.ApproveTime.HasValue)
                cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = ApproveTime.Value;
            else
                cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
            object result = access.ExecuteScalar(cmd);
            // Failure is detected through LastException, not the returned value; on failure
            // ApproveId stays 0, so the object still counts as new.
            if (access.LastException != null)
                return false;
            this.ApproveId = Convert.ToInt32(result);
            return true;
        }

        /// <summary>
        /// 更改审批状态
        /// </summary>
        /// <param name="access"></param>
        /// <returns></returns>
        private bool Update(THRDAL access)
        {
            // Only MApproveId, BrowseDevice, Stat, ApproveTime and Comment are rewritten. Fields
            // such as Dealer, NodeCode or PreApproveId keep their inserted values even if they
            // were changed on the object.
            THRCommand cmd = new THRCommand("Update FlowOnApproveCheck Set MApproveId=@MApproveId,BrowseDevice=@BrowseDevice,Stat=@Stat,ApproveTime=@ApproveTime,Comment=@Comment Where ApproveID=@ApproveId");
            if (MApproveId == 0)
            {
                cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@MApproveId", System.Data.SqlDbType.Int).Value = MApproveId;
            }
            cmd.Parameters.Add("@BrowseDevice", System.Data.SqlDbType.VarChar, 10).Value = BrowseDevice;
            cmd.Parameters.Add("@Stat", System.Data.SqlDbType.VarChar, 50).Value = Stat;
            if (this.ApproveTime != null)
                cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = this.ApproveTime.Value;
            else
                cmd.Parameters.Add("@ApproveTime", System.Data.SqlDbType.DateTime).Value = DBNull.Value;

            cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = this.ApproveId;

            // A null or empty Comment clears the column, e.g. Comment "" stores NULL, not an empty
            // string.
            if (string.IsNullOrEmpty(Comment))
            {
                //通过驳回节点时
                cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar, -1).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@Comment", System.Data.SqlDbType.VarChar, -1).Value = Comment;
            }

            // Returns false only when the call reports failure and an exception was recorded; a
            // reported failure with no exception still counts as success.
            if (!access.ExecuteNonQuery(cmd) && access.LastException != null)
                return false;
            return true;
        }

        /// <summary>
        /// Writes only Stat for this ApproveId and leaves DataState as it is.
        /// </summary>
        public override bool UpdateStat(THRDAL access)
        {
            THRCommand cmd = new THRCommand("Update FlowOnApproveCheck Set Stat=@Stat Where ApproveID=@ApproveId");
            cmd.Parameters.Add("@Stat", System.Data.SqlDbType.VarChar, 50).Value = Stat;
            cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = ApproveId;

            if (!access.ExecuteNonQuery(cmd) && access.LastException != null)
                return false;
            return true;
        }

        /// <summary>
        /// Removes the row by ApproveId; the object's fields and DataState are not touched.
        /// </summary>
        public override bool Delete(THRDAL access)
        {
            THRCommand cmd = new THRCommand("Delete From FlowOnApproveCheck Where ApproveID=@ApproveId");
            cmd.Parameters.Add("@ApproveId", System.Data.SqlDbType.Int).Value = ApproveId;

            if (!access.ExecuteNonQuery(cmd) && access.LastException != null)
                return false;
            return true;
        }
    }
}
