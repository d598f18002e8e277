/*
 * Produces the SQL that stages and re-keys an employee's evaluation rows, with an H2101 of '-1'
 * marking rows not yet tied to a plan. PublishCase writes the rows, GenPaper4PublishedCase moves
 * -1 rows of an H12id to a real H2101, and InsertTester4PublishedCase adds evaluator rows derived
 * from the H30 and H49 rows PublishCase wrote. Each method returns text for the caller to execute,
 * and only PublishCase queries the database while building it. PublishCase and
 * GenPaper4PublishedCase return an empty string for any objType other than YuanGong.
 */
using System;
using MyHRDAL;

namespace TelleLia.Perform
{
    public partial class PaperFun
    {


        /// <summary>
        /// Moves the staged rows (H2101 = -1) of this H12id to H2101 in fourteen tables. H2101 and
        /// H12id are concatenated without quotes, so both must be numeric literals, and condition
        /// is a raw predicate over A01. A SelfEdit other than '0' or '1', or a non-YuanGong
        /// objType, returns an empty string.
        /// </summary>
        public static string GenPaper4PublishedCase(string H2101, string H12id, string condition, PerTargetEnum objType, string SelfEdit)
        {

            string returnValue = "";
            if (objType == PerTargetEnum.YuanGong)
            {

                #region 未选择明细考评对象
                //返回明细考评对象
                if (SelfEdit == "0")
                {
                    // SelfEdit '0' moves every staged object matched by condition, with no
                    // H12Check requirement. With H2101 '12' and H12id '7' this reads: update H24
                    // set H2101=12 where H2101=-1 and H12id=7 and A0188 in (...).
                    returnValue += " update H24 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H26 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H27 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H28 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H29 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H30 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    // H40 stores its object in H4002 rather than A0188, matching the column that
                    // InsertTestObj and PublishCase fill from a01.a0188.
                    returnValue += " update H40 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and H4002 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H43 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H48 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    returnValue += " update H49 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                    // In this branch H12Check may move mid-batch, because these subqueries read
                    // A01 alone.
                    returnValue += " update H12Check set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";
                    //附件
                    returnValue += " update H12Report set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";
                    returnValue += " update H12ReportDocument set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";
                    
                    returnValue += " update H12Feedback set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A0188 from A01 where " + condition + ");";

                }
                #endregion
                #region 选择明细考评对象
                else if (SelfEdit == "1")
                {
                    // SelfEdit '1' moves only objects whose staged H12Check row for this H12id has
                    // SPResult 2, with condition still applied.
                    returnValue += " update H24 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H26 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H27 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H28 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H29 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H30 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H40 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and H4002 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H43 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H48 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    returnValue += " update H49 set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";

                    //附件
                    returnValue += " update H12Report set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";
                    returnValue += " update H12ReportDocument set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";
                    
                    returnValue += " update H12Feedback set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";
                    // H12Check must be updated last. Every subquery above looks for H12Check rows
                    // still at H2101 -1, so moving them earlier would leave the remaining updates
                    // matching nothing and their rows staged.
                    returnValue += " update H12Check set H2101=" + H2101 + " where H2101=-1 and H12id=" + H12id + " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and  H12Check.SPResult=2 and H12Check.H2101=-1 and H12Check.H12id=" + H12id + " and " + condition + ");";
                }
                #endregion

            }

            return returnValue;

        }

