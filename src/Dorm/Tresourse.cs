/*
 * Keeps the Chinese message and label texts of the position and plan screens, plus sets of numeric
 * code strings, as public static fields that other code reads directly by name.
 */
using System;
using System.Collections.Generic;

namespace TelleLia.Dorm
{
    public class Tresourse
    {
        #region Variable List  ------------CxWhName

        /// <summary>
        /// These fields are not readonly, so any code can reassign one at runtime and every later
        /// reader in the process sees the new text.
        /// </summary>
        public static String LblCxNme = "名称";

        public static String LblCxBh = "编号";


        /// <summary>
        /// The texts from here on report results of approving, archiving and ending plan sheets and
        /// prompt for selections; matching action codes follow below.
        /// </summary>
        public static String MsgNotNew = "只有新建的计划单才能审批";

        public static String LbleError = "保存出错";

        public static String MsgLstAllGw = "显示全部";

        public static String MsgSelDep = "请选择部门";
        

        public static String lblrzlb = "任职说明书";

        public static String lblzzlb = "职责说明书";

        public static String MsgActivePlan = "已经有审批过的计划单";

        public static String MsgCdSucc = "存档成功";

        public static String MsgCdFail = "存档失败";
        public static String MsgDeptBh = "部门编号";


        public static String MsgSelZw = "请选择职务";

        public static String MsgSelField = "--选择查询字段--";
        /// <summary>
        /// MsgGwNme and MsgGwName hold the same text but are separate fields, so changing one
        /// leaves the other as it was.
        /// </summary>
        public static String MsgGwNme = "岗位名称";
        public static String MsgZwBm = "职务编码";
        public static String MsgZwName = "职务名称";
        public static String MsgDept = "部门名称";
        public static String MsgGwName = "岗位名称";


        public static String MsgSelGw = "请选择岗位";
        public static String MsgSelleftGw = "请选择左边的岗位";
        public static String MsgUpSucc = "更新成功";
        public static String MsgUpFail = "更新失败,请稍后在试";


        public static String MsgSp = "该计划单已经审批";


        public static String MsgPlanCd = "计划已经存档";

        public static String MsgSpSucc = "审批成功";

        public static String MsgSpErr = "审批出错";

      

        public static String MsgDelPlan = "请选择要删除计划单";

        public static String MsgSpZz = "审批计划才能终止";

        public static String MsgZzSucc = "终止成功";

        public static String MsgZzFail = "终止出错";

        public static String LblSelPlan = "请选择计划单";

        public static String LblSelLb = "选择类别";


        public static String GwGroupCode = "003";
        //--------------------------------岗位部门积调-------------------------------------//
        public static String LblZwAdd = "09010101";
        public static String LbLZwEdt = "09010102";
        public static String LbLZwDel = "09010103";

        /// <summary>
        /// Example of the pattern: 090102 is the group code and 09010201 to 09010203 extend it.
        /// </summary>
        public static String LblDeptGwBookCode = "090102";
        public static String LblDeptGwAdd = "09010201";
        public static String LbLDeptGwEdt = "09010202";
        public static String LbLDeptGwDel = "09010203";

        public static String LblGwBookCode = "090103";
        public static String LblGwAdd = "09010301";
        public static String LbLGwEdt = "09010302";
        public static String LbLGwDel = "09010303";



        public static String LblGwPlanCode = "090104";
        public static String LblGwPlanAdd = "09010401";
        public static String LbLGwPlanEdt = "09010402";
        public static String LbLGwPlanDel = "09010403";
        /// <summary>
        /// The plan group goes on past delete, with suffixes 04 to 06 named Sp, Zz and Cd.
        /// </summary>
        public static String LbLGwPlanSp = "09010404";
        public static String LbLGwPlanZz = "09010405";
        public static String LbLGwPlanCd = "09010406";
        #endregion
    }
}
