/*
 * Holds the field descriptors for one personnel change notice: one HrField locates the person, and
 * the other two carry the value after and before the change. Two list types collect these items
 * and the notices in untyped ArrayLists.
 */
using System.Collections;
using System.Data.SqlClient;
using TelleLia.DBFun;
using TelleLia.Pub;
using MyHRDAL;
using System.Data.Common;
using TelleLia.Pay;

namespace TelleLia.Emp
{
    /// <summary>
    /// 人员异动及通知单字段信息
    /// </summary>
    public class EmpChangeNoticeField
    {
        /// <summary>
        /// 用于定位人员的字段
        /// </summary>
        private HrField _affectHrField;
        /// <summary>
        /// 更新后的值的字段
        /// </summary>
        private HrField _afterHrField;
        /// <summary>
        /// 更新前的值的字段
        /// </summary>
        private HrField _beforeHrField;
        /// <summary>
        /// 用于定位人员的字段，包含的字段为人员ID
        /// </summary>
        public HrField AffectHrField
        {
            set { _affectHrField = value; }
            get { return _affectHrField; }
        }
        /// <summary>
        /// 更新后的值的字段
        /// </summary>
        public HrField AfterHrField
        {
            set { _afterHrField = value; }
            get { return _afterHrField; }
        }
        /// <summary>
        /// 更新前的值的字段
        /// </summary>
        public HrField BeforeHrField
        {
            set { _beforeHrField = value; }
            get { return _beforeHrField; }
        }
    }

    /// <summary>
    /// Untyped list of notice field items that also carries a select SQL expression string set by
    /// the caller.
    /// </summary>
    public class EmpChangeNoticeFieldList : ArrayList
    {
        public string SelectSqlExp { get; set; }
    }

    /// <summary>
    /// Untyped list for change notices; it adds nothing to ArrayList.
    /// </summary>
    public class EmpChangeNoticeList : ArrayList
    {
    }
}
