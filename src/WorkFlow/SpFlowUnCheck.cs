/*
 * Provides, through a single shared instance, the database work for returning a flow to draft. For
 * a non-zero FlowID, RunSql applies the flow type's refuse update clause to the record and then
 * executes its refuse procedure with the execution id. Each runs as its own command, with no
 * transaction and no check of the result.
 */
namespace TelleLia.WorkFlow
{
    using MyHRDAL;
    using System.Data;

    public class SpFlowUnCheck : SpFlowUnCheckBase
    {
        private static readonly SpFlowUnCheck instance = new SpFlowUnCheck();

        private SpFlowUnCheck()
        {
        }

        protected override void RunSql(eWorkFlow2 eWorkFlow2, int FlowID, string Tab, string KeyField, string KeyFieldValue, int exeId)
        {
            if (FlowID != 0)
            {
                string updateSql = null;
                string refuseSp = null;
                var flowMain = eWorkFlow2.GetFlowMain(FlowID);
                var flowType = eWorkFlow2.GetFlowType(flowMain.FlowType);
                // These values are used untrimmed, and the procedure is always called with Exec,
                // whatever the database type.
                updateSql = flowType.RefuseUpdateSql;
                refuseSp = flowType.RefuseSp;
                var access = eWorkFlow2.ReadAccess;
                if (!string.IsNullOrEmpty(updateSql))
                {
                    var cmd = new THRCommand("Update " + Tab + " Set " + updateSql + " Where " + KeyField + "=@KeyFieldValue");
                    cmd.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 100).Value = KeyFieldValue;
                    access.ExecuteNonQuery(cmd);
                }
                if (!string.IsNullOrEmpty(refuseSp))
                {
                    var cmd = new THRCommand("Exec " + refuseSp + " @ExeID");
                    cmd.Parameters.Add("@ExeID", SqlDbType.VarChar, 100).Value = exeId;
                    access.ExecuteNonQuery(cmd);
                }
            }
        }

        public static SpFlowUnCheck Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
