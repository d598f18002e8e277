/*
 * Reads and writes the stored chart text of a workflow in the FlowChart table, keyed by FlowId.
 * Get opens and disposes its own connection, while Add and Update run on a THRDAL the caller
 * supplies and leave it open.
 */
using System;
using MyHRDAL;


namespace TelleLia.WorkFlow
{
    public class FlowChart
    {
        #region Prop
        public int Id
        {
            get;
            set;
        }
        public string Chart
        {
            get;
            set;
        } 
        #endregion

        public static FlowChart Get(int id)
        {
            FlowChart fc = new FlowChart();
            THRCommand cmd = new THRCommand("Select FlowId,FlowChart From FlowChart Where FlowId=@FlowId");
            cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = id;
            using (THRDAL access = new MyHRDAL.THRDAL())
            {
                using (System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd))
                {
                    // The data layer reports failures through LastException rather than by
                    // throwing, so it is checked before the reader is used and rethrown here.
                    if (access.LastException != null)
                    {
                        throw access.LastException;
                    }
                    // A missing FlowId is an error, not an empty result: the method never returns
                    // a FlowChart without a matching row.
                    if (!reader.Read())
                    {
                        throw new Exception(string.Format("不存在FlowId为{0}的流程图！", id));
                    }
                    fc.Id = Convert.ToInt32(reader[0]);
                    fc.Chart = reader[1].ToString();
                }
            }
            return fc;
        }

        public static void Add(int id, string chart, THRDAL access)
        {
            THRCommand cmd = new THRCommand("Insert Into FlowChart(FlowID,FlowChart)Values(@FlowId,@FlowChart);");
            cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = id;
            // Size -1 makes the parameter varchar(max), so chart text of any length is sent
            // without truncation.
            cmd.Parameters.Add("@FlowChart", System.Data.SqlDbType.VarChar,-1).Value = chart;
            access.ExecuteNonQuery(cmd);
        }

        public static void Update(int id, string chart, THRDAL access)
        {
            THRCommand cmd = new THRCommand("Update FlowChart Set FlowChart=@FlowChart Where FlowID=@FlowId;");
            cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = id;
            cmd.Parameters.Add("@FlowChart", System.Data.SqlDbType.VarChar,-1).Value = chart;
            access.ExecuteNonQuery(cmd);
        }

    }
}
