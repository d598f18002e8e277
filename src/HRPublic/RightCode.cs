/*
 * Builds and caches, per upper-cased table name, a list of right codes from the base class's
 * cached code rows, adding each row's ID and an independence flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TelleLia.Caching;
using TelleLia.DBObject;

namespace TelleLia.HRPublic
{
    public class RightCode : Code
    {
        public int Id { get; set; }

        public int Independent { get; set; }

        public static List<RightCode> GetRightCodes(string tableName)
        {
            // Upper-casing makes "emp" and "EMP" share one cache entry.
            tableName = tableName.ToUpper();
            return CacheFactory.GetCacheManager().GetCache("BLL-RCode").Get("1-" + tableName, () =>
            {
                List<RightCode> hrWebCodes = new List<RightCode>();
                // The flag is read from column "Independent" when HrWebColumns reports such a
                // field for the table, otherwise from "IndependentRight".
                string indepCol = HrWebColumns.GetFeild(tableName, "Independent") == null ? "IndependentRight" : "Independent";
                foreach (DataRowView dataRowView in GetCodesDSCache(tableName).Tables[0].DefaultView)
                {
                    RightCode newHrWebCode = new RightCode();
                    InitCode(newHrWebCode, tableName, dataRowView);
                    newHrWebCode.Id = Convert.ToInt32(dataRowView["ID"]);
                    // A DBNull in that column becomes 0.
                    newHrWebCode.Independent = Convert.IsDBNull(dataRowView[indepCol]) ? 0 : Convert.ToInt32(dataRowView[indepCol]);
                    hrWebCodes.Add(newHrWebCode);
                }
                return hrWebCodes;
            });
        }
    }
}
