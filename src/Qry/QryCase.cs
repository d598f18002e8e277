/*
 * Represents a saved query plan: a row of RYQuerySavers that points to one ConSet through SetId
 * and records the owner, sharing flag, module, group code, table list and generated condition SQL.
 * Save checks the plan with CheckExecuteExp unless the set has pre-conditions, then saves the
 * ConSet and inserts or updates the plan row with the set's ID. CheckExecuteExp joins PrimaryTable
 * to each related table through JoinKeys and test-runs a one-row query through QryProject; it also
 * fills TableList and ConExp. LoadCase, GetCaseList, IsSameName and Delete read or remove plan
 * rows by ID, owner and module.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Linq;
using TelleLia.DBFun;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.Qry
{
    /// <summary>
    ///     查询方案
    /// </summary>
    public class QryCase
    {
        /// <summary>
        ///     相关联的字段表
        /// </summary>
        private ArrayList _colJoinFields;

        /// <summary>
        ///     查询条件集对象
        /// </summary>
        private ConSet _conSet;

        /// <summary>
        ///     是否共享方案
        /// </summary>
        private QryCaseShareEnum _isShare;

        /// <summary>
        ///     用户ID
        /// </summary>
        private int _userId;

        /// <summary>
        ///     保存的ID
        /// </summary>
        private int _saverId;

        /// <summary>
        ///     标题
        /// </summary>
        private string _caption;

        /// <summary>
        ///     条件表达式
        /// </summary>
        private string _conExp;

        /// <summary>
        ///     用户所在访问组，保密中为用户密级
        /// </summary>
        private string _groupCode;

        /// <summary>
        ///     外键关联关系表达式
        /// </summary>
        private string _joinExp;

        /// <summary>
        ///     模块ID,用户名模块
        /// </summary>
        private string _moduleId;

        /// <summary>
        ///     主表
        /// </summary>
        private string _primaryTable;

        /// <summary>
        ///     涉及的表
        /// </summary>
        private string _tableList;

        /// <summary>
        /// 关联类型
        /// </summary>
        private JoinTypeEnum joinTypeEnum;


        /// <summary>
        ///     实例化类
        /// </summary>
        public QryCase()
        {
            // Starts with an empty table list and empty expressions and uses inner joins, so
            // CheckExecuteExp and Save work on non-null strings.
            _tableList = "";
            _conExp = "";
            _joinExp = "";
            joinTypeEnum = JoinTypeEnum.InnerJoin;
        }

        /// <summary>
        ///     实例化类
        /// </summary>
        /// <param name="SaverID">保存的ID</param>
        /// <param name="Caption">标题</param>
        public QryCase(int SaverID, string Caption)
        {
            _tableList = "";
            _conExp = "";
            _joinExp = "";
            joinTypeEnum = JoinTypeEnum.InnerJoin;
            this.SaverID = SaverID;
            this.Caption = Caption;
        }

        /// <summary>
        ///     查询条件执行
        /// </summary>
        /// <returns>是否执行</returns>
        public bool CheckExecuteExp()
        {
            // A set with no items fails the check. ConditionSet with its items, JoinKeys and
            // PrimaryTable must be set before this is called.
            if (_conSet.ConditionCollection.Count == 0)
                return false;

            // The probe query selects the column of the first item, so that column's table must be
            // among the joined tables.
            var fd = new HrField(((ConItem)_conSet.ConditionCollection[0]).ColumnID);
            var tableList = _conSet.GetRelatedTableList(PrimaryTable);
            var tableRelationList = new HrTableRelationList();

            //表集合
            _tableList = PrimaryTable;

            //关联表达式集合
            foreach (HrTable t in tableList)
            {
                _tableList = _tableList + "," + t.TableName;
                // For each related table, only the first join key it contains is used, giving one
                // PrimaryTable.key to table.key relation with this plan's join type. A table with
                // no matching key is still listed in FROM, but without a relation.
                foreach (string key in _colJoinFields)
                {
                    if (t.CheckFieldExist(key) > 0)
                    {
                        //根据条件，得到表关联关系
                        tableRelationList.Add(new HrTableRelation(PrimaryTable + "." + key, t.TableName + "." + key, joinTypeEnum));
                        break;
                    }
                }
            }

            //根据关联关系，得到关联表达式
            _joinExp = "";
            var i = 0;

            foreach (HrTableRelation tr in tableRelationList)
            {
                // Relations are chained with " and ", e.g. two relations give "R1 and R2".
                if (i == 0)
                    _joinExp = tr.GetRelation();
                else
                    _joinExp = _joinExp + " and " + tr.GetRelation();
                i++;
            }

            //条件表达式
            _conExp = _conSet.GetSqlExpression(1);

            //设置表达式：关联条件为真或条件语句为真

            var exp = _joinExp;
            // The condition SQL above was built with isPre 1, so pre-condition items add
            // predicates built from their ':' values or fixed date literals instead of emptying
            // the result. The join and condition texts are then combined with " and ", and either
            // one may be empty.
            if (exp.Length == 0)
                exp = _conExp;
            else if (_conExp.Length > 0)
                exp = exp + " and " + _conExp;

            // 'top 1' limits the probe to one row. The tables are listed comma-separated, and the
            // join relations go into the WHERE clause.
            var sql = "select top 1 " + fd.TableName + "." + fd.ColName + "  from " + _tableList;
            if (exp.Length > 0)
                sql = sql + " where " + exp;

            // Returns whatever QryProject.CheckExecuteExp reports for the probe. _tableList,
            // _joinExp and _conExp keep the values built here, and Save stores TableList.
            return new QryProject().CheckExecuteExp(sql);
        }

        /// <summary>
        ///     检查两个数据库表是否存在主次表关系
        /// </summary>
        /// <param name="ForeignTables">外表</param>
        /// <param name="FieldList">字段列表</param>
        public bool IsHasForeignTable(string ForeignTables, string FieldList)
        {
            var tables = ForeignTables.Split(',');
            // Each table name becomes its own parameter (@T0, @T1, ...), and the field IDs are
            // reparsed by ToIdList. The result is true when any column of those tables has one of
            // the IDs.
            var cmd = new THRCommand(" select top 1 ColumnID from WebColumns where TableName in(" + string.Join(",", tables.Select((t, i) => "@T" + i)) + ") and ColumnID in (" + ToIdList(FieldList) + ")");
            for (var i = 0; i < tables.Length; i++)
                cmd.Parameters.AddWithValue("@T" + i, tables[i]);
            var dal = new THRDAL();
            return dal.ExecuteScalar(cmd) != null;
        }

        /// <summary>
        ///     是否存在同样的方案
        /// </summary>
        /// <returns>判断是否同样方案</returns>
        public bool IsSameName()
        {
            return IsSameName(ModuleId, GroupCode, SaverID, Caption, UserID);
        }

        /// <summary>
        ///     是否存在同样的方案
        /// </summary>
        /// <param name="ModuleId"></param>
        /// <param name="GroupCode"></param>
        /// <param name="SaverID"></param>
        /// <param name="Caption"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool IsSameName(string ModuleId, string GroupCode, int SaverID, string Caption, int UserID)
        {
            var ans = false;
            // Group, module and caption are compared with LIKE, so '%' or '_' in them act as
            // wildcards. The plan's own SaverID is excluded, and both the user's plans and any
            // shared plan are counted.
            var strSql = " select SaverID from ryquerySavers  where  SaverID <> @SaverID and GroupCode like @GroupCode and ModuleId like @ModuleId and (A0188 = " +
                         "@A0188 or Shared =1 ) and Caption like @Caption ";
            var cmd = new THRCommand(strSql);
            cmd.Parameters.AddWithValue("@SaverID", SaverID);
            cmd.Parameters.AddWithValue("@GroupCode", GroupCode ?? string.Empty);
            cmd.Parameters.AddWithValue("@ModuleId", ModuleId ?? string.Empty);
            cmd.Parameters.AddWithValue("@A0188", UserID);
            cmd.Parameters.AddWithValue("@Caption", Caption ?? string.Empty);
            var thrdal = new THRDAL();
            var dr = thrdal.ExecuteReader(cmd);
            // Any returned row makes the result true.
            while (dr.Read())
            {
                ans = true;
            }
            dr.Close();
            thrdal.Close();
            return ans;
        }

        /// <summary>
        ///     删除方案记录
        /// </summary>
        /// <param name="IDList">ID集合</param>
        /// <param name="UserID">用户ID</param>
        /// <returns>删除结果</returns>
        public bool Delete(string IDList, int UserID)
        {
            // The set rows are deleted first because the subquery reads their IDs from
            // ryQuerySavers, which would return nothing once the saver rows are gone. Both deletes
            // run in one command and only touch plans owned by UserID.
            var ids = ToIdList(IDList);
            var cmd = new THRCommand("delete from WebConditionSet where setid in (select Setid from ryQuerySavers where saverid in (" + ids + ") and A0188 = @A0188) " +
                      "\r\n delete from ryquerysavers where saverid in (" + ids + ") and A0188 =" + UserID);
            cmd.Parameters.AddWithValue("@A0188", UserID);
            return new THRDAL().ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Normalizes IDs the same way as ConItem.ToIdList, but without the "0" default, so null or
        /// empty input gives an empty string.
        /// </summary>
        private static string ToIdList(string idList)
        {
            return string.Join(",", (idList ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => long.Parse(s.Trim()).ToString()));
        }

        /// <summary>
        ///     取得模块方案集合
        /// </summary>
        /// <param name="ModuleId"></param>
        /// <param name="GroupCode"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public QryCaseList GetCaseList(string ModuleId, string GroupCode, int UserID)
        {
            var ans = new QryCaseList();

            var strPara = "";
            // Maps a module ID to a letter prefix. Any module not listed leaves the prefix empty,
            // and then only the exact group code is matched.
            switch (ModuleId)
            {
                case "02": //费用管理
                    strPara = "BX";
                    break;
                case "01": //工资管理
                    strPara = "GZ";
                    break;
                case "05": //考勤管理
                    strPara = "KQ";
                    break;
                case "03": //人事管理
                    strPara = "RY";
                    break;
                case "12":
                    strPara = "JX";
                    break;
                case "16": //电费管理
                    strPara = "DA";
                    break;
                case "07": //水费管理
                    strPara = "SS";
                    break;
                case "06": //饭堂管理
                    strPara = "ST";
                    break;
                case "34": //宿舍管理
                    strPara = "DAY";
                    break;
                case "45": //物品帐
                    strPara = "GB";
                    break;
            }

            string strSql;
            // When the caller's group code contains the prefix followed by "A01", plans stored
            // under that combined group code are listed as well, e.g. module "01" also adds group
            // "GZA01".
            if (strPara.Length > 0 && GroupCode.IndexOf(strPara + "A01") > -1)
            {
                strSql = "select SaverID, Caption, shared,A0188 from RYQuerySavers " +
                         "where ( GroupCode =@GroupCode or GroupCode='" + strPara + "A01' ) and ModuleId =@ModuleId and ( shared =1 or A0188=@A0188) " +
                         "order by Caption ";
            }
            else
            {
                strSql = "select SaverID, Caption, shared,A0188 from RYQuerySavers " +
                         "where GroupCode =@GroupCode and ModuleId =@ModuleId and ( shared =1 or A0188=@A0188) " +
                         "order by Caption ";
            }

            var cmd = new THRCommand(strSql);
            // Both queries return the user's own plans and every shared plan in the module,
            // ordered by caption.
            cmd.Parameters.AddWithValue("@GroupCode", GroupCode ?? string.Empty);
            cmd.Parameters.AddWithValue("@ModuleId", ModuleId ?? string.Empty);
            cmd.Parameters.AddWithValue("@A0188", UserID);
            var thrdal = new THRDAL();
            var dr = thrdal.ExecuteReader(cmd);
            while (dr.Read())
            {
                // UserID is a direct (int) cast, so A0188 must come back as an int; the other
                // numbers are converted through their string form.
                var qryCase = new QryCase
                {
                    SaverID = int.Parse(dr["SaverID"].ToString()),
                    Caption = dr["Caption"].ToString(),
                    IsShare = (QryCaseShareEnum)int.Parse(dr["shared"].ToString()),
                    UserID = (int)dr["A0188"]
                };

                ans.Add(qryCase);
            }
            dr.Close();
            thrdal.Close();
            return ans;
        }

        /// <summary>
        ///     根据查询方案ID查找条件集ID，这是几个查询条件集公用一个逻辑表达式的实例。
        /// </summary>
        /// <param name="SetId">方案ID</param>
        /// <returns>条件集ID</returns>
        public int GetSetId(int SetId)
        {
            // The argument is matched against SaverID, and that plan's SetId column is returned,
            // converted through its string form.
            var cmd = new THRCommand("select SetId from RYQuerySavers where SaverID =@SaverID");
            cmd.Parameters.AddWithValue("@SaverID", SetId);
            var thrdal = new THRDAL();
            return int.Parse(thrdal.ExecuteScalar(cmd).ToString());
        }

        /// <summary>
        ///     加载相应方案
        /// </summary>
        /// <returns>加载是否成功</returns>
        public bool LoadCase()
        {
            // Reloads the current SaverID together with its full condition set and items.
            return LoadCase(SaverID, 1);
        }

        /// <summary>
        ///     加载相应方案
        /// </summary>
        /// <param name="SaverID">保存的ID号</param>
        /// <param name="WithOther">是否带表名</param>
        /// <returns>加载是否成功</returns>
        public bool LoadCase(int SaverID, int WithOther)
        {
            var ans = false;

            var cmd = new THRCommand("SELECT SetId,Caption, A0188, Shared, ModuleId, GroupCode, TableList, ConExp " +
                                   " FROM RYQuerySavers where SaverID =@SaverID");
            cmd.Parameters.AddWithValue("@SaverID", SaverID);

            var thrdal = new THRDAL();
            var dr = thrdal.ExecuteReader(cmd);
            // If no row matches, the object is left unchanged and false is returned.
            if (dr.Read())
            {
                this.SaverID = SaverID;
                UserID = int.Parse(dr["A0188"].ToString());
                IsShare = (QryCaseShareEnum)int.Parse(dr["Shared"].ToString());
                // These string casts need non-null columns; a DBNull value throws
                // InvalidCastException.
                ModuleId = (string)dr["ModuleId"];
                GroupCode = (string)dr["GroupCode"];
                Caption = (string)dr["Caption"];
                // WithOther 1 loads the ConSet header and its items. Any other value creates a
                // ConSet that carries only SetId, whose ConditionCollection stays null.
                if (WithOther == 1)
                    ConditionSet = new ConSet((int)dr["SetId"], 1);
                else
                {
                    var tmpSet = new ConSet { SetId = (int)dr["SetId"] };
                    ConditionSet = tmpSet;
                }
                TableList = (string)dr["TableList"];
                ConExp = (string)dr["ConExp"];

                ans = true;
            }

            dr.Close();
            thrdal.Close();

            return ans;
        }

        /// <summary>
        ///     保存查询方案
        /// </summary>
        /// <returns>保存方案</returns>
        public int Save()
        {
            // The check runs only when the set has no pre-condition items, because && stops at a
            // true CheckIsPre. A failed check returns -1 before anything is written, and
            // CheckIsPre needs ConditionCollection loaded.
            if (!ConditionSet.CheckIsPre() && !CheckExecuteExp())
                return -1;

            // The set is saved first so that its ID can be stored in a new plan row.
            var ans = _conSet.Save();
            var thrdal = new THRDAL();

            var conExp = "";
            // A set with pre-conditions stores an empty ConExp. Otherwise GetSqlExpression()
            // builds it and also updates the set's SQLExpression in memory.
            if (!ConditionSet.CheckIsPre())
                conExp = ConditionSet.GetSqlExpression();

            string strSql;
            var cmd = new THRCommand();
            cmd.Parameters.AddWithValue("@A0188", _userId);
            cmd.Parameters.AddWithValue("@Shared", (int)_isShare);
            cmd.Parameters.AddWithValue("@ModuleId", _moduleId ?? string.Empty);
            cmd.Parameters.AddWithValue("@GroupCode", _groupCode ?? string.Empty);
            cmd.Parameters.AddWithValue("@TableList", _tableList ?? string.Empty);
            cmd.Parameters.AddWithValue("@ConExp", conExp);
            cmd.Parameters.AddWithValue("@Caption", Caption ?? string.Empty);

            // SaverID 0 inserts a row and reads the new ID with @@IDENTITY. Otherwise the existing
            // row is updated and its SetId is left unchanged.
            if (SaverID == 0)
            {
                //如果没有记录则添加
                strSql = "INSERT INTO RYQuerySavers (SetId, A0188, Shared, ModuleId, GroupCode,TableList,ConExp,Caption) " +
                         "VALUES (@SetId,@A0188,@Shared,@ModuleId,@GroupCode,@TableList,@ConExp,@Caption); SELECT @@IDENTITY  ";
                cmd.Parameters.AddWithValue("@SetId", ans);
                cmd.CommandText = strSql;
                SaverID = int.Parse(thrdal.ExecuteScalar(cmd).ToString());
            }
            else
            {
                //如果存在则更新
                strSql = "UPDATE RYQuerySavers " +
                         "SET  A0188 =@A0188, Shared = @Shared, ModuleId =@ModuleId, GroupCode = @GroupCode, " +
                         "TableList =@TableList, ConExp= @ConExp, Caption= @Caption " +
                         "WHERE SaverID = @SaverID";
                cmd.Parameters.AddWithValue("@SaverID", SaverID);
                cmd.CommandText = strSql;
                thrdal.ExecuteNonQuery(cmd);
            }
            // Returns the inserted or existing SaverID; the update branch does not check its
            // result.
            return SaverID;
        }

        /// <summary>
        ///     标题
        /// </summary>
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; }
        }

        /// <summary>
        ///     查询条件设置对象
        /// </summary>
        public ConSet ConditionSet
        {
            get { return _conSet; }
            set { _conSet = value; }
        }

        /// <summary>
        ///     条件表达式集合
        /// </summary>
        public string ConExp
        {
            get { return _conExp; }
            set { _conExp = value; }
        }

        /// <summary>
        ///     共享组织代码
        /// </summary>
        public string GroupCode
        {
            get { return _groupCode; }
            set { _groupCode = value; }
        }

        /// <summary>
        ///     是否共享
        /// </summary>
        public QryCaseShareEnum IsShare
        {
            get { return _isShare; }
            set { _isShare = value; }
        }

        /// <summary>
        ///     关联字段列表
        /// </summary>
        public ArrayList JoinKeys
        {
            // Column names that CheckExecuteExp tries, in order, as join keys against each related
            // table. Every entry must be a string.
            get { return _colJoinFields; }
            set { _colJoinFields = value; }
        }

        /// <summary>
        ///     模块ID
        /// </summary>
        public string ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        /// <summary>
        ///     主表
        /// </summary>
        public string PrimaryTable
        {
            get { return _primaryTable; }
            set { _primaryTable = value; }
        }

        /// <summary>
        ///     保存的ID
        /// </summary>
        public int SaverID
        {
            get { return _saverId; }
            set { _saverId = value; }
        }

        /// <summary>
        ///     表名集合
        /// </summary>
        public string TableList
        {
            get { return _tableList; }
            set { _tableList = value; }
        }

        /// <summary>
        ///     用户名
        /// </summary>
        public int UserID
        {
            get { return _userId; }
            set { _userId = value; }
        }
    }
}
