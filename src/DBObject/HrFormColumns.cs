/*
 * Loads per-form column layouts from FormColumns, joined to WebTables for each column's
 * TableTypeID, and caches them in the BLL-FCol cache region. Keys are prefixed 1- (one field by
 * id), 2- (form plus upper-cased table) and 3- (the form's primary table). Each lookup passes the
 * cache a factory that runs the query only when the key is absent. Rows become HrFormField objects
 * through SetFieldInfo, which fills the form-only values and then hands the shared column metadata
 * to HrWebColumns.SetFieldInfo. When the cache manager is the in-memory one, callers receive
 * Clone() results instead of the cached instances, and ClearDictionary is the only invalidation
 * here.
 */
using System.Data;
using MyHRDAL;
using TelleLia.Caching;

namespace TelleLia.DBObject
{

    public class HrFormColumns
    {
        /// <summary>
        /// Empties every key in the region, list entries included; Delete does not call it.
        /// </summary>
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-FCol").Clear();
        }

        public static HrFormField GetFeild(int id)
        {
            var cacheManager = CacheFactory.GetCacheManager();
            // The factory returns from inside the loop, so only the first row of the view is
            // mapped; no rows gives null.
            var item = cacheManager.GetCache("BLL-FCol").Get($"1-{id}", (() =>
            {
                var access = new THRDAL();
                var command = new THRCommand("Select c.*,t.TableTypeID From FormColumns c,WebTables t Where c.TableName=t.TableName And c.Id=@Id");
                command.Parameters.Add("@Id", SqlDbType.Int).Value = id;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrFormField();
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
                    return (HrFormField)item.Clone();
                }
                return item;
            }
        }

        public static System.Collections.Generic.List<HrFormField> GetFeildList(int formId, string tableName)
        {
            var fields = new System.Collections.Generic.List<HrFormField>();
            // Upper-casing before building the key means "emp" and "EMP" share one cache entry and
            // send the same query parameter.
            tableName = tableName.ToUpper();

            var cacheManager = CacheFactory.GetCacheManager();
            var list = cacheManager.GetCache("BLL-FCol").Get($"2-{tableName}-{formId}", (() =>
            {
                var items = new System.Collections.Generic.List<HrFormField>();
                var access = new THRDAL();
                // Rows are ordered by table, then by group (a null ColGroup is replaced by a fixed
                // placeholder string for sorting), then by ColOrder.
                var sql = "Select c.*,t.TableTypeID From FormColumns c,WebTables t Where c.TableName=t.TableName And c.FormId=@FormId And c.TableName=@TableName Order By c.TableName,isnull(c.ColGroup,'左左左'),c.ColOrder";
                var command = new THRCommand(sql);
                command.Parameters.Add("@TableName", SqlDbType.VarChar, 50).Value = tableName;
                command.Parameters.Add("@FormId", SqlDbType.Int).Value = formId;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrFormField();
                    SetFieldInfo(field, drv);
                    items.Add(field);
                }
                // An empty result goes back to the cache as null rather than an empty list, and
                // the caller below turns that null into an empty list.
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
                        fields.Add((HrFormField)item.Clone());
                    }
                }
                else
                {
                    fields.AddRange(list);
                }
            }
            return fields;
        }

        public static System.Collections.Generic.List<HrFormField> GetFeildList(int formId)
        {
            var fields = new System.Collections.Generic.List<HrFormField>();
            var cacheManager = CacheFactory.GetCacheManager();
            var list = cacheManager.GetCache("BLL-FCol").Get($"3-{formId}", (() =>
            {
                var items = new System.Collections.Generic.List<HrFormField>();
                var access = new THRDAL();
                // Only columns of the form's PrimaryTable are returned, because FormMain links the
                // form id to that table name.
                var sql = "Select c.*,t.TableTypeID From FormMain m,FormColumns c,WebTables t Where m.Id=c.FormId And m.PrimaryTable=c.TableName And c.TableName=t.TableName And m.Id=@FormId Order By c.TableName,isnull(c.ColGroup,'左左左'),c.ColOrder";
                var command = new THRCommand(sql);
                command.Parameters.Add("@FormId", SqlDbType.Int).Value = formId;
                var dt = access.ExecuteWithQuery(command).Tables[0];
                foreach (DataRowView drv in dt.DefaultView)
                {
                    var field = new HrFormField();
                    SetFieldInfo(field, drv);
                    items.Add(field);
                }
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
                        fields.Add((HrFormField)item.Clone());
                    }
                }
                else
                {
                    fields.AddRange(list);
                }
            }
            return fields;
        }

        private static void SetFieldInfo(HrFormField field, DataRowView drv)
        {
            // ID must be a non-null int because it is cast directly. FormID, ColSpan and RowHeight
            // map DBNull to 0, so a null RowHeight becomes 0 rather than the property's default of
            // 1.
            field.ID = (int)drv["ID"];
            field.FormID = drv["FormID"] == System.DBNull.Value ? 0 : (int)drv["FormID"];
            field.ColSpan = drv["ColSpan"] == System.DBNull.Value ? 0 : (int)drv["ColSpan"];
            field.RowHeight = drv["RowHeight"] == System.DBNull.Value ? 0 : (int)drv["RowHeight"];
            field.SysTag = drv["SysTag"].ToString();
            HrWebColumns.SetFieldInfo(field, drv);
        }

        /// <summary>
        /// Runs on the caller's THRDAL instead of a new one and leaves the BLL-FCol cache
        /// untouched. Cached lists for the form may still show the deleted columns until
        /// ClearDictionary is called.
        /// </summary>
        public static bool Delete(THRDAL access, int formId)
        {
            var command = new THRCommand("Delete From FormColumns Where FormId=@FormId");
            command.Parameters.Add("@FormId", SqlDbType.Int).Value = formId;
            return access.ExecuteNonQuery(command);
        }
    }
}
