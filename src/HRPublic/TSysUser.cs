/*
 * Wraps permission and login calls for one user ID. Each method builds a fresh HrUserFun for the
 * stored ID and returns its answer unchanged, so no result is kept between calls.
 */
using System;
using System.Collections.Generic;
using TelleLia.Pub;

namespace TelleLia.HRPublic
{
    public class TSysUser
    {
        /// <summary>
        /// Set once by the constructor and passed to every HrUserFun created here.
        /// </summary>
        private int FUserId;
        public Dictionary<string, int> DicTableColRight;

        public TSysUser(int UserID)
        {
            FUserId = UserID;
        }

        /// <summary>
        /// 取表格列的属性
        /// </summary>
        /// <param name="ColumnID"></param>
        /// <returns></returns>
        public int GetColumnRight(int ColumnID)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetColumnPermission(ColumnID);
        }

        /// <summary>
        /// 取组织机构权限
        /// </summary>
        /// <param name="FunCode"></param>
        /// <returns></returns>
        public string GetDeptRight(string FunCode)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetDeptPermission(FunCode);
        }

        /// <summary>
        /// 取人员权限
        /// </summary>
        /// <returns></returns>
        public string GetEmployeeRight(string FunCode)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetEmployeePermission(FunCode);
        }

        public bool GetFunRight(string FuncCode)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetFunPermission(FuncCode);
        }

        /// <summary>
        /// 取记录权限
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public String getRecordRight(string tablename, string funccode)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetRecordPermission(tablename, funccode);
        }

        /// <summary>
        ///  取表编辑权限
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public int GetTableEditRight(string TableName)
        {
            HrUserFun uiRight = new HrUserFun(FUserId);
            return uiRight.GetTableEditPermission(TableName);
        }

        /// <summary>
        /// A static lookup by user name; it does not use the ID this object was built with.
        /// </summary>
        public int GetUserId(string UserName)
        {
            return HrUserFun.GetUserIdByA0190(UserName);
        }

        public int Login(string UserName, string PassWord)
        {
            // HrUserFun is built from the stored ID, not from UserName, and its int result is
            // passed through unchanged.
            HrUserFun uiRight = new HrUserFun(FUserId);

            return uiRight.Login(UserName, PassWord, false);
        }
    }
}
