/*
 * Loads one H12 node by its code and works out the code and parent code for a node about to be
 * inserted. AddNewMode "ADDSAME" places it next to the loaded node and "ADDNEXT" under it; the
 * mode is compared after trimming and upper-casing. Codes grow two characters per level: the first
 * child of "A01" is "A0101", and later codes add one to the last two digits of the sibling with
 * the highest id. When the loaded node is an endmark row, checked through
 * PerCaseGradeFunc.IsEndMark, both insert methods ignore the mode. GetInsertId then gives the next
 * top-level code and GetInsertParentId gives "".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyHRDAL;

namespace TelleLia.Perform
{
    /// <summary>
    /// 考核主线树ID函数,为了操作新建子结点、新建平结点的
    /// </summary>
    public class PerCaseGradeFuncId
    {
        //用于返回结果
        string treeId;
        /// <summary>
        /// A null parent reads as "", since DBNull's text is empty, and IsRoot treats "" as root.
        /// </summary>
        string _parentId;
        string addNewWay = "";
        string endmark = "";
        //考核主题和考核要素的斜线关	
        string _saleChildParent = "";
        int grade=0;
        public PerCaseGradeFuncId()
        {
            this.treeId = "";
            this._parentId = "";
            this.endmark = "";
            this.addNewWay = "";
        }

        public PerCaseGradeFuncId(string tid)
        {
            this.treeId = "";
            this._parentId = "";
            this.endmark = "";
            this.addNewWay = "";
            THRCommand cmd = new THRCommand("select BM0000,PARENTBM,GRADE,ENDMARK from H12 where bm0000=@bm0000");
            cmd.Parameters.AddWithValue("@bm0000", tid ?? "");
            THRDAL myDal = new THRDAL();
            System.Data.Common.DbDataReader dr = myDal.ExecuteReader(cmd);
            if (dr.Read())
            {
                this.treeId = dr.GetValue(0).ToString();
                this._parentId = dr.GetValue(1).ToString();
                // A DBNull grade is read as 0.
                this.grade = (dr.GetValue(2)==null || dr.IsDBNull(2))?0:int.Parse(dr.GetValue(2).ToString());
                this.endmark = dr.GetValue(3).ToString();
            }
            else
            {
                // With no row, treeId keeps the requested code so the insert methods still search
                // under it, while parent, grade and endmark stay empty or 0.
                this.treeId = tid;
                this._parentId = "";
                this.grade = 0;
                this.endmark = "";
            }
            myDal.Close();
            dr.Close();
        }

        public bool ExecuteSql(string tSql)
        {
            THRDAL myDal = new THRDAL();
            bool res = myDal.ExecuteNonQuery(tSql);
            myDal.Close();
            return res;
        }

        /// <summary>基于条件获取新ID号码
        /// 对叶结点而言，即获取兄弟结点
        /// 对非叶结点而言，即是获取 子结点(兄弟也是子结点)
        /// </summary>
        /// <returns></returns>
        public string GetInsertId()
        {
            string id = "";
            PerCaseGradeFunc cn = new PerCaseGradeFunc();
            cn.KhSortBM0000 = treeId;
            if (!cn.IsEndMark)
            {
                if (addNewWay.ToUpper().Trim() == "ADDSAME")
                {
                    return GetMaxBrotherCode();
                }
                else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
                {
                    id = GetMaxChildCode();
                }
            }
            else //在指标层,只能是获取兄弟结点
            {
                return GetMaxBrotherCodeBySort();
            }
            // Under a non-endmark node, a mode other than ADDSAME or ADDNEXT falls through to "".
            return id;
        }
        /// <summary>
        /// 取得parentId
        /// </summary>
        /// <returns></returns>
        public string GetInsertParentId()
        {
            // ADDSAME gives the new node the current node's parent and ADDNEXT gives it the
            // current node itself; any other mode gives "".
            if (addNewWay.ToUpper().Trim() == "ADDSAME")
            {
                PerCaseGradeFunc cn = new PerCaseGradeFunc();
                cn.KhSortBM0000 = treeId;
                if (cn.IsEndMark) //C节点是指标
                    return "";
                return _parentId;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {
                PerCaseGradeFunc cn = new PerCaseGradeFunc();
                cn.KhSortBM0000 = treeId;
                if (cn.IsEndMark) //C节点是指标
                    return "";
                return this.treeId;
            }
            return "";
        }
        /// <summary>
        /// Adds one to the last two characters, e.g. "A0107" gives "08". Past 99 it returns an
        /// empty string: the level is full.
        /// </summary>
        private string GetTwoBitChar(string nod)
        {
            int j = int.Parse(nod.Substring(nod.Length - 2, 2)) + 1;
            switch (j.ToString().Length)
            {
                case 1:
                    return "0" + j.ToString();
                case 2:
                    return j.ToString();
                default:
                    return "";
            }
        }
        /// <summary>
        /// Swaps the two-digit suffix for the next one, e.g. "A0103" becomes "A0104". The code must
        /// be at least two characters long with numeric last two characters. After "99" the level
        /// is full and "" is returned.
        /// </summary>
        private string HasChild(string pId)
        {
            string retVal = GetTwoBitChar(pId);
            return retVal == "" ? "" : pId.Substring(0, pId.Length - 2) + retVal;
        }
        /// <summary>
        /// 是否根节点
        /// </summary>
        /// <returns></returns>
        public bool IsRoot()
        {
            // Also true when the constructor found no row, since the parent then stays "".
            return string.IsNullOrEmpty(_parentId);
        }
        #region ' PRIVATE  METHOD
        /// <summary>基于兄弟关系获取新ID号码
        /// </summary>
        /// <returns></returns>
        private string GetMaxBrotherCode()
        {
            string allCode = "";
            string strSql = "";
            THRCommand cmd;
            // Top-level siblings are rows whose parentbm is empty or null; isnull maps null to
            // '-100' before the compare. Only non-endmark rows count and 'AAAAAAAA' is skipped.
            // The highest id, not the highest code, picks the sibling to increment.
            if (_parentId == "")
            {
                strSql = "select bm0000 from H12 where id=(";
                strSql = strSql + "select max(id) from H12 ";
                strSql = strSql + "where (parentbm='' or isnull(parentbm,'-100')='-100') and bm0000<>'AAAAAAAA' and endmark=0)";
                cmd = new THRCommand(strSql);
            }
            else
            {
                strSql = "select bm0000 from H12 where id=(select max(id) from H12 where parentbm=@parentbm and bm0000<>'AAAAAAAA' and endmark=0)";
                cmd = new THRCommand(strSql);
                cmd.Parameters.AddWithValue("@parentbm", _parentId ?? "");
            }
            THRDAL myDal = new THRDAL();
            object retValObj = myDal.ExecuteScalar(cmd);
            if (retValObj != null)
            {
                // E.g. a last sibling "A0103" gives "A0104"; after "A0199" the result is "".
                allCode = HasChild(retValObj.ToString());
            }
            else
            {
                // With no sibling yet, the first top-level code is "A01"; otherwise it is the
                // parent's code plus "01".
                if (_parentId == "")
                {
                    allCode = "A01";
                }
                else
                {
                    allCode = _parentId + "01";
                }
            }
            myDal.Close();
            return allCode;
        }
        private string GetMaxBrotherCodeBySort()
        {
            // Ignores _parentId and always searches the top level, so an endmark node gets a
            // top-level code; with no top-level row it gives "A01".
            string allCode = "";
            string strSql = "";
            strSql = "select bm0000 from H12 where id=(";
            strSql = strSql + "select max(id) from H12 ";
            strSql = strSql + "where (parentbm='' or isnull(parentbm,'-100')='-100') and bm0000<>'AAAAAAAA' and endmark=0)";

            THRDAL myDal = new THRDAL();
            object retValObj = myDal.ExecuteScalar(strSql);
            if (retValObj != null)
            {
                allCode = HasChild(retValObj.ToString());
            }
            else
            {
                allCode = "A01";
            }
            myDal.Close();
            return allCode;
        }
        /// <summary>  基于从属关系获取新ID号码
        /// 左边两位：上一级结点
        /// 右边两位：数据库中取得，无则01
        /// </summary>
        /// <returns></returns>
        private string GetMaxChildCode()
        {
            string allCode = "";
            // Children are rows whose parentbm equals the loaded node's own code, with the same
            // filters as the sibling search.
            THRCommand cmd = new THRCommand("select bm0000 from H12 where id=(select max(id) from H12 where parentbm=@parentbm and bm0000<>'AAAAAAAA' and endmark=0)");
            cmd.Parameters.AddWithValue("@parentbm", treeId ?? "");
            THRDAL myDal = new THRDAL();
            object retValObj = myDal.ExecuteScalar(cmd);
            if (retValObj != null)
            {
                allCode = HasChild(retValObj.ToString());
            }
            else
            {
                // With no child yet, the first child is the node's code plus "01", e.g. "A0102"
                // gives "A010201".
                if (treeId != "")
                {
                    allCode = treeId + "01";
                }
                else
                {
                    allCode = "A01";
                }
            }
            myDal.Close();
            return allCode;
        }
        #endregion
        #region '  attributes
        public string AddNewMode
        {
            // Read by GetInsertId and GetInsertParentId; for a non-endmark node the default ""
            // makes both return "".
            set { addNewWay =  value; }
            get { return addNewWay; }
        }
        public string currTreeId
        {
            get { return treeId; }
        }
        public string parendId
        {
            get { return _parentId; }
        }
        /// <summary>
        /// Only stored and returned here.
        /// </summary>
        public string SaleChild
        {
            get { return _saleChildParent; }
            set { _saleChildParent = value; }
        }
        #endregion
    }
}
