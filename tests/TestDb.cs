using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using MyHRDAL;
using TelleLia.Caching;
using Xunit;

// THRDAL's settings and the cache are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HrBLL.Tests
{
    /// <summary>
    /// A new SQLite database made from db/*.sql, with THRDAL pointed at it and the caches emptied.
    /// </summary>
    public static class TestDb
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(path));
        }

        public static void Create()
        {
            string path = Path.Combine(Path.GetTempPath(), "hrbll-" + Guid.NewGuid().ToString("N") + ".db");
            THRDAL.DBType = DBType.SQLite;
            THRDAL.ConnectString = "Data Source=" + path;
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "db"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                Exec(File.ReadAllText(file));
            }
            foreach (ICache cache in CacheFactory.GetCacheManager().GetAllCaches())
            {
                cache.Clear();
            }
        }

        /// <summary>Runs SQL for a test's own rows; fails the test on an error.</summary>
        public static void Exec(string sql)
        {
            using (THRDAL dal = new THRDAL())
            {
                if (!dal.ExecuteNonQuery(sql)) throw dal.LastException;
            }
        }

        public static object Scalar(string sql)
        {
            using (THRDAL dal = new THRDAL())
            {
                object value = dal.ExecuteScalar(sql);
                if (dal.LastException != null) throw dal.LastException;
                return value;
            }
        }
    }
}
