/*
 * Reads column metadata from WebColumns, joined to WebTables for each column's TableTypeID, and
 * caches it in the BLL-Col cache region. Keys are prefixed by lookup kind: 1- column id, 2-
 * upper-cased table name for a whole table, 3- TABLE.COLUMN text and 4- TABLE_COLUMN alias text.
 * On a miss the cache runs the supplied factory, which queries the database and maps each row with
 * SetFieldInfo. When the cache manager is the in-memory one, callers receive Clone() results
 * instead of the cached instances. GetFeildList can also describe a table with no metadata rows by
 * reading its schema, and that result bypasses the cache.
 */
using System.Data;
using MyHRDAL;
using TelleLia.Caching;
using System.Collections;
using System.Collections.Generic;

namespace TelleLia.DBObject
{
    public class HrWebColumns
    {

        /// <summary>
        /// Empties the entire region, so every kind of cached lookup reloads on next use.
        /// </summary>
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Col").Clear();
        }
        public static HrDBField GetFeild(int columinId)
        {
            var cacheManager = CacheFactory.GetCacheManager();
            // Only the first matching row is mapped, since the factory returns from inside the
            // loop; no row yields null.
            var item = cacheManager.GetCache("BLL-Col").Get($"1-{columinId}", (() =>
            {
                var access = new THRDAL();
                var command = new THRCommand("select c.*,t.TableTypeID from WebColumns c,WebTables t WHERE c.TableName=t.TableName And c.ColumnId=@ColumnId");
                command.Parameters.Add("@ColumnId", SqlDbType.Int).Value = columinId;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrDBField();
                    SetFieldInfo(field, drv);
                    return field;
                }
                return null;
            }));
            if (item == null)
            {
                return null;
            }
            else
            {
                if (cacheManager is TelleLia.Caching.Memory.AbpMemoryCacheManager)
                {
                    return (HrDBField)item.Clone();
                }
                return item;
            }
        }

        /// <summary>
        /// 根据表名.字段名获取字段
        /// </summary>
        /// <param name="tableDotColumn"></param>
        /// <returns></returns>
        public static HrDBField GetFeild(string tableDotColumn)
        {
            var cacheManager = CacheFactory.GetCacheManager();
            // The key keeps the caller's casing while the SQL compares upper-cased text. So
            // "emp.name" and "EMP.NAME" find the same row but occupy two cache entries; the
            // overload taking table and column upper-cases both so they share one key.
            var item = cacheManager.GetCache("BLL-Col").Get($"3-{tableDotColumn}", (() =>
            {
                var access = new THRDAL();
                // concat joins TableName, a dot and ColName on the server, so the input must match
                // that text, e.g. EMP.NAME for table EMP and column NAME.
                var command = new THRCommand("select c.*,t.TableTypeID from WebColumns c,WebTables t WHERE c.TableName=t.TableName And upper(concat(c.TableName,'.',c.ColName))=upper(@TableDotColumn)");
                command.Parameters.Add("@TableDotColumn", SqlDbType.VarChar, 200).Value = tableDotColumn;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrDBField();
                    SetFieldInfo(field, drv);
                    return field;
                }
                return null;
            }));
            if (item == null)
            {
                return null;
            }
            else
            {
                if (cacheManager is TelleLia.Caching.Memory.AbpMemoryCacheManager)
                {
                    return (HrDBField)item.Clone();
                }
                return item;
            }
        }

        public static HrDBField GetFeildByAliasName(string tableName_ColName)
        {
            var cacheManager = CacheFactory.GetCacheManager();
            // Works like the dot lookup but joins TableName and ColName with an underscore, e.g.
            // EMP_NAME, and the key keeps the caller's casing. Different table and column pairs
            // can join to the same text, and then only the first row returned is used.
            var item = cacheManager.GetCache("BLL-Col").Get($"4-{tableName_ColName}", (() =>
            {
                var access = new THRDAL();
                var command = new THRCommand("select c.*,t.TableTypeID from WebColumns c,WebTables t WHERE c.TableName=t.TableName And upper(concat(c.TableName,'_',c.ColName))=upper(@TableName_ColName)");
                command.Parameters.Add("@TableName_ColName", SqlDbType.VarChar, 50).Value = tableName_ColName;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrDBField();
                    SetFieldInfo(field, drv);
                    return field;
                }
                return null;
            }));
            if (item == null)
            {
                return null;
            }
            else
            {
                if (cacheManager is TelleLia.Caching.Memory.AbpMemoryCacheManager)
                {
                    return (HrDBField)item.Clone();
                }
                return item;
            }
        }

        /// <summary>
        /// 根据表名和字段名获取字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public static HrDBField GetFeild(string tableName, string colName)
        {
            // Upper-cases both parts before delegating, so any casing of the same inputs reaches
            // the same 3- key.
            return GetFeild(tableName.ToUpper() + "." + colName.ToUpper());
        }

        /// <summary>
        /// 获得一个表的所有字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static ArrayList GetFeildList(string tableName)
        {
            // Unlike the other lookups this returns a non-generic ArrayList, and never null: an
            // unknown table without a usable name gives an empty list.
            var fields = new ArrayList();
            tableName = tableName.ToUpper();

            var cacheManager = CacheFactory.GetCacheManager();
            var list = cacheManager.GetCache("BLL-Col").Get("2-" + tableName, (() =>
            {
                var items = new List<HrDBField>();
                var access = new THRDAL();
                // Fields come back grouped by table, then by ColGroup (nulls sorted under a fixed
                // placeholder string), then by ColOrder.
                var sql = "select c.*,t.TableTypeID from WebColumns c,WebTables t WHERE c.TableName=t.TableName And c.TableName=@TableName order by c.TableName,isnull(c.ColGroup,'左左左'),c.ColOrder";
                var command = new THRCommand(sql);
                command.Parameters.Add("@TableName", SqlDbType.VarChar, 50).Value = tableName;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrDBField();
                    SetFieldInfo(field, drv);
                    items.Add(field);
                }
                // Empty results go back to the cache as null, which sends the caller into the
                // schema fallback below.
                if (items.Count <= 0)
                {
                    return null;
                }
                else
                {
                    return items;
                }
            }));
            if (list != null)
            {
                if (cacheManager is TelleLia.Caching.Memory.AbpMemoryCacheManager)
                {
                    foreach (var item in list)
                    {
                        fields.Add(item.Clone());
                    }
                }
                else
                {
                    fields.AddRange(list);
                }
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(tableName, @"^[\w\.]+$"))
            {
                var access = new THRDAL();
                // where 1=2 matches no row, so the query returns only the column schema. Each
                // column becomes a field whose name, alias and label are the column name as the
                // database returns it, not upper-cased, and whose other values stay at their
                // defaults. Nothing here is cached, so each call queries again.
                var sql = $"select * from {tableName} where 1=2";
                var dt = access.ExecuteWithQuery(sql).Tables[0];
                foreach (DataColumn item in dt.Columns)
                {
                    var field = new HrDBField();
                    field.ColName = item.ColumnName;
                    field.ColAliasName = item.ColumnName;
                    field.DisplayLabel = item.ColumnName;
                    fields.Add(field);
                }
            }
            return fields;
        }

        /// <summary>
        /// 获得主键字段
        /// </summary>
        /// <param name="tablenName"></param>
        /// <returns></returns>
        public static HrDBField GetKeyField(string tablenName)
        {
            // Uses GetFeildList, so both the cache and the schema fallback apply. Returns the
            // first field in list order whose ColProperty is 1, or null if there is none.
            var fields = GetFeildList(tablenName);
            foreach (HrDBField field in fields)
            {
                if (field.ColProperty == 1)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// 字段否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public static bool Exists(string tableName, string colName)
        {
            // True only when a WebColumns row matches; columns found only through the schema
            // fallback of GetFeildList do not count.
            return GetFeild(tableName, colName) != null;
        }

        /// <summary>
        /// Maps one WebColumns row, with its joined TableTypeID, onto a field; HrFormColumns calls
        /// it too after setting its own values. Columns cast directly with (int), such as ColumnID,
        /// ColNull, ColOrder and TableTypeID, must be non-null ints in the result set.
        /// </summary>
        public static void SetFieldInfo(HrDBField field, DataRowView drv)
        {
            field.ColumnID = (int)drv["ColumnID"];
            // Names, types and several codes are stored trimmed and upper-cased, while labels and
            // translated texts keep their stored casing.
            field.TableName = drv["TableName"].ToString().ToUpper().Trim();
            field.ColDefault = drv["ColDefault"].ToString();
            field.ColNull = (int)drv["ColNull"];
            field.ColOrder = (int)drv["ColOrder"];
            field.ColPrecision = (int)drv["ColPrecision"];
            field.ColProperty = (int)drv["ColProperty"];
            field.Sorting = drv["sorting"].ToString().ToUpper().Trim();
            field.ColName = drv["ColName"].ToString().ToUpper().Trim();
            field.DisplayLabel = drv["DisplayLabel"].ToString();
            field.ColType = drv["ColType"].ToString().ToUpper().Trim();
            field.ColVarify = drv["ColVarify"].ToString();
            field.ColVisible = (int)drv["ColVisible"];
            field.ColWidth = (int)drv["ColWidth"];
            field.DisplayFormat = drv["DisplayFormat"].ToString();
            field.DisplayWidth = (int)drv["DisplayWidth"];
            // For COMBOX, LOOK( and CHECK( formats only the prefix is upper-cased and the
            // arguments keep their casing, so " look(Dept,Name)" becomes "LOOK(Dept,Name)". Any
            // other format is upper-cased whole, so "date" becomes "DATE".
            string editFormat = drv["EditFormat"].ToString().Trim();
            string upperEditFormat = editFormat.ToUpper();
            if (upperEditFormat.StartsWith("COMBOX"))
            {
                field.EditFormat = "COMBOX" + editFormat.Substring("COMBOX".Length);
            }
            else if (upperEditFormat.StartsWith("LOOK("))
            {
                field.EditFormat = "LOOK(" + editFormat.Substring("LOOK(".Length);
            }
            else if (upperEditFormat.StartsWith("CHECK("))
            {
                field.EditFormat = "CHECK(" + editFormat.Substring("CHECK(".Length);
            }
            else
            {
                field.EditFormat = upperEditFormat;
            }
            field.ColGroup = drv["ColGroup"].ToString().ToUpper().Trim();
            // These optional columns are read only when the result set contains them, so queries
            // without them still map; otherwise the field keeps its prior values.
            if (drv.Row.Table.Columns.Contains("ColGroupEnus"))
            {
                field.ColGroupEnus = drv["ColGroupEnus"].ToString().Trim();
            }
            if (drv.Row.Table.Columns.Contains("ColGroupZhtw"))
            {
                field.ColGroupZhtw = drv["ColGroupZhtw"].ToString().Trim();
            }
            field.EnUs = drv["EnUs"].ToString().Trim();
            field.ZhTw = drv["ZhTw"].ToString().Trim();
            field.OtherLanguage = drv["OtherLanguage"].ToString().Trim();
            field.PopupWindow = drv["PopupWindow"].ToString().ToUpper().Trim();
            field.ColSaveChanged = drv["ColSaveChanged"].ToString().ToUpper().Trim();
            field.ColTag = drv["ColTag"].ToString().ToUpper().Trim();
            field.TableTypeID = (int)drv["TableTypeID"];
            // ColRight is set to 1 for every loaded field, whatever the row holds.
            field.ColRight = 1;
            field.MinValue = drv["MinValue"].ToString().Trim();
            field.MaxValue = drv["MaxValue"].ToString().Trim();
            // Encrypt becomes 1 only when the column's text is exactly "1"; DBNull, "0" or any
            // other value gives 0, and IsEncrypt mirrors it.
            field.Encrypt = (drv["Encrypt"].ToString() == "1") ? 1 : 0;
            field.IsEncrypt = (field.Encrypt == 1);
            // Nullable integer columns here map DBNull to 0, and MultiSel maps it to the text "0".
            field.GridShowMaxLen = drv["GridShowMaxLen"] == System.DBNull.Value ? 0 : (int)drv["GridShowMaxLen"];
            field.QuerySql = drv["QuerySql"].ToString().Trim();
            field.QuerySqlTarget = drv["QuerySqlTarget"].ToString().Trim();
            field.QuerySqlRight = drv["QuerySqlRight"] == System.DBNull.Value ? 0 : (int)drv["QuerySqlRight"];
            field.NewRow = drv["NewRow"] == System.DBNull.Value ? 0 : (int)drv["NewRow"];
            field.MultiSel = drv["MultiSel"] == System.DBNull.Value ? "0" : drv["MultiSel"].ToString();
            field.AppScope = drv["AppScope"].ToString();
            field.NavigateUrl = drv["NavigateUrl"].ToString();
            field.PlaceHolder = drv["PlaceHolder"].ToString();
            if (drv.Row.Table.Columns.Contains("PlaceHolderEnus"))
            {
                field.PlaceHolderEnus = drv["PlaceHolderEnus"].ToString();
            }
            if (drv.Row.Table.Columns.Contains("PlaceHolderZhtw"))
            {
                field.PlaceHolderZhtw = drv["PlaceHolderZhtw"].ToString();
            }
            field.GridColumnAlign = drv["GridColumnAlign"].ToString();
            if (drv.Row.Table.Columns.Contains("Tip"))
            {
                field.Tip = drv["Tip"].ToString();
            }
        }
        /// <summary>
        /// Copies the shared column metadata from source to target one property at a time.
        /// Properties not assigned here, including those of HrFormField, keep the target's values.
        /// </summary>
        public static void CopyField(HrDBField targerField, HrDBField sourceField)
        {
            targerField.ColumnID = sourceField.ColumnID;
            targerField.TableName = sourceField.TableName;
            targerField.ColDefault = sourceField.ColDefault;
            targerField.ColNull = sourceField.ColNull;
            targerField.ColOrder = sourceField.ColOrder;
            targerField.ColPrecision = sourceField.ColPrecision;
            targerField.ColProperty = sourceField.ColProperty;
            targerField.ColName = sourceField.ColName;
            targerField.DisplayLabel = sourceField.DisplayLabel;
            targerField.ColType = sourceField.ColType;
            targerField.ColVarify = sourceField.ColVarify;
            targerField.ColVisible = sourceField.ColVisible;
            targerField.ColWidth = sourceField.ColWidth;
            targerField.DisplayFormat = sourceField.DisplayFormat;
            targerField.DisplayWidth = sourceField.DisplayWidth;
            targerField.EditFormat = sourceField.EditFormat;
            targerField.ColGroup = sourceField.ColGroup;
            targerField.ColGroupEnus = sourceField.ColGroupEnus;
            targerField.ColGroupZhtw = sourceField.ColGroupZhtw;
            targerField.EnUs = sourceField.EnUs;
            targerField.ZhTw = sourceField.ZhTw;
            targerField.OtherLanguage = sourceField.OtherLanguage;
            targerField.PopupWindow = sourceField.PopupWindow;
            targerField.ColSaveChanged = sourceField.ColSaveChanged;
            targerField.ColTag = sourceField.ColTag;
            targerField.TableTypeID = sourceField.TableTypeID;
            targerField.ColRight = sourceField.ColRight;
            targerField.MinValue = sourceField.MinValue;
            targerField.MaxValue = sourceField.MaxValue;
            targerField.Encrypt = sourceField.Encrypt;
            targerField.IsEncrypt = sourceField.IsEncrypt;
            targerField.GridShowMaxLen = sourceField.GridShowMaxLen;
            targerField.QuerySql = sourceField.QuerySql;
            targerField.QuerySqlTarget = sourceField.QuerySqlTarget;
            targerField.QuerySqlRight = sourceField.QuerySqlRight;
            targerField.NewRow = sourceField.NewRow;
            targerField.MultiSel = sourceField.MultiSel;
            targerField.AppScope = sourceField.AppScope;
            targerField.NavigateUrl = sourceField.NavigateUrl;
            targerField.PlaceHolder = sourceField.PlaceHolder;
            targerField.GridColumnAlign = sourceField.GridColumnAlign;
            targerField.Tip = sourceField.Tip;
        }
    }
}
