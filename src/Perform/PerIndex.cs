/*
 * PerIndex handles one node of a code tree stored in H17, where each level adds two digits to the
 * parent code (03, 0302, 030201), together with the node's detail rows in H18 and H20. The
 * constructor loads the node's parent, grade, end mark and H1705 value. AddNewMode then decides
 * whether the GetInsert methods describe a new sibling (ADDSAME), a new child (ADDNEXT) or a
 * detail (ADDDETAIL). CopyIndex copies a subtree from the H02, H03 and H10 template tables in
 * ordered steps; copied rows carry a marker in H1704, H1804 or H2010 until the last step clears
 * it, and a failed step deletes every marked row. Values are put into SQL text through SqlText and
 * SqlLikeText, and most methods open a new THRDAL for each call.
 */
using System;
using System.Data;
using MyHRDAL;

namespace TelleLia.Perform
{
    /// <summary>
    /// PerIndex 的摘要说明。
    /// </summary>
    public class PerIndex
    {
        #region "私有属性"
        /// <summary>
        /// Code of the current node; its first four characters are the top-level code used for the
        /// H15 and H12 lookups.
        /// </summary>
        private string treeId;
        private string _parentId;
        /// <summary>
        /// 同级指标末级标志
        /// </summary>
        private string endmark;
        /// <summary>
        /// Compared after ToUpper and Trim against ADDSAME, ADDNEXT and ADDDETAIL; an empty or
        /// other value makes the GetInsert methods return "" or 0.
        /// </summary>
        private string addNewWay;
        /// <summary>
        /// Level read from GRADE; stays 0 when the code has no H17 row.
        /// </summary>
        private int grade;
        /// <summary>
        /// Holds H1705; CheckCopy treats any non-empty value as linked, and GetDetail uses it as
        /// the H03 code.
        /// </summary>
        private string isBuy;	//表示是否带入范围
        /// <summary>
        /// Template code prefix that CopyIndex copies from; it stays null until SaleChild is set.
        /// </summary>
        private string _saleChild;
        #endregion
        #region "构造函数"
        /// <summary>
        /// Every string field starts as "" and grade as 0, so the add-mode methods give empty
        /// results until AddNewMode is set.
        /// </summary>
        public PerIndex()
        {
            treeId = "";
            _parentId = "";
            endmark = "";
            addNewWay = "";
            isBuy = "";
        }

