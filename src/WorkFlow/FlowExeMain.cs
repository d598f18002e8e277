/*
 * Holds one running instance of a workflow, tied to a business record through FlowTable, KeyField
 * and KeyFieldValue, and persists it in the FlowExeMain table. Instances are loaded by id,
 * optionally from the FlowExeMainHis table, or by parent instance; SetFlowExeMainInfo fills the
 * properties and marks the object Real. Save then consults DataState: a new object (ExeId 0) is
 * inserted and receives its id, a changed one is updated, and a loaded, unchanged one causes no
 * database call. DeleteWithFlowOnApprove removes the instances of one record together with their
 * FlowOnApprove rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyHRDAL;


namespace TelleLia.WorkFlow
{
    public class FlowExeMain
    {

        public FlowExeMain()
        {

        }


        public FlowExeMain(int exeId, bool his=false)
        {
            // The table name enters the SQL by string formatting and is always one of these two
            // fixed literals; ExeId stays a parameter.
            string tableName = his ? "FlowExeMainHis" : "FlowExeMain";
            THRCommand cmd = new THRCommand(string.Format("select * from {0} where ExeId=@ExeId", tableName));
            cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int).Value = exeId;
            THRDAL access = new THRDAL();
            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            // When no row matches, the object keeps its defaults, so ExeId stays 0 and every other
            // property is unset.
            if (reader.Read())
            {
                this.SetFlowExeMainInfo(reader);
            }
            reader.Close();
            access.Close();
        }

        public static FlowExeMain GetByParentExeId(int parentExeId)
        {
            FlowExeMain fem = new FlowExeMain();
            THRCommand cmd = new THRCommand("select * from FlowExeMain where ParentExeId=@ParentExeId");
            cmd.Parameters.Add("@ParentExeId", System.Data.SqlDbType.Int).Value = parentExeId;
            THRDAL access = new THRDAL();
            System.Data.Common.DbDataReader reader = access.ExecuteReader(cmd);
            // Only the first row is read; if several instances share the parent the rest are
            // ignored, and with none the returned object is empty with ExeId 0.
            if (reader.Read())
            {
                fem.SetFlowExeMainInfo(reader);
            }
            reader.Close();
            access.Close();

            return fem;
        }

        public static void DeleteWithFlowOnApprove(string flowTable, string keyFieldValue)
        {
            List<int> exeIds = new List<int>();
            THRCommand cmd = new THRCommand("Select ExeId From FlowExeMain Where FlowTable=@FlowTable And KeyFieldValue=@KeyFieldValue");
            cmd.Parameters.Add("@FlowTable", System.Data.SqlDbType.VarChar,100).Value = flowTable;
            cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar,100).Value = keyFieldValue;
            THRDAL access = new THRDAL();
            // All matching ids are collected before any delete runs, so the query result is
            // complete before rows start disappearing from FlowExeMain.
            foreach (System.Data.DataRow row in access.ExecuteWithQuery(cmd).Tables[0].Rows)
            {
                exeIds.Add(Convert.ToInt32(row[0]));
            }
            // One command serves every id: both tables are cleared in a single batch per instance,
            // and only the value of the shared @ExeId parameter changes between executions.
            cmd = new THRCommand("Delete From FlowExeMain Where ExeId=@ExeId;Delete From FlowOnApprove Where ExeId=@ExeId");
            cmd.Parameters.Add("@ExeId", System.Data.SqlDbType.Int);
            foreach (int exeId in exeIds)
            {
                cmd.Parameters["@ExeId"].Value = exeId;
                access.ExecuteNonQuery(cmd);
            }
        }

        //从读入器里读出流运行对像
        public void SetFlowExeMainInfo(System.Data.Common.DbDataReader reader)
        {
            this.ExeId = (int)reader["ExeId"];
            // FlowId, DisableMobile and DisableMultiApprove map NULL to 0, while ParentExeId and
            // ParentPreApproveId keep NULL as null. ExeId and ApplyA0188 are cast directly and
            // throw on NULL. ApplyTime and ApplyMemo are not read here.
            this.FlowId = reader["FlowId"]==DBNull.Value?0:(int)reader["FlowId"];
            this.FlowTitle = reader["FlowTitle"].ToString();
            this.FlowTable = reader["FlowTable"].ToString();
            this.KeyField = reader["KeyField"].ToString();
            this.KeyFieldValue = reader["KeyFieldValue"].ToString();
            this.Flag = reader["Flag"].ToString();
            this.PassType = reader["PassType"].ToString();
            this.ApplyA0188 = (int)reader["ApplyA0188"];
            this.FormCode = reader["FormCode"].ToString();
            this.DisableMobile=reader["DisableMobile"]==DBNull.Value?0:(int)reader["DisableMobile"];
            this.DisableMultiApprove = reader["DisableMultiApprove"] == DBNull.Value ? 0 : (int)reader["DisableMultiApprove"];
           
            if (reader["ParentExeId"]==DBNull.Value)
            {
                this.ParentExeId = null;
            }
            else
            {
                this.ParentExeId=(int)reader["ParentExeId"];
            }
            
            this.ParentNodeCode=reader["ParentNodeCode"].ToString();
            if (reader["ParentPreApproveId"]==DBNull.Value)
            {
                this.ParentPreApproveId=null;
            }
            else
            {
                this.ParentPreApproveId=(int)reader["ParentPreApproveId"];
            }
            // Marking the object Real makes a later Save return true without touching the database
            // until DataState is set to something else.
            this.DataState = (int)DataStateEnum.Real;
        }

        public virtual bool Save(THRDAL access)
        {
            // Persisted, unchanged data counts as a successful save.
            if (DataState == (int)DataStateEnum.Real)
            {
                return true;
            }

            bool b=false;
            // ExeId 0 means the row does not exist yet. A nonzero ExeId whose DataState is neither
            // Real nor Changed leaves b false, so Save reports failure without writing.
            if (ExeId == 0)
            {
                b = Insert(access);
            }
            else if (DataState == (int)DataStateEnum.Changed)
            {
                b = Update(access);
            }
            if (b)
            {
                // Only a successful write resets the state, so after a failed Save the same object
                // can be saved again.
                DataState = (int)DataStateEnum.Real;
            }
            return b;
        }

        private bool Insert(THRDAL access)
        {
            // Insert writes only the application fields; FlowId, PassType and the parent fields
            // are written by Update. The trailing scope_identity() returns the identity generated
            // by this insert, which becomes ExeId.
            THRCommand cmd = new THRCommand("Insert Into FlowExeMain(FlowTitle,ApplyA0188,ApplyTime,ApplyMemo,"
                       + "FlowTable,KeyField,KeyFieldValue,Flag,FormCode,DisableMobile) Values(@FlowTitle,"
                       + "@ApplyA0188,@ApplyTime,@ApplyMemo," +
                       "@FlowTable,@KeyField,@KeyFieldValue,@Flag,@FormCode,@DisableMobile); Select scope_identity()");
            cmd.Parameters.Add("@FlowTitle", System.Data.SqlDbType.VarChar, 100).Value = this.FlowTitle;
            cmd.Parameters.Add("@ApplyA0188", System.Data.SqlDbType.Int).Value = this.ApplyA0188;
            cmd.Parameters.Add("@ApplyTime", System.Data.SqlDbType.DateTime).Value = this.ApplyTime;
            cmd.Parameters.Add("@ApplyMemo", System.Data.SqlDbType.VarChar, 100).Value = this.ApplyMemo;
            cmd.Parameters.Add("@FlowTable", System.Data.SqlDbType.VarChar, 60).Value = this.FlowTable;
            cmd.Parameters.Add("@KeyField", System.Data.SqlDbType.VarChar, 60).Value = this.KeyField;
            cmd.Parameters.Add("@KeyFieldValue", System.Data.SqlDbType.VarChar, 50).Value = this.KeyFieldValue;
            cmd.Parameters.Add("@Flag", System.Data.SqlDbType.VarChar, 20).Value = this.Flag;
            // A null or empty FormCode is stored as NULL rather than as an empty string.
            if (string.IsNullOrEmpty(this.FormCode))
            {
                cmd.Parameters.Add("@FormCode", System.Data.SqlDbType.VarChar, 50).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@FormCode", System.Data.SqlDbType.VarChar, 50).Value = this.FormCode;
            }
            cmd.Parameters.Add("@DisableMobile", System.Data.SqlDbType.Int).Value = this.DisableMobile;
            // Failure is detected through LastException, not through the returned value; ExeId is
            // assigned only when the call raised nothing.
            object obj = access.ExecuteScalar(cmd);
            if (access.LastException != null) return false;
            this.ExeId = Convert.ToInt32(obj);
            return true;
        }

        private bool Update(THRDAL access)
        {
            THRCommand cmd;
            cmd = new THRCommand("Update FlowExeMain Set FlowId=@FlowId,Flag=@Flag,PassType=@PassType,ParentExeId=@ParentExeId,"
                       + "ParentNodeCode=@ParentNodeCode,ParentPreApproveId=@ParentPreApproveId,DisableMobile=@DisableMobile Where ExeID=@ExeID");
            cmd.Parameters.Add("@ExeID", System.Data.SqlDbType.Int).Value = this.ExeId;
            // FlowId 0 is written as NULL, mirroring SetFlowExeMainInfo, which reads NULL back as
            // 0, so an instance without a flow goes NULL → 0 → NULL.
            if (this.FlowId == 0)
            {
                cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@FlowId", System.Data.SqlDbType.Int).Value = this.FlowId;
            }
            cmd.Parameters.Add("@Flag", System.Data.SqlDbType.VarChar, 20).Value = this.Flag;
            // Empty PassType and ParentNodeCode become NULL; reading NULL back through ToString
            // gives an empty string, so both keep their value across a save and reload.
            if (string.IsNullOrEmpty(this.PassType))
            {
                cmd.Parameters.Add("@PassType", System.Data.SqlDbType.VarChar, 200).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@PassType", System.Data.SqlDbType.VarChar, 200).Value = this.PassType;
            }
            if (this.ParentExeId == null)
            {
                cmd.Parameters.Add("@ParentExeId", System.Data.SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@ParentExeId", System.Data.SqlDbType.Int).Value = this.ParentExeId.Value;
            }
            if (!string.IsNullOrEmpty(this.ParentNodeCode))
            {
                cmd.Parameters.Add("@ParentNodeCode", System.Data.SqlDbType.VarChar, 38).Value = ParentNodeCode;
            }
            else
            {
                cmd.Parameters.Add("@ParentNodeCode", System.Data.SqlDbType.VarChar, 38).Value = DBNull.Value;
            }
            if (ParentPreApproveId == null)
            {
                cmd.Parameters.Add("@ParentPreApproveId", System.Data.SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters.Add("@ParentPreApproveId", System.Data.SqlDbType.Int).Value = this.ParentPreApproveId.Value;
            }
            
            cmd.Parameters.Add("@DisableMobile", System.Data.SqlDbType.Int).Value = this.DisableMobile;
            // Update returns false only when ExecuteNonQuery returns false and LastException is
            // set; a false result without an exception still counts as success.
            if (!access.ExecuteNonQuery(cmd))
            {
                if (access.LastException != null)
                {
                    return false;
                }
            }
            return true;
        }

        public int ExeId
        {
            get;set;
        }
        public int FlowId
        {
            get;set;
        }
        public string FlowTitle
        {
            get;set;
        }
        public int ApplyA0188
        {
            get;set;
        }
        public DateTime ApplyTime
        {
            get;set;
        }
        public string ApplyMemo
        {
            get;set;
        }
        public string FlowTable
        {
            get;set;
        }
        public string KeyField
        {
            get;set;
        }
        public string KeyFieldValue
        {
            get;set;
        }
        public string Flag
        {
            get;set;
        }
        public string PassType
        {
            get;set;
        }
        public string FormCode
        {
            get;set;
        }
        public int DisableMobile
        {
            get;set;
        }
        /// <summary>
        /// DisableMultiApprove is filled from the database, but neither Insert nor Update writes
        /// it.
        /// </summary>
        public int DisableMultiApprove
        {
            get;set;
        }
        public int? ParentExeId
        {
            get;set;
        }
       
        public string ParentNodeCode
        {
            get;set;
        }

        public int? ParentPreApproveId
        {
            get;set;
        }
        /// <summary>
        ///  1 刚从数据库里读入   0 字段都修改过  其它值 修改过 2 属性--客户端可能会用
        /// </summary>
        public int DataState
        {
            get;set;
        }
    }
}
