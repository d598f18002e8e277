/*
 * Manages the HCheck rows that tie an H2101, an H12id and a type to a comma list of column ids.
 * The constructor loads one such row or falls back to its arguments. From then on _planId, _sortId
 * and _type key the later queries, so setting them through the properties retargets the reads and
 * writes that follow, and nothing is reloaded. Column ids and labels come from WebColumns through
 * GenDefaultFieldSql, which has queries only for types 2 and 3. Rows of type 4 are what
 * SetUploadAttach adds or removes and what IsUploadAttach looks for. Writes go through ExecuteSql,
 * which judges success by THRDAL's LastException.
 */
using System;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Perform
{
    public class FeedBackColumn
    {
        private string _checkItem;
        private int _id;
        private int _planId;
        private int _sortId;
        private int _type;
        private Exception FException;  //异常处理

        //构造函数
        public FeedBackColumn(int PlanId, int SortId, int Type)
        {
            // Only the first matching row is read. When there is no row, or LastException is set
            // after the read, the object keeps the given ids with _id 0 and an empty check item,
            // so MaintCheckItemById can still insert it later.
            string strZeroSql = "select ID,H2101,H12id,CheckItem,Type from HCheck ";
            strZeroSql = strZeroSql + "where H2101=" + PlanId + " and H12id=" + SortId + " and Type=" + Type;

            THRDAL myConnection = new THRDAL();
            DbDataReader myReader = myConnection.ExecuteReader(strZeroSql);

            if (myReader.Read())
            {
                if (myConnection.LastException != null)
                {
                    _id = 0;
                    _planId = PlanId;
                    _sortId = SortId;
                    _checkItem = "";
                    _type = Type;
                }
                else
                {
                    _id = int.Parse(myReader["ID"].ToString());
                    _planId = int.Parse(myReader["H2101"].ToString());
                    _sortId = int.Parse(myReader["H12id"].ToString());
                    _checkItem = myReader["CheckItem"].ToString();
                    _type = int.Parse(myReader["Type"].ToString());
                }
            }
            else
            {
                _id = 0;
                _planId = PlanId;
                _sortId = SortId;
                _checkItem = "";
                _type = Type;
            }
            myReader.Close();
            myConnection.Close();
        }

        /// <summary>
        /// Returns false when LastException is set after the statement and true otherwise; the
        /// connection is closed on both paths.
        /// </summary>
        public bool ExecuteSql(string strSql)
        {
            THRDAL myConnection = new THRDAL();
            myConnection.ExecuteNonQuery(strSql);

            if (myConnection.LastException != null)
            {
                myConnection.Close();
                return false;
            }
            myConnection.Close();
            return true;
        }

        private string GetFieldNameById(string CItem)
        {
            //通过字段Id获取字段名称
            string strSql = "";
            string cName = "";
            // Each id is trimmed before comparison, so "5, 12" matches as well as "5,12".
            string[] cItem = CItem.Split(',');

            if (cItem.Length < 1)
            {
                return "";
            }

            // Types other than 2 and 3 have no field query, so this lookup and GetFieldIdByName
            // both return "" for them.
            strSql = GenDefaultFieldSql();
            if (strSql == "")
            {
                cName = "";
            }
            else
            {
                THRDAL myConnection = new THRDAL();
                DbDataReader myReader = myConnection.ExecuteReader(strSql);

                // The output follows the query's row order, not the order of CItem, and the break
                // lets each row add its label at most once. For example, CItem "12,5" with rows
                // (5,A),(12,B) gives "A,B". Ids that have no row are dropped.
                while (myReader.Read())
                {
                    for (int i = 0; i < cItem.Length; i++)
                    {
                        if (cItem[i].Trim() == myReader["ColumnId"].ToString())
                        {
                            cName = cName + myReader["DisplayLabel"].ToString() + ",";
                            break;
                        }
                    }
                }
                myReader.Close();
                myConnection.Close();
            }

            if (cName != "")
            {
                cName = cName.Substring(0, cName.Length - 1);
            }
            return cName;
        }

        private string GetFieldIdByName(string CItem)
        {
            //通过字段名称获取字段Id
            string strSql = "";
            string cId = "";
            string[] cItem = CItem.Split(',');

            if (cItem.Length < 1) { return ""; }

            strSql = GenDefaultFieldSql();
            if (strSql == "")
            {
                cId = "";
            }
            else
            {
                THRDAL myConnection = new THRDAL();
                DbDataReader myReader = myConnection.ExecuteReader(strSql);

                while (myReader.Read())
                {
                    // There is no break here, unlike in GetFieldNameById, so a label listed twice
                    // in CItem adds its id twice.
                    for (int i = 0; i < cItem.Length; i++)
                    {
                        if (cItem[i].Trim() == myReader["DisplayLabel"].ToString())
                        {
                            cId = cId + myReader["ColumnId"].ToString() + ",";
                        }
                    }
                }
                myReader.Close();
                myConnection.Close();
            }

            if (cId != "")
            {
                cId = cId.Substring(0, cId.Length - 1);
            }
            return cId;
        }

        private int[] GetAlreadyClassId()
        {
            //获取数据库中该评审计划该反馈单已经生成的反馈单模板id
            string IdList = "";
            // Unused slots keep the default 0, and the slot after the last id is set to 0, so
            // callers see zeros after the real ids.
            int[] ArryIdList = new int[2000];

            IdList = "select H12id from HCheck where H2101=" + _planId + " and Type=" + _type;
            THRDAL myConnection = new THRDAL();
            DbDataReader myReader = myConnection.ExecuteReader(IdList);
            int i = 0;
            while (myReader.Read())
            {
                ArryIdList[i] = int.Parse(myReader["H12id"].ToString());
                i++;
            }
            myReader.Close();
            myConnection.Close();

            ArryIdList[i] = 0;
            return ArryIdList;
        }

        /// <summary>
        /// Type 2 lists the H24 columns with colproperty 3. Type 3 adds the named H24 columns and
        /// four H43 columns. Any other type gives "", which every caller treats as no columns.
        /// </summary>
        private string GenDefaultFieldSql()
        {
            //生成默认字段Sql
            switch (_type)
            {
                case 2:
                    return "select ColumnId,DisplayLabel from WebColumns where tablename='H24' and colproperty=3";
                case 3:
                    return "select ColumnId,DisplayLabel from WebColumns where" +
                           " (TableName='H24' and (ColName in ('H2402','H2403','H2404','H2405','H2406','H2407'," +
                           "'H2408','H2409','H2410','H2411','H2412') or colproperty=3))" +
                           " or (TableName='H43' and ColName in ('H4302','H4303','H4304','H4305'))";
                case 4:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Ids and labels are gathered in the same pass, so both lists line up by position;
        /// flagShowID picks which list is returned.
        /// </summary>
        private string GetColumnList(bool flagShowID)
        {
            //输出评审分类表头
            string cId = "";
            string cName = "";

            string strSql = GenDefaultFieldSql();

            if (strSql != "")
            {
                THRDAL myConnection = new THRDAL();

                DbDataReader myReader = myConnection.ExecuteReader(strSql);
                while (myReader.Read())
                {
                    cId = cId + myReader["ColumnId"] + ",";
                    cName = cName + myReader["DisplayLabel"] + ",";
                }
                myReader.Close();
                myConnection.Close();
            }
            else
            {
                cId = "";
                cName = "";
            }

            if (cId != "")
            {
                cId = cId.Substring(0, cId.Length - 1);
            }

            if (cName != "")
            {
                cName = cName.Substring(0, cName.Length - 1);
            }

            if (flagShowID)
            {
                return cId;
            }
            else
            {
                return cName;
            }
        }

        public string GetColumnIds()
        {
            return GetColumnList(true);
        }

        public string GetColumnNames()
        {
            return GetColumnList(false);
        }

        /// <summary>
        /// Single quotes are doubled so the text fits inside the SQL string literal. The select
        /// decides the statement: an existing row for this plan, sort id and type is updated, and
        /// otherwise a new row is inserted.
        /// </summary>
        public bool MaintCheckItemById(string sCheckItem)
        {
            //通过字段Id维护评审计划列表
            sCheckItem = sCheckItem?.Replace("'", "''");
            string strSql = "select id from HCheck where h2101=" + _planId + " and h12id=" + _sortId + " and type=" + _type;
            THRDAL myConnection = new THRDAL();
            if (myConnection.ExecuteScalar(strSql) != null)
            {
                strSql = "update HCheck set CheckItem='" + sCheckItem + "'" + " where h2101=" + _planId + " and h12id=" + _sortId + " and type=" + _type;
            }
            else
            {
                strSql = "insert into HCheck(H2101,H12id,CheckItem,Type)";
                strSql = strSql + " values(" + _planId + "," + _sortId + ",'" + sCheckItem + "'," + _type + ")";
            }
            return ExecuteSql(strSql);
        }

        /// <summary>
        /// Names with no matching label are dropped; if none match, the stored check item becomes
        /// "".
        /// </summary>
        public bool MaintCheckItemByName(string sCheckItem)
        {
            //通过字段名称维护评审计划列表
            string fidlist = "";
            fidlist = GetFieldIdByName(sCheckItem);
            return MaintCheckItemById(fidlist);
        }

        /// <summary>
        /// Inserts one HCheck row for each SortId not yet stored for this plan and type, each
        /// holding the full column id list from GetColumnIds. It returns false for an empty array
        /// and also when every id is already stored, because then nothing is executed.
        /// </summary>
        public bool SetCheckItem(string[] SortId)
        {
            //生成反馈单数据项
            bool flag = false;
            string strSql = "";
            int[] ang = new int[2000];
            bool FlagId = true;

            if (SortId.Length < 1)
            {
                return flag;
            }

            string fidlist = GetColumnIds();

            ang = GetAlreadyClassId();

            for (int i = 0; i < SortId.Length; i++)
            {
                FlagId = true;
                // ang always holds a 0 after the stored ids, so a SortId of "0" counts as stored.
                // ang is read only once, so an id listed twice in SortId gets two inserts.
                foreach (int j in ang)
                {
                    if (j == int.Parse(SortId[i].ToString()))
                    {
                        FlagId = false;
                        break;
                    }
                }

                if (FlagId)
                {
                    strSql = strSql + "insert into HCheck(H2101,H12id,CheckItem,Type) ";
                    // The statements are batched into one string, each followed by the
                    // four-character separator " \n\r ". The Substring below strips the last
                    // separator, and the whole batch then runs as one ExecuteSql call.
                    strSql = strSql + "values(" + _planId + "," + SortId[i].ToString() + ",'" + fidlist + "'," + _type + ")" + " \n\r ";
                }
            }

            if (strSql != "")
            {
                strSql = strSql.Substring(0, strSql.Length - 4);
                return ExecuteSql(strSql);
            }

            return false;
        }

        /// <summary>
        /// Acts only for type 2, on the type 4 row with the same plan and sort id. Checked with no
        /// such row inserts one, and unchecked with the row present deletes it; in the other two
        /// cases no statement runs.
        /// </summary>
        public bool SetUploadAttach(bool Checked)
        {
            //上传附件针对问题反馈单有效
            string SqlStr;
            bool SqlResult = false;

            if (_type == 2)
            {
                SqlStr = "select id from HCheck where h2101=" + _planId + " and h12id=" + _sortId + " and type=4";
                THRDAL myConnection = new THRDAL();
                if (myConnection.ExecuteScalar(SqlStr) != null)
                {
                    if (Checked)
                    {
                        SqlStr = "";
                    }
                    else
                    {
                        SqlStr = "delete from HCheck where h2101=" + _planId + " and h12id=" + _sortId + " and type=4";
                    }
                }
                else
                {
                    if (Checked)
                    {
                        SqlStr = "insert into HCheck(H2101,H12id,Type)";
                        SqlStr = SqlStr + " values(" + _planId + "," + _sortId + ",4)";
                    }
                    else
                    {
                        SqlStr = "";
                    }
                }

                if (SqlStr != "")
                {
                    SqlResult = ExecuteSql(SqlStr);
                }
            }

            // True only when a statement ran and succeeded, so the no-change cases and non-type-2
            // objects return false.
            return SqlResult;
        }

        public string CheckItem
        {
            get { return _checkItem; }
            set { _checkItem = value; }
        }

        public string CheckItemName
        {
            // Turns the stored id list into labels, running a fresh query on every read.
            get { return GetFieldNameById(_checkItem); }
        }

        public int Id
        {
            get { return _id; }
            // Setting Id changes no query in this class, since reads and writes are keyed on plan,
            // sort id and type.
            set { _id = value; }
        }

        public bool IsUploadAttach
        {
            get
            {
                // Runs the same type 4 lookup as SetUploadAttach on every read; for other types
                // the result is false without a query.
                if (_type == 2)
                {
                    string SqlStr = "select id from HCheck where H2101=" + _planId.ToString();
                    SqlStr = SqlStr + " and H12id=" + _sortId + " and type=4";
                    THRDAL ms = new THRDAL();
                    if (ms.ExecuteScalar(SqlStr) != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public int PlanId
        {
            get { return _planId; }
            set { _planId = value; }
        }

        public int SortId
        {
            get { return _sortId; }
            set { _sortId = value; }
        }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