        /// <summary>
        /// Loads the node by exact code; when no row is found, tid is still kept as treeId with an
        /// empty parent, so GetInsertId takes its root branch.
        /// </summary>
        public PerIndex(string tid)
        {
            this.treeId = "";
            this._parentId = "";
            this.endmark = "";
            this.addNewWay = "";
            this.isBuy = "";
            string _sql = "select BM0000,PARENTBM,GRADE,ENDMARK,H1705 from H17 where bm0000='" + SqlText(tid) + "'";
            THRDAL tDal = new THRDAL();
            System.Data.Common.DbDataReader dr = tDal.ExecuteReader(_sql);
            if (dr.Read())
            {
                this.treeId = dr.GetValue(0).ToString();
                this._parentId = dr.GetValue(1).ToString();
                this.grade = dr.GetValue(2) == null ? 0 : int.Parse(dr.GetValue(2).ToString());
                this.endmark = dr.GetValue(3).ToString();
                this.isBuy = dr.GetValue(4) == null ? "" : dr.GetValue(4).ToString();
            }
            else
            {
                this.treeId = tid;
                this._parentId = "";
                this.grade = 0;
                this.endmark = "";
                this.isBuy = "";
            }
            // The reader is closed before its connection.
            dr.Close();
            tDal.Close();
        }
        #endregion
        #region "主要方法"
        /// <summary>
        /// 删除当前指标
        /// </summary>
        public void Delete()
        {
            // ADDNEXT deletes this code's H18 rows and then recomputes grade for every H17 row
            // from code length, e.g. 030201 gives (6-4)/2 = 1. ADDDETAIL deletes H17 rows whose
            // parent starts with this code and H18 rows under it except the code's own. Any other
            // mode passes an empty string to ExecuteSql.
            string strDel = "";
            if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {
                strDel = "delete from H18 where BM0000='" + SqlText(treeId) + "'";
                strDel = strDel + " \r\n update H17 set grade=(len(bm0000)-4)/2";
            }
            else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
            {
                string tmpStr = "delete from H17 where parentbm like '" + SqlLikeText(treeId) + "%'";
                strDel = tmpStr + " \r\n delete from H18 where bm0000 like '" + SqlLikeText(treeId) + "%' and bm0000<>'" + SqlText(treeId) + "'";
            }
            ExecuteSql(strDel);
        }
        /// <summary>
        /// Steps run in a fixed order: Insert copies marked rows under template codes, SeeSameLevel
        /// links H18 rows to grades, UpdateHome recodes H17 and H20, and Update recodes H18 and
        /// clears the markers. Each step runs only when the previous one returned true.
        /// </summary>
        public bool CopyIndex()
        {
            string strInsertTreeId = GetInsertId();//被复制的编码， 如：030201
            // An empty code means the target level is full (past 99) or the mode yields no code,
            // so nothing is written.
            if (strInsertTreeId == "")
                return false;
            // The current grade is captured here and added to each copied row's grade in
            // UpdateHome.
            string iGrade = grade.ToString();
            string oWhere = _saleChild; //参照的来源编码，如:03
            // Only the leading source code is rewritten to the new code, so for source 03 and new
            // code 030201 the source 0301 becomes 03020101.
            string tOwhere = "stuff(BM0000,1,len('" + SqlText(oWhere.Trim()) + "'),'" + SqlText(strInsertTreeId.Trim()) + "')";
            string tPwhere = "stuff(parentbm,1,len('" + SqlText(oWhere.Trim()) + "'),'" + SqlText(strInsertTreeId.Trim()) + "')";
            bool succeeded = Insert();
            if (succeeded)
            {
                succeeded = SeeSameLevel();
            }
            if (succeeded)
            {
                succeeded = UpdateHome(iGrade, tOwhere, tPwhere);
            }
            if (succeeded)
            {
                succeeded = Update(strInsertTreeId, tOwhere);
            }
            if (!succeeded)
            {
                // The cleanup selects by marker, so it removes rows left by any step that ran
                // before the failure.
                ExecuteSql("delete from H17 where H1704='复制中'; \ndelete from H18 where H1804='复制中'; \ndelete from H20 where H2010='复制中';");
                return false;
            }
            return true;

        }
        /// <summary>
        /// The H1704 lookup works because Insert stored each row's template code in H1705. This
        /// step must run last, since clearing the markers hides the rows from the earlier
        /// marker-based updates and from the cleanup.
        /// </summary>
        private bool Update(string tNewP, string tOwhere)
        {
            string partNewbm = tNewP;
            // The root of the copied subtree is re-parented to the current node after recoding.
            // The H18 rows are recoded here and the H17, H18 and H20 markers are cleared, so they
            // count as finished.
            string updateSql = "update H17 set parentbm='" + SqlText(treeId.Trim()) + "' where bm0000='" + SqlText(partNewbm.Trim()) +
                "'; \n update H18 set BM0000=" + tOwhere + ",h1804='' where h1804='复制中';" +
                " \n update H17 set H1704=(select H0204 from H02 where H17.H1705=H02.BM0000 and H02.BM0000 like '" + SqlLikeText(_saleChild) + "%') where h1704='复制中';" +
                " \n update H20 set H2010='' where H2010='复制中';";
            return ExecuteSql(updateSql);
        }

