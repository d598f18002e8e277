/*
 * Loads an organization table into cached rows and object lists, and answers lookups against them.
 * Every method caches in one region named after the table: the raw DataSet (key "0"), the built
 * MulOrg list ("1"), single orgs ("2-") and the root ("5") all come from one query, and
 * ClearDictionary drops them together. History variants add yearMonth to the key and may apply a
 * SQL filter. GetMulOrgDS and GetOrgCodesView hand out either the cached DataSet or a fresh query
 * result. When the cached DataSet is the shared in-memory instance, they copy it or build a
 * separate view so callers cannot change it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelleLia.Caching;
using MyHRDAL;

namespace TelleLia.HRPublic
{
    public class MulOrg
    {
        public string OrgCode;
        public string OrgName;
        public string ParentCode;
        public string EndMark;
        public int Grade;
        public string FullName;
        public string Enus;
        public string Zhtw;
        /// <summary>
        /// Holds 0 when the column is DBNull, so a null and a stored 0 are not told apart here.
        /// </summary>
        public int Disable;
        public int OrgId;
        /// <summary>
        /// Codes of the direct children, filled by GetMulOrgs and GetHisMulOrgs; it holds codes,
        /// not MulOrg objects, so callers look each child up by code.
        /// </summary>
        public List<string> SubMulOrgs;
        /// <summary>
        /// Like Disable, this is 0 when the column is DBNull.
        /// </summary>
        public int ChiefLeader;

        /// <summary>
        /// Clears the whole region for this table, so every cached DataSet, list, single org, root
        /// and history entry of that table is reloaded on next use.
        /// </summary>
        public static void ClearDictionary(string TableName)
        {
            CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + TableName).Clear();
        }

        /// <summary>
        /// Any language other than "en-us" or "zh-tw", including null, falls through to OrgName;
        /// the match is case-sensitive, so "EN-US" also yields OrgName.
        /// </summary>
        public string GetContent(string language)
        {
            switch (language)
            {
                case "en-us":
                    return Enus;
                case "zh-tw":
                    return Zhtw;
                default:
                    return OrgName;
            }
        }

        private static DataSet GetMulOrgsDSCache(string TableName)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + TableName);
            // Key "0" holds the full table; GetMulOrgs, GetMulOrgDS and GetOrgCodesView all read
            // this one instance.
            return cache.Get("0", () =>
            {
                THRDAL dal = new THRDAL();
                string strSql = " Select OrgID,OrgCode,OrgName,ParentCode,Endmark,Grade,FullName,Enus,Zhtw,Disable,ChiefLeader From " + TableName + " Order By OrgCode";
                DataSet ds = dal.ExecuteWithQuery(strSql);
                // Throwing here lets the DAL error leave the cache call instead of returning an
                // empty or partial DataSet.
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                // The DataSet is named only under the in-memory cache manager; GetMulOrgDS and
                // GetOrgCodesView test for this name to know they hold the shared cached instance
                // and must not hand it out for changes.
                if (CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    ds.DataSetName = TableName + "DataSet";
                }
                return ds;
            });
        }

        private static DataSet GetMulOrgsHisDSCache(string TableName,string filter, string yearMonth)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + TableName);
            // The key carries yearMonth but not filter, so within one month the rows come from
            // whichever filter was used on the first load, until the region is cleared.
            return cache.Get("0-" + yearMonth, () =>
            {
                THRDAL dal = new THRDAL();
                string strSql = "Select OrgID,OrgCode,OrgName,ParentCode,Endmark,Grade,FullName,Enus,Zhtw,Disable,ChiefLeader From " + TableName + " ";
                if (!string.IsNullOrEmpty(filter))
                {
                    strSql += " where " + filter;
                }
                strSql +=  " Order By OrgCode";
                DataSet ds = dal.ExecuteWithQuery(strSql);
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                if (CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    ds.DataSetName = TableName + "HisDataSet";
                }
                return ds;
            });
        }

        /// <summary>
        /// 直接返回一个集合
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static List<MulOrg> GetMulOrgs(string TableName)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + TableName);
            // Key "1" caches the built list, so the row conversion and child linking below run
            // once per table until the region is cleared.
            return cache.Get("1", () =>
            {
                List<MulOrg> mulOrgList = new List<MulOrg>();
                // Rows arrive in OrgCode order, so the list and each SubMulOrgs keep that order.
                foreach (DataRowView dataRowView in GetMulOrgsDSCache(TableName).Tables[0].DefaultView)
                {
                    // Grade and OrgId are converted directly, so a DBNull in either makes
                    // Convert.ToInt32 throw; Disable and ChiefLeader fall back to 0 instead.
                    MulOrg newMulOrg = new MulOrg
                    {
                        OrgCode = dataRowView["OrgCode"].ToString(),
                        OrgName = dataRowView["OrgName"].ToString(),
                        ParentCode = dataRowView["ParentCode"].ToString(),
                        EndMark = dataRowView["EndMark"].ToString(),
                        Grade = Convert.ToInt32(dataRowView["Grade"]),
                        FullName = dataRowView["FullName"].ToString(),
                        Enus = dataRowView["Enus"].ToString(),
                        Zhtw = dataRowView["Zhtw"].ToString(),
                        Disable = dataRowView["Disable"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["Disable"]),
                        OrgId = Convert.ToInt32(dataRowView["OrgId"]),
                        SubMulOrgs = new List<string>(),
                        ChiefLeader = dataRowView["ChiefLeader"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["ChiefLeader"])
                    };
                    mulOrgList.Add(newMulOrg);
                }
                // Links each org to its direct children by comparing ParentCode with OrgCode; for
                // rows A (parent ROOT), A01 and A02 (parent A), A gets SubMulOrgs [A01, A02] and
                // both leaves stay empty.
                foreach (MulOrg mulOrg in mulOrgList)
                {
                    mulOrgList.FindAll(t => t.ParentCode == mulOrg.OrgCode).ForEach(t => { mulOrg.SubMulOrgs.Add(t.OrgCode); });
                }
                return mulOrgList;
            });
        }
        public static List<MulOrg> GetHisMulOrgs(string TableName,string filter, string yearMonth)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + TableName);
            // Builds the list the same way as GetMulOrgs, from the history rows, and caches it
            // under "1-" plus yearMonth; as with the DataSet, the filter takes no part in the key.
            return cache.Get("1-" + yearMonth, () =>
            {
                List<MulOrg> mulOrgList = new List<MulOrg>();
                foreach (DataRowView dataRowView in GetMulOrgsHisDSCache(TableName,filter, yearMonth).Tables[0].DefaultView)
                {
                    MulOrg newMulOrg = new MulOrg
                    {
                        OrgCode = dataRowView["OrgCode"].ToString(),
                        OrgName = dataRowView["OrgName"].ToString(),
                        ParentCode = dataRowView["ParentCode"].ToString(),
                        EndMark = dataRowView["EndMark"].ToString(),
                        Grade = Convert.ToInt32(dataRowView["Grade"]),
                        FullName = dataRowView["FullName"].ToString(),
                        Enus = dataRowView["Enus"].ToString(),
                        Zhtw = dataRowView["Zhtw"].ToString(),
                        Disable = dataRowView["Disable"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["Disable"]),
                        OrgId = Convert.ToInt32(dataRowView["OrgId"]),
                        SubMulOrgs = new List<string>(),
                        ChiefLeader = dataRowView["ChiefLeader"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["ChiefLeader"])
                    };
                    mulOrgList.Add(newMulOrg);
                }
                foreach (MulOrg mulOrg in mulOrgList)
                {
                    mulOrgList.FindAll(t => t.ParentCode == mulOrg.OrgCode).ForEach(t => { mulOrg.SubMulOrgs.Add(t.OrgCode); });
                }
                return mulOrgList;
            });
        }

        public static MulOrg GetMulOrg(string orgCode, string tableName)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + tableName);
            // Caches the single org under "2-" plus the code and returns null when no row has that
            // OrgCode. The search runs over the cached list, so the object returned is the same
            // instance held in that list.
            return cache.Get("2-" + orgCode, () => { return GetMulOrgs(tableName).FirstOrDefault(t => t.OrgCode == orgCode); });
        }

        public static MulOrg GetMulHisOrg(string orgCode, string tableName, string filter, string yearMonth)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + tableName);
            // Looks the org up in the history list and caches it under the code plus yearMonth, so
            // the same code in different months is kept apart.
            return cache.Get("2-" + orgCode + "-" + yearMonth, () => { return GetHisMulOrgs(tableName,filter, yearMonth).FirstOrDefault(t => t.OrgCode == orgCode); });
        }

        public static MulOrg GetRoot(string tableName)
        {
            ICache cache = CacheFactory.GetCacheManager().GetCache("BLL-MulOrg-" + tableName);
            return cache.Get("5", () =>
            {
                // Takes the first org whose parent code is the literal "ROOT"; the list is in
                // OrgCode order, so with several such rows the lowest code wins, and null comes
                // back when there is none.
                return GetMulOrgs(tableName).FirstOrDefault(t => t.ParentCode == "ROOT");
            });
        }

        /// <summary>
        /// The public entry always asks for a copy, so a caller may change the returned DataSet
        /// without touching the cached one.
        /// </summary>
        public static DataSet GetMulOrgDS(string tableName, string filter = null)
        {
            return GetMulOrgDS(true, tableName, filter);
        }

        private static DataSet GetMulOrgDS(bool copy, string tableName, string filter)
        {
            // "1=1" is treated as no filter, so the request is served from the cache instead of
            // running a query.
            if (filter == "1=1")
            {
                filter = string.Empty;
            }
            string SelSql;
            if (string.IsNullOrEmpty(filter))
            {
                DataSet ds = GetMulOrgsDSCache(tableName);
                // GetOrgCodesView passes false here; it protects the cached table by building its
                // own DataView instead.
                if (copy==false)
                {
                    return ds;
                }
                // A DataSet without the in-memory name is returned as is; only the named, shared
                // instance is copied.
                if (ds.DataSetName != tableName + "DataSet")
                {
                    return ds;
                }
                return ds.Copy();
            }
            else
            {
                // Filtered reads bypass the cache and run on every call; they select all columns,
                // while the cached query selects a fixed list.
                SelSql = string.IsNullOrEmpty(filter) ?
                   "Select * From " + tableName + " Order By OrgCode" :
                   "Select * From " + tableName + " Where " + filter + " Order By OrgCode";
            }
            THRDAL dal = new THRDAL();
            DataSet dataTable = dal.ExecuteWithQuery(SelSql);
            if (dal.LastException != null)
            {
                throw dal.LastException;
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the codes of the orgs the user may see: the permission string that HrUserFun
        /// gives for function "030101" is applied as a RowFilter over the optionally filtered org
        /// view.
        /// </summary>
        public static List<String> GetOrgCodesInRight(int userId, string tableName, string filter = null)
        {
            Pub.HrUserFun uiRight = new TelleLia.Pub.HrUserFun(userId);
            string userFilter = string.Empty;
            userFilter = uiRight.GetMulOrgPermission(tableName, "030101"); 
            DataView dataView = GetOrgCodesView(tableName, filter);
            // Setting RowFilter leaves other callers alone because GetOrgCodesView gives a
            // separate view over the shared cached table; an empty filter string shows all rows.
            dataView.RowFilter = userFilter;
            // The capacity comes from the row count after the filter is applied.
            List<string> codesInRight = new List<string>(dataView.Count);
            foreach (DataRowView orgRow in dataView)
            {
                codesInRight.Add(orgRow["OrgCode"].ToString());
            }
            return codesInRight;
        }

        public static DataView GetOrgCodesView(string tableName, string filter = null)
        {
            DataSet ds = GetMulOrgDS(false, tableName, filter);
            // A new DataView over the shared cached table keeps the caller's RowFilter off its
            // DefaultView, which GetMulOrgs enumerates; otherwise the table's own DefaultView is
            // returned.
            if (ds.DataSetName == tableName + "DataSet")
            {
                return new DataView(ds.Tables[0]);
            }
            else
            {
                return ds.Tables[0].DefaultView;
            }
        }

        /// <summary>
        /// 取组织代码
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="filter"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string GetOrgCode(string tableName, string filter, THRCommand command)
        {
            // Writes the query into the caller's command, so any parameters named in filter must
            // already be on it. Returns the first OrgCode found, with no ordering, or null when
            // the scalar is null.
            THRDAL dal = new THRDAL();
            string strSql = "Select top 1 OrgCode From " + tableName + " Where " + filter;
            command.CommandText = strSql;
            return dal.ExecuteScalar(command)?.ToString();
        }
    }
}
