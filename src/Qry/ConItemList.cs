/*
 * Untyped ArrayList used to hold ConItem objects for ConSet and QryCase. GetColumnIds joins their
 * column IDs.
 */
using System.Collections;

namespace TelleLia.Qry
{
    /// <summary>
    ///     ConItem 对象集合类
    /// </summary>
    public class ConItemList : ArrayList
    {
        #region construction

        /// <summary>
        ///     初始化类ConItemList的新实例。
        /// </summary>
        public ConItemList()
        {
        }

        #endregion construction

        #region public method

        /// <summary>
        ///     获取条件中所有列的ID串
        /// </summary>
        /// <returns>用逗号分割的ID串</returns>
        public string GetColumnIds()
        {
            // Each ID is prefixed with a comma and the first comma is then cut off, e.g. columns 3
            // and 8 give "3,8". An empty list gives "", and an element that is not a ConItem makes
            // the foreach cast throw.
            var strAns = "";
            if (Count > 0)
            {
                foreach (ConItem aConItem in this)
                    strAns = strAns + "," + aConItem.ColumnID;
                strAns = strAns.Substring(1);
            }
            return strAns;
        }

        #endregion
    }
}
