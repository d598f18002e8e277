/*
 * Stores workflow execution header records in the FlowExeMainCheck table rather than in the base
 * table. A record is loaded by ExeId through the constructor, or by ParentExeId through a static
 * lookup, and in both cases the inherited SetFlowExeMainInfo fills it from the reader. Save
 * chooses Insert or Update from ExeId and DataState, and marks the object Real only after a
 * successful write, so a second Save does nothing until the state changes again.
 * DeleteWithFlowOnApprove removes matching header rows together with their FlowOnApproveCheck
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
    ///   <summary>
    ///   FlowExeMainCheck
    ///   </summary>
    public class FlowExeMainCheck : FlowExeMain
    {
        public FlowExeMainCheck()
        {
        }

        /// <summary>
        /// 按执行Id读取流程执行主记录
        /// </summary>
        public FlowExeMainCheck(int exeId)
        {
            // The row comes from the check table, not from the base execution table.
            string checkExeFlowTable = "FlowExeMainCheck";
            THRCommand command =
                new THRCommand("select * from " + checkExeFlowTable + " where ExeId=@ExeId");
            // ExeId is bound as a parameter; only the table name is joined into the SQL text.
            command.Parameters.Add("@ExeId", SqlDbType.Int).Value = exeId;

            var access = new THRDAL();
            var reader = access.ExecuteReader(command);
            // Only the first matching row is read; with no match the object keeps its default
            // values and no error is raised.
            if (reader.Read())
            {
                SetFlowExeMainInfo(reader);
            }
            // The reader is closed before the data access object, which releases the connection
            // both of them use.
            reader.Close();
            access.Close();
        }

        /// <summary>
        /// Returns a plain FlowExeMain filled from a FlowExeMainCheck row, and never returns null:
        /// with no matching row the caller gets an unfilled object.
        /// </summary>
        public static FlowExeMain GetByParentExeId(int parentExeId)
        {
            var flowExeMain = new FlowExeMain();
            THRCommand command =
                new THRCommand("select * from FlowExeMainCheck where ParentExeId=@ParentExeId");
            command.Parameters.Add("@ParentExeId", SqlDbType.Int).Value = parentExeId;

            var access = new THRDAL();
            var reader = access.ExecuteReader(command);
            if (reader.Read())
            {
                flowExeMain.SetFlowExeMainInfo(reader);
            }
            reader.Close();
            access.Close();
            return flowExeMain;
        }

        /// <summary>
        /// Hides the base method with new, so the version that runs depends on the static type
        /// named at the call. All matching ExeIds are read into a list first, and the deletes run
        /// only after that. For example, two rows for the same FlowTable and KeyFieldValue lead to
        /// two delete executions, and each one clears both the header and its approval rows.
        /// </summary>
        public new static void DeleteWithFlowOnApprove(string flowTable, string keyFieldValue)
        {
            var exeIds = new List<int>();
            THRCommand command =
                new THRCommand("Select ExeId From FlowExeMainCheck Where FlowTable=@FlowTable And KeyFieldValue=@KeyFieldValue");
            command.Parameters.Add("@FlowTable", SqlDbType.VarChar,100).Value = flowTable;
            command.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 100).Value = keyFieldValue;
            var access = new THRDAL();
            foreach (DataRow dr in access.ExecuteWithQuery(command).Tables[0].Rows)
            {
                exeIds.Add(Convert.ToInt32(dr[0]));
            }

            var delCommand =
                new THRCommand("Delete From FlowExeMainCheck Where ExeId=@ExeId;Delete From FlowOnApproveCheck Where ExeId=@ExeId");

            // The parameter is added once, and only its value changes on each pass of the loop
            // below; the two statements in delCommand share that one value.
            delCommand.Parameters.Add("@ExeId", SqlDbType.Int);
            foreach (var exeId in exeIds)
            {
                delCommand.Parameters["@ExeId"].Value = exeId;
                access.ExecuteNonQuery(delCommand);
            }
        }

        /// <summary>
        /// 保存到数据库中
        /// </summary>
        /// <returns>成功返回ture</returns>
        public override bool Save(THRDAL access)
        {
            // Real means there are no pending changes, so this returns true without touching the
            // database.
            if (DataState == (int)DataStateEnum.Real)
            {
                return true;
            }
            bool ret = false;
            // ExeId 0 marks a record that has not been inserted yet. A record with a nonzero ExeId
            // whose state is neither Real nor Changed falls through both branches and returns
            // false, with its state unchanged.
            if (ExeId == 0)
            {
                ret = Insert(access);
            }
            else if (DataState == (int)DataStateEnum.Changed)
            {
                ret = Update(access);
            }
            // The state is set to Real only on success, so a failed save can be retried later.
            if (ret)
            {
                DataState = (int)DataStateEnum.Real;
            }
            return ret;
        }

        private bool Insert(THRDAL access)
        {
            // scope_identity returns the identity created by this insert in the same scope, and it
            // becomes the new ExeId. FlowId, PassType and the Parent fields are not inserted; they
            // are written only by Update.
            THRCommand command =
                new THRCommand("Insert Into FlowExeMainCheck(FlowTitle,ApplyA0188,ApplyTime,ApplyMemo,FlowTable,KeyField,KeyFieldValue,Flag,FormCode,CheckA0188,FromFlowTable,DisableMobile) " +
                               "Values(@FlowTitle,@ApplyA0188,@ApplyTime,@ApplyMemo,@FlowTable,@KeyField,@KeyFieldValue,@Flag,@FormCode,@CheckA0188,@FromFlowTable,@DisableMobile); Select scope_identity()");
            command.Parameters.Add("@FlowTitle", SqlDbType.VarChar, 100).Value = FlowTitle;
            command.Parameters.Add("@ApplyA0188", SqlDbType.Int).Value = ApplyA0188;
            command.Parameters.Add("@ApplyTime", SqlDbType.DateTime).Value = ApplyTime;
            command.Parameters.Add("@ApplyMemo", SqlDbType.VarChar, 100).Value = ApplyMemo;
            command.Parameters.Add("@FlowTable", SqlDbType.VarChar, 60).Value = FlowTable;
            command.Parameters.Add("@KeyField", SqlDbType.VarChar, 60).Value = KeyField;
            command.Parameters.Add("@KeyFieldValue", SqlDbType.VarChar, 50).Value = KeyFieldValue;
            command.Parameters.Add("@Flag", SqlDbType.VarChar, 20).Value = Flag;
            // An empty or null FormCode is stored as NULL, not as an empty string.
            if (string.IsNullOrEmpty(FormCode))
            {
                command.Parameters.Add("@FormCode", SqlDbType.VarChar, 50).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add("@FormCode", SqlDbType.VarChar, 50).Value = FormCode;
            }
            command.Parameters.Add("@CheckA0188", SqlDbType.Int).Value = CheckA0188;
            command.Parameters.Add("@FromFlowTable", SqlDbType.VarChar, 60).Value = FromFlowTable;
            command.Parameters.Add("@DisableMobile", SqlDbType.Int).Value = DisableMobile;
            object objExeId = access.ExecuteScalar(command);
            // Failure is detected through LastException rather than through the returned value,
            // and in that case ExeId stays 0.
            if (access.LastException != null)
                return false;
            ExeId = Convert.ToInt32(objExeId);
            return true;
        }

        private bool Update(THRDAL access)
        {
            // Only these columns are rewritten. Title, applicant, table and key fields keep
            // whatever the insert stored.
            THRCommand command =
                new THRCommand("Update FlowExeMainCheck " +
                               "Set FlowId=@FlowId," +
                               "Flag=@Flag," +
                               "PassType=@PassType," +
                               "ParentExeId=@ParentExeId," +
                               "ParentNodeCode=@ParentNodeCode," +
                               "ParentPreApproveId=@ParentPreApproveId," +
                               "FormCode=@FormCode,"+
                               "DisableMobile=@DisableMobile "+
                               "Where ExeID=@ExeID");
            command.Parameters.Add("@ExeID", SqlDbType.Int).Value = ExeId;
            // FlowId 0 means no flow has been assigned yet, and it is stored as NULL.
            if (FlowId == 0)
            {
                command.Parameters.Add("@FlowId", SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add("@FlowId", SqlDbType.Int).Value = FlowId;
            }
            command.Parameters.Add("@Flag", SqlDbType.VarChar, 20).Value = Flag;
            if (string.IsNullOrEmpty(PassType))
            {
                command.Parameters.Add("@PassType", SqlDbType.VarChar, 200).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add("@PassType", SqlDbType.VarChar, 200).Value = PassType;
            }
            // Each optional value is written as NULL when it is absent or empty, so the row keeps
            // no stale value.
            if (ParentExeId.HasValue)
            {
                command.Parameters.Add("@ParentExeId", SqlDbType.Int).Value = ParentExeId.Value;
            }
            else
            {
                command.Parameters.Add("@ParentExeId", SqlDbType.Int).Value = DBNull.Value;
            }
            if(!string.IsNullOrEmpty(ParentNodeCode)){
                command.Parameters.Add("@ParentNodeCode", SqlDbType.VarChar,38).Value = ParentNodeCode;
            }
            else{
                command.Parameters.Add("@ParentNodeCode", SqlDbType.VarChar,38).Value = DBNull.Value;               
            }
            if (ParentPreApproveId.HasValue)
            {
                command.Parameters.Add("@ParentPreApproveId", SqlDbType.Int).Value = ParentPreApproveId.Value;
            }
            else
            {
                command.Parameters.Add("@ParentPreApproveId", SqlDbType.Int).Value = DBNull.Value;
            }
            if (string.IsNullOrEmpty(FormCode))
            {
                command.Parameters.Add("@FormCode", SqlDbType.VarChar,20).Value = DBNull.Value;
            }
            else
            {
                command.Parameters.Add("@FormCode", SqlDbType.VarChar, 20).Value = FormCode;
            }
            command.Parameters.Add("@DisableMobile", SqlDbType.Int).Value = DisableMobile;
            // A false return counts as failure only when LastException is set; otherwise the
            // update is treated as a success.
            if (!access.ExecuteNonQuery(command))
            {
                if (access.LastException != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Written only by Insert; Update leaves the stored value unchanged.
        /// </summary>
        public int CheckA0188 { get; set; }

        /// <summary>
        /// Written only by Insert. eWorkFlow2Check sets it to the real table name that GetFlowTable
        /// derives from the copy table name.
        /// </summary>
        public string FromFlowTable { get; set; }
    }
}
