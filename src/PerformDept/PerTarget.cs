/*
 * Maintains the assessment targets of one sort code. They are either chosen employees (A01.A0188)
 * or departments (B01.Dept_Code) stored as H19 rows, or a typed condition, with state and
 * condition text kept in H14Dept. The constructor loads mode, state and condition. SaveSelect and
 * DeleteSelect change H19 and rebuild the H14Dept condition through InitCond with state '01',
 * while ObjectSave stores _Condition with state '02' and empties H19. State "00" means no H14Dept
 * row yet, so saves insert instead of update.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Web;
using System.Collections;

namespace TelleLia.PerformDept
{
    public class PerTarget
    {
        //定义考核对象
        private int _ProjId;
        /// <summary>
        /// _Mode is "02" for employees, "01" for departments and "" when H12Dept has no row for the
        /// sort code. _State is "00" (no H14Dept row), "01" (selection) or "02" (typed condition).
        /// _ProjId goes to H14Dept.H1405 in ObjectSave.
        /// </summary>
        private string _SortId = "";
        private string _Mode = "";
        private string _State = "";
        private string _Condition = "";

        //初始化考核对象
        public PerTarget(string SortId)
        {
            // _SortId is set first because the three loaders below all filter on it.
            _SortId = SortId;
            _Mode = GetObjectType();
            _State = GetStatus();
            _Condition = GetCond();
        }

        /// <summary>
        /// Message texts for the page; AlertBegin + message + AlertEnd wraps one in a script that
        /// shows a browser alert.
        /// </summary>
        public const string TiShi = "提示：";
        public const string AlertBegin = "<script langue=\"javascript\">alert(\"";
        public const string AlertEnd = "\");</script>";
        public const string sSaveSuccess = "设定条件保存成功！";
        public const string sSaveFail = "设定条件保存失败";
        public const string sSelectDeleSucc = "选择的考核对象，已经全部删除！";
        public const string sSaveSelectSucc = "选择的考核对象，已经全部保存！";
        public const string sSelectDeleNull = "没有选择考核对象，无法删除";
        public const string sSelectDeleFail = "选择的考核对象，删除失败";
        public const string sSaveSelectFail = "选择的考核对象，保存失败";
        public const string sNullCon = "请设定条件后，再保存！";

        //按照条件查找考核对象数据库表中的并且符合table中的
        public string InitCond()
        {
            // Builds an OR chain over this sort code's H19 rows, with employee ids unquoted and
            // department codes quoted. Rows '01' and '0102' in department mode give
            // "B01.Dept_Code='01' or B01.Dept_Code='0102' ", and no rows give "".
            string mResult = "";
            string mField = "";
            bool bFlag = false;
            string selSql = "select H1903 from H19 where BM0000='" + SqlText(_SortId) + "'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            string mAdd = "";
            string mAdd1 = "";
            if (_Mode == "02")
            {
                mField = "A01.A0188";
                mAdd = "";
                mAdd1 = "";

            }
            else
            {
                mField = "B01.Dept_Code";
                mAdd = "'";
                mAdd1 = "'";
            }
            while (dr.Read())
            {
                bFlag = true;
                mResult = mResult + mField + "=" + mAdd + dr.GetString(0) + mAdd1 + " or ";
            }
            if (bFlag == false)
            {
                mResult = "";
            }
            else
            {
                // Cutting three characters drops the final "or " but keeps the space before it.
                mResult = mResult.Substring(0, mResult.Length - 3);
            }
            dr.Close();
            thrdal.Close();
            return mResult;

        }

        /// <summary>
        /// Holds the typed condition that ObjectSave writes to H1404; the constructor fills it from
        /// GetCond.
        /// </summary>
        public string SetCondition
        {
            set { _Condition = value; }
            get { return _Condition; }
        }

        /// <summary>
        /// Returns H1404 for the sort code, or "" when there is no row; a null column also gives ""
        /// through DBNull's ToString.
        /// </summary>
        public string GetCond()
        {
            string mResult = "";
            string selSql = "select H1404 from H14Dept where BM0000='" + SqlText(_SortId) + "'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            if (dr.Read())
            {
                mResult = dr.GetValue(0).ToString();
            }
            else
            {
                mResult = "";
            }
            dr.Close();
            thrdal.Close();
            return mResult;
        }
        /// <summary>
        /// DeleteSelect reads a null result as no matching rows left.
        /// </summary>
        public object GetData(string tSql)
        {
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            return thrdal.ExecuteScalar(tSql);
        }
        //选择根结点
        public string GetMinDept()
        {
            // Smallest Dept_code among departments whose parentcode is 'root'; MIN over no rows
            // still returns one null row, which becomes "".
            string mResult = "";
            string selSql = "select min(Dept_code) from b01 where parentcode='root'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            if (dr.Read())
            {
                mResult = dr.GetValue(0).ToString();
            }
            else
            {
                mResult = "";
            }
            dr.Close();
            thrdal.Close();
            return mResult;
        }
        /// <summary>
        /// Smallest H12Dept code owned by the user or shared, where a null share counts as shared
        /// through isnull(share,1); "" when none match.
        /// </summary>
        public string GetMinCode(string A0188)
        {
            string mResult = "";
            string selSql = "select min(bm0000) from H12Dept where A0188='" + SqlText(A0188) + "' or isnull(share,1)='1'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            if (dr.Read())
            {
                mResult = dr.GetValue(0).ToString();
            }
            else
            {
                mResult = "";
            }
            dr.Close();
            thrdal.Close();
            return mResult;
        }
        /// <summary>
        /// Returns THRDAL's success flag; ObjectSave and SaveSelect send two-statement batches
        /// through it.
        /// </summary>
        public bool ExecuteSql(string tSql)
        {
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            return thrdal.ExecuteNonQuery(tSql);
        }
        public string SetMode
        {
            set { _Mode = value; }
            get { return _Mode; }
        }
        /// <summary>
        /// Only a trimmed value of exactly "02" yields employee mode; any other value, null
        /// included, yields "01". A missing H12Dept row yields "", which InitCond and SaveSelect
        /// treat like departments.
        /// </summary>
        public string GetObjectType()
        {
            string mResult = "";
            string selSql = "select ObjectType from H12Dept where BM0000='" + SqlText(_SortId) + "'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            if (dr.Read())
            {
                if (dr.GetValue(0).ToString().Trim() == "02")
                {
                    mResult = "02";
                }
                else
                {
                    mResult = "01";
                }
            }
            else
            {
                mResult = "";
            }
            dr.Close();
            thrdal.Close();
            return mResult;
        }
        public int SetProjId
        {
            set { _ProjId = value; }
            get { return _ProjId; }
        }
        public string SetSortId
        {
            set { _SortId = value; }
            get { return _SortId; }
        }
        public string SetState
        {
            set { _State = value; }
            get { return _State; }
        }

        //工具类方法
        public string GetModeTableName()
        {
            // Maps "02" to A01 and "01" to B01; any other mode, such as "", is returned unchanged.
            string strTableName = "";
            strTableName = _Mode;
            switch (strTableName)
            {
                case "02":
                    return "A01";
                case "01":
                    strTableName = "B01";
                    break;
            }
            return strTableName;
        }
        /// <summary>
        /// A trimmed H1403 of "01" means a selection-based set, and any other existing row, null
        /// included, means a typed condition "02". No row gives "00", which makes ObjectSave and
        /// SaveSelect insert.
        /// </summary>
        public string GetStatus()
        {
            string mResult = "";
            string selSql = "select H1403 from H14Dept where BM0000='" + SqlText(_SortId) + "'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            if (dr.Read())
            {
                if (dr.GetValue(0).ToString().Trim() == "01")
                {
                    mResult = "01";
                }
                else
                {
                    mResult = "02";
                }
            }
            else
            {
                mResult = "00";
            }
            dr.Close();
            thrdal.Close();
            return mResult;
        }
        /// <summary>
        /// Joins the ids into an equality OR chain with quotes doubled: ["a","b"] with "H1903"
        /// gives "H1903='a' or H1903='b'"; an empty array gives "".
        /// </summary>
        public string GetSelect(string[] tSelectId, string tField)
        {
            string mResult = "";
            for (int i = 0; i < tSelectId.Length; i++)
            {
                mResult = mResult + tField + "='" + SqlText(tSelectId[i]) + "'";
                if ((i + 1) != tSelectId.Length)
                {
                    mResult += " or ";
                }
            }
            return mResult;
        }

        /// <summary>
        /// Like GetSelect, but skips ids already stored in H19 for this sort code, by exact
        /// case-sensitive match. Stored "01" and input ["01","02"] give "Dept_Code='02' ", and an
        /// input that is fully stored gives "".
        /// </summary>
        public string GetSelectWhere(string[] tSelectId, string tField)
        {
            string mResult = "";
            bool isNotExist = false;

            ArrayList mArray = new ArrayList();
            string selSql = "select H1903 from H19 where BM0000='" + SqlText(_SortId) + "'";
            MyHRDAL.THRDAL thrdal = new MyHRDAL.THRDAL();
            DbDataReader dr = thrdal.ExecuteReader(selSql);
            while (dr.Read())
            {
                mArray.Add(dr["H1903"].ToString());
            }
            dr.Close();
            thrdal.Close();

            if (mArray.Count > 0)
            {
                for (int i = 0; i < tSelectId.Length; i++)
                {
                    //去除已经存在的数据
                    isNotExist = true;
                    for (int j = 0; j < mArray.Count; j++)
                    {
                        if (tSelectId[i].ToString() == mArray[j].ToString())
                        {
                            isNotExist = false;
                            break;
                        }
                    }

                    //不存在则添加
                    if (isNotExist)
                    {
                        mResult = mResult + tField + "='" + SqlText(tSelectId[i]) + "' or ";
                    }
                }
            }
            else
            {
                for (int i = 0; i < tSelectId.Length; i++)
                {
                    mResult = mResult + tField + "='" + SqlText(tSelectId[i]) + "'";
                    if ((i + 1) != tSelectId.Length)
                    {
                        mResult += " or ";
                    }
                }
            }
            // Only the branch that skips stored ids leaves a trailing " or "; cutting three
            // characters keeps a trailing space.
            if (mResult.EndsWith(" or "))
            {
                mResult = mResult.Substring(0, mResult.Length - 3);
            }
            return mResult;
        }

        //保存数据
        public bool ObjectSave()
        {
            // With no H14Dept row, inserts one in condition state '02' with _Condition and
            // _ProjId. Otherwise updates it the same way and, in the same batch, deletes every H19
            // row of the sort code, discarding the explicit selection.
            string mExcSql = "";
            if (_State == "00")
            {
                mExcSql = "insert into H14Dept (BM0000,H1403,H1404,H1405) values('" + SqlText(_SortId) + "','02','" + SqlText(_Condition) + "'," + _ProjId + ")";
                return ExecuteSql(mExcSql);
            }
            else
            {
                mExcSql = "update H14Dept set H1403='02',H1404='" + SqlText(_Condition) + "',H1405=" + _ProjId + " where BM0000='" + SqlText(_SortId) + "'" + " ;\r\n " +
                       " delete from H19 where BM0000='" + SqlText(_SortId) + "'";
                return ExecuteSql(mExcSql);
            }
        }
        public bool DeleteSelect(string[] SelectId)
        {
            string mExcSql = "";
            string mKeySql = "";
            bool mResult = false;
            if (SelectId.Length < 1)
            {
                return mResult;
            }
            else
            {
                mKeySql = GetSelect(SelectId, "H1903");
            }
            if (mKeySql != "")
            {
                // Removes only the listed H19 rows of this sort code.
                mExcSql = "delete from H19 where BM0000='" + SqlText(_SortId) + "' and (" + mKeySql + ")";
                mResult = ExecuteSql(mExcSql);
                //查找是否存在对象组内是否还有数据
                mExcSql = "select BM0000 from H19 where BM0000='" + SqlText(_SortId) + "'";

                // When no H19 rows remain, the H14Dept row is deleted, so the next load sees state
                // "00". Otherwise the condition is rebuilt from the remaining rows, wrapped in
                // parentheses, with quotes doubled for the string literal.
                if (GetData(mExcSql) == null)
                {
                    mExcSql = "delete H14Dept where BM0000='" + SqlText(_SortId) + "'";
                }
                else
                {
                    string mCond = InitCond();
                    mExcSql = "update H14Dept set H1404='(" + mCond.Replace("\'", "\'\'") + ")' where BM0000='" + SqlText(_SortId) + "'";
                }
                return ExecuteSql(mExcSql);
            }
            return false;
        }

        public bool SaveSelect(string[] SelectId)
        {
            string mExcSql = "";
            string mKeySql = "";
            bool mResult = false;
            string mField = "";
            string mTable = "";

            // Employee mode copies A0188 from A01, any other mode Dept_Code from B01.
            if (_Mode == "02")
            {
                mTable = "A01";
                mField = "A0188";
            }
            else
            {
                mTable = "B01";
                mField = "Dept_Code";
            }

            if (SelectId.Length < 1)
            {
                return mResult;
            }
            else
            {
                mKeySql = GetSelectWhere(SelectId, mField);
            }
            // Inserting through a select on A01 or B01 adds only ids that exist there. When
            // GetSelectWhere finds nothing new, the method returns true without touching the
            // database.
            if (mKeySql != "")
            {
                mExcSql = "insert into H19(BM0000,H1903) select '" + SqlText(_SortId) + "'," + mField + " from " + mTable + " where " + mKeySql;
                mResult = ExecuteSql(mExcSql);
                string mCond = InitCond();
                // State "00" inserts the H14Dept row in selection state '01' with the rebuilt
                // condition.
                if (_State == "00")
                {
                    mExcSql = "insert into H14Dept (BM0000,H1403,H1404) values('" + SqlText(_SortId) + "','01','(" + mCond.Replace("\'", "\'\'") + ")')";
                    return ExecuteSql(mExcSql);
                }
                else
                {
                    // The WebConditionSet row linked through H1405 is deleted before the update
                    // clears H1405 in the same batch, since the subquery needs the old value.
                    string mAdd = "delete from WebConditionSet where SetId=(select h1405 from H14Dept where BM0000='" + SqlText(_SortId) + "') \r\n ";
                    mExcSql = mAdd + "update H14Dept set H1403='01',H1404='(" + mCond.Replace("\'", "\'\'") + ")',H1405=null where BM0000='" + SqlText(_SortId) + "'";
                    return ExecuteSql(mExcSql);
                }
            }
            return true;
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
