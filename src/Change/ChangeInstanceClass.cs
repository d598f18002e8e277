/*
 * Moves employee change requests, rows of RYTransInstances that each link one A0188 to a change
 * template, from creation to final effect. InsertTrans creates an instance and its
 * transaction-table row per employee. SubmitTrans checks post headcount and required fields, then
 * sets the submitted stage and result 1. ApproveTrans, Approve1 and Approve2 advance or close the
 * request. UpdateTransAndInsLog writes the approved values into A01, inserts rows into the
 * sub-tables named by column prefixes, and moves the employee's BM_KK-mapped row. InsertOA and
 * DeleteOA keep OAInfoService tasks in step with the active stage, and multi-step methods share
 * one THRDAL transaction and report failure through LastException.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelleLia.WorkFlow;
using TelleLia.DBObject;
using TelleLia.DBFun;
using MyHRDAL;
using TelleLia.Emp;
using TelleLia.Pub;

namespace TelleLia.Change
{
    /// <summary>
    /// 队员业务实例类
    /// </summary>
    public class ChangeInstanceClass
    {
        private const string conSelectExp = "SELECT Stage, Result, ApplyTime, SignTime, NoticeCode, TemplateID, A0188, signer, applyer, active, TransactionID" +
                                           "\t FROM  RYTransInstances";

        private const string conOneSpace = " ";

        #region 属性

        /// <summary>
        /// 记录状态
        /// </summary>
        public DataStatEnum Active { get; set; }

        /// <summary>
        /// 申请人
        /// </summary>
        public int Applyer { get; set; }

        /// <summary>
        /// 操作人员
        /// </summary>
        public string OPName { get; set; }

        /// <summary>
        /// 申请日期
        /// </summary>
        public DateTime ApplyTime { get; set; }

        /// <summary>
        /// 员工编号
        /// </summary>
        public int EmployeeID { get; set; }

        /// <summary>
        /// 异动批次
        /// </summary>
        public string NoticeCode { get; set; }

        /// <summary>
        /// 审批结果
        /// </summary>
        public ApproveResultTypeEnum Result { get; set; }

        /// <summary>
        /// 批准结果
        /// </summary>
        public ApproveResultTypeEnum ResultTypeEnum { get; set; }

        /// <summary>
        /// 审批人
        /// </summary>
        public int Signer { get; set; }

        /// <summary>
        /// 审批日期
        /// </summary>
        public DateTime SignTime { get; set; }

        /// <summary>
        /// 激活的环节
        /// </summary>
        public int Stage { get; set; }

        /// <summary>
        /// 员工异动模版编号
        /// </summary>
        public int TemplateID { get; set; }

        /// <summary>
        /// 事件编号
        /// </summary>
        public int TransactionID { get; set; }

        /// <summary>
        /// 审批人
        /// </summary>
        public int UserID { get; set; }

        #endregion 属性

        /// <summary>
        /// Receives the exception or connection error from most failure paths, because the methods
        /// here return false or -1 instead of throwing. Callers read it after a failed result.
        /// Nothing in this class resets it on success, except SubmitToFlow, which copies the
        /// workflow's value whatever it is.
        /// </summary>
        public Exception LastException = null;
        public object FPage;
        /// <summary>
        /// Must be assigned by the caller before SubmitTrans handles a template whose ApproveLevel
        /// is -2, because SubmitToFlow uses it directly and nothing here creates it.
        /// </summary>
        public TelleLia.WorkFlow.eWorkFlow2 WorKFlowClass;

        /// <summary>
        /// Leaves every property at its default. InsertTrans reads UserID and OPName from the
        /// instance as applicant and operator, so set both on an instance built this way before
        /// calling it.
        /// </summary>
        public ChangeInstanceClass()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="APage">页面</param>
        public ChangeInstanceClass(object APage) => FPage = APage;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="TransactionID">员工变动实例编号</param>
        public ChangeInstanceClass(int TransactionID) => LoadTransById(TransactionID);

        /// <summary>
        /// 将型如"2,3,4"的编号列表规范为只含整数的列表
        /// </summary>
        /// <param name="IDList">编号列表</param>
        /// <returns></returns>
        private static string ToIdList(string IDList)
        {
            // Builds a list of integers only, so the caller's IN clause gets bare numbers. For
            // example " 2,'3',x, 4" becomes "2,3,4". A null or empty input gives an empty string,
            // and duplicates and order are kept.
            var ids = new List<int>();
            foreach (string part in (IDList ?? string.Empty).Split(','))
            {
                // Spaces are trimmed before quotes, so a piece such as " '3' " still parses to 3.
                // Pieces that are not whole integers, such as "x" or "3.5", are dropped without
                // error.
                if (int.TryParse(part.Trim().Trim('\''), out int id))
                    ids.Add(id);
            }

            // Joins with plain commas and no spaces, ready to be placed inside "in (...)".
            return string.Join(",", ids);
        }

        /// <summary>
        /// 有效化员工变动记录
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        public void EnableTrans(string IDList)
        {
            // Sets active = 1 on every listed instance whatever its stage or result. The update
            // runs through HrSqlHelper on its own, outside any THRDAL transaction used elsewhere
            // in this class.
            StringBuilder SQLStr = new StringBuilder("update rytransinstances set active = 1 where ");
            SQLStr.AppendFormat(" transactionid in ({0})", ToIdList(IDList));
            DBFun.HrSqlHelper.ExecuteNonQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 提交员工变动记录
        /// </summary>
        /// <param name="TransactionID">员工变动记录编号</param>
        /// <param name="UserID">提交人</param>
        public int SubmitTrans(int TransactionID, int UserID)
        {
            // The return is -1 on any failure, with LastException set on most paths. It is 0 after
            // a normal or automatically approved submit, and the SubmitToFlow result for templates
            // with ApproveLevel -2.
            int functionReturnValue = -1;
            StringBuilder SQLStr;
            // The template is resolved from the transaction, so SelectUpdateChangeSql,
            // SelectUpdateLogSql, TransTableName and ApproveLevel all belong to this instance's
            // template.
            var templateClass = new ChangeTemplateClass();
            templateClass.GetTemplateByTransaction(TransactionID);
            // Snapshot loaded before the stage is reset further down. Its Stage and TemplateID are
            // what build the pending-task code later, so the code uses the stage the record had
            // before submission.
            var changeInstanceClass = new ChangeInstanceClass(TransactionID);

            //20100201当涉及“现任职务”的变动的变动且开启强制编制引擎时判断是否超编
            StringBuilder sql = new StringBuilder(templateClass.SelectUpdateChangeSql);
            // The template query returns A0188 in column 0 and the new values in later columns
            // named Table_Column. Only the first row is used below.
            sql.Append(" and rytransinstances.transactionid =" + TransactionID.ToString());
            THRDAL objConnection = new THRDAL();
            DataTable dt = objConnection.ExecuteWithQuery(sql.ToString()).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // The cast assumes column 0 holds an int A0188. Any other type throws
                // InvalidCastException, and this happens before the try block, so the exception
                // leaves the method.
                int a0188 = (int)dt.Rows[0][0];
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    DataRow row = dt.Rows[0];
                    string columnName = dt.Columns[i].ColumnName.ToUpper();
                    // Only the A01_DEPT_CODE and A01_E0101 columns enter the checks. DEPT_CODE
                    // passes this test but is excluded by the inner test, so only a non-empty
                    // E0101 value starts the headcount check.
                    if (columnName == "A01_DEPT_CODE" || columnName == "A01_E0101")
                    {
                        if (!Convert.IsDBNull(row[i]))
                        {
                            if (row[i].ToString() != "")
                            {
                                if (columnName != "A01_DEPT_CODE")
                                {
                                    HrDictionary dict = new HrDictionary();
                                    // The check runs unless the parameter is exactly "0". A
                                    // missing parameter, returned as null or empty, also runs it.
                                    if (dict.GetParamValueByName("ForceE01Check") != "0")
                                    {
                                        string A0191 = dict.GetParamValueByName("ForceE01CheckA0191");
                                        // An empty parameter falls back to a fixed one-item list.
                                        // Whatever is returned is placed into the IN list as raw
                                        // SQL text.
                                        if (A0191 == null || A0191.Length <= 0)
                                            A0191 = "'1 '";
                                        string sqlTemp = "select count(*) from A01 where E0101 = @E0101 and A0191 in (" + A0191 + ")";
                                        THRCommand cmdTemp = new THRCommand(sqlTemp);
                                        cmdTemp.Parameters.AddWithValue("@E0101", row[i]);
                                        // Counts A01 rows that already hold the target E0101 and
                                        // whose A0191 is in the configured list. This is the
                                        // post's current headcount.
                                        object postHeadcount = objConnection.ExecuteScalar(cmdTemp);
                                        if (postHeadcount != null)
                                        {
                                            // When the employee already holds the target post, the
                                            // move adds no one to that post. The break then leaves
                                            // the column loop and skips the quota test for every
                                            // remaining column.
                                            if (a0188 > 0)
                                            {
                                                // Re-reads A0188 for the transaction instead of
                                                // using the a0188 value read above. A null result
                                                // makes the comparison query end in "A0188 = " with
                                                // nothing after it.
                                                object tmp = objConnection.ExecuteScalar($@"select A0188 from rytransinstances where transactionid ={TransactionID}");
                                                sqlTemp = "select E0101 from A01 where A0188 = " + (tmp != null ? tmp.ToString() : null);
                                                object obj = objConnection.ExecuteScalar(sqlTemp);
                                                if (obj != null && obj.ToString() == row[i].ToString())
                                                {
                                                    break;
                                                }
                                            }

                                            sqlTemp = "select E0107 from E01 where E0101 = @E0101";
                                            cmdTemp = new THRCommand(sqlTemp);
                                            cmdTemp.Parameters.AddWithValue("@E0101", row[i]);
                                            object postQuota = objConnection.ExecuteScalar(cmdTemp);
                                            // With no E01 row, or a null E0107, no quota applies
                                            // and the submit continues.
                                            if (postQuota != null && postQuota != DBNull.Value)
                                            {
                                                // The incoming employee is counted as one more. For
                                                // example, 5 holders with quota 5 gives 6 > 5 and
                                                // rejects the submit, while quota 6 lets it through.
                                                if ((int)postHeadcount + 1 > (int)postQuota)
                                                {
                                                    sqlTemp = "select MC0000 from E01 where E0101 = @E0101";
                                                    cmdTemp = new THRCommand(sqlTemp);
                                                    cmdTemp.Parameters.AddWithValue("@E0101", row[i]);
                                                    // The post's MC0000 is read only to name it in the
                                                    // message. The connection is closed because this
                                                    // return happens before any transaction has started.
                                                    string gwName = objConnection.ExecuteScalar(cmdTemp).ToString();
                                                    objConnection.Close();
                                                    LastException = new Exception("错误：岗位“" + gwName + "”超编！");
                                                    return -1;
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Everything from here to Commit runs on one transaction. Early returns inside the try
            // skip Commit and leave cleanup to the Close in finally, while the catch block rolls
            // back explicitly.
            objConnection.BeginTransaction();
            try
            {
                bool recordExists = false;
                // Rejects the submit when any required column of the template's transaction table
                // is empty for this transaction. CheckNotNullFieldToTrans sets LastException with
                // the field's label.
                if (!CheckNotNullFieldToTrans(objConnection, templateClass.TransTableName, TransactionID))
                {
                    return -1;
                }

                SQLStr = new StringBuilder(templateClass.SelectUpdateChangeSql);
                SQLStr.AppendFormat(" and rytransinstances.transactionid={0}", TransactionID);
                DbDataReader dr = objConnection.ExecuteReader(SQLStr.ToString());
                dr.Read();
                // Column 0 is A0188, so the scan starts at 1. The submit needs at least one
                // changed value that is neither DBNull nor an empty string.
                for (int j = 1; j < dr.FieldCount; j++)
                {
                    object obj = dr[j];
                    if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                    {
                        recordExists = true;
                        break;
                    }
                }

                dr.Close();
                if (!recordExists)
                {
                    LastException = objConnection.LastException;
                    return -1;
                }

                //检查必填项，不能为空
                var dictWebCol = new SortedList();
                SQLStr = new StringBuilder(templateClass.SelectUpdateLogSql);
                SQLStr.AppendFormat(" and rytransinstances.transactionid={0}", TransactionID);
                dr = objConnection.ExecuteReader(SQLStr.ToString());
                dr.Read();
                for (int j = 1; j < dr.FieldCount; j++)
                {
                    object obj = dr[j];
                    if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                    {
                        dictWebCol.Add(dr.GetName(j), obj);
                    }
                }

                dr.Close();

                SQLStr = new StringBuilder(templateClass.SelectInsertRYLeibieSql);
                // Templates without an RYLeibie query have an empty SelectInsertRYLeibieSql and
                // skip this step.
                if (SQLStr.Length != 0)
                {
                    SQLStr.AppendFormat(" and rytransinstances.transactionid={0}", TransactionID);
                    dr = objConnection.ExecuteReader(SQLStr.ToString());
                    dr.Read();
                    for (int j = 1; j < dr.FieldCount; j++)
                    {
                        object obj = dr[j];
                        if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                        {
                            dictWebCol.Add(dr.GetName(j), obj);
                        }
                    }

                    dr.Close();
                }

                // Because SortedList keeps keys sorted, columns of one table are adjacent.
                // WebColumns is therefore queried once per table prefix, for example once for all
                // "A01_..." keys. A key without an underscore makes Substring throw, which the
                // catch turns into -1.
                string tableName = "";
                for (int i = 0; i < dictWebCol.Count; i++)
                {
                    string fieldName = (string)dictWebCol.GetKey(i);
                    if (tableName != fieldName.Substring(0, fieldName.IndexOf("_")))
                    {
                        tableName = fieldName.Substring(0, fieldName.IndexOf("_"));
                        SQLStr = new StringBuilder(" select CONCAT(TableName,'_',colName) from WebColumns where ");
                        SQLStr.AppendFormat("TableName like '{0}'", tableName);
                        // A0188 and RecordID are left out of the required set. Every other column
                        // marked colNull = 0 for that table must be among the collected keys.
                        SQLStr.Append(" and colName <> 'A0188' and colName <> 'RecordID' and colNull = 0 ");
                        foreach (DataRow fields in objConnection.ExecuteWithQuery(SQLStr.ToString()).Tables[0].Rows)
                        {
                            string fieldNames = fields[0].ToString().ToUpper();
                            // The WebColumns name is upper-cased, and SortedList's default
                            // comparer is case-sensitive. A required field therefore counts as
                            // present only when the reader returned its column name in upper case.
                            if (dictWebCol.IndexOfKey(fieldNames) == -1)
                            {
                                HrDBField fld = HrWebColumns.GetFeildByAliasName(fieldNames);
                                DBObject.HrDBTable table = HrWebTables.GetTable(fld.TableName);
                                LastException = new Exception("错误：" + table.TableLabel + "的" + fld.DisplayLabel + "是必填项，不能为空！");
                                return -1;
                            }
                        }
                    }
                }

                // 更新rytransinstances，将stage置0，result置1
                string activeStage = "0";
                // ApproveLevel -2 marks a template handled by the workflow engine. Its instance is
                // parked at stage -2, which CancelTrans excludes, instead of 0.
                if (templateClass.ApproveLevel == -2)
                    activeStage = "-2";

                SQLStr = new StringBuilder("update rytransinstances set stage =" + activeStage + ", result = 1 where ");
                SQLStr.AppendFormat(" transactionid = {0} ", TransactionID);
                // The guard limits the update to records that are still unsubmitted (result 0) and
                // active. A record already submitted, or removed by DeleteTrans, is not reset
                // again.
                SQLStr.Append(" and result = 0 and active = 1  ");
                if (!objConnection.ExecuteNonQuery(SQLStr.ToString()))
                {
                    LastException = objConnection.LastException;
                    return -1;
                }


                // Only non-workflow templates get a pending task here. The code passed to InsertOA
                // ends with the pre-submit stage plus one, so a record at stage 0 produces a task
                // ending in ":1".
                if (templateClass.ApproveLevel != -2)
                {
                    functionReturnValue = 0;
                    string executeUrl = "";
                    executeUrl = "030403:" + changeInstanceClass.TemplateID + ":" + Convert.ToString(changeInstanceClass.Stage + 1);

                    InsertOA(objConnection, TransactionID.ToString(), changeInstanceClass.TemplateID.ToString(), executeUrl);
                    // InsertOA returns nothing, so the connection's LastException is the only sign
                    // that the task insert failed.
                    if (objConnection.LastException != null)
                    {
                        LastException = objConnection.LastException;
                        return -1;
                    }
                }

                objConnection.Commit();
            }
            catch (Exception e)
            {
                LastException = e;
                objConnection.RollBack();
                return -1;
            }
            finally
            {
                objConnection.Close();
            }

            // ApproveLevel 0 means no approval steps. The record is approved immediately when the
            // template has no EnableType, EnableType 1, or EnableType 2 with an enable date on or
            // before today. Otherwise it stays submitted and 0 is returned.
            if (templateClass.ApproveLevel == 0)
            {
                if (!templateClass.EnableType.HasValue
                    || (templateClass.EnableType == 1)
                    || ((templateClass.EnableType == 2)
                    && (templateClass.GetEnableTimeOfTransTable(TransactionID) <= DateTime.Today)))
                {
                    // ApplyDirect true skips ApproveTrans's Active/Result gate and its RySpyj
                    // insert. With ApproveLevel 0 the next stage is always at least 0, so this
                    // call takes the final-approval path.
                    if (!ApproveTrans(TransactionID, UserID, true))
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                    return 0;
            }
            else if (templateClass.ApproveLevel == -2)
            {
                functionReturnValue = SubmitToFlow(templateClass, changeInstanceClass, UserID);   //将FUNCTIONRETURNVALUE赋为Instance的TransactionID
            }

            // For ApproveLevel above 0 this is the 0 set before the pending-task insert.
            return functionReturnValue;
        }

        /// <summary>
        /// 检查必须填写的行记录对应的字段值是否为空
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="tableName"></param>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        private bool CheckNotNullFieldToTrans(MyHRDAL.THRDAL cn, string tableName, int transactionId)
        {
            // Returns true when the table has no required columns besides TransactionID, or when
            // every required value is present. It stops at the first empty one and describes it in
            // LastException.
            bool result = true;
            string sqlString = $@"SELECT ColName FROM WebColumns WHERE tablename='{tableName}' AND colnull=0 AND ColName<>'TransactionID'";
            DbDataReader dr = cn.ExecuteReader(sqlString);
            string selectFieldNameS = string.Empty;
            while (dr.Read())
            {
                // Builds a comma-separated column list, for example "F1,F2,". The trailing comma
                // is removed before the SELECT is built.
                selectFieldNameS += dr[0].ToString() + ",";
            }

            dr.Close();
            if (selectFieldNameS.Length > 0)
            {
                selectFieldNameS = selectFieldNameS.Substring(0, selectFieldNameS.Length - 1);
                sqlString = $@"SELECT {selectFieldNameS} FROM {tableName} WHERE TransactionID={transactionId}";
                // Only row 0 is examined. If the transaction has no row in the table, Rows[0]
                // throws, and SubmitTrans's catch turns that into -1.
                DataSet ds = cn.ExecuteWithQuery(sqlString);
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    object o = ds.Tables[0].Rows[0][i];
                    // DBNull and empty strings both count as missing. A value made only of spaces
                    // has non-zero length and passes.
                    if (Convert.IsDBNull(o) || o.ToString().Length == 0)
                    {
                        result = false;
                        HrDBField fields = HrWebColumns.GetFeild(tableName, ds.Tables[0].Columns[i].ColumnName);
                        DBObject.HrDBTable table = HrWebTables.GetTable(fields.TableName);
                        LastException = new Exception("错误：" + table.TableLabel + "的" + fields.DisplayLabel + "是必填项，不能为空！");
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 将业务实例提交到工作流程中
        /// </summary>
        /// <param name="templateClass"></param>
        /// <param name="changeInstanceClass"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        private int SubmitToFlow(ChangeTemplateClass templateClass, ChangeInstanceClass changeInstanceClass, int UserID)
        {
            int functionReturnValue;
            // The flow title combines the template caption with the employee's ChineseName, loaded
            // through a new Employee for the instance's EmployeeID.
            string FlowTitle = "人员变动-" + templateClass.Caption + "(" + new Employee(changeInstanceClass.EmployeeID).ChineseName + ")";

            WorKFlowClass.BussinessType = "RYYW";
            // Passes the transaction table name, its key column and the instance id so the
            // workflow record can be traced back to this change row. The submit time is formatted
            // as "yyyy-MM-dd HH:mm:ss".
            functionReturnValue = WorKFlowClass.flowApply(FlowTitle, UserID.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "", templateClass.TransTableName, "TransactionID", changeInstanceClass.TransactionID.ToString());
            LastException = WorKFlowClass.LastException;
            return functionReturnValue;
        }

        /// <summary>
        /// 审批通过员工变更记录
        /// </summary>
        /// <param name="TransactionID">通过审批的员工变更记录编号</param>
        public bool ApproveTrans(int TransactionID, int UserID, bool ApplyDirect)
        {
            // Returns false when the gate below fails, without touching LastException. Otherwise
            // it returns the result of the last stage update, or false after a rollback.
            bool functionReturnValue = false;

            //首先，检查该员工变更记录是否可被入档
            var changeClass = new ChangeInstanceClass(TransactionID);
            this.Applyer = changeClass.Applyer; //在前台需要获取训练记录的申请人信息
            // The non-short-circuit operators evaluate every part. The record qualifies when it is
            // active and still in Signing, or when ApplyDirect forces the approval regardless of
            // its state.
            if ((changeClass.Active != 0 & changeClass.Result == ApproveResultTypeEnum.Signing) | ApplyDirect)
            {
                // The stage being signed now is one past the stored stage. A record at stage 0 is
                // signed as stage 1.
                int iStage = changeClass.Stage + 1;
                MyHRDAL.THRDAL cn = new MyHRDAL.THRDAL();
                cn.BeginTransaction();

                //如果是ApproveDirectly这面的审批方式，需要在RYSpyj中插入一条审批记录
                if (!ApplyDirect)
                {
                    string sqlStr = "select count(*) from RySpyj where TransactionID=" + TransactionID.ToString() + " and stage=" + iStage.ToString();
                    // The count check keeps a repeated approval of the same stage from adding a
                    // second RySpyj row for it.
                    if (int.Parse((cn.ExecuteScalar(sqlStr)).ToString()) <= 0)
                    {
                        sqlStr = "insert into ryspyj(TransactionID,signer,signtime,spyj,stage) values(" + TransactionID.ToString() + "," + UserID.ToString() + ",getdate(),''," + iStage.ToString() + ")";
                        cn.ExecuteNonQuery(sqlStr);
                    }

                    if (cn.LastException != null)
                    {
                        cn.RollBack();
                        cn.Close();
                        LastException = cn.LastException;
                        return false;
                    }
                }

                var templateClass = new ChangeTemplateClass();
                templateClass.GetTemplateByTransaction(TransactionID);

                //更新员工变动实例
                ApproveResultTypeEnum result = ApproveResultTypeEnum.Signing;
                ResultTypeEnum = ApproveResultTypeEnum.Signing;
                // For example, with ApproveLevel 3: stage 1 gives iStage 2, which stays Signing,
                // while stage 2 gives iStage 3, which is final. iStage is clamped to ApproveLevel,
                // so it never exceeds the template's last level.
                if (iStage >= templateClass.ApproveLevel)
                {
                    iStage = templateClass.ApproveLevel;
                    result = ApproveResultTypeEnum.Approved;
                    ResultTypeEnum = ApproveResultTypeEnum.Approved;
                }

                // Signer and sign time are updated at every step, but Result is written only at
                // the final step. Intermediate approvals leave the record in its current result.
                var sql = new StringBuilder(" update RyTransInstances  set signtime = getdate()");
                sql.AppendFormat(", signer={0}", UserID);
                if (result == ApproveResultTypeEnum.Approved)
                {
                    sql.AppendFormat(", Result = {0}", (int)result);
                }

                sql.AppendFormat(" where transactionid ={0}", TransactionID);
                functionReturnValue = cn.ExecuteNonQuery(sql.ToString());
                if (cn.LastException != null)
                {
                    cn.RollBack();
                    cn.Close();
                    LastException = cn.LastException;
                    return false;
                }

                // 如果审批通过，需向相关表插入记录
                if (result == ApproveResultTypeEnum.Approved)
                {
                    // The employee data is applied inside the same transaction as the instance
                    // update. If it fails, the rollback also undoes the signer and result changes
                    // above.
                    if (!UpdateTransAndInsLog(cn, changeClass, templateClass))
                    {
                        LastException = cn.LastException;
                        cn.RollBack();
                        cn.Close();
                        return false;
                    }
                }

                // The stage is written after the data is applied, so a failed apply never leaves
                // the record showing the final stage.
                string updateRYTransInstancesStr = "update RyTransInstances  set stage=" + iStage.ToString() + "  where transactionid =" + TransactionID.ToString();
                functionReturnValue = cn.ExecuteNonQuery(updateRYTransInstancesStr);
                if (cn.LastException != null)
                {
                    cn.RollBack();
                    cn.Close();
                    LastException = cn.LastException;
                    return false;
                }

                //更新待办
                DeleteOA(cn, TransactionID.ToString(), templateClass.TemplateID.ToString(), "030403:" + templateClass.TemplateID + ":" + iStage);

                // Only non-final steps hand a task to the next stage, with a code ending in iStage
                // + 1.
                if (result != ApproveResultTypeEnum.Approved)
                {
                    //如果不是最后一审批者，需要插入代办给下一级
                    InsertOA(cn, TransactionID.ToString(), templateClass.TemplateID.ToString(), "030403:" + templateClass.TemplateID + ":" + Convert.ToString(iStage + 1));
                }

                // DeleteOA and InsertOA report errors only through the connection, so this single
                // check covers both.
                if (cn.LastException != null)
                {
                    cn.RollBack();
                    cn.Close();
                    LastException = cn.LastException;
                    return false;
                }

                cn.Commit();
                cn.Close();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 审批通过员工变更记录 -1
        /// </summary>
        /// <param name="TransactionID">通过审批的员工变更记录编号</param>
        public bool Approve1(int TransactionID, int UserID, bool ApplyDirect)
        {
            // Follows the same gate and stage arithmetic as ApproveTrans. The final step marks
            // Approved1 instead and never calls UpdateTransAndInsLog, so A01 and the sub-tables
            // stay unchanged.
            bool functionReturnValue = false;

            //首先，检查该员工变更记录是否可被入档
            var changeClass = new ChangeInstanceClass(TransactionID);
            if ((changeClass.Active != 0 & changeClass.Result == ApproveResultTypeEnum.Signing) | ApplyDirect)
            {
                int iStage = changeClass.Stage + 1;
                MyHRDAL.THRDAL cn = new MyHRDAL.THRDAL();
                cn.BeginTransaction();

                //如果是ApproveDirectly这面的审批方式，需要在RYSpyj中插入一条审批记录
                if (!ApplyDirect)
                {
                    string sqlStr = "select count(*) from ryspyj where TransactionID=" + TransactionID.ToString() + " and stage=" + iStage.ToString();
                    if (int.Parse((cn.ExecuteScalar(sqlStr)).ToString()) <= 0)
                    {
                        sqlStr = "insert into ryspyj(TransactionID,signer,signtime,spyj,stage) values(" + TransactionID.ToString() + "," + UserID.ToString() + ",getdate(),''," + iStage.ToString() + ")";
                        cn.ExecuteNonQuery(sqlStr);
                    }

                    if (cn.LastException != null)
                    {
                        cn.RollBack();
                        cn.Close();
                        LastException = cn.LastException;
                        return false;
                    }
                }

                var templateClass = new ChangeTemplateClass();
                templateClass.GetTemplateByTransaction(TransactionID);

                //更新员工变动实例
                ApproveResultTypeEnum result = ApproveResultTypeEnum.Signing;
                // With ApproveLevel 2 and stored stage 1, iStage is 2, which clamps to 2 and sets
                // Result to Approved1.
                if (iStage >= templateClass.ApproveLevel)
                {
                    iStage = templateClass.ApproveLevel;
                    result = ApproveResultTypeEnum.Approved1;
                }

                var sql = new StringBuilder(" update rytransinstances  set signtime = getdate()");
                sql.AppendFormat(", signer={0}", UserID);
                if (result == ApproveResultTypeEnum.Approved1)
                {
                    sql.AppendFormat(", Result = {0}", (int)result);
                }

                sql.AppendFormat(" where transactionid ={0}", TransactionID);
                functionReturnValue = cn.ExecuteNonQuery(sql.ToString());

                string updateRYTransInstancesStr = "update rytransinstances  set stage=" + iStage.ToString() + "  where transactionid =" + TransactionID.ToString();
                functionReturnValue = cn.ExecuteNonQuery(updateRYTransInstancesStr);

                //更新待办
                DeleteOA(cn, TransactionID.ToString(), templateClass.TemplateID.ToString(), "030403:" + templateClass.TemplateID + ":" + iStage);

                if (result != ApproveResultTypeEnum.Approved1)
                {
                    //如果不是最后一审批者，需要插入代办给下一级
                    InsertOA(cn, TransactionID.ToString(), templateClass.TemplateID.ToString(), "030403:" + templateClass.TemplateID + ":" + Convert.ToString(iStage + 1));
                }

                // This is the only error check after the RySpyj step. Failures in the two updates
                // and the OA calls are all detected here, before commit.
                if (cn.LastException != null)
                {
                    cn.RollBack();
                    cn.Close();
                    LastException = cn.LastException;
                    return false;
                }

                cn.Commit();
                cn.Close();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 拒绝员工变更记录
        /// </summary>
        /// <param name="TransactionID">通过审批的员工变更记录编号</param>
        /// <returns></returns>
        public bool Approve2(int TransactionID, int UserID, bool ApplyDirect)
        {
            // Writes Result 2 and the sign time without checking Active or the current result and
            // without changing stage or signer. It then runs UpdateTransAndInsLog in the same
            // transaction, so the employee data is written as it is on final approval in
            // ApproveTrans.
            bool functionReturnValue = false;

            //首先，检查该员工变更记录是否可被入档
            var changeClass = new ChangeInstanceClass(TransactionID);

            var templateClass = new ChangeTemplateClass();
            templateClass.GetTemplateByTransaction(TransactionID);

            // 更新员工变动实例
            var sql = new StringBuilder(" update rytransinstances  set signtime = getdate()");
            sql.AppendFormat(", Result = 2");
            sql.AppendFormat(" where transactionid ={0}", TransactionID);

            var cn = new MyHRDAL.THRDAL();
            cn.BeginTransaction();
            functionReturnValue = cn.ExecuteNonQuery(sql.ToString());

            // When UpdateTransAndInsLog fails it has already put its exception in LastException.
            // This branch only rolls back and closes.
            if (!UpdateTransAndInsLog(cn, changeClass, templateClass))
            {
                cn.RollBack();
                cn.Close();
                return false;
            }
            else
            {
                functionReturnValue = true;
            }

            if (cn.LastException != null)
            {
                cn.RollBack();
                cn.Close();
                LastException = cn.LastException;
                return false;
            }

            cn.Commit();
            cn.Close();

            return functionReturnValue;
        }

        /// <summary>
        /// 批量更新异动
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        /// <param name="UpdateExp">更新语句表达式</param>
        /// <param name="TableName">更新的表民</param>
        /// <remarks></remarks>
        public void BatchUpdates(string IDList, string UpdateExp, string TableName)
        {
            StringBuilder SQLExp = new StringBuilder(" update ");
            SQLExp.Append(TableName);
            SQLExp.Append(" set ");
            SQLExp.Append(UpdateExp);
            SQLExp.Append(" where ");
            SQLExp.Append("");
        }

        /// <summary>
        /// 取消员工变动记录
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        public void CancelTrans(string IDList)
        {
            // Returns listed records to unsubmitted state (result 0, stage 0). Records with result
            // 2 or 3, and workflow records parked at stage -2, are left as they are.
            StringBuilder SQLStr = new StringBuilder("update rytransinstances set result = 0, stage =0 where ");
            SQLStr.AppendFormat(" transactionid in ({0})", ToIdList(IDList));
            SQLStr.Append(" and result <>2 and result<>3 ");
            SQLStr.Append(" and Stage<>-2");
            DBFun.HrSqlHelper.ExecuteNonQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 有生效时间的异动在提交后，重新编辑申请时取消
        /// </summary>
        /// <param name="transactionId"></param>
        /// <param name="transTableName"></param>
        public static void CancelTransInApplyTime(int transactionId, string transTableName)
        {
            // Acts only while the record is still in Signing. Otherwise it returns without changes
            // or errors.
            ChangeInstanceClass change = new ChangeInstanceClass(transactionId);
            if (change.Result != ApproveResultTypeEnum.Signing)
                return;
            MyHRDAL.THRDAL cn = new MyHRDAL.THRDAL();
            string sqlStr = "Update rytransinstances Set result=0,stage=0 Where TransactionId=@TransactionId";
            MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand(sqlStr);
            cmd.Parameters.Add("@TransactionId", SqlDbType.Int).Value = transactionId;
            // A failed reset throws a new Exception carrying only the connection error's message.
            if (!cn.ExecuteNonQuery(cmd))
            {
                throw new Exception(cn.LastException.Message);
            }

            // Runs after the reset on a separate call, outside any shared transaction. It removes
            // the workflow record linked to this transaction table row.
            FlowExeMain.DeleteWithFlowOnApprove(transTableName, transactionId.ToString());
        }

        /// <summary>
        /// 删除员工变动记录
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        public void DeleteTrans(string IDList)
        {
            // Deactivates without deleting. SubmitTrans and RejectTrans require active = 1, and
            // ApproveTrans requires it unless ApplyDirect is set.
            StringBuilder SQLStr = new StringBuilder("update rytransinstances set active = 0 where ");
            SQLStr.AppendFormat(" transactionid in ({0})", ToIdList(IDList));
            DBFun.HrSqlHelper.ExecuteNonQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 删除工作流程待办
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="TransID"></param>
        /// <param name="TemplateID"></param>
        /// <param name="ActiveStage"></param>
        private void DeleteOA(MyHRDAL.THRDAL cn, string TransID, string TemplateID, string ActiveStage)
        {
            // OAInfoService may not exist, so its presence is tested with a query suited to the
            // configured DBType. When the table is absent the method does nothing.
            string sqlStr = "";
            //search if OAInfoService table exists
            if (MyHRDAL.THRDAL.DBType == DBType.MySql)
            {
                sqlStr = "select count(1) from information_schema.`TABLES` where Table_Schema=DATABASE() AND TABLE_NAME='OAInfoService' and TABLE_TYPE='BASE TABLE';";
            }
            else if (MyHRDAL.THRDAL.DBType == DBType.SQLite)
            {
                sqlStr = "select count(1) from sysobjects where name='OAInfoService';";
            }
            else
            {
                sqlStr = "select count(*) from dbo.sysobjects where id = object_id(N'[dbo].[OAInfoService]') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
            }

            if (int.Parse((cn.ExecuteScalar(sqlStr)).ToString()) >= 1)
            {
                // ActiveStage here is the whole task code, matched against the Stage column.
                // Matching rows get Flag 3, while InsertOA writes Flag 1.
                sqlStr = "update oainfoservice set Flag=3 where TransID=" + TransID + " and Template='" + TemplateID + "' and Stage='" + ActiveStage + "'";
                cn.ExecuteNonQuery(sqlStr);
            }
        }

        /// <summary>
        /// 初始化对象实例
        /// </summary>
        /// <param name="dr">知道一条记录的数据行</param>
        /// <param name="obj">要初始化的对象实例</param>
        private void InitObject(DbDataReader dr, ChangeInstanceClass obj)
        {
            // Ordinals must follow the column order of the SELECT in LoadTransById. Stage, Result
            // and active are read as Int16, and the typed getters throw if the stored types
            // differ.
            obj.Stage = dr.GetInt16(0);
            obj.Result = (ApproveResultTypeEnum)dr.GetInt16(1);
            // ApplyTime, SignTime and signer may be null and keep their defaults then. NoticeCode,
            // TemplateID, A0188, applyer, active and TransactionID are read without a null check,
            // so a null there throws.
            if (!Convert.IsDBNull(dr[2]))
            {
                obj.ApplyTime = dr.GetDateTime(2);
            }

            if (!Convert.IsDBNull(dr[3]))
            {
                obj.SignTime = dr.GetDateTime(3);
            }

            obj.NoticeCode = dr.GetString(4);
            obj.TemplateID = dr.GetInt32(5);
            // The A0188 column is stored in EmployeeID.
            obj.EmployeeID = dr.GetInt32(6);
            if (!Convert.IsDBNull(dr[7]))
            {
                obj.Signer = dr.GetInt32(7);
            }

            obj.Applyer = dr.GetInt32(8);
            obj.Active = (DataStatEnum)dr.GetInt16(9);
            obj.TransactionID = dr.GetInt32(10);
        }

        private string GetEmpFilter(string PrimaryTable, string A0188)
        {
            MyHRDAL.THRDAL conn = new MyHRDAL.THRDAL();
            HrUserFun UserFun = new HrUserFun(int.Parse(A0188), THRDAL.GetConnectString2());
            // Restricts PrimaryTable rows to employees whose A01 record satisfies the data filter
            // of the user identified by A0188, for example " rytransinstances.A0188 in (select
            // A0188 from A01 where <filter>) ".
            string tempSql = " " + PrimaryTable + ".A0188 in (select A0188 from A01 where  " + UserFun.GetTableFilterSql("A01", "") + ") ";
            return tempSql;
        }

        /// <summary>
        /// 插入员工变动记录
        /// </summary>
        /// <param name="TemplateID">使用的模板编号</param>
        /// <param name="IDList">型如"2,3,4"的人员编号数组字符串</param>
        public string InsertTrans(int TemplateID, string IDList)
        {
            // Unlike ToIdList, int.Parse throws FormatException on any blank or non-numeric piece,
            // so "2,,3" or an empty IDList stops the method before any insert.
            var empList = new List<int>();
            IDList.Split(",").ToList().ForEach(t =>
              {
                  empList.Add(int.Parse(t));
              });

            StringBuilder newTransIDListStr = new StringBuilder();
            var objTransactionTemplate = new ChangeTemplateClass(TemplateID, ChangeFieldTypeEnum.None);
            string selectStr = objTransactionTemplate.SelectBeforeSql;
            foreach (HrDBField fd in HrWebColumns.GetFeildList("A01"))
            {
                if (fd.IsEncrypt)
                {
                    // A field flagged IsEncrypt is wrapped in dbo.d(...) in the select. The match
                    // needs a space on each side of the column name in SelectBeforeSql.
                    selectStr = selectStr.Replace(" " + fd.ColName + " ", " dbo.d(" + fd.ColName + ") ");
                }
            }

            selectStr += " where A0188 in (" + string.Join(",", empList) + ")";

            string insertStr = objTransactionTemplate.InsertSql;
            string[] desTableFields = objTransactionTemplate.InsertFields.Split(',');
            int initialStage = objTransactionTemplate.InitialStage;
            string desTableName = objTransactionTemplate.TransTableName;
            string noticeCode = objTransactionTemplate.NoticeCode;

            // Two connections are used because cn keeps a reader open while cnInsTrans runs the
            // inserts for each row read.
            MyHRDAL.THRDAL cn = new MyHRDAL.THRDAL();
            var cnInsTrans = new MyHRDAL.THRDAL();
            int i = 0;
            DbDataReader dr = cn.ExecuteReader(selectStr);
            while (dr.Read())
            {
                // Each employee row read creates one instance at the template's initial stage with
                // result 0. SCOPE_IDENTITY returns the new TransactionID. These inserts are not
                // wrapped in a transaction, so rows inserted before a later failure remain.
                string sqlStr = "INSERT INTO RYTransInstances(Stage,Result,ApplyTime,SignTime,NoticeCode,TemplateID,applyer,signer,a0188,OPName) VALUES(@Stage,0,getdate(),null,@NoticeCode,@TemplateID,@Applyer,null,@A0188,@OPName);SELECT SCOPE_IDENTITY()";
                MyHRDAL.THRCommand cmdIns = new MyHRDAL.THRCommand(sqlStr);
                cmdIns.Parameters.Add("@Stage", SqlDbType.SmallInt).Value = initialStage;
                cmdIns.Parameters.Add("@NoticeCode", SqlDbType.VarChar, 30).Value = noticeCode;
                cmdIns.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
                cmdIns.Parameters.Add("@Applyer", SqlDbType.Int).Value = UserID;
                cmdIns.Parameters.Add("@A0188", SqlDbType.Int).Value = int.Parse(dr["a0188"].ToString());
                cmdIns.Parameters.Add("@OPName", SqlDbType.VarChar, 100).Value = OPName ?? string.Empty;
                string newID = cnInsTrans.ExecuteScalar(cmdIns).ToString();
                // Builds the returned list, for example "101,102" for two employees.
                if (i != 0)
                {
                    newTransIDListStr.Append(",");
                }

                i++;
                newTransIDListStr.Append(newID);

                //插入变动表相关数据
                THRCommand cmdInsert = new THRCommand();
                THRCommand cmdUpdate = new THRCommand();
                string rowInsertStr = insertStr;
                string updateStr = string.Empty;
                foreach (string desField in desTableFields)
                {
                    string fdname = desField.Trim();
                    // Each source field is paired with the next-numbered field of the same table.
                    // For example, with table "Tab" the field "Tab7" pairs with "Tab8". A field
                    // whose suffix is not an integer makes int.Parse throw.
                    string fieldName = desTableName + Convert.ToString(int.Parse(fdname.Replace(desTableName, "")) + 1);

                    //加密
                    HrDBField fd = HrWebColumns.GetFeild(desTableName, fdname);
                    bool isChar = DataType.IsChar(fd.ColType);
                    bool isDate = DataType.IsDate(fd.ColType);
                    if (isChar | isDate | fd.IsEncrypt)
                    {
                        // Character and date placeholders appear quoted in InsertSql and are
                        // unquoted so the parameter binds as a value. Encrypted fields become
                        // dbo.e(@field). Replace changes every occurrence of the placeholder text.
                        rowInsertStr = rowInsertStr.Replace(isChar | isDate ? "'@" + fdname + "'" : "@" + fdname, fd.IsEncrypt ? "dbo.e(@" + fdname + ")" : "@" + fdname);
                    }

                    if (Convert.IsDBNull(dr[fdname]))
                    {
                        cmdInsert.Parameters.AddWithValue("@" + fdname, System.DBNull.Value);
                    }
                    else
                    {
                        cmdInsert.Parameters.AddWithValue("@" + fdname, dr[fdname]);
                    }

                    // When HrRegex.IsWholeMatch finds the paired field absent from the insert
                    // text, it is queued for an UPDATE that sets it to the same source value. The
                    // next-numbered field then starts equal to its source field.
                    if (!HrRegex.IsWholeMatch(insertStr, fieldName))
                    {
                        updateStr += fieldName + "=@" + fieldName + ",";
                        cmdUpdate.Parameters.AddWithValue("@" + fieldName, dr[fdname]);
                    }
                }

                // The TransactionID placeholder is unquoted and bound to the new instance id,
                // linking the transaction-table row to the instance just created.
                rowInsertStr = rowInsertStr.Replace("'@TransactionID'", "@TransactionID");
                cmdInsert.Parameters.Add("@TransactionID", SqlDbType.Int).Value = newID;
                cmdInsert.CommandText = rowInsertStr;
                // A failed insert throws the connection's exception. The instance row created for
                // that employee stays in place.
                if (!cnInsTrans.ExecuteNonQuery(cmdInsert))
                {
                    throw cnInsTrans.LastException;
                }

                if (updateStr.Length > 0)
                {
                    // Drops the trailing comma, for example "Tab8=@Tab8," becomes "Tab8=@Tab8",
                    // before the statement is limited to the new TransactionID.
                    updateStr = "update " + desTableName + " set " + updateStr.Substring(0, updateStr.Length - 1) + " where TransactionID=@TransactionID";
                    cmdUpdate.Parameters.Add("@TransactionID", SqlDbType.Int).Value = newID;
                    cmdUpdate.CommandText = updateStr;
                    if (!cnInsTrans.ExecuteNonQuery(cmdUpdate))
                    {
                        throw cnInsTrans.LastException;
                    }
                }
            }

            dr.Close();
            cn.Close();
            cnInsTrans.Close();

            // Empty when the select matched no employees.
            return newTransIDListStr.ToString();
        }

        /// <summary>
        /// 插入工作流程待办
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="TransID"></param>
        /// <param name="TemplateID"></param>
        /// <param name="ActiveStage"></param>
        private void InsertOA(MyHRDAL.THRDAL cn, string TransID, string TemplateID, string ActiveStage)
        {
            string sqlStr = "";
            string A0188 = "";
            string title = "";
            string Func_Url = "";

            //判断表是否存在
            if (MyHRDAL.THRDAL.DBType == DBType.MySql)
            {
                sqlStr = "select count(1) from information_schema.`TABLES` where Table_Schema=DATABASE() AND TABLE_NAME='OAInfoService' and TABLE_TYPE='BASE TABLE';";
            }
            else if (MyHRDAL.THRDAL.DBType == DBType.SQLite)
            {
                sqlStr = "select count(1) from sysobjects where name='OAInfoService';";
            }
            else
            {
                sqlStr = "select count(*) from dbo.sysobjects where id = object_id(N'[dbo].[OAInfoService]') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
            }

            // As in DeleteOA, nothing is written when OAInfoService does not exist.
            if (int.Parse((cn.ExecuteScalar(sqlStr)).ToString()) >= 1)

            {
                // The task's title and URL come from the WebFuncFrame row whose Func_Code equals
                // the task code. Without such a row both stay empty strings.
                sqlStr = "select Isnull(Func_Name,'') Func_Name,isnull(Func_Url,'') Func_Url from WebFuncFrame where Func_Code='" + ActiveStage + "'";
                DbDataReader dr = cn.ExecuteReader(sqlStr);
                if (dr.Read())
                {
                    title = dr["Func_Name"].ToString();
                    Func_Url = dr["Func_Url"].ToString();
                }

                dr.Close();
                // Candidates are all users whose actors are assigned the function with this task
                // code, listed once each.
                sqlStr = "select distinct A0188 from WebActorAssign where ActorID in (select ActorID from WebFunAssign where Func_Code = '" + ActiveStage + "')";

                foreach (DataRowView dr1 in cn.ExecuteWithQuery(sqlStr).Tables[0].DefaultView)
                {
                    A0188 = dr1["A0188"].ToString();
                    HrUserFun UserFun = new TelleLia.Pub.HrUserFun(int.Parse(A0188), THRDAL.GetConnectString2());
                    string FilterClause = GetEmpFilter("rytransinstances", A0188);
                    sqlStr = "select count(*) from rytransinstances where TransactionID=" + TransID + "  and " + FilterClause;

                    // A user receives the task only if the instance falls inside that user's
                    // employee filter.
                    if (int.Parse((cn.ExecuteScalar(sqlStr)).ToString()) > 0)
                    {
                        sqlStr = "insert into OAInfoService (TransID,Template,Stage,Flag,Signer,Title,Func_Url) values (" + TransID + ",'" + TemplateID + "','" + ActiveStage + "',1," + A0188 + ",@Title,@Func_Url)";
                        MyHRDAL.THRCommand cmdOA = new MyHRDAL.THRCommand(sqlStr);
                        cmdOA.Parameters.AddWithValue("@Title", title);
                        cmdOA.Parameters.AddWithValue("@Func_Url", Func_Url);
                        cn.ExecuteNonQuery(cmdOA);
                        // Stops at the first qualifying user, so at most one OAInfoService row is
                        // inserted per call.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 将记录加入指定的记录集对象中
        /// </summary>
        /// <param name="TransactionID">要加载的记录所对应的记录编号</param>
        public void LoadTransById(int TransactionID)
        {
            var SQLStr = new StringBuilder("SELECT Stage, Result, ApplyTime, SignTime, NoticeCode, TemplateID, A0188, signer, applyer, active, TransactionID FROM  RYTransInstances");
            SQLStr.Append(" where TransactionID = @TransactionID");
            MyHRDAL.THRCommand cmd = new MyHRDAL.THRCommand(SQLStr.ToString());
            cmd.Parameters.AddWithValue("@TransactionID", TransactionID);
            MyHRDAL.THRDAL conn = new MyHRDAL.THRDAL();
            DbDataReader dr = conn.ExecuteReader(cmd);
            // When no row matches, every property keeps its default, so the caller sees
            // TransactionID 0 and Stage 0.
            while (dr.Read())
            {
                InitObject(dr, this);
            }

            dr.Close();
            conn.Close();
        }

        /// <summary>
        /// 拒绝员工变动记录
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        public void RejectTrans(string IDList, int UserID)
        {
            // Marks listed active records as result 3 and stamps signer and sign time. Stage and
            // OAInfoService tasks are not changed here.
            StringBuilder SQLStr = new StringBuilder("update rytransinstances set result = 3, signtime= getdate() ");
            SQLStr.AppendFormat(", signer = {0}", UserID);
            SQLStr.AppendFormat(" where transactionid in ({0}) and active = 1", ToIdList(IDList));
            DBFun.HrSqlHelper.ExecuteNonQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 删除员工变动记录,这里物理删除
        /// </summary>
        /// <param name="IDList">型如"2,3,4"的员工变动记录数组字符串</param>
        public void RemoveTrans(string IDList)
        {
            // Deletes only the instance rows. Transaction-table rows, RySpyj entries and
            // OAInfoService tasks for these ids are not touched by this statement.
            StringBuilder SQLStr = new StringBuilder("delete from rytransinstances where ");
            SQLStr.AppendFormat(" TransactionID in ({0})", ToIdList(IDList));
            DBFun.HrSqlHelper.ExecuteNonQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 发送通知短信
        /// </summary>
        /// <param name="ATransactionID"></param>
        /// <param name="iSender"></param>
        /// <returns></returns>
        public bool SendPassMessage(int ATransactionID, int iSender)
        {
            // The join needs a matching template and A01 row. If either is missing, no message is
            // sent and true is still returned.
            string selectStr = "select RYTransTemplates.Caption,A01.A0101,RYTransInstances.Applyer,rytransinstances.stage,RYTransInstances.TemplateID from RYTransInstances inner join RYTransTemplates on RYTransTemplates.TemplateID=RYTransInstances.TemplateID inner join A01 on RYTransInstances.A0188=A01.A0188 where RYTransInstances.TransactionID=" + ATransactionID.ToString();
            THRDAL conn = new THRDAL();
            System.Data.Common.DbDataReader dr = conn.ExecuteReader(selectStr);
            while (dr.Read())
            {
                // For example "Name Caption(2级审批) 被通过并生效" for an instance whose stored stage is 2.
                // The text is sent from iSender to the applicant.
                string Msg = dr["A0101"].ToString() + " " + dr["Caption"].ToString() + "(" + dr["stage"].ToString() + "级审批) 被通过并生效";
                HrMessage Message = new HrMessage(THRDAL.GetConnectString2());
                Message.SendMsg(iSender, dr["Applyer"].ToString(), Msg, Msg);
            }

            dr.Close();
            conn.Close();
            return true;
        }

        /// <summary>
        /// 员工变动 发送短信给 申请人，并设置指定短信给其他人      
        /// </summary>
        /// <param name="ATransactionID"></param>
        /// <param name="iSender"></param>
        /// <param name="iApplyer"></param>
        /// <returns></returns>
        public bool SendPassMessage(int ATransactionID, int iSender, int iApplyer)
        {
            string AConnStr = THRDAL.GetConnectString2();
            string selectStr;
            string msg = "";
            string templateId = "";
            string A0101 = "";
            string caption = "";
            string stage = "";

            //给申请人
            selectStr = "select RYTransTemplates.Caption,A01.A0101,RYTransInstances.Applyer,rytransinstances.stage,RYTransInstances.TemplateID from RYTransInstances inner join RYTransTemplates on RYTransTemplates.TemplateID=RYTransInstances.TemplateID inner join A01 on RYTransInstances.A0188=A01.A0188 where RYTransInstances.TransactionID=@TransactionID";
            THRDAL conn = new THRDAL(AConnStr);
            THRCommand cmd = new THRCommand(selectStr);
            // Binds the id as its string form. The hint lookup below binds numeric values instead.
            cmd.Parameters.AddWithValue("@TransactionID", ATransactionID.ToString());
            System.Data.Common.DbDataReader dr = conn.ExecuteReader(cmd);
            while (dr.Read())
            {
                templateId = dr["TemplateID"].ToString();
                A0101 = dr["A0101"].ToString();
                caption = dr["Caption"].ToString();
                // The last row read supplies the name, caption, stage and template id reused for
                // the extra recipients below.
                stage = dr["Stage"].ToString();
                msg = dr["A0101"]?.ToString() + " " + dr["Caption"]?.ToString() + "(" + dr["stage"]?.ToString() + "级审批) 被通过并生效";
                HrMessage Message = new HrMessage(AConnStr);
                Message.SendMsg(iSender, dr["Applyer"].ToString(), msg, msg);
            }

            dr.Close();
            conn.Close();

            //发送其他指定人员
            if (templateId.Length > 0)
            {
                selectStr = "select count(*) from sysobjects where name='rytranstemplateshint' and Type='U'";
                if (int.Parse(conn.ExecuteScalar(selectStr).ToString()) > 0)
                {
                    string HintA0188 = "";
                    string HintMessage = "";
                    selectStr = "select isnull(HintA0188,'') HintA0188,isnull(HintMessage,'') HintMessage from rytranstemplateshint where TemplateID=@TemplateID and A0188=@A0188";
                    cmd = new MyHRDAL.THRCommand(selectStr);
                    cmd.Parameters.AddWithValue("@TemplateID", int.Parse(templateId));
                    cmd.Parameters.AddWithValue("@A0188", iApplyer);
                    dr = conn.ExecuteReader(cmd);
                    // When several hint rows match the template and iApplyer, the last one read
                    // wins.
                    while (dr.Read())
                    {
                        HintA0188 = dr["HintA0188"].ToString();
                        HintMessage = dr["HintMessage"].ToString();
                    }

                    dr.Close();
                    if (HintA0188 != "")
                    {
                        // A blank hint message falls back to the text sent to the applicant.
                        if (HintMessage.Trim() == "")
                            HintMessage = msg;
                        // HintA0188 is a comma-separated list, and blank entries are skipped. Each
                        // recipient receives the standard text as the third argument and the hint
                        // message as the fourth.
                        string[] sArray = HintA0188.Split(',');
                        foreach (string i in sArray)
                        {
                            if (i.Trim() != "")
                            {
                                msg = A0101 + " " + caption + "(" + stage + "级审批) 被通过并生效";
                                HrMessage Message = new HrMessage(AConnStr);
                                Message.SendMsg(iSender, i, msg, HintMessage);
                            }
                        }
                    }
                }
            }

            return true;
        }

        public bool SendPassMessage1(int ATransactionID, int AUserID)
        {
            // Same join and recipient as SendPassMessage, sent from AUserID, with text ending in
            // "被通过未生效".
            string selectStr = "select RYTransTemplates.Caption,A01.A0101,RYTransInstances.Applyer,rytransinstances.stage from RYTransInstances inner join RYTransTemplates on RYTransTemplates.TemplateID=RYTransInstances.TemplateID inner join A01 on RYTransInstances.A0188=A01.A0188 where RYTransInstances.TransactionID=" + ATransactionID.ToString();
            string msg;
            THRDAL conn = new THRDAL();
            System.Data.Common.DbDataReader dr = conn.ExecuteReader(selectStr);
            while (dr.Read())
            {
                msg = dr["A0101"]?.ToString() + " " + dr["Caption"]?.ToString() + "(" + dr["stage"]?.ToString() + "级审批) 被通过未生效";
                HrMessage Message = new HrMessage(THRDAL.GetConnectString2());
                Message.SendMsg(AUserID, dr["Applyer"].ToString(), msg, msg);
            }

            dr.Close();
            conn.Close();
            return true;
        }

        public bool SendRejectMessage(string ATransactionID, int AUserID)
        {

            string msg = "";

            //给申请人
            string selectStr = "select RYTransTemplates.Caption,A01.A0101,RYTransInstances.Applyer from RYTransInstances inner join RYTransTemplates on RYTransTemplates.TemplateID=RYTransInstances.TemplateID inner join A01 on RYTransInstances.A0188=A01.A0188 where RYTransInstances.TransactionID in (" + ToIdList(ATransactionID) + ")";
            THRDAL conn = new THRDAL();
            System.Data.Common.DbDataReader dr = conn.ExecuteReader(selectStr);
            while (dr.Read())
            {
                msg = dr["A0101"].ToString() + " " + dr["Caption"].ToString() + " 被拒绝";
                HrMessage Message = new HrMessage(THRDAL.GetConnectString2());
                Message.SendMsg(AUserID, dr["Applyer"].ToString(), msg, msg);
            }

            dr.Close();
            conn.Close();
            return true;
        }

        /// <summary>
        /// 更新变动表并在变动记录中插入新的记录
        /// </summary>
        /// <param name="objDataAccess">数据访问对象</param>
        /// <param name="changeInstanceClass">变动纪录对象</param>
        /// <param name="templateClass">变动模板对象</param>
        public bool UpdateTransAndInsLog(MyHRDAL.THRDAL objDataAccess, ChangeInstanceClass changeInstanceClass, ChangeTemplateClass templateClass)
        {
            // Filters every template query to this instance.
            int transactionID = changeInstanceClass.TransactionID;
            string conditionStr = " and RyTransinstances.transactionid =" + transactionID.ToString();
            string crowedJob = "";
            string selectUpdateChangeStr = templateClass.SelectUpdateChangeSql;
            string selectInsertLogStr = templateClass.SelectUpdateLogSql;
            // Fields of the transaction table flagged IsEncrypt are wrapped in dbo.d(...) in both
            // queries. The match needs a space on each side of "Table.Col".
            foreach (HrDBField fd in HrWebColumns.GetFeildList(templateClass.TransTableName))
            {
                if (fd.IsEncrypt)
                {
                    selectUpdateChangeStr = selectUpdateChangeStr.Replace(" " + fd.TableName + "." + fd.ColName + " ", " dbo.d(" + fd.TableName + "." + fd.ColName + ") ");
                    selectInsertLogStr = selectInsertLogStr.Replace(" " + fd.TableName + "." + fd.ColName + " ", " dbo.d(" + fd.TableName + "." + fd.ColName + ") ");
                }
            }

            var sqlStr = new StringBuilder(selectUpdateChangeStr);
            sqlStr.Append(conditionStr);
            var sqlLog = new StringBuilder(selectInsertLogStr);
            sqlLog.Append(conditionStr);

            try
            {
                System.Data.DataTable dt = objDataAccess.ExecuteWithQuery(sqlStr.ToString()).Tables[0];
                int count = 0;

                //更新授权表
                DataRow row = dt.Rows[0];
                int a0188 = (int)row[0];
                // The BM_KK table for the employee's current A0191 is read before A01 is updated,
                // so kkTableName refers to the old assignment when the old row is deleted further
                // down.
                var sql = new StringBuilder(" select TableName from BM_KK where BM0000 in (select A0191 from A01 ");
                sql.AppendFormat("where A0188 = {0})", a0188);
                string kkTableName = objDataAccess.ExecuteScalar(sql.ToString()).ToString();

                sql = new StringBuilder(" update A01 set ");
                // Every column after A0188 is written into A01, empty ones included. For A01_E0101
                // "12" and A01_DEPT_CODE DBNull, the result is "update A01 set
                // E0101='12',DEPT_CODE=null where A0188 =5".
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    object obj = row[i];
                    if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                    {
                        if (count > 0)
                        {
                            sql.Append(",");
                        }

                        string fieldName = dt.Columns[i].ColumnName;
                        // Removes the table prefix up to the first underscore, for example
                        // "A01_E0101" becomes "E0101".
                        fieldName = fieldName.Substring(fieldName.IndexOf("_") + 1);
                        sql.Append(fieldName);
                        HrDBField fld = HrWebColumns.GetFeild("A01", fieldName);
                        // The value is formatted by GetDescribeOfFieldValue, which quotes it,
                        // shapes dates, and wraps encrypted fields in dbo.e(...).
                        sql.Append('=').Append(GetDescribeOfFieldValue(fld, obj));

                        //记录12月31之前的编制情况
                        if (fieldName == "A0191")
                        {
                            crowedJob = obj.ToString();
                        }

                        count++;
                    }
                    else
                    {
                        if (count > 0)
                        {
                            sql.Append(",");
                        }

                        string fieldName = dt.Columns[i].ColumnName;
                        fieldName = fieldName.Substring(fieldName.IndexOf("_") + 1);
                        sql.Append(fieldName);
                        // DBNull clears the column to null, while an empty string is written as
                        // ''.
                        sql.Append(Convert.IsDBNull(obj) ? "=null" : "=''");

                        //记录12月31之前的编制情况
                        if (fieldName == "A0191")
                        {
                            // Holds the new A0191 value. A null or empty value leaves crowedJob
                            // empty, and the BM_KK move below is then skipped.
                            crowedJob = obj.ToString();
                        }

                        count++;
                    }
                }

                sql.Append(" where A0188 =" + a0188.ToString());
                if (!objDataAccess.ExecuteNonQuery(sql.ToString()))
                {
                    throw objDataAccess.LastException;
                }

                //插入登录日志表
                SortedList dictLog = new SortedList();
                System.Data.IDataReader dr = objDataAccess.ExecuteReader(sqlLog.ToString());
                dr.Read();
                for (int i = 1; i < dr.FieldCount; i++)
                {
                    object obj = dr[i];
                    if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                    {
                        dictLog.Add(dr.GetName(i), dr.GetValue(i).ToString());
                    }
                }

                dr.Close();

                // The starting value " " matches no column prefix, so the first column always
                // opens a new group without flushing anything.
                string editTableName = " ";
                var sqlCommands = new List<string>();
                var multSetFields = new StringBuilder();
                var multSetValues = new StringBuilder();
                for (int i = 0; i < dictLog.Count; i++)
                {
                    string columnName = (string)dictLog.GetKey(i);
                    if (columnName.IndexOf(editTableName) != 0)
                    {
                        // A group ends when a column no longer starts with the current table name.
                        // That group is emitted as an insert with Signed = 1 and no existence
                        // check.
                        if (editTableName != " ")
                        {
                            var sqlAppend = new StringBuilder(" insert into ");
                            sqlAppend.AppendFormat(" {0} (A0188,Signed ", editTableName);
                            sqlAppend.Append(multSetFields.ToString());
                            sqlAppend.Append(") values(");
                            sqlAppend.Append(a0188);
                            sqlAppend.AppendFormat(",1");
                            sqlAppend.Append(multSetValues.ToString());
                            sqlAppend.Append(")");
                            sqlCommands.Add(sqlAppend.ToString());

                            multSetFields = new StringBuilder();
                            multSetValues = new StringBuilder();
                        }

                        int tmp = columnName.IndexOf("_");
                        editTableName = columnName.Substring(0, tmp);
                        // Handles table names that contain an underscore. When the first segment
                        // is not a known table, the name extends to the second underscore, for
                        // example "T_SUB_COL1" gives table "T_SUB" and field "COL1".
                        if (HrWebTables.GetTable(editTableName) == null)
                        {
                            tmp = columnName.IndexOf("_", tmp + 1);
                            editTableName = columnName.Substring(0, tmp);
                        }
                    }

                    multSetFields.Append(",");
                    // The field name is whatever follows the table name and its underscore.
                    string field1 = columnName.Substring(editTableName.Length + 1);
                    multSetFields.Append(field1);
                    HrDBField fld3 = HrWebColumns.GetFeild(editTableName, field1);
                    multSetValues.Append(',').Append(GetDescribeOfFieldValue(fld3, dictLog.GetByIndex(i)));
                }

                // The last group is emitted differently from the earlier ones. It is inserted only
                // if its table exists, and it gets A_ID instead of Signed.
                if (dictLog.Count > 0)
                {
                    string sqlSelect = "";
                    if (THRDAL.DBType == DBType.MySql)
                    {
                        sqlSelect = "select count(1) from information_schema.`TABLES` where Table_Schema=DATABASE() AND TABLE_NAME='" + editTableName.Trim() + "' and TABLE_TYPE='BASE TABLE';";
                    }
                    else if (THRDAL.DBType == DBType.SQLite)
                    {
                        sqlSelect = "select count(1) from sysobjects where name='" + editTableName.Trim() + "';";
                    }
                    else
                    {
                        sqlSelect = "select count(*) from sysobjects where name='" + editTableName.Trim() + "' and Type='U'";
                    }

                    if (int.Parse(objDataAccess.ExecuteScalar(sqlSelect).ToString()) > 0)
                    {
                        // A_ID counts per employee. An employee whose largest A_ID is 4 gets 5,
                        // and one with no rows gets 1.
                        sqlSelect = "select isnull(max(A_ID),0)+1 from " + editTableName + " where A0188=@A0188";
                        var cmd = new MyHRDAL.THRCommand(sqlSelect);
                        cmd.Parameters.AddWithValue("@A0188", a0188);
                        string maxID = objDataAccess.ExecuteScalar(cmd).ToString();
                        sql = new StringBuilder(" insert into ");
                        sql.AppendFormat(" {0} (A0188,A_ID ", editTableName);
                        sql.Append(multSetFields.ToString());
                        sql.Append(") values(");
                        sql.Append(a0188);
                        sql.Append("," + maxID);
                        sql.Append(multSetValues.ToString());
                        sql.Append(")");
                        sqlCommands.Add(sql.ToString());
                    }
                }

                // Statements run in collection order, each one logged under the transaction id
                // before it executes. The first failure throws, and the caller rolls back.
                foreach (string strSql in sqlCommands)
                {
                    HrLog.HrLogClass.WriteLog(string.Format("{0}:{1}", transactionID, strSql), "HrWorkFlow-ChangeInstance");
                    if (!objDataAccess.ExecuteNonQuery(strSql))
                    {
                        throw objDataAccess.LastException;
                    }
                }

                //增加清空本年修改前的在编记录信息

                if (crowedJob != "")
                {
                    sql = new StringBuilder();
                    // Removes the employee's row from the table mapped to the old A0191 before
                    // inserting into the table for the new value.
                    sql.AppendFormat(" delete from {0}", kkTableName);
                    sql.AppendFormat(" where A0188 = {0}", a0188);
                    if (!objDataAccess.ExecuteNonQuery(sql.ToString()))
                    {
                        throw objDataAccess.LastException;
                    }

                    var filedNames = new StringBuilder("A0188");
                    var fieldValue = new StringBuilder(a0188.ToString());
                    if (templateClass.SelectInsertRYLeibieSql != "")
                    {
                        //更新班子情况表
                        sql = new StringBuilder(templateClass.SelectInsertRYLeibieSql);
                        sql.AppendFormat(conditionStr);
                        var ds = objDataAccess.ExecuteWithQuery(sql.ToString());
                        // Collects non-empty RYLeibie columns without their prefix. Date columns
                        // become "yyyy-MM-dd HH:mm:ss" text, and each value is passed through
                        // Soften4Sql and single-quoted.
                        for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
                        {
                            object obj = ds.Tables[0].Rows[0][i];
                            if (!(Convert.IsDBNull(obj) || obj.ToString() == ""))
                            {
                                string columnName = ds.Tables[0].Columns[i].ColumnName;
                                if (ds.Tables[0].Columns[i].DataType.Name == "DateTime")
                                {
                                    obj = Convert.ToDateTime(obj).ToString("yyyy-MM-dd HH:mm:ss");
                                }

                                filedNames.AppendFormat(",{0}", columnName.Substring(columnName.IndexOf("_") + 1));
                                fieldValue.AppendFormat(",'{0}'", DBFun.CommonFun.Soften4Sql(obj.ToString()));
                            }
                        }
                    }

                    // LIKE is used without wildcards added, so the new A0191 value selects its
                    // BM_KK row by the value itself.
                    sql = new StringBuilder(" select TableName from BM_KK where BM0000 like  ");
                    sql.Append("@BM0000");
                    var cmdKK = new MyHRDAL.THRCommand(sql.ToString());
                    cmdKK.Parameters.AddWithValue("@BM0000", crowedJob);
                    kkTableName = objDataAccess.ExecuteScalar(cmdKK).ToString();

                    //增加清空12月31年前的编制记录信息
                    sql = new StringBuilder();
                    // Produces, for example, "insert into K (A0188,X) values(5,'v')". A0188 is
                    // always the first column even when the RYLeibie query adds nothing.
                    sql.AppendFormat(" insert into {0} ", kkTableName);
                    sql.AppendFormat("({0})", filedNames.ToString());
                    sql.AppendFormat(" values({0}) ", fieldValue.ToString());
                    if (!objDataAccess.ExecuteNonQuery(sql.ToString()))
                    {
                        throw objDataAccess.LastException;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here and returns false, leaving rollback to
                // the caller that owns the transaction.
                LastException = ex;
                return false;
            }
        }

        private string GetDescribeOfFieldValue(HrDBField field, object obj)
        {
            string value;
            // Date-typed fields are normalised by EditFormat, and every other value is used
            // through ToString.
            if (DataType.IsDate(field.ColType))
            {
                switch (field.EditFormat)
                {
                    case "TIME":
                        {
                            // The digits and dashes in this format are literal, so only the time
                            // survives. For example 14:35:20 on any day becomes "1900-01-01
                            // 14:35:00".
                            value = Convert.ToDateTime(obj).ToString("1900-01-01 HH:mm:00");
                            break;
                        }

                    case "DATETIME":
                        {
                            // Keeps date, hour and minute and zeroes the seconds, so 2:35:20 PM
                            // becomes "... 14:35:00" with its own date.
                            value = Convert.ToDateTime(obj).ToString("yyyy-MM-dd HH:mm:00");
                            break;
                        }

                    default:
                        {
                            // Any other date format keeps only the day, at midnight.
                            value = Convert.ToDateTime(obj).ToString("yyyy-MM-dd 00:00:00");
                            break;
                        }
                }
            }
            else
            {
                value = obj.ToString();
            }

            // The text is passed through Soften4Sql and single-quoted, or wrapped as dbo.e('...')
            // for encrypted fields, ready to be placed directly into SQL.
            return string.Format(field.IsEncrypt ? "dbo.e('{0}')" : "'{0}'", DBFun.CommonFun.Soften4Sql(value));
        }
    }
}
