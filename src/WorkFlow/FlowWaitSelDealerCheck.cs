/*
 * Stores and loads FlowWaitSelDealerCheck rows through THRDAL, each linking an A0188 value to an
 * execution, a flow, a pair of node codes and a memo. The static GetAll methods open and close
 * their own connection and fill objects with the inherited SetFlowWaitSelDealerInfo. Save runs on
 * a connection the caller passes in and, depending on Id and DataState, inserts or deletes the
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// 等待选人判断
    /// </summary>
    public class FlowWaitSelDealerCheck : FlowWaitSelDealer
    {
        public FlowWaitSelDealerCheck() { }

        /// <summary>
        /// Builds an entry from its parts and leaves Id at 0, so Save takes the insert path once
        /// the object is not marked unchanged.
        /// </summary>
        public FlowWaitSelDealerCheck(int a0188, int exeId, int flowId, string preNodeCode, string nextNodeCode, string memo)
        {
            A0188 = a0188;
            ExeId = exeId;
            FlowId = flowId;
            PreNodeCode = preNodeCode;
            NextNodeCode = nextNodeCode;
            Memo = memo;
        }

        /// <summary>
        /// 根据下一节点是否为空获取等待办理列表，未处理的
        /// </summary>
        /// <param name="exeId"></param>
        /// <param name="nextNodeCode"></param>
        /// <param name="a0188"></param>
        /// <returns></returns>
        public static List<FlowWaitSelDealer> GetAll(int exeId, string nextNodeCode, int a0188)
        {
            List<FlowWaitSelDealer> result = new List<FlowWaitSelDealer>();
            THRDAL access = new THRDAL();
            // Matches one execution, one next node and one A0188 value; when nothing matches the
            // list comes back empty.
            THRCommand cmd = new THRCommand("Select * From FlowWaitSelDealerCheck Where Exeid=@ExeID And NextNodeCode=@NextNodeCode And A0188=@A0188");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;
            cmd.Parameters.Add("@NextNodeCode", System.Data.SqlDbType.VarChar, 38).Value = nextNodeCode;
            cmd.Parameters.Add("@A0188", System.Data.SqlDbType.Int).Value = a0188;
            DbDataReader reader = access.ExecuteReader(cmd);
            // Only the first matching row is read into the list.
            if (reader.Read())
            {
                FlowWaitSelDealerCheck info = new FlowWaitSelDealerCheck();
                info.SetFlowWaitSelDealerInfo(reader);
                result.Add(info);
            }
            reader.Close();
            access.Close();
            return result;
        }

        public static List<FlowWaitSelDealer> GetAll(int exeId)
        {
            List<FlowWaitSelDealer> result = new List<FlowWaitSelDealer>();
            THRDAL access = new THRDAL();
            THRCommand cmd = new THRCommand("Select * From FlowWaitSelDealerCheck Where Exeid=@ExeID");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = exeId;

            DbDataReader reader = access.ExecuteReader(cmd);
            // As above, the list holds at most the first row of the execution.
            if (reader.Read())
            {
                FlowWaitSelDealerCheck info = new FlowWaitSelDealerCheck();
                info.SetFlowWaitSelDealerInfo(reader);
                result.Add(info);
            }
            reader.Close();
            access.Close();
            return result;
        }

        /// <summary>
        /// Id 0 takes priority, so a new object is inserted even if it is marked NeedDelete. A
        /// stored object is deleted only when marked NeedDelete; any other change leaves result
        /// false, so Save returns false and DataState is kept.
        /// </summary>
        public override bool Save(THRDAL access)
        {
            if (DataState == (int)DataStateEnum.NotChange)
            {
                return true;//返回true表示有效保存
            }

            bool result = false;
            if (Id == 0)
            {
                result = Insert(access);
            }
            else if (DataState == (int)DataStateEnum.NeedDelete)
            {
                result = Delete(access);
            }
            if (result)
            {
                DataState = (int)DataStateEnum.NotChange;
            }
            return result;
        }

        private bool Insert(THRDAL access)
        {
            // scope_identity() returns the identity of the row just inserted, which becomes Id.
            THRCommand cmd = new THRCommand("Insert Into FlowWaitSelDealerCheck(A0188,ExeId,FlowId,PreNodeCode,NextNodeCode,Memo) Values(@A0188,@ExeID,@FlowID,@PreNodeCode,@NextNodeCode,@Memo); Select scope_identity()");
            cmd.Parameters.Add("@A0188", System.Data.SqlDbType.Int).Value = A0188;
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = ExeId;
            cmd.Parameters.Add("@FlowID", System.Data.SqlDbType.Int).Value = FlowId;
            cmd.Parameters.Add("@PreNodeCode", System.Data.SqlDbType.VarChar, 50).Value = PreNodeCode;
            cmd.Parameters.Add("@NextNodeCode", System.Data.SqlDbType.VarChar, 50).Value = NextNodeCode;
            cmd.Parameters.Add("@Memo", System.Data.SqlDbType.VarChar, 1000).Value = Memo;
            cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;

            object result = access.ExecuteScalar(cmd);
            // On failure Id stays 0, so the object is still treated as new.
            if (access.LastException != null)
                return false;
            Id = Convert.ToInt32(result);
            return true;
        }

        /// <summary>
        /// Removes the row by Id; Save then marks the object unchanged.
        /// </summary>
        private bool Delete(THRDAL access)
        {
            THRCommand cmd = new THRCommand("Delete From FlowWaitSelDealerCheck Where Id=@Id");
            cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = Id;

            // Returns false only when the call fails and an exception was recorded.
            if (!access.ExecuteNonQuery(cmd) && access.LastException != null)
                return false;
            return true;
        }
    }
}
