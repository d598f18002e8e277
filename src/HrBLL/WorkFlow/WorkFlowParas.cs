/*
 * Loads the workflow settings stored in the WorkFlowParas table row whose ParaName is '默认' and
 * keeps them in the "BLL-WFP" cache under key "1". Get hands the cache a loader that reads that
 * row and copies each column into a new WorkFlowParas, using defaults for null or absent columns.
 * ClearDictionary empties the same cache, so settings changed in the table should be followed by a
 * call to it before Get is relied on for the new values.
 */
using TelleLia.Caching;
using MyHRDAL;
using System;
using System.Data;
namespace HrBLL.WorkFlow
{
    /// <summary>
    /// The int properties hold the stored column values, or 0 when a column is null or, for the
    /// optional columns, missing.
    /// </summary>
    public class WorkFlowParas
    {
        public int ApproveNoteNull { get; set; }
        public int RefuseNoteNull { get; set; }
        public int CancelNoteNull { get; set; }
        public int AddNotice { get; set; }
        /// <summary>
        /// Gets 600 when the column is missing or null, but stays 0 if no settings row exists at
        /// all.
        /// </summary>
        public int AutoSubmitFlowInterval { get; set; }
        public int UnShowHideButton { get; set; }
        public int DisallowCancelWhenPassBySuperior { get; set; }
        public int UnShowCADButton { get; set; }
        public int HideMulButton { get; set; }
        public int UnShowRyPanel { get; set; }
        public int FlowEndAllowUploadFile { get; set; }
        public int FlowFilterType { get; set; }
        public int ReApproveAfterRefuse { get; set; }
        public string WebUserFlowMode { get; set; }
        public int PassToNext { get; set; }
        public int EnableBack { get; set; }
        /// <summary>
        /// Unlike most settings this is a string: "0" when the column is null, and null when the
        /// column is absent.
        /// </summary>
        public string EnableAdjustRank { get; set; }
        /// <summary>
        /// True only when the stored value converts to exactly 1; any other number reads as false.
        /// </summary>
        public bool FormTablePageable { get; set; }


        public static void ClearDictionary()
        {
            // The cache name must match the one Get uses, or clearing will not reach the cached
            // settings.
            var cache = CacheFactory.GetCacheManager().GetCache("BLL-WFP");
            cache.Clear();
        }

        public static WorkFlowParas Get()
        {
            var cache = CacheFactory.GetCacheManager().GetCache("BLL-WFP");

           
            // The lambda is the loader handed to the cache for key "1"; it opens its own THRDAL,
            // which the using block disposes.
            return CacheExtensions.Get<string, WorkFlowParas>(cache, "1", (() =>
            {
                WorkFlowParas paras = new WorkFlowParas();
                string sSql = "Select * From WorkFlowParas Where ParaName='默认'";
                using (THRDAL objHRDAL = new THRDAL())
                {
                    DataSet ds = objHRDAL.ExecuteWithQuery(sSql);
                    // With no matching row, every property keeps its default (0, null or false),
                    // because the 600 fallback for AutoSubmitFlowInterval is set only inside this
                    // branch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        // These four columns, and the four read after the interval, have no
                        // Columns.Contains check, so a table lacking any of them makes the indexer
                        // throw instead of defaulting.
                        paras.ApproveNoteNull = dr["ApproveNoteNull"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ApproveNoteNull"]);
                        paras.RefuseNoteNull = dr["RefuseNoteNull"] == DBNull.Value ? 0 : Convert.ToInt32(dr["RefuseNoteNull"]);
                        paras.CancelNoteNull = dr["CancelNoteNull"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CancelNoteNull"]);
                        paras.AddNotice = dr["AddNotice"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AddNotice"]);
                        if (ds.Tables[0].Columns.Contains("AutoSubmitFlowInterval") && dr["AutoSubmitFlowInterval"] != DBNull.Value)
                        {
                            paras.AutoSubmitFlowInterval = Convert.ToInt32(dr["AutoSubmitFlowInterval"]);
                        }
                        else
                        {
                            paras.AutoSubmitFlowInterval = 600;
                        }


                        paras.UnShowHideButton = dr["UnShowHideButton"] == DBNull.Value ? 0 : Convert.ToInt32(dr["UnShowHideButton"]);
                        paras.DisallowCancelWhenPassBySuperior = dr["DisallowCancelWhenPassBySuperior"] == DBNull.Value ? 0 : Convert.ToInt32(dr["DisallowCancelWhenPassBySuperior"]);
                        paras.UnShowCADButton = dr["UnShowCADButton"] == DBNull.Value ? 0 : Convert.ToInt32(dr["UnShowCADButton"]);
                        paras.FlowFilterType = dr["FlowFilterType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FlowFilterType"]);
                        // From here on each column is read only if the table has it, so the same
                        // code works against tables with fewer columns.
                        if (ds.Tables[0].Columns.Contains("HideMulButton"))
                        {
                            paras.HideMulButton = dr["HideMulButton"] == DBNull.Value ? 0 : Convert.ToInt32(dr["HideMulButton"]);
                        }
                        if (ds.Tables[0].Columns.Contains("UnShowRyPanel"))
                        {
                            paras.UnShowRyPanel = dr["UnShowRyPanel"] == DBNull.Value ? 0 : Convert.ToInt32(dr["UnShowRyPanel"]);
                        }
                        if (ds.Tables[0].Columns.Contains("FlowEndAllowUploadFile"))
                        {
                            paras.FlowEndAllowUploadFile = dr["FlowEndAllowUploadFile"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FlowEndAllowUploadFile"]);
                        }

                        if (ds.Tables[0].Columns.Contains("ReApproveAfterRefuse"))
                        {
                            paras.ReApproveAfterRefuse = dr["ReApproveAfterRefuse"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ReApproveAfterRefuse"]);
                        }

                        if (ds.Tables[0].Columns.Contains("WebUserFlowMode"))
                        {
                            // A null value becomes an empty string, since DBNull converts to ""
                            // through ToString; the property stays null only when the column is
                            // absent.
                            paras.WebUserFlowMode = dr["WebUserFlowMode"].ToString();
                        }

                        if (ds.Tables[0].Columns.Contains("PassToNext"))
                        {
                            paras.PassToNext = dr["PassToNext"] == DBNull.Value ? 0 : Convert.ToInt32(dr["PassToNext"]);
                        }
                        if (ds.Tables[0].Columns.Contains("EnableBack"))
                        {
                            paras.EnableBack = dr["EnableBack"] == DBNull.Value ? 0 : Convert.ToInt32(dr["EnableBack"]);
                        }

                        if (ds.Tables[0].Columns.Contains("EnableAdjustRank"))
                        {
                            paras.EnableAdjustRank = dr["EnableAdjustRank"] == DBNull.Value ? "0" : dr["EnableAdjustRank"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("FormTablePageable"))
                        {
                            paras.FormTablePageable = dr["FormTablePageable"] == DBNull.Value ? false : Convert.ToInt32(dr["FormTablePageable"]) == 1;
                        }
                    }
                }
                return paras;
            }));
        }
    }
}
