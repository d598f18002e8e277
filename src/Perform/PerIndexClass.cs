/*
 * PerIndexClass recomputes the type column <TableName>02 for the ancestors of a tree code from
 * counts of end rows (endMark 1) under it. The result is '01' when there are no '02' end rows,
 * '02' when there are '02' rows but no '01' rows, and '03' when both kinds exist.
 * CheckForEndedToUnended and CheckForUnendedToEnded walk the h28, h49 and h27 link tables upward,
 * removing link rows until a node that still has children is reached. Every query appends
 * SqlFilter as raw SQL, and each method opens and closes its own THRDAL.
 */
using System;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Perform
{
    /// <summary>
    /// PerIndexClass 的摘要说明。
    /// </summary>
    public class PerIndexClass
    {
        /// <summary>
        /// TableName is also the prefix of the type column, e.g. H17 uses H1702. SqlFilter is
        /// appended raw to every query; without one it is (1=1).
        /// </summary>
        public string TableName;
        public string SqlFilter = " (1=1) ";

        #region "构造函数"
        /// <summary>
        /// Only the first filter argument is used; a missing or blank one keeps (1=1).
        /// </summary>
        public PerIndexClass(string tableName, params string[] sqlFilter)
        {
            TableName = tableName;
            if (sqlFilter != null && sqlFilter.Length > 0 && sqlFilter[0].Trim() != "")
                SqlFilter = sqlFilter[0];
        }
        #endregion
        #region "检查直接从属关系相关的操作"
        /// <summary>
        /// 各节点下级及兄弟节点的末级标志处理：
        /// 向下，forLabel设为false，执行从属关系调整时（插入、修改）执行。只更新同一父节
        /// 点下的同级其它节点和所有下级节点的末级条件操作；
        /// 向上，一定是从本实体的原始父节点到根节点进行checkOneParent调用，进而执行
        /// checkForUnendedToEnded、checkForEndedToUnended操作；
        /// 执行checkForUnendedToEnded、checkForEndedToUnended操作，能进行维度平衡，即同一
        /// 树型编码层的节点末级定义保持一致：原为末级节点的所有从属节点修改成非末级，
        /// 并添加从属关系表。为了避免过于复杂，从属关系表中没有添加其下级非末级节
        /// 点（通过前面的操作，它们都为父节点移出表中，因此必须至少有一个以自身为父节点，无需定义）。
        /// 原为非末级节点的所有从属节点修改成末级，并清除其从属关系表数据；
        /// </summary>
        /// <param name="BM0000">当前根节点编码</param>
        public void CheckByCode(string BM0000)
        {
            // A filter blanked after construction is reset so the appended "and" clause stays
            // valid.
            if (SqlFilter.Trim()=="")
            {
                SqlFilter = " (1=1) ";
            }
            //建立连接对象
            THRDAL tDal = new THRDAL();
            //根据树型编码获得以该树型编码为起始字符且末级、直接非末级和间接非末级为1
            //的对象个数。
            string tStrSql = "select count(*) from " + TableName + " where bm0000 like '" + SqlLikeText(BM0000.Substring(0, BM0000.Length-2)) +
                "%' and "+TableName+"02='01' and endMark='1' and " + SqlFilter;
            // Counts are taken under the code minus its last two digits, i.e. the parent prefix:
            // for 030201, the prefix is 0302.
            int end = System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql));
            //根据树型编码获得以该树型编码为起始字符且直接非末级和间接非末级为1的节点个数
            tStrSql = "select count(*) from " + TableName + " where bm0000 like '" + SqlLikeText(BM0000.Substring(0, BM0000.Length - 2)) +
                "%' and " + TableName + "02='02' and endMark='1' and " + SqlFilter;
            int uend = System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql));
            tStrSql = "";

            if (uend == 0)//如果间接非末级指标个数为0(末级) 根据保单左边长度，从上级指标到本指标逐级更新
            {
                // The loop runs Length/2 - 2 times, updating codes of length 4 up to the parent
                // but not the node itself: 030201 updates 0302, and 03020101 updates 0302 and
                // 030201.
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    /*将父节点的直接非末级和间接非末级修改成末级*/
                    tStrSql += "update " + TableName + " set " + TableName + "02='01' where bm0000 ='" +
                        SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            if (uend > 0 && end == 0)//如果间接非末级指标为1个及1个以上和末级指标个数为0 (间接非末级)
            {
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    tStrSql += "update " + TableName + " set " + TableName + "02='02' where bm0000 ='" +
                        SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            if (uend > 0 && end > 0)//如果间接非末级指标为1个及1个以上和末级指标个数为1个及1个以上 (直接非末级)
            {
                for (int i = 0; i < BM0000.Length / 2 - 1 - 1; i++)
                {
                    tStrSql += "update " + TableName + " set " + TableName + "02='03' where bm0000 ='" +
                        SqlText(BM0000.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            tDal.Close();
        }
        /// <summary>
        /// 各节点下级及兄弟节点的末级标志处理：
        /// 向下，forLabel设为false，执行从属关系调整时（插入、修改）执行。只更新同一父节
        /// 点下的同级其它节点和所有下级节点的末级条件操作；
        /// 向上，一定是从本实体的原始父节点到根节点进行checkOneParent调用，进而执行
        /// checkForUnendedToEnded、checkForEndedToUnended操作；
        /// 执行checkForUnendedToEnded、checkForEndedToUnended操作，能进行维度平衡，即同一
        /// 树型编码层的节点末级定义保持一致：原为末级节点的所有从属节点修改成非末级，
        /// 并添加从属关系表。为了避免过于复杂，从属关系表中没有添加其下级非末级节
        /// 点（通过前面的操作，它们都为父节点移出表中，因此必须至少有一个以自身为父节点，无需定义）。
        /// 原为非末级节点的所有从属节点修改成末级，并清除其从属关系表数据；
        /// </summary>
        /// <param name="parentBM">父树型编码</param>
        public void CheckByParentCode(string parentBM)
        {
            if (SqlFilter.Trim()=="")
            {
                SqlFilter = " (1=1) ";
            }
            THRDAL tDal = new THRDAL();
            string tStrSql = "";
            tStrSql = "select count(*) from " + TableName + " where bm0000 like '" + SqlLikeText(parentBM) +
                        "%' and " + TableName + "02='01'  and endMark='1' and " + SqlFilter;
            // Unlike CheckByCode, counts here are taken under parentBM itself.
            int end = System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql));
            //增加一个条件endmark=1是因为扣分情况也算到里面，扣分不能影响到间接非末级
            tStrSql = "select count(*) from " + TableName + " where bm0000 like '" + SqlLikeText(parentBM) +
                        "%' and " + TableName + "02='02'  and endMark='1' and " + SqlFilter;
            int uend = System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql));
            tStrSql = "";
            if (uend == 0)//如果间接非末级指标个数为0(末级) 根据保单左边长度，从上级指标到本指标逐级更新
            {
                // The loop runs Length/2 - 1 times and includes parentBM itself: 030201 updates
                // 0302 and 030201, and a four-character code updates only itself.
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    /*将父节点的直接非末级和间接非末级设置成末级*/
                    //由于是末级,所以其上级如是末级则下级也一定是末级
                    tStrSql += "update " + TableName + " set " + TableName + "02='01' where bm0000 ='" +
                        SqlText(parentBM.Substring(0, i * 2 + 4)) + "' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            if (uend > 0 && end == 0)//如果间接非末级指标为1个及1个以上和末级指标个数为0 (间接非末级)
            {
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    // The '02' and '03' updates touch only rows with endMark 0, while the '01'
                    // update has no such condition.
                    tStrSql += "update " + TableName + " set " + TableName + "02='02' where bm0000 ='" +
                        SqlText(parentBM.Substring(0, i * 2 + 4)) + "' and endMark='0' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            if (uend > 0 && end > 0)//如果间接非末级指标为1个及1个以上和末级指标个数为1个及1个以上(直接非末级)
            {
                for (int i = 0; i < parentBM.Length / 2 - 1; i++)
                {
                    tStrSql += "update " + TableName + " set " + TableName + "02='03' where bm0000 ='" +
                        SqlText(parentBM.Substring(0, i * 2 + 4)) + "' and endMark='0' \n and " + SqlFilter + "\n";
                }
                tDal.ExecuteNonQuery(tStrSql);
            }
            tDal.Close();
        }
        /// <summary>
        /// 检查树型编码为BM0000的同级其它节点及下级所有节点只能是从非末级到末级
        /// </summary>
        /// <param name="BM0000"></param>
        public void CheckForEndedToUnended(string BM0000)
        {
            // Acts only when h28 has a row for the code: it reads that row's parent, deletes the
            // code's h28 and h49 rows, and then continues upward with CheckForUnendedToEnded from
            // the parent. The connection is closed before recursing, so each level holds only one
            // open connection.
            THRDAL tDal = new THRDAL();
            //判断是否有下级指标
            string tStrSql = "select count(*) from h28 where BM0000='" + SqlText(BM0000) + "' and " + SqlFilter;
            if (System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql)) != 0)
            {
                object obj = tDal.ExecuteScalar("select isnull(parentbm,'') from h28 where bm0000='" + SqlText(BM0000) + "' and " + SqlFilter);
                string tPBM = "";
                if (obj != null && obj != DBNull.Value)
                    tPBM = obj.ToString();
                tStrSql = "delete from h28 where BM0000='" + SqlText(BM0000) + "' and " + SqlFilter;
                tStrSql += " \n delete from h49 where BM0000='" + SqlText(BM0000) + "' and " + SqlFilter;
                tDal.ExecuteNonQuery(tStrSql);
                if (tPBM == "")
                    tDal.Close();
                else
                {
                    tDal.Close();
                    CheckForUnendedToEnded(tPBM);    //从本节点的父节点开始，检查其父从非末级到末级
                }
            }
            else
                tDal.Close();
        }
        /// <summary>
        /// 检查树型编码为BM0000的同级其它节点及下级所有节点只能是从末级到非末级
        /// </summary>
        /// <param name="BM0000"></param>
        public void CheckForUnendedToEnded(string BM0000)
        {
            // Stops as soon as any h28 or h27 row names this code as parent. Otherwise it deletes
            // the code's h27 row and repeats for its h27 parent, so removing the last link under
            // 0302 can in turn clear 0302's own h27 row, and so on up the chain until a parent is
            // empty.
            THRDAL tDal = new THRDAL();
            //判断是否有下级指标
            string tStrSql = "select count(bm0000) from H28 where parentbm='" + SqlText(BM0000) + "' and " + SqlFilter;
            if (System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql)) > 0)
            {
                tDal.Close();
                return;    //有下级，说明下级中还有非末级指标，就不再向上级继续操作--这里是布尔代数中一个"原则"的体现
            }
            else
            {
                //判断是否有非末级下级指标
                tStrSql = "select count(bm0000) from H27 where parentbm='" + SqlText(BM0000) + "' and " + SqlFilter;
                if (System.Convert.ToInt32(tDal.ExecuteScalar(tStrSql)) > 0)
                {
                    tDal.Close();
                    return;    //有下级，说明下级中还有非末级指标，就不再向上级继续操作--这里是布尔代数中一个"原则"的体现
                }
                else
                {
                    //获取父节点的树型编码
                    object obj = tDal.ExecuteScalar("select parentbm from h27 where bm0000='" + SqlText(BM0000) + "' and " + SqlFilter);
                    string tPBM = "";
                    if (obj != null && obj != DBNull.Value)
                        tPBM = obj.ToString();
                    tStrSql = "delete from h27 where BM0000='" + SqlText(BM0000) + "' and " + SqlFilter;
                    tDal.ExecuteNonQuery(tStrSql);
                    if (tPBM == "")
                    {
                        tDal.Close();
                        return;
                    }
                    else
                    {
                        tDal.Close();
                        CheckForUnendedToEnded(tPBM);    //从本节点的父节点开始，检查其父从非末级到末级
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 状态的判断的统一规则：
        /// 对当前对象（新增的对象或者本次变更的对象）的父对象的状态实施统一的更新；
        /// 在由新增情况下加入父对象的时候，属于从属关系的处理范围。
        /// </summary>
        /// <param name="parentBM"></param>
        public void UpdateEndMark(string parentBM)
        {
            // Only parents longer than four characters are considered, so a top-level code is
            // never set to endmark 1; a parent is marked as an end node once no row names it as
            // parent.
            THRDAL tDal = new THRDAL();
            if (parentBM.Length > 4 && System.Convert.ToInt32(tDal.ExecuteScalar("select count(*) from " + TableName + " where parentbm='" + SqlText(parentBM) + "' and " + SqlFilter)) == 0)
            {
                tDal.ExecuteNonQuery("update " + TableName + " set endmark=1 where bm0000='" + SqlText(parentBM) + "' and " + SqlFilter);
            }
            tDal.Close();
        }
        /// <summary>
        /// Doubles single quotes for use inside a '...' literal; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Brackets [, % and _ so LIKE matches them literally, escaping [ first.
        /// </summary>
        private static string SqlLikeText(string value)
        {
            return SqlText(value).Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }
    }
}
