/*
 * Holds one WebModuleInfo row as public string fields and can load it by ModuleId, or load every
 * row as an array. Both loaders read columns by position using identical SELECT lists, so the
 * field mapping depends on that column order. MainTable, KeyFields and AnnexFields keep "" when
 * their column is NULL. ModuleName, Enus, Zhtw and OtherLanguage take the value's ToString, which
 * is "" for DBNull.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using MyHRDAL;

////系统模块类////
namespace TelleLia.Pub
{
    public class HrModule
    {
        /// <summary>
        /// Filled from the AnnexKeys column.
        /// </summary>
        public string AnnexFields;
        public string KeyFields;
        public string MainTable;
        public string ModuleId;
        public string ModuleName;

        public string Enus;
        public string Zhtw;
        public string OtherLanguage;

        /// <summary>
        /// Enus, Zhtw and OtherLanguage are left null here; only the two loaders set them.
        /// </summary>
        public HrModule()
        {
            ModuleId = "";
            MainTable = "";
            ModuleName = "";
            KeyFields = "";
            AnnexFields = "";
        }

        /// <summary>
        /// If no row matches, ModuleId keeps the given value and the other fields stay empty. A
        /// null id is sent as ModuleId=''.
        /// </summary>
        public HrModule(string sModuleId)
        {
            ModuleId = sModuleId;
            MainTable = "";
            ModuleName = "";
            KeyFields = "";
            AnnexFields = "";

            string sql = "select ModuleId,ModuleName,MainTable,KeyFields,AnnexKeys,Enus,Zhtw,OtherLanguage from WebModuleInfo where ModuleId='" + (sModuleId == null ? null : sModuleId.Replace("'", "''")) + "'";
            THRDAL dh = new THRDAL();
            DbDataReader dr = dh.ExecuteReader(sql);
            if (dr != null)
            {
                if (dr.Read())
                {
                    ModuleName = dr[1].ToString();
                    if (!dr.IsDBNull(2))
                    {
                        MainTable = dr[2].ToString();

                    }
                    if (!dr.IsDBNull(3))
                    {
                        KeyFields = dr[3].ToString();

                    }
                    if (!dr.IsDBNull(4))
                    {
                        AnnexFields = dr[4].ToString();


                    }
                    Enus = dr[5].ToString();
                    Zhtw = dr[6].ToString();
                    OtherLanguage = dr[7].ToString();

                }
                dr.Close();
            }


            dh.Close();
        }

        /// <summary>
        /// The query has no ORDER BY, so the array follows whatever order the database returns.
        /// With no rows, or a null reader, an empty array is returned.
        /// </summary>
        public static HrModule[] GetModuleList()
        {
            THRDAL dh = new THRDAL();
            DbDataReader dr = dh.ExecuteReader("select ModuleId,ModuleName,MainTable,KeyFields,AnnexKeys,Enus,Zhtw,OtherLanguage  from WebModuleInfo");
            ArrayList modules = new ArrayList();
            HrModule[] t;

            if (dr != null)
            {
                while (dr.Read())
                {
                    HrModule module = new HrModule();
                    module.ModuleId = dr[0].ToString();
                    module.ModuleName = dr[1].ToString();
                    if (!dr.IsDBNull(2))
                    {
                        module.MainTable = dr[2].ToString();
                    }
                    if (!dr.IsDBNull(3))
                    {
                        module.KeyFields = dr[3].ToString();
                    }
                    if (!dr.IsDBNull(4))
                    {
                        module.AnnexFields = dr[4].ToString();
                    }
                    module.Enus = dr[5].ToString();
                    module.Zhtw = dr[6].ToString();
                    module.OtherLanguage = dr[7].ToString();
                    modules.Add(module);
                }
                dr.Close();
            }
            dh.Close();
            // Copies the ArrayList into a typed array of exactly the number of rows read.
            t = new HrModule[modules.Count];
            for (int i = 0; i < modules.Count; i++)
            {
                t[i] = (HrModule)modules[i];
            }
            return t;

        }
    }
}
