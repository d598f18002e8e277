/*
 * Reads table definitions from webtables and caches them in the BLL-Tab cache region. Keys are
 * prefixed 1- (names for a table type), 2- (one table by upper-cased name) and 3- (full
 * definitions for a table type). Each factory opens a reader and maps rows with SetTableInfo where
 * needed. It then closes the reader and the connection object before handing the result to the
 * cache. Unlike the column classes, results are returned from the cache without cloning.
 */
using System.Data;
using MyHRDAL;
using TelleLia.Caching;
using System.Collections.Generic;
using System;

namespace TelleLia.DBObject
{

    public class HrWebTables
    {
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Tab").Clear();
        }

        /// <summary>
        /// TableOrder defaults to 0 and Grades to 1 when DBNull. TableTypeID and TableVisible are
        /// parsed without a null check, so their text must be a valid integer.
        /// </summary>
        private static void SetTableInfo(HrDBTable table, System.Data.Common.DbDataReader reader)
        {
            table.TableName = reader["TableName"].ToString();
            table.TableLabel = reader["TableLabel"].ToString();
            table.TableOrder = reader["TableOrder"] != Convert.DBNull ? int.Parse(reader["TableOrder"].ToString()) : 0;
            table.TableGrade = reader["Grades"] != Convert.DBNull ? int.Parse(reader["Grades"].ToString()) : 1;
            table.TableType = int.Parse(reader["TableTypeID"].ToString());
            table.TableAccess = reader["ACessable"].ToString();
            table.TableVisible = int.Parse(reader["TableVisible"].ToString());
            table.ModuleId = reader["ModuleId"].ToString();
            table.AccessModule = reader["ACessModule"].ToString();
            // The language texts are assigned only when present, so a DBNull leaves whatever value
            // the new HrDBTable already holds.
            if (!Convert.IsDBNull(reader["enus"]))
            {
                table.EnUs = reader["enus"].ToString();
            }
            if (!Convert.IsDBNull(reader["zhtw"]))
            {
                table.ZhTw = reader["zhtw"].ToString();
            }
            if (!Convert.IsDBNull(reader["OtherLanguage"]))
            {
                table.OtherLanguage = reader["OtherLanguage"].ToString();
            }
        }


        public static List<string> GetTableNameList(int tableTypeId)
        {
            // Names come in TableOrder order. A type with no tables gives null rather than an
            // empty list, so callers need a null check.
            return CacheFactory.GetCacheManager().GetCache("BLL-Tab").Get($"1-{tableTypeId}", (() =>
            {
                var result = new List<string>();
                THRDAL access = new THRDAL();
                THRCommand command = new THRCommand("SELECT TableName FROM webtables Where TableTypeId=@TableTypeId ORDER BY TableOrder");
                command.Parameters.Add("@TableTypeId", SqlDbType.Int).Value = tableTypeId;
                var reader = access.ExecuteReader(command);
                while (reader.Read())
                {
                    result.Add(reader["TableName"].ToString());
                }
                reader.Close();
                access.Close();
                if (result.Count <= 0)
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }));
        }

        public static HrDBTable GetTable(string tableName)
        {
            // Upper-casing first makes the key case-insensitive and sends the upper-cased name to
            // the query.
            tableName = tableName.ToUpper();
            return CacheFactory.GetCacheManager().GetCache("BLL-Tab").Get("2-" + tableName, (() =>
            {
                HrDBTable result = null;
                THRDAL access = new THRDAL();
                THRCommand command = new THRCommand("SELECT * FROM webtables Where TableName=@TableName");
                command.Parameters.Add("@TableName", SqlDbType.VarChar, 50).Value = tableName;
                var reader = access.ExecuteReader(command);
                // Every matching row is mapped in turn, so with duplicates the last row read wins;
                // no row leaves result null.
                while (reader.Read())
                {
                    result = new HrDBTable();
                    SetTableInfo(result, reader);
                }
                reader.Close();
                access.Close();
                return result;
            }));
        }
        /// <summary>
        /// Uses the same type filter and ordering as GetTableNameList but returns full definitions;
        /// an empty type also yields null.
        /// </summary>
        public static List<HrDBTable> GetTableList(int tableTypeId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Tab").Get($"3-{tableTypeId}", (() =>
            {
                var result = new List<HrDBTable>();
                THRDAL access = new THRDAL();
                THRCommand command = new THRCommand("SELECT * FROM webtables Where TableTypeId=@TableTypeId ORDER BY TableOrder");
                command.Parameters.Add("@TableTypeId", SqlDbType.Int).Value = tableTypeId;
                var reader = access.ExecuteReader(command);
                while (reader.Read())
                {
                    HrDBTable item = new HrDBTable();
                    SetTableInfo(item, reader);
                    result.Add(item);
                }
                reader.Close();
                access.Close();
                if (result.Count <= 0)
                {
                    return null;
                }
                else
                {
                    return result;
                }
            }));
        }

        /// <summary>
        /// 表名是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool Exists(string tableName)
        {
            // False for any name with no webtables row. Because GetTable upper-cases its input,
            // the caller's casing does not affect the cache key.
            return GetTable(tableName) != null;
        }
    }
}
