/*
 * Loads code tables into BMTableFunc objects, one per row, with Bm, Mc, ParentBm, Pym and EndMark
 * taken from the code, name, parent code, pinyin code and end mark columns. Each query method
 * checks the table name and builds a SELECT. It may add a permission condition from HrUserFun for
 * the given user. It then runs the query through THRDAL and copies every row of the first result
 * table. GetHasRightDeptAndParent works only on the department table B01: it keeps the departments
 * the user may see and adds their missing ancestors, and GetHasRightDept flattens that set into a
 * sorted list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MyHRDAL;
using System.Data;
using TelleLia.Pub;


namespace TelleLia.Rpt
{
   [Serializable]
    public class BMTableFunc
    {
       /// <summary>
       /// Passes only non-empty names made of ASCII letters, digits, underscores and dots. The name
       /// is concatenated straight into SQL by the query methods, which return an empty array when
       /// this check fails.
       /// </summary>
       private static bool IsSafeTableName(string tableName)
       {
           return !string.IsNullOrEmpty(tableName) && Regex.IsMatch(tableName, @"^[A-Za-z0-9_\.]+$");
       }

       /// <summary>
       /// Returns rows of TableName limited by the user's employee permission condition, with the
       /// column name A0191 in that condition rewritten to BM0000. Returns an empty array for a
       /// rejected name or when the query yields no DataSet.
       /// </summary>
       public static BMTableFunc[] GetEmpType(string TableName,int AUserID)
       {
           

           BMTableFunc[] bm = new BMTableFunc[0];
           if (!IsSafeTableName(TableName))
               return bm;
           THRDAL dal = new THRDAL();
           string sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName + " where " + new HrUserFun(AUserID,THRDAL.GetConnectString2()).GetEmployeePermission(string.Empty).Replace("A0191", "BM0000");

           DataSet ds = dal.ExecuteWithQuery(sql);




           if (ds != null)
           {
               // The array is sized from the first table's default view, so each row fills the
               // slot at index i; zero rows give an empty array.
               bm = new BMTableFunc[ds.Tables[0].DefaultView.Count];
               int i = 0;
               foreach (DataRowView drv in ds.Tables[0].DefaultView)
               {
                   BMTableFunc bmf = new BMTableFunc();
                   // A null column leaves its field at the default: an empty string for text
                   // fields and 1 for EndMark.
                   if (drv["BM0000"] != Convert.DBNull)
                   { bmf.Bm = drv["BM0000"].ToString(); }
                   if (drv["MC0000"] != Convert.DBNull)
                   { bmf.Mc = drv["MC0000"].ToString(); }
                   if (drv["PARENTBM"] != Convert.DBNull)
                   { bmf.ParentBm = drv["PARENTBM"].ToString(); }
                   // B01 is matched case-insensitively through ToUpper, and for it PYDM is never
                   // read.
                   if (TableName.ToUpper() != "B01" && drv["PYDM"] != Convert.DBNull)
                   { bmf.Pym = drv["PYDM"].ToString(); }//增加拼音代码
                   // int.Parse throws a FormatException on non-integer ENDMARK text, which ends
                   // the whole call.
                   if (drv["ENDMARK"] != Convert.DBNull)
                   { bmf.EndMark = int.Parse(drv["ENDMARK"].ToString()); }
                   bm[i] = bmf;
                   i++;
               }
           }
           return bm;
       }

       /// <summary>
       /// Reads every row of TableName with no permission condition. For B01, Dept_Code, Content
       /// and ParentCode are aliased to the shared column names so one copying loop serves both
       /// table layouts.
       /// </summary>
       public static BMTableFunc[] GetBmList(string TableName)
       {
           BMTableFunc[] bm=new BMTableFunc[0];
           if (!IsSafeTableName(TableName))
               return bm;
           THRDAL dal=new THRDAL();
           string sql;
           if (TableName.ToUpper() == "B01")
           {
               sql = "select Dept_Code as BM0000,Content as MC0000,PARENTCode as PARENTBM,ENDMARK from B01 ";
           }
           else
           {
               sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName;
           }
           DataSet ds = dal.ExecuteWithQuery(sql);
           if (ds != null)
           {
               bm = new BMTableFunc[ds.Tables[0].DefaultView.Count];
               int i=0;
               foreach (DataRowView drv in ds.Tables[0].DefaultView)
               {
                   BMTableFunc bmf = new BMTableFunc();
                   if (drv["BM0000"] != Convert.DBNull)
                   { bmf.Bm = drv["BM0000"].ToString(); }
                   if (drv["MC0000"] != Convert.DBNull)
                   { bmf.Mc = drv["MC0000"].ToString(); }
                   if (drv["PARENTBM"] != Convert.DBNull)
                   { bmf.ParentBm = drv["PARENTBM"].ToString(); }
                   // The B01 query selects no PYDM column, so the name test must come before the
                   // column access; reading PYDM on a B01 row would throw.
                   if (TableName.ToUpper() != "B01" && drv["PYDM"] != Convert.DBNull)
                   { bmf.Pym = drv["PYDM"].ToString(); }//增加拼音代码

                   if (drv["ENDMARK"] != Convert.DBNull)
                   { bmf.EndMark = int.Parse(drv["ENDMARK"].ToString()); }
                   bm[i] = bmf;
                   i++;
               }
           }
           return bm;
       }
       /// <summary>
       /// Like the one-argument overload, but B01 and BM_KK are limited by the user's permissions.
       /// A user id of -99 or an empty permission string means no WHERE clause; other tables are
       /// always read in full.
       /// </summary>
       public static BMTableFunc[] GetBmList(string TableName, int AUserID)
       {
           BMTableFunc[] bm = new BMTableFunc[0];
           if (!IsSafeTableName(TableName))
               return bm;
           THRDAL dal = new THRDAL();
           string sql;
		   if (TableName.ToUpper() == "B01")
		   {
			   if (AUserID == -99)
			   {
				   sql = "select Dept_Code as BM0000,Content as MC0000,PARENTCode as PARENTBM,ENDMARK from B01 ";
			   }
			   else
			   {
				   // B01 uses the department condition unchanged, while BM_KK below uses the
				   // employee condition with A0191 rewritten to BM0000.
				   string permit = new HrUserFun(AUserID, THRDAL.GetConnectString2()).GetDeptPermission(string.Empty);
				   if (permit == string.Empty)
				   {
					   sql = "select Dept_Code as BM0000,Content as MC0000,PARENTCode as PARENTBM,ENDMARK from B01 ";
				   }
				   else
				   {
					   sql = "select Dept_Code as BM0000,Content as MC0000,PARENTCode as PARENTBM,ENDMARK from B01 where " + permit;
				   }
			   }
		   }
		   else if (TableName.ToUpper() == "BM_KK")
		   {
			   if (AUserID == -99)
			   {
				   sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName;
			   }
			   else
			   {
				   string permit = new HrUserFun(AUserID, THRDAL.GetConnectString2()).GetEmployeePermission(string.Empty);
				   if (permit == string.Empty)
				   {
					   sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName;
				   }
				   else
				   {
					   sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName + " where " + permit.Replace("A0191", "BM0000");
				   }
			   }
		   }
		   else
		   {
			   sql = "select BM0000,MC0000,PARENTBM,PYDM,ENDMARK from " + TableName;
		   }
           DataSet ds = dal.ExecuteWithQuery(sql);
           if (ds != null)
           {
               bm = new BMTableFunc[ds.Tables[0].DefaultView.Count];
               int i = 0;
               foreach (DataRowView drv in ds.Tables[0].DefaultView)
               {
                   BMTableFunc bmf = new BMTableFunc();
                   if (drv["BM0000"] != Convert.DBNull)
                   { bmf.Bm = drv["BM0000"].ToString(); }
                   if (drv["MC0000"] != Convert.DBNull)
                   { bmf.Mc = drv["MC0000"].ToString(); }
                   if (drv["PARENTBM"] != Convert.DBNull)
                   { bmf.ParentBm = drv["PARENTBM"].ToString(); }
                   if (TableName.ToUpper() != "B01" && drv["PYDM"] != Convert.DBNull)
                   { bmf.Pym = drv["PYDM"].ToString(); }//增加拼音代码

                   if (drv["ENDMARK"] != Convert.DBNull)
                   { bmf.EndMark = int.Parse(drv["ENDMARK"].ToString()); }
                   bm[i] = bmf;
                   i++;
               }
           }
           return bm;
       }
       /// <summary>
       /// Lists the permitted departments and their added ancestors ordered by Dept_Code, copying
       /// only code and name; ParentBm stays empty and EndMark stays 1.
       /// </summary>
       public static List<BMTableFunc> GetHasRightDept(string TableName, int AUserID)
       {
           List<BMTableFunc> lstBm = new List<BMTableFunc>();
           DataView dvData = new DataView(GetHasRightDeptAndParent(TableName, AUserID).Tables[0]);
           dvData.Sort = "Dept_Code";
           foreach (DataRowView drv in dvData)
           {
               BMTableFunc bm = new BMTableFunc()
               {
                   Bm = drv["Dept_Code"].ToString(),
                   Mc = drv["Content"].ToString()
               };
               lstBm.Add(bm);
           }
           return lstBm;
       }
       /// <summary>
       /// Builds a table of the user's permitted B01 departments plus any ancestors they lack.
       /// dsDept holds all departments, dsDept2 the permitted ones and dsDept3 the result.
       /// </summary>
       public static DataSet GetHasRightDeptAndParent(string TableName, int AUserID)
       {
           DataSet dsDept = new THRDAL().ExecuteWithQuery("select Dept_Code,Content,ParentCode,ContentEnus,ContentZhtw,ContentOtherLanguage from B01 order by dept_code");
           HrUserFun hrUserFun = new HrUserFun(AUserID);
           // Copy followed by Clear leaves an empty table with the same schema to receive the
           // permitted rows.
           DataSet dsDept2 = dsDept.Copy();
           dsDept2.Tables[0].Rows.Clear();
           //有权限的部门集合
           dsDept.Tables[0].DefaultView.RowFilter = hrUserFun.GetDeptPermission(string.Empty);
           foreach (DataRowView drv in dsDept.Tables[0].DefaultView)
           {
               DataRow cdr = dsDept2.Tables[0].NewRow();
               cdr["DEPT_CODE"] = drv["Dept_Code"].ToString();
               cdr["CONTENT"] = drv["Content"].ToString();
               cdr["CONTENTEnus"] = drv["CONTENTEnus"].ToString();
               cdr["CONTENTZhtw"] = drv["CONTENTZhtw"].ToString();
               cdr["CONTENTOtherLanguage"] = drv["CONTENTOtherLanguage"].ToString();
               cdr["PARENTCODE"] = drv["ParentCode"].ToString();
               dsDept2.Tables[0].Rows.Add(cdr);
           }
           dsDept.Tables[0].DefaultView.RowFilter = "1=1";
           // Primary keys on DEPT_CODE let Rows.Find look departments up by code; setting them
           // requires unique codes.
           DataColumn[] pki = { dsDept.Tables[0].Columns["DEPT_CODE"] };
           dsDept.Tables[0].PrimaryKey = pki;
           DataColumn[] pki1 = { dsDept2.Tables[0].Columns["DEPT_CODE"] };
           dsDept2.Tables[0].PrimaryKey = pki1;

           // dsDept3 starts with the permitted rows, so each upward walk stops at the first code
           // already present and a shared ancestor is added once.
           DataSet dsDept3 = dsDept2.Copy();
           DataColumn[] pkiParent = { dsDept3.Tables[0].Columns["DEPT_CODE"] };
           dsDept3.Tables[0].PrimaryKey = pkiParent;
           string parentCode = string.Empty;
           for (int i = 0; i < dsDept2.Tables[0].Rows.Count; i++)
           {
               // Example: permitted 010203 has parent 0102, whose parent 01 has parent ROOT. If
               // neither is present, 0102 and then 01 are copied from dsDept, and the walk ends at
               // ROOT, compared case-insensitively.
               parentCode = dsDept2.Tables[0].Rows[i]["PARENTCODE"].ToString();
               //补入缺少的上级部门，直到根部门或已存在的部门
               while (parentCode.ToLower() != "root" && dsDept3.Tables[0].Rows.Find(parentCode) == null)
               {
                   DataRow cdr = dsDept3.Tables[0].NewRow();
                   cdr["DEPT_CODE"] = dsDept.Tables[0].Rows.Find(parentCode)["DEPT_CODE"].ToString();
                   cdr["CONTENT"] = dsDept.Tables[0].Rows.Find(parentCode)["CONTENT"].ToString();
                   cdr["CONTENTEnus"] = dsDept.Tables[0].Rows.Find(parentCode)["CONTENTEnus"].ToString();
                   cdr["CONTENTZhtw"] = dsDept.Tables[0].Rows.Find(parentCode)["CONTENTZhtw"].ToString();
                   cdr["CONTENTOtherLanguage"] = dsDept.Tables[0].Rows.Find(parentCode)["CONTENTOtherLanguage"].ToString();
                   cdr["PARENTCODE"] = dsDept.Tables[0].Rows.Find(parentCode)["PARENTCODE"].ToString();
                   dsDept3.Tables[0].Rows.Add(cdr);
                   parentCode = cdr["PARENTCODE"].ToString();
               }
           }

           return dsDept3;
       }
       /// <summary>
       /// Bm and Mc wrap the public fields FBm and FMc, so the property and the field always hold
       /// the same value.
       /// </summary>
       public string Bm
       {
           get { return this.FBm; }
           set { this.FBm = value; }
       }
       public string Mc
       {
           get { return this.FMc; }
           set { this.FMc = value; }
       }

       public string FBm = string.Empty;
       public string FMc = string.Empty;
       public string ParentBm = string.Empty;
       public int EndMark = 1;
       public string Pym = string.Empty;
    }
}
