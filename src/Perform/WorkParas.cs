/*
 * Loads the settings row whose ParaName is '默认' from the WorkParas table into one WorkParas object
 * and returns it through the "BLL-Per" cache under the key "WorkParas". The database is read only
 * inside the loader delegate handed to that cache. Every field starts from its initializer (for
 * example MulScoreColWidth 5, FontSize 12, ButtonSize 20, strings empty) and keeps that value when
 * the row is missing or the matching column is DB null. ClearDictionary empties the whole
 * "BLL-Per" cache, so a later GetWorkParas call can run the loader again.
 */
using System;
using System.Web;
using System.Data.Common;
using TelleLia.Caching;
using MyHRDAL;

namespace TelleLia.Perform
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class WorkParas
    {
        /// <summary>
        /// Column count default of 5, kept when the MulScoreColWidth column is null or no settings
        /// row exists.
        /// </summary>
        public int MulScoreColWidth = 5;

        #region 属性
        /// <summary>
        /// Returns what the "BLL-Per" cache's Get yields for key "WorkParas", passing the lambda
        /// below as the loader that builds the object from the database.
        /// </summary>
        public static WorkParas GetWorkParas()
        {
            return (WorkParas)CacheFactory.GetCacheManager().GetCache("BLL-Per").Get<string, WorkParas>("WorkParas", () =>
            {
                // The new object already holds the field defaults, so anything the reader does not
                // overwrite keeps them.
                WorkParas item = new WorkParas();
                THRDAL MyDataObj = new THRDAL();
                // Reads only the first row returned; if several rows share the ParaName, the rest
                // are ignored.
                String sqlString = "select * from WorkParas where ParaName='默认'";
                DbDataReader myReader = MyDataObj.ExecuteReader(sqlString);
                // With no matching row the loader skips all assignments and returns an object
                // holding only defaults.
                if (myReader.Read())
                {
                    // Each flag is true only when the column's text is exactly "1". For example, 1
                    // gives "1" and true, 0 gives false, and DB null gives an empty string and
                    // false.
                    item.PlanControl = myReader["PlanControl"].ToString() == "1" ? true : false;
                    item.ScoreControl = myReader["ScoreControl"].ToString() == "1" ? true : false;
                    item.ResultControl = myReader["ResultControl"].ToString() == "1" ? true : false;
                    item.IsMultiSecheme = myReader["IsMultiSecheme"].ToString() == "1" ? true : false;
                    item.CanAutoAddWorkMain = myReader["CanAutoAddWorkMain"].ToString() == "1" ? true : false;
                    item.EmpRelationRightCtl = myReader["EmpRelationRightCtl"].ToString() == "1" ? true : false;
                    item.AppraiseeRightCtl = myReader["AppraiseeRightCtl"].ToString() == "1" ? true : false;

                    // Numeric columns are checked for DB null first so a null keeps the default. A
                    // non-null value that Convert.ToInt32 cannot convert throws, and the exception
                    // leaves GetWorkParas.
                    if (System.Convert.IsDBNull(myReader["MulScoreColWidth"]) == false)
                    {
                        item.MulScoreColWidth = System.Convert.ToInt32(myReader["MulScoreColWidth"]);
                    }
                    item.UseRadioGradeType = myReader["UseRadioGradeType"].ToString() == "1" ? true : false;
                    item.KHDWEnable = myReader["KHDWEnable"].ToString() == "1" ? true : false;
                    item.ShowIndexMemo = myReader["ShowIndexMemo"].ToString() == "1" ? true : false;
                    item.TipIndexStandard = myReader["TipIndexStandard"].ToString() == "1" ? true : false;
                    item.HideScoreAndProport = myReader["HideScoreAndProport"].ToString() == "1" ? true : false;
                    // FontSize, ButtonSize and ButtonFontSize follow the same rule: null keeps 12,
                    // 20 and 12.
                    if (System.Convert.IsDBNull(myReader["FontSize"]) == false)
                    {
                        item.FontSize = System.Convert.ToInt32(myReader["FontSize"]);
                    }
                    if (System.Convert.IsDBNull(myReader["ButtonSize"]) == false)
                    {
                        item.ButtonSize = System.Convert.ToInt32(myReader["ButtonSize"]);
                    }
                    if (System.Convert.IsDBNull(myReader["ButtonFontSize"]) == false)
                    {
                        item.ButtonFontSize = System.Convert.ToInt32(myReader["ButtonFontSize"]);
                    }
                    // Text columns are only copied when not null, so a null leaves String.Empty,
                    // or null for fields declared without an initializer.
                    if (System.Convert.IsDBNull(myReader["KPIScoreLable"]) == false)
                    {
                        item.KPIScoreLable = myReader["KPIScoreLable"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["ScoreOrder"]) == false)
                    {
                        item.ScoreOrder = myReader["ScoreOrder"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["ScoresOrder"]) == false)
                    {
                        item.ScoresOrder = myReader["ScoresOrder"].ToString();
                    }
                    item.UseSelfScoreProcess = myReader["UseSelfScoreProcess"].ToString() == "1" ? true : false;
                    if (System.Convert.IsDBNull(myReader["HideDF"]) == false)
                    {
                        item.HideDF = myReader["HideDF"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["HidePJ"]) == false)
                    {
                        item.HidePJ = myReader["HidePJ"].ToString();
                    }

                    //默认评语
                    if (System.Convert.IsDBNull(myReader["DefaultGrades"]) == false)
                    {
                        item.DefaultGrades = myReader["DefaultGrades"].ToString();
                    }

                    item.HiddenIndexDes = myReader["HiddenIndexDes"].ToString() == "1" ? true : false;
                    item.AssessScoreInOrder = myReader["AssessScoreInOrder"].ToString() == "1" ? true : false;
                    // The TargetScoreTips column is stored in the TargetManageScoreTips field; the
                    // names differ here.
                    if (System.Convert.IsDBNull(myReader["TargetScoreTips"]) == false)
                    {
                        item.TargetManageScoreTips = myReader["TargetScoreTips"].ToString();
                    }
                    item.AssessCustomPublish = myReader["AssessCustomPublish"].ToString() == "1" ? true : false;
                    item.OKRImportAppIndex = myReader["OKRImportAppIndex"].ToString() == "1" ? true : false;
                    item.ResultFilterByKHQ = myReader["ResultFilterByKHQ"].ToString() == "1" ? true : false;
                    // OKRBatchEvaSortField and the two sort-set fields below have no initializer,
                    // so a null column leaves them null rather than empty.
                    if (System.Convert.IsDBNull(myReader["OKRBatchEvaSortField"]) == false)
                    {
                        item.OKRBatchEvaSortField = myReader["OKRBatchEvaSortField"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["OKRBatchEvaSortSet"]) == false)
                    {
                        item.OKRBatchEvaSortSet = myReader["OKRBatchEvaSortSet"].ToString();
                    }
                    item.OKRBatchEvaDisableLink = myReader["OKRBatchEvaDisableLink"].ToString() == "1" ? true : false;
                    if (System.Convert.IsDBNull(myReader["OKRPerformReviewSortSet"]) == false)
                    {
                        item.OKRPerformReviewSortSet = myReader["OKRPerformReviewSortSet"].ToString();
                    }
                    item.NoDisplayPlanNumber = myReader["NoDisplayPlanNumber"].ToString() == "1" ? true : false;
                    item.WorkH02EnableFlow = myReader["WorkH02EnableFlow"].ToString() == "1" ? true : false;
                    item.NoH15Forbidden2Plan = myReader["NoH15Forbidden2Plan"].ToString() == "1" ? true : false;
                    item.ShowPreEvaluate = myReader["ShowPreEvaluate"].ToString() == "1" ? true : false;
                    item.ShowNotEvaluated = myReader["ShowNotEvaluated"].ToString() == "1" ? true : false;
                    item.StandUseBullet = myReader["StandUseBullet"].ToString() == "1" ? true : false;
                    item.BatchScoreShowInfo = myReader["BatchScoreShowInfo"].ToString() == "1" ? true : false;
                    item.ShowAllStatus = myReader["ShowAllStatus"].ToString() == "1" ? true : false;
                    if (System.Convert.IsDBNull(myReader["ResultShowFields"]) == false)
                    {
                        item.ResultShowFields = myReader["ResultShowFields"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["KRDefaultFields"]) == false)
                    {
                        item.KRDefaultFields = myReader["KRDefaultFields"].ToString();
                    }
                    if (System.Convert.IsDBNull(myReader["ImportKRFields"]) == false)
                    {
                        item.ImportKRFields = myReader["ImportKRFields"].ToString();
                    }
                }
                // The reader is closed before the THRDAL object that produced it.
                myReader.Close();
                MyDataObj.Close();
                return item;
            });
        }

        /// <summary>
        /// Clears every entry in the "BLL-Per" cache, not only "WorkParas", so other values kept
        /// there must also be rebuilt on their next request.
        /// </summary>
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-Per").Clear();
        }
        #endregion

        /// <summary>
        /// Boolean switches filled by the loader from the matching columns. Each one defaults to
        /// false.
        /// </summary>
        public bool PlanControl;
        public bool ScoreControl;
        public bool ResultControl;
        public bool IsMultiSecheme;
        public bool CanAutoAddWorkMain;
        public bool EmpRelationRightCtl;
        public bool AppraiseeRightCtl;
        /// <summary>
        /// Default sizes used when the row is missing or the columns are null.
        /// </summary>
        public int FontSize = 12;
        public int ButtonSize = 20;
        public bool UseRadioGradeType;
        public bool KHDWEnable;
        public bool ShowIndexMemo;
        public bool TipIndexStandard;
        public bool HideScoreAndProport;
        public bool UseSelfScoreProcess;
        public bool HiddenIndexDes;
        public bool AssessScoreInOrder;
        public bool AssessCustomPublish;
        public bool OKRImportAppIndex;
        public bool ResultFilterByKHQ;
        public bool OKRBatchEvaDisableLink;
        public bool NoDisplayPlanNumber;
        public bool WorkH02EnableFlow;
        public bool NoH15Forbidden2Plan;
        public bool ShowPreEvaluate;
        public bool ShowNotEvaluated;
        public bool StandUseBullet;
        public bool BatchScoreShowInfo;
        public bool ShowAllStatus;
        #region Properties
        /// <summary>
        /// Text settings default to String.Empty, so callers can compare them without a null check
        /// unless the column held a value.
        /// </summary>
        public String KPIScoreLable = String.Empty;
        public String ScoreOrder = String.Empty;
        public String ScoresOrder = String.Empty;
        public String HideDF = String.Empty;
        public String HidePJ = String.Empty;
        public int ButtonFontSize = 12;
        public String DefaultGrades = String.Empty;
        /// <summary>
        /// These fields and the three at the end stay null, not empty, when their columns are null
        /// or no row was read.
        /// </summary>
        public string OKRBatchEvaSortField;
        public string OKRBatchEvaSortSet;
        public string OKRPerformReviewSortSet;
        public string TargetManageScoreTips = String.Empty;
        public string ResultShowFields;
        public string KRDefaultFields;
        public string ImportKRFields;
        #endregion
    }
}
