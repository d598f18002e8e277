/*
 * Builds and runs SQL that links change notices (rytransinstances rows tied to a template and its
 * TransTableName) to the pay set table gz_patsetdata{Patbm}. The GetChangeList overloads list
 * templates with pending notices, and the GetChangeItems overloads return a select expression for
 * one template's fields without running it. The long UpdateTransFlag overload applies notices one
 * transaction id at a time: GenerateStopSql, GenerateStartSql, DeptTypeChangeEvent and the
 * caller's UpdateFields each add statements to one batch, followed by GZ_ChangeLog inserts, and
 * the batch runs in its own transaction. GZ_ChangeLog rows with LogType 2, LogID = transactionid
 * and a patbm mark an instance as handled for that set, and most queries filter on them. Instances
 * of the class also serve as list items holding UpdatorType, Caption, AffectCount and A0199Flag.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.Common;
using TelleLia.DBFun;
using TelleLia.Change;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.Emp
{
    public class EmpChangeNotice
    {
        /// <summary>
        /// Holds the exception from the last failed run of the long UpdateTransFlag overload. It is
        /// set only there, either from access.LastException or from a caught exception, so
        /// LastException stays null until such a failure happens.
        /// </summary>
        private Exception FException;

        public EmpChangeNotice()
        {
        }

        /// <summary>
        /// The argument is ignored, so this constructor behaves the same as the parameterless one.
        /// </summary>
        public EmpChangeNotice(object APage)
        {

        }

        /// <summary>
        /// Returns false when template UpdatorID has no change fields for module "01". It returns
        /// true at once when any field targets column A0199. Otherwise the result comes from an "if
        /// exists ... select 1 else select 0" batch. That batch joins rytranstemplates,
        /// rytransinstances, gz_patsetdata{Patbm} and every source table of the fields, and looks
        /// for an instance with result 2, active 1 and noticecode whose second character is '0'.
        /// For example, two fields read from tables T1 and T2 produce "from
        /// rytranstemplates,rytransinstances,gz_patsetdataP1,T1,T2 where ... and T1.TransActionID =
        /// ... and T2.TransActionID = ...".
        /// </summary>
        public bool ChangeIsValid(int UpdatorID, String Patbm, String ConnStr)
        {
            ChangeFieldList changeFields = new ChangeField().GetChangeFields(UpdatorID, "01");
            StringBuilder selectSql = new StringBuilder();

            // An empty field list returns before THRDAL is created, so no connection is opened.
            if (changeFields.Count <= 0)
            {
                return false;
            }

            selectSql.AppendFormat("if exists(select 1 from rytranstemplates,rytransinstances,gz_patsetdata{0}", Patbm);

            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            THRDAL access = new THRDAL(ConnStr);
            try
            {
                foreach (ChangeField tmpField in changeFields)
                {
                    int columnID = tmpField.SourceColumnID;
                    HrField beforeHrField = new HrField(tmpField.GetSourceFieldId(UpdatorID, columnID));
                    HrField affectHrField = new HrField(tmpField.TargetColumnID);

                    // The check searches the comma-prefixed list for the name with IndexOf, which
                    // matches substrings. A table name that appears inside a name already listed
                    // is therefore not added a second time.
                    if (("," + builder.ToString()).IndexOf(beforeHrField.TableName) < 0)
                    {
                        builder.AppendFormat(",{0}", beforeHrField.TableName);
                    }

                    // Returning here still runs the finally block, so the connection is closed
                    // even though no query was executed.
                    if (affectHrField.ColName.ToUpper() == "A0199")
                    {
                        return true;
                    }

                    // The first field writes the fixed join and filter conditions together with
                    // its own table link. Each later field adds only its own TransActionID link,
                    // so the shared conditions appear once.
                    if (builder2.ToString().Length <= 0)
                    {
                        builder2.AppendFormat(" where rytransinstances.A0188 = gz_patsetdata{0}.A0188 and rytranstemplates.TemplateID = rytransinstances.TemplateID and rytransinstances.result = 2 and rytransinstances.active = 1 and rytransinstances.noticecode like '_0%' ", Patbm);
                        builder2.AppendFormat(" and {0}.TransActionID = rytransinstances.TransActionID ", beforeHrField.TableName);
                    }
                    else
                    {
                        builder2.AppendFormat(" and {0}.TransActionID = rytransinstances.TransActionID ", beforeHrField.TableName);
                    }
                }

                // For a field from T1 and Patbm "P1", the result reads "if exists(select 1 from
                // rytranstemplates,rytransinstances,gz_patsetdataP1,T1 where ... and
                // T1.TransActionID = rytransinstances.TransActionID )", then "select 1;", "else",
                // "select 0;".
                selectSql.AppendFormat("{0}{1})\r\n select 1;\r\nelse\r\nselect 0;", builder.ToString(), builder2.ToString());

                Object v = access.ExecuteScalar(selectSql.ToString());

                // A null scalar is treated as false. Otherwise only the value 1 gives true, so the
                // "select 0" branch gives false.
                if (v == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToInt32(v) == 1;
                }
            }
            finally
            {
                access.Close();
            }
        }

        /// <summary>
        /// Rewrites a single character of noticecode for each listed transaction. The first m
        /// characters are kept (m is ModuleId), then the integer value of NoticeType follows, then
        /// the text from position m+2, so the character at position m+1 is replaced. For example,
        /// with ModuleId "1", a type value of 3 and noticecode "00000", the result is "0" + "3" +
        /// "000" = "03000". GetChangeItems and GetChangeList read the same position. The tail keeps
        /// at most 30 characters.
        /// </summary>
        public bool UpdateTransFlag(String TransIDList, String ModuleId, ChangeNoticeTypeEnum NoticeType)
        {
            // int.Parse throws a FormatException when ModuleId is not numeric, before any SQL is
            // built.
            int moudle = int.Parse(ModuleId);

            StringBuilder upStr = new StringBuilder(" update rytransinstances set noticecode =  ");
            upStr.AppendFormat(" substring(noticecode,1,{0}) + '{2}' + substring(noticecode,{1},30)",
                moudle, moudle + 2, Convert.ToInt32(NoticeType));
            // Each id is parsed to an int and joined again. A non-numeric entry throws before the
            // statement runs, and the IN list contains only integers.
            upStr.AppendFormat(" where transactionid in ({0})", string.Join(",", Array.ConvertAll(TransIDList.Split(','), int.Parse)));

            // The result is the boolean returned by HrSqlHelper.ExecuteNonQuery, which is called
            // without an explicit connection string.
            return HrSqlHelper.ExecuteNonQuery(upStr.ToString());

        }

        /// <summary>
        /// Appends a single delete that removes from gz_patsetdata{Patbm} the people whose instance
        /// of template UpdatorID has AA0199 = 1. Rows are limited to active instances,
        /// PayConst.NotOneApproveCondition and the listed transaction ids. NotExec and Apply
        /// require that no GZ_ChangeLog row exists for the instance and Patbm. Suspend requires
        /// such a row with State 1. Any other type adds no log filter. The statement ends with
        /// ";\r\n", so the next statement can follow it in the same batch.
        /// </summary>
        private void GenerateStopSql(ref StringBuilder builder, string Patbm, ChangeNoticeTypeEnum NoticeType, ChangeTemplateClass templateClass, int UpdatorID, String AA0199, String TransIDList)
        {
            builder.Append("delete from gz_patsetdata" + Patbm);
            // This is the T-SQL DELETE ... FROM form. The rows deleted from gz_patsetdata{Patbm}
            // are those matched through the joined instance, transaction and A01 tables.
            builder.AppendFormat(" from rytransinstances,{0}, a01", templateClass.TransTableName);
            builder.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", templateClass.TransTableName);
            // AA0199 is inserted as a column expression, not as a value, so it must name a column
            // that is reachable in this join.
            builder.AppendFormat(" and Templateid ={0} and {1} = 1 ", UpdatorID, AA0199);
            builder.Append(" and active =1 and A01.A0188 = gz_patsetdata" + Patbm + ".A0188 ");
            builder.Append(" and " + TelleLia.Pay.PayConst.NotOneApproveCondition);

            if (NoticeType == ChangeNoticeTypeEnum.NotExec || NoticeType == ChangeNoticeTypeEnum.Apply)
            {
                builder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
            }
            else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
            {
                builder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
            }

            builder.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", TransIDList);

        }

        /// <summary>
        /// The counterpart of GenerateStopSql. It appends an insert of people whose AA0199 column
        /// is 0, taking patbm, gz_ym and A_id from the Gz_stat row of Patbm and A0188, Dept_code
        /// and A0191 from A01. The "not exists" guard skips anyone already in the set. The caller
        /// places this insert after the delete, so within one batch a flag of 1 removes a person
        /// and a flag of 0 adds them.
        /// </summary>
        private void GenerateStartSql(ref StringBuilder builder, string Patbm, ChangeNoticeTypeEnum NoticeType, ChangeTemplateClass templateClass, int UpdatorID, String AA0199, String TransIDList)
        {
            builder.Append("insert into gz_patsetdata" + Patbm + "(patbm,gz_ym,A_id,A0188,Dept_code,A0191) ");
            // distinct keeps the join from inserting the same person twice when several joined
            // rows match.
            builder.AppendFormat(" select distinct Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191 ");

            builder.AppendFormat(" from A01,Gz_stat,rytransinstances,{0}", templateClass.TransTableName);
            builder.AppendFormat(" where gz_stat.patbm = '{0}' and rytransinstances.transactionid = {1}.transactionid and a01.a0188= rytransinstances.a0188 ", Patbm, templateClass.TransTableName);
            builder.AppendFormat(" and Templateid ={0} and {1} = 0 and active = 1 ", UpdatorID, AA0199);
            builder.Append(" and not exists(select 1 from gz_patsetdata" + Patbm + " where gz_patsetdata" + Patbm + ".A0188 = A01.A0188) ");

            if (NoticeType == ChangeNoticeTypeEnum.NotExec || NoticeType == ChangeNoticeTypeEnum.Apply)
            {
                builder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
            }
            else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
            {
                builder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
            }

            builder.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", TransIDList);
        }

        /// <summary>
        /// Runs immediately, not as part of the batch. It reads the gz_patsetdata{Patbm} rows that
        /// the later delete in DeptTypeChangeEvent will remove, meaning people whose instance no
        /// longer satisfies patCondition. It saves each row into PayPatsetEmpChgBak as one text per
        /// A0188. Content lists every column except the seven key columns, written as
        /// "Col='value';" for string and DateTime columns and "Col=value;" otherwise. For example,
        /// a string column Name holding "abc" and an int column Amount holding 5 give
        /// "Name='abc';Amount=5;".
        /// </summary>
        private void BeforeDelForBak(THRDAL access, string Patbm, ChangeNoticeTypeEnum NoticeType, ChangeTemplateClass templateClass, int UpdatorID, String TransIDList, string patCondition)
        {
            StringBuilder txtSql = new StringBuilder();
            txtSql.AppendFormat("select gz_patsetdata{0}.* from gz_patsetdata{0}, rytransinstances, {1}, a01", Patbm, templateClass.TransTableName);
            txtSql.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", templateClass.TransTableName);
            txtSql.AppendFormat(" and Templateid ={0} and not ({1})", UpdatorID, patCondition);
            txtSql.Append(" and active =1 and A01.A0188 = gz_patsetdata" + Patbm + ".A0188 ");

            switch (NoticeType)
            {
                case ChangeNoticeTypeEnum.NotExec:
                case ChangeNoticeTypeEnum.Apply:
                    txtSql.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
                    break;
                case ChangeNoticeTypeEnum.Suspend:
                    txtSql.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                    break;
            }

            txtSql.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", TransIDList);

            // Only the first table of the returned DataSet is read.
            DataSet ds = access.ExecuteWithQuery(txtSql.ToString());
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                String str = string.Empty;
                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    // Column names are compared upper-case, so the key columns are skipped
                    // whatever their case.
                    switch (column.ColumnName.ToUpper())
                    {
                        case "ID":
                            break;
                        case "PATBM":
                            break;
                        case "GZ_YM":
                            break;
                        case "A_ID":
                            break;
                        case "A0188":
                            break;
                        case "A0191":
                            break;
                        case "DEPT_CODE":
                            break;
                        default:
                            // A DBNull value becomes an empty string through ToString. A null
                            // string column is therefore written as "Col='';" and a null numeric
                            // column as "Col=;". DateTime values are written in the current
                            // culture's format.
                            if (column.DataType == typeof(string) || column.DataType == typeof(DateTime))
                            {
                                str += column.ColumnName + "='" + row[column.ColumnName].ToString() + "';";
                            }
                            else
                            {
                                str += column.ColumnName + "=" + row[column.ColumnName].ToString() + ";";
                            }
                            break;
                    }
                }

                // This is an upsert keyed on A0188, run as its own statement for each row. When
                // two rows share an A0188, the later row's Content replaces the earlier one.
                THRCommand command = new THRCommand("if exists(select 1 from PayPatsetEmpChgBak where A0188=@A0188) \r\n   update PayPatsetEmpChgBak set Content =@Content where A0188=@A0188   else insert into PayPatsetEmpChgBak(A0188, Content) values(@A0188, @Content); ");
                command.Parameters.AddWithValue("@A0188", Convert.ToInt32(row["A0188"]));
                command.Parameters.AddWithValue("@Content", str);
                access.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Returns the gz_stat condition of Patbm, upper-cased, with references to department and
        /// A0191 replaced so the condition can be tested against new values. ADeptCode and AA0191
        /// are inserted verbatim, so they must already be SQL expressions. When they are empty,
        /// gz_patsetdata{Patbm}.DEPT_CODE or .A0191 is used instead. The user's A01 filter is then
        /// ANDed to the result. A missing gz_stat row gives a null string, and ToUpper then throws.
        /// </summary>
        private string GetReplacePatCond(THRDAL access, string Patbm, string ADeptCode, string AA0191, int UserID, String ConnStr)
        {
            THRCommand command = new THRCommand("select condition from gz_stat where patbm =@patbm");
            command.Parameters.AddWithValue("@patbm", Patbm);
            string str = (string)access.ExecuteScalar(command);
            // Upper-casing also changes the case of any string literals in the condition.
            str = str.ToUpper();

            if (ADeptCode.Length > 0)
            {
                // When "A01.DEPT_CODE" occurs, only those qualified references are replaced.
                // Otherwise every "DEPT_CODE" substring is replaced. For example, "A01.DEPT_CODE
                // LIKE '01%'" with ADeptCode "'0203'" becomes "'0203' LIKE '01%'".
                str = str.Replace(str.IndexOf("A01.DEPT_CODE", 0) >= 0 ? "A01.DEPT_CODE" : "DEPT_CODE", ADeptCode);
            }
            else
            {
                str = str.Replace(str.IndexOf("A01.DEPT_CODE", 0) >= 0 ? "A01.DEPT_CODE" : "DEPT_CODE", "gz_patsetdata" + Patbm + ".DEPT_CODE");
            }

            // Only the qualified form "A01.A0191" is replaced. A bare A0191 in the condition is
            // left as it is.
            str = AA0191.Length > 0 ? str.Replace("A01.A0191", AA0191) : str.Replace("A01.A0191", "gz_patsetdata" + Patbm + ".A0191");

            HrUserFun tmpFun = new HrUserFun(UserID, ConnStr);
            str += " and (" + tmpFun.GetTableFilterSql("A01", "010201") + ")";

            return str;
        }

        /// <summary>
        /// Returns the A0188 of a single transaction, or 0 when no row matches. TransIDList must
        /// hold exactly one id, because int.Parse throws on a comma list. The query uses its own
        /// THRDAL built without a connection string, which is closed right away and is separate
        /// from the caller's connection.
        /// </summary>
        private int GetEmpId(String TransIDList)
        {
            THRCommand cmdSelect = new THRCommand("select A0188 from rytransinstances where transactionid=@transactionid");
            cmdSelect.Parameters.AddWithValue("@transactionid", int.Parse(TransIDList));

            THRDAL access = new THRDAL();
            object obj1 = access.ExecuteScalar(cmdSelect);
            access.Close();

            if (obj1 != null)
            {
                return Convert.ToInt32(obj1);
            }

            return 0;
        }

        /// <summary>
        /// Handles a department or A0191 change for a single transaction id. It backs up and
        /// appends a delete for set rows whose person no longer fits the replaced condition. It
        /// then decides whether to append an insert, or to log other pending notices of the same
        /// person. Returning false puts the id in strDuplicateId, and the caller then discards the
        /// whole batch for this id. The backup upserts from BeforeDelForBak have already run by
        /// that point.
        /// </summary>
        private bool DeptTypeChangeEvent(ref StringBuilder builder, THRDAL access, string Patbm, String ModuleId, ChangeNoticeTypeEnum NoticeType, ChangeTemplateClass templateClass, int UpdatorID, String TransIDList
            , String ADeptCode, String AA0191, int UserID, String ConnStr, ref string strDuplicateId)
        {
            int AA0188 = GetEmpId(TransIDList);

            string tmpPatCond = GetReplacePatCond(access, Patbm, ADeptCode, AA0191, UserID, ConnStr);

            // The backup must be taken now, while the rows still exist. The delete appended below
            // only runs later, when the caller executes the batch.
            BeforeDelForBak(access, Patbm, NoticeType, templateClass, UpdatorID, TransIDList, tmpPatCond);

            builder.Append("delete from gz_patsetdata" + Patbm);
            builder.AppendFormat(" from rytransinstances,{0}, a01", templateClass.TransTableName);
            builder.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", templateClass.TransTableName);
            // "not (tmpPatCond)" selects people whose set row would fail the set condition once
            // the new department or A0191 is applied.
            builder.AppendFormat(" and Templateid ={0} and not ({1})", UpdatorID, tmpPatCond);
            builder.Append(" and active =1 and A01.A0188 = gz_patsetdata" + Patbm + ".A0188 ");
            builder.Append(" and " + TelleLia.Pay.PayConst.NotOneApproveCondition);
            builder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
            builder.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", TransIDList);

            // Unlike tmpPatCond, this condition is not put through GetReplacePatCond's
            // substitution. It goes through HrRegex.TransDept_code and is used against the current
            // A01 row.
            string strPatdefCond = (string)access.ExecuteScalar("select condition from gz_stat where patbm = '" + Patbm + "'");//设置中的条件
            strPatdefCond = HrRegex.TransDept_code(strPatdefCond);

            string strInsertTransId1 = TransIDList;

            // This probe uses the same filter as the delete above. It runs now, before the batch,
            // so it sees the set rows as they are at present.
            StringBuilder strInsertSql = new StringBuilder(" select top 1 1 ");
            strInsertSql.AppendFormat(" from gz_patsetdata" + Patbm + ", rytransinstances,{0}, a01", templateClass.TransTableName);
            strInsertSql.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", templateClass.TransTableName);
            strInsertSql.AppendFormat(" and Templateid ={0} and not ({1})", UpdatorID, tmpPatCond);//原在库修改之后变为不在库的
            strInsertSql.Append(" and active =1 and A01.A0188 = gz_patsetdata" + Patbm + ".A0188 ");
            strInsertSql.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
            strInsertSql.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", strInsertTransId1);

            // A null result means this transaction's person has no set row that would fall out
            // under the new values.
            if (access.ExecuteScalar(strInsertSql.ToString()) == null)
            {
                strInsertSql = new StringBuilder("select count(1) from A01,Gz_stat,rytransinstances where A01.A0188=rytransinstances.A0188 and gz_stat.patbm = '" + Patbm
                    + "' and " + strPatdefCond
                    + " and rytransinstances.transactionid in (" + strInsertTransId1 + ") ");

                // A count above zero means the person meets the set condition on current A01 data,
                // so an insert is appended. Otherwise nothing more is added for this case.
                if (int.Parse(access.ExecuteScalar(strInsertSql.ToString()).ToString()) > 0)
                {
                    // ID receives the A0188 found in C21, or stays empty when the person has no
                    // C21 row. The queries below use it to select that person's C21 row with the
                    // highest ID.
                    string strC21 = "select distinct A0188 from C21 where A0188=@A0188";
                    THRCommand cmdC21 = new THRCommand(strC21);
                    cmdC21.Parameters.AddWithValue("@A0188", AA0188);

                    object val = access.ExecuteScalar(cmdC21);
                    string ID = string.Empty;
                    if (val != null)
                    {
                        ID = val.ToString();
                    }

                    // A missing WebParams row gives null, and the ?? operator turns it into "0".
                    // Data is copied from C21 only when the parameter is "1" and a C21 row exists.
                    object objPre = access.ExecuteScalar("select isnull(ParamValue,'0') from WebParams where ParamName='CopyPreC21Data'") ?? "0";
                    if (!string.IsNullOrEmpty(ID) && objPre.ToString() == "1")
                    {
                        string colCollection = string.Empty;
                        string patdefColName = string.Empty;
                        // gz_pat maps C21 columns (colname) to set columns (patdatafield). Both
                        // lists grow in reader order, so the insert column list and the select
                        // list line up pair by pair.
                        strC21 = "select colname,patdatafield from gz_pat where patbm = '" + Patbm + "' and tablename ='C21' and colname not in ('patbm','gz_ym','A_id','A0188','Dept_code','A0191') ";
                        DbDataReader dr = access.ExecuteReader(strC21);
                        while (dr.Read())
                        {
                            colCollection += ",c21." + dr["colname"];
                            patdefColName += "," + dr["patdatafield"];
                        }

                        dr.Close();
                        access.Close();
                        builder.Append(" insert into gz_patsetdata" + Patbm + " (patbm,gz_ym,A_id,A0188,Dept_code,A0191" + patdefColName + ") ");
                        // Values come from the person's latest C21 row. The "not exists" guard
                        // prevents a second row when the person is still in the set at the time
                        // the batch runs.
                        builder.Append("select Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191" + colCollection
                            + " from C21,A01,Gz_stat,rytransinstances where A01.A0188=C21.A0188 and C21.ID in (select max(ID) from C21 where A0188=" + ID
                            + " ) and A01.A0188=rytransinstances.A0188 and gz_stat.patbm = '" + Patbm + "' and " + strPatdefCond
                            + " and rytransinstances.transactionid in (" + strInsertTransId1 + ") and not exists( select A0188 from gz_patsetdata" + Patbm + " where gz_patsetdata" + Patbm + ".A0188=A01.A0188)  \r\n  ");
                    }
                    else
                    {
                        THRCommand cmdContent = new THRCommand("select Content from PayPatsetEmpChgBak where A0188 =@A0188 ");
                        cmdContent.Parameters.AddWithValue("@A0188", AA0188);

                        object strContent = access.ExecuteScalar(cmdContent);
                        // With no backup, only the six key columns are inserted, and the remaining
                        // columns take their defaults.
                        if (strContent == null)
                        {
                            builder.Append(" insert into gz_patsetdata" + Patbm + " (patbm,gz_ym,A_id,A0188,Dept_code,A0191) ");
                            builder.Append("select Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191 from A01,Gz_stat"
                                + ",rytransinstances where A01.A0188=rytransinstances.A0188 and gz_stat.patbm = '" + Patbm + "' and " + strPatdefCond
                                + " and rytransinstances.transactionid in (" + strInsertTransId1 + ") and not exists( select A0188 from gz_patsetdata" + Patbm + " where gz_patsetdata" + Patbm + ".A0188=A01.A0188)  \r\n  ");
                        }
                        else if (!string.IsNullOrEmpty(ID))
                        {
                            // The backup text is split on ';'. An entry is used when it starts
                            // with the gz_pat tablename and colname joined, followed by '='. For
                            // example, tablename "C21" and colname "X1" match the entry "C21X1=5",
                            // which adds ",C21X1" to the columns and ",5" to the values. An empty
                            // value such as "C21X2=" adds ",null". When a backup exists but ID is
                            // empty, this branch is skipped and no insert is appended.
                            string[] strContentR = strContent.ToString().Split(';');
                            strC21 = "select tableName,colname,patdatafield from gz_pat where patbm = '" + Patbm + "' and tablename ='C21' and colname not in ('patbm','gz_ym','A_id','A0188','Dept_code','A0191') ";
                            DbDataReader dr = access.ExecuteReader(strC21);
                            string extraColumns = string.Empty;
                            String strColvalue = string.Empty;
                            while (dr.Read())
                            {
                                foreach (string rc in strContentR)
                                {
                                    // The break statements stop at the first matching entry, so
                                    // each gz_pat row adds at most one column.
                                    if (rc.Length > 0 && rc.StartsWith(dr["tablename"].ToString() + dr["colname"].ToString() + "="))
                                    {
                                        string[] strR = rc.Split('=');
                                        extraColumns = extraColumns + "," + strR[0];
                                        if (string.IsNullOrEmpty(strR[1]))
                                        {

                                            strColvalue += ",null";

                                            break;
                                        }
                                        else
                                        {
                                            strColvalue += "," + strR[1];
                                            break;
                                        }
                                    }
                                }
                            }
                            dr.Close();
                            access.Close();

                            builder.Append(" insert into gz_patsetdata" + Patbm + " (patbm,gz_ym,A_id,A0188,Dept_code,A0191" + extraColumns + ") ");
                            // The values are constants taken from the backup text, including any
                            // quotes it stored. C21 is joined only to require a latest C21 row for
                            // the person.
                            builder.Append("select Gz_stat.patbm,Gz_stat.gz_ym,Gz_stat.A_id,A01.A0188,A01.Dept_code,A01.A0191" + strColvalue
                                + " from C21,A01,Gz_stat,rytransinstances where A01.A0188=C21.A0188 and C21.ID in (select max(ID) from C21 where A0188=" + ID
                                + " ) and A01.A0188=rytransinstances.A0188 and gz_stat.patbm = '" + Patbm + "' and " + strPatdefCond
                                + " and rytransinstances.transactionid in (" + strInsertTransId1 + ") and not exists( select A0188 from gz_patsetdata" + Patbm + " where gz_patsetdata" + Patbm + ".A0188=A01.A0188)  \r\n  ");
                        }
                    }
                }
            }
            else
            {

                // This branch means a set row would fall out. The probe checks whether the person
                // still meets the set condition on current A01 data.
                strInsertSql = new StringBuilder("select 1 from A01,Gz_stat,rytransinstances where A01.A0188=rytransinstances.A0188 and gz_stat.patbm = '" + Patbm
                    + "' and " + strPatdefCond
                    + " and rytransinstances.transactionid in (" + strInsertTransId1 + ")   ");
                // A null result means the person does not qualify. Other pending notices of the
                // same person are then either flagged as duplicates or logged.
                if (access.ExecuteScalar(strInsertSql.ToString()) == null)
                {
                    // This exact ModuleId value skips the duplicate check and goes straight to
                    // logging.
                    if (ModuleId != "01ForceApplyFromDiffInfo")
                    {
                        // Counts the person's other instances that have result 2 and active 1,
                        // whose template noticecode has '0' as its second character, and that have
                        // no GZ_ChangeLog row for this Patbm. The NOT IN filter does not check
                        // LogType.
                        strInsertSql = new StringBuilder("select count(1) from "
                        + " RYTransInstances inner join rytranstemplates on rytransinstances.TemplateID=rytranstemplates.TemplateID "
                        + " where rytransinstances.result = 2 and rytransinstances.active = 1 and rytranstemplates.noticecode like '_0%' and TransactionID<>" + strInsertTransId1
                        + " and  TransactionID not in (select LogID from GZ_ChangeLog where Patbm='" + Patbm + "')"
                        + " and A0188 in (select A0188 from RYTransInstances where TransactionID=" + strInsertTransId1 + ")");
                        if (int.Parse(access.ExecuteScalar(strInsertSql.ToString()).ToString()) > 0)
                        {
                            // The id is added with a trailing comma. For example, two skipped ids
                            // produce "15,22,", which the caller returns.
                            strDuplicateId = strDuplicateId + strInsertTransId1 + ",";
                            return false;
                        }
                    }

                    // Writes State 0 log rows for those other instances right away rather than
                    // adding them to builder. They are therefore written before the caller begins
                    // its transaction for this id.
                    strInsertSql = new StringBuilder("insert into GZ_ChangeLog(LogType,LogID,Patbm,State)"
                        + " select 2,TransactionID,'" + Patbm + "',0 "
                        + " from RYTransInstances inner join rytranstemplates on rytransinstances.TemplateID=rytranstemplates.TemplateID "
                        + " where rytransinstances.result = 2 and rytransinstances.active = 1 and rytranstemplates.noticecode like '_0%' and TransactionID<>" + strInsertTransId1
                        + " and  TransactionID not in (select LogID from GZ_ChangeLog where Patbm='" + Patbm + "')"
                        + " and A0188 in (select A0188 from RYTransInstances where TransactionID=" + strInsertTransId1 + ")");
                    access.ExecuteNonQuery(strInsertSql.ToString());

                }
            }
            return true;
        }

        /// <summary>
        /// Processes each comma-separated id separately, with its own builder and its own
        /// transaction. Ids committed earlier stay committed when a later one fails. Returns
        /// "false" on any failure. Otherwise it returns the comma-terminated list of ids that
        /// DeptTypeChangeEvent skipped as duplicates, which is empty when none were skipped.
        /// NotExec only deletes the GZ_ChangeLog rows. Every other type appends a log insert, and
        /// Apply first adds the AA0199 stop/start statements and the UpdateFields statements.
        /// </summary>
        public String UpdateTransFlag(int UserID, String ConnStr, int UpdatorID, String TransIDList, String ModuleId, String Patbm
            , ChangeNoticeTypeEnum NoticeType, String UpdateFields, String ADeptCode, String AA0191, String AA0199)
        {
            string strDuplicateId = string.Empty;

            THRDAL access = new THRDAL(ConnStr);

            try
            {
                foreach (string TransIds in TransIDList.Split(','))
                {
                    StringBuilder builder = new StringBuilder();
                    // TransIDList is replaced by the single current id, normalised by int.Parse,
                    // so every helper below sees exactly one id. A non-numeric id throws, and the
                    // catch block turns that into "false".
                    TransIDList = int.Parse(TransIds).ToString();

                    if (NoticeType == ChangeNoticeTypeEnum.NotExec)
                    {
                        // This is the only statement run for NotExec. It removes the handled marks
                        // for this id and Patbm, which makes the instance pending again.
                        builder.Append("delete from GZ_ChangeLog where LogType = 2 and Patbm = @Patbm and LogID in (" + TransIDList + ")");
                    }
                    else
                    {

                        if (NoticeType == ChangeNoticeTypeEnum.Apply)
                        {
                            ChangeTemplateClass templateClass = new ChangeTemplateClass(UpdatorID, ChangeFieldTypeEnum.None);

                            // AA0199 is a column name. When it is empty, no stop/start statements
                            // are added.
                            if (AA0199.Length > 0)
                            {
                                GenerateStopSql(ref builder, Patbm, NoticeType, templateClass, UpdatorID, AA0199, TransIDList);
                                GenerateStartSql(ref builder, Patbm, NoticeType, templateClass, UpdatorID, AA0199, TransIDList);
                            }

                            if (UpdateFields.Length > 0)
                            {

                                // The department or A0191 statements are placed before the update.
                                // When DeptTypeChangeEvent returns false, continue drops this
                                // builder, so nothing for this id is executed or logged.
                                if (ADeptCode.Length > 0 || AA0191.Length > 0)
                                {
                                    if (!DeptTypeChangeEvent(ref builder, access, Patbm, ModuleId, NoticeType, templateClass, UpdatorID, TransIDList, ADeptCode, AA0191, UserID, ConnStr, ref strDuplicateId))
                                    {
                                        continue;
                                    }
                                }

                                // The FROM and WHERE appended below refer to
                                // gz_patsetdata{Patbm}.A0188. UpdateFields therefore has to be a
                                // T-SQL "update ... set ..." whose target is that table.
                                builder.Append(UpdateFields);
                                builder.AppendFormat(" from rytransinstances,{0}, a01", templateClass.TransTableName);
                                builder.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", templateClass.TransTableName);
                                builder.AppendFormat(" and Templateid ={0} ", UpdatorID);
                                builder.Append(" and active =1 and A01.A0188 = gz_patsetdata" + Patbm + ".A0188 ");
                                builder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
                                builder.AppendFormat(" and rytransinstances.transactionid in ({0});\r\n", TransIDList);
                            }
                        }

                        // TransIDList now holds a single id, so exactly one log row is inserted.
                        // Its State is 0 for Apply and 1 for every other non-NotExec type.
                        foreach (String TransId in TransIDList.Split(','))
                        {
                            String strState = NoticeType == ChangeNoticeTypeEnum.Apply ? "0" : "1";

                            builder.Append("insert into GZ_ChangeLog(LogType,LogID,Patbm,State,OperateA0188,OperateDate) values(2,"
                                + TransId + ",@Patbm," + strState + "," + UserID + ",getdate());\r\n");
                        }
                    }

                    // The whole batch runs as one command, with @Patbm bound as a parameter. It is
                    // used by the NotExec delete and by the log inserts.
                    THRCommand command = new THRCommand(builder.ToString());
                    command.Parameters.AddWithValue("@Patbm", Patbm);
                    access.BeginTransaction();
                    // On failure the last exception is kept, the transaction for this id is rolled
                    // back, and the method returns at once. Ids later in the list are not
                    // processed.
                    if (access.ExecuteNonQuery(command))
                    {
                        access.Commit();
                    }
                    else
                    {
                        FException = access.LastException;
                        access.RollBack();
                        return "false";
                    }

                }

                return strDuplicateId;
            }
            catch (Exception ex)
            {
                // Parse errors and exceptions thrown by the helpers end up here. Ids committed
                // before the exception stay committed.
                FException = ex;
                return "false";
            }
            finally
            {
                access.Close();
            }
        }

        #region 异动通知接口
        /// <summary>
        /// 异动保存与生效
        /// </summary>
        /// <param name="UpdatorID">变动类型</param>
        /// <param name="ModuleId">变动模块</param>
        /// <param name="NoticeType">异动方式</param>
        /// <returns></returns>
        public EmpChangeNoticeFieldList GetChangeItems(int UpdatorID, String ModuleId, ChangeNoticeTypeEnum NoticeType)
        {
            // Builds the field list and a select statement without running it. For each change
            // field, the before and after column names are added unqualified, followed by fixed
            // instance and A01 columns. The WHERE clause requires the character at position
            // ModuleId+1 of noticecode to equal the integer value of NoticeType, which is the
            // position that the short UpdateTransFlag overload writes. For example, ModuleId "1"
            // and a type value of 2 give "substring(noticecode,2,1) ='2'".
            ChangeTemplateClass tmpClass = new ChangeTemplateClass(UpdatorID, ChangeFieldTypeEnum.None);
            ChangeFieldList changeFields = new ChangeField().GetChangeFields(UpdatorID, ModuleId);

            EmpChangeNoticeFieldList noticeFields = new EmpChangeNoticeFieldList();

            StringBuilder selectSql = new StringBuilder(" select ");
            foreach (ChangeField tmpField in changeFields)
            {
                int columnID = tmpField.SourceColumnID;
                EmpChangeNoticeField tmpNoticeField = new EmpChangeNoticeField();

                HrField beforeHrField = new HrField(tmpField.GetSourceFieldId(UpdatorID, columnID));
                HrField afterHrField = new HrField(tmpField.ColumnID);
                HrField affectHrField = new HrField(tmpField.TargetColumnID);

                tmpNoticeField.AffectHrField = affectHrField;
                tmpNoticeField.AfterHrField = afterHrField;
                tmpNoticeField.BeforeHrField = beforeHrField;

                //变动前数据
                selectSql.AppendFormat("{0},", beforeHrField.ColName);
                //变动后数据
                selectSql.AppendFormat("{0},", afterHrField.ColName);

                noticeFields.Add(tmpNoticeField);
            }

            // Every field column is written with a trailing comma, so the fixed columns complete
            // the list. With no fields, only the fixed columns are selected.
            selectSql.Append(" rytransinstances.transactionid,rytransinstances.a0188,rytransinstances.ApplyTime, A01.A0101, A01.a0190 ");
            selectSql.AppendFormat(" from rytransinstances,{0}, a01", tmpClass.TransTableName);
            selectSql.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", tmpClass.TransTableName);
            selectSql.AppendFormat(" and Templateid ={0} ", UpdatorID);
            selectSql.Append(" and active =1 ");
            selectSql.AppendFormat(" and substring(noticecode,{0},1) ='{1}'", (int.Parse(ModuleId) + 1), Convert.ToInt32(NoticeType));
            noticeFields.SelectSqlExp = selectSql.ToString();

            return noticeFields;
        }
        /// <summary>
        /// 变动查询方法
        /// </summary>
        /// <param name="UpdatorID">变动类型</param>
        /// <param name="ModuleId">变动模块</param>
        /// <param name="Patbm">数据表编码</param>
        /// <param name="NoticeType">异动方式</param>
        /// <returns></returns>
        public EmpChangeNoticeFieldList GetChangeItems(int UserID, String ConnStr, int UpdatorID, String ModuleId, String Patbm, ChangeNoticeTypeEnum NoticeType, int A0199Flag)
        {
            // Builds the select expression for the instances of template UpdatorID that are
            // relevant to set Patbm and stores it in SelectSqlExp without running it. Two queries
            // are executed along the way: one reads the visible columns of TransTableName and one
            // reads the set condition. A0199Flag 0 includes people who match the condition or are
            // already in the set. A0199Flag 1 requires a match with the condition.
            ChangeTemplateClass tmpClass = new ChangeTemplateClass(UpdatorID, ChangeFieldTypeEnum.None);
            ChangeFieldList changeFields = new ChangeField().GetChangeFields(UpdatorID, ModuleId);

            EmpChangeNoticeFieldList noticeFields = new EmpChangeNoticeFieldList();

            StringBuilder tmpBuilder = new StringBuilder(" select distinct");
            tmpBuilder.Append(" rytransinstances.transactionid ,A01.A0101,A01.a0190,B01.Dept_Code,B01.Content,rytransinstances.ApplyTime, ");

            StringBuilder builder2 = new StringBuilder();

            THRDAL access = new THRDAL(ConnStr);
            try
            {
                foreach (ChangeField tmpField in changeFields)
                {
                    int columnID = tmpField.SourceColumnID;
                    EmpChangeNoticeField tmpNoticeField = new EmpChangeNoticeField();

                    HrField beforeHrField = new HrField(tmpField.GetSourceFieldId(UpdatorID, columnID));
                    HrField afterHrField = new HrField(tmpField.ColumnID);
                    HrField affectHrField = new HrField(tmpField.TargetColumnID);

                    tmpNoticeField.AffectHrField = affectHrField;
                    tmpNoticeField.AfterHrField = afterHrField;
                    tmpNoticeField.BeforeHrField = beforeHrField;

                    // A field that targets A0199 adds the "column = 0" test on its source column,
                    // but only when the template also has a TargetAfter field whose column is
                    // A0199. Any other field adds only the TransActionID join for its table.
                    if (affectHrField.ColName.ToUpper() == "A0199")
                    {
                        ChangeFieldList tmpFieldLi = new ChangeField().GetFieldLists(UpdatorID, ChangeFieldTypeEnum.TargetAfter);
                        foreach (object tmpObj in tmpFieldLi)
                        {
                            HrField tmpColField = new HrField(((ChangeField)tmpObj).ColumnID);

                            if (tmpColField.ColName.ToUpper() == "A0199")
                            {
                                builder2.AppendFormat(" and {0}.TransActionID = rytransinstances.TransActionID and {0}.{1} = 0 ", beforeHrField.TableName, beforeHrField.ColName);
                                break;
                            }
                        }
                    }
                    else
                    {
                        builder2.AppendFormat(" and {0}.TransActionID = rytransinstances.TransActionID ", beforeHrField.TableName);
                    }

                    tmpBuilder.AppendFormat("{0},", beforeHrField.TableName + "." + beforeHrField.ColName);
                    // Both the before value and the after value are read from the before field's
                    // table, with the after field's column name qualified by that table.
                    tmpBuilder.AppendFormat("{0},", beforeHrField.TableName + "." + afterHrField.ColName);

                    noticeFields.Add(tmpNoticeField);
                }

                // Appends each visible column of TransTableName that is not already selected. The
                // check compares upper-case qualified names by substring search.
                DbDataReader reader = access.ExecuteReader("select TableName,ColName from WebColumns where TableName='" + tmpClass.TransTableName + "' and ColVisible>0");
                while (reader.Read())
                {
                    string column = reader["TableName"].ToString().ToUpper() + "." + reader["ColName"].ToString().ToUpper();
                    if (tmpBuilder.ToString().ToUpper().IndexOf(column) < 0)
                    {
                        tmpBuilder.AppendFormat("{0},", column);
                    }
                }

                reader.Close();
                access.Close();
                tmpBuilder.Append(" rytransinstances.a0188 ");

                //存放条件
                THRCommand cmdStat = new THRCommand("select gz_stat.condition from gz_stat where patbm = @patbm");
                cmdStat.Parameters.AddWithValue("@patbm", Patbm);
                string statCondition = (string)access.ExecuteScalar(cmdStat);
                // B01 is joined below and also has a Dept_Code column. An unqualified DEPT_CODE is
                // therefore qualified as A01.DEPT_CODE, and the whole condition is upper-cased
                // only in this case. A null condition throws here.
                if (statCondition.ToUpper().IndexOf("A01.DEPT_CODE", 0) < 0)
                {
                    statCondition = statCondition.ToUpper().Replace("DEPT_CODE", "A01.DEPT_CODE");
                }

                HrUserFun tmpFun = new HrUserFun(UserID, ConnStr);
                string a01Filter = "(" + tmpFun.GetTableFilterSql("A01", "010201") + ")";

                // People are included when they match the user filter and the set condition, or
                // when they already have a set row that passes the set table's filter. NotExec
                // requires that no log row exists and Suspend requires a log row with State 1.
                // Other types add no log filter.
                if (A0199Flag == 0)
                {
                    //新纳变动
                    tmpBuilder.AppendFormat(" from rytransinstances,{0},B01,a01 ", tmpClass.TransTableName);
                    tmpBuilder.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", tmpClass.TransTableName);
                    tmpBuilder.AppendFormat(" and Templateid ={0} and A01.Dept_Code = B01.Dept_Code ", UpdatorID);
                    tmpBuilder.Append(" and active =1 and ((" + a01Filter + " and " + statCondition + ")");
                    tmpBuilder.Append(" OR EXISTS(SELECT 1 FROM gz_patsetdata" + Patbm);
                    tmpBuilder.Append(" where A01.A0188 = gz_patsetdata" + Patbm + ".A0188 and " + tmpFun.GetTableFilterSql("gz_patsetdata" + Patbm, "010201") + "))");

                    //存在多条>编辑保存只通知一条
                    tmpBuilder.Append(" and rytransinstances.transactionid in (select max(transactionid) from rytransinstances A where A.result=2 and A.active=1 and A.a0188=rytransinstances.a0188 and A.templateid=" + UpdatorID.ToString() + ") ");

                    if (NoticeType == ChangeNoticeTypeEnum.NotExec)
                    {
                        tmpBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
                    }
                    else if (NoticeType == ChangeNoticeTypeEnum.Suspend)
                    {
                        tmpBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                    }
                    tmpBuilder.Append(" and noticecode like '_0%' and result = 2 ");
                    tmpBuilder.Append(builder2);
                }
                else
                {
                    //人员调入调出走这里
                    tmpBuilder.AppendFormat(" from rytransinstances,{0},a01,B01 ", tmpClass.TransTableName);
                    tmpBuilder.AppendFormat(" where rytransinstances.transactionid = {0}.transactionid and a01.a0188= rytransinstances.a0188 ", tmpClass.TransTableName);
                    tmpBuilder.AppendFormat(" and Templateid ={0} and A01.Dept_Code = B01.Dept_Code ", UpdatorID);
                    tmpBuilder.Append(" and active =1 and " + a01Filter);
                    tmpBuilder.AppendFormat(" and {0} ", statCondition);

                    switch (NoticeType)
                    {
                        case ChangeNoticeTypeEnum.Active:
                            tmpBuilder.Append(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')");
                            break;
                        case ChangeNoticeTypeEnum.Suspend:
                            tmpBuilder.Append(" and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)");
                            break;
                    }

                    tmpBuilder.Append(" and noticecode like '_0%' and result = 2");
                    tmpBuilder.Append(builder2);
                }

                noticeFields.SelectSqlExp = tmpBuilder.ToString();
            }
            finally
            {
                access.Close();
            }

            return noticeFields;
        }

        /// <summary>
        /// 异动列表
        /// </summary>
        /// <param name="ModuleId">模块编号</param>
        /// <param name="NoticeType">异动类型</param>
        /// <returns></returns>
        public EmpChangeNoticeList GetChangeList(String ModuleId, ChangeNoticeTypeEnum NoticeType)
        {
            // Counts, per template, the instances with result 2 and active 1 whose noticecode
            // character at position ModuleId+1 equals the integer value of NoticeType, and joins
            // each template's caption. One EmpChangeNotice item is created for each row. The
            // connection is built without a connection string.
            EmpChangeNoticeList noticeList = new EmpChangeNoticeList();

            THRDAL access = new THRDAL();

            try
            {
                StringBuilder sqlBuilder = new StringBuilder(" select  aa.TemplateID,AffectCount ,caption  from "
                    + "(select  TemplateID,  count(TemplateID) as AffectCount from  rytransinstances  where  result =2 and active =1 and ");
                sqlBuilder.AppendFormat(" substring(noticecode,{0},1) ='{1}'", (int.Parse(ModuleId) + 1), Convert.ToInt32(NoticeType));
                sqlBuilder.Append(" group by  TemplateID) aa, rytranstemplates bb where aa.TemplateID= bb.TemplateID");

                DbDataReader reader = access.ExecuteReader(sqlBuilder.ToString());

                // The inner finally closes the reader even if reading a row throws, and the outer
                // finally then closes the connection.
                try
                {
                    while (reader.Read())
                    {
                        EmpChangeNotice aChange = new EmpChangeNotice();

                        aChange.UpdatorType = Convert.ToInt32(reader["TemplateID"]);
                        aChange.Caption = (string)reader["Caption"];
                        aChange.AffectCount = Convert.ToInt32(reader["AffectCount"]);

                        noticeList.Add(aChange);
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            finally
            {
                access.Close();
            }
            access.Close();
            return noticeList;
        }

        /// <summary>
        /// Lists templates with pending notices for set Patbm as a union of up to three kinds of
        /// query. The first covers instances of people who match the set condition and the A01
        /// filter. The second covers instances of people already in gz_patsetdata{Patbm}. The third
        /// is added for each template field that targets A0199 and covers instances whose flag
        /// column is 0. The first two kinds give A0199Flag 0 and the third gives 1. Items are
        /// returned in the order the rows are read.
        /// </summary>
        public EmpChangeNoticeList GetChangeList(int UserID, string ConnStr, String ModuleId, String Patbm
            , ChangeNoticeTypeEnum NoticeType)
        {
            EmpChangeNoticeList noticeList = new EmpChangeNoticeList();
            THRDAL access = new THRDAL(ConnStr);
            try
            {
                //存放条件
                THRCommand cmdStat = new THRCommand("select gz_stat.condition from gz_stat where patbm = @patbm");
                cmdStat.Parameters.AddWithValue("@patbm", Patbm);
                string statCondition = (string)access.ExecuteScalar(cmdStat);
                // When the set condition is missing, an empty list is returned before any other
                // query runs.
                if (statCondition == null)
                {
                    return noticeList;
                }
                HrUserFun tmpFun = new HrUserFun(UserID, ConnStr);
                string a01Filter = "(" + tmpFun.GetTableFilterSql("GZ_PatsetData" + Patbm, "010201") + ")";

                string sqlComm = " select rytranstemplates.TemplateID,rytranstemplates.Caption,0 as A0199Flag from rytransinstances inner join rytranstemplates on rytransinstances.TemplateID=rytranstemplates.TemplateID inner join A01 on rytransinstances.A0188=A01.A0188 "
                   + " where rytransinstances.result = 2 and rytransinstances.active = 1 and rytranstemplates.noticecode like '_0%' "
                   + " and " + statCondition + " and " + tmpFun.GetTableFilterSql("A01", "") + " ";
                switch (NoticeType)
                {
                    case ChangeNoticeTypeEnum.Active:
                        sqlComm += " and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')";
                        break;
                    case ChangeNoticeTypeEnum.Suspend:
                        sqlComm += " and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1)";
                        break;
                }

                sqlComm += " union  select  rytranstemplates.TemplateID,rytranstemplates.Caption,0 as A0199Flag from rytransinstances inner join rytranstemplates on rytransinstances.TemplateID=rytranstemplates.TemplateID inner join gz_patsetdata" + Patbm + " on rytransinstances.A0188=gz_patsetdata" + Patbm + ".A0188 "
                   + " where rytransinstances.result = 2 and rytransinstances.active = 1 and rytranstemplates.noticecode like '_0%' "
                   + " and " + tmpFun.GetTableFilterSql("rytransinstances", "") + " ";
                switch (NoticeType)
                {
                    case ChangeNoticeTypeEnum.Active:
                        sqlComm += " and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "')";
                        break;
                    case ChangeNoticeTypeEnum.Suspend:
                        sqlComm += " and exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and GZ_ChangeLog.patbm = '" + Patbm + "' and State = 1) ";
                        break;
                }


                //构建sql语句
                StringBuilder builder = new StringBuilder(sqlComm);

                StringBuilder tmpSqlBuilder = new StringBuilder(
                    "select TransTableName,b.ColName from rytranstemplates,RYTransFields,Webcolumns a,Webcolumns b");
                // Finds the TransTableName and field column for every template field whose target
                // column is A0199, across all templates. Each result row adds one more union
                // branch.
                tmpSqlBuilder.Append(" where rytranstemplates.TemplateID = RYTransFields.TemplateID and RYTransFields.TargetColumnID = a.columnID and a.colname = 'A0199' and RYTransFields.columnID = b.columnID ");

                DbDataReader tmpReader = access.ExecuteReader(tmpSqlBuilder.ToString());
                while (tmpReader.Read())
                {
                    builder.Append(" union select patTable.TemplateID,caption,1 as A0199Flag ");
                    builder.Append(" from (select  RYTransFields.TemplateID,  count(RYTransFields.TemplateID) as AffectCount ");
                    builder.AppendFormat(" from rytransinstances,A01,RYTransFields,{0} ", tmpReader["TransTableName"].ToString());
                    builder.Append(" where rytransinstances.result = 2 and rytransinstances.active = 1 ");
                    builder.Append(" and rytransinstances.A0188 = A01.A0188 and RYTransFields.TemplateID = rytransinstances.TemplateID and ");
                    builder.AppendFormat(" {0}.TransactionID = rytransinstances.TransactionID and {1} = 0 ", tmpReader["TransTableName"].ToString()
                        , tmpReader["ColName"].ToString());
                    builder.Append(" and noticecode like '_0%' and  rytransinstances.A0188 = A01.A0188 and ");
                    builder.Append(statCondition);

                    builder.AppendFormat(" and {0} ", a01Filter.ToLower().Replace("gz_patsetdata" + Patbm, "A01"));

                    // This branch always requires that no log row exists for this Patbm, whatever
                    // NoticeType is.
                    builder.AppendFormat(" and not exists(select 1 from GZ_ChangeLog where GZ_ChangeLog.LogType = 2 and GZ_ChangeLog.LogID = rytransinstances.transactionid and patbm = '{0}') ", Patbm);
                    builder.Append(" group by  RYTransFields.TemplateID) patTable, rytranstemplates bb where patTable.TemplateID= bb.TemplateID");

                }
                tmpReader.Close();

                DbDataReader reader = access.ExecuteReader(builder.ToString());

                // Keeps only the first row read for each TemplateID. A later row for the same
                // template, for example one with a different A0199Flag, is ignored.
                Hashtable hashT = new Hashtable();
                while (reader.Read())
                {
                    if (hashT[reader["TemplateID"].ToString()] == null)
                    {
                        hashT[reader["TemplateID"].ToString()] = reader["TemplateID"].ToString();
                        EmpChangeNotice tmpChg = new EmpChangeNotice()
                        {
                            UpdatorType = Convert.ToInt32(reader["TemplateID"]),
                            Caption = (string)reader["Caption"],
                            A0199Flag = Convert.ToInt32(reader["A0199Flag"])
                        };
                        noticeList.Add(tmpChg);
                    }
                }
                reader.Close();
            }
            finally
            {
                access.Close();
            }
            return noticeList;
        }
        #endregion

        /// <summary>
        /// Set to 1 by the five-argument GetChangeList when the template came from the A0199
        /// branch, and 0 otherwise.
        /// </summary>
        public int A0199Flag { get; set; }

        /// <summary>
        /// Set only by the two-argument GetChangeList, from the count of instances for the
        /// template.
        /// </summary>
        public int AffectCount { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Returns FException, which stays null until the long UpdateTransFlag overload records a
        /// failure.
        /// </summary>
        public Exception LastException
        {
            get
            {
                return FException;
            }
        }

        /// <summary>
        /// Holds the TemplateID of the listed template.
        /// </summary>
        public int UpdatorType { get; set; }

    }
}