        /// <summary>
        /// 拟定考评人
        /// </summary>
        public static string InsertTester4PublishedCase(string H2101, string H12id, string A0188, string A0188_2, string H0402, string ObjectType)
        {
            // A0188_2 is pasted inside IN ( ), so it is a comma-separated list of A0188 values.
            // For example, '101,102' gives one H26 row per matching A01 row, each as an evaluator
            // of A0188 for role H0402. No State column is set here.
            string returnValue = " insert into H26 (H2101,H12id,A0188,A0188_2,H0402) select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,'" + H0402 + "' from A01 where A0188 in (" + A0188_2 + ") ";

            // h27 draws non-leaf items (endmark '0', H3002 '01' or '03') from the object's own H30
            // copy, keeping those whose BM0000 is a prefix of an H49 item for this role. H49 item
            // '01010203' keeps H30 row '010102'. The + in H30.BM0000+'%' is SQL Server string
            // concatenation.
            returnValue += " insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,H30.BM0000,H30.PARENTBM,H30.H3003,H30.GRADE,H30.mc0000,'" + H0402 + "'  from H30,A01 where H30.H3002 in ('01','03') and H30.endmark ='0' and H30.H2101=" + H2101 + " and H30.H12id=" + H12id + " and H30.A0188=" + A0188 + " and A01.A0188 in (" + A0188_2 + ")  and exists (select H4901 from H49 where H49.H2101=" + H2101 + " and H49.H12id=" + H12id + " and H49.A0188=" + A0188 + " and H49.H0402='" + H0402 + "'  and H49.BM0000 like H30.BM0000+'%' ) ";

            // h28 takes the H30 rows whose BM0000 equals an H49 item for this object and role,
            // giving one row per evaluator in A0188_2.
            returnValue += " insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,H30.BM0000,H30.PARENTBM,H30.H3003,H30.GRADE,H30.mc0000,'" + H0402 + "'  from H49,H30,A01 where H49.H2101=" + H2101 + " and H49.H12id=" + H12id + " and H49.A0188=" + A0188 + " and H49.H0402='" + H0402 + "'  and H30.H2101=" + H2101 + " and H30.H12id=" + H12id + " and H30.A0188=" + A0188 + " and H49.BM0000=H30.BM0000  and A01.A0188 in (" + A0188_2 + ") ";

            return returnValue;
        }

