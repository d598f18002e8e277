/*
 * Stores per-user grid settings (page size, record count, frozen column count) for each function
 * code in the database and caches the reads in region "BLL-Grd". Each key is a per-setting prefix
 * ("1-" frozen columns, "2-" record count, "3-" page size) plus "userId-funcCode"; user "12" with
 * function "F1" reads page size from "3-12-F1". Each setter runs its stored procedure and then
 * removes the matching key, so the next read goes to the database. ClearDictionary empties the
 * region for all users.
 */
using TelleLia.Caching;
using System.Collections.Generic;
using MyHRDAL;
using TelleLia.Pub;

namespace TelleLia.HrControl
{
    public class GridClass
    {
        public static object GetPageSize(string funcCode, string userId)
        {
            // The order, user first and then function, must match the key built in SetPageSize.
            var key = string.Format("{0}-{1}", userId, funcCode); 
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            object result = cacheManager.GetCache("BLL-Grd").Get("3-" + key, () => {
                THRCommand comm = new MyHRDAL.THRCommand("select Size from WebGridPageSize where Func_Code=@FuncCode and A0188=@A0188");
                comm.Parameters.AddWithValue("@FuncCode", funcCode);
                // userId must parse as an int, otherwise int.Parse throws before the query runs.
                comm.Parameters.AddWithValue("@A0188", int.Parse(userId));
                THRDAL dal = new MyHRDAL.THRDAL();
                return dal.ExecuteScalar(comm);
            });
            // A null result means no stored row; the entry is removed so a size saved later is
            // read from the database instead of a cached null.
            if (result == null)
            {
                cacheManager.GetCache("BLL-Grd").Remove("3-" + key);
            }
            return result;
        }
        public static void SetPageSize(string funcCode, string userId, int pageSize)
        {
            // The procedure gets userId as a string, while the getters send it as an int.
            THRCommand comm = new MyHRDAL.THRCommand("EXEC SetGridPageSize @FuncCode,@UserId,@PageSize");
            comm.Parameters.AddWithValue("@FuncCode", funcCode);
            comm.Parameters.AddWithValue("@UserId", userId);
            comm.Parameters.AddWithValue("@PageSize", pageSize);    
            THRDAL dal = new MyHRDAL.THRDAL();
            dal.ExecuteNonQuery(comm);
            var key = string.Format("{0}-{1}", userId, funcCode);
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            // Dropping the cached entry after the write makes the next GetPageSize read the new
            // size.
            cacheManager.GetCache("BLL-Grd").Remove("3-" + key);
        }


        public static string GetNumRecord(string funcCode, string userId)
        {
            var key = string.Format("{0}-{1}", userId, funcCode); 
            ICacheManager cacheManager= CacheFactory.GetCacheManager();
            object result = cacheManager.GetCache("BLL-Grd").Get("2-" + key, () => {
                THRCommand comm = new MyHRDAL.THRCommand("select NumRecord from WebGridNumRecord where Func_Code=@FuncCode and A0188=@A0188");
                comm.Parameters.AddWithValue("@FuncCode", funcCode);
                comm.Parameters.AddWithValue("@A0188", int.Parse(userId));
                THRDAL dal = new MyHRDAL.THRDAL();
                return dal.ExecuteScalar(comm);
            });
            if (result == null)
            {
                // As with page size, a missing row is not left in the cache.
                cacheManager.GetCache("BLL-Grd").Remove("2-" + key);
            }
            // The cast needs the scalar to be a string or null; a null result returns null.
            return (string)result;
        }
        public static void SetNumRecord(string funcCode, string userId, string numRecord)
        {
            THRCommand comm = new MyHRDAL.THRCommand("EXEC SetGridNumRecord @FuncCode,@UserId,@NumRecord");
            comm.Parameters.AddWithValue("@FuncCode", funcCode);
            comm.Parameters.AddWithValue("@UserId", userId);
            comm.Parameters.AddWithValue("@NumRecord", numRecord);
            THRDAL dal = new MyHRDAL.THRDAL();
            dal.ExecuteNonQuery(comm);
            var key = string.Format("{0}-{1}", userId, funcCode);
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            cacheManager.GetCache("BLL-Grd").Remove("2-" + key);
        }

        public static void SetFrozenColumnsCount(string funcCode, string userId, int frozenColumnsCount)
        {
            THRCommand comm = new MyHRDAL.THRCommand("EXEC SetGridFrozenColumnsCount @FuncCode,@UserId,@FrozenColumnsCount");
            comm.Parameters.AddWithValue("@FuncCode", funcCode);
            comm.Parameters.AddWithValue("@UserId", userId);
            comm.Parameters.AddWithValue("@FrozenColumnsCount", frozenColumnsCount);
            THRDAL dal = new MyHRDAL.THRDAL();
            dal.ExecuteNonQuery(comm);
            var key = string.Format("{0}-{1}", userId, funcCode); 
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            // The prefix "1-" must match the key used in GetFrozenColumnsCount, or the old count
            // stays cached.
            cacheManager.GetCache("BLL-Grd").Remove("1-" + key);
        }

        public static object GetFrozenColumnsCount(string funcCode, string userId)
        {
            var key = string.Format("{0}-{1}", userId, funcCode); 
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            object result = cacheManager.GetCache("BLL-Grd").Get("1-" + key, () => {
                THRCommand comm = new MyHRDAL.THRCommand("select FrozenColumnsCount from WebGridFrozenColumnsCount where Func_Code=@FuncCode and A0188=@A0188");
                comm.Parameters.AddWithValue("@FuncCode", funcCode);
                comm.Parameters.AddWithValue("@A0188", int.Parse(userId));
                THRDAL dal = new MyHRDAL.THRDAL();
                return dal.ExecuteScalar(comm);
            });
            if (result == null)
            {
                cacheManager.GetCache("BLL-Grd").Remove("1-" + key);
            }
            return result;
        }
        /// <summary>
        /// 清除字典缓存
        /// </summary>
        public static void ClearDictionary()
        {
            // Drops every cached grid setting for all users and functions.
            CacheFactory.GetCacheManager().GetCache("BLL-Grd").Clear();
        }
    }
}
