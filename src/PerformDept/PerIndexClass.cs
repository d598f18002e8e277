/*
 * Keeps status flags in sync along a tree of codes. Each row's bm0000 code extends its parent's
 * code by two characters, and the shortest prefix used is four characters. The table name passed
 * to the constructor picks both the table and its status column (the name plus "02"), and
 * SqlFilter is ANDed into every query. CheckByCode and CheckByParentCode count leaf rows
 * (endMark='1') under a prefix by status, then write a combined status to each ancestor prefix.
 * The CheckFor methods walk up the fixed tables h28 and h27 deleting rows, and UpdateEndMark marks
 * a childless row as a leaf.
 */
using System;

namespace TelleLia.PerformDept
{
    public class PerIndexClass
    {
        /// <summary>
        /// Used both as the table to query and as the prefix of its status column, so a table "X"
        /// is read and written through column "X02".
        /// </summary>
        public string TableName;
        /// <summary>
        /// Raw SQL condition ANDed into every query; the default (1=1) matches every row.
        /// </summary>
        public string SqlFilter = " (1=1) ";
        /// <summary>
        /// Only the first optional argument is used, and only when it is not blank; otherwise the
        /// default filter stays. A null first element makes Trim throw.
        /// </summary>
        public PerIndexClass(string tableName, params string[] sqlFilter)
        {
            this.TableName = tableName;
            if (sqlFilter != null && sqlFilter.Length > 0 && sqlFilter[0].Trim() != "")
            {
                this.SqlFilter = sqlFilter[0];
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can be placed inside a single-quoted SQL literal;
        /// null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Recomputes the status of every ancestor of a child code from the leaves under its
        /// parent. The parent prefix is the code minus its last two characters, so a code shorter
        /// than two characters makes Substring throw.
        /// </summary>
        public void CheckByCode(string BM0000)
        {
            MyHRDAL.THRDAL dalHr = new MyHRDAL.THRDAL();
            // intNoRes counts leaves under the parent prefix with status '01', intResId those with
            // status '02'; leaves with any other status are not counted.
            string sql = "select count(*) from " + TableName + " where bm0000 like '" + SqlText(BM0000.Substring(0, BM0000.Length - 2)) + "%' and " + TableName + "02='01' and endMark='1' and " + SqlFilter;
            int intNoRes = Convert.ToInt32(dalHr.ExecuteScalar(sql));
            sql = "select count(*) from " + TableName + " where bm0000 like '" + SqlText(BM0000.Substring(0, BM0000.Length - 2)) + "%' and " + TableName + "02='02' and endMark='1' and " + SqlFilter;
            int intResId = Convert.ToInt32(dalHr.ExecuteScalar(sql));
            sql = "";
            // The three conditions exclude each other and cover every pair of non-negative counts,
            // so exactly one batch is built: no '02' leaves gives '01', only '02' leaves gives
            // '02', and a mix of both gives '03'.
            if (intResId == 0)
            {
                // Runs Length/2 - 2 times over prefixes of length 4, 6 and so on up to the parent.
                // For the code "01020304" (length 8) it runs twice and updates "0102" and
                // "010203"; a code of length 4 or less builds no statements.
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='01' where bm0000 ='" + SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                // All updates for the ancestors go to the database as one newline-separated batch.
                dalHr.ExecuteNonQuery(sql);
            }
            if (intResId > 0 && intNoRes == 0)
            {
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='02' where bm0000 ='" + SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                dalHr.ExecuteNonQuery(sql);
            }
            if (intResId > 0 && intNoRes > 0)
            {
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='03' where bm0000 ='" + SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                dalHr.ExecuteNonQuery(sql);
            }
            dalHr.Close();
        }

        /// <summary>
        /// 根据父节点编码改变状态
        /// </summary>
        /// <param name="parentBM">父节点编码</param>
        public void CheckByParentCode(string parentBM)
        {
            // A blank filter is replaced by the match-all default before it is appended to the
            // queries.
            if (this.SqlFilter.Trim() == "")
            {
                this.SqlFilter = " (1=1) ";
            }
            MyHRDAL.THRDAL dalHr = new MyHRDAL.THRDAL();
            // Unlike CheckByCode, the prefix is parentBM itself, so the parent row is counted too
            // when it is itself a leaf.
            string sql = "select count(*) from " + TableName + " where bm0000 like '" + SqlText(parentBM) + "%' and " + TableName + "02='01'  and endMark='1' and " + SqlFilter;
            int intNoRes = Convert.ToInt32(dalHr.ExecuteScalar(sql));
            sql = "select count(*) from " + TableName + " where bm0000 like '" + SqlText(parentBM) + "%' and " + TableName + "02='02'  and endMark='1' and " + SqlFilter;
            int intResId = Convert.ToInt32(dalHr.ExecuteScalar(sql));
            sql = "";
            if (intResId == 0)
            {
                // Runs Length/2 - 1 times, so the prefixes reach parentBM itself: for "010203" it
                // updates "0102" and "010203", the same rows CheckByCode updates for the child
                // "01020304".
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='01' where bm0000 ='" + SqlText(parentBM.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                dalHr.ExecuteNonQuery(sql);
            }
            // The '02' and '03' updates touch only rows with endMark='0', while the '01' update
            // has no endMark condition.
            if (intResId > 0 && intNoRes == 0)
            {
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='02' where bm0000 ='" + SqlText(parentBM.Substring(0, i * 2 + 4)) + "' and endMark='0' \n and " + SqlFilter + "\n";
                }
                dalHr.ExecuteNonQuery(sql);
            }
            if (intResId > 0 && intNoRes > 0)
            {
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    sql = sql + "update " + TableName + " set " + TableName + "02='03' where bm0000 ='" + SqlText(parentBM.Substring(0, i * 2 + 4)) + "' and endMark='0' \n and " + SqlFilter + "\n";
                }
                dalHr.ExecuteNonQuery(sql);
            }
            dalHr.Close();
        }

