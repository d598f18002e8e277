/*
 * Holds the constant codes and names shared across the module. The plan state codes "01" to "05"
 * are the values stored in H21Dept.H2109 and compared by PerPlan. EPLanStates has members with the
 * same names, but its numeric values are not these codes, so PerPlan.StringToEnum maps between
 * them.
 */
namespace TelleLia.PerformDept
{
    public class PerResx
    {
        public const string resGroupCodeQuerySaver = "QS";
        public const string resGroupCodeQuerySuite = "JB";
        public const string resGroupCodeTransaction = "TT";
        public const string resModuleID = "12";
        public const string resPLTableName = "H21";
        public const string resPLProjTypeSortSetting = "JX_H21";
        public const string resPSDeptObj = "01";
        public const string resPSEmplObj = "02";
        public const string resResultBlank = "作废";
        public const string resResultInit = "初始";
        public const string resResultQuit = "弃权";
        public const string resResultSubmit = "提交";

        public const string resPlanInit = "01";
        public const string resPlanCheckPass = "02";
        public const string resPlanCheckNonPass = "03";
        public const string resPlanExcute = "04";
        public const string resPlanClose = "05";

        /// <summary>
        /// 计划状态的枚举类型
        /// </summary>
        public enum EPLanStates { resPlanInit,resPlanCheckPass,resPlanCheckNonPass,resPlanExcute,resPlanClose};

        /// <summary>
        /// Plan item state codes; resPlanPrjIssue3 is "07", so the codes do not follow declaration
        /// order.
        /// </summary>
        public const string resPlanPrjInit = "01";
        public const string resPlanPrjIssue1 = "02";
        public const string resPlanPrjIssue2 = "03";
        public const string resPlanPrjIssue3 = "07";
        public const string resPlanPrjHold = "04";
        public const string resPlanPrjEval = "05";
        public const string resPlanPrjDes = "06";

        /// <summary>
        /// These two enums each hold a subset of the item state names and share resPlanPrjInit;
        /// their numeric values run 0 to 2, not the string codes.
        /// </summary>
        public enum EPLanPrjStates1 { resPlanPrjInit,resPlanPrjIssue1,resPlanPrjHold}
        public enum EPLanPrjStates2 { resPlanPrjInit, resPlanPrjIssue2, resPlanPrjIssue3 }
    }
}
