/*
 * Runs the approval workflow over the EasyApproveInstance and EasyApproveProcess tables. ApvApply
 * creates one instance per matching business record and one pending process row per matching
 * grade. ApvApprove or ApvReject then closes a stage, and UpdateApproveFlag writes the result back
 * to the business table using settings loaded through ApvTemplate. The instance methods share the
 * lazily created _cn connection. Assigning DataAccess supplies an outside connection, and the
 * methods that check _isOuterConn then leave it open. InsertOA4Per separately posts an
 * OAInfoService notice for a performance record.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.WorkFlow
{
    /// <summary>
    ///     单个审批实例,实例化实例读取表EasyApproveInstance中记录(审批或审批中)
    /// </summary>
    public class ApvInstance
    {
        /// <summary>
        /// Shared connection, created on first use by any instance method that finds it null.
        /// </summary>
        private THRDAL _cn;
        /// <summary>
        /// Becomes true only through the DataAccess setter; the constructor, ApvApply and
        /// ApvApprove then skip closing _cn.
        /// </summary>
        private bool _isOuterConn;
        private string _pApplyer;
        /// <summary>
        /// Business key of the signed record; UpdateApproveFlag reads it from a fresh instance
        /// loaded by TransID to build its WHERE clause.
        /// </summary>
        private string _pSignId;
        private string _pTemplateId;
        private string _pTransId;


        /// <summary>
        /// Leaves _cn null so the first method call opens its own connection.
        /// </summary>
        public ApvInstance()
        {
            _pTemplateId = "";
            _pSignId = string.Empty;
            _pApplyer = string.Empty;
            _pTransId = string.Empty;
        }

        /// <summary>
        ///     实例化并初始化实例数据
        /// </summary>
        /// <param name="TransID">传入实例号</param>
        public ApvInstance(string TransID)
        {
            // In a new object _cn is always null here, so this constructor always opens its own
            // connection.
            if (_cn == null)
                _cn = new THRDAL();

            var cmd = new THRCommand("select TransID,SignID from EasyApproveInstance where TransID=@TransID");
            cmd.Parameters.AddWithValue("@TransID", (object)TransID ?? DBNull.Value);
            var dr = _cn.ExecuteReader(cmd);
            // If no row matches, _pTransId and _pSignId stay null because this constructor does
            // not initialise them.
            if (dr.Read()) {
                _pTransId = dr["TransID"].ToString();
                _pSignId = dr["SignID"].ToString();
            }

            dr.Close();
            // DataAccess cannot have been set yet, so _isOuterConn is false and the connection is
            // closed.
            if (!_isOuterConn) _cn.Close();
        }

        /// <summary>
        /// Returns a condition that can always be ANDed into a query: "(1=1)" when WebColumns lists
        /// no A0188 column for PrimaryTable, otherwise a restriction to the A01 rows allowed by
        /// that user's table filter.
        /// </summary>
        private string GetRYFilter(string PrimaryTable, string A0188)
        {
            if (_cn == null)
                _cn = new THRDAL();
            var rst = "(1=1)";
            var strSql = "select count(*) from WebColumns where TableName='" + PrimaryTable +
                         "' and ColName='A0188'";

            if (int.Parse(_cn.ExecuteScalar(strSql) + "") > 0)
            {
                // A0188 must parse as an int or this throws.
                var cFun = new HrUserFun(int.Parse(A0188), THRDAL.GetConnectString2());
                rst = " " + PrimaryTable + ".A0188 in (select A0188 from A01 where  " + cFun.GetTableFilterSql("A01")
                      + ") ";
            }

            return rst;
        }

        /// <summary>
        ///     绩效考核messageOA接口添加
        /// </summary>
        /// <param name="H2101"></param>
        /// <param name="H12id"></param>
        public static void InsertOA4Per(string H2101, string H12id)
        {
            string strSql;
            string A0188;
            string BM0000 = "";
            var MC0000 = string.Empty;
            var Grade = string.Empty;
            // The method is static, so it uses its own connection rather than the instance field.
            var _cn = new THRDAL();

            // The notice is only written when the OAInfoService table exists; otherwise the method
            // does nothing.
            strSql =
                "select count(*) from dbo.sysobjects where id = object_id(N'[dbo].[OAInfoService]') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
            if (int.Parse(_cn.ExecuteScalar(strSql) + "") >= 1)
            {
                // Sets Flag=3 on earlier notices for the same Template and Stage before a new
                // notice is inserted.
                strSql = "update OAInfoService set Flag=3 where TransID='120502' and Template='" + H2101 +
                         "' and Stage='" + H12id + "'";
                _cn.ExecuteNonQuery(strSql);
                // Finds the grade named by H22's ActiveStage; if several rows come back, the loop
                // keeps the last one.
                strSql = "select BM0000,MC0000 from EasyApproveGrade where BM0000 in " +
                         "( select isnull(ActiveStage,'') ActiveStage from H22 where H2101=" + H2101 + " and H12id=" +
                         H12id + ") ";
                var dr = _cn.ExecuteReader(strSql);
                while (dr.Read())
                {
                    BM0000 = dr["BM0000"].ToString(); //审批类型
                    MC0000 = dr["MC0000"].ToString(); //名称
                }

                dr.Close();
                // With no grade found, no notice is inserted.
                if (BM0000 != "")
                {
                    // First pass: each dealer assigned to this grade is tried in turn.
                    strSql = "select distinct A0188 from EasyApproveDealer where BM0000='" + BM0000 + "'";
                    foreach (DataRowView dr1 in _cn.ExecuteWithQuery(strSql).Tables[0].DefaultView)
                    {
                        A0188 = dr1["A0188"].ToString();
                        var objFunction = new HrUserFun(int.Parse(A0188), THRDAL.GetConnectString2());
                        string strWhere = "";
                        strWhere = objFunction.GetTableFilterSql("H24");
                        // Counts the H24 rows this user's table filter lets them see; only a user
                        // who can see the record receives the notice.
                        strSql = "select count(*) from H24 where H2101=" + H2101 + " and H12id=" + H12id
                                 + " and " + strWhere;
                        if (int.Parse(_cn.ExecuteScalar(strSql) + "") > 0)
                        {
                            // The notice goes in with Flag=1, the user as Signer and the grade
                            // name as Title.
                            strSql = "insert into OAInfoService (TransID,Template,Stage,Flag,Signer,Title,Func_Url) values (120502" +
                                     "," + H2101 + "," + H12id + ",1," + A0188 + ",'" + MC0000 +
                                     "','JX(New)/KHPJAndJDCenter.aspx?Flag=PJ&H2101=" + H2101 + "&H12id=" + H12id + "')";
                            _cn.ExecuteNonQuery(strSql);
                            // The method stops at the first user whose filter matches, so at most
                            // one notice is inserted per call.
                            return;
                        }
                    }

                    // Fallback pass, reached only when no dealer matched: users whose actors are
                    // assigned the function code equal to BM0000.
                    strSql =
                        "select distinct A0188 from WebActorAssign where ActorID in (select ActorID from WebFunAssign where Func_Code = '" +
                        BM0000 + "')";
                    foreach (DataRowView dr1 in _cn.ExecuteWithQuery(strSql).Tables[0].DefaultView)
                    {
                        A0188 = dr1["A0188"].ToString();
                        var objFunction = new HrUserFun(int.Parse(A0188), THRDAL.GetConnectString2());
                        string strWhere = "";
                        strWhere = objFunction.GetTableFilterSql("H24");
                        strSql = "select count(*) from H24 where H2101=" + H2101 + " and H12id=" + H12id
                                 + " and " + strWhere;
                        if (int.Parse(_cn.ExecuteScalar(strSql) + "") > 0)
                        {
                            strSql =
                                "insert into OAInfoService (TransID,Template,Stage,Flag,Signer,Title,Func_Url) values (120502" +
                                "," + H2101 + "," + H12id + ",1," + A0188 + ",'" + MC0000 +
                                "','JX(New)/KHPJAndJDCenter.aspx?Flag=PJ&H2101=" + H2101 + "&H12id=" + H12id + "')";
                            _cn.ExecuteNonQuery(strSql);
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        ///     审批提交
        /// </summary>
        /// <param name="TemplateID">模板ID</param>
        /// <param name="SignID">审批ID</param>
        /// <param name="Applyer">申请人</param>
        /// <param name="ActiveSigner">备用审批人ID字段</param>
        public void ApvApply(string TemplateID, string SignID, string Applyer, string ActiveSigner)
        {
            // These fields must be set first, because ApvDelete and the insert SQL below read
            // them.
            _pTemplateId = TemplateID;
            _pSignId = SignID;
            _pApplyer = Applyer;

            if (_cn == null)
                _cn = new THRDAL();

            // Removes any earlier instances for this template and SignID so a resubmission starts
            // fresh; SignID goes into an IN list as given.
            ApvDelete(SignID);

            // Matches every grade whose BM0000 starts with the template id, ordered by Grade; for
            // example, template "0301" matches grades "030101" and "030102".
            var strSql = "select EasyApproveGrade.BM0000,PrimaryTable,ForeignTable,"
                         + "JoinKey,PrimaryKey,isnull(EasyApproveGrade.Condition,'') Condition1,"
                         + "EasyApproveGrade.Grade "
                         + "from EasyApproveType,EasyApproveGrade "
                         +
                         "where EasyApproveType.BM0000='" + _pTemplateId + "' and EasyApproveGrade.BM0000 like '" +
                         _pTemplateId + "%' "
                         + "order by EasyApproveGrade.Grade";
            //查询所有层次的进行判断是否要插入
            var dv = _cn.ExecuteWithQuery(strSql).Tables[0].DefaultView;
            // Collects all process inserts so they run as one batch after the loop.
            var strByTrans = new StringBuilder("");
            // Maps a record key to its new TransID. A record that meets several grades gets one
            // instance and several process rows.
            var htTransID = new Hashtable();
            foreach (DataRowView dr in dv) {
                //符合条件才插入
                if (dr["Condition1"].ToString().Trim().Length > 0) {
                    strSql = "select * from " + dr["PrimaryTable"];
                    if (dr["ForeignTable"].ToString().Trim() != "") {
                        strSql += "," + dr["ForeignTable"];
                    }

                    var SinID = string.Empty;
                    // Quotes each comma-separated id unless it already contains a quote. For
                    // example, "12,'A7'" becomes "'12','A7',", and the trailing comma is removed
                    // next.
                    foreach (string str1 in _pSignId.Split(','))
                        if (str1.IndexOf("'") < 0)
                            SinID += "'" + str1 + "',";
                        else
                            SinID += str1 + ",";

                    if (SinID.EndsWith(",")) SinID = SinID.Substring(0, SinID.Length - 1);

                    if (dr["JoinKey"].ToString().Trim().Length > 0)
                        strSql += " where " + dr["JoinKey"] + " and " +
                                  dr["PrimaryKey"] + " in (" + SinID + ")";
                    else
                        strSql += " where " + dr["PrimaryKey"] + " in (" + SinID + ")";

                    // Grade 0 skips its condition when an ActiveSigner is given; every other grade
                    // always applies its condition.
                    if (dr["Grade"].ToString() != "0" || ActiveSigner.Trim() == "")
                        strSql += " and ( " + dr["Condition1"] + " )";


                    foreach (DataRowView srdr in _cn.ExecuteWithQuery(strSql).Tables[0].DefaultView) {
                        // PrimaryKey has the form "T.K1+K2". The text after the first dot is split
                        // on '+', and the field values are joined into the record key; K1=5 and
                        // K2=9 give "59".
                        var Primary = dr["PrimaryKey"].ToString();
                        var PrimaryLen = Primary.IndexOf(".");
                        var KeyField = Primary.Substring(PrimaryLen + 1,
                            Primary.Length - PrimaryLen - 1).Split('+');
                        var strTrans = string.Empty;
                        foreach (string s in KeyField) strTrans += srdr[s].ToString();

                        if (htTransID[strTrans] == null) {
                            // A blank ActiveSigner is written as SQL null; otherwise its value is
                            // written unquoted.
                            var signer = ActiveSigner.Trim().Length == 0 ? "null" : ActiveSigner;
                            // The instance starts with Result=1 and Stage '0'. Because grades are
                            // ordered, the first matching grade becomes ActiveStage. SELECT
                            // @@IDENTITY returns the new TransID.
                            strSql =
                                "insert into EasyApproveInstance (SignID,Applyer,ApplyTime,Result,Stage,TemplateBM0000,ActiveStage,ActiveSigner) values "
                                +
                                "('" + strTrans + "'" + "," + _pApplyer + "" + ",getdate(),1,'0'" + ",'" + _pTemplateId +
                                "'" + ",'" + dr["BM0000"] + "'," + signer +
                                ") ; SELECT @@IDENTITY ";
                            _pTransId = _cn.ExecuteScalar(strSql) + "";
                            htTransID[strTrans] = _pTransId;
                        }
                        else {
                            _pTransId = htTransID[strTrans] + "";
                        }

                        // Each process row starts with Result=0, which ApvApprove later treats as
                        // pending.
                        strByTrans.Append("insert into EasyApproveProcess (TransID,Stage,Grade,Result) values (" +
                                          _pTransId
                                          + ",'" + dr["BM0000"] + "'" + "," + dr["Grade"] + ",0) ");
                    }
                }
            }

            // When no grade matched, the else branch applies the approval directly without
            // creating process rows.
            if (strByTrans.ToString().Trim() != "")
            {
                _cn.ExecuteNonQuery(strByTrans.ToString());
            }
            else
            {
                var strOtherOper = "";
                var tplt = new ApvTemplate(TemplateID);
                strSql = " Update " + tplt.PPriamryTable + " set " + tplt.PApproveUpdateSql +
                         " where " + tplt.PPrimaryKey + "=" + SignID;
                if (tplt.PApproveUpdateProcedure.Trim() != "") {
                    var strTemp = tplt.PApproveUpdateProcedure.Trim();
                    // The procedure setting must contain "(" because the name is taken from the
                    // text before it. "p(INT)" with SignID 12 gives "p 12"; any other form gives
                    // "p '12'".
                    strOtherOper = strTemp.Substring(0, strTemp.IndexOf("("));
                    if (strTemp.ToUpper().IndexOf("(INT)") > 0)
                        strOtherOper = strOtherOper + " " + SignID;
                    else
                        strOtherOper = strOtherOper + " '" + SignID + "'";
                }

                _cn.ExecuteNonQuery(strSql);
                if (strOtherOper.Trim() != "") _cn.ExecuteNonQuery(strOtherOper);
            }

            // Closes the connection unless it was supplied through DataAccess.
            if (!_isOuterConn) _cn.Close();
        }


        /// <summary>
        ///     审批通过
        /// </summary>
        /// <param name="TemplateID">模板</param>
        /// <param name="TransID">审批实例</param>
        /// <param name="Stage">当前阶段</param>
        /// <param name="Signer">审批人</param>
        /// <param name="ActiveSigner">备用审批人</param>
        public void ApvApprove(string TemplateID, string TransID, string Stage, string Signer, string ActiveSigner)
        {
            if (_cn == null) _cn = new THRDAL();
            //用于模板中的字段符合条件
            var strSql = "update EasyApproveProcess set Result=2,Signer=" + Signer + ",SignTime=getdate() where TransID=" +
                         TransID + " and Stage='" + Stage + "'";
            // Marks the current stage as approved (Result=2) and records the signer.
            _cn.ExecuteNonQuery(strSql);

            var strUpdate = "";
            var tplt = new ApvTemplate(TemplateID);
            // When the template names an annex table and fields, reads those fields from the annex
            // row whose ID equals the process row ID. Each non-null value becomes ",F=value",
            // appended unquoted to the primary-table update.
            if (!string.IsNullOrEmpty(tplt.PAnnexTable) && !string.IsNullOrEmpty(tplt.PAnnexField)) {
                strSql = "select ID from EasyApproveProcess where TransID=" + TransID + " and Stage='" + Stage + "'";
                var id = _cn.ExecuteScalar(strSql) + "";
                strSql = "select " + tplt.PAnnexField + " from " + tplt.PAnnexTable + " where ID=" + id;
                var dr = _cn.ExecuteReader(strSql);
                while (dr.Read()) {
                    var strItem = tplt.PAnnexField.Split(',');
                    foreach (var s in strItem)
                        if (!Convert.IsDBNull(dr[s]))
                            strUpdate = strUpdate + "," + s + "=" + dr[s];
                }

                dr.Close();
                if (!_isOuterConn) _cn.Close();
            }

            //考核需根据其他流程节点完成情况更改状态
            var signer2 = ActiveSigner == "" ? "null" : ActiveSigner;
            // Picks the lowest-Grade stage that is still pending.
            strSql = "select Stage from EasyApproveProcess where TransID=" + TransID +
                     " and Result=0 order by Grade";
            var objStage = _cn.ExecuteScalar(strSql);
            // With no pending stage left, the instance closes with Result=2 and the business table
            // is updated; that write-back runs before the instance update below.
            if (objStage == null) {
                strSql = "Update EasyApproveInstance set Result=2,Stage='" + Stage +
                         "',SignTime=getdate(),ActiveSigner=" +
                         signer2 + " where TransID=" + TransID;
                //更新审批相关表中信息
                UpdateApproveFlag(TemplateID, TransID, "2", strUpdate, Signer);
            }
            else {
                // Otherwise the instance stays at Result=1 and ActiveStage moves on. For example,
                // approving grade 1 while grade 2 is pending sets ActiveStage to grade 2's stage.
                strSql = "Update EasyApproveInstance set Result=1,Stage='" + Stage + "',SignTime=getdate(),ActiveStage='" +
                         objStage + "',ActiveSigner=" +
                         signer2 + " where TransID=" + TransID;
            }

            _cn.ExecuteNonQuery(strSql);
        }

        /// <summary>
        ///     审批通过
        /// </summary>
        /// <param name="TemplateID">模板</param>
        /// <param name="TransID">审批实例</param>
        /// <param name="Stage">当前阶段</param>
        /// <param name="Signer">审批人</param>
        /// <param name="ActiveSigner">备用审批人</param>
        /// <param name="htFieldValue">特定的字段值</param>
        public void ApvApprove(string TemplateID, string TransID, string Stage, string Signer, string ActiveSigner,
            Hashtable htFieldValue)
        {
            // Same flow as the overload above, but annex values come from htFieldValue and are
            // bound as parameters.
            if (_cn == null) _cn = new THRDAL();
            //用于模板中的字段符合条件
            var strSql = "update EasyApproveProcess set Result=2,Signer=" + Signer + ",SignTime=getdate() where TransID=" +
                         TransID + " and Stage='" + Stage + "'";
            _cn.ExecuteNonQuery(strSql);

            var strUpdate = "";
            var annexCmd = new THRCommand();
            var tplt = new ApvTemplate(TemplateID);
            if (!string.IsNullOrEmpty(tplt.PAnnexTable) && !string.IsNullOrEmpty(tplt.PAnnexField))
            {
                strSql = "select ID from EasyApproveProcess where TransID=" + TransID + " and Stage='" + Stage + "'";
                var id = _cn.ExecuteScalar(strSql) + "";
                var strItems = tplt.PAnnexField.Split(',');
                foreach (var s in strItems)
                {
                    // Builds ",F=@F" for each annex field; a key missing from htFieldValue binds
                    // DBNull.
                    strUpdate = strUpdate + "," + s + "=@" + s;
                    annexCmd.Parameters.AddWithValue("@" + s, htFieldValue[s] ?? DBNull.Value);
                }
                // Creates the annex row with the process row's ID if none exists, then updates its
                // fields.
                annexCmd.CommandText = "if not exists (select * from " + tplt.PAnnexTable + " where ID=" + id + ") insert into " +
                         tplt.PAnnexTable + " (ID) values (" + id + ") " +
                         "update " + tplt.PAnnexTable +
                         " set " + strUpdate.TrimStart(',') + " where ID=" + id;
                _cn.ExecuteNonQuery(annexCmd);
            }

            //考核需根据其他流程节点完成情况更改状态
            var signer2 = ActiveSigner == "" ? "null" : ActiveSigner;
            strSql = "select Stage from EasyApproveProcess where TransID=" + TransID +
                     " and Result=0 order by Grade";
            var objStage = _cn.ExecuteScalar(strSql);
            if (objStage == null) {
                strSql = "Update EasyApproveInstance set Result=2,Stage='" + Stage +
                         "',SignTime=getdate(),ActiveSigner=" +
                         signer2 + " where TransID=" + TransID;
                //更新审批相关表中信息
                UpdateApproveFlag(TemplateID, TransID, "2", strUpdate, Signer, annexCmd);
            }
            else {
                strSql = "Update EasyApproveInstance set Result=1,Stage='" + Stage + "',SignTime=getdate(),ActiveStage='" +
                         objStage + "',ActiveSigner=" +
                         signer2 + " where TransID=" + TransID;
            }

            _cn.ExecuteNonQuery(strSql);
        }


        public void SendMsg(string userId, string transID, string stage)
        {
            // Uses its own connection, closed at the end, independent of _cn.
            var cn = new THRDAL();
            //审批状态更新
            var sql = " select EasyApproveInstance.applyer,EasyApproveType.mc0000 sp01mc,EasyApproveGrade.mc0000 sp02mc,"
                      +
                      "isnull(EasyApproveProcess.spyj,'') spyj from "
                      +
                      "EasyApproveInstance inner join EasyApproveProcess on EasyApproveInstance.transid=EasyApproveProcess.transid and EasyApproveProcess.stage=@Stage " +
                      " inner join EasyApproveType on EasyApproveInstance.templatebm0000=EasyApproveType.bm0000"
                      + " inner join EasyApproveGrade on EasyApproveGrade.bm0000=@Stage" +
                      " where EasyApproveInstance.TransID=@TransID";
            var cmd = new THRCommand(sql);
            cmd.Parameters.AddWithValue("@Stage", (object)stage ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@TransID", (object)transID ?? DBNull.Value);
            var dr = cn.ExecuteReader(cmd);

            while (dr.Read())
            {
                // For each row found, sends a message from userId to the applicant. The title
                // combines the type and grade names, and the body is the spyj opinion text. userId
                // must parse as an int.
                var title = dr["sp01mc"] + " 被" + dr["sp02mc"] + " 通过";
                var msg = dr["spyj"].ToString();
                var applyid = dr["Applyer"].ToString();
                new HrMessage().SendMsg(int.Parse(userId), applyid, title, msg);
            }

            dr.Close();
            cn.Close();
        }


        /// <summary>
        ///     审批实例删除
        /// </summary>
        /// <param name="SignID">审批ID</param>
        private void ApvDelete(string SignID)
        {
            // Deletes process rows before their instances, since the subquery needs the instance
            // rows. It uses _pTemplateId, which ApvApply sets before calling here.
            if (_cn == null)
                _cn = new THRDAL();
            var strSql =
                "delete from EasyApproveProcess where TransID in (select TransID from EasyApproveInstance "
                + "where TemplateBM0000='" + _pTemplateId + "' and SignID in (" + SignID + ")); ";
            strSql = strSql
                     + " delete from EasyApproveInstance where TemplateBM0000='" + _pTemplateId + "' and SignID in (" +
                     SignID + ")";
            _cn.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Same deletion as the private overload, but with the template given explicitly instead of
        /// taken from _pTemplateId.
        /// </summary>
        public void ApvDelete(string TemplateBM0000, string SignID)
        {
            if (_cn == null)
                _cn = new THRDAL();
            var strSql = "";
            strSql =
                "delete from EasyApproveProcess where TransID in (select TransID from EasyApproveInstance "
                + "where TemplateBM0000='" + TemplateBM0000 + "' and SignID in (" + SignID + ")); ";
            strSql = strSql
                     + " delete from EasyApproveInstance where TemplateBM0000='" + TemplateBM0000 + "' and SignID in (" +
                     SignID + ")";
            _cn.ExecuteNonQuery(strSql);
        }

        /// <summary>
        ///     驳回操作
        /// </summary>
        /// <param name="TemplateID">模板ID</param>
        /// <param name="TransIDArr">审批实例数组</param>
        /// <param name="Stage">当前步骤</param>
        /// <param name="Signer">驳回人</param>
        public void ApvReject(string TemplateID, string[] TransIDArr, string Stage, string Signer)
        {
            // For each TransID, queues updates that mark the stage and the instance as rejected
            // (Result=3).
            if (_cn == null)
                _cn = new THRDAL();

            var temp = new StringBuilder();
            foreach (var t in TransIDArr)
            {
                temp.Append(" Update EasyApproveProcess set Signer=" + Signer + ",SignTime=getdate(),Result=3 where TransID=" + t +
                            " and Stage='" + Stage + "'");
                temp.Append(" Update EasyApproveInstance set Result=3,Stage='" + Stage + "',SignTime=getdate() where TransID=" +
                            t);
                // Runs the refusal SQL right away on its own connection, before the queued updates
                // are executed below.
                UpdateApproveFlag(TemplateID, t, "3", "", "");
            }

            _cn.ExecuteNonQuery(temp.ToString());
        }

        //更新审批相关表中操作方式，默认为审批通过，=2，驳回为=3 OtherUpdate为备用更新字段
        private void UpdateApproveFlag(string TemplateID, string TransID, string Option, string OtherUpdate,
            string Signer, THRCommand OtherParams = null) {
            // Loads the instance again to get its SignID, which is the business record key used in
            // the WHERE clauses.
            var objIns = new ApvInstance(TransID);
            var tp = new ApvTemplate(TemplateID);
            var Update = string.Empty;
            var ProcUpdate = string.Empty;
            THRDAL _db;

            switch (Option) {
                // Rejection runs the template's RefuseUpdateSql against the primary table.
                case "3":
                    Update = " Update " + tp.PPriamryTable + " set " + tp.PRefuseUpdateSql + " where " +
                             tp.PPrimaryKey + "=" + objIns._pSignId;
                    break;
                case "2":
                    // ApproveUpdateSql holds comma-separated assignments. With primary table T,
                    // "T.F=1" or an unprefixed "F=1" becomes an update of T with OtherUpdate
                    // appended. "U.G=2" becomes an update of U joined through the foreign table
                    // and JoinKey.
                    var strUpdateTables = tp.PApproveUpdateSql.Split(',');
                    foreach (var str1 in strUpdateTables)
                        if (str1.IndexOf(".") > 0)
                            if (str1.Substring(0, str1.IndexOf(".")).Trim().ToUpper() == tp.PPriamryTable.Trim().ToUpper())
                                Update = Update + " Update " + tp.PPriamryTable + " set " + str1 + OtherUpdate +
                                         " where " + tp.PPrimaryKey + "=" + objIns._pSignId;
                            else
                                Update = Update + " update " + str1.Substring(0, str1.IndexOf(".")) + " set " + str1 +
                                         " from " + tp.PPriamryTable + "," + tp.PForeignTable + " where " + tp.PJoinKey +
                                         " and " + tp.PPrimaryKey + "=" + objIns._pSignId;
                        else
                            Update = Update + " Update " + tp.PPriamryTable + " set " + str1 + OtherUpdate + " where " +
                                     tp.PPrimaryKey + "=" + objIns._pSignId;
                    // The procedure call is built from the text before "(": "(INT)" passes SignID
                    // unquoted, and anything else passes it quoted.
                    var approveProcedure = tp.PApproveUpdateProcedure.Trim();
                    if (approveProcedure.Length > 0) {
                        ProcUpdate = approveProcedure.Substring(0, approveProcedure.IndexOf("("));
                        if (approveProcedure.ToUpper().IndexOf("(INT)") > 0)
                            ProcUpdate = ProcUpdate + " " + objIns._pSignId;
                        else
                            ProcUpdate = ProcUpdate + " '" + objIns._pSignId + "'";
                    }

                    // For this one template, approval also writes an employee log. SignID is the
                    // employee and Signer the user, and both must parse as int.
                    if (TemplateID == "03018004") {

                        var empLog = new TelleLia.Emp.EmpLog { EmployeeID = int.Parse(objIns._pSignId), LogType = TelleLia.Emp.ChangeTypeEnum.Add, UserID = int.Parse(Signer) };
                        empLog.InsertLog();
                    }
                    
                    break;
            }

            // Uses a separate connection, not _cn.
            _db = new THRDAL();
            // Reuses the caller's command when given, so the annex parameters stay bound. Any
            // Option other than "2" or "3" leaves Update empty.
            var cmdUpdate = OtherParams ?? new THRCommand();
            cmdUpdate.CommandText = Update;
            _db.ExecuteNonQuery(cmdUpdate);
            if (ProcUpdate.Trim().Length > 0) _db.ExecuteNonQuery(ProcUpdate);
        }

        #region "Public Property"

        /// <summary>
        /// Write-only. Supplying a connection marks it as outer, so the methods that check the flag
        /// leave it open.
        /// </summary>
        public THRDAL DataAccess
        {
            set
            {
                _cn = value;
                _isOuterConn = true;
            }
        }
    }

    #endregion
}