        /// <summary>
        /// 根据指标编码，迭代判断是否满足从有考核明细项目指标到无考核明细项目指标的条件
        /// select bm0000 from h28 where bm0000=''
        /// delete from h28 where bm0000=''
        /// delete from h49 where bm0000=''
        /// </summary>
        /// <param name="BM0000"></param>
        public void CheckForEndedToUnended(string BM0000)
        {
            MyHRDAL.THRDAL dalHr = new MyHRDAL.THRDAL();
            string sql;
            // Nothing is changed unless the code has an h28 row under the current filter.
            sql = "select count(*) from h28 where BM0000='" + SqlText(BM0000) + "' and " + this.SqlFilter;
            if (Convert.ToInt32(dalHr.ExecuteScalar(sql)) != 0)
            {
                //判断是否存在父节点
                object objTemp;
                // The parent code is read before the delete because the row is gone afterwards; a
                // null parentbm is read as an empty string.
                objTemp = dalHr.ExecuteScalar("select isnull(parentbm,'') from h28 where bm0000='" + SqlText(BM0000) + "' and " + this.SqlFilter);
                string strParent = "";
                if (objTemp != null && objTemp != DBNull.Value) { strParent = objTemp.ToString(); }
                string sql1 = "delete from h28 where BM0000='" + SqlText(BM0000) + "' and " + this.SqlFilter;
                // Both deletes go in one batch, removing the code from h28 and from h49.
                sql = sql1 + " \n delete from h49 where BM0000='" + SqlText(BM0000) + "' and " + this.SqlFilter;
                dalHr.ExecuteNonQuery(sql);
                if (strParent == "")
                {
                    dalHr.Close();
                }
                else
                {
                    // The connection is closed before recursing, so each step of the walk opens
                    // its own; the walk continues in h27 through CheckForUnendedToEnded.
                    dalHr.Close();
                    this.CheckForUnendedToEnded(strParent);
                }
            }
            else
                dalHr.Close();
        }

        /// <summary>
        /// Walks up the h27 chain from a code. It deletes each h27 row that has no children in
        /// either H28 or H27, and stops at the first code that still has children or has no parent.
        /// </summary>
        public void CheckForUnendedToEnded(string BM0000)
        {
            MyHRDAL.THRDAL dalHr = new MyHRDAL.THRDAL();
            string sql;
            sql = "select count(bm0000) from H28 where parentbm='" + SqlText(BM0000) + "' and " + this.SqlFilter;
            if (Convert.ToInt32(dalHr.ExecuteScalar(sql)) > 0)
            {
                dalHr.Close();
                return;
            }
            sql = "select count(bm0000) from H27 where parentbm='" + SqlText(BM0000) + "' and " + this.SqlFilter;
            if (Convert.ToInt32(dalHr.ExecuteScalar(sql)) > 0)
            {
                dalHr.Close();
                return;
            }
            object objTemp;
            // parentbm is read before the delete; a null value or a missing row gives an empty
            // parent, which ends the walk.
            objTemp = dalHr.ExecuteScalar("select parentbm from h27 where bm0000='" + SqlText(BM0000) + "' and " + this.SqlFilter);
            string strParent = "";
            if (objTemp != null && objTemp != DBNull.Value) { strParent = objTemp.ToString(); }
            // The row is deleted before recursing, so it no longer counts when the parent's
            // children are checked. Example: if B is A's only child, deleting B lets A pass both
            // child checks on the next call.
            sql = "delete from h27 where BM0000='" + SqlText(BM0000) + "' and " + this.SqlFilter;
            dalHr.ExecuteNonQuery(sql);
            if (strParent == "")
            {
                dalHr.Close();
                return;
            }
            dalHr.Close();
            this.CheckForUnendedToEnded(strParent);
        }

        /// <summary>
        /// Sets endmark=1 on the row for parentBM when no row of the table names it as parentbm.
        /// Codes of four characters or fewer are left unchanged, though a connection is still
        /// opened and closed.
        /// </summary>
        public void UpdateEndMark(string parentBM)
        {
            MyHRDAL.THRDAL dalHr = new MyHRDAL.THRDAL();
            string sql;
            if (parentBM.Length > 4)
            {
                sql = "select count(*) from " + TableName + " where parentbm='" + SqlText(parentBM) + "' and " + this.SqlFilter;
                if (Convert.ToInt32(dalHr.ExecuteScalar(sql)) == 0)
                {
                    sql = "update " + TableName + " set endmark=1 where bm0000='" + SqlText(parentBM) + "' and " + this.SqlFilter;
                    dalHr.ExecuteNonQuery(sql);
                }
            }
            dalHr.Close();
        }

    }
}
