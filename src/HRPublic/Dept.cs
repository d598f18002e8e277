/*
 * Caches the B01 department table and answers department lookups, name translations, SQL-filtered
 * queries and permission-filtered code lists. A chain of entries in one named cache feeds each
 * lookup: the DataSet under "0" builds the Dept list under "1", which serves single departments
 * ("2-"), name searches ("3-") and the root ("5"). A separate code-only DataSet sits under "4".
 * Queries with a filter or another table name skip the cache and reach the database on each call.
 * History lookups repeat the same chain over B01_HIS, with keys suffixed by the caller's key, and
 * ClearDictionary empties all of these together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyHRDAL;
using System.Data.SqlClient;
using System.Data.Common;
using TelleLia.Caching;
using TelleLia.DBObject;
using TelleLia.Pub;

namespace TelleLia.HRPublic
{
    /// <summary>
    /// 部门缓存类
    /// </summary>
    public class Dept
    {
        private const string CacheName = "BLL-Dept";

        /// <summary>
        /// 部门编码
        /// </summary>
        public string Dept_Code;
        /// <summary>
        /// 中文内容
        /// </summary>
        public string Content;
        /// <summary>
        /// 父级编码
        /// </summary>
        public string ParentCode;
        /// <summary>
        /// 是否为末级
        /// </summary>
        public string EndMark;
        /// <summary>
        /// 等级
        /// </summary>
        public int Grade;
        /// <summary>
        /// 类型
        /// </summary>
        public string Kind;
        /// <summary>
        /// 关联机构码
        /// </summary>
        public string B0110;
        /// <summary>
        /// 英文内容
        /// </summary>
        public string ContentEnus;

        /// <summary>
        /// 繁体
        /// </summary>
        public string ContentZhtw;

        /// <summary>
        /// 其他语言
        /// </summary>
        public string ContentOtherLanguage;

        /// <summary>
        /// 编制人数
        /// </summary>
        public int HeadCount;
        /// <summary>
        /// 是否可用 1：不可用  0：可用
        /// </summary>
        public int Disable;
        /// <summary>
        /// 部门id
        /// </summary>
        public int Dept_Id;
        /// <summary>
        /// DeptDummy is 0 when the column is null; B011001 to B011003 are empty strings in GetDepts
        /// when B01 lacks the column, and stay null in GetHisDepts, which never sets them.
        /// </summary>
        public int DeptDummy;
        public string B011001;
        public string B011002;
        public string B011003;
        /// <summary>
        /// Holds only the codes of direct children, in Dept_Code order; once GetDepts or
        /// GetHisDepts has built it, a leaf has an empty list, not null.
        /// </summary>
        public List<string> SubDepts;

        /// <summary>
        /// 部门主管领导
        /// </summary>
        public int ChiefLeader;

        /// <summary>
        /// 取得值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetFieldValue(string fieldName)
        {
            // The lookup ignores case through ToUpper, so "contentenus" works; only these five
            // fields are served, and any other name, Dept_Code included, throws ArgumentException,
            // while a null name throws NullReferenceException.
            switch (fieldName.ToUpper())
            {
                case "CONTENT":
                    return Content;
                case "B0110":
                    return B0110;
                case "CONTENTENUS":
                    return ContentEnus;
                case "CONTENTZHTW":
                    return ContentZhtw;
                case "CONTENTOTHERLANGUAGE":
                    return ContentOtherLanguage;
                default:
                    throw new ArgumentException("缓存的部门属性不包含" + fieldName);
            }
        }
        /// <summary>
        /// 取得内容
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetContent(string language)
        {
            string content = Content;
            // Same exact-match rule as position names: only "en-us", "zh-tw" and "otherlanguage"
            // switch fields, and null, "zh-cn" or any other text returns Content.
            switch (language)
            {
                case "en-us":
                    content = ContentEnus;
                    break;
                case "zh-tw":
                    content = ContentZhtw;
                    break;
                case "otherlanguage":
                    content = ContentOtherLanguage;
                    break;
            }
            return content;
        }
        /// <summary>
        /// 刷新部门缓存
        /// </summary>
        public static void ClearDictionary()
        {
            // Clears every key in the named cache, including history entries under every kye, so
            // all lists, single lookups and DataSets are rebuilt from the database on next use.
            Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Clear();
        }

        private static DataSet GetDeptsDSCache()
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("0", () =>
            {
                // Each optional column joins the select list only when HrWebColumns reports it in
                // B01, e.g. ",ChiefLeader" is added only if that column exists; Company is carried
                // in the DataSet only, for callers of the views.
                string company = HrWebColumns.Exists("B01", "Company") ? ",Company" : "";
                string chiefLeader = HrWebColumns.Exists("B01", "ChiefLeader") ? ",ChiefLeader" : "";
                string b011001 = HrWebColumns.Exists("B01", "B011001") ? ",B011001" : "";
                string b011002 = HrWebColumns.Exists("B01", "B011002") ? ",B011002" : "";
                string b011003 = HrWebColumns.Exists("B01", "B011003") ? ",B011003" : "";
                THRDAL dal = new THRDAL();
                // Only rows with Signed=1 are cached, ordered by Dept_Code; that order carries
                // into the Dept list, GetRoot's first match and the SubDepts lists.
                string sql = "Select Dept_Code,Content,ParentCode,EndMark,Grade,Kind,B0110,ContentEnus,ContentZhtw,ContentOtherLanguage,HeadCount,Disable,Dept_Id,DeptDummy" + company + chiefLeader + b011001 + b011002 + b011003 + " From B01 Where Signed=1 Order By Dept_Code";
                DataSet deptDS = dal.ExecuteWithQuery(sql);
                // A failed query is rethrown from LastException, so the factory throws rather than
                // returning the result of a failed query.
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                // The marker name is set only under the in-memory cache manager; GetDeptsView and
                // GetDeptsDS test for it to hand out a new DataView or a copy instead of the
                // cached set itself.
                if (Caching.CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    deptDS.DataSetName = "B01DataSet";
                }
                return deptDS;
            });
        }

        /// <summary>
        /// 返回用于缓存的部门列表
        /// </summary>
        /// <returns></returns>
        public static List<Dept> GetDepts()
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("1", () =>
            {
                // These checks must agree with those in GetDeptsDSCache, because reading an
                // optional column that the query left out throws from the DataRowView indexer.
                bool chiefLeaderExists = HrWebColumns.Exists("B01", "ChiefLeader");
                bool b011001Exists = HrWebColumns.Exists("B01", "B011001");
                bool b011002Exists = HrWebColumns.Exists("B01", "B011002");
                bool b011003Exists = HrWebColumns.Exists("B01", "B011003");
                List<Dept> list = new List<Dept>();
                DataSet deptDS = GetDeptsDSCache();
                foreach (DataRowView dr in deptDS.Tables[0].DefaultView)
                {
                    // Null HeadCount, Disable and DeptDummy become 0, and null text columns become
                    // empty strings, but Grade and Dept_Id are converted directly, so a null in
                    // either throws InvalidCastException.
                    Dept item = new Dept { Dept_Code = dr["Dept_Code"].ToString(), Content = dr["Content"].ToString(), ParentCode = dr["ParentCode"].ToString(), EndMark = dr["EndMark"].ToString(), Grade = Convert.ToInt32(dr["Grade"]), Kind = dr["Kind"].ToString(), B0110 = dr["B0110"].ToString(), ContentEnus = dr["ContentEnus"].ToString(), ContentZhtw = dr["ContentZhtw"].ToString(), ContentOtherLanguage = dr["ContentOtherLanguage"].ToString(), HeadCount = dr["HeadCount"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["HeadCount"]), Disable = dr["Disable"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["Disable"]), Dept_Id = Convert.ToInt32(dr["Dept_Id"]), DeptDummy = dr["DeptDummy"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["DeptDummy"]), SubDepts = new List<string>() };
                    item.ChiefLeader = chiefLeaderExists ? (dr["ChiefLeader"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["ChiefLeader"])) : 0;
                    item.B011001 = b011001Exists ? dr["B011001"].ToString() : string.Empty;
                    item.B011002 = b011002Exists ? dr["B011002"].ToString() : string.Empty;
                    item.B011003 = b011003Exists ? dr["B011003"].ToString() : string.Empty;
                    list.Add(item);
                }
                // Children are linked only after every row is loaded, so row order doesn't matter;
                // each department scans the whole list, e.g. A01 gets A0101 and A0102 when both
                // have ParentCode A01.
                foreach (Dept dept in list)
                {
                    list.FindAll(t => t.ParentCode == dept.Dept_Code).ForEach(t => dept.SubDepts.Add(t.Dept_Code));
                }
                return list;
            });
        }
        /// <summary>
        /// 根据部门编码获取部门
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public static Dept GetDept(string deptCode)
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("2-" + deptCode, () =>
            {
                // Exact, case-sensitive match on Dept_Code; an unknown code yields null, which
                // Exists and GetContents rely on.
                return GetDepts().FirstOrDefault(t => t.Dept_Code == deptCode);
            });
        }
        /// <summary>
        /// 获取根部门
        /// </summary>
        /// <returns></returns>
        public static Dept GetRoot()
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("5", () =>
            {
                // The root is the first department whose ParentCode is the literal "ROOT"; if
                // there are several, the lowest Dept_Code wins because the list is ordered by
                // code.
                return GetDepts().FirstOrDefault(t => t.ParentCode == "ROOT");
            });
        }
        /// <summary>
        /// 根据部门名称获取部门，返回多个部门名称相同的情况
        /// 该方法在获取仅输入名称或简称来获取部门的情况下会用到
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static List<Dept> GetDeptsByContent(string content)
        {
            // The name is hashed with MD5 so any text gives a fixed-length key; the match itself
            // is exact and may return several departments or an empty list.
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("3-" + Pub.MD5.Md5String16(content), () =>
            {
                return GetDepts().FindAll(t => t.Content == content);
            });
        }
        /// <summary>
        /// 获得内容
        /// </summary>
        /// <param name="deptCodes">部门编码，以逗号相隔</param>
        /// <param name="language">zh-cn en-us zh-tw otherlanguage</param>
        /// <returns></returns>
        public static string GetContents(string deptCodes, string language = null)
        {
            string[] depts = deptCodes.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> contentList = new List<string>(depts.Length);
            foreach (var item in depts)
            {
                // Single quotes around each code are trimmed, so "'A01','A02'" looks up A01 and
                // A02; an unknown code is kept as given, quotes included, e.g. "'Z9'" stays
                // "'Z9'".
                Dept dept = Dept.GetDept(item.Trim(new char[] { '\'' }));
                contentList.Add(dept == null ? item : dept.GetContent(language));
            }
            return string.Join(',', contentList);
        }
        /// <summary>
        /// 检测部门是否存在
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public static bool Exists(string deptCode)
        {
            // This uses the cached lookup, so only departments that had Signed=1 when the cache
            // was filled count as existing.
            return GetDept(deptCode) != null;
        }
        /// <summary>
        /// 获取部门编码
        /// </summary>
        /// <param name="filter">过滤语句</param>
        /// <returns></returns>
        public static string GetDeptCode(string filter, string tabelName = "B01")
        {
            // A new command carries no parameters, so through this overload the filter must be
            // complete SQL text.
            THRCommand command = new THRCommand();
            return GetDeptCode(filter, command, tabelName);
        }
        /// <summary>
        /// 获取部门编码
        /// </summary>
        /// <param name="filter">过滤语句</param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string GetDeptCode(string filter, THRCommand command, string tabelName = "B01")
        {
            THRDAL dal = new THRDAL();
            // The filter is spliced in as SQL text; a caller needing parameters passes its own
            // command, whose parameters stay while only CommandText is replaced. No ordering is
            // given, so with several matches any one code may come back.
            string sql = "Select top 1 Dept_Code From " + tabelName + " Where " + filter;
            command.CommandText = sql;
            // A null scalar gives null through ?., and a DBNull value gives an empty string.
            return dal.ExecuteScalar(command)?.ToString();
        }

        private static DataSet GetDeptCodesDSCache()
        {
            // This is the code-only counterpart of the "0" entry, with the same Signed=1 condition
            // and order, used when no filter or other table is given.
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("4", () =>
            {
                THRDAL dal = new THRDAL();
                string sql = "Select Dept_Code From B01 Where Signed=1 Order By Dept_Code";
                DataSet deptDS = dal.ExecuteWithQuery(sql);
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                if (Caching.CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    deptDS.DataSetName = "DeptCodeDataSet";
                }
                return deptDS;
            });
        }
        /// <summary>
        /// 取得用于复判的B01查询类
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataView GetDeptCodesView(string filter = null)
        {
            return GetDeptCodesView("B01", filter);
        }
        private static DataView GetDeptCodesView(string tableName, string filter)
        {
            DataSet ds = GetDeptCodesDS(false, tableName, filter);
            // With the marker name present, a new DataView is made so that a RowFilter set by the
            // caller stays off the cached table's shared DefaultView; otherwise the table's own
            // DefaultView is returned.
            return ds.DataSetName == "DeptCodeDataSet" ? new DataView(ds.Tables[0]) : ds.Tables[0].DefaultView;
        }
        private static DataSet GetDeptCodesDS(bool copy, string tableName, string filter)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                tableName = "B01";
            }
            // "1=1" is treated as no filter, so that call is served from the cache instead of
            // querying.
            if (filter == "1=1")
            {
                filter = string.Empty;
            }
            // Only B01, in any letter case, with no filter uses the cache; any other table or
            // filter queries on each call, and that query applies just the caller's filter,
            // without the Signed=1 condition of the cached set.
            if (tableName.ToUpper() == "B01" && string.IsNullOrEmpty(filter))
            {
                DataSet ds = GetDeptCodesDSCache();
                if (!copy)
                {
                    return ds;
                }
                // With copy set, the cached set is copied only when it carries the marker name, so
                // changes by the caller don't reach the cache; otherwise the set is returned as it
                // is.
                return ds.DataSetName == "DeptCodeDataSet" ? ds.Copy() : ds;
            }
            string sql = string.IsNullOrEmpty(filter) ? "Select Dept_Code From " + tableName + " Order By Dept_Code" : "Select Dept_Code From " + tableName + " Where " + filter + " Order By Dept_Code";
            THRDAL dal = new THRDAL();
            DataSet deptDS = dal.ExecuteWithQuery(sql);
            if (dal.LastException != null)
            {
                throw dal.LastException;
            }
            return deptDS;
        }
        /// <summary>
        /// 获取有权限的部门编码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="deptRightTableName"></param>
        /// <returns></returns>
        public static List<string> GetDeptCodesInRight(int userId, string deptRightTableName)
        {
            HrUserFun fun = new HrUserFun(userId);
            string dept_limit = string.Empty;
            // The permission filter depends on the table name: B01 or empty uses the plain
            // department permission, and the two assignment tables use their own. Any other name
            // leaves the filter empty, so every code is returned. The "030101" argument is passed
            // unchanged to each.
            if (string.IsNullOrEmpty(deptRightTableName) || deptRightTableName.Equals("B01", StringComparison.OrdinalIgnoreCase))
            {
                dept_limit = fun.GetDeptPermission("030101");
            }
            else if (deptRightTableName.Equals("WebDeptAssignPostLine", StringComparison.OrdinalIgnoreCase))
            {
                dept_limit = fun.GetDeptPermissionPostLine("030101");
            }
            else if (deptRightTableName.Equals("WebDeptAssignSequenceLine", StringComparison.OrdinalIgnoreCase))
            {
                dept_limit = fun.GetDeptPermissionSequenceLine("030101");
            }
            // The view holds only Dept_Code from the Signed=1 cache, so the permission text set as
            // its RowFilter must be a DataView filter expression on that column.
            DataView dv = GetDeptCodesView();
            dv.RowFilter = dept_limit;
            List<string> deptCodes = new List<string>(dv.Count);
            foreach (DataRowView dr in dv)
            {
                deptCodes.Add(dr[0].ToString());
            }
            return deptCodes;
        }
        /// <summary>
        /// 取得部门信息数据集
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public static DataSet GetDeptDS(string deptCode)
        {
            THRDAL dal = new THRDAL();
            THRCommand command = new THRCommand("Select * From B01 Where Dept_Code=@Dept_Code");
            // The code is sent as a VarChar(100) parameter; this query skips the cache and has no
            // Signed condition.
            command.Parameters.Add("@Dept_Code", SqlDbType.VarChar, 100).Value = deptCode;
            return dal.ExecuteWithQuery(command);
        }
        /// <summary>
        /// 取得部门信息数据集
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static DataSet GetDeptDS(string fieldName, string fieldValue)
        {
            if (fieldName.Equals("DEPT_CODE", StringComparison.OrdinalIgnoreCase))
            {
                return GetDeptDS(fieldValue);
            }
            // The field name is spliced into the SQL, so it is accepted only when HrWebColumns
            // finds it as a B01 column; otherwise ArgumentException is thrown.
            if (HrWebColumns.GetFeild("B01", fieldName) == null)
            {
                throw new ArgumentException("部门属性不包含" + fieldName);
            }
            THRDAL dal = new THRDAL();
            THRCommand command = new THRCommand("Select * From B01 Where " + fieldName + "=@FieldValue");
            command.Parameters.Add("@FieldValue", SqlDbType.VarChar, 100).Value = fieldValue;
            return dal.ExecuteWithQuery(command);
        }
        /// <summary>
        /// 取得部门信息数据视图
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataView GetDeptsView(string filter = null)
        {
            return GetDeptsView("B01", filter);
        }
        /// <summary>
        /// 取得部门信息数据视图
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataView GetDeptsView(string tableName, string filter)
        {
            DataSet ds = GetDeptsDS(false, tableName, filter);
            // A new DataView under the marker name keeps the caller's RowFilter or Sort off the
            // cached table; uncached results come back as their own DefaultView.
            return ds.DataSetName == "B01DataSet" ? new DataView(ds.Tables[0]) : ds.Tables[0].DefaultView;
        }
        /// <summary>
        /// 取得部门信息数据集
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataSet GetDeptsDS(string filter = null)
        {
            return GetDeptsDS("B01", filter);
        }
        /// <summary>
        /// 取得部门信息数据集
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataSet GetDeptsDS(string tableName, string filter)
        {
            // Both public overloads end here with copy set, so a cached set carrying the marker
            // name is returned as a copy that the caller may change.
            return GetDeptsDS(true, tableName, filter);
        }
        private static DataSet GetDeptsDS(bool copy, string tableName, string filter)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                tableName = "B01";
            }
            if (filter == "1=1")
            {
                filter = string.Empty;
            }
            // Only unfiltered B01 reads use the cache, which holds the listed columns of Signed=1
            // rows; filtered or other-table reads run Select * with only the caller's filter, so
            // their columns and rows can differ.
            if (tableName.ToUpper() == "B01" && string.IsNullOrEmpty(filter))
            {
                DataSet ds = GetDeptsDSCache();
                if (!copy)
                {
                    return ds;
                }
                return ds.DataSetName == "B01DataSet" ? ds.Copy() : ds;
            }
            string sql = string.IsNullOrEmpty(filter) ? "Select * From " + tableName + " Order By Dept_Code" : "Select * From " + tableName + " Where " + filter + " Order By Dept_Code";
            THRDAL dal = new THRDAL();
            DataSet deptDS = dal.ExecuteWithQuery(sql);
            if (dal.LastException != null)
            {
                throw dal.LastException;
            }
            return deptDS;
        }
        /// <summary>
        /// 获取根部门
        /// </summary>
        /// <returns></returns>
        public static Dept GetHisRoot(string filter,string kye)
        {
            // History entries are keyed by kye alone, not by filter: the first call with a given
            // kye fixes the result, and later calls with that kye but another filter get the
            // cached one, so each filter needs its own kye.
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("5-" + kye, () =>
            {
                return GetHisDepts(filter,kye).FirstOrDefault(t => t.ParentCode == "ROOT");
            });
        }
        /// <summary>
        /// 根据部门编码获取部门
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        public static Dept GetHisDept(string deptCode,string filter, string kye)
        {
            // The entry is keyed by code plus kye; an unknown code yields null.
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("2-" + deptCode+"-"+ kye, () =>
            {
                return GetHisDepts(filter, kye).FirstOrDefault(t => t.Dept_Code == deptCode);
            });
        }
        /// <summary>
        /// 返回用于缓存的部门列表
        /// </summary>
        /// <returns></returns>
        public static List<Dept> GetHisDepts(string filter,string kye)
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("1-" + kye, () =>
            {
                List<Dept> list = new List<Dept>();
                DataSet deptDS = GetDeptsHisDSCache(filter, kye);
                foreach (DataRowView dr in deptDS.Tables[0].DefaultView)
                {
                    // Unlike GetDepts, ChiefLeader is read without a column check because the
                    // history query always selects it, and B011001 to B011003 are not set.
                    Dept item = new Dept { Dept_Code = dr["Dept_Code"].ToString(), Content = dr["Content"].ToString(), ParentCode = dr["ParentCode"].ToString(), EndMark = dr["EndMark"].ToString(), Grade = Convert.ToInt32(dr["Grade"]), Kind = dr["Kind"].ToString(), B0110 = dr["B0110"].ToString(), ContentEnus = dr["ContentEnus"].ToString(), ContentZhtw = dr["ContentZhtw"].ToString(), ContentOtherLanguage = dr["ContentOtherLanguage"].ToString(), HeadCount = dr["HeadCount"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["HeadCount"]), Disable = dr["Disable"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["Disable"]), Dept_Id = Convert.ToInt32(dr["Dept_Id"]), DeptDummy = dr["DeptDummy"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["DeptDummy"]), SubDepts = new List<string>(), ChiefLeader = dr["ChiefLeader"].Equals(DBNull.Value) ? 0 : Convert.ToInt32(dr["ChiefLeader"]) };
                    list.Add(item);
                }
                foreach (Dept dept in list)
                {
                    list.FindAll(t => t.ParentCode == dept.Dept_Code).ForEach(t => dept.SubDepts.Add(t.Dept_Code));
                }
                return list;
            });
        }

        private static DataSet GetDeptsHisDSCache(string filter,string kye)
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("0-"+kye, () =>
            {
                THRDAL dal = new THRDAL();
                // B01_HIS rows are read without a Signed condition; a non-empty filter from the
                // caller is appended as SQL text before the ordering.
                string sql = "Select Dept_Code,Content,ParentCode,EndMark,Grade,Kind,B0110,ContentEnus,ContentZhtw,ContentOtherLanguage,HeadCount,Disable,Dept_Id,DeptDummy,ChiefLeader From B01_HIS";
                if (!string.IsNullOrEmpty(filter))
                {
                    sql += " where " + filter;
                }
                sql += " Order By Dept_Code";
                DataSet deptDS = dal.ExecuteWithQuery(sql);
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                if (Caching.CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    deptDS.DataSetName = "B01HisDataSet";
                }
                return deptDS;
            });
        }

        /// <summary>
        /// 获取有权限的部门编码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="deptRightTableName"></param>
        /// <returns></returns>
        public static List<string> GetDeptHisCodesInRight(int userId, string deptRightTableName,string filter)
        {
            HrUserFun fun = new HrUserFun(userId);
            string dept_limit = string.Empty;
            // A permission filter is applied only when the table name is empty or B01_HIS, with an
            // empty permission code; for any other table name every code is returned.
            if (string.IsNullOrEmpty(deptRightTableName) || deptRightTableName.Equals("B01_HIS", StringComparison.OrdinalIgnoreCase))
            {
                dept_limit = fun.GetDeptPermission("");
            }
            // With an empty table name and an empty or "1=1" filter, codes come from the current
            // B01 cache rather than history; otherwise the named table is queried with the filter
            // on each call, since only B01 is ever cached here.
            DataView dv = GetDeptCodesView(deptRightTableName,filter);
            dv.RowFilter = dept_limit;
            List<string> deptCodes = new List<string>(dv.Count);
            foreach (DataRowView dr in dv)
            {
                deptCodes.Add(dr[0].ToString());
            }
            return deptCodes;
        }
    }
}
