/*
 * PerKhdwList caches, per user, a comma-separated list of Per_Paras ParamID values that the user
 * reaches through role function assignments, and ClearDictionary empties the whole cache so the
 * next call queries the database again.
 */
using TelleLia.Caching;
using System;

namespace TelleLia.Perform
{
    public class PerKhdwList
    {
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-KhdwIds").Clear();
        }

        /// <summary>
        /// 按用户ID取得Per_Paras.ParamID数据集是关联到考核单位表Per_Org的OrganID
        /// </summary>
        public static string GetKhdwIds(string a0188)
        {
            // The key is "1-" plus the user ID, and the lambda below is passed as the loader for
            // that key.
            const string cachename = "BLL-KhdwIds";
            ICache cache = CacheFactory.GetCacheManager().GetCache(cachename);
            return CacheExtensions.Get<string, string>(cache, "1-" + a0188,
                () =>
                {
                    string tIds = "";


                    MyHRDAL.THRDAL tDal = new MyHRDAL.THRDAL();
                    // Takes function codes starting with 120110 but not equal to it and strips the
                    // six-character prefix to get PID, e.g. 1201105 gives 5. Only actor
                    // assignments with no ValidLife, or a ValidLife in the future, count.
                    MyHRDAL.THRCommand tCmd = new MyHRDAL.THRCommand(
                        "select distinct ParamID from Per_Paras ,(select right(Func_Code,len(Func_Code)-6) as PID from WEBFunAssign where Func_Code LIKE '120110%' and Func_Code<>'120110' and ActorID in (select ActorID from WEBActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()) ) ) as a where ParamID =a.PID"
                        );
                    tCmd.Parameters.Add("@A0188", System.Data.SqlDbType.VarChar, 30).Value = a0188;
                    var dv = tDal.ExecuteWithQuery(tCmd).Tables[0].DefaultView;
                    foreach (System.Data.DataRowView drv in dv)
                    {
                        tIds += string.Format("{0},", drv["ParamID"]);
                    }

                    // Rows 3 and 7 give "3,7"; when there are no rows, "-1" is returned instead of
                    // an empty string.
                    var ret = !string.IsNullOrEmpty(tIds) ? tIds.TrimEnd(',') : "-1";
                    tIds = ret;

                    return ret;

                });
        }
    }
}
