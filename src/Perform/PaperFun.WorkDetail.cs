/*
 * Creates work-plan rows (WorkMain, WorkH26, WorkDetail) for the objects of an H12 scheme.
 * AddWorkPlanObject only builds the SQL text, choosing an employee or department form and a
 * database-specific way to number WorkDetail lines. GenWorkPlanObject decides which schemes need
 * rows, using WorkParas settings and existing WorkMain rows, and executes each batch through
 * THRDAL. Every insert skips objects that already have rows, so a repeated run adds only what is
 * missing.
 */
using System;
using System.Data;
using MyHRDAL;

namespace TelleLia.Perform
{
    public partial class PaperFun
    {
        /// <summary>
        /// 为工作计划/总结生成相应请求/NeedPlan=1的计划结果
        /// </summary>
        public static string AddWorkPlanObject(string H2101, string H12id, string condition, PerTargetEnum objType, string strGenPaperType)
        {
            // '02' delegates to AddWorkPlanObjectCustomer. GenWorkPlanObject always passes an
            // empty strGenPaperType, so it never takes this path.
            if (strGenPaperType == "02")
            {
                if (THRDAL.DBType == DBType.MySql)
                {
                    return string.Format("CALL AddWorkPlanObjectCustomer ({0},{1},'{2}',{3});", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
                else
                {
                    return string.Format("exec AddWorkPlanObjectCustomer {0},{1},'{2}',{3};", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
            }

            string strNameConnect;
            string returnValue;
            if (objType == PerTargetEnum.YuanGong)
            {
                // strNameConnect is SQL, not literal text: it is substituted into StatusStage as a
                // CONCAT expression evaluated per row from A01 columns.
                strNameConnect = @"CONCAT('目标制定-',A01.A0101,'{',A01.a0190,'}')";
                // WorkH26 joins the WorkMain rows inserted by the first statement, so the two must
                // stay in this order. Each H13 role of the scheme with at least one plan flag and
                // a non-empty PlanResultColName gets a row. Each flag maps to 0 when set and 9
                // otherwise, so IsPlan=1 and NeedInterview=0 give PlanCheck 0 and InterviewCheck
                // 9. The LEFT JOIN keeps roles with no H08 evaluator, leaving A0188_2 null.
                returnValue = string.Format(@"INSERT INTO WorkMain( H2101,A0188,Status,OverWeight,BelowWeight,H12id,ZBType,WorkPlanSumType,ShowPartSum,PartViewControl,StatusStage,StatusStageTime)" + Environment.NewLine +
                                            " SELECT {0},A01.A0188,'00',H12.OverWeight,H12.BelowWeight,H12.id,H12.ZBType,H12.WorkPlanSumType,H12.ShowPartSum,H12.PartViewControl,{3},GETDATE() FROM h12,A01 WHERE h12.id ={1} AND ({2}) AND Not Exists(select 1 from WorkMain where H2101={0} and A0188=A01.A0188);" +
                                            Environment.NewLine + " INSERT INTO WorkH26(H2101,H12ID,A0188,A0188_2,H0402,Power,OrderCode,PlanCheck,InterviewCheck,GradeConFirmCheck,ResultCheck,WorkMain_ID,PerformReview,ReviewBM)" + Environment.NewLine +
                                            " SELECT {0}, T1.id,T1.A0188,H08.ASID,H13.H0402,H13.Power,H13.H0407," + Environment.NewLine +
                                            "          Case when H13.IsPlan=1 then 0 else 9 end,Case when H13.NeedInterview=1 then 0 else 9 end,            Case when H13.NeedConfirmPlanGrade=1 then 0 else 9 end, Case when H13.IsPlanScore=1 then 0 else 9 end," + Environment.NewLine +
                                            "          WorkMain.ID,          CASE WHEN H13.PerformReview='1' THEN '0' ELSE '9' END ,H13.ReviewBM     FROM (SELECT h12.id,h12.BM0000,A01.A0188 FROM A01, h12 " + Environment.NewLine +
                                            "     	 WHERE h12.id ={1} AND ({2}) AND Not Exists(select 1 from WorkH26 where H2101={0} and A0188=A01.A0188)) AS T1" + Environment.NewLine +
                                            "    INNER JOIN WorkMain on WorkMain.H2101={0} and T1.ID=WorkMain.H12ID and T1.A0188 = WorkMain.A0188" +
                                            "    INNER JOIN H13 ON T1.BM0000 = H13.BM0000 AND (H13.IsPlan=1 OR H13.IsPlanScore=1 OR H13.NeedInterview=1 OR H13.NeedConfirmPlanGrade=1) AND isnull(H13.PlanResultColName,'')<>''" + Environment.NewLine +
                                            "    LEFT JOIN H08 ON H13.H0402 = H08.H0402 AND H08.MAINID = T1.A0188;" + Environment.NewLine, H2101, H12id, condition, strNameConnect);
                // SQL Server builds line numbers 1..DefaultLines in a temp table with a WHILE
                // loop. The variable and table names carry H2101 and H12id, so they differ between
                // pairs, and both values must consist of characters allowed in T-SQL names. A
                // DefaultLines of 3 gives OrderNo 1, 2 and 3 for each WorkMain of this H2101 that
                // has no WorkDetail yet.
                if (THRDAL.DBType == DBType.SqlServer)
                {
                    returnValue += string.Format(
                        @" DECLARE @DefaultLines_{0}_{1} INT 
SELECT @DefaultLines_{0}_{1}=isnull(DefaultLines,0) from H12 where id = {1} 
CREATE TABLE #OrderNo_{0}_{1}(OrderNo int) 
DECLARE @i_{0}_{1} INT 
SET @i_{0}_{1}=1 
WHILE(@i_{0}_{1} <= @DefaultLines_{0}_{1}) 
BEGIN 
	INSERT INTO #OrderNo_{0}_{1} values(@i_{0}_{1}) 
	set @i_{0}_{1}=@i_{0}_{1}+1 
END 
;INSERT INTO WorkDetail(OrderNo, WorkMain_ID, H2101, A0188) 
SELECT #OrderNo_{0}_{1}.OrderNo, WorkMain.ID, WorkMain.H2101, WorkMain.A0188 from WorkMain,#OrderNo_{0}_{1} where WorkMain.H2101= {0} 
		and not exists(select 1 from WorkDetail where WorkMain_ID=WorkMain.ID); 
",H2101, H12id, condition, strNameConnect);
                    return returnValue;
                }



                // Other databases take numbers from help_topic.help_topic_id, qualified with
                // mysql. on MySql, and keep ids 1..DefaultLines. IFNULL turns a missing
                // DefaultLines into 0, which inserts nothing.
                returnValue += string.Format(@" INSERT INTO WorkDetail(OrderNo, WorkMain_ID, H2101, A0188) SELECT A.help_topic_id AS OrderNo, WorkMain.ID, WorkMain.H2101, WorkMain.A0188 FROM WorkMain, {2}help_topic A WHERE WorkMain.H2101 = {0} AND A.help_topic_id >= 1 AND A.help_topic_id <= (SELECT IFNULL(DefaultLines, 0) FROM H12 WHERE ID = {1}) AND NOT EXISTS(SELECT 1 FROM WorkDetail WHERE WorkMain_ID = WorkMain.ID) ORDER BY H2101,A0188,OrderNo; ",
                                             H2101, H12id, THRDAL.DBType == DBType.MySql ? "mysql." : string.Empty);

                return returnValue;

            }
            else
            {
                strNameConnect = @"CONCAT('目标制定-',B01.Content)";
                // Departments get WorkMain rows only through roles whose H04 has IsDeptWorkPlan =
                // 1, with A0188 taken from the matching H09.MainId. WorkH26 here has no
                // grade-confirmation column and links roles to evaluators through H09 by
                // department.
                returnValue = string.Format(@"INSERT INTO dbo.WorkMain( H2101,A0188,Dept_Code,Status,OverWeight,BelowWeight,H12id,ZBType,WorkPlanSumType,ShowPartSum,PartViewControl,StatusStage,StatusStageTime)" + Environment.NewLine +
                                            " SELECT {0},H09.MainId,B01.Dept_Code,'00',H12.OverWeight,H12.BelowWeight,H12.id,H12.ZBType,H12.WorkPlanSumType,H12.ShowPartSum,H12.PartViewControl,{3},GETDATE()" + Environment.NewLine +
                                            " FROM h12,B01,H13,H04,H09" + Environment.NewLine +
                                            " WHERE h12.id ={1} AND ({2})" + Environment.NewLine +
                                            " And H13.BM0000=H12.BM0000 " + Environment.NewLine +
                                            " And H04.H0402=H13.H0402 And H04.IsDeptWorkPlan = 1" + Environment.NewLine +
                                            " And H09.H0402=H04.H0402 And H09.ASDEPT_CODE=B01.DEPT_CODE" + Environment.NewLine +
                                            " AND Not Exists(select 1 from WorkMain where H2101={0} and Dept_Code=B01.Dept_Code);" + Environment.NewLine +
                                            " INSERT INTO dbo.WorkH26(H2101,H12ID,Dept_Code,A0188,A0188_2,H0402,Power,OrderCode,PlanCheck,InterviewCheck,ResultCheck,WorkMain_ID,PerformReview,ReviewBM)" + Environment.NewLine +
                                            " SELECT {0}, T1.id,T1.Dept_Code,WorkMain.A0188,H09.MAINID,H13.H0402,H13.Power,H13.H0407," + Environment.NewLine +
                                            "          Case when H13.IsPlan=1 then 0 else 9 end,Case when H13.NeedInterview=1 then 0 else 9 end, Case when H13.IsPlanScore=1 then 0 else 9 end," + Environment.NewLine +
                                            "          WorkMain.ID,          CASE WHEN H13.PerformReview='1' THEN '0' ELSE '9' END ,H13.ReviewBM     FROM (SELECT h12.id,h12.BM0000,B01.Dept_Code FROM B01, h12 " + Environment.NewLine +
                                            "     	 WHERE h12.id ={1} AND ({2}) AND Not Exists(select 1 from WorkH26 where H2101={0} and Dept_Code=B01.Dept_Code)) AS T1" + Environment.NewLine +
                                            "    INNER JOIN WorkMain on WorkMain.H2101={0} and T1.ID=WorkMain.H12ID and T1.Dept_Code = WorkMain.Dept_Code" +
                                            "    INNER JOIN H13 ON T1.BM0000 = H13.BM0000 AND (H13.IsPlan=1 OR H13.IsPlanScore=1 OR H13.NeedInterview=1) AND isnull(H13.PlanResultColName,'')<>''" + Environment.NewLine +
                                            "    LEFT JOIN H09 ON H13.H0402 = H09.H0402 AND H09.ASDept_Code = T1.Dept_Code;" + Environment.NewLine, H2101, H12id, condition, strNameConnect);

                // The numbering matches the employee branch, but WorkDetail is limited to WorkMain
                // rows of this H12id.
                if (THRDAL.DBType == DBType.SqlServer)
                {
                    returnValue += string.Format(
                        @" DECLARE @DefaultLines_{0}_{1} INT 
SELECT @DefaultLines_{0}_{1}=isnull(DefaultLines,0) from H12 where id = {1} 
CREATE TABLE #OrderNo_{0}_{1}(OrderNo int) 
DECLARE @i_{0}_{1} INT 
SET @i_{0}_{1}=1 
WHILE(@i_{0}_{1} <= @DefaultLines_{0}_{1}) 
BEGIN 
	INSERT INTO #OrderNo_{0}_{1} values(@i_{0}_{1}) 
	set @i_{0}_{1}=@i_{0}_{1}+1 
END 
INSERT INTO WorkDetail(OrderNo, WorkMain_ID, H2101, Dept_Code) 
SELECT #OrderNo_{0}_{1}.OrderNo, WorkMain.ID, WorkMain.H2101, WorkMain.Dept_Code from WorkMain,#OrderNo_{0}_{1} where WorkMain.H2101={0} And WorkMain.H12Id={1} 
		and not exists(select 1 from WorkDetail where WorkMain_ID=WorkMain.ID) 
",H2101, H12id, condition, strNameConnect);
                    return returnValue;
                }

                returnValue += string.Format(@" INSERT INTO WorkDetail(OrderNo, WorkMain_ID, H2101, Dept_Code) SELECT A.help_topic_id AS OrderNo, WorkMain.ID, WorkMain.H2101, WorkMain.Dept_Code FROM WorkMain, {2}help_topic A WHERE WorkMain.H2101 = {0} AND A.help_topic_id >= 1 AND A.help_topic_id <= (SELECT IFNULL(DefaultLines, 0) FROM H12 WHERE ID = {1}) AND NOT EXISTS(SELECT 1 FROM WorkDetail WHERE WorkMain_ID = WorkMain.ID) ORDER BY H2101,Dept_Code,OrderNo; ",
                                              H2101, H12id, THRDAL.DBType == DBType.MySql ? "mysql." : string.Empty);

                return returnValue;
            }
        }

        /// <summary>
        /// 创建工作计划/总结任务书
        /// </summary>
        public static void GenWorkPlanObject(int planCode, string userId)
        {
            // Nothing happens when automatic WorkMain creation is switched off in WorkParas.
            if (WorkParas.GetWorkParas().CanAutoAddWorkMain == false)
            {
                return;
            }

            THRDAL dal = new THRDAL();

            string strSql, strWorkMainCount;

            if (!WorkParas.GetWorkParas().IsMultiSecheme)
            {
                // Single-scheme mode uses the scheme named by WorkParas.DefaultSecheme. Only the
                // first returned row is used, and no row means nothing is created.
                DataSet ds = dal.ExecuteWithQuery("select H12.id, H14.h1404, H12.ObjectType from WorkParas,H12,H14 where WorkParas.DefaultSecheme=H12.BM0000 and h12.BM0000=h14.BM0000");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                strWorkMainCount = String.Format("SELECT count(*) FROM WorkMain WHERE H2101={0} and H12Id={1}", planCode, ds.Tables[0].Rows[0]["id"]);
                // A scheme that already has any WorkMain row for planCode is skipped entirely, so
                // its WorkDetail numbering is not rerun.
                if (Convert.ToInt32(dal.ExecuteScalar(strWorkMainCount)) > 0)
                {
                    return;
                }

                // ObjectType '02' maps to YuanGong, and any other value, such as '01', builds the
                // department form. H1404 is passed through as the raw condition.
                if (ds.Tables[0].Rows[0]["ObjectType"].ToString() == "02")
                {
                    strSql = PaperFun.AddWorkPlanObject(planCode.ToString(), ds.Tables[0].Rows[0]["id"].ToString(), ds.Tables[0].Rows[0]["H1404"].ToString(), PerTargetEnum.YuanGong, "");

                }
                else
                    strSql = PaperFun.AddWorkPlanObject(planCode.ToString(), ds.Tables[0].Rows[0]["id"].ToString(), ds.Tables[0].Rows[0]["H1404"].ToString(), PerTargetEnum.BuMen, "");
                dal.ExecuteNonQuery(strSql);
                return;
            }

            // Multi-scheme mode takes every H12 linked to planCode through H22 with IsWorkPlan
            // '1'; when PlanControl is on, H22.H2203 must also be '03'.
            string plan = "select H21.H2101, H21.H2102, H21.H2103, H12.id, H14.h1404,H12.ObjectType from H21,H22,H12,H14 where H21.H2101=" + planCode.ToString() + " and H21.H2101=H22.H2101 and H22.H12id=h12.id and H12.IsWorkPlan='1' and h12.BM0000=h14.BM0000";
            if (WorkParas.GetWorkParas().PlanControl == true)
                plan += " and H22.H2203='03'";
            DataSet planids = dal.ExecuteWithQuery(plan);
                foreach (DataRowView drv1 in planids.Tables[0].DefaultView)
                {
                    strWorkMainCount = String.Format("SELECT count(*) FROM WorkMain WHERE H2101={0} and H12Id={1}", planCode, drv1["Id"]);
                    // Each scheme is checked and executed on its own, so one scheme's existing
                    // WorkMain rows do not block the others.
                    if (Convert.ToInt32(dal.ExecuteScalar(strWorkMainCount)) <= 0)
                    {
                        if (drv1["ObjectType"].ToString() == "02")
                            strSql = PaperFun.AddWorkPlanObject(planCode.ToString(), drv1["id"].ToString(), drv1["H1404"].ToString(), PerTargetEnum.YuanGong, "");
                        else
                            strSql = PaperFun.AddWorkPlanObject(planCode.ToString(), drv1["id"].ToString(), drv1["H1404"].ToString(), PerTargetEnum.BuMen, "");

                        dal.ExecuteNonQuery(strSql);
                    }
                }
            }
        }
    }
