/*
 * Maps one row of the FlowMain workflow-definition table to an object and provides the database
 * work around it: loading by id, inserting a new row, updating or deleting by id, listing the
 * currently active flows of a type, and cloning a whole flow. Each operation creates its own
 * THRDAL access and sends a THRCommand with named parameters. Copy runs inside one transaction: it
 * clones the flow's condition set, the FlowMain row, its chart XML, its nodes and actions and,
 * optionally, per-node sub-table settings. It then uses HandleConditionSet to clone each condition
 * set the chart refers to and rewrites the chart to point at the new ids.
 */
using TelleLia.WorkFlow;
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace TelleLia.WorkFlow
{
    /// <summary>
    /// In-memory copy of a FlowMain row; each property mirrors the column of the same name, and
    /// nullable integer columns are read back as 0.
    /// </summary>
    [Serializable]
    public class FlowMain
    {
        /// <summary>
        /// Identity key of the row; 0 marks an object not yet inserted, which is the only state in
        /// which Save writes anything.
        /// </summary>
        public int FlowId { get; set; }
        public int PatSetId { get; set; }
        public string FlowType { get; set; }
        public string FlowName { get; set; }
        public int FlowMode { get; set; }
        /// <summary>
        /// Kept as text; GetFlowMains treats an empty or null start as "no lower bound" when
        /// picking active flows.
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// Kept as text; an empty or null end means the flow never expires in the GetFlowMains date
        /// filter.
        /// </summary>
        public string EndTime { get; set; }
        public int IfMonitor { get; set; }
        public int RunMode { get; set; }
        public int NoteMode { get; set; }
        public string ActiveForm { get; set; }
        public int AutoExe { get; set; }
        public string FlowEnable { get; set; }
        /// <summary>
        /// Sort key for the list returned by GetFlowMains.
        /// </summary>
        public string FlowGrade { get; set; }
        public string FlowCondition { get; set; }
        
        public string FlowDescript { get; set; }
        /// <summary>
        /// Id of a WebConditionSet row; Copy clones that set and its items and gives the new flow
        /// the clone's id.
        /// </summary>
        public int ConditionSetId { get; set; }
        public int ReportRight { get; set; }
        public string FlowGroup { get; set; }
        public int DisableMobile { get; set; }
        public int DisableMultiApprove { get; set; }
        public string PassAndRefuseCheckSP { get; set; }

        /// <summary>
        /// Sets every string property to empty rather than null, so a new object can be inserted or
        /// listed without null text values.
        /// </summary>
        public FlowMain()
        {
            InitFlowMainInfo();
        }

        /// <summary>
        /// Loads the row with the given id; if no row matches, the properties keep their defaults,
        /// and because InitFlowMainInfo is not called here, the strings stay null.
        /// </summary>
        public FlowMain(int flowId)
        {
            THRCommand command = new THRCommand("select * from FlowMain where FlowId=@FlowId");
            command.Parameters.Add("@FlowId", SqlDbType.Int).Value = flowId;
            THRDAL access = new THRDAL();
            // The reader must be closed before the access object, which is why Close on the reader
            // comes first.
            System.Data.Common.DbDataReader reader = access.ExecuteReader(command);
            if (reader.Read())
            {
                this.SetFlowMainInfo(reader);
            }
            reader.Close();
            access.Close();
        }

        /// <summary>
        /// Inserts the object as a new row only when FlowId is 0 and returns false for an object
        /// that already has an id; existing rows are changed through Update instead.
        /// </summary>
        public bool Save()
        {
            THRDAL access = new THRDAL();
            if (FlowId == 0)
            {
                // The batch ends with SCOPE_IDENTITY so that the same round trip returns the
                // identity value generated by this insert.
                THRCommand command = new THRCommand("insert into FlowMain(PatSetId,FlowType,FlowName,FlowMode,StartTime,EndTime,IfMonitor,RunMode,NoteMode,ActiveForm,AutoExe,FlowEnable,FlowGrade,FlowCondition,FlowDescript,ConditionSetId,ReportRight,FlowGroup,DisableMobile,DisableMultiApprove,PassAndRefuseCheckSP)values(@PatSetId,@FlowType,@FlowName,@FlowMode,@StartTime,@EndTime,@IfMonitor,@RunMode,@NoteMode,@ActiveForm,@AutoExe,@FlowEnable,@FlowGrade,@FlowCondition,@FlowDescript,@ConditionSetId,@ReportRight,@FlowGroup,@DisableMobile,@DisableMultiApprove,@PassAndRefuseCheckSP);Select SCOPE_IDENTITY()");
                command.Parameters.AddWithValue("@PatSetId", this.PatSetId);
                command.Parameters.AddWithValue("@FlowType", this.FlowType);
                command.Parameters.AddWithValue("@FlowName", this.FlowName);
                command.Parameters.AddWithValue("@FlowMode", this.FlowMode);
                command.Parameters.AddWithValue("@StartTime", this.StartTime);
                command.Parameters.AddWithValue("@EndTime", this.EndTime);
                command.Parameters.AddWithValue("@IfMonitor", this.IfMonitor);
                command.Parameters.AddWithValue("@RunMode", this.RunMode);
                command.Parameters.AddWithValue("@NoteMode", this.NoteMode);
                command.Parameters.AddWithValue("@ActiveForm", this.ActiveForm);
                command.Parameters.AddWithValue("@AutoExe", this.AutoExe);
                command.Parameters.AddWithValue("@FlowEnable", this.FlowEnable);
                command.Parameters.AddWithValue("@FlowGrade", this.FlowGrade);
                command.Parameters.AddWithValue("@FlowCondition", this.FlowCondition);
                command.Parameters.AddWithValue("@FlowDescript", this.FlowDescript);
                command.Parameters.AddWithValue("@ConditionSetId", this.ConditionSetId);
                command.Parameters.AddWithValue("@ReportRight", this.ReportRight);
                command.Parameters.AddWithValue("@FlowGroup", this.FlowGroup);
                command.Parameters.AddWithValue("@DisableMobile", this.DisableMobile);
                command.Parameters.AddWithValue("@DisableMultiApprove", this.DisableMultiApprove);
                command.Parameters.AddWithValue("@PassAndRefuseCheckSP", this.PassAndRefuseCheckSP);
                object obj = access.ExecuteScalar(command);
                if (obj != null)
                {
                    // Stores the new key on the object; for example, if the table's next identity
                    // is 42, FlowId becomes 42 and a second Save call then returns false.
                    this.FlowId = Convert.ToInt32(obj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites the editable columns of an existing row by id without loading it first;
        /// PatSetId, FlowType, FlowMode, IfMonitor, RunMode, NoteMode, ActiveForm and AutoExe are
        /// not part of this statement. The result is whatever THRDAL.ExecuteNonQuery reports.
        /// </summary>
        public static bool Update(int flowId, string flowName, string flowEnable, string flowGrade, string startTime, string endTime, string flowCondition, string flowDescript, int conditionSetId, int reportRight, string flowGroup, int disableMobile, int disableMultiApprove, string passAndRefuseCheckSP)
        {
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("update FlowMain set FlowName=@FlowName,FlowEnable=@FlowEnable,FlowGrade=@FlowGrade,StartTime=@StartTime,Endtime=@EndTime,FlowCondition=@FlowCondition,FlowDescript=@FlowDescript,ConditionSetId=@ConditionSetId,ReportRight=@ReportRight,FlowGroup=@FlowGroup,DisableMobile=@DisableMobile,DisableMultiApprove=@DisableMultiApprove,PassAndRefuseCheckSP=@PassAndRefuseCheckSP where FlowID=@FlowId");
            command.Parameters.AddWithValue("@FlowId", flowId);
            command.Parameters.AddWithValue("@FlowName", flowName);
            command.Parameters.AddWithValue("@FlowEnable", flowEnable);
            command.Parameters.AddWithValue("@FlowGrade", flowGrade);
            command.Parameters.AddWithValue("@StartTime", startTime);
            command.Parameters.AddWithValue("@Endtime", endTime);
            command.Parameters.AddWithValue("@FlowCondition", flowCondition);
            command.Parameters.AddWithValue("@FlowDescript", flowDescript);
            command.Parameters.AddWithValue("@ConditionSetId", conditionSetId);
            command.Parameters.AddWithValue("@ReportRight", reportRight);
            command.Parameters.AddWithValue("@FlowGroup", flowGroup);
            command.Parameters.AddWithValue("@DisableMobile", disableMobile);
            command.Parameters.AddWithValue("@DisableMultiApprove", disableMultiApprove);
            command.Parameters.AddWithValue("@PassAndRefuseCheckSP", passAndRefuseCheckSP);
            return access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes only the FlowMain row; this method issues no statement against the flow's nodes,
        /// actions or chart.
        /// </summary>
        public static bool Delete(int flowId)
        {
            THRCommand command = new THRCommand("delete from FlowMain where FlowId=@FlowId");
            command.Parameters.AddWithValue("@FlowId", flowId);
            THRDAL access = new THRDAL();
            return access.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Clones flow flowId under the type destFlowType and returns true when the copy is
        /// committed. Each step checks access.LastException; on an error the transaction is rolled
        /// back, the connection closed and the exception rethrown. The three flags choose whether
        /// node field rights in the main table, sub-table field rights and sub-table controls come
        /// along.
        /// </summary>
        public static bool Copy(int flowId, string destFlowType, bool copyMainTableFieldRight, bool copyAttachTableFieldRight, bool copyAttachTableCtrl)
        {
            // The source row is loaded only so that its ConditionSetId is known for the first
            // clone below.
            FlowMain main = new FlowMain(flowId);
            THRDAL access = new THRDAL();
            access.BeginTransaction();
            // Duplicates the flow-level condition set and returns the new SetID in the same batch.
            string commandText = "Insert Into WebConditionSet(SetCaption,LogicalExpression,SQLExpression)" +
                "Select SetCaption,LogicalExpression,SQLExpression From WebConditionSet Where SetID=@ConditionSetID;" +
                "Select SCOPE_IDENTITY();";
            THRCommand command =
                    new THRCommand(commandText);
            command.Parameters.Add("@ConditionSetID", SqlDbType.Int).Value = main.ConditionSetId;
            object scalar = access.ExecuteScalar(command);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            command.CommandText = "Insert Into WebConditionItem(SetID,ColumnID,IsPre,Operator,ItemValue,Caption,LabelNo,FunExp)" +
                "Select @NewConditionSetID,ColumnID,IsPre,Operator,ItemValue,Caption,LabelNo,FunExp From WebConditionItem Where SetID=@ConditionSetID";
            // If no set row was copied, for example when ConditionSetId is 0, the scalar is null
            // or DBNull and the new flow gets condition set 0. The command is reused, so
            // @ConditionSetID is still bound for the item copy.
            command.Parameters.Add("@NewConditionSetID", SqlDbType.Int).Value = (scalar == null || scalar == DBNull.Value) ? 0 : Convert.ToInt32(scalar);
            access.ExecuteScalar(command);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // Copies the source FlowMain row with INSERT…SELECT, so columns this class does not
            // map (FDisable, UnShowApvComment) are carried too; only FlowType and ConditionSetID
            // take new values.
            command.CommandText = "Insert Into FlowMain(PatSetID,FlowType,FlowName,FlowMode,StartTime,EndTime,IfMonitor,RunMode, NoteMode,ActiveForm,AutoExe,FlowEnable,FlowGrade,FlowCondition,FlowDescript," +
                "ConditionSetID, ReportRight, FlowGroup, FDisable,DisableMobile,DisableMultiApprove,PassAndRefuseCheckSP,UnShowApvComment)" +
                "Select PatSetID,@DestFlowType,FlowName,FlowMode,StartTime,EndTime,IfMonitor,RunMode,NoteMode,ActiveForm,AutoExe,FlowEnable,FlowGrade,FlowCondition,FlowDescript,@NewConditionSetID,ReportRight," +
                "FlowGroup,FDisable,DisableMobile,DisableMultiApprove,PassAndRefuseCheckSP,UnShowApvComment From FlowMain Where FlowID=@FlowId;Select SCOPE_IDENTITY();";
            command.Parameters.Add("@FlowId", SqlDbType.Int).Value = flowId;
            command.Parameters.Add("@DestFlowType", SqlDbType.VarChar, 50).Value = destFlowType;
            object objToFlow = access.ExecuteScalar(command);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // Id of the new flow, used as FlowID for every child row inserted below.
            int destFlowId = Convert.ToInt32(objToFlow);
            FlowChart chartFlow = FlowChart.Get(flowId);
            // Points the chart's flowId attributes at the new flow by plain text replacement; for
            // example, when flow 12 is copied as flow 57, every flowId="12" becomes flowId="57".
            string chart = chartFlow.Chart.Replace(string.Format("flowId=\"{0}\"", flowId), string.Format("flowId=\"{0}\"", destFlowId));
            // Without main-table field rights, the four field lists are blanked on each step's
            // FlowProperties element in the chart, in line with the FlowNode insert below leaving
            // out the matching columns.
            if (!copyMainTableFieldRight)
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(chart);
                // Walks the children of the Steps element and then each child's own children,
                // looking for FlowProperties elements.
                XmlNodeList xnl = xmldoc.SelectSingleNode("WebFlow//Steps").ChildNodes;
                for (int i = 0; i < xnl.Count; i++)
                {
                    XmlNodeList xnl1 = xnl.Item(i).ChildNodes;
                    for (int j = 0; j < xnl1.Count; j++)
                    {
                        // The cast expects every grandchild of Steps to be an element; a text or
                        // comment node there would make it throw.
                        XmlElement xe = (XmlElement)xnl1.Item(j);
                        if (xe.Name == "FlowProperties")
                        {
                            if (xe.HasAttribute("editField"))
                            {
                                xe.Attributes["editField"].Value = string.Empty;
                            }
                            if (xe.HasAttribute("unvisiableField"))
                            {
                                xe.Attributes["unvisiableField"].Value = string.Empty;
                            }
                            if (xe.HasAttribute("readOnlyField"))
                            {
                                xe.Attributes["readOnlyField"].Value = string.Empty;
                            }
                            if (xe.HasAttribute("notNullField"))
                            {
                                xe.Attributes["notNullField"].Value = string.Empty;
                            }
                        }
                    }
                }
                // Re-serialises the edited document so that the blanked attributes are what gets
                // stored.
                chart = xmldoc.OuterXml;
            }
            // The chart is saved through the same access so that it joins the open transaction.
            FlowChart.Add(destFlowId, chart, access);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // When field rights are copied, the four field columns are spliced into both the
            // column list and the SELECT list; otherwise they are left out and take the table's
            // defaults in the new rows.
            string tableFileld1 = copyMainTableFieldRight ? "EditField,UnvisiableField,ReadOnlyField,NotNullField," : "";
            string commandText2 = "Insert Into FlowNode(NodeCode,FlowID,NodeType,DealType,Dealer,NodeName,NodeDealType,NodeRelation,UnFindDealer,UploadFile,PastDealer,SubmitDays,DealRule,SelectDealerByHand," + tableFileld1 + "InsideRelation," +
                "NoticeMsg,SelectOtherDealerByHand,HideRelationDataTab,SamePrevDealerPass,SameBefDealerPass,AllowCancelByApply,DeleteFile,MApprove,AllowTurn,AllowConsult,AllowEditFormTable,AllowAddAndDelFormTable,SubFlowType,SubFlowAsync,SubFlowTitle,SubFlowApplyA0188,SubFlowFieldMap,ShowFormTable)" +
                "Select NodeCode,@NewFlowId,NodeType,DealType,Dealer,NodeName,NodeDealType,NodeRelation,UnFindDealer,UploadFile,PastDealer,SubmitDays,DealRule,SelectDealerByHand," + tableFileld1 + "InsideRelation," +
                "NoticeMsg,SelectOtherDealerByHand,HideRelationDataTab,SamePrevDealerPass,SameBefDealerPass,AllowCancelByApply,DeleteFile,MApprove,AllowTurn,AllowConsult,AllowEditFormTable,AllowAddAndDelFormTable,SubFlowType,SubFlowAsync,SubFlowTitle,SubFlowApplyA0188,SubFlowFieldMap,ShowFormTable From FlowNode Where FlowID=@FlowId";
            THRCommand command3 = new THRCommand(commandText2);
            command3.Parameters.Add("@FlowId", SqlDbType.Int).Value = flowId;
            command3.Parameters.Add("@NewFlowId", SqlDbType.Int).Value = destFlowId;
            // Copies every node of the source flow, keeping NodeCode, so that the actions copied
            // next still connect the same codes.
            access.ExecuteNonQuery(command3);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // Begin and End must be quoted as column names: the SQL Server text uses brackets,
            // while the MS Access text qualifies them with the table name.
            if (MyHRDAL.THRDAL.DBType == global::MyHRDAL.DBType.MSAccess)
            {
                command3.CommandText = "Insert Into FlowAction(ActionCode,FlowID,FlowAction.Begin,FlowAction.End,ConditionType,FlowAction.Condition)" +
                    "Select ActionCode,@NewFlowId,FlowAction.Begin,FlowAction.End,ConditionType,FlowAction.Condition From FlowAction Where FlowID=@FlowId";
            }
            else
            {
                command3.CommandText = "Insert Into FlowAction(ActionCode,FlowID,[Begin],[End],ConditionType,Condition)" +
                    "Select ActionCode,@NewFlowId,[Begin],[End],ConditionType,Condition From FlowAction Where FlowID=@FlowId";
            }
            access.ExecuteNonQuery(command3);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // Both flags feed the same INSERT; for example, with only copyAttachTableCtrl set the
            // column list is
            // FlowID,NodeCode,TableName,AllowAdd,AllowEdit,AllowDelete,AllowExcel,AllowMulEdit,NoNull.
            if (copyAttachTableFieldRight || copyAttachTableCtrl)
            {
                string tableField2 = copyAttachTableFieldRight ? ",EditField,ReadOnlyField,UnvisiableField,NotNullField" : "";
                string tableCtrl = copyAttachTableCtrl ? ",AllowAdd,AllowEdit,AllowDelete,AllowExcel,AllowMulEdit,NoNull" : "";
                string commandText3 = "Insert Into FlowNodeSubTabCtrl(FlowID,NodeCode,TableName" + tableField2 + tableCtrl + ")" +
                    "Select @NewFlowId,NodeCode,TableName" + tableField2 + tableCtrl + " From FlowNodeSubTabCtrl Where FlowID=@FlowId";
                command3.CommandText = commandText3;
                access.ExecuteNonQuery(command3);
                if (access.LastException != null)
                {
                    access.RollBack();
                    access.Close();
                    throw access.LastException;
                }
            }
            // Condition sets are found by reading the source chart, but the id rewrites are made
            // in chart, which may already hold the blanked field lists and has the new flowId
            // values.
            bool isHandled = false;
            XmlDocument chartDoc = new XmlDocument();
            chartDoc.LoadXml(chartFlow.Chart);
            foreach (XmlNode stepNode in chartDoc.SelectNodes("/WebFlow/Steps/Step"))
            {
                // Both steps and actions may carry a conditionSetID in FlowProperties; each
                // non-empty one is cloned and its id is replaced in chart.
                if (HandleConditionSet(stepNode, ref chart, access))
                {
                    isHandled = true;
                }
            }
            foreach (XmlNode actionNode in chartDoc.SelectNodes("/WebFlow/Actions/Action"))
            {
                if (HandleConditionSet(actionNode, ref chart, access))
                {
                    isHandled = true;
                }
            }
            // The chart stored earlier is written again only if at least one condition-set id
            // changed.
            if (isHandled)
            {
                FlowChart.Update(destFlowId, chart, access);
                if (access.LastException != null)
                {
                    access.RollBack();
                    access.Close();
                    throw access.LastException;
                }
            }
            // Nothing is made permanent until this commit, after every clone step has succeeded.
            access.Commit();
            access.Close();
            return true;
        }

        /// <summary>
        /// Clones the condition set named in node's FlowProperties conditionSetID attribute,
        /// together with its items, within the caller's transaction. It expects that child and
        /// attribute to exist and the value, when not empty, to parse as an integer. It returns
        /// false when the value is empty and otherwise true after replacing the id in chart.
        /// </summary>
        private static bool HandleConditionSet(XmlNode node, ref string chart, THRDAL access)
        {
            string conditionSetID = node.SelectSingleNode("FlowProperties").Attributes["conditionSetID"].Value;
            if (string.IsNullOrEmpty(conditionSetID))
            {
                return false;
            }
            THRCommand command = new THRCommand("Insert Into WebConditionSet(SetCaption,LogicalExpression,SQLExpression)Select SetCaption,LogicalExpression,SQLExpression From WebConditionSet Where SetID=@ConditionSetID;Select SCOPE_IDENTITY();");
            command.Parameters.Add("@ConditionSetID", SqlDbType.Int).Value = int.Parse(conditionSetID);
            // SCOPE_IDENTITY at the end of the batch returns the new SetID.
            object scalar = access.ExecuteScalar(command);
            if (access.LastException != null)
            {
                throw access.LastException;
            }
            int newConditionSetID = Convert.ToInt32(scalar);
            command.CommandText = "Insert Into WebConditionItem(SetID,ColumnID,IsPre,Operator,ItemValue,Caption,LabelNo,FunExp)" +
                "Select @NewConditionSetID,ColumnID,IsPre,Operator,ItemValue,Caption,LabelNo,FunExp From WebConditionItem Where SetID=@ConditionSetID";
            // The reused command still holds @ConditionSetID, so the item copy reads the old set's
            // items and writes them under the new id.
            command.Parameters.Add("@NewConditionSetID", SqlDbType.Int).Value = newConditionSetID;
            access.ExecuteNonQuery(command);
            if (access.LastException != null)
            {
                access.RollBack();
                access.Close();
                throw access.LastException;
            }
            // Replaces the whole attribute text so that a bare number elsewhere is left alone; for
            // example, conditionSetID="8" becomes conditionSetID="31" when the clone got id 31.
            chart = chart.Replace("conditionSetID=\"" + conditionSetID + "\"", string.Format("conditionSetID=\"{0}\"", newConditionSetID));
            return true;
        }

        private void InitFlowMainInfo()
        {
            this.FlowType = string.Empty;
            this.FlowName = string.Empty;
            this.StartTime = string.Empty;
            this.StartTime = string.Empty;
            this.EndTime = string.Empty;
            this.ActiveForm = string.Empty;
            this.FlowEnable = string.Empty;
            this.FlowGrade = string.Empty;
            this.FlowCondition = string.Empty;
            this.FlowDescript = string.Empty;
            this.PassAndRefuseCheckSP = string.Empty;
        }

        /// <summary>
        /// Fills the object from the current reader row. FlowId is cast directly, so that column
        /// must not be NULL. Other integer columns map DBNull to 0, and strings use ToString, which
        /// turns DBNull into an empty string.
        /// </summary>
        private void SetFlowMainInfo(System.Data.Common.DbDataReader reader)
        {
            this.FlowId = (int)reader["FlowId"];
            this.PatSetId = (reader["PatSetId"] == DBNull.Value) ? 0 : ((int)reader["PatSetId"]);
            this.FlowType = reader["FlowType"].ToString();
            this.FlowName = reader["FlowName"].ToString();
            this.FlowMode = (reader["FlowMode"] == DBNull.Value) ? 0 : ((int)reader["FlowMode"]);
            this.StartTime = reader["StartTime"].ToString();
            this.FlowMode = (reader["FlowMode"] == DBNull.Value) ? 0 : ((int)reader["FlowMode"]);
            this.StartTime = reader["StartTime"].ToString();
            this.EndTime = reader["EndTime"].ToString();
            this.IfMonitor = (reader["IfMonitor"] == DBNull.Value) ? 0 : ((int)reader["IfMonitor"]);
            this.RunMode = (reader["RunMode"] == DBNull.Value) ? 0 : ((int)reader["RunMode"]);
            this.NoteMode = (reader["NoteMode"] == DBNull.Value) ? 0 : ((int)reader["NoteMode"]);
            this.ActiveForm = reader["ActiveForm"].ToString();
            this.AutoExe = (reader["AutoExe"] == DBNull.Value) ? 0 : ((int)reader["AutoExe"]);
            this.FlowEnable = reader["FlowEnable"].ToString();
            this.FlowGrade = reader["FlowGrade"].ToString();            
            this.FlowCondition = reader["FlowCondition"].ToString();
            this.FlowDescript = reader["FlowDescript"].ToString();

            this.ConditionSetId = (reader["ConditionSetID"] == DBNull.Value) ? 0 : ((int)reader["ConditionSetID"]);
            this.ReportRight = (reader["ReportRight"] == DBNull.Value) ? 0 : ((int)reader["ReportRight"]);
            this.FlowGroup = reader["FlowGroup"].ToString();
            this.DisableMobile = (reader["DisableMobile"] == DBNull.Value) ? 0 : ((int)reader["DisableMobile"]);
            this.DisableMultiApprove = (reader["DisableMultiApprove"] == DBNull.Value) ? 0 : ((int)reader["DisableMultiApprove"]);
            this.PassAndRefuseCheckSP = reader["PassAndRefuseCheckSP"].ToString();
        }

        /// <summary>
        /// Returns the flows of a type that can be used today, ordered by FlowGrade. A flow must be
        /// enabled, joined to an enabled FlowPatSet row, started on or before today (or have no
        /// start) and end on or after today (or have no end).
        /// </summary>
        public static List<FlowMain> GetFlowMains(string flowType)
        {
            List<FlowMain> mainlist = new List<FlowMain>();
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("Select FlowMain.FlowID,FlowMain.FlowName,FlowMain.FlowCondition," +
                "FlowMain.DisableMobile,FlowMain.DisableMultiApprove " +
                " From FlowMain,FlowPatSet " +
                " Where FlowMain.FlowType = @FlowType " +
                " And Flowmain.PatSetId = FlowPatSet.PatSetId " +
                " And(datediff(day, FlowMain.StartTime, getdate()) >= 0 Or isnull(FlowMain.StartTime, '') = '') " +
                " And(datediff(day, FlowMain.EndTime, getdate()) <= 0 Or isnull(FlowMain.EndTime, '') = '') " +
                " And FlowMain.FlowEnable = 1 " +
                " And FlowPatSet.PatEnable = 1 " +
                " Order By FlowGrade");
            command.Parameters.Add("@FlowType", System.Data.SqlDbType.VarChar, 20).Value = flowType;
            DataTable dt = access.ExecuteWithQuery(command).Tables[0];
            foreach (DataRow item in dt.Rows)
            {
                // Only the five selected columns are filled; the other strings are empty through
                // the parameterless constructor, and the other integers are 0.
                FlowMain main = new FlowMain
                {
                    FlowId = (int)item["FlowID"],
                    FlowName = item["FlowName"].ToString(),
                    FlowCondition = item["FlowCondition"].ToString(),
                    DisableMobile = (item["DisableMobile"] == DBNull.Value) ? 0 : ((int)item["DisableMobile"]),
                    DisableMultiApprove = (item["DisableMultiApprove"] == DBNull.Value) ? 0 : ((int)item["DisableMultiApprove"])
                };
                mainlist.Add(main);
            }
            return mainlist;
        }
    }
}
