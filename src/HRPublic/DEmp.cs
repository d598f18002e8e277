/*
 * Keeps an in-memory snapshot of the A01 person table and answers lookups from it. Everything
 * lives in one cache named "BLL-Emp". Key "0" holds the DataSet read from the database, and key
 * "1" holds the DEmp list built from that DataSet. Keys with prefixes 2 to 5 hold single-person
 * results found by scanning that list. Each level fills lazily from the one below it, and
 * ClearDictionary empties all of them at once.
 */
using TelleLia.Pub;
using TelleLia.Caching;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyHRDAL;

namespace TelleLia.HRPublic
{
    /// <summary>
    /// 人员信息缓存
    /// </summary>
    public class DEmp
    {
        /// <summary>
        /// 自增号
        /// </summary>
        public string A0191;
        /// <summary>
        /// A01主键
        /// </summary>
        public int A0188;
        /// <summary>
        /// 姓名
        /// </summary>
        public string A0101;
        /// <summary>
        /// 工号
        /// </summary>
        public string A0190;
        /// <summary>
        /// 人员状态
        /// </summary>
        public int E0101;
        /// <summary>
        /// 单位编码
        /// </summary>
        public string Dept_Code;
        /// <summary>
        /// 手机号码
        /// </summary>
        public string CellPhone;
        /// <summary>
        /// 企业微信号
        /// </summary>
        public string CorpId;
        /// <summary>
        /// 已经入职未报到
        /// </summary>
        public int NoCas;
        /// <summary>
        /// 微信号
        /// </summary>
        public string WeiXinId;
        /// <summary>
        /// 清除缓存字典
        /// </summary>
        public static void ClearDictionary()
        {
            // Clearing the whole named cache drops the DataSet, the list and every per-key lookup
            // together, so no lookup result can outlive the data it came from.
            CacheFactory.GetCacheManager().GetCache("BLL-Emp").Clear();
        }
        /// <summary>
        /// 获取数据集变量
        /// </summary>
        /// <returns></returns>
        private static DataSet GetEmpsDSCache()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get("0", () =>
                {
                    //缓存数据
                    string mobileField = WebParams.GetParamValueByName("MobileFieldName");
                    // An absent or empty parameter falls back to the CellPhone column; whichever
                    // column is used is aliased to CellPhone so GetEmps reads one name.
                    if (string.IsNullOrEmpty(mobileField))
                    {
                        mobileField = "CellPhone";
                    }

                    var colName = DBObject.HrWebColumns.GetFeild("A01", "NoCas");
                    // When the column metadata has no NoCas entry, a constant 0 is selected under
                    // that alias, so the NoCas column always exists in the result.
                    var nocas = (colName == null) ? ",0 As NoCas" : ",NoCas";
                    THRDAL dal = new THRDAL();
                    var sqlc = "Select A01WeixinIdField From weixin_paras;";
                    var wxObj = dal.ExecuteScalar(sqlc);
                    // With no row or a NULL setting, the a0188 key column is selected as WeiXinId.
                    string weixinIdField = (wxObj == null || wxObj == DBNull.Value) ? "a0188" : wxObj.ToString();
                    // With MobileFieldName unset, no NoCas column and no weixin setting, this
                    // builds "Select A0191,A0188,A0101,A0190,E0101,Dept_Code,CellPhone As
                    // CellPhone,a0188 As WeiXinId,CorpId,0 As NoCas From A01".
                    string sql = "Select A0191,A0188,A0101,A0190,E0101,Dept_Code," + mobileField + " As CellPhone," + weixinIdField + " As WeiXinId,CorpId" + nocas + " From A01";
                    var ds = dal.ExecuteWithQuery(sql);
                    // The DAL reports failure through LastException instead of throwing, so the
                    // factory rethrows it rather than returning a failed result.
                    if (dal.LastException != null)
                    {
                        throw dal.LastException;
                    }
                    if (CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                    {
                        ds.DataSetName = "A01DataSet";
                    }
                    return ds;
                });
        }