        /// <summary>
        /// 复制计划流程及计划对象
        /// </summary>
        public static string PublishCase(string H2101, string H12id, string condition, PerTargetEnum objType)
        {

            // Only YuanGong builds a batch; any other objType returns an empty string without
            // touching the database.
            if (objType == PerTargetEnum.YuanGong)
            {
                THRDAL dal = new THRDAL();
                string bm0000 = dal.ExecuteScalar("select BM0000 from h12 where id='" + H12id + "'").ToString();
                // isnull turns a missing SelfEdit into 0, and the value is compared as text below,
                // so only '1' enables the review handling.
                string SelfEdit = dal.ExecuteScalar("select isnull(SelfEdit,0) from h12 where id='" + H12id + "'").ToString();
                string returnValue = "";

                // A plan code of '-1' stages rows without any H21 row, so H2105 is left empty. A
                // real code joins H21 for its H2105 and yields one H24 row per matching H21 row.
                if (H2101 == "-1")
                {
                    returnValue = string.Format(@"insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  (select '{0}',{2},'',a01.a0188,a01.a0191,a01.Dept_Code,'',H12.KpiWeight,H12.WorkWeight from a01, H12 where {1} and H12.ID={2} ); 
", H2101, condition, H12id);
                }
                else
                {
                    returnValue = string.Format(@"insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  (select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12.KpiWeight,H12.WorkWeight from a01 ,H21 c, H12 where  c.h2101='{0}' and {1} and H12.ID={2} ); 
", H2101, condition, H12id);
                }

                // h27 and h28 use the same listed/unlisted role split as InsertTestObj. Here,
                // though, h27 accepts h1702 '01' or '03', h28 accepts only '01', and no custom
                // columns are added.
                returnValue += string.Format(@"insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State) 
  (select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0' from  a01,h08 c where a01.a0188=c.mainid 
  and c.h0402 in (select h0402 from h13 where bm0000='{3}') and {1}); ", H2101, condition, H12id, bm0000) + string.Format(
    @"insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) 
  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   
                    from H17 a, a01,h08  
                    where a.endmark ='0' and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                    and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
                    and h1702 in ('01','03') and {2} 
					and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
					union  
				select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   
                    from H17 a, a01,h08  
                    where a.endmark ='0' and len(a.bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                    and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
                    and h1702 in ('01','03') and {2}
 and exists (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like CONCAT(a.BM0000,'%') )
; 
", H2101, H12id, condition, bm0000) + string.Format(
    @"insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) 
  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
                      from H17 a, a01,h08  
                      where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                      and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
                      and h1702 ='01' and {2} 
                      and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
						union 
					select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
                      from H17 a, a01,h08,H13_H17 
                      where a.endmark ='1' and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188 
                      and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
                      and h1702 ='01' and {2} 
 and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402 ; 
", H2101, H12id, condition, bm0000) + string.Format(@"insert into h29(H2101,H12id,A0188,H0402,H2903) 
(select '{0}','{1}',a01.a0188,c.h0402,c.power 
 from  a01,H13  c where  ( select id from h12 where c.BM0000=bm0000)='{1}' and {2});
", H2101, H12id, condition) + string.Format(@"insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)  
   (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702  
                      from H17 a, a01  
                      where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) 
                      and {2} ); 
", H2101, H12id, condition, bm0000);

                // H43 repeats the same -1 split as H24: no H21 join when staging.
                if (H2101 == "-1")
                {
                    returnValue += string.Format(@"insert into H43 (H2101,H12id,A0188) 
(select '{0}',{2},a01.a0188 
 from a01 where  {1} ); 
", H2101, condition, H12id);
                }
                else
                {
                    returnValue += string.Format(@"insert into H43 (H2101,H12id,A0188) 
(select '{0}',{2},a01.a0188 
 from a01 ,H21 c where  c.h2101='{0}' and {1} ); 
", H2101, condition, H12id);
                }

                returnValue += string.Format(@"insert into H40 (H2101,H12id,H4002,BM0000) 
  (select '{0}',{1},a01.a0188,a.BM0000 from a01 ,H17 a where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) and h1702 ='02' and {2} ); 
", H2101, H12id, condition, bm0000);

                // H48 copies, for each matched A01, every H18 row whose BM0000 starts with the
                // scheme code.
                returnValue += @" insert into H48 (H2101,H12id,A0188,BM0000,H4803,H48.MaxValue,MinValue,H4804,H15id,H4805)
  select " + H2101 + @"," + H12id + @",A01.A0188,H18.BM0000,H18.H1803,H18.MaxValue,H18.MinValue,H18.H1804,H18.H15id,H18.H1805 from A01,H18 " + @"
  where " + condition + @" and H18.BM0000 like '" + bm0000 + @"%'; ";

                // H49 records each object's chosen leaf items per role. It takes the listed
                // H13_H17 choices for roles that have them, and for the scheme's other H13 roles
                // every H17 leaf with H1702 '01'. InsertTester4PublishedCase reads these rows
                // later.
                returnValue += @"  insert into H49 (H2101,H12id,A0188,H0402,BM0000) 
  select " + H2101 + @"," + H12id + @",A01.A0188,H13_H17.H0402,H13_H17.H17BM0000 from A01,H13_H17 " + @"
  where " + condition + @" and H13_H17.BM0000='" + bm0000 + @"' 
union
select " + H2101 + @"," + H12id + @",A01.A0188,H13.H0402,H17.BM0000 from A01,H13,H17 " + @"
  where substring(H17.BM0000,1,4)='" + bm0000 + @"' and H17.EndMark=1 and H17.H1702='01' 
 and H13.BM0000='" + bm0000 + @"' and H13.H0402 not in (select H0402 from H13_H17 where BM0000='" + bm0000 + @"') 
and " + condition + ";";

                // This sets SPResult for H12Check. With SelfEdit '1', a staging call (H2101 '-1')
                // writes 0 and a real plan writes 2; without SelfEdit every row gets 2. Objects
                // staged with SelfEdit '1' are therefore skipped by GenPaper4PublishedCase's '1'
                // branch until their SPResult becomes 2.
                string selfeditcheck = "0";
                if (SelfEdit == "1")
                {
                    if (H2101 != "-1")
                    {
                        selfeditcheck = "2";
                    }

                    returnValue += " insert into H12Check (H2101,H12id,A0188,SPResult) "
                   + @" select " + H2101 + @"," + H12id + @",A01.A0188," + selfeditcheck + @" from A01  where " + condition + ";";
                }
                else
                {
                    selfeditcheck = "2";
                    returnValue += " insert into H12Check (H2101,H12id,A0188,SPResult) "
                   + @" select " + H2101 + @"," + H12id + @",A01.A0188," + selfeditcheck + @" from A01  where " + condition + ";";
                }

                // The batch is returned unexecuted; the two scalar lookups above are the only
                // queries this method runs.
                return returnValue;
            }
            else
            {
                return String.Empty;
            }
        }
        
    }

}
