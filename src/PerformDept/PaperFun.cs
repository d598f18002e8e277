/*
 * Builds T-SQL batch text that fills assessment tables for one plan (H2101) and one
 * assessment-object parameter row of H12Dept (H12id). Most builders branch on PerTargetEnum: the
 * YuanGong branch keys rows by a01 person IDs and h08 tester links, and the other branch keys them
 * by b01 department codes and H09Dept links. Indicator rows come from H17 codes whose first four
 * characters equal the BM0000 of the H12Dept row, and H13_H17 entries, when a relationship has
 * them, narrow which indicators it receives. PublishCase can stage rows under H2101 "-1", and
 * GenPaper4PublishedCase later moves those rows to a real plan ID. GenWorkPlanObject reads
 * WorkParas, passes scheme rows to AddWorkPlanObject and executes the result.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

using MyHRDAL;
using TelleLia;
using TelleLia.Perform;

namespace TelleLia.PerformDept
{
    /// <summary>
    /// Stateless static helpers. Each method that needs the database creates its own THRDAL. The
    /// builders run lookup queries at most and return the write statements as text, so the caller
    /// decides when to run them; GenWorkPlanObject is the one method that executes its inserts
    /// itself.
    /// </summary>
    public class PaperFun
    {
        #region 抽取测评者公用函数

        #region 插入测评者
        /// <summary>
        /// 向测评表、计分表、考核表以及分数表里插入测评人记录
        /// </summary>
        /// <param name="H2101">考核计划ID</param>
        /// <param name="testObj">被测评人或部门id</param>
        /// <param name="H12id">考核对象参数ID</param>
        /// <param name="A0188_2">测评人</param>
        /// <param name="H0402">测评关系ID</param>
        /// <returns></returns>
        public static string InsertTester(string H2101, string H12id, string testObj, string A0188_2, string H0402, PerTargetEnum objType)
        {
            // This THRDAL instance serves only the BM0000 lookup below; the insert statements are
            // returned, not executed.
            MyHRDAL.THRDAL mydata = new MyHRDAL.THRDAL();

            // BM0000 is the scheme prefix. The generated SQL keeps H17 rows whose first four
            // characters equal it, so with BM0000 "K001" an H17 code "K00102" qualifies and
            // "K00202" does not. H12id is embedded here as a quoted literal.
            string BM0000 = mydata.ExecuteScalar("select BM0000 from h12Dept where id='" + H12id + "'").ToString();


            // Person targets get tester, non-leaf-indicator and leaf-indicator rows in H26, h27
            // and h28. Every other objType falls through to the department tables H33, h34 and h35
            // below.
            if (objType == PerTargetEnum.YuanGong)
            {

                // Placeholders are not in argument order. In the H26 statement, {1} is testObj and
                // lands in A0188, and {2} is H12id. The h27 and h28 statements receive H12id and
                // testObj in that order, so there {1} is H12id and {2} is testObj. h27 takes
                // non-leaf H17 rows (endmark '0') longer than four characters with h1702 '01' or
                // '03'. h28 takes leaf rows with h1702 '01'. When H13_H17 lists codes for this
                // BM0000 and H0402, only those leaves are copied; otherwise all matching leaves
                // are. State starts at '0'.
                return
      string.Format(
      @"insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State) 
   values( '{0}','{2}','{1}','{3}','{4}','0') 
", H2101, testObj, H12id, A0188_2, H0402
          ) +


      string.Format(
      @"insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
  (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,'{5}'  
                      from H17 a    
                      where a.endmark ='0'  and len(bm0000)>4 and  '{4}'=substring(bm0000,1,4) 
                        and h1702 in ('01','03') )
", H2101, H12id, testObj, A0188_2, BM0000, H0402
            ) +
      string.Format(
      @"
if not exists (SELECT H17BM0000 FROM H13_H17 WHERE BM0000='{4}' AND H0402='{5}')
    insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}'
    from H17 a                      
    where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) and h1702 ='01' )
else
    insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}'
    from H17 a                      
    where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) and h1702 ='01'
        and BM0000 IN (SELECT H17BM0000 FROM H13_H17 WHERE BM0000='{4}' AND H0402='{5}'))", H2101, H12id, testObj, A0188_2, BM0000, H0402
          );

            }
            // Department variant with the same three statements. testObj is written to Dept_Code
            // and the tester A0188_2 to A0188. The h35 leaf copy applies no H13_H17 narrowing, so
            // every leaf with h1702 '01' under the prefix is inserted.
            return
         string.Format(
     @"insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State) 
   values( '{0}','{2}','{1}','{3}','{4}','0') 
", H2101, testObj, H12id, A0188_2, H0402
         ) +


     string.Format(
     @"insert into h34 (H2101,H12id,Dept_Code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
   (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,'{5}'  
                      from H17 a    
                      where a.endmark ='0'  and len(bm0000)>4 and  '{4}'=substring(bm0000,1,4) 
                        and h1702 in ('01','03') )
", H2101, H12id, testObj, A0188_2, BM0000, H0402
           ) +

     string.Format(
     @"insert into h35 (H2101,H12id,Dept_Code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}' 
                      from H17 a   
                      where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) 
and h1702 ='01' )
", H2101, H12id, testObj, A0188_2, BM0000, H0402

           );
        }

        #endregion

        #region 抽取测评对象
        /// <summary>
        /// 把测评对象添加到测评计划表H24、测评表、指标计分表、指标得分表，
        /// 由于存在指标在不同的考核对象间移动的情况，因此添加数据时必须按考核对象一一最终定稿（有一方的计划状态还在设计中则都不能最终定稿）才行
        /// </summary>
        /// <param name="H2101">测评计划ID</param>      
        /// <param name="H12id">考核对象参数ID</param>
        /// <param name="condition">生成条件</param>   
        /// <returns></returns>
        public static string InsertTestObj(string H2101, string H12id, string condition, PerTargetEnum objType)
        {
            // As in InsertTester, this connection only serves the lookup; the returned batch is
            // run by the caller.
            MyHRDAL.THRDAL mydata = new MyHRDAL.THRDAL();

            // condition is spliced unchanged into every statement as a predicate over a01 (person
            // branch) or b01 (department branch), so it has to reference those table names. BM0000
            // drives the indicator prefix filter.
            string BM0000 = mydata.ExecuteScalar("select BM0000 from h12Dept where id='" + H12id + "'").ToString();


            // The person branch writes eight statements: plan membership (H24), testers (H26),
            // non-leaf and leaf indicator assignments (h27, h28), relationship powers (h29), a
            // full indicator copy (h30), H43 membership, and the leaves with h1702 '02' (H40).
            if (objType == PerTargetEnum.YuanGong)
            {

                // H24 and H43 multiply matching a01 rows by H21Dept rows whose h2101 equals the
                // plan, and H24 also joins the H12Dept row. H12id is unquoted there, so it must be
                // numeric text. In h27 and h28, the UNION splits relationships. A relationship
                // without H13_H17 entries for BM0000 gets every qualifying indicator. One with
                // entries gets the non-leaf rows whose code prefixes a listed code (listed
                // "K0010203" pulls non-leaf "K00102" through LIKE 'K00102%') and exactly the
                // listed leaves. UNION also drops duplicate rows. Non-leaf codes accept h1702
                // '01', '03' or '04'; leaves accept '01' or '04'.
                return
      string.Format(
      @" insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight)   select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12Dept.KpiWeight,H12Dept.WorkWeight from a01, H21Dept c, H12Dept where  c.h2101='{0}' and H12Dept.ID={2} and {1}  
", H2101, condition, H12id

          ) +

      string.Format(

      @" insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State)    select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0'  from  a01,h08 c where a01.a0188=c.mainid  and c.h0402 in (select h0402 from H13Dept where bm0000='{3}') and {1}  
", H2101, condition, H12id, BM0000

          ) +

      string.Format(

      @" insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)      select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='0' and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188   and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and h1702 in ('01','03','04') and {2}   and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='0' and len(a.bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188   and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and h1702 in ('01','03','04') and {2} and exists  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like a.BM0000+'%' ) 
", H2101, H12id, condition, BM0000

      ) + string.Format(

      @" insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='1'                   and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188   and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and (h1702 ='01' or h1702='04') and {2} and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08,H13_H17   where a.endmark ='1'            and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188   and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and (h1702 ='01' or h1702='04') and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402  )  
", H2101, H12id, condition, BM0000

            ) + string.Format(

                @" insert into h29(H2101,H12id,A0188,H0402,H2903)  (select '{0}','{1}',a01.a0188,c.h0402,c.power   from  a01,H13Dept  c where  ( select id from H12Dept where c.BM0000=bm0000)='{1}' and {2}) 
", H2101, H12id, condition

            ) + string.Format(

                @" insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)      (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702    from H17 a, a01    where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4)   and {2} )  
", H2101, H12id, condition, BM0000

            ) + string.Format(

                @" insert into H43 (H2101,H12id,A0188)  (select '{0}',{2},a01.a0188   from a01 ,H21Dept c where  c.h2101='{0}' and {1} )  
", H2101, condition, H12id

            ) + string.Format(

                @" insert into H40 (H2101,H12id,H4002,BM0000)  (select '{0}',{1},a01.a0188,a.BM0000    from a01 ,H17 a    where a.endmark ='1' and  '{3}'=substring(bm0000,1,4)  and h1702 ='02'   and {2} )  
", H2101, H12id, condition, BM0000

                );

            }
            // The department branch mirrors the person branch with b01 and H09Dept. H31 and H44
            // hold plan membership. H33 testers are the H09Dept.Mainid rows whose ASDEPT_code is
            // the department. h34 and h35 use the same H13_H17 UNION split, h36 holds powers, h38
            // holds the indicator copy and H40 holds the leaves with h1702 '02'. Unlike the person
            // branch, h34, h35 and h38 also require parentbm to be non-null. Non-leaf rows here
            // accept only h1702 '01' or '03', and leaves only '01'.
            return
                string.Format(
                    @" insert into H31 (H2101,H12id,H2105,dept_code,h3113)  (select '{0}','{2}',c.H2105,b01.Dept_Code,''   from b01 ,H21Dept c where '{0}'=c.h2101  and {1} ) 
", H2101, condition, H12id

                ) +

    string.Format(

                    @" insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State)     (select '{0}','{2}',ASDept_Code,c.Mainid,c.H0402,'0'  from  b01,H09Dept c where b01.Dept_Code=c.ASDEPT_code  and c.h0402 in (select h0402 from H13Dept where bm0000='{3}') and {1}) 
", H2101, condition, H12id, BM0000

    ) + string.Format(

                    @" insert into h34 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='0' and a.parentbm is not null and len(a.bm0000)>4 and  '{3}'=substring(a.bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')    and h1702 in ('01','03')    and {2}  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='0' and a.parentbm is not null and len(a.bm0000)>4 and  '{3}'=substring(a.bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')    and h1702 in ('01','03')    and {2}  and exists  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H09Dept.H0402 and T.H17BM0000 like a.BM0000+'%' )  )  
", H2101, H12id, condition, BM0000

    ) + string.Format(

                    @" insert into h35 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='1' and a.parentbm is not null and  '{3}'=substring(a.bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')   and h1702 ='01'   and {2}   and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept,H13_H17    where a.endmark ='1' and a.parentbm is not null and  '{3}'=substring(a.bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')   and h1702 ='01'   and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H09Dept.H0402=H13_H17.H0402  )  
", H2101, H12id, condition, BM0000

                ) +

    string.Format(

                    @" insert into h36(H2101,H12id,dept_code,H0402,H3603)  (select '{0}','{1}',b01.dept_code,c.h0402,c.power   from  b01,H13Dept  c where ( select id from H12Dept where c.BM0000=bm0000)='{1}' and {2}) 
", H2101, H12id, condition

    ) + string.Format(

                    @" insert into h38 (H2101,H12id,Dept_code,BM0000,h3803,mc0000,ParentBM,EndMark,Grade,h3802)     (select '{0}','{1}',b01.dept_code,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702     from H17 a, b01   where  a.parentbm is not null and len(a.bm0000)>4 and  '{3}'=substring(a.bm0000,1,4)   and {2} )  
", H2101, H12id, condition, BM0000

    ) + string.Format(

                    @" insert into H44 (H2101,H12id,dept_code)  (select '{0}','{2}',b01.Dept_Code   from b01 ,H21Dept c where '{0}'=c.h2101  and {1} ) 
", H2101, condition, H12id

    ) + string.Format(

                    @" insert into H40 (H2101,H12id,H4002,BM0000)  (select '{0}',{1},B01.Dept_Code,a.BM0000    from b01 ,H17 a    where a.endmark ='1' and  '{3}'=substring(a.bm0000,1,4)  and h1702 ='02'   and {2} ) 
", H2101, H12id, condition, BM0000

                    );
        }
        /// <summary>
        /// This overload also takes KHDWID. KHDWID restricts the h08 rows that the person branch
        /// uses for H26, h27 and h28. Otherwise it builds the same statements as the four-argument
        /// version, including an identical department branch that ignores KHDWID.
        /// </summary>
        public static string InsertTestObj(string H2101, string H12id, string condition, PerTargetEnum objType, string KHDWID)
        {
            // Lookup connection only; as in the other overload, the inserts are returned as text.
            MyHRDAL.THRDAL mydata = new MyHRDAL.THRDAL();

            // KHDWID is placed in quotes in the SQL. H12id appears quoted in H26 but unquoted in
            // H24, H43 and H40, so it has to be numeric text to parse in both forms.
            string BM0000 = mydata.ExecuteScalar("select BM0000 from h12Dept where id='" + H12id + "'").ToString();


            
			// Only the person branch depends on KHDWID; any other objType produces the department
			// batch.
			if (objType == PerTargetEnum.YuanGong)
            {

                // The KHDWID filter sits on h08. A person's testers, and the indicator rows keyed
                // by those testers, therefore come only from h08 rows carrying that KHDWID. H24,
                // h29, h30, H43 and H40 do not read h08, so they are written the same whatever
                // KHDWID is.
                return
      string.Format(
      @" insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight)   select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12Dept.KpiWeight,H12Dept.WorkWeight from a01, H21Dept c, H12Dept where  c.h2101='{0}' and H12Dept.ID={2} and {1}  
", H2101, condition, H12id

          ) +

      string.Format(

      @" insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State)    select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0'  from  a01,h08 c where a01.a0188=c.mainid and c.KHDWID='{4}'   and c.h0402 in (select h0402 from H13Dept where bm0000='{3}') and {1}  
", H2101, condition, H12id, BM0000, KHDWID

          ) +

      string.Format(

      @" insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)      select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='0' and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188  and h08.KHDWID='{4}'  and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and h1702 in ('01','03','04') and {2}   and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='0' and len(a.bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 and h08.KHDWID='{4}'  and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and h1702 in ('01','03','04') and {2} and exists  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like a.BM0000+'%' ) 
", H2101, H12id, condition, BM0000, KHDWID

      ) + string.Format(

      @" insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08    where a.endmark ='1'                   and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 and h08.KHDWID='{4}'   and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and (h1702 ='01' or h1702='04') and {2} and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   from H17 a, a01,h08,H13_H17   where a.endmark ='1'            and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188  and h08.KHDWID='{4}'  and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')  and (h1702 ='01' or h1702='04') and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402  )  
", H2101, H12id, condition, BM0000, KHDWID

            ) + string.Format(

                @" insert into h29(H2101,H12id,A0188,H0402,H2903)  (select '{0}','{1}',a01.a0188,c.h0402,c.power   from  a01,H13Dept  c where  ( select id from H12Dept where c.BM0000=bm0000)='{1}' and {2}) 
", H2101, H12id, condition

            ) + string.Format(

                @" insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)      (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702    from H17 a, a01    where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4)   and {2} )  
", H2101, H12id, condition, BM0000

            ) + string.Format(

                @" insert into H43 (H2101,H12id,A0188)  (select '{0}',{2},a01.a0188   from a01 ,H21Dept c where  c.h2101='{0}' and {1} )  
", H2101, condition, H12id

            ) + string.Format(

                @" insert into H40 (H2101,H12id,H4002,BM0000)  (select '{0}',{1},a01.a0188,a.BM0000    from a01 ,H17 a    where a.endmark ='1' and  '{3}'=substring(bm0000,1,4)  and h1702 ='02'   and {2} )  
", H2101, H12id, condition, BM0000

                );

            }
            // These are the same department statements as in the other overload. A change to one
            // copy has to be repeated here to keep the two in step.
            return
                string.Format(
                    @" insert into H31 (H2101,H12id,H2105,dept_code,h3113)  (select '{0}','{2}',c.H2105,b01.Dept_Code,''   from b01 ,H21Dept c where '{0}'=c.h2101  and {1} ) 
", H2101, condition, H12id

                ) +

    string.Format(

                    @" insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State)     (select '{0}','{2}',ASDept_Code,c.Mainid,c.H0402,'0'  from  b01,H09Dept c where b01.Dept_Code=c.ASDEPT_code  and c.h0402 in (select h0402 from H13Dept where bm0000='{3}') and {1}) 
", H2101, condition, H12id, BM0000

    ) + string.Format(

                    @" insert into h34 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='0' and a.parentbm is not null and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')    and h1702 in ('01','03')    and {2}  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='0' and a.parentbm is not null and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')    and h1702 in ('01','03')    and {2}  and exists  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H09Dept.H0402 and T.H17BM0000 like a.BM0000+'%' )  )  
", H2101, H12id, condition, BM0000

    ) + string.Format(

                    @" insert into h35 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)     (select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept    where a.endmark ='1' and a.parentbm is not null and  '{3}'=substring(bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')   and h1702 ='01'   and {2}   and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}') union  select '{0}','{1}',b01.dept_code,H09Dept.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09Dept.H0402     from H17 a, b01,H09Dept,H13_H17    where a.endmark ='1' and a.parentbm is not null and  '{3}'=substring(a.bm0000,1,4) and H09Dept.asdept_code=b01.dept_code  and H09Dept.h0402 in (select h0402 from H13Dept where bm0000='{3}')   and h1702 ='01'   and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H09Dept.H0402=H13_H17.H0402  )  
", H2101, H12id, condition, BM0000

                ) +

    string.Format(

                    @" insert into h36(H2101,H12id,dept_code,H0402,H3603)  (select '{0}','{1}',b01.dept_code,c.h0402,c.power   from  b01,H13Dept  c where ( select id from H12Dept where c.BM0000=bm0000)='{1}' and {2}) 
", H2101, H12id, condition

    ) + string.Format(

                    @" insert into h38 (H2101,H12id,Dept_code,BM0000,h3803,mc0000,ParentBM,EndMark,Grade,h3802)     (select '{0}','{1}',b01.dept_code,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702     from H17 a, b01   where  a.parentbm is not null and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4)   and {2} )  
", H2101, H12id, condition, BM0000

    ) + string.Format(

                    @" insert into H44 (H2101,H12id,dept_code)  (select '{0}','{2}',b01.Dept_Code   from b01 ,H21Dept c where '{0}'=c.h2101  and {1} ) 
", H2101, condition, H12id

    ) + string.Format(

                    @" insert into H40 (H2101,H12id,H4002,BM0000)  (select '{0}',{1},B01.Dept_Code,a.BM0000    from b01 ,H17 a    where a.endmark ='1' and  '{3}'=substring(bm0000,1,4)  and h1702 ='02'   and {2} ) 
", H2101, H12id, condition, BM0000

                    );
        }
        #endregion
        #region 已发布版本更新方案

        /// <summary>
        /// Moves rows staged under plan ID -1 by PublishCase to plan H2101 by rewriting the H2101
        /// column in fourteen tables; nothing is inserted or deleted. SelfEdit "0" moves every
        /// person matching condition. SelfEdit "1" moves only persons whose staged H12Check row has
        /// SPResult 2. Any other SelfEdit value, or a non-YuanGong objType, yields an empty string.
        /// </summary>
        public static string GenPaper4PublishedCase(string H2101, string H12id, string condition, PerTargetEnum objType, string SelfEdit)
        {
            // Statements are appended with a leading space and no separators, relying on T-SQL
            // accepting consecutive statements in one batch.
            string strSQL = "";
            if (objType == PerTargetEnum.YuanGong)
            {
                // With "0" there is no approval gate: the staged rows of each person selected by
                // condition are moved.
                if (SelfEdit == "0")
                {
                    // H2101 and H12id are concatenated without quotes, so both must be numeric
                    // text; "-1" is the staging plan ID written by PublishCase. Each update is
                    // also scoped by H12id, so rows staged for another scheme stay under -1.
                    strSQL += " update H24 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H26 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H27 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H28 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H29 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H30 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    // H40 stores the person in H4002 rather than A0188, so the person filter
                    // targets that column.
                    strSQL += " update H40 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and H4002 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H43 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H48 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H49 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    // In this branch no later subquery reads H12Check, so its position in the
                    // sequence does not change which rows move.
                    strSQL += " update H12Check set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H12Report set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H12ReportDocument set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                    strSQL += " update H12Feedback set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A0188 from A01 where " + condition + ")";
                }
                else if (SelfEdit == "1")
                {
                    // With "1", a person qualifies only if H12Check holds a row for that person
                    // under plan -1 and this H12id with SPResult 2. Persons whose SPResult is 0
                    // stay staged under -1.
                    strSQL += " update H24 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H26 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H27 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H28 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H29 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H30 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    // The same approval gate applies here, on H40's person column H4002.
                    strSQL += " update H40 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and H4002 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H43 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H48 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H49 set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H12Report set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H12ReportDocument set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    strSQL += " update H12Feedback set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                    // H12Check must stay last. Every earlier subquery in this branch looks for
                    // H12Check.H2101 = -1. Moving H12Check first would leave those subqueries
                    // empty and strand the other tables' rows under -1.
                    strSQL += " update H12Check set H2101=" + H2101 + " where H2101=" + "-1" + " and H12id=" + H12id +
                        " and A0188 in (select A01.A0188 from A01,H12Check where A01.A0188=H12Check.A0188 and " +
                        " H12Check.SPResult=2 and H12Check.H2101=" +
                        "-1" + " and H12Check.H12id=" + H12id + " and " + condition + ")";
                }
            }
            return strSQL;
        }

        /// <summary>
        /// Adds testers to one person already published in plan H2101. A0188_2 is a comma-separated
        /// list of A01 IDs inserted into IN (...). Indicators are copied from the person's H30 rows
        /// rather than from H17. If H30 and H49 rows for this plan, scheme and person are absent,
        /// only the H26 rows are created.
        /// </summary>
        public static string InsertTester4PublishedCase(string H2101, string H12id, string A0188, string A0188_2,
            string H0402, string ObjectType)
        {
            // Example: A0188_2 "101,102" gives two H26 rows, with A0188_2 101 and 102, for the
            // same A0188 and H0402, provided both IDs exist in A01.
            string strSQL = " insert into H26 (H2101,H12id,A0188,A0188_2,H0402) select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,'" + H0402 + "' from A01 where A0188 in (" + A0188_2 + ") ";
            // Non-leaf H30 rows (h3002 '01' or '03') are kept when some H49 entry for this
            // relationship starts with their code; for example, H49 code "K0010203" keeps H30 code
            // "K00102". H30.H3003 supplies proportion. Because H49 already holds the narrowed
            // relationship list, H13_H17 is not read here.
            strSQL += " insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) " +
                "select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,H30.BM0000,H30.PARENTBM,H30.H3003,H30.GRADE,H30.mc0000,'" + H0402 + "'  " +
                "from H30,A01 where H30.H3002 in ('01','03') and H30.endmark ='0' " +
                "and H30.H2101=" + H2101 + " and H30.H12id=" + H12id + " and H30.A0188=" + A0188 + " and A01.A0188 in (" + A0188_2 + ") " +
                " and exists (select H4901 from H49 where H49.H2101=" + H2101 + " and H49.H12id=" + H12id + " and H49.A0188=" + A0188 + " and H49.H0402='" + H0402 + "' " +
                " and H49.BM0000 like H30.BM0000+'%' ) ";
            // Leaf rows are the H30 rows whose code appears exactly in H49 for this relationship
            // and person. No h3002 or endmark test is applied, so whatever H49 lists and H30 holds
            // is copied.
            strSQL += " insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) " +
                "select " + H2101 + "," + H12id + "," + A0188 + ",A01.A0188,H30.BM0000,H30.PARENTBM,H30.H3003,H30.GRADE,H30.mc0000,'" + H0402 + "'  " +
                "from H49,H30,A01 where H49.H2101=" + H2101 + " and H49.H12id=" + H12id + " and H49.A0188=" + A0188 + " and H49.H0402='" + H0402 + "' " +
                " and H30.H2101=" + H2101 + " and H30.H12id=" + H12id + " and H30.A0188=" + A0188 + " and H49.BM0000=H30.BM0000 " +
                " and A01.A0188 in (" + A0188_2 + ") ";
            return strSQL;
        }


        #endregion

        #region 发布考核计划
        /// <summary>
        /// Builds the publication batch for a person scheme. For persons matching condition it
        /// writes membership, testers, indicator assignments, powers, indicator copies, H48 and H49
        /// rows, and an H12Check row. H2101 "-1" stages everything without an H21Dept plan row so
        /// that GenPaper4PublishedCase can move it later. A department objType returns an empty
        /// string at once.
        /// </summary>
        public static string PublishCase(string H2101, string H12id, string condition, PerTargetEnum objType)
        {
            if (objType != PerTargetEnum.YuanGong)
                return string.Empty;
            // The connection is created only after the objType check, so department calls do no
            // database work.
            MyHRDAL.THRDAL mydata = new MyHRDAL.THRDAL();

            // BM0000 is the scheme prefix. It drives the H17 substring filters and the H18 LIKE
            // filter, and it is the key into H13_H17 and H13Dept below.
            string BM0000 = mydata.ExecuteScalar("select BM0000 from h12Dept where id='" + H12id + "'").ToString();

            // isnull turns a NULL SelfEdit into 0, so a NULL setting behaves like "0" in the
            // checks below.
            string SelfEdit = mydata.ExecuteScalar("select isnull(SelfEdit,0) from h12Dept where id='" + H12id + "'").ToString();

            string strSQL = "";
            // A staged batch (-1) has no H21Dept row to join, so H2105 is left empty and
            // membership comes from a01 and H12Dept alone. A real plan takes H2105 from the
            // H21Dept row with that h2101; if that row is absent, no H24 rows are created.
            if (H2101 == "-1")
            {
                strSQL = string.Format(
@"insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  (select '{0}',{2},'',a01.a0188,a01.a0191,a01.Dept_Code,'',H12Dept.KpiWeight,H12Dept.WorkWeight from a01, H12Dept where {1} and H12Dept.ID={2} ) 
", H2101, condition, H12id
          );
            }
            else
            {
                strSQL = string.Format(
                    @"insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  (select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12Dept.KpiWeight,H12Dept.WorkWeight from a01 ,H21Dept c, H12Dept where  c.h2101='{0}' and {1} and H12Dept.ID={2} ) 
", H2101, condition, H12id
                    );
            }

            // Each h08 row for a matching person whose h0402 is one of the scheme's H13Dept
            // relationships becomes an H26 tester row with State '0'.
            strSQL +=
                string.Format(
@"insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State) 
  (select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0' from  a01,h08 c where a01.a0188=c.mainid and c.h0402 in (select h0402 from H13Dept where bm0000='{3}') and {1}) "
, H2101, condition, H12id, BM0000
                );

            // This uses the same UNION split as InsertTestObj, but non-leaf codes accept only
            // h1702 '01' or '03', without '04'.
            strSQL +=
          string.Format(
@"insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) 
  (select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   
                    from H17 a, a01,h08  
                    where a.endmark ='0' and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                    and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')
                    and h1702 in ('01','03') and {2} 
					and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
					union  
				select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402   
                    from H17 a, a01,h08  
                    where a.endmark ='0' and len(a.bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                    and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')
                    and h1702 in ('01','03') and {2}
 and exists (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like a.BM0000+'%' )
) 
"
, H2101, H12id, condition, BM0000
         );

            // Leaf assignments accept only h1702 '01'. The second select joins H13_H17 directly,
            // so a relationship with entries receives exactly its listed codes that are endmark
            // '1' leaves with h1702 '01'. The h29 powers and the h30 copy of every indicator
            // longer than four characters under the prefix are appended in the same expression.
            strSQL +=
                      string.Format(
@"insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402) 
  (select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
                      from H17 a, a01,h08  
                      where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
                      and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')
                      and h1702 ='01' and {2} 
                      and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
						union 
					select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
                      from H17 a, a01,h08,H13_H17 
                      where a.endmark ='1' and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188 
                      and h08.h0402 in (select h0402 from H13Dept where bm0000='{3}')
                      and h1702 ='01' and {2} 
 and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402 	
						) 
						"
, H2101, H12id, condition, BM0000
            )
                + string.Format(
@"insert into h29(H2101,H12id,A0188,H0402,H2903) 
(select '{0}','{1}',a01.a0188,c.h0402,c.power 
 from  a01,H13Dept  c where  ( select id from H12Dept where c.BM0000=bm0000)='{1}' and {2})
", H2101, H12id, condition
                )
                + string.Format(
@"insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)  
   (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702  
                      from H17 a, a01  
                      where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) 
                      and {2} ) 
", H2101, H12id, condition, BM0000
                );

            // H43 follows the H24 pattern: a staged batch skips H21Dept, and a real plan needs an
            // H21Dept row with that h2101.
            if (H2101 == "-1")
            {
                strSQL += string.Format(
@"insert into H43 (H2101,H12id,A0188) 
(select '{0}',{2},a01.a0188 
 from a01 where  {1} ) 
", H2101, condition, H12id
                );
            }
            else
            {
                strSQL += string.Format(
@"insert into H43 (H2101,H12id,A0188) 
(select '{0}',{2},a01.a0188 
 from a01 ,H21Dept c where  c.h2101='{0}' and {1} ) 
", H2101, condition, H12id
                );
            }




            // H40 receives the leaf indicators with h1702 '02' for each matching person, stored in
            // H4002.
            strSQL += string.Format(
        @"insert into H40 (H2101,H12id,H4002,BM0000) 
  (select '{0}',{1},a01.a0188,a.BM0000 from a01 ,H17 a where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) and h1702 ='02' and {2} ) 
", H2101, H12id, condition, BM0000
        );

            // H48 copies every H18 row whose BM0000 starts with the scheme prefix (LIKE
            // 'prefix%'), including MaxValue and MinValue, for each matching person. Unlike the
            // H17 filters there is no length test, so a row whose code equals the prefix also
            // qualifies.
            strSQL += " insert into H48 (H2101,H12id,A0188,BM0000,H4803,MaxValue,MinValue,H4804,H15id,H4805)  " +
" select " + H2101 + "," + H12id + ",A01.A0188,H18.BM0000,H18.H1803,H18.MaxValue,H18.MinValue,H18.H1804,H18.H15id,H18.H1805 from A01,H18 " +
" where " + condition + " and H18.BM0000 like '" + BM0000 + "%' ";

            // H49 records the narrowed relationship-to-indicator list for each person.
            // Relationships with H13_H17 entries contribute their H17BM0000 codes. The scheme's
            // other H13Dept relationships contribute every H17 leaf (EndMark 1) with H1702 '01'
            // under the prefix. For example, R1 listed with one code gets one row, and unlisted R2
            // gets all such leaves. InsertTester4PublishedCase reads this list later.
            strSQL += "  insert into H49 (H2101,H12id,A0188,H0402,BM0000) " +
" select " + H2101 + "," + H12id + ",A01.A0188,H13_H17.H0402,H13_H17.H17BM0000 from A01,H13_H17 " +
" where " + condition + " and H13_H17.BM0000='" + BM0000 + "' " +
" union " +
" select " + H2101 + "," + H12id + ",A01.A0188,H13Dept.H0402,H17.BM0000 from A01,H13Dept,H17 " +
" where substring(H17.BM0000,1,4)='" + BM0000 + "' and H17.EndMark=1 and H17.H1702='01' " +
" and H13Dept.BM0000='" + BM0000 + "' and H13Dept.H0402 not in (select H0402 from H13_H17 where BM0000='" + BM0000 + "') " +
" and " + condition;

            // SPResult defaults to 0 and becomes 2 unless SelfEdit is "1" and the batch is staged.
            // Traced cases: SelfEdit "1" with H2101 "-1" gives 0; SelfEdit "1" with H2101 "15"
            // gives 2; SelfEdit "0" gives 2.
            string tmpSPResult = "0";
            // With SelfEdit "1" and staging, persons start at SPResult 0. GenPaper4PublishedCase's
            // "1" branch leaves them under -1 until their H12Check row reaches 2.
            if (SelfEdit == "1")
            {
                if (H2101 != "-1")
                {
                    tmpSPResult = "2"; //更新时，如果允许部门自主设计则默认最终定稿
                }
                // Writes one H12Check row per a01 row matching condition. H2101 and H12id are
                // unquoted, so the staging ID goes in as the number -1.
                strSQL += " insert into H12Check (H2101,H12id,A0188,SPResult) " +
                  " select " + H2101 + "," + H12id + ",A01.A0188," + tmpSPResult + " from A01 where " + condition;
            }
            else
            {
                tmpSPResult = "2"; //不允许部门自主设计则默认最终定稿
                strSQL += " insert into H12Check (H2101,H12id,A0188,SPResult) " +
                    " select " + H2101 + "," + H12id + ",A01.A0188," + tmpSPResult + " from A01 where " + condition;
            }
            return strSQL;
        }
        #endregion
        #region 插入工作计划人名单

        /// <summary>
        /// 向工作计划表H26Dept里插入对象记录
        /// </summary>
        /// <param name="H2101">考核计划ID</param>
        /// <param name="H12id">参评对象ID</param>
        /// <param name="condition">生成条件</param>
        /// <returns></returns>
        public static string AddWorkPlanObject(string H2101, string H12id, string condition, PerTargetEnum objType, string strGenPaperType)
        {
            // "02" sends the work to the stored procedure AddWorkPlanObjectCustomerDept. condition
            // is embedded there as a string literal, so its single quotes are doubled:
            // a01.Dept_Code='01' becomes 'a01.Dept_Code=''01'''. objType is passed as its integer
            // value. GenWorkPlanObject passes an empty strGenPaperType, so its calls reach the
            // inline branches below.
            if (strGenPaperType == "02")
            {
                return string.Format(" exec AddWorkPlanObjectCustomerDept {0},{1},'{2}',{3};", H2101, H12id, condition.Replace("'", "''"),(int)objType);
            }
            // The inline branches wrap condition in parentheses so that an OR inside it keeps its
            // grouping with the other filters. Variable and temp-table names carry H2101 and H12id
            // as suffixes, such as @DefaultLines_15_7, so batches for different plan-scheme pairs
            // can be joined without duplicate declarations.
            if (objType == PerTargetEnum.YuanGong)
            {
                // The person branch works in three steps. First it adds a WorkMainDept header for
                // each matching person who has no header for this H2101 under any scheme. Next it
                // adds WorkH26Dept reviewer rows, joining each header with H13Dept rows that have
                // a PlanResultColName and at least one of four flags. Each check column is 0 when
                // its flag is 1 and 9 otherwise. The LEFT JOIN keeps relationships with no H08
                // link, leaving A0188_2 NULL. Finally, each of the plan's headers that has no
                // details gets numbered WorkDetailDept rows; DefaultLines 3 gives OrderNo 1, 2 and
                // 3.
                return string.Format(
              @"INSERT INTO dbo.WorkMainDept( H2101,A0188,Status,OverWeight,BelowWeight,H12id,ZBType,WorkPlanSumType,ShowPartSum,PartViewControl)
 SELECT {0},A01.A0188,'00',H12Dept.OverWeight,H12Dept.BelowWeight,H12Dept.id,H12Dept.ZBType,H12Dept.WorkPlanSumType,H12Dept.ShowPartSum,H12Dept.PartViewControl FROM H12Dept,A01 WHERE H12Dept.id ={1} AND ({2}) AND Not Exists(select 1 from WorkMainDept where H2101={0} and A0188=A01.A0188)
 INSERT INTO dbo.WorkH26Dept(H2101,H12ID,A0188,A0188_2,H0402,Power,OrderCode,PlanCheck,InterviewCheck,GradeConFirmCheck,ResultCheck,WorkMain_ID)
 SELECT {0}, T1.id,T1.A0188,H08.ASID,H13Dept.H0402,H13Dept.Power,H13Dept.H0407,
          Case when H13Dept.IsPlan=1 then 0 else 9 end,Case when H13Dept.NeedInterview=1 then 0 else 9 end,            Case when H13Dept.NeedConfirmPlanGrade=1 then 0 else 9 end, Case when H13Dept.IsPlanScore=1 then 0 else 9 end,
          WorkMainDept.ID
    FROM (SELECT H12Dept.id,H12Dept.BM0000,A01.A0188 FROM A01, H12Dept 
                   WHERE H12Dept.id ={1} AND ({2}) AND Not Exists(select 1 from WorkH26Dept where H2101={0} and A0188=A01.A0188)) AS T1
    INNER JOIN WorkMainDept on WorkMainDept.H2101={0} and T1.ID=WorkMainDept.H12ID and T1.A0188 = WorkMainDept.A0188
    INNER JOIN H13Dept ON T1.BM0000 = H13Dept.BM0000 AND (H13Dept.IsPlan=1 OR H13Dept.IsPlanScore=1 OR H13Dept.NeedInterview=1 OR H13Dept.NeedConfirmPlanGrade=1) AND isnull(H13Dept.PlanResultColName,'')<>''
    LEFT JOIN H08 ON H13Dept.H0402 = H08.H0402 AND H08.MAINID = T1.A0188
 DECLARE @DefaultLines_{0}_{1} INT 
SELECT @DefaultLines_{0}_{1}=isnull(DefaultLines,0) from H12Dept where id = {1} 
CREATE TABLE #OrderNo_{0}_{1}(OrderNo int) 
DECLARE @i_{0}_{1} INT 
SET @i_{0}_{1}=1 
WHILE(@i_{0}_{1} <= @DefaultLines_{0}_{1}) 
BEGIN 
	INSERT INTO #OrderNo_{0}_{1} values(@i_{0}_{1}) 
	set @i_{0}_{1}=@i_{0}_{1}+1 
END 
INSERT INTO WorkDetailDept(OrderNo, WorkMain_ID, H2101, A0188) 
SELECT #OrderNo_{0}_{1}.OrderNo, WorkMainDept.ID, WorkMainDept.H2101, WorkMainDept.A0188 from WorkMainDept,#OrderNo_{0}_{1} where WorkMainDept.H2101= {0} 
		and not exists(select 1 from WorkDetailDept where WorkMain_ID=WorkMainDept.ID); 
"
    , H2101, H12id, condition);
            }
            else
            {
                // In the department branch, headers come from B01 departments linked through
                // H13Dept relationships whose H04Dept row has IsDeptWorkPlan 1 and whose H09Dept
                // row names the department; MainId is written as A0188. Departments that already
                // have a header for this plan are skipped. Reviewer rows have no
                // grade-confirmation check, and detail rows are limited to headers of this H12Id.
                // A DefaultLines of 0 or NULL skips the loop and adds no detail rows.
                return string.Format(
              @"INSERT INTO dbo.WorkMainDept( H2101,A0188,Dept_Code,Status,OverWeight,BelowWeight,H12id,ZBType,WorkPlanSumType,ShowPartSum,PartViewControl)
 SELECT {0},H09Dept.MainId,B01.Dept_Code,'00',H12Dept.OverWeight,H12Dept.BelowWeight,H12Dept.id,H12Dept.ZBType,H12Dept.WorkPlanSumType,H12Dept.ShowPartSum,H12Dept.PartViewControl
 FROM H12Dept,B01,H13Dept,H04Dept,H09Dept
 WHERE H12Dept.id ={1} AND ({2})
 And H13Dept.BM0000=H12Dept.BM0000 
 And H04Dept.H0402=H13Dept.H0402 And H04Dept.IsDeptWorkPlan = 1
 And H09Dept.H0402=H04Dept.H0402 And H09Dept.ASDEPT_CODE=B01.DEPT_CODE
 AND Not Exists(select 1 from WorkMainDept where H2101={0} and Dept_Code=B01.Dept_Code)
 INSERT INTO dbo.WorkH26Dept(H2101,H12ID,Dept_Code,A0188_2,H0402,Power,OrderCode,PlanCheck,InterviewCheck,ResultCheck,WorkMain_ID)
 SELECT {0}, T1.id,T1.Dept_Code,H09Dept.MAINID,H13Dept.H0402,H13Dept.Power,H13Dept.H0407,
          Case when H13Dept.IsPlan=1 then 0 else 9 end,Case when H13Dept.NeedInterview=1 then 0 else 9 end, Case when H13Dept.IsPlanScore=1 then 0 else 9 end,
          WorkMainDept.ID
    FROM (SELECT H12Dept.id,H12Dept.BM0000,B01.Dept_Code FROM B01, H12Dept 
                   WHERE H12Dept.id ={1} AND ({2}) AND Not Exists(select 1 from WorkH26Dept where H2101={0} and Dept_Code=B01.Dept_Code)) AS T1
    INNER JOIN WorkMainDept on WorkMainDept.H2101={0} and T1.ID=WorkMainDept.H12ID and T1.Dept_Code = WorkMainDept.Dept_Code
    INNER JOIN H13Dept ON T1.BM0000 = H13Dept.BM0000 AND (H13Dept.IsPlan=1 OR H13Dept.IsPlanScore=1 OR H13Dept.NeedInterview=1) AND isnull(H13Dept.PlanResultColName,'')<>''
    LEFT JOIN H09Dept ON H13Dept.H0402 = H09Dept.H0402 AND H09Dept.ASDept_Code = T1.Dept_Code
 DECLARE @DefaultLines_{0}_{1} INT 
SELECT @DefaultLines_{0}_{1}=isnull(DefaultLines,0) from H12Dept where id = {1} 
CREATE TABLE #OrderNo_{0}_{1}(OrderNo int) 
DECLARE @i_{0}_{1} INT 
SET @i_{0}_{1}=1 
WHILE(@i_{0}_{1} <= @DefaultLines_{0}_{1}) 
BEGIN 
	INSERT INTO #OrderNo_{0}_{1} values(@i_{0}_{1}) 
	set @i_{0}_{1}=@i_{0}_{1}+1 
END 
INSERT INTO WorkDetailDept(OrderNo, WorkMain_ID, H2101, Dept_Code) 
SELECT #OrderNo_{0}_{1}.OrderNo, WorkMainDept.ID, WorkMainDept.H2101, WorkMainDept.Dept_Code from WorkMainDept,#OrderNo_{0}_{1} where WorkMainDept.H2101={0} And WorkMainDept.H12Id={1} 
		and not exists(select 1 from WorkDetailDept where WorkMain_ID=WorkMainDept.ID); 
"
    , H2101, H12id, condition);
            }
        }

        #endregion

        #endregion

        #region 生成工作计划人名单

        /// <summary>
        /// Creates work-plan headers, reviewers and detail lines for plan planCode when WorkParas
        /// allows it. In single-scheme mode it uses the WorkParas default scheme. Otherwise it uses
        /// the plan's H22Dept schemes with IsWorkPlan '1'. A scheme that already has a WorkMainDept
        /// row for the plan is skipped, so repeat calls add no duplicate headers. Each batch runs
        /// immediately through ExecuteNonQuery.
        /// </summary>
        public static void GenWorkPlanObject(int planCode,string userId)
        {
            WorkParas paras = WorkParas.GetWorkParas();
            // When automatic creation is off, the method returns without touching the database.
            if (!paras.CanAutoAddWorkMain)
                return ;
           
            MyHRDAL.THRDAL mydata = new MyHRDAL.THRDAL();

            DataSet ds;

            string strSQL;

            // In single-scheme mode, the scheme is the H12Dept row whose BM0000 equals
            // WorkParas.DefaultSecheme. Its H14Dept.h1404 text serves as the condition predicate.
            if (!paras.IsMultiSecheme)
            {
                ds = mydata.ExecuteWithQuery("select H12Dept.id, H14Dept.h1404, H12Dept.ObjectType from WorkParas,H12Dept,H14Dept where WorkParas.DefaultSecheme=H12Dept.BM0000 and H12Dept.BM0000=H14Dept.BM0000");

                // If no default scheme matches, or the scheme has no H14Dept row, there is nothing
                // to generate.
                if (ds.Tables[0].Rows.Count == 0)
                {                    
                    return;
                }

                // Only the first returned row is used, even if the join yields several.
                strSQL = string.Format("SELECT count(*) FROM WorkMainDept WHERE H2101={0} and H12Id={1}", planCode, ds.Tables[0].Rows[0]["id"]);
               
                // An existing header for this plan and scheme stops generation, so a repeated call
                // does nothing.
                if (Convert.ToInt32(mydata.ExecuteScalar(strSQL))>0)
                {
                    return;
                }

                // ObjectType "02" selects PerTargetEnum.YuanGong and every other value selects
                // BuMen. The empty strGenPaperType makes AddWorkPlanObject build inline SQL rather
                // than calling the stored procedure.
                if (ds.Tables[0].Rows[0]["ObjectType"].ToString() == "02")
                {
                    strSQL = PaperFun.AddWorkPlanObject(planCode.ToString(), ds.Tables[0].Rows[0]["id"].ToString(), ds.Tables[0].Rows[0]["H1404"].ToString(), PerTargetEnum.YuanGong,"");
                }
                else
                {
                    strSQL = PaperFun.AddWorkPlanObject(planCode.ToString(), ds.Tables[0].Rows[0]["id"].ToString(), ds.Tables[0].Rows[0]["H1404"].ToString(), PerTargetEnum.BuMen,"");
                }

                mydata.ExecuteNonQuery(strSQL);

                return;
                
            }
            //生成方案
            strSQL = "select H21Dept.H2101, H21Dept.H2102, H21Dept.H2103, H12Dept.id, H14Dept.h1404,H12Dept.ObjectType from H21Dept,H22Dept,H12Dept,H14Dept where H21Dept.H2101=" + planCode.ToString() +
              " and H21Dept.H2101=H22Dept.H2101 and H22Dept.H12id=H12Dept.id and H12Dept.IsWorkPlan='1' and H12Dept.BM0000=H14Dept.BM0000";
            // PlanControl further limits schemes to H22Dept rows with H2203 '03'. Without it,
            // every IsWorkPlan '1' scheme of the plan that has an H14Dept row is processed.
            if (paras.PlanControl)
            {
                strSQL += " and H22Dept.H2203='03'";
            }

            ds = mydata.ExecuteWithQuery(strSQL);

            // Schemes are handled one at a time. Each is checked and executed separately, so rows
            // written for earlier schemes already exist when a later one is processed.
            foreach (DataRowView dr in ds.Tables[0].DefaultView)
            {
                // dr["Id"] and dr["H1404"] resolve the columns selected as "id" and "h1404"
                // because DataRowView column lookup ignores case by default.
                strSQL = string.Format("SELECT count(*) FROM WorkMainDept WHERE H2101={0} and H12Id={1}", planCode, dr["Id"]);
                // This mirrors the single-scheme test: a scheme with no header for this plan gets
                // one generated.
                if (Convert.ToInt32(mydata.ExecuteScalar(strSQL)) <= 0)
                {
                    // Same ObjectType mapping as the single-scheme path: "02" gives YuanGong and
                    // anything else gives BuMen.
                    if (dr["ObjectType"].ToString() == "02")
                    {
                        strSQL = PaperFun.AddWorkPlanObject(planCode.ToString(), dr["id"].ToString(), dr["H1404"].ToString(), PerTargetEnum.YuanGong,"");
                    }
                    else
                    {
                        strSQL = PaperFun.AddWorkPlanObject(planCode.ToString(), dr["id"].ToString(), dr["H1404"].ToString(), PerTargetEnum.BuMen,"");
                    }

                    // Execution happens inside the loop, so the header count for the next scheme
                    // already sees the rows written here.
                    mydata.ExecuteNonQuery(strSQL);
                }
            }
        }

        #endregion
    }
}