        /// <summary>
        /// 获取人员列表
        /// </summary>
        /// <returns></returns>
        public static List<DEmp> GetEmps()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get("1", () =>
                {
                    var list = new List<DEmp>();
                    // A0188 is converted directly, so a NULL there throws. E0101 and NoCas are
                    // checked below and stay 0 when NULL. String fields become "" for NULL,
                    // because DBNull converts to an empty string.
                    foreach (DataRowView drv in GetEmpsDSCache().Tables[0].DefaultView)
                    {
                        DEmp emp = new DEmp()
                        {
                            A0191 = drv["A0191"].ToString(),
                            A0188 = Convert.ToInt32(drv["A0188"]),
                            A0101 = drv["A0101"].ToString(),
                            A0190 = drv["A0190"].ToString(),
                            Dept_Code = drv["Dept_Code"].ToString(),
                            CellPhone = drv["CellPhone"].ToString(),
                            CorpId = drv["CorpId"].ToString(),
                            WeiXinId = drv["WeiXinId"].ToString()
                        };
                        if (drv["E0101"] != DBNull.Value)
                        {
                            emp.E0101 = Convert.ToInt32(drv["E0101"]);
                        }
                        if (drv["NoCas"] != DBNull.Value)
                        {
                            emp.NoCas = Convert.ToInt32(drv["NoCas"]);
                        }
                        list.Add(emp);
                    }
                    return list; 
                });
        }

        /// <summary>
        /// 获取人员信息
        /// </summary>
        /// <param name="a0188"></param>
        /// <returns></returns>
        public static DEmp GetEmp(int a0188)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get($"2-{a0188}", () => 
                {
                    // Scans the cached list and returns the first match, or null when no person
                    // has that A0188.
                    return GetEmps().FirstOrDefault(t=>t.A0188 == a0188);
                });
        }

        /// <summary>
        /// 多个人员ID获姓名
        /// </summary>
        /// <param name="a0188s"></param>
        /// <returns></returns>
        public static string GetA0101s(string a0188s)
        {
            // Empty entries are dropped, so "12,,15" yields two IDs, and a non-numeric entry makes
            // int.Parse throw. If 12 is named Li and 15 is unknown, the result is "Li,15", because
            // unknown IDs are echoed back.
            var ss = a0188s.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var names = new List<string>(ss.Length);
            foreach (var item in ss)
            {
                var emp = GetEmp(int.Parse(item));
                if (emp == null)
                {
                    names.Add(item);
                }
                else
                {
                    names.Add(emp.A0101);
                }
            }
            return string.Join(',', names);
        }

        /// <summary>
        /// Works like GetA0101s but adds A0190 in braces, so a found ID gives a result such as
        /// "Li{0007}".
        /// </summary>
        public static string GetA0101WithA0190s(string a0188s)
        {
            var ss = a0188s.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var names = new List<string>(ss.Length);
            foreach (var item in ss)
            {
                var emp = GetEmp(int.Parse(item));
                if (emp == null)
                {
                    names.Add(item);
                }
                else
                {
                    names.Add(emp.A0101 + "{" + emp.A0190 + "}");
                }
            }
            return string.Join(',', names);
        }

        public static DEmp GetEmp(string cellPhone)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get($"3-{cellPhone}", () =>
                    {
                        // Because NULL phones were stored as "", an empty argument matches the
                        // first person without a phone. A null argument matches no one, yet it
                        // shares the cache key "3-" with "", so whichever is asked first fixes the
                        // result for both.
                        return GetEmps().FirstOrDefault(t=>t.CellPhone == cellPhone);
                    });
        }
        /// <summary>
        /// 根据工号取得人员
        /// </summary>
        /// <param name="a0190"></param>
        /// <returns></returns>
        public static DEmp GetEmpByA0190(string a0190)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get($"4-{a0190}", () =>
                    {
                        // When several people share an A0190, the first one in list order is
                        // returned.
                        return GetEmps().FirstOrDefault(t => t.A0190 == a0190);
                    });
        }

        /// <summary>
        /// 根据提供的微信号取人员
        /// </summary>
        /// <param name="weiXinId"></param>
        /// <returns></returns>
        public static DEmp GetEmpByWeiXinId(string weiXinId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Emp")
                .Get($"5-{weiXinId}", () =>
                {
                    // When A01WeixinIdField is unset, WeiXinId holds the A0188 text, so this
                    // matches on that key.
                    return GetEmps().FirstOrDefault(t => t.WeiXinId == weiXinId);
                });
        }
    }
}
