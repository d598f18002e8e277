/*
 * Maps one row of the FlowNode table, a step of a workflow identified within its flow by NodeCode,
 * to an object. The row can be loaded by NodeID or by the pair FlowID and NodeCode; both
 * constructors share SetFlowNodeInfo. GetPreNodeCodes finds every node that can lead to a given
 * node by following FlowAction transitions backwards from it toward the node coded "begin".
 */
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TelleLia.WorkFlow
{
    public class FlowNode
    {
        // Properties
        public int NodeID { get; set; }
        public string NodeCode { get; set; }
        public string NodeName { get; set; }
        public int FlowID { get; set; }
        public int DealType { get; set; }
        public string Dealer { get; set; }
        public string NodeDealType { get; set; }
        public string NodeRelation { get; set; }
        public string UnFindDealer { get; set; }
        public string PastDealer { get; set; }
        public string EditField { get; set; }
        public string UnvisibleField { get; set; }
        public int InsideRelation { get; set; }
        public string NoticeMsg { get; set; }
        public string SelectDealerByHand { get; set; }
        public string SamePrevDealerPass { get; set; }
        public string SameBefDealerPass { get; set; }
        public int MApprove { get; set; }
        public string NotNullField { get; set; }
        public string SubFlowType { get; set; }
        public int SubFlowAsync { get; set; }
        public string SubFlowTitle { get; set; }
        public string SubFlowApplyA0188 { get; set; }
        public string SubFlowFieldMap { get; set; }
        public string RecordDealer { get; set; }
        public string ReadonlyField { get; set; }

        // Methods
        public FlowNode()
        {
        }

        /// <summary>
        /// Loads by NodeID; if nothing matches, all properties keep their defaults.
        /// </summary>
        public FlowNode(int nodeId)
        {
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("Select * From FlowNode Where NodeId=@NodeId");
            command.Parameters.Add("@NodeId", SqlDbType.Int).Value = nodeId;
            System.Data.Common.DbDataReader reader = access.ExecuteReader(command);
            if (reader.Read())
            {
                this.SetFlowNodeInfo(reader);
            }
            reader.Close();
            access.Close();
        }

        /// <summary>
        /// FlowID and NodeCode are set before the query, so they keep the requested values even
        /// when no row matches; the other properties then stay at their defaults.
        /// </summary>
        public FlowNode(int flowId, string nodeCode)
        {
            this.FlowID = flowId;
            this.NodeCode = nodeCode;
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("Select * From FlowNode Where FlowID=@FlowId And NodeCode=@NodeCode");
            command.Parameters.Add("@FlowId", SqlDbType.Int).Value = flowId;
            command.Parameters.Add("@NodeCode", SqlDbType.VarChar, 38).Value = nodeCode;
            System.Data.Common.DbDataReader reader = access.ExecuteReader(command);
            if (reader.Read())
            {
                this.SetFlowNodeInfo(reader);
            }
            reader.Close();
            access.Close();
        }

        /// <summary>
        /// Public so that other code can fill a node from a reader positioned on a FlowNode row.
        /// NodeID, FlowID, DealType and InsideRelation are cast directly and must not be NULL;
        /// MApprove and SubFlowAsync map DBNull to 0, and strings become empty for DBNull.
        /// </summary>
        public void SetFlowNodeInfo(System.Data.Common.DbDataReader reader)
        {
            this.NodeID = (int)reader["NodeID"];
            this.NodeCode = reader["NodeCode"].ToString();
            this.NodeName = reader["NodeName"].ToString();
            this.FlowID = (int)reader["FlowID"];
            this.DealType = (int)reader["DealType"];
            this.Dealer = reader["Dealer"].ToString();
            this.NodeDealType = reader["NodeDealType"].ToString();
            this.NodeRelation = reader["NodeRelation"].ToString();
            this.UnFindDealer = reader["UnFindDealer"].ToString();
            this.PastDealer = reader["PastDealer"].ToString();
            this.EditField = reader["EditField"].ToString();
            // The property is spelled UnvisibleField, but the column it reads is UnvisiableField.
            this.UnvisibleField = reader["UnvisiableField"].ToString();
            this.InsideRelation = (int)reader["InsideRelation"];
            this.NoticeMsg = reader["NoticeMsg"].ToString();
            this.SelectDealerByHand = reader["SelectDealerByHand"].ToString();
            this.SamePrevDealerPass = reader["SamePrevDealerPass"].ToString();
            this.SameBefDealerPass = reader["SameBefDealerPass"].ToString();
            this.MApprove = (reader["MApprove"] == DBNull.Value) ? 0 : ((int)reader["MApprove"]);
            this.NotNullField = reader["NotNullField"].ToString();
            this.SubFlowType = reader["SubFlowType"].ToString();
            this.SubFlowAsync = (reader["SubFlowAsync"] == DBNull.Value) ? 0 : ((int)reader["SubFlowAsync"]);
            this.SubFlowTitle = reader["SubFlowTitle"].ToString();
            this.SubFlowApplyA0188 = reader["SubFlowApplyA0188"].ToString();
            this.SubFlowFieldMap = reader["SubFlowFieldMap"].ToString();
            this.RecordDealer = reader["RecordDealer"].ToString();
            this.ReadonlyField = reader["ReadonlyField"].ToString();
        }

        /// <summary>
        /// 获取当前节点之前的所有节点集合
        /// </summary>
        /// <param name="flowId">流程</param>
        /// <param name="nodeCode">当前节点</param>
        public static List<string> GetPreNodeCodes(int flowId, string nodeCode)
        {
            // The start node has no predecessors, so no actions are looked up for it.
            if (nodeCode == "begin")
            {
                return new List<string>();
            }
            List<string> preNodeCodes = new List<string>();
            // Builds the list in place; for example, with actions begin→A, A→B, B→A and B→C,
            // asking for C yields B, A and begin in that order, and the B→A action is ignored
            // because B is already in the list.
            CollectPreNodeCodes(flowId, nodeCode, preNodeCodes);
            return preNodeCodes;
        }

        /// <summary>
        /// Depth-first walk over actions whose End is nodeCode; the Begin of each such action is
        /// added and then walked in turn, and the walk stops at "begin".
        /// </summary>
        private static void CollectPreNodeCodes(int flowId, string nodeCode, List<string> preNodeCodes)
        {
            if (nodeCode == "begin")
            {
                return;
            }
            FlowAction.GetFlowActionsByEnd(flowId, nodeCode).ForEach(delegate (FlowAction t)
            {
                // Skipping codes already collected stops the recursion from looping on cyclic
                // transitions. All branches share one list, so each ancestor appears once in
                // the result.
                if (!preNodeCodes.Contains(t.Begin))
                {
                    preNodeCodes.Add(t.Begin);
                    CollectPreNodeCodes(flowId, t.Begin, preNodeCodes);
                }
            });
        }
    }


}