        /// <summary>
        /// 删除当前指标及下级指标。如果父节点的当前子节点是惟一的，那么将父节点的末级标志置为1
        /// </summary>
        public bool DeleteIndex()
        {
            // Deletes the subtree by code prefix in H17, H18 and H20. The parent's end mark is set
            // to 1 only when no H17 row still names it as parent; this runs after the H17 delete,
            // so removing the only child 030201 under 0302 marks 0302 as an end node. The h13_h17
            // delete runs only when that table exists, and its pattern has no trailing %, so it
            // matches only the code itself.
            string strDel = "delete from H17 where bm0000 like '" + SqlLikeText(treeId) + "%' \r\n update H17 set endmark=1 where bm0000='" + SqlText(_parentId) + "' and (select count(bm0000) from h17 where ParentBM='" + SqlText(_parentId) + "')=0 \r\n delete from H18 where bm0000 like '" + SqlLikeText(treeId) + "%' \r\n delete from H20 where bm0000 like '" + SqlLikeText(treeId) + "%' \r\n if exists(select 1 from sysobjects where name='h13_h17' and xtype='u') \r\n delete from h13_h17 where bm0000 like '" + SqlLikeText(treeId) + "'";
            return ExecuteSql(strDel);
        }
        /// <summary>
        /// Removes a single detail row by its H1801 key.
        /// </summary>
        public bool DeleteDetail(string DetailId)
        {
            string strDel = "delete from H18 where H1801='" + SqlText(DetailId) + "'";
            return ExecuteSql(strDel);
        }
        /// <summary>
        /// Returns whatever ExecuteNonQuery reports for the whole batch.
        /// </summary>
        public bool ExecuteSql(string tSql)
        {
            THRDAL tDal = new THRDAL();
            return tDal.ExecuteNonQuery(tSql);
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Also wraps [, % and _ in brackets so they match literally in LIKE; [ is replaced first
        /// so the brackets added later are not escaped again. For example, a_1 becomes a[_]1.
        /// </summary>
        private static string SqlLikeText(string value)
        {
            return SqlText(value).Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }
        /// <summary>
        /// 判断是否存在下级子节点
        /// </summary>
        public bool HasChild()
        {
            string strSQL;
            // Counts H17 codes that contain the first four characters of the code anywhere; for
            // 030201 the pattern is %0302%. A count above 1 is taken as having children, since the
            // node itself matches.
            strSQL = "select count(BM0000) from H17 where BM0000 like " + "'%'+substring('" + SqlText(treeId) + "',1,4)+'%'";
            bool bhc = false;
            THRDAL tDal = new THRDAL();
            Object obj = tDal.ExecuteScalar(strSQL);
            if (obj != null)
                if (int.Parse(obj.ToString()) > 1)
                    bhc = true;
            tDal.Close();
            return bhc;
        }

        /// <summary>
        /// ADDSAME reuses the current end mark, ADDNEXT gives "1", and any other mode gives "".
        /// </summary>
        public string GetInsertEndMark()
        {
            string e = "";
            if (addNewWay.ToUpper().Trim() == "ADDSAME")
            {
                return endmark;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {
                return "1";
            }
            return e;
        }

        /// <summary>
        /// 获取新节点应存储的节点级数
        /// </summary>
        public int GetInsertGrade()
        {
            // ADDSAME and ADDDETAIL keep the current grade, ADDNEXT adds one, and any other mode
            // gives 0.
            int g = 0;

            if (addNewWay.ToUpper().Trim() == "ADDSAME")
            {
                return grade;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {

                return int.Parse(grade.ToString()) + 1;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
            {
                g = grade;
            }
            return g;
        }
        /// <summary>
        /// 获取要新增加的指标的编码
        /// </summary>
        public string GetInsertId()
        {
            // With a parent, ADDSAME gives the next sibling code, ADDNEXT the next child code and
            // ADDDETAIL the node's own code. For a root (empty parent), ADDSAME is not handled and
            // yields "".
            string p = "";
            if (_parentId != "")
            {
                if (addNewWay.ToUpper().Trim() == "ADDSAME")
                {
                    return MaxSameLevel();
                }
                else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
                {
                    return MaxNextLevel();
                }
                else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
                {
                    p = treeId;
                }
                return p;
            }
            else
            {
                if (addNewWay.ToUpper().Trim() == "ADDNEXT")
                {
                    return MaxNextLevel();
                }
                else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
                {
                    p = treeId;
                }
                return p;
            }
        }
        /// <summary>
        /// 获取要新增加的指标的父节点
        /// </summary>
        public string GetInsertParentId()
        {
            // ADDSAME and ADDDETAIL return the current parent, ADDNEXT returns the current node,
            // and any other mode returns "".
            string p = "";
            if (addNewWay.ToUpper().Trim() == "ADDSAME")
            {
                return _parentId;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {
                return treeId;
            }
            else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
            {
                p = _parentId;
            }
            return p;
        }
        /// <summary>
        /// Returns SQL text, not data: it lists H03 items of the linked H03 code whose H0301 is not
        /// yet in H18 for this node. CheckHasFound runs it.
        /// </summary>
        public string GetDetail()
        {
            if (CheckCopy())
            {
                string _strH18 = "select * from H03 where bm0000='" + SqlText(isBuy) + "' and H0301 not in (select H1805 from H18 where bm0000='" + SqlText(treeId) + "')";
                return _strH18;
            }
            else
                return "";
        }
        private string GetNumericString(string nod)
        {
            // Increments the last two digits of the code. 0307 gives "08". 99 gives 100, which has
            // three digits and yields an empty suffix: the level is full.
            int num = int.Parse(nod.Substring(nod.Length - 2, 2)) + 1;
            string numStr = "";
            switch (num.ToString().Length)
            {
                case 1:
                    numStr = "0" + num.ToString();
                    break;
                case 2:
                    numStr = num.ToString();
                    break;
                default:
                    numStr = "";
                    break;
            }
            return numStr;
        }
        /// <summary>
        /// Top-level code, or "" when the code is shorter than four characters.
        /// </summary>
        public string GetH15Code()
        {
            string _h15 = "";
            if (treeId.Length < 4)
                return _h15;
            return treeId.Substring(0, 4);
        }
        /// <summary>
        /// Extension columns flagged CusCol in WebColumns for both H17 and H02 are appended to both
        /// column lists, so they copy by name. Rows keep their template codes here; H1705 gets the
        /// template code and H1702 gets H0202, and the recoding happens in later steps.
        /// </summary>
        private bool Insert()
        {
            string _sql = "SELECT ColName FROM WebColumns WHERE TableName = 'H17' AND ColTag LIKE '%CusCol%' AND ColName IN (SELECT ColName FROM WebColumns WHERE TableName = 'H02' AND ColTag LIKE '%CusCol%')";
            string tStrInsert = "";

            // The reader and the connection are disposed when the block ends.
            using (var tDal = new MyHRDAL.THRDAL())
            using (var dr = tDal.ExecuteReader(_sql))
            {
                while (dr.Read())
                {
                    tStrInsert +=
                        string.Format(",{0}",
                        dr[0]);//增加扩展字段
                }

                string oWhere = _saleChild; //参照的来源编码，如:03

                string tSql = "insert into H17(BM0000,MC0000,parentbm,grade,proportion,endmark,h1704,h1705,h1702 " + tStrInsert + ") \n " +
                    "select BM0000,MC0000,parentbm,grade,proportion,endmark,'复制中',BM0000,H0202 " + tStrInsert + " from H02 where BM0000 like '" +
                    SqlLikeText(oWhere) + "%' ;\r\n";
                tSql += "insert into H18(BM0000,h1803,H18.maxvalue,minvalue,h1804,h1805) \n " +
                    "select BM0000,H0305,H03.maxvalue,minvalue,'复制中',H0301 from H03 where BM0000 like '" + SqlLikeText(oWhere) + "%' ; \r\n";
                tSql += "insert into H20(BM0000,H2002,MC0000,H2005,H2007,H2008,H2009,H2010,BaseDataDescribe)\n " +
                    "select BM0000,H1002,MC0000,H1005,H1007,H1008,H1009,'复制中',BaseDataDescribe " +
                   "from H10 where BM0000 like '" + SqlLikeText(oWhere) + "%';";

                return ExecuteSql(tSql);
            }
        }

        private string HasChild(string pId)
        {
            string numStr = GetNumericString(pId);
            // This overload builds the next sibling code from a maximum sibling code: 030207
            // becomes 030208. After 030299 the level is full and the code is "".
            return numStr == "" ? "" : pId.Substring(0, pId.Length - 2) + numStr;
        }

        /// <summary>
        /// 是否能向当前节点中添加下级指标的判断，首先是不能操作超级用户的这个节点的指标
        /// 例如作属人的、管理人的。下级为末级指标，只有那些没有关联过下级指标的末级指标
        /// 才可以加，加到当前节点中。不过，因为在新增指标的时候已经做了限制，对于那些
        /// 已经使用了末级指标的节点是没有这些指标的。
        /// </summary>
        public bool CheckAddDetail()
        {
            // True when H15 has a grade row for the top-level code; ExecuteScalar returns null
            // when no row matches.
            string _sql = "select id from H15 where bm0000='" + SqlText(treeId.Substring(0, 4)) + "'";
            THRDAL tDal = new THRDAL();
            if (tDal.ExecuteScalar(_sql) == null)
                return false;
            else
                return true;
        }
        /// <summary>
        /// True whenever H1705 was non-empty when the node was loaded.
        /// </summary>
        public bool CheckCopy()
        {
            if (isBuy != "")
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 检查是否能更改等级描述。如果末级指标存在记分办法，那么不能改变等级描述
        /// </summary>
        public bool CheckGradeChange()
        {
            // Checked only when some H18 row exists under the top-level prefix; then true when
            // some H15 grade of that code is not used by any H18 row under this node.
            if (CheckSortHaveDetail())
            {
                string _sql = "select gradename from H15 where id not in ( ";
                _sql += "select distinct(H15id) from H18 where bm0000 like '" + SqlLikeText(treeId) + "%') and bm0000='" + SqlText(treeId.Substring(0, 4)) + "'";
                THRDAL tDal = new THRDAL();
                if (tDal.ExecuteScalar(_sql) != null)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// 当删除一个末级指标的时候检查它是否有下级或者末级指标
        /// </summary>
        public bool CheckHasChild()
        {
            // Looks only at direct children, matched by parentbm.
            string _sql = "select BM0000 from H17 where parentbm='" + SqlText(treeId) + "'";
            return CheckHasNext(_sql);
        }
        public bool CheckHasDetail()
        {
            string _sqlh18 = "select BM0000 from H18 where bm0000='" + SqlText(treeId) + "'";
            return CheckHasNext(_sqlh18);
        }
        public bool CheckHasFound()
        {
            // True when the GetDetail query returns a row, that is, some linked H03 item is not
            // yet attached to this node.
            string _strH18 = "";
            if (CheckCopy())
            {
                _strH18 = GetDetail();
                THRDAL dal = new THRDAL();
                if (dal.ExecuteScalar(_strH18) != null)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// True when the first row's first column is non-empty; no rows gives false.
        /// </summary>
        private bool CheckHasNext(string tSql)
        {
            bool bhn = false;
            THRDAL tDal = new THRDAL();
            System.Data.Common.DbDataReader dr = tDal.ExecuteReader(tSql);
            if (dr.Read())
            {
                if (dr.GetValue(0).ToString() != "")
                    bhn = true;
                else
                    bhn = false;
            }
            tDal.Close();
            dr.Close();
            return bhn;
        }
        /// <summary>
        /// True when the code has no H17 row.
        /// </summary>
        public bool CheckNull()
        {
            string _sql = "select BM0000 from H17 where BM0000='" + SqlText(treeId) + "'";
            THRDAL tDal = new THRDAL();
            if (tDal.ExecuteScalar(_sql) != null)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 检查是否没有使用过的等级，这里是说同一个保单的下级保单中有具有这些等级
        /// </summary>
        public bool CheckNullGrade()
        {
            // A team system always passes; otherwise true when a grade of the top-level code is
            // unused by this node's H18 rows.
            if (CheckSortZBType()) return true; //表示是团队指标
            string _sql = "select id from H15 where bm0000='" + SqlText(treeId.Substring(0, 4)) + "' and id not in (select H15id from H18 where bm0000='" + SqlText(this.treeId) + "')";
            THRDAL tDal = new THRDAL();
            if (tDal.ExecuteScalar(_sql) != null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// True when any H18 row has a code under the top-level prefix.
        /// </summary>
        public bool CheckSortHaveDetail()
        {
            string _sql = "select bm0000 from H18 where bm0000 like '" + SqlLikeText(treeId.Substring(0, 4)) + "%'";
            THRDAL tDal = new THRDAL();
            if (tDal.ExecuteScalar(_sql) != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 判断当前指标体系是否是团队指标体系
        /// </summary>
        /// <returns></returns>
        private bool CheckSortZBType()
        {
            bool flag = false;
            // isnull turns NULL into '', so only zbtype '2' counts as a team system.
            string _sql = "select isnull(zbtype,'') from h12 where bm0000='" + SqlText(this.treeId.Substring(0, 4)) + "'";
            THRDAL tDal = new THRDAL();
            if (tDal.ExecuteScalar(_sql).ToString() == "2")
            {
                flag = true;
            }
            return flag;

        }
        /// <summary>
        /// 查找该节点同级下的最大编码
        /// </summary>
        private string MaxSameLevel()
        {
            string _maxBM = "";
            // max over no rows comes back as DBNull, whose ToString is "", so an empty level
            // yields "". Otherwise the next code is built from the maximum, e.g. 030207 under 0302
            // gives 030208.
            string _sql = "select max(BM0000) from H17 where parentbm='" + SqlText(_parentId) + "'";
            THRDAL tDal = new THRDAL();
            string str = tDal.ExecuteScalar(_sql).ToString();
            if ((str != "") && (str != null))
                _maxBM = HasChild(str);
            tDal.Close();
            return _maxBM;
        }
        /// <summary>
        /// 查找下级中的最大编码
        /// </summary>
        private string MaxNextLevel()
        {
            string _maxBM;
            // With no children, the first child code is the node's code plus 01, e.g. 0302 gives
            // 030201.
            string _sql = "select max(BM0000) from H17 where parentbm='" + SqlText(treeId) + "'";
            THRDAL tDal = new THRDAL();
            string str = tDal.ExecuteScalar(_sql).ToString();

            if ((str != "") && (str != null))
                _maxBM = HasChild(str);
            else
                _maxBM = treeId + "01";
            tDal.Close();
            return _maxBM;
        }
        /// <summary>
        /// NULL grades in all H17 rows are set to 1 first so the addition below does not yield
        /// NULL. Marked H17 rows are then recoded and shifted, e.g. a template grade 1 copied under
        /// grade 2 becomes 3, and marked H20 rows are recoded. H18 is recoded later in Update.
        /// </summary>
        private bool UpdateHome(string tNewGrade, string tOwhere, string tPwhere)
        {
            string grade = tNewGrade;
            string tOwhere1 = tOwhere;
            string tPwhere1 = tPwhere;
            string tSql = "update H17 set grade=isnull(grade,1); \n " +
                "update H17 set BM0000=" + tOwhere1 + ",parentbm=" + tPwhere1 + ",grade=grade+" + grade + " where h1704='复制中'; \n " +
                "update H20 set BM0000=" + tOwhere1 + " where H2010='复制中';";

            return ExecuteSql(tSql);
        }
        private bool SeeSameLevel()
        {
            // For a team system (zbtype 2 on the top-level code), nothing is linked. Otherwise
            // each marked H18 row gets the H15 id whose GradeMax and GradeMin equal its bounds for
            // this code. This must run while the markers are still set.
            string tPwhere = this.treeId;
            if (treeId.Length > 4)
                tPwhere = this.treeId.Substring(0, 4);
            string tSql = "select bm0000 from H12 where bm0000='" + SqlText(tPwhere) + "' and isnull(zbtype,'0')='2'";
            THRDAL tDal = new THRDAL();
            object obj = tDal.ExecuteScalar(tSql);
            if ((obj != null) && (obj.ToString().Trim() != ""))//如果是团队指标
            {
                return true;
            }
            else
            {
                tSql = "update H18 set H15id=( select H15.id from H15  where H15.GradeMax=H18.maxvalue and H15.GradeMin=H18.minvalue and H15.bm0000='" + SqlText(GetH15Code()) + "' ) where H1804='复制中' \n ";
                return ExecuteSql(tSql);
            }
        }
        public bool UpdateBedfellow()
        {
            // Team systems are skipped; this is the reverse of SeeSameLevel and applies to the
            // whole table.
            if (CheckSortZBType())//表示是团队指标
            {
                return true;
            }
            else
            {
                // Copies the bounds back from the linked H15 grade, for every H18 row linked to a
                // grade.
                return ExecuteSql("update H18 set maxvalue=( select grademax from H15 where H15.id=h18.H15id),minvalue=( select grademin from H15 where H15.id=h18.H15id) where H15id is not null");
            }
        }
        /// <summary>
        /// 当新建一个下级或者明细的时候修改父节点的末级标志，由末级到非末级
        /// </summary>
        public bool UpdateEndMark()
        {
            // ADDNEXT marks the node as non-end (0) because it now has a child, ADDDETAIL sets 1,
            // and any other mode sends an empty string.
            string strSql = "";
            if (addNewWay.ToUpper().Trim() == "ADDNEXT")
            {
                strSql = "update H17 set endmark=0 where bm0000='" + SqlText(treeId) + "';";
            }
            else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
            {
                strSql = "update H17 set endmark=1 where bm0000='" + SqlText(treeId) + "';";
            }
            return ExecuteSql(strSql);
        }
        public bool UpdateNameAlias()
        {
            // For H15 rows of systems with gradetype 01, the alias copies the name and the
            // standard is the midpoint of the bounds, e.g. 80 and 60 give 70.
            string tSql = "update h15 set gradeAlias=gradename,GradeStandard=(GradeMax+GradeMin)/2 ";
            tSql += "where bm0000 in (select bm0000 from h12 where gradetype='01')";
            return ExecuteSql(tSql);

        }
        /// <summary>
        /// 按树型编码去修改同级指标是多级还是二级并存所对应的与记分办法的关系
        /// </summary>		
        public void UpdateSortBedfellow(string treeid)
        {
            // Delegates to PerIndexClass on H17 with the default filter, recomputing the type
            // column of treeid and its ancestors.
            PerIndexClass perindex = new PerIndexClass("H17");
            perindex.CheckByParentCode(treeid);
        }
        #endregion
        #region "属性定义"
        /// <summary>
        /// Must be set before calling the GetInsert methods, Delete, UpdateEndMark or CopyIndex.
        /// </summary>
        public string AddNewMode
        {
            get { return addNewWay; }
            set { addNewWay = value; }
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
        /// Template prefix read by CopyIndex and Insert; it must be set before copying.
        /// </summary>
        public string SaleChild
        {
            get { return _saleChild; }
            set { _saleChild = value; }
        }
        #endregion
    }
}
