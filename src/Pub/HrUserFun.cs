/*
 * Works out what one user may see and do, and logs users in. It builds SQL WHERE fragments that
 * limit rows by organisation unit, employee class (A0191) and per-table record rules. It answers
 * function, report, table and column rights from the role tables (WebActorAssign, WebTableAssign,
 * WebColumnAssign and others). It checks passwords or an AD server and issues WebUserId tokens.
 * The instance state is _userId, which the constructors set and Login or GetUserId overwrite.
 * DicTableColRight must be loaded by GetDicTableColPermission before any dictionary lookup.
 * Several filters are cached in the shared "BLL-Fun" cache, which CheckRightExpired clears once a
 * day unless DisableCacheRight is set. "(1=1)" means no restriction, and "(1=0)" or "(1=2)" means
 * no rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TelleLia.Authorize;
using TelleLia.Caching;
using TelleLia.DBObject;
using TelleLia.Emp;
using TelleLia.HrLog;
using MyHRDAL;

namespace TelleLia.Pub
{
    /// <summary>
    /// 用户 权限类
    /// </summary>
    public class HrUserFun
    {
        /// <summary>
        /// Only the GetDicTableColPermission overloads fill it, and each call replaces it with a
        /// new dictionary. Table rights are keyed by upper-cased table name and column rights by
        /// the column id as a decimal string. Each value is the lowest AllowEdit found, so the
        /// stronger right wins. GetColumnPermission(int) falls back to the database when it is
        /// null. GetColumnPermissionByDic and the field overload of GetColumnPermission read it
        /// without a null check, so it must be loaded first.
        /// </summary>
        public Dictionary<string, int> DicTableColRight; //字典表 <表名或列ID,权限>,1是编辑,2是查看
        private readonly string _connectString;
        /// <summary>
        /// When this is non-null, GetColumnPermission(int) resolves a column's table through an
        /// HrShareData built from it. GetTableEditPermission then reads table metadata from
        /// HrWebTables instead of querying WebTables.
        /// </summary>
        private readonly object _page;

        /// <summary>
        /// The Login overload that checks a password sets this to the password exactly as passed
        /// in, even when hasEncrypt was true.
        /// </summary>
        private string FPassWord;
        /// <summary>
        /// Holds the A0188 value that the queries in this class filter by. Login and GetUserId
        /// overwrite it as soon as the user name is found, before the self-help range check, so it
        /// stays changed even when those calls then return -1. Many methods first compare it with
        /// HrConst.IntSystemAdminCode and return an unrestricted answer for that id.
        /// </summary>
        private int _userId;
        private string _userName;

        /// <summary>
        /// Static, so every instance shares it. It holds the yyyyMMdd day on which the "BLL-Fun"
        /// cache was last cleared. It starts empty and so never matches today, which means the
        /// first CheckRightExpired call in a process always clears the cache.
        /// </summary>
        private static string _lastGenRightDate = string.Empty;
        /// <summary>
        /// When true, GetDeptPermission, GetMulOrgPermission and GetEmployeePermission compute
        /// their filter on every call instead of using the cache. GetRecordPermission and
        /// GetColumnPermissionEss use the cache whatever this flag says.
        /// </summary>
        private static bool DisableCacheRight;

        static HrUserFun()
        {
            // The static constructor runs once, before the type is first used. Only a WebParams
            // value of exactly "1" turns caching off; a missing row or any other value leaves it
            // on.
            var obj = new THRDAL().ExecuteScalar("Select ParamValue From WebParams Where ParamName='DisableCacheRight'");
            if (obj != null && obj.ToString() == "1") DisableCacheRight = true;
        }

        /// <summary>
        /// 完成某个操作的用户
        /// </summary>
        /// <param name="userID">人员的A0188值</param>
        public HrUserFun(int userID)
        {
            _userId = userID;
            // A null page sends GetColumnPermission(int) and GetTableEditPermission to the
            // database for their metadata.
            _page = null;
            _connectString = THRDAL.GetConnectString2();
        }

        /// <summary>
        /// 完成某个操作的用户
        /// </summary>
        /// <param name="userID">人员的A0188值</param>
        /// <param name="connectString"></param>
        public HrUserFun(int userID, string connectString)
        {
            _userId = userID;
            // THRDAL(_connectString) uses this connection string. Methods that create a THRDAL
            // with no argument, such as ChangePwd, Login or GetTableEditPermissionEss, do not use
            // it.
            _connectString = connectString;
            _page = null;
        }

        /// <summary>
        /// 完成某个操作的用户
        /// </summary>
        /// <param name="userID">人员的A0188值</param>
        /// <param name="aPage">所在页面的Page对象</param>
        public HrUserFun(int userID, object aPage)
        {
            _userId = userID;
            // Keeps the page object for the HrShareData and HrWebTables lookups and takes the
            // connection string from THRDAL.GetConnectString2.
            _page = aPage;
            _connectString = THRDAL.GetConnectString2();
        }

        /// <summary>
        /// 完成某个操作的用户
        /// </summary>
        /// <param name="userID">人员的A0188值</param>
        /// <param name="connectString"></param>
        /// <param name="aPage">所在页面的Page对象</param>
        public HrUserFun(int userID, string connectString, object aPage)
        {
            _userId = userID;
            _connectString = connectString;
            _page = aPage;
        }

        /// <summary>
        /// 更改口令权限
        /// </summary>
        /// <param name="strNewPassWord">新口令</param>
        /// <returns></returns>
        public bool ChangePwd(string strNewPassWord)
        {
            // Writes HrPasswordClass.EncryptCommonPassword of the new password into passwordString
            // for the row whose A0188 is _userId. The result is whatever THRDAL.ExecuteNonQuery
            // reports.
            var myCommand = new THRCommand("update A01 set passwordString =@passwordString where A0188=@A0188");
            myCommand.Parameters.AddWithValue("@passwordString", HrPasswordClass.EncryptCommonPassword(strNewPassWord));
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myDal = new THRDAL();
            return myDal.ExecuteNonQuery(myCommand);
        }

        /// <summary>
        /// Same as ChangePwd, but it writes PasswordForSelf, so this password and the one in
        /// passwordString change independently of each other.
        /// </summary>
        public bool ChangePwdSelf(string strNewPassWord)
        {
            var myCommand = new THRCommand("update A01 set PasswordForSelf =@PasswordForSelf where A0188=@A0188");
            myCommand.Parameters.AddWithValue("@PasswordForSelf", HrPasswordClass.EncryptCommonPassword(strNewPassWord));
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myDal = new THRDAL();
            return myDal.ExecuteNonQuery(myCommand);
        }

        /// <summary>
        /// 获得系统字段对象中属性colRight的值
        /// </summary>
        /// <param name="sysField">系统字段对象</param>
        public void GetColumnPermission(HrDBField sysField)
        {
            // The checks run in this order. The admin always gets 1 (edit). ColumnID -1 gets 2
            // (view only). Tables whose names start with BM_, WEB or Web get 1. Every other field
            // takes its right from DicTableColRight, which CheckFieldPermission loads before
            // calling this.
            if (_userId == HrConst.IntSystemAdminCode)
            {
                sysField.ColRight = 1;
                return;
            }
            if (sysField.ColumnID == -1)
            {
                sysField.ColRight = 2;
                return;
            }
            var tableName = sysField.TableName;
            if (tableName.StartsWith("BM_") || tableName.StartsWith("WEB") || tableName.StartsWith("Web"))
            {
                // 对目录表和系统表不控制
                sysField.ColRight = 1;
                return;
            }
            // This can store -1 when neither the table nor the column has a dictionary entry.
            sysField.ColRight = GetColumnPermissionByDic(sysField.ColumnID, tableName);
        }

        /// <summary>
        /// 获得列权限
        /// </summary>
        /// <param name="columnID">列ID</param>
        /// <returns></returns>
        public int GetColumnPermission(int columnID)
        {
            // The result is 1 for the admin, -1 when the column id is not found, and otherwise the
            // stronger (numerically lower) of the table right and the column right.
            if (_userId == HrConst.IntSystemAdminCode)
            {
                return 1;
            }
            // If any lookup throws, the empty catch lets control reach the final return, so the
            // caller gets this value as it stood at that moment.
            var colRight = -1;
            var myDal = new THRDAL(_connectString);
            try
            {
                string tableName;
                // Without a page the table name comes from WebColumns. With a page it comes from
                // the columns DataSet held by HrShareData, filtered to this column.
                if (_page == null)
                {
                    var myCommand = new THRCommand("select TableName from WebColumns where ColumnID=@ColumnID");
                    myCommand.Parameters.AddWithValue("@ColumnID", columnID);
                    var obj = myDal.ExecuteScalar(myCommand);
                    if (obj == null)
                    {
                        return colRight;
                    }
                    tableName = obj.ToString();
                }
                else
                {
                    var myShareData = new HrShareData(_page);
                    var colView = myShareData.GetColumnsDataSet().Tables[0].DefaultView;
                    // The filter text is, for example, "ColumnID=42". If no row matches, the
                    // method returns -1.
                    colView.RowFilter = "ColumnID=" + columnID;
                    if (colView.Count < 1)
                    {
                        return colRight;
                    }
                    tableName = colView[0]["TableName"].ToString();
                }
                // Only the BM_ and Web prefixes count as exempt here. A name starting with
                // upper-case WEB goes on to the permission lookup, unlike in the HrDBField
                // overload.
                if (tableName.StartsWith("BM_") || tableName.StartsWith("Web"))
                {
                    // 对目录表和系统表不控制
                    return 1;
                }
                // A loaded dictionary answers without touching the database. Otherwise two queries
                // rebuild the same table and column combination.
                if (DicTableColRight != null)
                {
                    colRight = GetColumnPermissionByDic(columnID, tableName);
                }
                else
                {
                    var tableRight = -1;
                    // The subquery keeps only role assignments of this user whose ValidLife is
                    // null or still in the future, so expired roles add nothing. min(AllowEdit)
                    // over positive values gives the strongest table right. A value of 1 (edit)
                    // ends the search at once. No row or a SQL NULL leaves tableRight at -1.
                    var myCommand = new THRCommand("select min(AllowEdit) from WebTableAssign where AllowEdit > 0 and TableName=@TableName and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
                    myCommand.Parameters.AddWithValue("@TableName", tableName);
                    myCommand.Parameters.AddWithValue("@A0188", _userId);
                    var obj = myDal.ExecuteScalar(myCommand);
                    if (obj != null && obj != DBNull.Value)
                    {
                        tableRight = (int)obj;
                        if (tableRight == 1)
                        {
                            return tableRight;
                        }
                    }
                    // This column query has no AllowEdit > 0 condition, so an assignment of 0 can
                    // come back as the column right.
                    myCommand = new THRCommand("select min(AllowEdit) from WebColumnAssign where ColumnID=@ColumnID and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
                    myCommand.Parameters.AddWithValue("@ColumnID", columnID);
                    myCommand.Parameters.AddWithValue("@A0188", _userId);
                    obj = myDal.ExecuteScalar(myCommand);
                    if (obj != null && obj != DBNull.Value)
                    {
                        colRight = (int)obj;
                    }
                    // When both rights are set, the smaller one wins; when only one is set, it is
                    // used; when neither is set, the result is -1. Example: table 2 and column 1
                    // gives 1. Table 2 and column 0 gives 0.
                    if (colRight != -1 && tableRight != -1)
                    {
                        if (colRight <= tableRight)
                            return colRight;
                        else
                            return tableRight;
                    }
                    else if (colRight == -1 && tableRight != -1)
                        return tableRight;
                    else if (colRight != -1 && tableRight == -1)
                        return colRight;
                    else
                        return -1;
                }
            }
            catch (Exception)
            {}
            finally
            {
                // The DAL is closed here on every exit from the try block, including the early
                // returns.
                myDal.Close();
            }
            return colRight;
        }

        /// <summary>
        /// Applies the same table-and-column combination as GetColumnPermission(int), reading from
        /// DicTableColRight. The table is looked up upper-cased and the column by its decimal id.
        /// Example: with {"A01":2, "57":1}, column 57 of A01 gives 1 and column 58 gives 2. A
        /// column with no entry in a table with no entry gives -1.
        /// </summary>
        public int GetColumnPermissionByDic(int columnID, string tableName)
        {
            var colRight = -1;
            var tableRight = -1;
            if (DicTableColRight.ContainsKey(tableName.ToUpper()))
            {
                tableRight = DicTableColRight[tableName.ToUpper()];
                if (tableRight == 1)
                    return 1;
            }
            if (DicTableColRight.ContainsKey(columnID.ToString()))
            {
                colRight = DicTableColRight[columnID.ToString()];
            }
            if (colRight != -1 && tableRight != -1)
            {
                if (colRight <= tableRight)
                    return colRight;
                else
                    return tableRight;
            }
            else if (colRight == -1 && tableRight != -1)
                return tableRight;
            else if (colRight != -1 && tableRight == -1)
                return colRight;
            else
                return colRight;
        }

        /// <summary>
        /// 机构权限, 20090204 变更子类不需要处理
        /// </summary>
        /// <param name="funCode">功能代码</param>
        /// <returns>机构权限过滤条件</returns>
        public string GetDeptPermission(string funCode = "")
        {
            // The cache key "1-{userId}" does not include funCode. While the entry lives, every
            // funCode for this user gets the filter built for the first one requested.
            // CheckRightExpired runs first, so a new day starts with an empty cache.
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";
            if (!DisableCacheRight)
            {
                CheckRightExpired();
                return CacheFactory.GetCacheManager().GetCache("BLL-Fun").Get(string.Format("1-{0}", _userId),
                                                                                  () => GetDeptRight(_userId, funCode));
            }
            else
            {
                // With caching turned off, the filter is rebuilt from EmpPublic on each call.
                return GetDeptRight(_userId, funCode);
            }
        }

        private string GetDeptRight(int _userId, string funCode)
        {
            // A blank or whitespace-only result from EmpPublic.FnGetDeptRightSql becomes "(1=0)",
            // which no row satisfies, so a user without organisation rights sees nothing.
            var result = EmpPublic.FnGetDeptRightSql(_userId, funCode);
            if (result.Trim().Length != 0)
            {
                return result;
            }
            return "(1=0)";
        }

        /// <summary>
        /// 多机构权限, 20090204 变更子类需要处理
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="funCode">功能代码</param>
        /// <returns>机构权限过滤条件</returns>
        public string GetMulOrgPermission(string tableName, string funCode)
        {
            // The key "1-{table}-{userId}" separates entries by table but, as in
            // GetDeptPermission, not by funCode.
            if (_userId == HrConst.IntSystemAdminCode) return "(1=1)";
            if (!DisableCacheRight)
            {
                CheckRightExpired();
                return CacheFactory.GetCacheManager().GetCache("BLL-Fun").Get(string.Format("1-{0}-{1}", tableName, _userId),
                                                                                  () => GetMulOrgRight(tableName, _userId, funCode));
            }
            else
            {
                 return GetMulOrgRight(tableName, _userId, funCode);
            }
        }
        private string GetMulOrgRight(string tableName, int _userId, string funCode)
        {
            // Follows the same blank-to-"(1=0)" rule as GetDeptRight.
            var result = EmpPublic.FnGetMulOrgRightSql(_userId, tableName, funCode);
            if (result.Trim().Length == 0)
            {
                result = "(1=0)";
            }
            return result;
        }
        

        /// <summary>
        /// 机构权限, 20090203 变更 内部直接调用GetDeptPermission(funCode)即可
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="funCode">功能代码</param>
        /// <returns>机构权限过滤条件</returns>
        public string GetDeptPermission(string tableName, string funCode)
        {
           // Only funCode is passed on, so every table gets the same cached organisation filter.
           return  GetDeptPermission(funCode);
        }

        /// <summary>
        /// 获得人员编制内控机构权限
        /// </summary>
        /// <param name="funCode">功能代码</param>
        /// <returns></returns>
        public string GetPreDeptPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";
            // This result is not cached. Each call runs the scalar SQL function
            // dbo.FnGetPerDeptRightSql with the user id and funCode, and a blank answer becomes
            // "(1=0)".
            var myCommand = new THRCommand("select dbo.FnGetPerDeptRightSql(@UserId, @FunCode)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            myCommand.Parameters.AddWithValue("@FunCode", funCode);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim().Length != 0)
            {
                return mySql;
            }
            else
            {
                return "(1=0)";
            }
        }

        /// <summary>
        /// 按职务行政序列控制的机构范围2
        /// 未授权的用户根据流程中的单位控制范围（包括下属单位）来看
        /// </summary>
        /// <param name="funCode">功能代码</param>
        public string GetDeptPermissionPostLine(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";
            // Same uncached pattern as GetPreDeptPermission, with the filter text coming from
            // dbo.FnGetDeptRightSqlPostLine.
            var myCommand = new THRCommand("select dbo.FnGetDeptRightSqlPostLine(@UserId, @FunCode)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            myCommand.Parameters.AddWithValue("@FunCode", funCode);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim().Length != 0)
            {
                return mySql;
            }
            else
            {
                return "(1=0)";
            }
        }

        /// <summary>临时方法 
        /// 按照行政职务序列控制机构权限范围
        /// 如果用户没有授权，向上走2级
        /// </summary>
        /// <param name="funCode"></param>
        public string GetDeptPermissionSequenceLine(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";
            // Same uncached pattern, with dbo.FnGetDeptRightSqlSequenceLine supplying the filter
            // text.
            var myCommand = new THRCommand("select dbo.FnGetDeptRightSqlSequenceLine(@UserId, @FunCode)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            myCommand.Parameters.AddWithValue("@FunCode", funCode);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim().Length != 0)
            {
                return mySql;
            }
            else
            {
                return "(1=0)";
            }
        }

        /// <summary>职位表过滤条件, 20090204 变更子类不需要处理 
        /// </summary>
        /// <param name="funCode">功能代码</param>
        public string GetPosPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Combines two parts. The first is the filter from dbo.FnGetBmgwRightSql, which takes
            // only the user id. The second is the BM_GW record filter, looked up under function
            // code 090101. A blank first part gives "(1=0)" and the record filter is then not
            // read.
            var myCommand = new THRCommand("select dbo.FnGetBmgwRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            var mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                // The record filter uses BM_GW-qualified column names. Removing "BM_GW." lets it
                // run against the unqualified columns of the first filter, so "(BM_GW.X=1)"
                // becomes "(X=1)". When there is no record restriction, the result ends in " and
                // 1=1".
                mySql = mySql + " and " + GetRecordPermission("BM_GW", "090101").Replace("BM_GW.", "");
            }
            return mySql;
        }

        /// <summary>
        /// 整合ZWTX表权限
        /// </summary>
        /// <param name="funCode"></param>
        /// <returns></returns>
        public string GetZWTXPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Same two-part pattern as GetPosPermission, using dbo.FnGetzwtxRightSql and the
            // BM_ZWTX record filter under code 090192.
            var myCommand = new THRCommand("select dbo.FnGetzwtxRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("BM_ZWTX",
                                                              "090192").Replace("BM_ZWTX.", "");
            }
            return mySql;
        }

        public string GetPartyPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Same two-part pattern, using dbo.FnGetBmPartyRightSql and the PARTYCODE record
            // filter under code 150101.
            var myCommand = new THRCommand("select dbo.FnGetBmPartyRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("PARTYCODE", "150101").Replace(
                    "PARTYCODE.", "");
            }
            return mySql;
        }

        public string GetPartyBMPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Differs from GetPartyPermission only in the SQL function called. The appended record
            // filter is the same PARTYCODE one.
            var myCommand = new THRCommand("select dbo.FnGetBmPartyBMRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("PARTYCODE", "150101").Replace(
                    "PARTYCODE.", "");
            }
            return mySql;
        }

        public string GetCadrePermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Same two-part pattern, using dbo.FnGetBmCadreRightSql and the CADRECODE record
            // filter under code 450101.
            var myCommand = new THRCommand("select dbo.FnGetBmCadreRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("CADRECODE", "450101").Replace(
                    "CADRECODE.", "");
            }
            return mySql;
        }

        public string GetCadreBMPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Differs from GetCadrePermission only in the SQL function called. The CADRECODE
            // record filter is the same.
            var myCommand = new THRCommand("select dbo.FnGetBmCadreBMRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("CADRECODE", "450101").Replace(
                    "CADRECODE.", "");
            }
            return mySql;
        }

        /// <summary>
        /// 栋梁权限，20090204 变更 子类不需要处理 
        /// </summary>
        /// <param name="funCode">功能代码</param>
        public string GetXuLiePermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Same two-part pattern, using dbo.FnGetBmXuLieRightSql and the BM_JJDDLB record
            // filter under code 090190.
            var myCommand = new THRCommand("select dbo.FnGetBmXuLieRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("BM_JJDDLB", "090190").Replace(
                    "BM_JJDDLB.", "");
            }
            return mySql;
        }

        public string GetXuLiePermissionForVue(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Uses the ...4Vue variant of the function and the BM_GWSEQ record filter. The
            // function code matches GetXuLiePermission, but record filters are cached per table,
            // so the two do not share a cache entry.
            var myCommand = new THRCommand("select dbo.FnGetBmXuLieRightSql4Vue(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = $"{mySql} and {GetRecordPermission("BM_GWSEQ", "090190").Replace("BM_GWSEQ.", "")}";
            }
            return mySql;
        }

        /// <summary>
        /// 调线权限，20090204 变更 子类不需要处理 
        /// </summary>
        /// <param name="funCode">功能代码</param>
        public string GetTiaoXianPermission(string funCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "(1=1)";

            // Same two-part pattern, using dbo.FnGetBmTiaoXianRightSql and the GWTXGL record
            // filter under code 090191.
            var myCommand = new THRCommand("select dbo.FnGetBmTiaoXianRightSql(@UserId)");
            myCommand.Parameters.AddWithValue("@UserId", _userId);
            var myDal = new THRDAL(_connectString);
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            if (mySql.Trim() == "")
            {
                mySql = "(1=0)";
            }
            else
            {
                mySql = mySql + " and " + GetRecordPermission("GWTXGL", "090191").Replace("GWTXGL.", "");
            }
            return mySql;
        }

        /// <summary>
        /// 人员权限，20090204 变更 子类不需要处理 
        /// </summary>
        /// <param name="funCode">功能代码</param>
        public string GetEmployeePermission(string funCode = "")
        {
            // The admin gets "1=1" without parentheses, while GetEmpRight returns "(1=1)" for a
            // user who covers every class. GetTableFilterSql compares with "1=1", so only the
            // admin form is left out of its result there.
            if (_userId == HrConst.IntSystemAdminCode)
                return "1=1";

            if (!DisableCacheRight)
            {
                CheckRightExpired();
                // The key "2-{userId}" holds one employee filter per user, whatever funCode is.
                return CacheFactory.GetCacheManager().GetCache("BLL-Fun").Get(string.Format("2-{0}", _userId),
                                                                                  () => GetEmpRight(_userId, funCode));
            }
            else
            {
                return GetEmpRight(_userId, funCode);
            }
        }

        //把人员权限用函数封装起来，调用方便
        private string GetEmpRight2(int _userId, string funCode)
        {
            // Sends an empty function code to dbo.FnGetEmpClassRightSql whatever funCode is. A
            // blank answer becomes "1=0", without parentheses.
            var myCommand = new THRCommand("select dbo.FnGetEmpClassRightSql(@UserId, @FunCode)");
            myCommand.Parameters.Add("@UserId", SqlDbType.Int).Value = _userId;
            myCommand.Parameters.Add("@FunCode", SqlDbType.VarChar, 20).Value = string.Empty;
            var myDal = new THRDAL();
            string mySql = myDal.ExecuteScalar(myCommand).ToString();
            mySql = mySql.Trim().Length == 0 ? "1=0" : mySql;
            return mySql;
        }

        private string GetEmpRight(int userId, string funCode)
        {
            // A user with no worker-class assignments gets "(1=0)".
            var webWorkerAssigns = WebRightAssign.GetWebWorkerAssigns(userId);
            if (webWorkerAssigns.Count == 0)
            {
                return "(1=0)";
            }
            var bms = new List<string>();
            var trimBms = new List<string>();
            // Removes duplicates by trimmed code but keeps the first spelling as stored. For "01 "
            // followed by "01", only "01 " goes into bms.
            webWorkerAssigns.ForEach(t =>
            {
                var trimBm = t.BM.Trim();
                if (!trimBms.Contains(trimBm))
                {
                    trimBms.Add(trimBm);
                    bms.Add(t.BM);
                }
            });

            var codeList = TelleLia.HRPublic.Code.GetCodes("BM_KK");
            // If every BM_KK code is assigned, or the BM_KK list is empty, the method returns
            // "(1=1)". Only when some code is missing does it build an IN list.
            if (codeList.Exists(t => !trimBms.Contains(t.BM0000)))
            {
                string mySql = string.Empty;
                foreach (var bm in bms)
                {
                    // Builds, for example, "(A0191 in ('01 ','02'))". The values are quoted
                    // exactly as stored, untrimmed.
                    mySql = mySql + (mySql.Length == 0 ? "(A0191 in (" : ",");
                    mySql = mySql + "'" + bm + "'";
                }
                mySql = mySql + "))";
                return mySql;
            }
            return "(1=1)";
        }

        public static List<string> GetEmpRightList(int userId, string funCode)
        {
            // Static, and it needs no instance. It returns the distinct trimmed codes in the order
            // first seen, and an empty list when nothing is assigned. There is no "(1=0)" mapping
            // here.
            var webWorkerAssigns = WebRightAssign.GetWebWorkerAssigns(userId);
            var trimBms = new List<string>();
            webWorkerAssigns.ForEach(t =>
            {
                var trimBm = t.BM.Trim();
                if (!trimBms.Contains(trimBm))
                {
                    trimBms.Add(trimBm);
                }
            });
            return trimBms;
        }

        /// <summary>
        /// 判断该用户对该功能是否有权限
        /// </summary>
        /// <param name="funcCode"></param>
        /// <returns></returns>
        public bool GetFunPermission(string funcCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
            {
                // IndexOf(...) == 0 is a starts-with test. The admin is granted codes beginning
                // with "00", "19" or "030102" at once. Any other code, even for the admin, goes to
                // WebRightAssign.ChkFuncRight. An empty code never matches, because
                // "".IndexOf("00") is -1.
                if (funcCode.IndexOf("00") == 0 || funcCode.IndexOf("19") == 0 || funcCode.IndexOf("030102") == 0)
                {
                    return true;
                }
            }
            // Clears the shared cache first if the day has changed since it was last cleared.
            CheckRightExpired();
            return WebRightAssign.ChkFuncRight(_userId, funcCode);
        }

        /// <summary>
        /// 判断菜单是否有权限
        /// </summary>
        /// <param name="funcCode"></param>
        /// <returns></returns>
        public bool GetFunPermissionRigor(string funcCode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
            {
                if (funcCode.IndexOf("00") == 0 || funcCode.IndexOf("19") == 0 || funcCode.IndexOf("030102") == 0)
                {
                    return true;
                }
            }
            // Applies the same admin shortcut, then looks for an exact Func_Code in WebFunAssign
            // among the user's unexpired roles. This path bypasses the cache and
            // CheckRightExpired. Any returned row means true.
            var myCommand = new THRCommand("select 1 where exists(select Func_Code from WebFunAssign where Func_Code =@FuncCode and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate())))");
            myCommand.Parameters.AddWithValue("@FuncCode", funcCode);
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myDal = new THRDAL(_connectString);
            var obj = myDal.ExecuteScalar(myCommand);
            return obj != null && !(obj == Convert.DBNull);
        }

        public bool GetFunPermissionEss(string funcCode)
        {
            // Depends only on funcCode; the result is the same for every user.
            return WebRightAssign.GetFuncViewForEss(funcCode).Count > 0;
        }


        /// <summary>
        /// 获得记录权限过滤条件
        /// </summary>
        /// <param name="tablename">表名</param>
        /// <param name="funccode">功能号</param>
        /// <returns></returns>
        public string GetRecordPermission(string tablename, string funccode)
        {
            if (_userId == HrConst.IntSystemAdminCode)
                return "1=1";

            CheckRightExpired();
            // The key "4-{TABLE}-{userId}" makes each entry depend only on the upper-cased table
            // and the user.
            string key = tablename.ToUpper() + "-" + _userId;
            return CacheFactory.GetCacheManager().GetCache("BLL-Fun").Get(string.Format("4-{0}", key), () =>
            {
                List<string> recordRights = WebRecordRightAssign.GetRecordRights(_userId, tablename);
                // A user with no record-right rows for the table gets "1=1", meaning no record
                // restriction.
                if (recordRights.Count == 0)
                {
                    return "1=1";
                }
                // With RecordRightType "1", a blank filter on any role means that role is
                // unrestricted, so the whole result becomes "1=1". With any other value, blank
                // filters are skipped.
                string recordRightType = WebParams.GetParamValueByName("RecordRightType");//记录权限控制方式， 0 无权限则无法查看， 1 无权限则权限范围不受记录权限控制（取默认角色权限）
                bool recordType = recordRightType == "1";
                string sql = string.Empty;
                // Non-blank filters are ORed, each in its own parentheses. Example: for ["a=1",
                // "", "b=2"], type 0 gives "((a=1) or (b=2))". Type 1 hits the blank, clears sql
                // and stops, so it gives "1=1".
                foreach (string t in recordRights)
                {
                    string filterStr = t.Trim();
                    if (filterStr.Length == 0)
                    {
                        if (!recordType)
                            continue;
                        else
                        {
                            sql = string.Empty;
                            break;
                        }

                    }
                    if (sql.Length == 0)
                        sql = "(" + filterStr + ")";
                    else
                        sql = sql + " or (" + filterStr + ")";
                }
                if (sql.Length == 0)
                    sql = "1=1";
                else
                    sql = "(" + sql + ")";
                return sql;
            });
        }

        public string GetRecordPermissionEss(string tablename, string funccode)
        {
            // Reads the role-free self-service row (ActorID -1) without a cache or admin shortcut.
            // No row, an empty value or SQL NULL (which DBNull.ToString turns into "") all give "
            // 1=1", with a leading space.
            var myDal = new THRDAL(_connectString);
            var myCommand = new THRCommand("SELECT ConText FROM webrecordright WHERE ActorID=-1 AND TableName=@TableName");
            myCommand.Parameters.AddWithValue("@TableName", tablename);
            var obj = myDal.ExecuteScalar(myCommand);
            if (obj == null)
                return " 1=1";
            if (obj.ToString().Length == 0)
                return " 1=1";
            return obj.ToString();
        }

        /// <summary>
        /// 获取对该报表是否只有读取数据权限
        /// </summary>
        /// <param name="reportID">报表编号</param>
        /// <returns>1有，0没有</returns>
        public int GetReportReadOnlyPermission(int reportID)
        {
            if (_userId == HrConst.IntSystemAdminCode)
            {
                return 0;
            }
            var myDal = new THRDAL(_connectString);
            // Returns 1 if any unexpired role of the user has a row with ReadOnlyType 1 for this
            // report, and 0 otherwise. The admin is never read-only.
            var myCommand = new THRCommand("select ReadOnlyType from WebRptAssign where Rpt_ID=@ReportID and ReadOnlyType=1 and ActorID in (select ActorID from WebActorAssign where A0188=@A0188  and (ValidLife is null or ValidLife > getdate()))");
            myCommand.Parameters.AddWithValue("@ReportID", reportID);
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            return myDal.ExecuteScalar(myCommand) == null ? 0 : 1;
        }

        /// <summary>
        /// 获取报表权限
        /// </summary>
        /// <param name="reportID">报表代码</param>
        /// <returns>1有，0没有，-1未控制</returns>
        public int GetReportPermission(int reportID)
        {
            if (_userId == HrConst.IntSystemAdminCode)
            {
                return 1;
            }
            var myDal = new THRDAL(_connectString);
            var rightType = -1;
            // The result is -1 when no unexpired role mentions the report. Otherwise it is the
            // RightType chosen by the loop below.
            var myCommand = new THRCommand("select RightType from WebRptAssign where Rpt_ID=@Rpt_ID and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
            myCommand.Parameters.AddWithValue("@Rpt_ID", reportID);
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myRes = myDal.ExecuteReader(myCommand);

            if (myRes != null)
            {
                // The first row sets rightType. A later row replaces it only while it is 1, and a
                // 0 stops the loop. Example: rows 1, 0, 1 give 1, then 0, then the loop breaks, so
                // the result is 0. Once a value other than 1 is set, later rows cannot change it.
                while (myRes.Read())
                {
                    if (rightType == -1)
                        rightType = myRes.GetInt32(0);
                    else
                        if (rightType == 1)
                            rightType = myRes.GetInt32(0);
                        else if (rightType == 0)
                            break;
                }
            }
            // The reader and DAL are closed here. An exception thrown by the reader's Read or
            // GetInt32 would skip these lines.
            myRes.Close();
            myDal.Close();
            return rightType;
        }

        /// <summary>
        /// 获取列的编辑权限
        /// </summary>
        /// <param name="columnID">列ID</param>
        /// <returns>1表示可编辑，2表示可查看，0表示不可查看，-1表示未控制</returns>
        public int GetColumnPermissionEss(int columnID)
        {
            // The admin gets -1 (uncontrolled), so the caller applies no column restriction.
            if (_userId == HrConst.IntSystemAdminCode)
            {
                return -1;
            }
            // The key "5-{columnID}" has no user part, since the rights read here are the
            // role-free ActorID -1 rows.
            return CacheFactory.GetCacheManager().GetCache("BLL-Fun").Get(string.Format("5-{0}", columnID), () =>
            {
                var colRight = -1;
                var myDal = new THRDAL();

                var fld = HrWebColumns.GetFeild(columnID);
                string tableName;
                tableName = fld.TableName;
                if (tableName != null)
                {
                    // A positive table right from GetTableEditPermissionEss answers for every
                    // column of the table.
                    colRight = GetTableEditPermissionEss(tableName);
                    if (colRight > 0) return colRight;

                    var myCommand = new THRCommand("select AllowEdit from WebColumnAssign where ColumnID=@ColumnId and ActorID =-1");
                    myCommand.Parameters.Add("@ColumnId", SqlDbType.Int).Value = columnID;
                    object obj = myDal.ExecuteScalar(myCommand);
					if (obj == null) return colRight;
                    // Reaching this switch means the table query gave no positive right, so
                    // colRight is -1 here and the column's own AllowEdit becomes the result. No
                    // column row returns the -1 from just above.
                    switch (colRight)
                    {
                        case -1:
                        case 0:
                        case 2:
                            colRight = Convert.ToInt32(obj);
                            break;
                        case 1:
                            return colRight;
                    }

                }
                return colRight;
            });


        }

        /// <summary>
        /// 获取列的编辑权限
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">列名</param>
        /// <returns>1表示可编辑，2表示可查看，0表示不可查看，-1表示未控制</returns>
        public int GetColumnPermissionEss(string tableName, string colName)
        {
            var myDal = new THRDAL(_connectString);
            // Maps the table and column name to a ColumnID. A null column name is sent as an empty
            // string, and an unknown column gives -1 without consulting any rights.
            var myCommand = new THRCommand("select ColumnID from WebColumns where TableName=@TableName and ColName=@ColName");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            myCommand.Parameters.AddWithValue("@ColName", colName ?? string.Empty);
            var obj = myDal.ExecuteScalar(myCommand);
            myDal.Close();
            if (obj == null)
                return -1;
            return GetColumnPermissionEss((int)obj);
        }

        /// <summary>
        /// 获取指定表一次性授权的编辑权限，自助授权时是一次性授予的，没有角色概念，所以一个表只有一个权限值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>1表示可编辑，2表示可查看，0表示不可查看，-1表示未控制</returns>
        public int GetTableEditPermissionEss(string tableName)
        {
            var myDal = new THRDAL();

            // Takes the lowest positive AllowEdit over the role-free rows (ActorID -1) for the
            // table, or -1 when there are none. It uses a THRDAL created without the instance
            // connection string.
            var myCommand = new THRCommand("select min(AllowEdit) from WebTableAssign where AllowEdit > 0 and TableName=@TableName and ActorID =-1");
            myCommand.Parameters.Add("@TableName", SqlDbType.VarChar, 100).Value = tableName;

            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null && obj != DBNull.Value)
            {
                return int.Parse(obj.ToString());
            }
            return -1;
        }

        /// <summary>
        /// 自助有表的删除权,自助授权不按权限对象授权，一个表只有一个权限值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public bool GetTableDeletePermission(string tableName)
        {
            // Only the first returned row is checked. The result is true only when its AllowEdit
            // is 1; no row or NULL gives false.
            var myCommand = new THRCommand("select AllowEdit from WebTableAssign where TableName=@TableName and ActorID =-1");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            var myDal = new THRDAL(_connectString);
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj == null)
                return false;
            if (obj == Convert.DBNull)
                return false;
            return (int)obj == 1;

        }


        /// <summary>
        /// 获取表权限
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>1表示可编辑，2表示可查看，0表示不可查看，-1表示未控制</returns>
        public int GetTableEditPermission(string tableName)
        {
            // There is no admin shortcut here. tableRight starts at 0, so a table with no
            // assignments falls through to 0 (no access) at the end.
            int tableRight = 0;
            var myDal = new THRDAL(_connectString);
            // A table not found, or with TableVisible below 1 or a type id below 2, counts as
            // uncontrolled and returns 1 (edit). The page path reads the same values from
            // HrWebTables instead of WebTables.
            if (_page == null)
            {
                var myCommand = new THRCommand("select TableVisible from WebTables where TableName=@TableName");
                myCommand.Parameters.AddWithValue("@TableName", tableName);
                object obj = myDal.ExecuteScalar(myCommand);
                if (obj == null || obj == DBNull.Value)
                {
                    return 1;
                }
                if ((int)obj < 1)
                {
                    return 1;
                }

                myCommand = new THRCommand("select TableTypeId from WebTables where TableName=@TableName");
                myCommand.Parameters.AddWithValue("@TableName", tableName);
                obj = myDal.ExecuteScalar(myCommand);
                if (obj == null || obj == DBNull.Value)
                {
                    return 1;
                }
                if ((int)obj < 2)
                {
                    return 1;
                }
            }
            else
            {
                HrDBTable myTable = HrWebTables.GetTable(tableName);
                if (myTable == null)
                {
                    return 1;
                }
                if (myTable.TableVisible < 1)
                {
                    return 1;

                }
                if (myTable.TableType < 2)
                {
                    return 1;
                }
            }
            // The strongest positive table right among the user's unexpired roles. A 1 ends the
            // method at once.
            var myCommand1 = new THRCommand("select min(AllowEdit) from WebTableAssign where AllowEdit > 0 and TableName=@TableName and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
            myCommand1.Parameters.AddWithValue("@TableName", tableName);
            myCommand1.Parameters.AddWithValue("@A0188", _userId);
            var obj1 = myDal.ExecuteScalar(myCommand1);
            if (obj1 != null && obj1 != DBNull.Value)
            {
                tableRight = int.Parse(obj1.ToString());
                if (tableRight == 1)
                {
                    return tableRight;
                }
            }
            // Any positive right on any column of the table overrides a table right of 2. Example:
            // table 2 and some column 1 gives 1. Table 2 with no column rights gives 2.
            myCommand1 = new THRCommand("select min(AllowEdit) from WebColumnAssign INNER JOIN WebColumns ON WebColumnAssign.ColumnID = WebColumns.ColumnID where WebColumnAssign.AllowEdit > 0 and WebColumns.TableName=@TableName and WebColumnAssign.ActorID in(select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
            myCommand1.Parameters.AddWithValue("@TableName", tableName);
            myCommand1.Parameters.AddWithValue("@A0188", _userId);
            obj1 = myDal.ExecuteScalar(myCommand1);
            if (obj1 != null && obj1 != DBNull.Value)
            {
                return int.Parse(obj1.ToString());
            }
            else
            {
                if (tableRight <= 0) return 0; //查无权限,按无权限处理
                return tableRight;
            }
        }



        /// <summary>
        /// 获取带过滤条件（原过滤条件dataFilter和人员权限过滤条件)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="funcCode"></param>
        /// <returns></returns>
        public string GetTableFilterSql(string tableName, string funcCode = "")
        {
            // Calls the three-argument overload with isSigned true, so A01 queries keep only
            // signed rows.
            return GetTableFilterSql(tableName, funcCode, true);
        }

        /// <summary>
        /// 获取带过滤条件（原过滤条件dataFilter和人员权限过滤条件)
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="funcCode">功能代码</param>
        /// <param name="isSigned">是否过滤已签名记录为1，true为过滤</param>
        /// <returns>无任何控制返回"1=1"</returns>
        public string GetTableFilterSql(string tableName, string funcCode, bool isSigned)
        {
            // The name is trimmed and upper-cased, so the GZ_STAT and A01 comparisons and the
            // qualifier added below are all upper-case.
            tableName = tableName.Trim().ToUpper();
			string mySql ;
			var sbResult = new StringBuilder();
            // Whether HrWebColumns.GetFeild finds a DEPT_CODE or A0191 column decides whether the
            // organisation or employee filter applies. "(1=1)" from GetDeptPermission adds
            // nothing.
            if (string.Compare(tableName, "GZ_STAT") != 0 && HrWebColumns.GetFeild(tableName, "DEPT_CODE") != null)
            {
                // 薪酬统计表不控制机构权限
                mySql = GetDeptPermission(funcCode);
                if (mySql != "(1=1)")
                {
                    sbResult.Append(mySql);
                }
            }
            if (HrWebColumns.GetFeild(tableName, "A0191") != null)
            {
                // Only the admin's "1=1" is dropped here. A full-coverage "(1=1)" from GetEmpRight
                // is still appended.
                mySql = GetEmployeePermission(funcCode);
                if (mySql != "1=1")
                {
                    if (sbResult.Length > 0)
                        sbResult.Append(" and ");
                    sbResult.Append(mySql);
                }
            }
            if (tableName == "A01" && isSigned)
                sbResult.Append(sbResult.Length > 0 ? " and A01.signed=1 " : " A01.signed=1 ");

            if (sbResult.Length > 0)
            {
                // The whole fragment is upper-cased, quoted literals included, and then each A0191
                // and DEPT_CODE gets "TABLE." in front. Example: "(DEPT_CODE like '01%') and
                // (A0191 in ('x'))" on A01 becomes "(A01.DEPT_CODE LIKE '01%') AND (A01.A0191 IN
                // ('X'))".
                mySql = sbResult.ToString().ToUpper().Replace("A0191", tableName + ".A0191").
               Replace("DEPT_CODE", tableName + ".DEPT_CODE");
                sbResult.Length = 0;
                sbResult.Append(mySql);
            }
            // The record filter is added after qualification, so its text is neither upper-cased
            // nor re-qualified.
            mySql = GetRecordPermission(tableName.Trim(), funcCode);
            if (mySql != "1=1")
            {
                if (sbResult.Length > 0)
                    sbResult.Append(" and " + mySql);
                else
                    sbResult.Append(mySql);
            }
            if (sbResult.Length <= 0) return "1=1";

            // A non-empty result is passed with the user id through HrSqlFun.HandleParamSql before
            // it is returned. An empty one returns "1=1" without that step.
            return (HrSqlFun.HandleParamSql(sbResult.ToString(), _userId.ToString()));
        }

        /// <summary>
        /// 获取带过滤条件（原过滤条件dataFilter和人员权限过滤条件，在原dataFilter上捆绑人员管理权限，
        /// 捆绑DeptFilter和LbFilter条件）
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="funcCode"></param>
        /// <param name="DeptFilter"></param>
        /// <param name="LbFilter"></param>
        /// <returns></returns>

        public string GetTableFilterSql(string tableName, string funcCode, string DeptFilter, string LbFilter)
        {
            var myDal = new THRDAL(_connectString);
            // Checks WebColumns directly for a DEPT_CODE column, excluding GZ_STAT. The lookup
            // uses tableName as given, without trimming or upper-casing.
            var myCommand = new THRCommand("select ColumnID from WebColumns where TableName=@TableName and ColName='DEPT_CODE' and TableName<>'GZ_STAT'");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            string allMySql = "";
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                string deptRight = GetDeptPermission(tableName, funcCode);
                // The caller's DeptFilter is joined as a prefix match on TABLE.Dept_Code. Example:
                // "0102" gives "Dept_Code like '0102%'".
                allMySql = deptRight + " and " + tableName + ".Dept_Code like '" + DeptFilter + "%' ";
                if (allMySql == "(1=1)") allMySql = "";//如果返回的是 (1=1)，则=""
            }

            myCommand = new THRCommand("select ColumnID from WebColumns where TableName=@TableName and ColName='A0191'");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                if (allMySql == "")
                    allMySql = GetEmployeePermission(funcCode);
                else
                    allMySql = allMySql + " and " + GetEmployeePermission(funcCode);
                // LbFilter must already be a SQL list of quoted values, such as '01','02', because
                // it is placed inside IN (...) as-is.
                allMySql = allMySql + " and (A0191 in (" + LbFilter + ")) ";
            }

            if (tableName.Trim().ToUpper() == "A01")
            {
                if (allMySql == "")
                    allMySql = " (A01.signed=1) ";
                else
                    allMySql += " and (A01.signed=1) ";
            }

            if (allMySql == "") allMySql = "(1=1)";

            // Only A0191 is qualified here, because the department condition above already carries
            // the table name.
            allMySql = allMySql.ToUpper().Replace("A0191", tableName.Trim() + ".A0191");
            myDal.Close();

            // The record filter is always appended with AND, so the result ends in "AND 1=1" when
            // there is no record restriction.
            allMySql = allMySql + " AND " + GetRecordPermission(tableName.Trim(), funcCode);
            return allMySql;
        }


        /// <summary>
        /// 获取a0188的控制条件
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="deptFilter">机构过滤</param>
        /// <param name="lbFilter">类别过滤</param>
        /// <returns></returns>
        public string GetTableFilterSql4A0188(string tableName, string deptFilter, string lbFilter)
        {
            string allMySql = "(1=1)";
            // Only tables with an A0188 column are restricted. The condition is a subquery on A01
            // by department prefix and class list, followed by the record filter. Other tables get
            // "(1=1)" and no record filter.
            if (HrWebColumns.GetFeild(tableName, "A0188") != null)
            {
                allMySql = " " + tableName + ".A0188 in (select A0188 from A01 where  Dept_Code like '" + deptFilter + "%' and A0191 in (" + lbFilter + ")) ";
                allMySql = allMySql + " AND " + GetRecordPermission(tableName.Trim(), "");
            }
            return allMySql;
        }

        /// <summary>
        /// 根据a0188获取过滤条件,a0188是人被授权的唯一标识indi的唯一标识,捆绑基类"GetTableFilterSql4A0188(string tableName, string deptFilter, string lbFilter)"
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="deptFilter">机构过滤</param>
        /// <param name="lbFilter">类别过滤</param>
        /// <param name="otherFilter">其他过滤</param>
        /// <returns></returns>
        public string GetTableFilterSql4A0188(string tableName, string deptFilter, string lbFilter, string otherFilter)
        {
            string allMySql = "(1=1)";
            if (HrWebColumns.GetFeild(tableName, "A0188") != null)
            {
                // Like the three-argument form, but otherFilter is added inside the A01 subquery
                // and no record filter is appended.
                allMySql = " " + tableName + ".A0188 in (select A0188 from A01 where  Dept_Code like '" + deptFilter + "%' and A0191 in (" + lbFilter + ") and " + otherFilter + ") ";
            }
            return allMySql;
        }

        /// <summary>
        /// 表的插入权限
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>true表示可插入</returns>
        public bool GetTableInsertPermission(string tableName)
        {
            // Reads the role-free rows (ActorID -1). A positive table AllowEdit decides on its
            // own; otherwise the lowest positive column right must be exactly 1 for insert to be
            // allowed.
            var myCommand = new THRCommand("select AllowEdit from WebTableAssign where AllowEdit>0 and TableName=@TableName and ActorID =-1");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            var myDal = new THRDAL(_connectString);
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null && obj != Convert.DBNull)
            {
                return (int)obj == 1;
            }
            else
            {
                myCommand = new THRCommand("select min(AllowEdit) from WebColumnAssign INNER JOIN WebColumns ON WebColumnAssign.ColumnID = WebColumns.ColumnID where WebColumnAssign.AllowEdit > 0 and WebColumns.TableName=@TableName and WebColumnAssign.ActorID=-1");
                myCommand.Parameters.AddWithValue("@TableName", tableName);
                obj = myDal.ExecuteScalar(myCommand);
                return obj != null && obj != Convert.DBNull && (int)obj == 1;
            }
        }

        /// <summary>
        /// 该用户对该表是否有查看权限
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public bool GetTableSelectPermission(string tableName)
        {
            if (_userId == HrConst.IntSystemAdminCode)//过滤掉系统管理员 
            {
                return true;
            }
            // True at the first table row with AllowEdit 1 or 2 among the user's unexpired roles.
            var myCommand = new THRCommand("select AllowEdit from WebTableAssign where TableName=@TableName and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()) )");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myDal = new THRDAL(_connectString);
            var myRes = myDal.ExecuteReader(myCommand);
            try
            {
                while (myRes.Read())
                {
                    if (myRes[0] != Convert.DBNull)
                    {
                        if (myRes.GetInt32(0) == 1 || myRes.GetInt32(0) == 2)
                        {
                            myRes.Close();
                            return true;
                        }
                    }
                }
                myRes.Close();
                // Failing that, any non-null AllowEdit on any column of the table counts as view
                // access, whatever its value, even 0.
                myCommand = new THRCommand("select AllowEdit from WebColumnAssign A,WebColumns B where A.ColumnID=B.ColumnID  and B.TableName=@TableName and ActorID in(select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate()))");
                myCommand.Parameters.AddWithValue("@A0188", _userId);
                myCommand.Parameters.AddWithValue("@TableName", tableName);
                var obj = myDal.ExecuteScalar(myCommand);
                return obj != null && !(obj == Convert.DBNull);
            }
            finally
            {
                myDal.Close();
            }
        }

        /// <summary>
        /// 自助的表有查看权限
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool GetTableSelectPermissionEss(string tableName)
        {
            if (_userId == HrConst.IntSystemAdminCode)//过滤掉系统管理员 
            {
                return true;
            }
            // Same two steps as GetTableSelectPermission, applied to the role-free rows (ActorID
            // -1).
            var myCommand = new THRCommand("select AllowEdit from WebTableAssign where TableName=@TableName and ActorID=-1");
            myCommand.Parameters.AddWithValue("@TableName", tableName);
            var myDal = new THRDAL();
            var myRes = myDal.ExecuteReader(myCommand);
            try
            {
                while (myRes.Read())
                {
                    if (myRes[0] != Convert.DBNull)
                    {
                        if (myRes.GetInt32(0) == 1 || myRes.GetInt32(0) == 2)
                        {
                            myRes.Close();
                            return true;
                        }
                    }
                }
                myRes.Close();
                myCommand = new THRCommand("select AllowEdit from WebColumnAssign A,WebColumns B where A.ColumnID=B.ColumnID  and B.TableName=@TableName and ActorID=-1");
                myCommand.Parameters.AddWithValue("@TableName", tableName);
                var obj = myDal.ExecuteScalar(myCommand);
                return obj != null && !(obj == Convert.DBNull);
            }
            finally
            {
                myDal.Close();
            }
        }


        /// <summary>
        /// 通过UserName获取UserId
        /// </summary>
        /// <param name="userName">用户名字（即用户登录系统的系统ID）</param>
        /// <returns></returns>
        public int GetUserId(string userName)
        {
            var myDal = new THRDAL();
            // The literal "SystemAdmin" maps straight to the admin id without a database lookup.
            if (userName == "SystemAdmin")
                return HrConst.IntSystemAdminCode;

            string mySql = "select A0188 from A01 where A0190=@A0190 and deleted=0";
            var myCommand = new THRCommand(mySql);
            myCommand.Parameters.AddWithValue("@A0190", userName);
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                // The instance now represents this user even if the self-help check below returns
                // -1.
                _userName = userName;
                _userId = int.Parse(obj.ToString());
                //------如果该用户也没有有没有自助应用权限------！
                if (!GetFunPermission(""))
                {
                    // A user without function rights is accepted only if the SelfHelpRange
                    // parameter exists and contains the user's trimmed A0191 followed by a comma.
                    // Example: the range "01,03," and A0191 "03 " match through "%03,%".
                    mySql = "select ParamValue from WebParams where ParamName= 'SelfHelpRange'";  //'','B0111,00','00'
                    object objEss = myDal.ExecuteScalar(mySql);
                    if (objEss == null)
                        return -1;
                    string selfHelpRange = objEss.ToString().Trim();
                    mySql = "select A0188 from A01 where A0188=@A0188 and @SelfHelpRange like concat('%',rtrim(A0191),',%') ";
                    myCommand = new THRCommand(mySql);
                    myCommand.Parameters.AddWithValue("@A0188", _userId);
                    myCommand.Parameters.AddWithValue("@SelfHelpRange", selfHelpRange);
                    if (myDal.ExecuteScalar(myCommand) == null)
                        return -1;
                    else
                        return _userId;
                }
                return _userId;
            }
            else
                return -1;
        }

        /// <summary>
        /// 通过UserName获取UserId
        /// </summary>
        /// <param name="userName">用户名字（即用户登录系统的系统ID）</param>
        /// <returns></returns>
        public static int GetUserIdByA0190(string userName)
        {
            if (userName == "SystemAdmin")
                return HrConst.IntSystemAdminCode;

            // Static version of the lookup in GetUserId. It only maps an undeleted A0190 to its
            // A0188, and there is no self-help check.
            var myCommand = new THRCommand("select A0188 from A01 where A0190=@A0190 and deleted=0");
            myCommand.Parameters.AddWithValue("@A0190", userName);
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                return int.Parse(obj.ToString());
            }
            else
                return -1;
        }

        /// <summary>
        /// 通过字段获取用户Id
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static int GetUserIdByField(string fieldName, string fieldValue)
        {
            // fieldName is placed into the SQL text as a column name of A01, and only the value is
            // passed as a parameter. No match gives -1.
            var myCommand = new THRCommand(string.Format("select A0188 from A01 where {0}=@FieldValue and deleted=0", fieldName));
            myCommand.Parameters.AddWithValue("@FieldValue", fieldValue);
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                return int.Parse(obj.ToString());
            }
            else
                return -1;
        }

        /// <summary>
        /// 通过字段获取UserName
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static string GetUserNameByField(string fieldName, string fieldValue)
        {
            // Same lookup as GetUserIdByField, returning A0190. No match gives an empty string.
            var myCommand = new THRCommand(string.Format("select A0190 from A01 where {0}=@FieldValue and deleted=0", fieldName));
            myCommand.Parameters.AddWithValue("@FieldValue", fieldValue);
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                return obj.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// GetA0190FromIdentityName
        /// </summary>
        /// <param name="identityName">网络登录名</param>
        /// <returns></returns>
        public static string GetA0190FromIdentityName(string identityName)
        {
            string userName = identityName;
            // Keeps the part after the first backslash, or failing that after the first slash.
            // Example: "CORP\jdoe" gives "jdoe". A separator at position 0 is left in place,
            // because the test is pos > 0.
            int pos = userName.IndexOf('\\');
            if (pos > 0)
                userName = userName.Substring(pos + 1);
            else
            {
                pos = userName.IndexOf('/');
                if (pos > 0)
                    userName = userName.Substring(pos + 1);
            }
            return userName;
        }

        public int IsEss()
        {
            //检测该用户是否有权限，没有权限才走这里
            var myDal = new THRDAL(_connectString);
            // The result is -1 for an invalid id or for a user who has function rights. Otherwise
            // it is 1 if the user's class is inside SelfHelpRange and 0 if not, or if the
            // parameter is missing.
            if (_userId < 0)
                return -1;
            if (!GetFunPermission(""))
            {
                string mySql = "select ParamValue from WebParams where ParamName= 'SelfHelpRange'";  //'','B0111,00','00'
                object obj = myDal.ExecuteScalar(mySql);
                if (obj == null)
                    return 0;
                string selfHelpRange = obj.ToString().Trim();
                // Same range test as GetUserId. Here the id is concatenated into the text and the
                // pattern is built with '+'.
                var myCommand = new THRCommand("select A0188 from A01 where A0188= " + _userId + " and @SelfHelpRange like '%'+rtrim(A0191)+',%' ");
                myCommand.Parameters.AddWithValue("@SelfHelpRange", selfHelpRange);
                if (myDal.ExecuteScalar(myCommand) == null)
                    return 0;
                else
                    return 1;
            }
            else
                return -1;
        }

        /// <summary>
        ///  口令校验
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="PassWord">口令</param>
        /// <returns>对应的A0188，-99是系统管理员,如果是-1则表示没有通过校验</returns>
        public int Login(string UserName, string PassWord)
        {
            // The password is treated as plain text and encrypted before it is compared.
            return Login(UserName, PassWord, false);
        }

        /// <summary>
        ///  口令校验
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="PassWord">口令</param>
        /// <param name="hasEncrypt">口令是否已经过加密</param>
        /// <returns>对应的A0188，-99是系统管理员,如果是-1则表示没有通过校验</returns>
        public int Login(string UserName, string PassWord, bool hasEncrypt)
        {
            var myDal = new THRDAL();
            string encryptPwd;
            // The "SystemAdmin" password is checked against the NewPsd4Admin value in WebParams,
            // using EncryptSuperPassword rather than the common encryption.
            if (UserName == "SystemAdmin")
            {
                encryptPwd = hasEncrypt ? PassWord : HrPasswordClass.EncryptSuperPassword(PassWord);
                var myCommand = new THRCommand("select 1 from WebParams where ParamName= 'NewPsd4Admin' and ParamValue=@PassWord");
                myCommand.Parameters.AddWithValue("@PassWord", encryptPwd);
                object found = myDal.ExecuteScalar(myCommand);
                if (found != null)
                    return HrConst.IntSystemAdminCode;
                return -1;
            }
            encryptPwd = hasEncrypt ? PassWord : HrPasswordClass.EncryptCommonPassword(PassWord);
            // The CheckIn procedure receives the user name and the encrypted password. A non-null
            // scalar from it is parsed as the user's A0188.
            var myCommand1 = new THRCommand("EXEC CheckIn @UserName, @PassWord");
            myCommand1.Parameters.AddWithValue("@UserName", UserName);
            myCommand1.Parameters.AddWithValue("@PassWord", encryptPwd);
            object myObj = myDal.ExecuteScalar(myCommand1);
            if (myObj != null)
            {
                // The instance state changes here, before the self-help check, so it stays changed
                // even if the login then returns -1.
                _userName = UserName;
                FPassWord = PassWord;
                _userId = int.Parse(myObj.ToString());
                //------如果该用户也没有有没有自助应用权限------！
                if (!GetFunPermission(""))
                {
                    // Same self-help range rule as GetUserId. A user with neither function rights
                    // nor a matching class gets -1.
                    object fnSelfHelpRange = myDal.ExecuteScalar("select ParamValue from WebParams where ParamName= 'SelfHelpRange'");
                    if (fnSelfHelpRange == null)
                        return -1;
                    string selfHelpRange = fnSelfHelpRange.ToString().Trim();
                    myCommand1 = new THRCommand("select A0188 from A01 where A0188=@A0188  and @SelfHelpRange like CONCAT('%',rtrim(A0191),',%')");
                    myCommand1.Parameters.AddWithValue("@A0188", _userId);
                    myCommand1.Parameters.AddWithValue("@SelfHelpRange", selfHelpRange);
                    if (myDal.ExecuteScalar(myCommand1) == null)
                        return -1;
                    else
                        return _userId;
                }
                return _userId;
            }
            return -1;
        }


        /// <summary>
        /// 获取A0190
        /// </summary>
        /// <param name="loginName">户录入名称</param>
        /// <returns></returns>
        public static string GetA0190ByLoginName(string loginName)
        {
            var myDal = new THRDAL();
            // With no LoginUserNameField parameter, or one equal to A0190, the login name already
            // is the A0190.
            var loginUserNameField = WebParams.GetParamValueByName("LoginUserNameField");
            if (string.IsNullOrEmpty(loginUserNameField) || loginUserNameField.ToUpper().Trim() == "A0190")
            {
                return loginName;
            }
            var myCommand = new THRCommand();
            var mySql = "SELECT A0190 FROM A01 WHERE ";
            // Builds one OR term per listed field, sharing the same value. For "A0190,Mobile" the
            // SQL becomes "SELECT A0190 FROM A01 WHERE A0190 = @A0190 or Mobile = @Mobile ".
            // Removing the last 3 characters drops the trailing "or ". No match returns null.
            var loginUserNameFieldList = loginUserNameField.Split(",");
            foreach (var s in loginUserNameFieldList)
            {
                mySql = mySql + s + " = @" + s + " or ";
                myCommand.Parameters.Add("@" + s, SqlDbType.VarChar, 50).Value = loginName;
            }
            myCommand.CommandText = mySql.Substring(0, mySql.Length - 3);
            return myDal.ExecuteScalar(myCommand)?.ToString();
        }

        /// <summary>
        ///  口令校验
        /// </summary>
        /// <param name="adServer">是否要进行AD校验: 0 否，1 是</param>
        /// <param name="loginUserNameField">登录名字段，多个逗号隔开</param>
        /// <param name="userName">AD域的用户名或员工编码</param>
        /// <param name="password">密码</param>
        /// <param name="hasEncrypt">密码是否已加密</param>
        /// <returns>对应的A0188，-99是系统管理员,如果是-1则表示没有通过校验</returns>
        public int Login(string adServer, string loginUserNameField, ref string userName, string password,
                         bool hasEncrypt)
        {
            // "SystemAdmin" always uses password login, whatever adServer says.
            if (userName == "SystemAdmin")
            {
                return Login(userName, password, hasEncrypt);
            }
            if (adServer != "1")
            {
                // Without AD, the entered name is first mapped to A0190 through the listed fields.
                // The caller sees the mapped name through ref userName.
                if (!string.IsNullOrEmpty(loginUserNameField) && loginUserNameField != "A0190")
                {
                    userName = Employee.GetUserNameByField(loginUserNameField.Split(','), userName);
                }
                return Login(userName, password, hasEncrypt);
            }
            else
            {
                var a0190 = userName;
                // The adServer argument only chooses this branch. It is then replaced by the
                // server recorded for the user, and that value is logged.
                adServer = Employee.GetADServerBy(a0190);
                HrLogClass.WriteLog(a0190 + "的ADNo:" + adServer, "AD登录");
                if (string.IsNullOrEmpty(adServer))
                {
                    // A user with no AD server falls back to password login under the mapped
                    // A0190. In this case ref userName keeps the entered value.
                    var mappedA0190 = GetA0190ByLoginName(userName);
                    if (string.IsNullOrEmpty(mappedA0190))
                    {
                        return -1;
                    }
                    return Login(mappedA0190, password, hasEncrypt);
                }
                // The caller receives this name through ref userName, and GetUserId resolves it
                // after the AD check passes.
                userName = Employee.GetUserNameBy(a0190);
                if (string.IsNullOrEmpty(userName))
                {
                    return -1;
                }
                bool validateUser;
                if (adServer.ToUpper().StartsWith("LDAP://"))
                {
                    validateUser = ADHelper.ADHelper.Login1(adServer, a0190, password);
                }
                else
                {
                    validateUser = ADHelper.ADHelper.Login2(adServer, a0190, password);
                }
                // A successful AD check still goes through GetUserId, which sets the instance
                // state and applies the self-help range rule.
                return validateUser ? GetUserId(userName) : -1;
            }
        }

        /// <summary>
        /// 检查列权限
        /// </summary>
        /// <param name="columnsInfo">ArrayList columnsInfo</param>
        /// <param name="tableList">表列表</param>
        /// <param name="colList">列编号</param>
        /// <param name="essMode">是否自助模式</param>
        public void CheckFieldPermission(ArrayList columnsInfo, string tableList, string colList, bool essMode)
        {
            // The dictionary must be loaded before the loop, because the field overload of
            // GetColumnPermission reads it directly.
            GetDicTableColPermission(tableList, colList, essMode);
            foreach (HrDBField tempField in columnsInfo)
            {
                GetColumnPermission(tempField);
            }
        }

        /// <summary>
        /// 获取表的查看、编辑权限，主要用在通用查询中，一次性对查询中的全部表的权限判断一次
        /// </summary>
        /// <param name="tableList">表List</param>
        /// <param name="colList">列编号List</param>
        /// <param name="essMode">是否基于自助</param>
        /// <returns></returns>
        public Dictionary<string, int> GetDicTableColPermission(string tableList, string colList, bool essMode)
        {
            // Each call starts from an empty dictionary, so rights from earlier calls are dropped.
            DicTableColRight = new Dictionary<string, int>();

            // essMode reads the role-free self-service assignments. Otherwise the assignments come
            // from this user's manager roles.
            var tableAssigns = essMode ? WebRightAssign.GetWebTableAssignForEss() : WebRightAssign.GetWebTableAssignForMgr(_userId);
            var tableLists = tableList.ToUpper().Split(',', StringSplitOptions.RemoveEmptyEntries);
            foreach (var tableName in tableLists)
            {
                if (!DicTableColRight.ContainsKey(tableName))
                {
                    var tableAssign = tableAssigns.FindAll(t => t.TableName == tableName);
                    // 5 marks "no positive right". Each AllowEdit above 0 and below the current
                    // value lowers it, so 0, 2, 1 gives 1. Values of 5 or more are dropped, like
                    // 0. The name comparison is case-sensitive against the upper-cased list.
                    var tableRight = 5;
                    foreach (var webTableAssign in tableAssign)
                    {
                        if ((webTableAssign.AllowEdit > 0) && (webTableAssign.AllowEdit < tableRight))
                        {
                            tableRight = webTableAssign.AllowEdit;
                        }
                    }
                    if (tableRight != 5)
                    {
                        DicTableColRight.Add(tableName, tableRight);
                    }
                }
            }

            // Tables with right 1 already allow editing every column, so their columns are skipped
            // below.
            var tableRights = new List<string>();
            foreach (string tableName in tableLists)
            {
                if (DicTableColRight.ContainsKey(tableName) && DicTableColRight[tableName] == 1)
                {
                    tableRights.Add(tableName);
                }
            }

            var colAssigns = essMode ? WebRightAssign.GetWebColumnAssignForEss() : WebRightAssign.GetWebColumnAssignForMgr(_userId);
            var columnIds = new List<int>();
            // An empty colList means every distinct column id in the assignments. Otherwise each
            // comma-separated entry must parse as an int, or int.Parse throws.
            if (string.IsNullOrEmpty(colList))
            {
                colAssigns.ForEach(t =>
                {
                    if (!columnIds.Contains(t.ColumnId))
                    {
                        columnIds.Add(t.ColumnId);
                    }
                });
            }
            else
            {
                colList.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(t => columnIds.Add(int.Parse(t)));
            }
            foreach (var columnId in columnIds)
            {
                var dbField = HrWebColumns.GetFeild(columnId);

                // A column id unknown to HrWebColumns is logged and skipped instead of stopping
                // the whole load.
                if (dbField == null)
                {
                    HrLogClass.WriteLog($"GetDicTableColPermissiond.ColumnId:{columnId}不存在！", nameof(HrUserFun));
                    continue;
                }
                if (tableRights.Contains(dbField.TableName)) continue;

                var colAssign = colAssigns.FindAll(t => t.ColumnId == columnId);

                var colRight = 5;
                foreach (var webColumnAssign in colAssign)
                {
                    if ((webColumnAssign.AllowEdit > 0) && (webColumnAssign.AllowEdit < colRight))
                    {
                        colRight = webColumnAssign.AllowEdit;
                    }
                }
                if (colRight != 5)
                {
                    // Uses the same sentinel rule as for tables. A column id repeated in colList
                    // that has a right reaches Add a second time, and Dictionary.Add throws on the
                    // duplicate key.
                    DicTableColRight.Add(columnId.ToString(), colRight);
                }
            }
            return DicTableColRight;
        }

        /// <summary>
        /// 获取表的查看、编辑权限，主要用在通用查询中，一次性对查询中的全部表的权限判断一次
        /// </summary>
        /// <param name="strTableList">表名，逗号分隔</param>
        /// <returns></returns>
        public Dictionary<string, int> GetDicTableColPermission(string strTableList)
        {
            // Turns "A01,A02" into "A01','A02", so it fits inside the quotes of the IN ('...')
            // list below.
            var hasCommaSep = strTableList.IndexOf(",") > -1;
            var tableNames = strTableList.Split(',');
            if (hasCommaSep)
                strTableList = strTableList.Replace(",", "','");

            var myDal = new THRDAL(_connectString);
            DicTableColRight = new Dictionary<string, int>();
            // Get each table's permission

            var mySql = "select TableName,min(AllowEdit) from WebTableAssign where AllowEdit > 0 and TableName in ('" + strTableList + "')";
            // Groups by table, so each table gets its strongest positive right among the user's
            // unexpired roles.
            mySql = mySql + " and ActorID in (select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate())) group by TableName ";
            var myCommand = new THRCommand(mySql);
            myCommand.Parameters.AddWithValue("@A0188", _userId);
            var myRes = myDal.ExecuteReader(myCommand);
            while (myRes.Read())
            {
                // Keys are upper-cased, while the names checked below are not. A name given in
                // lower case therefore never matches a key and goes to the column query.
                var tableName = myRes[0].ToString().ToUpper();
                var tableRight = myRes.GetInt32(1);
                DicTableColRight.Add(tableName, tableRight);
            }
            myRes.Close();
            myDal.Close();

            // Get rest tables' permission
            strTableList = string.Empty;
            foreach (var table in tableNames)
            {
                // Only tables whose right is not 1 still need their column rights read.
                if (!DicTableColRight.ContainsKey(table) || DicTableColRight[table] != 1)
                {
                    strTableList = strTableList + table + ",";
                }
            }
            if (strTableList.EndsWith(","))
                strTableList = strTableList.Substring(0, strTableList.Length - 1);
            if (strTableList.IndexOf(",") > -1)
                strTableList = strTableList.Replace(",", "','");

            // Get each table column's permission
            if (strTableList.Length > 0)
            {
                // Takes min(AllowEdit) per column without a positive filter, so a column right of
                // 0 is stored too. The keys are column ids as strings.
                mySql = "select WebColumnAssign.ColumnID,min(AllowEdit) from WebColumnAssign,WebColumns where WebColumnAssign.ColumnID=WebColumns.ColumnID and TableName in ('" + strTableList + "')";
                mySql = mySql + " and ActorID in(select ActorID from WebActorAssign where A0188=@A0188 and (ValidLife is null or ValidLife > getdate())) group by WebColumnAssign.ColumnID";
                myCommand = new THRCommand(mySql);
                myCommand.Parameters.AddWithValue("@A0188", _userId);
                myRes = myDal.ExecuteReader(myCommand);
                while (myRes.Read())
                {
                    string tableName = myRes[0].ToString();
                    int tableRight = myRes.GetInt32(1);
                    DicTableColRight.Add(tableName, tableRight);
                }
                myRes.Close();
                myDal.Close();
            }

            return DicTableColRight;

        }

        private void CheckRightExpired()
        {
            // The first call on a new calendar day clears the shared cache. Filters built on
            // earlier days are then rebuilt on demand.
            if (string.Compare(DateTime.Now.ToString("yyyyMMdd"), _lastGenRightDate) != 0)
            {
                ClearDictionary();
            }
        }

        public static void ClearDictionary()
        {
            // Clears the whole "BLL-Fun" cache for every user, and resets the date so
            // CheckRightExpired does not clear it again until the next day.
            CacheFactory.GetCacheManager().GetCache("BLL-Fun").Clear();
            _lastGenRightDate = DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 获取树对象的权限字符串
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="tableName">表名（实际上是树的类型）</param>
        /// <param name="funcCode"></param>
        /// <returns></returns>
        public string GetTreeViewRight(string procedureName, string tableName, string funcCode)
        {
            if (_userId == HrConst.IntSystemAdminCode) return "(1=1)";
            string deptRight;
            if (THRDAL.DBType == DBType.oracle || THRDAL.DBType == DBType.MySQL)
            {
                // On Oracle or MySQL, procedureName is called as a scalar function with the user
                // id. For "LawTable" it gets an extra empty-string argument. Other databases use
                // GetBMRightSql.
                var myCommand = new THRCommand("select " + procedureName + " (@UserId" + ((tableName == "LawTable") ? ",''" : "") + ")");
                myCommand.Parameters.AddWithValue("@UserId", _userId);
                var myDal = new THRDAL();
                deptRight = myDal.ExecuteScalar(myCommand).ToString().Trim();
            }
            else
                deptRight = GetBMRightSql(funcCode, tableName);
            // An empty result becomes "(1=0)". Otherwise the table's record filter is appended
            // with its "TABLE." prefix removed.
            if (string.IsNullOrEmpty(deptRight))
                deptRight = "(1=0)";
            else
                deptRight = deptRight + " and " + GetRecordPermission(tableName, funcCode).Replace(tableName + ".", "");

            return deptRight;
        }

        /// <summary>
        /// 生成WebUserId
        /// </summary>
        /// <param name="a0188">人员的A0188值</param>
        /// <returns></returns>
        public static string GenWebUserId(int a0188)
        {
            var myCommand = new THRCommand("Select WebUserId From WebUserId Where A0188=@A0188");
            myCommand.Parameters.Add("@A0188", SqlDbType.Int).Value = a0188;
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            // A failed lookup is rethrown from THRDAL.LastException instead of being treated as
            // "not found".
            if (myDal.LastException != null)
            {
                throw (myDal.LastException);
            }

            if (obj == null) //没有生成过则生成，已生成过则更新时间
            {
                // The new id is the GUID without its 4 dashes, upper-cased: 32 hex characters.
                string webUserId = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                var myCommand1 = new THRCommand("Insert Into WebUserId(A0188,WebUserId,LogTime)Values(@A0188,@WebUserId,@LogTime);");
                myCommand1.Parameters.Add("@A0188", SqlDbType.Int).Value = a0188;
                myCommand1.Parameters.Add("@WebUserId", SqlDbType.VarChar, 36).Value = webUserId;
                myCommand1.Parameters.Add("@LogTime", SqlDbType.DateTime).Value = DateTime.Now;
                if (myDal.ExecuteNonQuery(myCommand1) != true)
                {
                    throw (myDal.LastException);
                }
                return webUserId;
            }
            else
            {
                // An existing id is kept, and only its LogTime is refreshed.
                var mySqlCommand = new THRCommand("Update WebUserId Set LogTime=@LogTime Where A0188=@A0188;");
                mySqlCommand.Parameters.Add("@LogTime", SqlDbType.DateTime).Value = DateTime.Now;
                mySqlCommand.Parameters.Add("@A0188", SqlDbType.Int).Value = a0188;
                myDal.ExecuteNonQuery(mySqlCommand);
                if (myDal.LastException != null)
                {
                    throw (myDal.LastException);
                }
                return obj.ToString();
            }
        }


        /// <summary>
        /// 获取WebUserId
        /// </summary>
        /// <param name="a0188">人员的A0188值</param>
        /// <returns></returns>
        public static string GetWebUserId(int a0188)
        {
            // Returns an empty string when no id has been generated for this A0188.
            var myCommand = new THRCommand("Select WebUserId From WebUserId Where A0188=@A0188");
            myCommand.Parameters.Add("@A0188", SqlDbType.Int).Value = a0188;
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 通过webuserid获取a0188
        /// </summary>
        /// <param name="webUserId">WebUserId</param>
        /// <returns></returns>
        public static int GetUserIdByWebUserId(string webUserId)
        {
            // Returns -1 for an unknown id. A found value is unboxed directly as an int.
            var myCommand = new THRCommand("Select A0188 From WebUserId Where WebUserId=@WebUserId");
            myCommand.Parameters.Add("@WebUserId", SqlDbType.VarChar, 36).Value = webUserId;
            var myDal = new THRDAL();
            object obj = myDal.ExecuteScalar(myCommand);
            if (obj != null)
            {
                return (int)obj;
            }

            return -1;
        }

        /// <summary>
        /// 拼接机构权限条件
        /// </summary>
        /// <param name="funcCode"></param>
        /// <param name="tableName">表名（用来区分</param>
        /// <returns></returns>
        public string GetBMRightSql(string funcCode, string tableName)
        {
            if (_userId == HrConst.IntSystemAdminCode) return "(1=1)";
            var lists = WebRightAssign.GetBMRight(_userId, funcCode, tableName);
            if (lists.Count == 0)
            {
                // No organisation rights gives "(1=2)", which matches no rows.
                return "(1=2)";
            }
            var sql = "";
            foreach (var t in lists)
            {
                // ORs one prefix match per code. Codes "01" and "0203" give "(BM0000 LIKE '01%' OR
                // BM0000 LIKE '0203%' )".
                if (sql == "")
                    sql = "BM0000 LIKE '" + t.BM0000 + "%' ";
                else
                    sql = sql + "OR BM0000 LIKE '" + t.BM0000 + "%' ";
            }
            sql = "(" + sql + ")";
            // Only BM_ZWTX, in any letter case, gets its record filter appended, with the
            // "BM_ZWTX." prefix removed.
            if (tableName.Equals("BM_ZWTX", StringComparison.OrdinalIgnoreCase))
                sql += " AND " + GetRecordPermission("BM_ZWTX", "090192").Replace("BM_ZWTX.", "");
            return sql;
        }

        public string GetFolderRight(string funcCode, string tableName)
        {
            // There is no admin shortcut here, so the admin id also goes through
            // WebRightAssign.GetBMRight. No rows gives "(1=2)".
            var lists = WebRightAssign.GetBMRight(_userId, funcCode, tableName);
            if (lists.Count == 0)
            {
                return "(1=2)";
            }
            // Quotes each code for an exact IN match. Codes A and B give
            // "(ZPResumeInfo.ResumeFolderBM0000 IN ('A','B'))".
            var strWhere = string.Join(',', lists.Select(t => $"'{t.BM0000}'"));
            return "(ZPResumeInfo.ResumeFolderBM0000 IN (" + strWhere + "))";
        }
    }
}
