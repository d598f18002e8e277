/*
 * Works out the record-level ConText entries that apply to a user on one table. GetWebRecordRight
 * loads the whole WebRecordRight table into the "BLL-RRgt" cache under the single key "1".
 * GetRecordRights combines that list with the table, column and actor assignments from
 * WebRightAssign. The requested table name and the cached TableName values are upper-cased before
 * comparison. ClearDictionary empties the cache so the next call reloads the table.
 */
using TelleLia.DBObject;
using MyHRDAL;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TelleLia.Caching;

namespace TelleLia.Pub
{
    public class WebRecordRightAssign
    {
        public static void ClearDictionary()
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-RRgt");
            cacher.Clear();
        }

        private static List<WebRecordRight> GetWebRecordRight()
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-RRgt");
            return cacher.Get("1", () =>
            {
                var webRecordRightList = new List<WebRecordRight>();
                THRDAL access = new THRDAL();
                DataSet ds = access.ExecuteWithQuery("select * from WebRecordRight");
                // A failed query is raised as an exception rather than returned as an empty list.
                if (access.LastException != null)
                {
                    throw access.LastException;
                }
                foreach (DataRowView drv in ds.Tables[0].DefaultView)
                {
                    // Rows with no ActorId are skipped, and a null SetId becomes 0.
                    if (drv["ActorId"] != System.DBNull.Value)
                    {
                        var webRecordRight = new WebRecordRight
                        {
                            ActorId = System.Convert.ToInt32(drv["ActorId"]),
                            TableName = drv["TableName"].ToString().ToUpper(),
                            ConText = drv["ConText"].ToString(),
                            SetId = drv["SetId"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(drv["SetId"])
                        };
                        webRecordRightList.Add(webRecordRight);
                    }
                }
                return webRecordRightList;
            });            
        }

        /// <summary>
        /// Returns one entry per actor of the user that has the table assigned, either directly or
        /// through a column. Each entry is that actor's first matching ConText, or an empty string
        /// when the actor has none. Actors without the table add nothing, so an empty list means
        /// none of the user's actors reached it.
        /// </summary>
        public static List<string> GetRecordRights(int userId, string tableName)
        {
            var rights = new List<string>();
            tableName = tableName.ToUpper();
            var recordRights = GetWebRecordRight();
            var tableAssigns = WebRightAssign.GetWebTableAssign();
            var columnAssigns = WebRightAssign.GetWebColumnAssign();
            var actorAssigns = WebRightAssign.GetWebActorAssigns(userId);
            actorAssigns.ForEach(t =>
            {
                var haveTable = tableAssigns.Exists(t1 => t1.ActorId == t.ActorId && t1.TableName == tableName);
                if (!haveTable)
                {
                    // Falls back to column assignments: the actor qualifies if any of its columns
                    // resolves through HrWebColumns.GetFeild to a field of this table, and columns
                    // that resolve to null never match.
                    haveTable = columnAssigns.FindAll(t2 => t2.ActorId == t.ActorId)
                        .Exists(t3 =>
                        {
                            var f = HrWebColumns.GetFeild(t3.ColumnId);
                            return f?.TableName == tableName;
                        });
                }
                if (!haveTable) return;
                var r = recordRights.FirstOrDefault(t4 => t4.ActorId == t.ActorId && t4.TableName == tableName);
                if (r == null)
                {
                    rights.Add(string.Empty);
                    return;
                }
                rights.Add(r.ConText);
            });
            return rights;
        }
    }
}
