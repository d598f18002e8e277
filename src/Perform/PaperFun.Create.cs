/*
 * Builds SQL batches, returned as text for the caller to run, that seed evaluation rows for a plan
 * code (H2101) and an H12 record. The rows are copied from the H17 items that belong to the H12
 * record's BM0000. Each public method first reads that BM0000 through THRDAL, then branches on
 * PerTargetEnum. YuanGong fills the a01/h08-based tables, and every other value fills the
 * b01/h09-based ones. The InsertTestObj overloads can instead return a single stored-procedure
 * call. GetCusName supplies extra column names that are appended to some insert column lists.
 */
using System;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Perform
{
    public partial class PaperFun
    {
        /// <summary>
        ///拟定评估人
        /// </summary>
        public static string InsertTester(string H2101, string H12id, string testObj, string A0188_2, string H0402, PerTargetEnum objType)
        {
            THRDAL dal = new THRDAL();
            // Every statement below selects H17 items by comparing the first four characters of
            // H17.BM0000 with this value, so only a four-character BM0000 on the h12 row can match
            // any item.
            string bm0000 = dal.ExecuteScalar("select BM0000 from h12 where id='" + H12id + "'").ToString();
            // Only YuanGong takes this branch; every other PerTargetEnum value falls through to
            // the H33/h34/h35 set below.
            if (objType == PerTargetEnum.YuanGong)
            {
                string returnValue = string.Empty;

                // Placeholders are reordered against the argument list: {1} is testObj and lands
                // in A0188, while {2} is H12id. For example, H2101 '5', testObj '100' and H12id
                // '7' give values('5','7','100',...). State starts at '0'.
                returnValue = string.Format(@"insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State) 
   values( '{0}','{2}','{1}','{3}','{4}','0'); 
", H2101, testObj, H12id, A0188_2, H0402);

                // Copies the non-leaf items (endmark '0') under the scheme into h27 for this
                // evaluator pair. len(bm0000)>4 leaves out the four-character root itself, so for
                // BM0000 '0101' the row '010102' is copied but '0101' is not. Only h1702 values
                // '01' and '03' qualify.
                returnValue += string.Format(@"insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
  (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,'{5}'  
   from H17 a    
   where a.endmark ='0' and len(bm0000)>4 and '{4}'=substring(bm0000,1,4) 
 and h1702 in ('01','03') );
", H2101, H12id, testObj, A0188_2, bm0000, H0402);

                // When H13_H17 has any row for this BM0000 and H0402, h28 gets only the leaf items
                // listed there; otherwise every leaf item with h1702 '01' is copied. Either way,
                // exactly one h28 insert is appended.
                if (Convert.ToInt32(dal.ExecuteScalar("SELECT COUNT(1) FROM H13_H17 WHERE BM0000='" + bm0000 + "' AND H0402='" + H0402 + "'")) > 0)
                {
                    //自选项
                    returnValue += string.Format(@"  insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}'
    from H17 a                      
    where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) and h1702 ='01'
        and BM0000 IN (SELECT H17BM0000 FROM H13_H17 WHERE BM0000='{4}' AND H0402='{5}'));"
                    , H2101, H12id, testObj, A0188_2, bm0000, H0402);
                }
                else
                {
                    returnValue += string.Format(@" insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}'
    from H17 a                      
    where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) and h1702 ='01' );", H2101, H12id, testObj, A0188_2, bm0000, H0402);
                }

                // The batch holds three semicolon-terminated statements for the caller to execute
                // together.
                return returnValue;
            }
            else
            {
                // Non-YuanGong objects use the same placeholder reordering, so testObj goes into
                // Dept_code and A0188_2 into A0188. Unlike the YuanGong branch, h35 here is not
                // narrowed by H13_H17.
                return string.Format(@"insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State) 
   values( '{0}','{2}','{1}','{3}','{4}','0'); 
", H2101, testObj, H12id, A0188_2, H0402) + string.Format(@"insert into h34 (H2101,H12id,Dept_Code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
   (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,'{5}'  
                      from H17 a    
                      where a.endmark ='0'  and len(bm0000)>4 and  '{4}'=substring(bm0000,1,4) 
                        and h1702 in ('01','03') );
", H2101, H12id, testObj, A0188_2, bm0000, H0402) + string.Format(@"insert into h35 (H2101,H12id,Dept_Code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,h0402)  
    (select '{0}','{1}','{2}','{3}',a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000 ,'{5}' 
                      from H17 a   
                      where a.endmark ='1'  and  '{4}'=substring(bm0000,1,4) 
and h1702 ='01' );
", H2101, H12id, testObj, A0188_2, bm0000, H0402);
            }
        }

        /// <summary>
        /// Builds the full seeding batch for every object matched by condition. condition is pasted
        /// in as a raw predicate, so it must be valid SQL against a01 (YuanGong) or b01 (otherwise)
        /// in every FROM list it joins. H12id appears unquoted in several statements, so it must
        /// also be a valid SQL literal as written.
        /// </summary>
        public static string InsertTestObj(string H2101, string H12id, string condition, PerTargetEnum objType, string strGenPaperType)
        {
            // A strGenPaperType of '02' hands the whole job to AddKPIObjectCustomer and returns
            // before any database lookup.
            if (strGenPaperType == "02")
            {
                if (THRDAL.DBType == DBType.MySql)
                {
                    // Single quotes in condition are doubled so it survives as one string literal:
                    // a01.x='A' becomes 'a01.x=''A'''. MySql needs CALL with parentheses, other
                    // databases get exec, and objType is passed as its integer value.
                    return string.Format("CALL AddKPIObjectCustomer ({0},{1},'{2}',{3});", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
                else
                {
                    return string.Format("exec AddKPIObjectCustomer {0},{1},'{2}',{3};", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
            }

            THRDAL dal = new THRDAL();
            // The scheme code read here feeds every substring and H13/H13_H17 filter in the batch
            // below.
            string bm0000 = dal.ExecuteScalar("select BM0000 from h12 where id='" + H12id + "'").ToString();
            // In h27 and h28, each pair of selects splits roles (H0402) by whether H13_H17 lists
            // choices for this BM0000. Unlisted roles get every qualifying item, and listed roles
            // get only the chosen ones. For h27 a non-leaf item is kept when it is a prefix of a
            // listed H17BM0000, so a listed '01010203' keeps '010102'. For h28 the leaf must equal
            // the listed code. UNION also drops duplicate rows.
            if (objType == PerTargetEnum.YuanGong)
            {
                // The statements run in this order: H24 (one row per matched a01 and H21 row of
                // this plan, weights from H12), H26 evaluators from h08 for the scheme's H13
                // roles, h27 and h28 items, h29 role powers, the whole h30 item tree with no
                // end-mark filter, H43, then H40 for leaf items with h1702 '02'. GetCusName's
                // result goes into both the column list and the select list of h27, so extra
                // columns line up by name. When there are no custom columns it is empty and the
                // lists are unchanged.
                return string.Format(@" insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12.KpiWeight,H12.WorkWeight from a01, H21 c, H12 where  c.h2101='{0}' and H12.ID={2} and {1};  
", H2101, condition, H12id) + string.Format(@" insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State)
   select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0'  from  a01,h08 c where a01.a0188=c.mainid 
  and c.h0402 in (select h0402 from h13 where bm0000='{3}') and {1};  
", H2101, condition, H12id, bm0000) + string.Format(@" insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402 {4}) 
     select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 {4}
      from H17 a, a01,h08
      where a.endmark ='0' and len(bm0000)>4 
      and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
	  and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
	  and h1702 in ('01','03','04') and {2} 
	  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
	  union 
	  select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 {4}
      from H17 a, a01,h08
      where a.endmark ='0' and len(a.bm0000)>4 
      and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
	  and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
	  and h1702 in ('01','03','04') and {2} and exists 
  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like CONCAT(a.BM0000,'%') ); 
", H2101, H12id, condition, bm0000, GetCusName("H27")) + string.Format(@" insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402 {4}) 
     select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 {4}
      from H17 a, a01,h08
      where a.endmark ='1' 
      and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188 
      and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
and (h1702 ='01' or h1702='04') and {2} 
      and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
	union 
	select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 {4}
      from H17 a, a01,h08,H13_H17 
      where a.endmark ='1' 
      and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188
      and h08.h0402 in (select h0402 from h13 where bm0000='{3}')
and (h1702 ='01' or h1702='04')  and {2} and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402; 
", H2101, H12id, condition, bm0000, GetCusName("H28")) + string.Format(@" insert into h29 (H2101,H12id,A0188,H0402,H2903)
  (select '{0}','{1}',a01.a0188,c.h0402,c.power 
   from  a01,H13  c where  ( select id from h12 where c.BM0000=bm0000)='{1}' and {2}); 
", H2101, H12id, condition) + string.Format(@" insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)  
     (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702 
   from H17 a, a01 
   where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) 
  and {2} ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into H43 (H2101,H12id,A0188)
  (select '{0}',{2},a01.a0188 
   from a01 ,H21 c where  c.h2101='{0}' and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H40 (H2101,H12id,H4002,BM0000)
  (select '{0}',{1},a01.a0188,a.BM0000 
   from a01 ,H17 a
   where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) 
  and h1702 ='02' 
  and {2} ); 
", H2101, H12id, condition, bm0000);

            }
            else
            {
                // The department branch mirrors the one above over b01 and h09 (joined on
                // asdept_code), writing H31, H33, h34, h35, h36, h38, H44 and H40. Its item
                // selects also require a non-null parentbm, and h1702 '04' is never included.
                return string.Format(@" insert into H31 (H2101,H12id,H2105,dept_code,h3113)
  (select '{0}','{2}',c.H2105,b01.Dept_Code,'' 
   from b01 ,H21 c where '{0}'=c.h2101 
  and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State) 
    (select '{0}','{2}',ASDept_Code,c.Mainid,c.H0402,'0' 
   from  b01,h09 c where b01.Dept_Code=c.ASDEPT_code 
  and c.h0402 in (select h0402 from h13 where bm0000='{3}') and {1}); 
", H2101, condition, H12id, bm0000) + string.Format(@" insert into h34 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402 {4}) 
     select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09.H0402 {4}
      from H17 a, b01,h09
      where a.endmark ='0' and a.parentbm is not null and len(a.bm0000)>4 
      and  '{3}'=substring(a.bm0000,1,4) and h09.asdept_code=b01.dept_code 
	  and h09.h0402 in (select h0402 from h13 where bm0000='{3}')  
	  and h1702 in ('01','03')  
	  and {2}  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
	  union 
	  select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09.H0402 {4}
      from H17 a, b01,h09
      where a.endmark ='0' and a.parentbm is not null and len(a.bm0000)>4 
      and  '{3}'=substring(a.bm0000,1,4) and h09.asdept_code=b01.dept_code 
	  and h09.h0402 in (select h0402 from h13 where bm0000='{3}')  
	  and h1702 in ('01','03')  
	  and {2}  and exists 
  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H09.H0402 and T.H17BM0000 like CONCAT(a.BM0000,'%'));  
", H2101, H12id, condition, bm0000, GetCusName("H34")) + string.Format(@" insert into h35 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402 {4}) 
     select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h09.H0402 {4}
      from H17 a, b01,h09
      where a.endmark ='1' and a.parentbm is not null 
      and  '{3}'=substring(a.bm0000,1,4) and h09.asdept_code=b01.dept_code 
	  and h09.h0402 in (select h0402 from h13 where bm0000='{3}')  
	  and h1702 ='01'  
	  and {2}  
	  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
	union 
	select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h09.H0402 {4}
      from H17 a, b01,h09,H13_H17
      where a.endmark ='1' and a.parentbm is not null 
      and  '{3}'=substring(a.bm0000,1,4) and h09.asdept_code=b01.dept_code 
	  and h09.h0402 in (select h0402 from h13 where bm0000='{3}')  
	  and h1702 ='01'  
	  and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H13_H17.H0402=H09.H0402 ; 
", H2101, H12id, condition, bm0000, GetCusName("H35")) + string.Format(@" insert into h36(H2101,H12id,dept_code,H0402,H3603)
  (select '{0}','{1}',b01.dept_code,c.h0402,c.power 
   from  b01,H13  c where ( select id from h12 where c.BM0000=bm0000)='{1}' and {2}); 
", H2101, H12id, condition) + string.Format(@" insert into h38 (H2101,H12id,Dept_code,BM0000,h3803,mc0000,ParentBM,EndMark,Grade,h3802) 
     (select '{0}','{1}',b01.dept_code,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702 
   from H17 a, b01 
   where  a.parentbm is not null and len(a.bm0000)>4 
  and  '{3}'=substring(a.bm0000,1,4) and {2} ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into H44 (H2101,H12id,dept_code)
  (select '{0}','{2}',b01.Dept_Code 
   from b01 ,H21 c where '{0}'=c.h2101 
  and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H40 (H2101,H12id,H4002,BM0000)
  (select '{0}',{1},B01.Dept_Code,a.BM0000 
   from b01 ,H17 a
   where a.endmark ='1' and  '{3}'=substring(a.bm0000,1,4) 
  and h1702 ='02' 
  and {2} ); 
", H2101, H12id, condition, bm0000);

            }
        }

        /// <summary>
        /// Builds the same batch as the overload above, except that KHDWID narrows the YuanGong h08
        /// rows (H26, h27, h28) to those whose h08.KHDWID equals it, and no GetCusName columns are
        /// added. The department branch and the '02' procedure path do not use KHDWID.
        /// </summary>
        public static string InsertTestObj(string H2101, string H12id, string condition, PerTargetEnum objType, string KHDWID, string strGenPaperType)
        {
            // This is the same procedure call as in the first overload; the returned text carries
            // no KHDWID.
            if (strGenPaperType == "02")
            {
                if (THRDAL.DBType == DBType.MySql)
                {
                    return string.Format("CALL AddKPIObjectCustomer ({0},{1},'{2}',{3});", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
                else
                {
                    return string.Format("exec AddKPIObjectCustomer {0},{1},'{2}',{3};", H2101, H12id, condition.Replace("'", "''"), (int) objType);
                }
            }

            THRDAL dal = new THRDAL();
            string bm0000 = dal.ExecuteScalar("select BM0000 from h12 where id='" + H12id + "'").ToString();
            if (objType == PerTargetEnum.YuanGong)
            {
                // H24, h29, h30, H43 and H40 still cover every a01 row matched by condition; only
                // the h08-driven tables depend on KHDWID. An object with no h08 row for that
                // KHDWID therefore gets an H24 row but no evaluators or evaluator items.
                return string.Format(@" insert into H24 (H2101,H12id,H2105,A0188,A0191,Dept_Code,h2413,KpiWeight,WorkWeight) 
  select '{0}',{2},c.H2105,a01.a0188,a01.a0191,a01.Dept_Code,'',H12.KpiWeight,H12.WorkWeight from a01, H21 c, H12 where  c.h2101='{0}' and H12.ID={2} and {1};  
", H2101, condition, H12id) + string.Format(@" insert into H26 (H2101,H12id,A0188,A0188_2,H0402,State)
   select '{0}','{2}',a01.a0188,c.ASID,c.H0402,'0'  from  a01,h08 c where a01.a0188=c.mainid
     and c.KHDWID='{4}'  
  and c.h0402 in (select h0402 from h13 where bm0000='{3}') and {1};  
", H2101, condition, H12id, bm0000, KHDWID) + string.Format(@" insert into h27 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)  
    select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
  from H17 a, a01,h08 
  where a.endmark ='0' and len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188
 and h08.KHDWID='{4}' 
 and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
 and h1702 in ('01','03','04') and {2} 
  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
union 
 select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
 from H17 a, a01,h08 
      where a.endmark ='0' and len(a.bm0000)>4 and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188
and h08.KHDWID='{4}' 
 and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
 and h1702 in ('01','03','04') and {2}
and exists 
  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H08.H0402 and T.H17BM0000 like CONCAT(a.BM0000,'%') );
", H2101, H12id, condition, bm0000, KHDWID) + string.Format(@" insert into h28 (H2101,H12id,A0188,A0188_2,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)  
    (select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
  from H17 a, a01,h08 
  where a.endmark ='1' 
  and  '{3}'=substring(bm0000,1,4) and h08.mainID=a01.a0188
and h08.KHDWID='{4}'  
 and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
and (h1702 ='01' or h1702='04') and {2}
  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
union 
 select '{0}','{1}',a01.A0188,h08.ASID,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h08.h0402 
 from H17 a, a01,h08,H13_H17 
 where a.endmark ='1' 
 and  '{3}'=substring(a.bm0000,1,4) and h08.mainID=a01.a0188
and h08.KHDWID='{4}' 
and h08.h0402 in (select h0402 from h13 where bm0000='{3}') 
and (h1702 ='01' or h1702='04') and {2}
 and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H08.H0402=H13_H17.H0402 ); 
", H2101, H12id, condition, bm0000, KHDWID) + string.Format(@" insert into h29(H2101,H12id,A0188,H0402,H2903)
  (select '{0}','{1}',a01.a0188,c.h0402,c.power 
 from  a01,H13  c where  ( select id from h12 where c.BM0000=bm0000)='{1}' and {2});
", H2101, H12id, condition) + string.Format(@" insert into h30 (H2101,H12id,A0188,BM0000,h3003,mc0000,ParentBM,EndMark,Grade,h3002)  
     (select '{0}','{1}',a01.A0188,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702 
   from H17 a, a01 
   where  len(bm0000)>4 and  '{3}'=substring(bm0000,1,4) 
  and {2} ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into H43 (H2101,H12id,A0188)
  (select '{0}',{2},a01.a0188 
 from a01 ,H21 c where  c.h2101='{0}' and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H40 (H2101,H12id,H4002,BM0000)
  (select '{0}',{1},a01.a0188,a.BM0000 
   from a01 ,H17 a
   where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) 
  and h1702 ='02' 
  and {2} ); 
", H2101, H12id, condition, bm0000);


            }
            else
            {
                // Department rows are built as in the first overload, minus the custom columns.
                return string.Format(@" insert into H31 (H2101,H12id,H2105,dept_code,h3113)
  (select '{0}','{2}',c.H2105,b01.Dept_Code,'' 
   from b01 ,H21 c where '{0}'=c.h2101 
  and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H33 (H2101,H12id,Dept_code,A0188,H0402,State) 
    (select '{0}','{2}',ASDept_Code,c.Mainid,c.H0402,'0' 
   from  b01,h09 c where  b01.Dept_Code=c.ASDEPT_code
  and c.h0402 in (select h0402 from h13 where bm0000='{3}') and {1}); 
", H2101, condition, H12id, bm0000) + string.Format(@" insert into h34 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)  
    (select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09.H0402
     from H17 a, b01,h09
 where a.endmark ='0' and a.parentbm is not null and len(bm0000)>4 
 and  '{3}'=substring(bm0000,1,4) and h09.asdept_code=b01.dept_code
 and h09.h0402 in (select h0402 from h13 where bm0000='{3}') 
   and h1702 in ('01','03')  
   and {2}  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
  union
 select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,H09.H0402
     from H17 a, b01,h09
 where a.endmark ='0' and a.parentbm is not null and len(bm0000)>4 
 and  '{3}'=substring(bm0000,1,4) and h09.asdept_code=b01.dept_code
 and h09.h0402 in (select h0402 from h13 where bm0000='{3}') 
   and h1702 in ('01','03')  
   and {2}  and exists 
  (select ID from H13_H17 T where T.BM0000='{3}' and T.H0402=H09.H0402 and T.H17BM0000 like CONCAT(a.BM0000,'%') ) ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into h35 (H2101,H12id,Dept_code,A0188,BM0000,PARENTBM,proportion,GRADE,mc0000,H0402)  
    (select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h09.H0402
     from H17 a, b01,h09
 where a.endmark ='1' and a.parentbm is not null 
 and  '{3}'=substring(bm0000,1,4) and h09.asdept_code=b01.dept_code
 and h09.h0402 in (select h0402 from h13 where bm0000='{3}') 
   and h1702 ='01'  and {2} 
  and H0402 not in (select distinct H0402 from H13_H17 where BM0000='{3}')
  union 
 select '{0}','{1}',b01.dept_code,h09.mainid,a.BM0000,a.PARENTBM,a.proportion,a.GRADE,a.mc0000,h09.H0402
     from H17 a, b01,h09,H13_H17
 where a.endmark ='1' and a.parentbm is not null 
 and  '{3}'=substring(a.bm0000,1,4) and h09.asdept_code=b01.dept_code
 and h09.h0402 in (select h0402 from h13 where bm0000='{3}') 
   and h1702 ='01'  and {2}  and H13_H17.BM0000='{3}' and a.BM0000=H13_H17.H17BM0000 and H09.H0402=H13_H17.H0402 ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into h36(H2101,H12id,dept_code,H0402,H3603)
  (select '{0}','{1}',b01.dept_code,c.h0402,c.power 
 from  b01,H13  c where ( select id from h12 where c.BM0000=bm0000)='{1}' and {2});
", H2101, H12id, condition) + string.Format(@" insert into h38 (H2101,H12id,Dept_code,BM0000,h3803,mc0000,ParentBM,EndMark,Grade,h3802) 
     (select '{0}','{1}',b01.dept_code,a.BM0000,a.proportion,a.mc0000,a.ParentBM,a.EndMark,a.Grade,h1702 
   from H17 a, b01 
   where  a.parentbm is not null and len(bm0000)>4 
  and  '{3}'=substring(bm0000,1,4) and {2} ); 
", H2101, H12id, condition, bm0000) + string.Format(@" insert into H44 (H2101,H12id,dept_code)
  (select '{0}','{2}',b01.Dept_Code 
 from b01 ,H21 c where '{0}'=c.h2101 
  and {1} ); 
", H2101, condition, H12id) + string.Format(@" insert into H40 (H2101,H12id,H4002,BM0000)
  (select '{0}',{1},B01.Dept_Code,a.BM0000 
   from b01 ,H17 a
   where a.endmark ='1' and  '{3}'=substring(bm0000,1,4) 
  and h1702 ='02' 
  and {2} ); 
", H2101, H12id, condition, bm0000);

            }
        }


        /// <summary>
        /// 获得自定义列名
        /// </summary>
        private static string GetCusName(string tableName)
        {
            string rtnValue = "";
            // Takes the columns tagged CusCol in WebColumns for tableName that are also tagged
            // CusCol for H17, so each returned name exists on both the target table and the H17
            // source the inserts read from.
            string cmdText = "SELECT ColName FROM WebColumns WHERE TableName = '" + tableName + "' AND ColTag LIKE '%CusCol%' AND ColName IN (SELECT ColName FROM WebColumns WHERE TableName = 'H17' AND ColTag LIKE '%CusCol%')";
            using (THRDAL dal = new THRDAL())
            using (DbDataReader dr = dal.ExecuteReader(cmdText))
            {
                while (dr.Read())
                {
                    // Each name gets a leading comma, ready to append after a fixed column list:
                    // Cus1 and Cus2 give ',Cus1,Cus2'. There is no ORDER BY, so the order is the
                    // reader's; callers reuse one string for both lists, which keeps them aligned.
                    rtnValue += string.Format(",{0}", dr[0]);
                }
                // When no rows match, the result is an empty string. The using blocks close the
                // reader and the THRDAL instance on return.
                return rtnValue;
            }
        }
       
    }

}
