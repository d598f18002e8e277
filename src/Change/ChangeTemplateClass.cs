/*
 * Reads, saves, enables, disables and deletes rows of RYTransTemplates, together with the field
 * lists, the business table and the WebFuncFrame rows tied to each template. Loading uses a
 * 27-column select list whose ordinals both InitTransInfo overloads read. GetFields then fills a
 * set of field lists chosen by the load option. SaveTemplate inserts or updates the row and saves
 * five field lists. UpdateExpToTrans then rebuilds the stored SQL texts from lists reloaded from
 * the database, and InsertRights syncs the function codes. SaveTemplate dereferences ConditionSet
 * and all five lists, so load with ChangeFieldTypeEnum.Reserve or assign them, and set
 * ConditionSet, before saving.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TelleLia.DBFun;
using TelleLia.DBObject;
using TelleLia.Pub;
using MyHRDAL;
using TelleLia.Qry;
using log4net;

namespace TelleLia.Change
{
    /// <summary>
    /// ChangeTemplateClass 的摘要说明。
    /// </summary>
    public class ChangeTemplateClass
    {
        /// <summary>
        /// Enum form of the Active column. GetTransList filters on the column, while ResumeTemplate
        /// and StopTemplate write the column directly without touching this field.
        /// </summary>
        private DataStatEnum _active;
        private ChangeFieldList _colAffectedFields;
        private ChangeFieldList _colAfterFields;
        private ChangeFieldList _colBeforeFields;
        private ChangeFieldList _colChangeFields;
        private ChangeFieldList _colLogFields;
        private ChangeFieldList _colReserveFields;
        /// <summary>
        /// Has no property setter and is filled only by GetFields and UpdateExpToTrans;
        /// UpdateExpToTrans turns it into the SelectInsertRYLeibieSql text.
        /// </summary>
        private ChangeFieldList _colRYTypeFieldList;
        private ChangeFieldList _colShownFields;
        private int _iApproveLevel;
        /// <summary>
        /// Written to the Stage column; UpdateExpToTrans resets it to 0 before saving it.
        /// </summary>
        private int _iInitialStage;
        private int _iTemplateID;
        private string _sCaption;
        private string _sCaptionEnus;
        private string _sCaptionZhtw;
        private string _sDescription;
        private string _sInsertFields;
        private string _sInsertSql;
        private string _sModuleID;
        private string _sNoticeCode;
        private string _sRYLeibieList;
        private string _sSelectBeforeSql;
        private string _sSelectInsertRYLeibieSql;
        private string _sSelectShowSql;
        private string _sSelectUpdateChangeSql;
        private string _sSelectUpdateLogSql;
        private string _sTransTableName;
        private ChangeTypeEnum _transTypeEnum;
        /// <summary>
        /// Module id given to the created business table and to the apply, query and approval rows
        /// in WebFuncFrame; the ESS row uses 21 instead.
        /// </summary>
        private const string conModuleID = "03";
        /// <summary>
        /// Column order here is what InitTransInfo relies on, reading by ordinal 0 to 26.
        /// GetTemplate and GetTemplateByTransaction spell out the same list inline, so a column
        /// change must be made in all three places and in both InitTransInfo overloads.
        /// </summary>
        private const string conSelectExp = "SELECT ModuleId, TemplateID, Caption, TransTableName, TemplateType, ApproveNeeded, RYLeibie, Active, Description,SelectShowSql, SelectBeforeSql, InsertFields, InsertSql, Stage, NoticeCode, SelectUpdateChangeSql, SelectUpdateLogSql,SelectInsertRYLeibieSql,AllowEss,NoDuplicate,RYTransTemplates.Condition,ConditionSetID,FilterEmp,EnableType,NeedAttach, CaptionEnus, CaptionZhtw FROM  RYTransTemplates";
        /// <summary>
        /// Prefix of every created business table name. CreateTable passes the literal A4 to
        /// GetNextCode rather than this constant, so the two must stay equal.
        /// </summary>
        private const string conTablePre = "A4";
        /// <summary>
        /// Table type whose TableVisible and AccessModule CreateTable copies onto each new table.
        /// </summary>
        private const int conTableTypeID = 9;

        /// <summary>
        /// 初始化模版
        /// </summary>
        public ChangeTemplateClass()
        {
        }

        /// <summary>
        /// 初始化模版
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="LoadOption">选项</param>
        public ChangeTemplateClass(int TemplateID, ChangeFieldTypeEnum LoadOption)
        {
            // Loads the row at once. With ChangeFieldTypeEnum.None, only the template columns are
            // filled and every field list stays null.
            GetTemplate(TemplateID, LoadOption);
        }

        /// <summary>
        /// 检验流程节点功能代码是最后一个流程节点功能代码
        /// </summary>
        /// <param name="TemplateID"></param>
        /// <param name="strFuncCode"></param>
        /// <returns></returns>
        public static bool IsEndMarkApproveFuncCode(int TemplateID, string strFuncCode)
        {
            // Counts approval codes of the template that sort after the given one. InsertRights
            // names approval rows 030403:TemplateID:level, and strFuncCode is the part after that
            // prefix, so a zero count means it is the highest level. Example with TemplateID 5 and
            // levels 1 to 3: code 2 is compared with 030403:5:2; 030403:5:3 is greater, so the
            // count is 1 and the result is false. Code 3 gives a count of 0 and returns true.
            THRDAL dal = new THRDAL();
            string sSql = "";
            sSql = "select count(*) from WebFuncFrame  where Func_Code like '030403:" + TemplateID +
                   ":%' and Func_Code>'030403:" + TemplateID + ":' + @FuncCode";
            THRCommand cmd = new THRCommand(sSql);
            // A null code becomes empty, so the comparison is against the bare prefix and any
            // existing level row makes the method return false.
            cmd.Parameters.Add("@FuncCode", SqlDbType.VarChar).Value = strFuncCode ?? string.Empty;
            // The COUNT(*) scalar is parsed from its string form; any later row means this is not
            // the last level.
            if (int.Parse(dal.ExecuteScalar(cmd).ToString()) > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断是否存在已生效的流程
        /// </summary>
        /// <param name="TemplateID">模版号</param>
        private bool IsExistActive(int TemplateID)
        {
            // True when at least one instance of the template has Result = 1 and active = 1;
            // Delete and StopTemplate refuse to act in that case. TOP 1 stops at the first match.
            StringBuilder objSql = new StringBuilder(" select top 1  TransactionID from ryTransInstances where ");
            objSql.AppendFormat(" TemplateID = {0}", TemplateID);
            objSql.AppendFormat(" and Result =1 and active =1 ");
            return HrSqlHelper.HasRecord(objSql.ToString());
        }
        /// <summary>
        /// 检查是否已经存在相同名称的业务
        /// </summary>
        /// <param name="Caption"></param>
        /// <param name="TemplateID"></param>
        /// <returns></returns>
        public bool IsExistCaption(string Caption, int TemplateID)
        {
            // Caption is matched with LIKE, so % or _ inside it act as wildcards, and a plain
            // caption matches under the column's collation. The template's own id is excluded, so
            // re-saving it under its current caption is not reported. One matching row is enough
            // to return true.
            bool bIsExist = false;
            THRDAL objDal = new THRDAL();
            THRCommand cmd = new THRCommand(" select Caption from RYTransTemplates where TemplateID <>@TemplateID and Caption like @Caption");
            cmd.Parameters.Add("@Caption", SqlDbType.VarChar, 60).Value = Caption;
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = TemplateID;
            DbDataReader dr = objDal.ExecuteReader(cmd);
            if (dr.Read())
            {
                bIsExist = true;
            }
            dr.Close();
            objDal.Close();
            return bIsExist;
        }
        /// <summary>
        /// 创建该业务的对应表
        /// </summary>
        /// <returns></returns>
        private string CreateTable()
        {
            // Creates the business table for a new template and returns its name. The order number
            // comes from the dictionary counter for A4; for example, 12 gives A412, and 12 is also
            // stored as TableOrder. Caption must already be set because it forms the table label.
            string sTableName;
            HrDBTable objWebTable = new HrDBTable();
            HrDBTableType objTableType = new HrDBTableType();
            HrDictionary objHrDict = new HrDictionary();

            // Type 9 is loaded first so its TableVisible and AccessModule can be copied below.
            objTableType.GetTableType(conTableTypeID);
            int iTableOrder = objHrDict.GetNextCode("A4");
            sTableName = conTablePre + iTableOrder.ToString();
            objWebTable.TableName = sTableName;
            objWebTable.TableLabel = this.Caption + " 业务";
            objWebTable.TableType = conTableTypeID;
            objWebTable.TableOrder = iTableOrder;
            objWebTable.TableVisible = objTableType.TableVisible;
            objWebTable.AccessModule = objTableType.AccessModule;
            objWebTable.ModuleId = conModuleID.ToString();
            // The table is created here, before SaveTemplate inserts the template row that names
            // it.
            objWebTable.Create();
            return sTableName;
        }

        /// <summary>
        /// 删除一个模版及相应的权限和表信息
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <returns></returns>
        public bool Delete(int TemplateID)
        {
            // Returns false and deletes nothing while an active instance of the template exists.
            // Otherwise it removes, in order, the business table, the function-code rows and the
            // template row. The table name must be read before the template row is gone, since
            // that row is where it is stored. The return value reflects only the final delete.
            bool bResult = false;
            if (IsExistActive(TemplateID)) //该模版已经有生效文本
            {
                return bResult;
            }
            //删除业务对应的表
            DeleteTable(HrSqlHelper.ExecuteScalar(" select TransTableName from ryTransTemplates where templateID =" + TemplateID.ToString()).ToString());
            //删除该业务对应的权限
            DeleteRight(TemplateID);
            //删除业务对应的模版
			return HrSqlHelper.ExecuteNonQuery(" delete from  ryTransTemplates  where TemplateID = " + TemplateID.ToString());
        }

        /// <summary>
        /// 删除对应的表
        /// </summary>
        /// <param name="TableName">表名</param>
        private void DeleteTable(string TableName)
        {
            // Delete supplies the name from ryTransTemplates.TransTableName; HrDBTable drops the
            // table by that name.
            HrDBTable objTable = new HrDBTable();
            objTable.TableName = TableName;
            objTable.DeleteTable();
        }

        /// <summary>
        /// 根据相关信息,结合WebTables.SelectShowSql,拼写业务显示的SQL语句,
        /// 约定:主表名称为TransTemplates.TransTableName的;员工表为A01
        /// 
        /// 显示的SQL语句格式: SELECT *
        /// FROM RYTransInstances
        /// WHERE (RYTransInstances.TransactionID = @TransactionID)
        /// </summary>
        /// <returns>显示的SQL语句</returns>
        public string ConcatShowSql()
        {
            // Composes the display query from the stored SelectShowSql and TransTableName, both of
            // which must be loaded. With SelectShowSql ' A01.A0188 , T1.C1' and table A412, the
            // text is ' select  A01.A0188 , T1.C1, A412.*, RYTransInstances.*  from
            // A01,RYTransInstances,A412  where A01.A0188 = RYTransInstances.A0188 and
            // RYTransInstances.TransactionID = A412.TransactionID'. No single TransactionID is
            // selected; a caller that wants one row appends that condition.
            StringBuilder objSql = new StringBuilder(" select ");
            string strMasterTable = this.TransTableName;

            // The text after 'select' needs SelectShowSql to be non-empty. UpdateExpToTrans always
            // starts it with ' A01.A0188 ', so a saved template supplies at least that column.
            objSql.Append(this.SelectShowSql); // 取得特殊处理SQL语句
            objSql.AppendFormat(", {0}.*,", strMasterTable);
            objSql.Append(" RYTransInstances.* ");
            objSql.AppendFormat(" from A01,RYTransInstances,{0} ", strMasterTable);
            objSql.AppendFormat(" where A01.A0188 = RYTransInstances.A0188 and  RYTransInstances.TransactionID = {0}.TransactionID", strMasterTable);
            return objSql.ToString();
        }

        /// <summary>
        /// 获取模版的审批功能代码列表
        /// </summary>
        /// <param name="TemplateID"></param>
        /// <returns></returns>
        public ArrayList GetApproveFuncCodeList(int TemplateID)
        {
            // Collects every WebFuncFrame code under 030403:TemplateID:, which InsertRights writes
            // as one code per approval level. No ORDER BY is used, so the order is whatever the
            // reader returns. An empty list means no approval rows exist.
            StringBuilder objSql = new StringBuilder(" select Func_Code from WebFuncFrame ");
            objSql.AppendFormat(" where Func_Code like '030403:{0}:%'", TemplateID);
            THRDAL objCodeDAL = new THRDAL();
            DbDataReader objCodeReader = objCodeDAL.ExecuteReader(objSql.ToString());
            ArrayList arrFuncCodeList = new ArrayList();
            while (objCodeReader.Read())
            {
                arrFuncCodeList.Add(objCodeReader.GetString(0));
            }
            objCodeReader.Close();
            objCodeDAL.Close();
            return arrFuncCodeList;
        }

        /// <summary>
        /// 根据字段列表中各字段的ModuleID,生成业务表的ModuleID
        /// </summary>
        /// <returns>业务表的ModelID</returns>
        private string GetModuleCode()
        {
            // Builds a 30-character mask that starts as all '1'. It writes '0' at each position
            // named by a module that owns a table holding one of the affected target columns,
            // skipping this template's own module. Example: target columns in tables of modules 01
            // and 05 clear indexes 1 and 5, giving 1011101111 followed by twenty more 1s.
            // SaveTemplate stores the result in NoticeCode.
            string sModuleID = new string('1', 30);

            // The leading 0 keeps the IN list valid when AffectFieldList is empty; the query then
            // reads 'in (0)' and matches only a ColumnID of 0.
            StringBuilder objColumnIDList = new StringBuilder("0");
            ChangeFieldList objFieldList = new ChangeFieldList();

            #region 拼写字段列表
            // SaveTemplate fills AffectFieldList from ChangeFieldList before calling this.
            foreach (ChangeField objChangeField in this.AffectFieldList)
            {
                objColumnIDList.Append(",");
                objColumnIDList.Append(objChangeField.TargetColumnID);
            }
            #endregion

            THRDAL objTableDAL = new THRDAL();
            StringBuilder objSql = new StringBuilder(" select distinct ModuleId from WebTables where ");
            // Leaves this template's own module out of the mask. Its quotes are doubled and null
            // is treated as empty.
            objSql.AppendFormat("ModuleId not like '{0}'", (this.ModuleId ?? string.Empty).Replace("'", "''"));
            objSql.AppendFormat(" and TableName in ( select TableName from WebColumns where ColumnID in ({0})  )", objColumnIDList.ToString());
            DbDataReader objModuleReader = objTableDAL.ExecuteReader(objSql.ToString());
            while (objModuleReader.Read())
            {
                try
                {
                    // ModuleId must parse as an integer from 0 to 29. A non-number or an
                    // out-of-range position throws inside the try, so that module is skipped and
                    // the mask is unchanged. Index 29 still works because Substring(30) returns an
                    // empty string.
                    int iIndex = int.Parse(objModuleReader.GetString(0));
                    sModuleID = sModuleID.Substring(0, iIndex) + '0' + sModuleID.Substring(iIndex + 1);
                }
                catch (Exception ex)
                {
                }
            }
            objModuleReader.Close();
            objTableDAL.Close();
            return sModuleID;
        }
        /// <summary>
        /// 获取ModuleId下的业务列表
        /// </summary>
        /// <param name="activeType">DataStatEnum活动类型</param>
        /// <returns>ModuleId,所属模块, activeType活动状态</returns>
        public ChangeTemplateList GetTransList(string ModuleId, DataStatEnum activeType)
        {
            // Each template returned is a new object filled from one DataRow. Field lists are not
            // loaded, and this instance's own state is not changed.
            ChangeTemplateList objChangeTemplateList = new ChangeTemplateList();
            string strSelectExp = conSelectExp;
            THRCommand objTHRCommand = new THRCommand();
            strSelectExp += " Where ModuleId=@ModuleId";
            objTHRCommand.Parameters.Add("@ModuleId", SqlDbType.VarChar, 20).Value = ModuleId;
            // DataStatEnum.None drops the Active filter, so templates of the module in every state
            // are returned; any other value is compared as its integer.
            if (activeType != DataStatEnum.None)
            {
                strSelectExp += " And Active=@Active";
                objTHRCommand.Parameters.Add("@Active", SqlDbType.Int).Value = (int)activeType;
            }
            objTHRCommand.CommandText = strSelectExp;

            THRDAL objTHRDAL = new THRDAL();
            DataSet objDataSet = objTHRDAL.ExecuteWithQuery(objTHRCommand);
            // A null DataSet gives an empty list.
            if (objDataSet != null)
            {
                foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
                {
                    ChangeTemplateClass objChangeTemplateClass = new ChangeTemplateClass();
                    InitTransInfo(objDataRow, objChangeTemplateClass);
                    objChangeTemplateList.Add(objChangeTemplateClass);
                }
            }
            return objChangeTemplateList;
        }

        /// <summary>
        /// 获取字段配置
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="LoadOption">加载字段配置的类型选项</param>
        public void GetFields(int TemplateID, ChangeFieldTypeEnum LoadOption)
        {
            // Each option loads everything the previous one loads plus one more list. TargetBefore
            // loads only the before list; TargetAfter adds the after and RYType lists; Log adds
            // the log list; Show adds the shown list; Affect adds the affected list; Reserve adds
            // the reserved list. Lists an option does not cover keep their previous values.
            // Read-only lists are written through their backing fields.
            ChangeField objChanageField = new ChangeField();
            switch (LoadOption)
            {
                case ChangeFieldTypeEnum.TargetBefore://读取字段对应信息表(业务过程中指定之前)
                    this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                    // Only this option points ChangeFieldList at the before list; every other
                    // loading option points it at the after list.
                    this.ChangeFieldList = this.BeforFieldList;
                    break;
                case ChangeFieldTypeEnum.TargetAfter://读取字段对应信息表(业务过程中指定之后)
                    this._colAfterFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter);
                    this._colRYTypeFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.RYType);
                    this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                    this.ChangeFieldList = this.AfterFieldList;
                    break;
                case ChangeFieldTypeEnum.Log://读取字段对应信息表(日志)
                    this.LogFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Log);
                    this._colAfterFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter);
                    this._colRYTypeFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.RYType);
                    this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                    this.ChangeFieldList = this.AfterFieldList;
                    break;
                case ChangeFieldTypeEnum.Show://读取字段对应信息表(显示)
                    this.ShownFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Show);
                    this.LogFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Log);
                    this._colAfterFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter);
                    this._colRYTypeFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.RYType);
                    this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                    this.ChangeFieldList = this.AfterFieldList;
                    break;
                case ChangeFieldTypeEnum.Affect://读取字段对应信息表(影响)
                    this.AffectFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Affect);
                    this.ShownFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Show);
                    this.LogFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Log);
                    this._colAfterFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter);
                    this._colRYTypeFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.RYType);
                    this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                    this.ChangeFieldList = this.AfterFieldList;
                    break;
                case ChangeFieldTypeEnum.Reserve://读取字段对应信息表(保留)
                    {
                        // Reserve is the only option that fills all five lists SaveTemplate later
                        // saves, so an object loaded for editing and saving needs it unless those
                        // lists are assigned directly.
                        this.ReserveFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Reserve);
                        this.AffectFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Affect);
                        this.ShownFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Show);
                        this.LogFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.Log);
                        this._colAfterFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetAfter);
                        this._colRYTypeFieldList = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.RYType);
                        this._colBeforeFields = objChanageField.GetFieldLists(TemplateID, ChangeFieldTypeEnum.TargetBefore);
                        this.ChangeFieldList = this.AfterFieldList;
                        break;
                    }
                // Flow falls through to default, so no list is loaded and ChangeFieldList keeps
                // its previous value.
                case ChangeFieldTypeEnum.Flow://读取字段对应信息表(流程)
                default:
                    break;
            }
        }

        /// <summary>
        /// 读取Template相关信息
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <param name="LoadOption">加载字段配置的类型选项</param>
        public void GetTemplate(int TemplateID, ChangeFieldTypeEnum LoadOption)
        {
            // Reads the template row with the same column list as conSelectExp, with the id
            // formatted into the text. The loop copies each returned row into this object, so if
            // no row comes back nothing changes, yet field loading below still runs for the id.
            string exp = "SELECT ModuleId, TemplateID, Caption, TransTableName, TemplateType, ApproveNeeded, RYLeibie, Active, Description,SelectShowSql, SelectBeforeSql, InsertFields, InsertSql, Stage, NoticeCode, SelectUpdateChangeSql, SelectUpdateLogSql,SelectInsertRYLeibieSql,AllowEss,NoDuplicate,RYTransTemplates.Condition,ConditionSetID,FilterEmp,EnableType,NeedAttach, CaptionEnus, CaptionZhtw FROM  RYTransTemplates  where TemplateID = " + TemplateID.ToString();
            THRDAL objHRDAL = new THRDAL();
            DbDataReader TemplateReader = objHRDAL.ExecuteReader(exp.ToString());
            while (TemplateReader.Read())
            {
                InitTransInfo(TemplateReader, this);
            }
            TemplateReader.Close();
            objHRDAL.Close();

            // None stops after the template columns. Every other option, Flow included, goes to
            // GetFields, which does nothing for Flow.
            switch (LoadOption)
            {
                case ChangeFieldTypeEnum.None://不读取字段配置信息
                    {
                        break;
                    }
                default:
                    {
                        GetFields(TemplateID, LoadOption);
                        break;
                    }
            }
        }
        /// <summary>
        /// 获取特定模板信息
        /// </summary>
        /// <param name="TransactionID">指定TransactionID</param>
        public void GetTemplateByTransaction(int TransactionID)
        {
            // Finds the template through the RYTransInstances row of the transaction and copies
            // only the first returned row. No field lists are loaded, and an unknown TransactionID
            // leaves the object unchanged.
            string exp = "SELECT ModuleId, TemplateID, Caption, TransTableName, TemplateType, ApproveNeeded, RYLeibie, Active, Description,SelectShowSql, SelectBeforeSql, InsertFields, InsertSql, Stage, NoticeCode, SelectUpdateChangeSql, SelectUpdateLogSql,SelectInsertRYLeibieSql,AllowEss,NoDuplicate,RYTransTemplates.Condition,ConditionSetID,FilterEmp,EnableType,NeedAttach, CaptionEnus, CaptionZhtw FROM  RYTransTemplates where TemplateID in ( select TemplateID from RYTransInstances where Transactionid = " + TransactionID.ToString() + " )";
            THRDAL thDT = new THRDAL();
            DbDataReader TemplateReader = thDT.ExecuteReader(exp.ToString());
            if (TemplateReader.Read())
            {
                InitTransInfo(TemplateReader, this);
            }
            TemplateReader.Close();
            thDT.Close();
        }

        /// <summary>
        /// 获取业务中记录的生效日期
        /// </summary>
        /// <param name="transactionID">业务记录编号</param>
        /// <returns></returns>
        public DateTime GetEnableTimeOfTransTable(int transactionID)
        {
            // Reads EnableTime from this template's business table, so TransTableName must be
            // loaded first. A missing row or NULL gives default(DateTime), which is
            // DateTime.MinValue. A non-null value must be a DateTime or the cast throws.
            THRDAL objThrdal = new THRDAL();
            THRCommand objThrcommand = new THRCommand();
            objThrcommand.CommandText = "Select EnableTime From " + TransTableName + " Where TransactionID=@TransactionID";
            objThrcommand.Parameters.Add("@TransactionID", SqlDbType.Int).Value = transactionID;
            object obj = objThrdal.ExecuteScalar(objThrcommand);
            if (obj == null || obj == System.DBNull.Value)
            {
                return default(DateTime);
            }
            else
            {
                return (DateTime)obj;
            }
        }
        /// <summary>
        /// 插入模版相应权限
        /// </summary>
        /// <param name="da"></param>
        /// <param name="FuncCode"></param>
        /// <param name="FuncName"></param>
        /// <param name="FuncParent"></param>
        /// <param name="URL"></param>
        /// <param name="BaseTable"></param>
        /// <param name="PromptCon"></param>
        /// <param name="ModuldID"></param>
        public void InsertRight(THRDAL da, string FuncCode, string FuncName, string FuncParent, string URL, string BaseTable, string PromptCon, string ModuldID)
        {
            // Upserts one WebFuncFrame row using the caller's DAL. If the code already exists
            // (matched with LIKE), only Func_Name is changed; ModuleId, parent, URL and PromptCon
            // are written only when the row is new. Each value passes through CommonFun.Soften4Sql
            // before being quoted into the text.
            StringBuilder objSql = new StringBuilder("select Func_Code  from WebFuncFrame");
            objSql.AppendFormat(" where Func_code like '{0}'", CommonFun.Soften4Sql(FuncCode));
            // A null scalar means no row matched, and that decides between insert and update.
            if (da.ExecuteScalar(objSql.ToString()) == null)
            {
                objSql = new StringBuilder("insert into WebFuncFrame ( ModuleId,Func_Code, Func_Name,  Func_Parent, Func_Url, BaseTable,  PromptCon) values(");
                objSql.AppendFormat("'{0}'", CommonFun.Soften4Sql(ModuldID));
                objSql.AppendFormat(",'{0}'", CommonFun.Soften4Sql(FuncCode));
                objSql.AppendFormat(",'{0}'", CommonFun.Soften4Sql(FuncName));
                objSql.AppendFormat(",'{0}'", CommonFun.Soften4Sql(FuncParent));
                objSql.AppendFormat(",'{0}'", CommonFun.Soften4Sql(URL));
                objSql.AppendFormat(",'{0}'", "RyTransInstances");
                objSql.AppendFormat(",'{0}')", CommonFun.Soften4Sql(PromptCon));
                da.ExecuteNonQuery(objSql.ToString());
            }
            else
            {
                objSql = new StringBuilder("update WebFuncFrame set ");
                objSql.AppendFormat(" Func_Name = '{0}'", CommonFun.Soften4Sql(FuncName));
                objSql.AppendFormat(" where Func_Code like '{0}'", CommonFun.Soften4Sql(FuncCode));
                da.ExecuteNonQuery(objSql.ToString());
            }
        }

        /// <summary>
        /// 为模版设置权限
        /// </summary>
        /// <returns>true为成功false为不成功</returns>
        private bool InsertRights()
        {
            // Syncs the template's function codes on one shared DAL. The apply row
            // (030401:TemplateID:) and the query row (030402:TemplateID:) are upserted every time.
            // Approval rows depend on ApproveLevel, and the ESS row (211001:TemplateID:) depends
            // on AllowEss. The method always returns true.
            int TemplateID = this.TemplateID;
            string Caption = this.Caption;
            THRDAL da = new THRDAL();
            string sFuncCodeP;
            sFuncCodeP = "030401";
            InsertRight(da, sFuncCodeP + ":" + TemplateID + ":", Caption + "[业务申请]", sFuncCodeP,
                "Emp/ProfessionInstanceT.aspx?TemplateID=" + TemplateID.ToString(), "", "", conModuleID.ToString());

            sFuncCodeP = "030402";
            InsertRight(da, sFuncCodeP + ":" + TemplateID + ":", Caption + "[业务查询]", sFuncCodeP,
              "Emp/ProfessionMaintT.aspx?TemplateID=" + TemplateID.ToString(), "", "", conModuleID.ToString());

            int i = this.ApproveLevel;
            // Example: TemplateID 7 with ApproveLevel 3 upserts 030403:7:1 to 030403:7:3, named
            // Caption[业务审批]1级审批 and so on. URLs end in ApproveLevel=1 to 3 and PromptCon ends in
            // stage=0 to 2. It then deletes any higher levels left from an earlier, larger
            // ApproveLevel.
            if (i > 0)
            {
                sFuncCodeP = "030403";
                string sFuncCode = sFuncCodeP + ":" + TemplateID + ":";
                string sFuncName = Caption + "[业务审批]";
                string sFuncParent = sFuncCodeP;
                string sFuncUrl = "Emp/ProfessionApproveT.aspx?TemplateID=" + TemplateID.ToString() + "&ApproveLevel=";
                string sBaseTable = this.TransTableName;
                string sPromptCon = " templateid = " + TemplateID.ToString() + " and active =1 and result=1 and stage=";
                for (int idx = 1; idx <= i; ++idx)
                {
                    // Level idx lists instances at stage idx-1, so level 1 lists stage 0, the
                    // value UpdateExpToTrans saves as Stage.
                    InsertRight(da, sFuncCode + idx,
                        sFuncName + idx.ToString() + "级审批",
                        sFuncParent, sFuncUrl + idx, sBaseTable, sPromptCon + (idx - 1).ToString(), conModuleID.ToString());
                }
                StringBuilder objSql = new StringBuilder(" delete from Webfuncframe ");
                objSql.AppendFormat(" where Func_Code like '{0}%'", sFuncCode);
                // SQL SUBSTRING is 1-based, so a start of Length+1 skips the prefix; for
                // 030403:7:, which has 9 characters, reading starts at character 10. Comparing
                // that text with the integer ApproveLevel makes SQL Server convert it to int, so a
                // leftover 030403:7:4 is deleted when ApproveLevel is 3.
                objSql.AppendFormat(" and substring(Func_Code,{0},10) > {1}", sFuncCode.Length + 1, i);
                da.ExecuteNonQuery(objSql.ToString());
            }
            else
            {
                // An ApproveLevel of 0 or below (0, -1 or -2 as the property describes) removes
                // every approval row of the template.
                sFuncCodeP = "030403";
                string sFuncCode = sFuncCodeP + ":" + TemplateID + ":";
                StringBuilder objSql = new StringBuilder(" delete from Webfuncframe ");
                objSql.AppendFormat(" where Func_Code like '{0}%'", sFuncCode);
                da.ExecuteNonQuery(objSql.ToString());
            }
            // AllowEss is compared as text with 1. Any other value, null included, removes the
            // exact ESS code through DeleteRight(string).
            if (AllowEss == "1")
            {
                sFuncCodeP = "211001";
                // The ESS row gets module 21 and an empty URL, parent 211001.
                InsertRight(da, sFuncCodeP + ":" + TemplateID + ":", Caption + "[业务申请]", sFuncCodeP,
                    "", "", "", "21");
            }
            else
            {
                sFuncCodeP = "211001";
                DeleteRight(sFuncCodeP + ":" + TemplateID + ":");
            }
            //添加自由流程时，要将原先权限删除
            if (i == -2)
            {
                sFuncCodeP = "030403";
                string sFuncCode = sFuncCodeP + ":" + TemplateID + ":";
                StringBuilder objSql = new StringBuilder(" delete from Webfuncframe ");
                objSql.AppendFormat(" where Func_Code like '{0}%'", sFuncCode);
                da.ExecuteNonQuery(objSql.ToString());
            }  
            return true;
        }

        /// <summary>
        /// 重新生效,即重新允许用该模版生成业务文档
        /// </summary>
        /// <param name="TemplateID"></param>
        /// <returns></returns>
        public bool ResumeTemplate(int TemplateID)
        {
            // Sets Active back to 1 without checking instances; the result is
            // HrSqlHelper.ExecuteNonQuery's bool.
            return HrSqlHelper.ExecuteNonQuery(" update ryTransTemplates set Active = 1 where TemplateID = " + TemplateID.ToString());
        }

        /// <summary>
        /// 保存信息至数据库,包括RYTransTemplates,WebFieldList,WebColumns等表,
        /// 以及为RYTransInstances表创建自增字段
        /// </summary>
        /// <returns>TemplateID</returns>
        public int SaveTemplate()
        {
            //将条件设置到数据库里
            string sExpression = ConditionSet.GetSqlExpression();
            // The condition text from the line above goes into Condition and SetId into
            // ConditionSetID, on both insert and update. ConditionSet must be non-null here, but
            // InitTransInfo sets it only when ConditionSetID is not null.
            string sConditionSetId = ConditionSet.SetId.ToString();
            //保存Template
            THRDAL da = new THRDAL();
            //体现修改后的几个影响到的字段 它加载出来的字段是从数据库取的字段 但是你的调整其实是发生在该类里面的相应的变量里的 前台页面现在是从这个变量里取值的 菜所以去更新了该类的变量后 再保存数据库 
            this.AffectFieldList.ChangFields = this.ChangeFieldList.ChangFields;      
            // NoticeCode is recomputed on every save and replaces the loaded value. This reads
            // AffectFieldList after the line above has updated it, and reads ModuleId to exclude
            // the template's own module.
            NoticeCode = GetModuleCode();
            // A TemplateID of 0 marks a new template, which gets a table created and a row
            // inserted; any other id updates the existing row.
            if (this.TemplateID == 0)
            {
                //创建对应表
                this.TransTableName = CreateTable();
                // CreateTable has already run, so TransTableName holds the new name (for example
                // A412) for this row. The batch ends with SELECT SCOPE_IDENTITY(), whose string
                // form is parsed into TemplateID below.
                string strSql = "Insert Into RYTransTemplates(ModuleId,Caption,CaptionEnus,CaptionZhtw,TransTableName,CreateDate,TemplateType,ApproveNeeded,RYLeibie, Active, Description,NoticeCode,AllowEss,NoDuplicate,RYTransTemplates.Condition,ConditionSetID,FilterEmp,EnableType,NeedAttach) "
                    + "Values(@ModuleId,@Caption,@CaptionEnus,@CaptionZhtw,@TransTableName,@CreateDate,@TemplateType,@ApproveNeeded,@RYLeibie,@Active, @Description,@NoticeCode,@AllowEss,@NoDuplicate,@Condition,@ConditionSetID,@FilterEmp,@EnableType,@NeedAttach); \n Select SCOPE_IDENTITY() ";
                THRCommand cmd = new THRCommand();
                cmd.CommandText = strSql;
                cmd.Parameters.Add("@ModuleId", SqlDbType.VarChar, 2);
                cmd.Parameters.Add("@Caption", SqlDbType.VarChar, 60);
                cmd.Parameters.Add("@CaptionEnus", SqlDbType.VarChar, 200);
                cmd.Parameters.Add("@CaptionZhtw", SqlDbType.VarChar, 200);
                cmd.Parameters.Add("@TransTableName", SqlDbType.VarChar, 20);
                cmd.Parameters.Add("@CreateDate", SqlDbType.DateTime);
                cmd.Parameters.Add("@TemplateType", SqlDbType.Int);
                cmd.Parameters.Add("@ApproveNeeded", SqlDbType.SmallInt);
                cmd.Parameters.Add("@RYLeibie", SqlDbType.VarChar, 255);
                cmd.Parameters.Add("@Active", SqlDbType.SmallInt);
                cmd.Parameters.Add("@Description", SqlDbType.Text);
                cmd.Parameters.Add("@NoticeCode", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@AllowEss", SqlDbType.Int);
                cmd.Parameters.Add("@NoDuplicate", SqlDbType.Int);
                cmd.Parameters.Add("@Condition", SqlDbType.VarChar, 8000);
                cmd.Parameters.Add("@ConditionSetID", SqlDbType.Int);
                cmd.Parameters.Add("@FilterEmp", SqlDbType.Int);
                cmd.Parameters.Add("@EnableType", SqlDbType.Int);
                cmd.Parameters.Add("@NeedAttach", SqlDbType.Int);

                cmd.Parameters["@ModuleId"].Value = this.ModuleId;
                cmd.Parameters["@Caption"].Value = this.Caption;
                // On insert, a null or empty CaptionEnus, CaptionZhtw or Description is stored as
                // NULL; the update branch passes these values unchanged.
                if (string.IsNullOrEmpty(this.CaptionEnus))
                {
                    cmd.Parameters["@CaptionEnus"].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters["@CaptionEnus"].Value = this.CaptionEnus;
                }
                if (string.IsNullOrEmpty(this.CaptionZhtw))
                {
                    cmd.Parameters["@CaptionZhtw"].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters["@CaptionZhtw"].Value = this.CaptionZhtw;
                }
                cmd.Parameters["@TransTableName"].Value = this.TransTableName;
                cmd.Parameters["@CreateDate"].Value = DateTime.Now;
                cmd.Parameters["@TemplateType"].Value = (int)this.TransactionTypeEnum;
                cmd.Parameters["@ApproveNeeded"].Value = this.ApproveLevel;
                cmd.Parameters["@RYLeibie"].Value = this.RYLeibieList;
                // A new template always starts active, whatever the Active property holds.
                cmd.Parameters["@Active"].Value = 1;
                if (string.IsNullOrEmpty(this.Description))
                {
                    cmd.Parameters["@Description"].Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters["@Description"].Value = this.Description;
                }

                cmd.Parameters["@NoticeCode"].Value = this.NoticeCode;
                cmd.Parameters["@AllowEss"].Value = this.AllowEss;
                cmd.Parameters["@NoDuplicate"].Value = this.NoDuplicate;
                //添加条件赋值
                cmd.Parameters["@Condition"].Value = sExpression;
                cmd.Parameters["@ConditionSetID"].Value = sConditionSetId;
                cmd.Parameters["@FilterEmp"].Value = this.FilterEmp;
                // A null EnableType is stored as NULL, while a null NeedAttach is stored as 0; the
                // update branch does the same.
                cmd.Parameters["@EnableType"].Value = this.EnableType.HasValue ? (object)this.EnableType.Value : System.DBNull.Value;
                cmd.Parameters["@NeedAttach"].Value = this.NeedAttach.HasValue ? this.NeedAttach.Value : 0;
                // The rest of this method uses the new identity: the field lists, the stored SQL
                // and the function codes are all keyed on TemplateID.
                TemplateID = int.Parse( da.ExecuteScalar(cmd).ToString());
            }
            else
            {
                // The update leaves ModuleId, TransTableName, TemplateType, Active and CreateDate
                // untouched. Its second statement reads back TransTableName, so the object ends up
                // with the stored table name even if the property was changed.
                string strSql = "Update RYTransTemplates Set Caption=@Caption,CaptionEnus=@CaptionEnus,CaptionZhtw=@CaptionZhtw,ApproveNeeded=@ApproveNeeded,RYLeibie=@RYLeibie,Description=@Description,NoticeCode=@NoticeCode,AllowEss=@AllowEss,NoDuplicate=@NoDuplicate,RYTransTemplates.Condition=@Condition,ConditionSetID=@ConditionSetID,FilterEmp=@FilterEmp,EnableType=@EnableType,NeedAttach=@NeedAttach where TemplateID=@TemplateID;\r\nSelect TransTableName From RYTRansTemplates Where TemplateID=@TemplateID";
                THRCommand cmd = new THRCommand();
                cmd.CommandText = strSql;
                cmd.Parameters.Add("@Caption", SqlDbType.VarChar, 60);
                cmd.Parameters.Add("@CaptionEnus", SqlDbType.VarChar, 200);
                cmd.Parameters.Add("@CaptionZhtw", SqlDbType.VarChar, 200);
                cmd.Parameters.Add("@ApproveNeeded", SqlDbType.SmallInt);
                cmd.Parameters.Add("@RYLeibie", SqlDbType.VarChar, 255);
                cmd.Parameters.Add("@Description", SqlDbType.Text);
                cmd.Parameters.Add("@NoticeCode", SqlDbType.VarChar, 30);
                cmd.Parameters.Add("@AllowEss", SqlDbType.Int);
                cmd.Parameters.Add("@NoDuplicate", SqlDbType.Int);
                cmd.Parameters.Add("@Condition", SqlDbType.VarChar, 8000);
                cmd.Parameters.Add("@ConditionSetID", SqlDbType.Int);
                cmd.Parameters.Add("@FilterEmp", SqlDbType.Int);
                cmd.Parameters.Add("@EnableType", SqlDbType.Int);
                cmd.Parameters.Add("@TemplateID", SqlDbType.Int);
                cmd.Parameters.Add("@NeedAttach", SqlDbType.Int);
                cmd.Parameters["@Caption"].Value = this.Caption;
                cmd.Parameters["@CaptionEnus"].Value = this.CaptionEnus;
                cmd.Parameters["@CaptionZhtw"].Value = this.CaptionZhtw;
                cmd.Parameters["@ApproveNeeded"].Value = this.ApproveLevel;
                cmd.Parameters["@RYLeibie"].Value = this.RYLeibieList;
                cmd.Parameters["@Description"].Value = this.Description;
                cmd.Parameters["@NoticeCode"].Value = this.NoticeCode;
                cmd.Parameters["@AllowEss"].Value = this.AllowEss;
                cmd.Parameters["@NoDuplicate"].Value = this.NoDuplicate;
                //添加条件赋值
                cmd.Parameters["@Condition"].Value = sExpression;
                cmd.Parameters["@ConditionSetID"].Value = sConditionSetId;
                cmd.Parameters["@FilterEmp"].Value = this.FilterEmp;
                cmd.Parameters["@EnableType"].Value = this.EnableType.HasValue ? (object)this.EnableType.Value : System.DBNull.Value;
                cmd.Parameters["@NeedAttach"].Value = this.NeedAttach.HasValue ? this.NeedAttach.Value : 0;
                cmd.Parameters["@TemplateID"].Value = this.TemplateID;
                this.TransTableName = (da.ExecuteScalar(cmd).ToString());
            }
            
            //保存FieldList
            string sTableName = this.TransTableName;
            int iTemplateID = this.TemplateID;
            // The edited changes live in ChangeFieldList, which GetFields points at
            // AfterFieldList, and they are saved under the TargetAfter type.
            this.ChangeFieldList.Save(iTemplateID, sTableName, ChangeFieldTypeEnum.TargetAfter);
            // All five lists are saved under their own types with the same id and table name. This
            // happens before UpdateExpToTrans, which reloads the Before, After, RYType, Show and
            // Log lists from the database to build the SQL texts.
            this.AffectFieldList.Save(iTemplateID, sTableName, ChangeFieldTypeEnum.Affect);
            this.LogFieldList.Save(iTemplateID, sTableName, ChangeFieldTypeEnum.Log);
            this.ReserveFieldList.Save(iTemplateID, sTableName, ChangeFieldTypeEnum.Reserve);
            this.ShownFieldList.Save(iTemplateID, sTableName, ChangeFieldTypeEnum.Show);
            // Runs after the lists are saved and before UpdateExpToTrans builds HrDBField objects
            // for those columns.
            HrWebColumns.ClearDictionary();
            UpdateExpToTrans();
            // InsertRights runs last, using Caption, ApproveLevel, AllowEss and TransTableName
            // from this object; its result is not checked.
            InsertRights();
            return this.TemplateID;
        }

        /// <summary>
        /// 模版失效,不允许根据该模版产生业务,但以前生成的业务仍然有效
        /// </summary>
        /// <param name="TemplateID"></param>
        /// <returns></returns>
        public bool StopTemplate(int TemplateID)
        {
            // Returns false while an active instance exists. Otherwise it sets Active to 0 and
            // leaves existing instance rows unchanged.
            if (IsExistActive(TemplateID)) //存在有效的流程
            {
                return false;
            }
            return HrSqlHelper.ExecuteNonQuery(" update ryTransTemplates set Active = 0 where TemplateID = " + TemplateID.ToString()); ;
        }
        /// <summary>
        /// 初始化ChangeTemplateClass object
        /// </summary>
        /// <param name="dr">体现信息读取DbDataReader对象</param>
        /// <param name="objTemplateClass">ChangeTemplateClass 对象</param>
        private void InitTransInfo(DbDataReader dr, ChangeTemplateClass objTemplateClass)
        {
            // Copies one row into objTemplateClass by ordinal, following conSelectExp. Typed
            // getters throw on NULL, so ModuleId, TemplateID, Caption, TransTableName,
            // TemplateType, ApproveNeeded, RYLeibie, Active and NoticeCode must be non-null.
            // Ordinals 5, 7 and 13 are read as Int16, and 1, 4, 23 and 24 as Int32.
            objTemplateClass.ModuleId = dr.GetString(0);
            objTemplateClass.TemplateID = dr.GetInt32(1);
            objTemplateClass.Caption = dr.GetString(2);
            // A missing translation becomes an empty string rather than null.
            if (!Convert.IsDBNull(dr[25]))
            {
                objTemplateClass.CaptionEnus = dr.GetString(25);
            }
            else
            {
                objTemplateClass.CaptionEnus = String.Empty;
            }
            if (!Convert.IsDBNull(dr[26]))
            {
                objTemplateClass.CaptionZhtw = dr.GetString(26);
            }
            else
            {
                objTemplateClass.CaptionZhtw = String.Empty;
            }
            objTemplateClass.TransTableName = dr.GetString(3);
            objTemplateClass.TransactionTypeEnum = (ChangeTypeEnum)dr.GetInt32(4);
            objTemplateClass.ApproveLevel = dr.GetInt16(5);
            objTemplateClass.RYLeibieList = dr.GetString(6);
            objTemplateClass.Active = (DataStatEnum)dr.GetInt16(7);
            // GetValue(...).ToString() turns NULL into an empty string, so these text columns may
            // be NULL.
            objTemplateClass.Description = dr.GetValue(8).ToString();
            objTemplateClass.SelectShowSql = dr.GetValue(9).ToString();
            objTemplateClass.SelectBeforeSql = dr.GetValue(10).ToString();
            objTemplateClass.InsertFields = dr.GetValue(11).ToString();
            objTemplateClass.InsertSql = dr.GetValue(12).ToString();
            // A NULL Stage leaves InitialStage at its previous value, which is 0 on a new object.
            if (!Convert.IsDBNull(dr[13]))
            {
                objTemplateClass.InitialStage = dr.GetInt16(13);
            }
            objTemplateClass.NoticeCode = dr.GetString(14);
            objTemplateClass.SelectUpdateChangeSql = dr.GetValue(15).ToString();
            objTemplateClass.SelectUpdateLogSql = dr.GetValue(16).ToString();
            objTemplateClass.SelectInsertRYLeibieSql = dr.GetValue(17).ToString();
            objTemplateClass.AllowEss = dr.GetValue(18).ToString();
            objTemplateClass.NoDuplicate = dr.GetValue(19).ToString();
            objTemplateClass.Condition = dr.GetValue(20).ToString();
            // ConditionSet is built only for a non-null ConditionSetID; otherwise it keeps its
            // previous value, which is null on a new object.
            if (dr[21] !=System.DBNull.Value )
            {
                objTemplateClass.ConditionSet = new ConSet((int)dr[21],1);
            }
            objTemplateClass.FilterEmp = dr.GetValue(22).ToString();
            // A NULL EnableType or NeedAttach leaves the property unchanged; on a new object that
            // is null, which SaveTemplate writes as NULL and 0.
            if (!dr.IsDBNull(23))
            {
                objTemplateClass.EnableType = dr.GetInt32(23);
            }
            if (!dr.IsDBNull(24))
            {
                objTemplateClass.NeedAttach = dr.GetInt32(24);
            }
        }
        /// <summary>
        /// 初始化ChangeTemplateClass object
        /// </summary>
        /// <param name="dr">体现信息读取DataRow对象</param>
        /// <param name="objTemplateClass">ChangeTemplateClass 对象</param>
        private void InitTransInfo(DataRow dr, ChangeTemplateClass objTemplateClass)
        {
            // Uses the same ordinal mapping as the reader overload but goes through ToString and
            // Convert. NULL text columns therefore become empty strings instead of throwing, and
            // integer columns accept any type Convert.ToInt32 handles. A NULL TemplateID,
            // TemplateType, ApproveNeeded or Active still throws.
            objTemplateClass.ModuleId = dr[0].ToString();
            objTemplateClass.TemplateID = Convert.ToInt32(dr[1]);
            objTemplateClass.Caption = dr[2].ToString();
            if (!Convert.IsDBNull(dr[25]))
            {
                objTemplateClass.CaptionEnus = dr[25].ToString();
            }
            else
            {
                objTemplateClass.CaptionEnus = String.Empty;
            }
            if (!Convert.IsDBNull(dr[26]))
            {
                objTemplateClass.CaptionZhtw = dr[26].ToString();
            }
            else
            {
                objTemplateClass.CaptionZhtw = String.Empty;
            }
            objTemplateClass.TransTableName = dr[3].ToString();
            objTemplateClass.TransactionTypeEnum = (ChangeTypeEnum)Convert.ToInt32(dr[4]);
            objTemplateClass.ApproveLevel = Convert.ToInt32(dr[5]);
            objTemplateClass.RYLeibieList = dr[6].ToString();
            objTemplateClass.Active = (DataStatEnum)Convert.ToInt32(dr[7]);
            objTemplateClass.Description = dr[8].ToString();
            objTemplateClass.SelectShowSql = dr[9].ToString();
            objTemplateClass.SelectBeforeSql = dr[10].ToString();
            objTemplateClass.InsertFields = dr[11].ToString();
            objTemplateClass.InsertSql = dr[12].ToString();
            if (!Convert.IsDBNull(dr[13]))
            {
                objTemplateClass.InitialStage = Convert.ToInt32(dr[13]);
            }
            objTemplateClass.NoticeCode = dr[14].ToString();
            objTemplateClass.SelectUpdateChangeSql = Convert.ToString(dr[15]);
            objTemplateClass.SelectUpdateLogSql = Convert.ToString(dr[16]);
            objTemplateClass.SelectInsertRYLeibieSql = Convert.ToString(dr[17]);
            objTemplateClass.AllowEss = Convert.ToString(dr[18]);
            objTemplateClass.NoDuplicate = Convert.ToString(dr[19]);
            objTemplateClass.Condition = Convert.ToString(dr[20]);
            if (!Convert.IsDBNull(dr[21]))
            {
                objTemplateClass.ConditionSet = new ConSet(Convert.ToInt32(dr[21]), 1);
            }
            objTemplateClass.FilterEmp = Convert.ToString(dr[22]);
            if (!Convert.IsDBNull(dr[23]))
            {
                objTemplateClass.EnableType = Convert.ToInt32(dr[23]);
            }
            if (!Convert.IsDBNull(dr[24]))
            {
                objTemplateClass.NeedAttach = Convert.ToInt32(dr[24]);
            }
        }
        /// <summary>
        /// 删除模版的所有权限
        /// </summary>
        /// <param name="TemplateID">模版ID</param>
        /// <returns></returns>
        private bool DeleteRight(int TemplateID)
        {
            // In LIKE, each _ matches one character, so '0304__:TemplateID:%' removes the 030401,
            // 030402 and 030403 rows of the template and any other 0304 code with two more
            // characters. The second DELETE in the same batch removes the exact ESS code
            // 211001:TemplateID:.
            StringBuilder objSql = new StringBuilder(" delete from WebFuncFrame ");
            objSql.AppendFormat("where  Func_Code like '0304__:{0}:%'", TemplateID);
            objSql.AppendFormat(" delete from WebFuncFrame where  Func_Code = '211001:{0}:'", TemplateID);
            return HrSqlHelper.ExecuteNonQuery(objSql.ToString());
        }

        /// <summary>
        /// 删除指定功能代码的权限
        /// </summary>
        /// <param name="funcCode">功能代码</param>
        /// <returns></returns>
        public bool DeleteRight(string funcCode)
        {
            StringBuilder objSql = new StringBuilder(" delete from WebFuncFrame ");
            // Matches exactly, not with LIKE; quotes are doubled and null is treated as empty.
            objSql.AppendFormat("where  Func_Code = '{0}'", (funcCode ?? string.Empty).Replace("'", "''"));
            return HrSqlHelper.ExecuteNonQuery(objSql.ToString());
        }

        /// <summary>
        /// 更新查询sql语句
        /// </summary>
        private void UpdateExpToTrans()
        {
            // Rebuilds the SQL texts on the template row from field lists reloaded from the
            // database. It must run after the lists are saved and once TemplateID and
            // TransTableName are final. ReserveFieldList is not reloaded and is read as it is in
            // memory. The texts go only to the database, so this object's SelectShowSql, InsertSql
            // and similar properties keep their old values until the template is loaded again.
            ChangeField objChangeField = new ChangeField();
            int iTemplateID = this.TemplateID;
            this._colBeforeFields = objChangeField.GetFieldLists(iTemplateID, ChangeFieldTypeEnum.TargetBefore);
            this._colAfterFields = objChangeField.GetFieldLists(iTemplateID, ChangeFieldTypeEnum.TargetAfter);
            this._colRYTypeFieldList = objChangeField.GetFieldLists(iTemplateID, ChangeFieldTypeEnum.RYType);
            this.ShownFieldList = objChangeField.GetFieldLists(iTemplateID, ChangeFieldTypeEnum.Show);
            this.LogFieldList = objChangeField.GetFieldLists(iTemplateID, ChangeFieldTypeEnum.Log);

            #region 更新rytranstemplates表
            //更新显示用SELECT SQL语句
            //插入相应数据的INSERT SQL语句

            StringBuilder objUpdateShowSql = new StringBuilder(" A01.A0188 ");
            // Example: a before field with source column S1 and target C1 gives ' select A0188 ,
            // S1 C1 from A01 '. Columns have no table prefix and use the target names as aliases.
            StringBuilder objUpdateBeforeSql = new StringBuilder(" select A0188 ");
            StringBuilder objUpdateFieldSql = new StringBuilder();//insert到ryTransInstance
            StringBuilder objUpdateValueSql = new StringBuilder();//insert到ryTransInstance
            StringBuilder objUpdateChangeSql = new StringBuilder(" select ryTransinstances.A0188 A0188 ");
            StringBuilder objUpdateLogSql = new StringBuilder(" select ryTransinstances.A0188 A0188 ");
            StringBuilder objUpdateRYLeibieSql = new StringBuilder();          
            
            int i = 0;
            // Example: shown columns T1.C1 and T2.C2 give ' A01.A0188 , T1.C1, T2.C2', which
            // ConcatShowSql places after 'select'.
            foreach (ChangeField objShownField in this.ShownFieldList)
            {
                HrDBField objHrDBField = new HrDBField(objShownField.ColumnID);
                objUpdateShowSql.Append(", ");
                objUpdateShowSql.Append(objHrDBField.TableName);
                objUpdateShowSql.Append('.');
                objUpdateShowSql.Append(objHrDBField.ColName);
                i++;
            }
            #region 影响指定前
            i = 0;
            foreach (ChangeField objBeforeField in this.BeforFieldList)
            {
                HrDBField objSrcField = new HrDBField(objBeforeField.SourceColumnID);
                HrDBField objTargetField = new HrDBField(objBeforeField.ColumnID);

                // i decides only the leading comma of the insert field and value lists;
                // SelectBeforeSql always gets one because it already holds A0188.
                if (i != 0)
                {
                    objUpdateFieldSql.Append(", ");
                    objUpdateValueSql.Append(", ");
                }
                objUpdateBeforeSql.Append(", ");
                string sTargetColName = objTargetField.ColName;
                objUpdateBeforeSql.Append(objSrcField.ColName);
                objUpdateBeforeSql.Append(" ");//因为不是显示所以就不加前缀
                objUpdateBeforeSql.Append(sTargetColName);
                objUpdateFieldSql.Append(sTargetColName);
                switch (objTargetField.ColType.ToUpper())
                {
                    case "INT":
                    case "INT IDENTITY":
                    case "SMALLINT":
                    case "SMALLMONEY":
                    case "FLOAT":
                    case "MONEY":
                    case "DECIMAL":
                    // Numeric columns get a bare @Name token. Text and date columns get '@Name',
                    // Unicode columns too (InsertTrans swaps '@Name' for a parameter). These tokens are
                    // text inside the stored statement and are not parameters of any command here.
                    case "NUMERIC":
                        objUpdateValueSql.Append('@');
                        objUpdateValueSql.Append(sTargetColName);
                        break;
                    case "CHAR":
                    case "VARCHAR":
                    case "TEXT":
                    case "DATE":
                    case "DATETIME":
                        objUpdateValueSql.Append("'@");
                        objUpdateValueSql.Append(sTargetColName);
                        objUpdateValueSql.Append("'");
                        break;
                    case "NCHAR":
                    case "NVARCHAR":
                    case "NTEXT":
                        objUpdateValueSql.Append("'@");
                        objUpdateValueSql.Append(sTargetColName);
                        objUpdateValueSql.Append("'");
                        break;
                }
                // Before fields with a TargetColumnID also feed the log query, aliased as
                // table_column of that target, e.g. ', A412.C1 T9_C9'.
                if (objBeforeField.TargetColumnID > 0)
                {
                    HrDBField hdf = new HrDBField(objBeforeField.TargetColumnID);
                    objUpdateLogSql.AppendFormat(", {0}.{1} ", objTargetField.TableName, objTargetField.ColName);
                    objUpdateLogSql.AppendFormat("{0}_{1}", hdf.TableName, hdf.ColName);
                }
                i++;
            }
            objUpdateBeforeSql.Append(" from A01 ");
            // InsertFields keeps only the before-field target columns; TransactionID and the
            // constant after-field columns are appended after this copy is taken.
            string strUpdateFieldSql = objUpdateFieldSql.ToString();
            objUpdateFieldSql.Append(", TransactionID");
            objUpdateValueSql.Append(", '@TransactionID'");
            // Stage is set to 0 here and the after loop sets 0 again, so Stage is saved as 0.
            this.InitialStage = 0;
            #endregion
            #region 影响指定后
            foreach (ChangeField objAfterField in this.AfterFieldList)
            {
                string sColumnValue = objAfterField.ColumnValue;
                HrDBField objDestField = new HrDBField(objAfterField.ColumnID);
                HrDBField objSrcField = new HrDBField(objAfterField.SourceColumnID);
                // Example: an after field with destination A412.D1 and source T1.C1 adds ',
                // A412.D1 T1_C1', so each value is named after the column it will change.
                objUpdateChangeSql.AppendFormat(", {0}.{1} ", objDestField.TableName, objDestField.ColName);
                objUpdateChangeSql.AppendFormat("{0}_{1}", objSrcField.TableName, objSrcField.ColName);
                if (objAfterField.TargetColumnID > 0)
                {
                    HrDBField hdf = new HrDBField(objAfterField.TargetColumnID);
                    objUpdateLogSql.AppendFormat(", {0}.{1} ", objDestField.TableName, objDestField.ColName);
                    objUpdateLogSql.AppendFormat("{0}_{1}", hdf.TableName, hdf.ColName);
                }
                // Only a non-empty ColumnValue adds a constant to the insert, with its quotes
                // doubled.
                if (sColumnValue.Length > 0)
                {
                    this.InitialStage = 0;//null值拿到的都是唯一的流程最初节点

                    objUpdateFieldSql.Append(", ");
                    objUpdateFieldSql.Append(objDestField.ColName);

                    objUpdateValueSql.Append(", '");
                    objUpdateValueSql.Append(sColumnValue.Replace("'", "''"));
                    objUpdateValueSql.Append("'");
                }
            }
            #endregion

            #region 日志
            // Every log field is added without a TargetColumnID check, aliased after its
            // TargetColumnID column.
            foreach (ChangeField objLogField in this.LogFieldList)
            {
                HrDBField objDestField = new HrDBField(objLogField.ColumnID);
                HrDBField objSrcField = new HrDBField(objLogField.TargetColumnID);
                objUpdateLogSql.AppendFormat(", {0}.{1} ", objDestField.TableName, objDestField.ColName);
                objUpdateLogSql.AppendFormat("{0}_{1}", objSrcField.TableName, objSrcField.ColName);
            }
            #endregion
            #region 保留字段
            foreach (ChangeField objReserveField in this.ReserveFieldList)
            {
                // Reserve fields join the log query only when they have a target column.
                if (objReserveField.TargetColumnID > 0)
                {
                    HrDBField objDestField = new HrDBField(objReserveField.ColumnID);
                    HrDBField objSrcField = new HrDBField(objReserveField.TargetColumnID);
                    objUpdateLogSql.AppendFormat(", {0}.{1} ", objDestField.TableName, objDestField.ColName);
                    objUpdateLogSql.AppendFormat("{0}_{1}", objSrcField.TableName, objSrcField.ColName);
                }
            }
            #endregion
            //体现业务处理带出的业务原类型
            if (this.RYTypeFieldList.Count > 0)
            {
                objUpdateRYLeibieSql.Append(" select ryTransinstances.A0188 A0188 ");
                foreach (ChangeField objRYTypeField in this.RYTypeFieldList)
                {
                    HrDBField objDestField = new HrDBField(objRYTypeField.ColumnID);
                    HrDBField objSrcField = new HrDBField(objRYTypeField.SourceColumnID);
                    objUpdateRYLeibieSql.AppendFormat(",{0}.{1}", objDestField.TableName, objDestField.ColName);
                    objUpdateRYLeibieSql.AppendFormat(" {0}_{1}", objSrcField.TableName, objSrcField.ColName);
                    if (objRYTypeField.TargetColumnID > 0)
                    {
                        HrDBField hdf = new HrDBField(objRYTypeField.TargetColumnID);
                        objUpdateLogSql.AppendFormat(", {0}.{1} ", objDestField.TableName, objDestField.ColName);
                        objUpdateLogSql.AppendFormat("{0}_{1}", hdf.TableName, hdf.ColName);
                    }
                }
                objUpdateRYLeibieSql.AppendFormat(" from RYTransInstances, {0} ", TransTableName);
                objUpdateRYLeibieSql.AppendFormat(" where RYTransInstances.TransactionID = {0}.TransactionID ", TransTableName);
            }
            // Example: before fields C1 (INT) and C2 (VARCHAR) plus an after field D1 with
            // ColumnValue x'y give 'insert into A412 (C1, C2, TransactionID, D1) values(@C1,
            // '@C2', '@TransactionID', 'x''y')'.
            StringBuilder objInsertSql = new StringBuilder("insert into ");
            objInsertSql.Append(this.TransTableName);
            objInsertSql.Append(" (");
            objInsertSql.Append(objUpdateFieldSql.ToString());
            objInsertSql.Append(") values(");
            objInsertSql.Append(objUpdateValueSql.ToString());
            objInsertSql.Append(")");
            // The change, log and RYType queries all join RYTransInstances to the business table
            // on TransactionID and start from ryTransinstances.A0188.
            objUpdateChangeSql.AppendFormat(" from RYTransInstances, {0} ", TransTableName);
            objUpdateChangeSql.AppendFormat(" where RYTransInstances.TransactionID = {0}.TransactionID ", TransTableName);
            objUpdateLogSql.AppendFormat(" from RYTransInstances, {0} ", TransTableName);
            objUpdateLogSql.AppendFormat(" where RYTransInstances.TransactionID = {0}.TransactionID ", TransTableName);
            THRCommand cmd = new THRCommand();
            cmd.CommandText = "update rytranstemplates set SelectShowSql=@SelectShowSql, SelectBeforeSql=@SelectBeforeSql, InsertFields=@InsertFields, InsertSql=@InsertSql, Stage=@Stage, SelectUpdateChangeSql=@SelectUpdateChangeSql, SelectUpdateLogSql=@SelectUpdateLogSql, SelectInsertRYLeibieSql=@SelectInsertRYLeibieSql where TemplateID=@TemplateID";//约定:INSERT一个新业务记录时的sql,左边是字段名
            // A size of -1 sends the texts as varchar(max), so long statements are not cut to a
            // fixed length.
            cmd.Parameters.Add("@SelectShowSql", SqlDbType.VarChar, -1).Value = objUpdateShowSql.ToString();
            cmd.Parameters.Add("@SelectBeforeSql", SqlDbType.VarChar, -1).Value = objUpdateBeforeSql.ToString();
            cmd.Parameters.Add("@InsertFields", SqlDbType.VarChar, -1).Value = strUpdateFieldSql;
            cmd.Parameters.Add("@InsertSql", SqlDbType.VarChar, -1).Value = objInsertSql.ToString();
            cmd.Parameters.Add("@Stage", SqlDbType.SmallInt).Value = this.InitialStage;
            cmd.Parameters.Add("@SelectUpdateChangeSql", SqlDbType.VarChar, -1).Value = objUpdateChangeSql.ToString();
            cmd.Parameters.Add("@SelectUpdateLogSql", SqlDbType.VarChar, -1).Value = objUpdateLogSql.ToString();
            cmd.Parameters.Add("@SelectInsertRYLeibieSql", SqlDbType.VarChar, -1).Value = objUpdateRYLeibieSql.ToString();
            cmd.Parameters.Add("@TemplateID", SqlDbType.Int).Value = iTemplateID;
            THRDAL objUpdateDal = new THRDAL();
            // ExecuteScalar runs the UPDATE; its return value is not used.
            objUpdateDal.ExecuteScalar(cmd);
            #endregion
        }

        /// <summary>
        /// 业务生效状态
        /// </summary>
        public DataStatEnum Active
        {
            // Loaded from Active. SaveTemplate writes 1 on insert and never writes it on update,
            // so changing this property alone is not persisted; ResumeTemplate and StopTemplate
            // change the column.
            get
            {
                return this._active;
            }
            set
            {
                this._active = value;
            }
        }

        /// <summary>
        /// 影响字段列表
        /// </summary>
        public ChangeFieldList AffectFieldList
        {
            // Saved under the Affect type. SaveTemplate replaces its ChangFields with those of
            // ChangeFieldList, and GetModuleCode reads its TargetColumnID values.
            get
            {
                return this._colAffectedFields;
            }
            set
            {
                this._colAffectedFields = value;
            }
        }

        /// <summary>
        /// 影响指定之后字段列表
        /// </summary>
        public ChangeFieldList AfterFieldList
        {
            // Read-only. It is filled by GetFields for every option except TargetBefore and Flow,
            // and again by UpdateExpToTrans.
            get
            {
                return this._colAfterFields;
            }
        }

        /// <summary>
        /// 审批级数
        /// 审批级数=0为无需审批
        /// 审批级数＝-1为自由流程
        /// 审批级数=-2纯日志
        /// </summary>
        public int ApproveLevel
        {
            // Stored in ApproveNeeded as a smallint. A value above 0 makes InsertRights create
            // that many approval codes, which IsEndMarkApproveFuncCode checks against.
            get
            {
                return this._iApproveLevel;
            }
            set
            {
                this._iApproveLevel = value;
            }
        }

        /// <summary>
        /// 影响指定之前字段列表
        /// </summary>
        public ChangeFieldList BeforFieldList
        {
            // Read-only; it drives SelectBeforeSql, InsertFields and the placeholder part of
            // InsertSql.
            get
            {
                return this._colBeforeFields;
            }
        }

        /// <summary>
        /// 业务标题
        /// </summary>
        public string Caption
        {
            get
            {
                // Forms the created table's label and every function name; it is bound as
                // VarChar(60) on save.
                return this._sCaption;
            }
            set
            {
                this._sCaption = value;
            }
        }
        /// <summary>
        /// 业务英文标题
        /// </summary>
        public string CaptionEnus
        {
            get
            {
                return this._sCaptionEnus;
            }
            set
            {
                this._sCaptionEnus = value;
            }
        }
        /// <summary>
        /// 业务繁体标题
        /// </summary>
        public string CaptionZhtw
        {
            get
            {
                return this._sCaptionZhtw;
            }
            set
            {
                this._sCaptionZhtw = value;
            }
        }

        /// <summary>
        /// 变化字段列表
        /// </summary>
        public ChangeFieldList ChangeFieldList
        {
            // The list callers edit; SaveTemplate copies its ChangFields into AffectFieldList
            // before anything is saved.
            get
            {
                return this._colChangeFields;
            }
            set
            {
                this._colChangeFields = value;
            }
        }
        /// <summary>
        /// 业务是否允许员工自助申请
        /// </summary>
        public string AllowEss
        {
            // Text form of the AllowEss column. Exactly 1 makes InsertRights create the ESS code,
            // and any other value removes it; it is bound to an Int parameter on save.
            get;
            set;
        }
        /// <summary>
        /// 业务注释
        /// </summary>
        public string Description
        {
            get
            {
                return this._sDescription;
            }
            set
            {
                this._sDescription = value;
            }
        }

        /// <summary>
        /// 流程初始节点编码
        /// </summary>
        public int InitialStage
        {
            // UpdateExpToTrans resets it to 0 and writes it to Stage.
            get
            {
                return this._iInitialStage;
            }
            set
            {
                this._iInitialStage = value;
            }
        }

        /// <summary>
        /// 用户INSERT数据到业务临时表所用的字段,以逗号分隔(包括了必要的字段)
        /// </summary>
        public string InsertFields
        {
            // After a save, the stored value is the comma list of before-field target columns,
            // without TransactionID.
            get
            {
                return this._sInsertFields;
            }
            set
            {
                this._sInsertFields = value;
            }
        }

        /// <summary>
        /// 用于插入流程数据到业务表的SQL语句
        /// </summary>
        public string InsertSql
        {
            // After a save, holds the @Name, '@Name' and '@TransactionID' tokens built by
            // UpdateExpToTrans rather than actual values.
            get
            {
                return this._sInsertSql;
            }
            set
            {
                this._sInsertSql = value;
            }
        }

        /// <summary>
        /// 影响日志列表
        /// </summary>
        public ChangeFieldList LogFieldList
        {
            get
            {
                return this._colLogFields;
            }
            set
            {
                this._colLogFields = value;
            }
        }

        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleId
        {
            // Written only on insert, as VarChar(2). GetModuleCode leaves this module out of the
            // notice mask.
            get
            {
                return this._sModuleID;
            }
            set
            {
                this._sModuleID = value;
            }
        }
        /// <summary>
        /// 去除重复 1 允许 0 不允许
        /// </summary>
        public string NoDuplicate { get; set; }

        /// <summary>
        /// 通知字段
        /// </summary>
        public string NoticeCode
        {
            // Replaced on each save by GetModuleCode's 30-character mask.
            get
            {
                return this._sNoticeCode;
            }
            set
            {
                this._sNoticeCode = value;
            }
        }

        /// <summary>
        /// 保留字段列表
        /// </summary>
        public ChangeFieldList ReserveFieldList
        {
            // Saved under Reserve and read from memory by UpdateExpToTrans, so it must be set
            // before SaveTemplate; only GetFields with Reserve loads it.
            get
            {
                return this._colReserveFields;
            }
            set
            {
                this._colReserveFields = value;
            }
        }

        /// <summary>
        /// 体现到业务表中业务类型
        /// </summary>
        public string RYLeibieList
        {
            // Stored as text in RYLeibie, bound as VarChar(255).
            get
            {
                return this._sRYLeibieList;
            }
            set
            {
                this._sRYLeibieList = value;
            }
        }

        /// <summary>
        /// 业务类型字段列表
        /// </summary>
        public ChangeFieldList RYTypeFieldList
        {
            // Read-only; a non-empty list produces SelectInsertRYLeibieSql.
            get
            {
                return this._colRYTypeFieldList;
            }
        }

        /// <summary>
        /// 读取指定之前的SQL语句
        /// </summary>
        public string SelectBeforeSql
        {
            get
            {
                return this._sSelectBeforeSql;
            }
            set
            {
                this._sSelectBeforeSql = value;
            }
        }

        /// <summary>
        /// 体现到业务表的SQL
        /// </summary>
        public string SelectInsertRYLeibieSql
        {
            get
            {
                return this._sSelectInsertRYLeibieSql;
            }
            set
            {
                this._sSelectInsertRYLeibieSql = value;
            }
        }


        /// <summary>
        /// The column list ConcatShowSql places after 'select'; after a save it begins with '
        /// A01.A0188 ' followed by the shown columns.
        /// </summary>
        public string SelectShowSql
        {
            get
            {
                return this._sSelectShowSql;
            }
            set
            {
                this._sSelectShowSql = value;
            }
        }

        /// <summary>
        /// 读取影响指定之后的SQL语句
        /// </summary>
        public string SelectUpdateChangeSql
        {
            // Stored query whose value columns are aliased sourcetable_sourcecolumn.
            get
            {
                return this._sSelectUpdateChangeSql;
            }
            set
            {
                this._sSelectUpdateChangeSql = value;
            }
        }

        /// <summary>
        /// 读取写入日志的SQL语句
        /// </summary>
        public string SelectUpdateLogSql
        {
            // Stored log query; aliases come from each field's TargetColumnID column.
            get
            {
                return this._sSelectUpdateLogSql;
            }
            set
            {
                this._sSelectUpdateLogSql = value;
            }
        }

        /// <summary>
        /// 显示字段列表
        /// </summary>
        public ChangeFieldList ShownFieldList
        {
            get
            {
                return this._colShownFields;
            }
            set
            {
                this._colShownFields = value;
            }
        }

        /// <summary>
        /// 模版ID
        /// </summary>
        public int TemplateID
        {
            // 0 means the template is not saved yet; SaveTemplate sets it from SCOPE_IDENTITY on
            // insert.
            get
            {
                return this._iTemplateID;
            }
            set
            {
                this._iTemplateID = value;
            }
        }

        /// <summary>
        /// 业务种类(指定/自定义)
        /// </summary>
        public ChangeTypeEnum TransactionTypeEnum
        {
            get
            {
                return this._transTypeEnum;
            }
            set
            {
                this._transTypeEnum = value;
            }
        }

        /// <summary>
        /// 主表名称(存储业务数据的内容)
        /// </summary>
        public string TransTableName
        {
            // Set by CreateTable for a new template and read back from the row on update.
            // ConcatShowSql, GetEnableTimeOfTransTable and UpdateExpToTrans build SQL around it,
            // so it must be loaded first.
            get
            {
                return this._sTransTableName;
            }
            set
            {
                this._sTransTableName = value;
            }
        }

        /// <summary>
        /// 智能过滤掉离职人员
        /// </summary>
        public string FilterEmp { get; set; }

        /// <summary>
        /// 业务条件语句
        /// </summary>
        public string Condition { get; set; }
         /// <summary>
        /// 业务条件集
        /// </summary>
        public ConSet ConditionSet { get; set; }

        /// <summary>
        /// 生效日期
        /// </summary>
        public int? EnableType { get; set; }

        /// <summary>
        /// 附件必填项 0：不必填，1：文档类型；   2：图片类型
        /// </summary>
        public int? NeedAttach { get; set; }
    }
}
