/*
 * Loads the transitions of one workflow from the FlowAction table, selected either by their end
 * node or by their begin node. Each lookup builds a query for the current database dialect. It
 * reads every matching row into a FlowAction through SetFlowActionInfo, then closes its reader and
 * connection before returning the list.
 */
using System.Collections.Generic;
using MyHRDAL;
using System.Data.SqlClient;

namespace TelleLia.WorkFlow
{
    //流程步骤
    public class FlowAction
    {
        public int ActionId { get; set; }

        public int FlowId { get; set; }

        public string Begin { get; set; }

        public string End { get; set; }

        public int ConditionType { get; set; }

        public string Condition { get; set; }
        //从读入器里读出FlowAction对像
        public void SetFlowActionInfo(System.Data.Common.DbDataReader reader)
        {
            // The integer columns are cast directly, so a NULL in ActionId, FlowId or
            // ConditionType throws InvalidCastException; the string columns go through ToString,
            // which turns NULL into an empty string.
            this.ActionId = (int)reader["ActionId"];
            this.FlowId = (int)reader["FlowId"];
            this.Begin = reader["Begin"].ToString();
            this.End = reader["End"].ToString();
            this.ConditionType = (int)reader["ConditionType"];
            this.Condition = reader["Condition"].ToString();
        }
        //按结束节点取得流程步骤
        public static List<FlowAction> GetFlowActionsByEnd(int flowId, string end)
        {
            List<FlowAction> actions = new List<FlowAction>();

            THRDAL access = new THRDAL();
            string sqlStr = "";
            // Begin and End are SQL keywords, so each dialect names the column its own way: Oracle
            // qualifies it with the table name, PostgreSQL double-quotes it, and every other
            // DBType uses square brackets.
            if (MyHRDAL.THRDAL.DBType==DBType.Oracle)
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And FlowAction.End=@End";
	        }
            else if (MyHRDAL.THRDAL.DBType==DBType.PG)
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And \"End\"=@End";
	        }
            else
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And [End]=@End";
	        } 
           
            THRCommand cmd = new THRCommand(sqlStr);
            cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = flowId;
            cmd.Parameters.Add("@End", System.Data.SqlDbType.VarChar,38).Value=end;
            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowAction action = new FlowAction();
                action.SetFlowActionInfo(reader);


                actions.Add(action);
            }
            // Closing waits until the loop has copied every row, since each FlowAction is filled
            // straight from the live reader.
            reader.Close();
            access.Close();
            return actions;
        }

        //按开始节点取得流程步骤
        public static List<FlowAction> GetFlowActionsByBegin(int flowId, string begin)
        {
            List<FlowAction> actions = new List<FlowAction>();

            THRDAL access = new THRDAL();
            string sqlStr = "";
            if (MyHRDAL.THRDAL.DBType == DBType.Oracle)
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And FlowAction.Begin=@Begin";
	        }
            else if (MyHRDAL.THRDAL.DBType==DBType.PG)
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And \"Begin\"=@Begin";
	        }
            else
	        {
                sqlStr = "Select * From FlowAction Where FlowId=@FlowId And [Begin]=@Begin";
	        }
            
            THRCommand cmd = new THRCommand(sqlStr);
            cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = flowId;
            cmd.Parameters.Add("@Begin", System.Data.SqlDbType.VarChar,38).Value=begin;
            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            while (reader.Read())
            {
                FlowAction action = new FlowAction();
                action.SetFlowActionInfo(reader);


                actions.Add(action);
            }
            reader.Close();
            access.Close();

            // Find returns only the first action whose End is exactly "end", and that one is moved
            // to the tail. For example, [A(End "end"), B, C] becomes [B, C, A]; a second such
            // action would stay where it was.
            FlowAction end = actions.Find(t => t.End=="end");
            if (end!=null)
            {
                actions.Remove(end);
                actions.Add(end);
            }
            return actions;
        }
    }
}
