/*
 * Serves shared lookup data, mostly from the "BLL" cache of CacheFactory. A01, B01, WebColumns,
 * WebTables and a table-to-type dictionary are each stored under their own key by a factory lambda
 * and dropped by a matching Clear method. Column lookups go to HrWebColumns.GetFeild instead.
 * GetHasRightDeptAndParent reads B01 directly, filters it by the user's department permission, and
 * adds every ancestor of each allowed department so the result forms complete branches up to root.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using TelleLia.Caching;
using TelleLia.DBFun;
using TelleLia.DBObject;
using MyHRDAL;

////系统共享数据处理////
namespace TelleLia.Pub
{
    public class HrShareData
    {
        private object FPage;

        public HrShareData()
        {
            FPage = null;
        }

        public HrShareData(object APage)
        {
            this.FPage = APage;
        }

        /// <summary>
        /// Returns "" rather than null when no field has this id.
        /// </summary>
        public static string GetColNameByColumnId(int AColumnID)
        {
            HrDBField DBField = HrWebColumns.GetFeild(AColumnID);
            if (DBField == null)
            {
                return string.Empty;
            }
            else
            {
                return DBField.ColName;
            }
        }

        public static bool IsExistColumnId(int AColumnID)
        {
            return HrWebColumns.GetFeild(AColumnID) != null;
        }

        public static bool IsExistColumnId(string tableName, string columnName)
        {
            return HrWebColumns.GetFeild(tableName, columnName) != null;
        }

        /// <summary>
        /// Each call wraps the cached table in a new DataView, so a filter set on the returned view
        /// leaves the cached table's DefaultView unchanged.
        /// </summary>
        public static DataView GetA01View()
        {
            return new DataView(GetA01().Tables[0]);
        }

        /// <summary>
        /// Stored under the key "Ds_A01", which ClearTablesDataSetDs_A01 removes.
        /// </summary>
        private static DataSet GetA01()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL").Get<string, DataSet>("Ds_A01", () =>
            {
                THRDAL DA = new THRDAL();
                return DA.ExecuteWithQuery("select A0188,A0101,A0190,DEPT_CODE,KqPatSet,A0191,CellPhone,E0101,A0107,A0111,A0141,WeiXinID,PasswordString,AbnormalAtt,JoinDays,TeamCount,A0152,Email From A01");
            });
        }

        /// <summary>
        /// 清除所有人员信息的缓存集
        /// </summary>
        public static void ClearTablesDataSetDs_A01()
        {
            CacheFactory.GetCacheManager().GetCache("BLL").Remove("Ds_A01");
        }

        /// <summary>
        /// 获取部门信息的DataView
        /// </summary>
        public static DataView GetB01View()
        {
            HrShareData SharePolicy = new HrShareData();
            return new DataView(SharePolicy.GetB01DataSet().Tables[0]);

        }

        /// <summary>
        /// 获取部门信息
        /// </summary>
        public DataSet GetB01DataSet()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL").Get<string, DataSet>("BM_DEPTCODE", () =>
            {
                THRDAL DA = new THRDAL();
                return DA.ExecuteWithQuery("select * from B01 order by Dept_Code");
            });
        }

        /// <summary>
        /// Result rows carry DEPT_CODE, CONTENT and PARENTCODE. For example, if only department
        /// 0301 is allowed and its parents are 03 and then root, the result holds 0301 and 03.
        /// </summary>
        public static DataSet GetHasRightDeptAndParent(string TableName, int AUserID)
        {
            DataRow DR;
            THRDAL DA = new THRDAL();
            DataSet DSB01 = DA.ExecuteWithQuery("select Dept_Code,Content,ParentCode from B01 order by dept_code");

            HrUserFun UserRight = new HrUserFun(AUserID, THRDAL.GetConnectString2());

            // Copying and then clearing keeps the B01 schema with no rows, ready for the allowed
            // departments.
            DataSet DS = DSB01.Copy();
            DS.Tables[0].Rows.Clear();

            // The permission string from HrUserFun becomes a RowFilter, so enumerating the
            // DefaultView yields only allowed departments. The filter is set back to an
            // always-true condition right after.
            DSB01.Tables[0].DefaultView.RowFilter = UserRight.GetDeptPermission("");
            foreach (DataRowView DRV in DSB01.Tables[0].DefaultView)
            {
                DR = DS.Tables[0].NewRow();
                DR["DEPT_CODE"] = DRV["Dept_Code"].ToString();
                DR["CONTENT"] = DRV["Content"].ToString();
                DR["PARENTCODE"] = DRV["ParentCode"].ToString();
                DS.Tables[0].Rows.Add(DR);
            }

            DSB01.Tables[0].DefaultView.RowFilter = "1=1";

            //主键
            System.Data.DataColumn[] keys = new System.Data.DataColumn[1];
            // The key column is looked up as DEPT_CODE although the query returns Dept_Code;
            // DataTable column names match without regard to case when no exact match exists. The
            // keys are needed for Rows.Find.
            keys[0] = DSB01.Tables[0].Columns["DEPT_CODE"];
            DSB01.Tables[0].PrimaryKey = keys;

            keys = new System.Data.DataColumn[1];
            keys[0] = DS.Tables[0].Columns["DEPT_CODE"];
            DS.Tables[0].PrimaryKey = keys;

            DataSet DST = DS.Copy();
            keys = new System.Data.DataColumn[1];
            keys[0] = DST.Tables[0].Columns["DEPT_CODE"];
            DST.Tables[0].PrimaryKey = keys;

            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                string strF = DS.Tables[0].Rows[i]["PARENTCODE"].ToString();
                // Walks up the parent chain until PARENTCODE is root, in any case, or the ancestor
                // is already in DST. Checking DST means an ancestor shared by several departments
                // is added once.
                while (strF.ToLower() != "root" && DST.Tables[0].Rows.Find(strF) == null)
                {
                    DR = DST.Tables[0].NewRow();
                    DR["DEPT_CODE"] = DSB01.Tables[0].Rows.Find(strF)["DEPT_CODE"].ToString();
                    DR["CONTENT"] = DSB01.Tables[0].Rows.Find(strF)["CONTENT"].ToString();
                    DR["PARENTCODE"] = DSB01.Tables[0].Rows.Find(strF)["PARENTCODE"].ToString();
                    DST.Tables[0].Rows.Add(DR);
                    // Continues from the newly added ancestor's own parent.
                    strF = DR["PARENTCODE"].ToString();
                }
            }
            return DST;
        }

        /// <summary>
        /// 返回组织字段列表
        /// </summary>
        public DataSet GetColumnsDataSet()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL").Get<string, DataSet>("dsWebColumns", () =>
            {
                THRDAL DA = new THRDAL();
                // Rows with NULL ColGroup sort under a fixed substitute string within each
                // TableName.
                return DA.ExecuteWithQuery("select * from WebColumns order by TableName,isnull(ColGroup,'左左左'),ColOrder");
            });
        }


        public static void ClearColumnsDataSet()
        {
            CacheFactory.GetCacheManager().GetCache("BLL").Remove("dsWebColumns");
        }

        /// <summary>
        /// 返回组织表格列表
        /// </summary>
        public DataSet GetTablesDataSet()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL").Get<string, DataSet>("dsWebTables", () =>
            {
                THRDAL DA = new THRDAL();
                return DA.ExecuteWithQuery("select * from WebTables");
            });
        }

        public static void ClearTablesDataSet()
        {
            CacheFactory.GetCacheManager().GetCache("BLL").Remove("dsWebTables");
        }


        /// <summary>
        /// 返回表格 与表格类型对应表格
        /// </summary>
        public System.Collections.Generic.Dictionary<string, int> GetDicTableTypeId()
        {
            // Stored under its own key, so ClearTablesDataSet does not remove it. It keeps the old
            // table list until ClearCacheByKey("DicTableTypeId") or ClearCache is called.
            return CacheFactory.GetCacheManager().GetCache("BLL").Get<string, System.Collections.Generic.Dictionary<string, int>>("DicTableTypeId", () =>
            {
                System.Collections.Generic.Dictionary<string, int> table_dic = new System.Collections.Generic.Dictionary<string, int>();

                DataView tables_dv = this.GetTablesDataSet().Tables[0].DefaultView;
                // Clears any RowFilter left on the shared DefaultView of the cached WebTables
                // table, so every row is enumerated. Add throws ArgumentException on a repeated
                // TableName.
                tables_dv.RowFilter = "";

                foreach (DataRowView tables_row in tables_dv)
                {
                    table_dic.Add(tables_row["TableName"].ToString(), Int32.Parse(tables_row["TableTypeID"].ToString()));
                }
                return table_dic;
            });
        }

        /// <summary>
        /// 会话信息清除
        /// </summary>
        public static void ClearCache()
        {
            // Empties the whole "BLL" cache, dropping every key this class uses at once.
            CacheFactory.GetCacheManager().GetCache("BLL").Clear();
        }

        /// <summary>
        /// 清除对应关键字的缓存信息
        /// </summary>
        /// <param name="key">关键字</param>
        public static void ClearCacheByKey(string key)
        {
            CacheFactory.GetCacheManager().GetCache("BLL").Remove(key);
        }
    }
}
