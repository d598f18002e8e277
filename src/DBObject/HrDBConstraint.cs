/*
 * Holds one table-constraint row as a serializable data contract and writes its type, name and
 * definition back to WebTableConstraint through a THRDAL connection; callers set the properties,
 * call UpdateConstraint, and read PException when it returns false.
 */
using System;
using MyHRDAL;
namespace TelleLia.DBObject
{
    using System.Runtime.Serialization;
    /// <summary>
    /// 业务实现类DBContraint
    /// </summary>
    [DataContract]
    public class HrDBConstraint
    {
        private String constraintDef;

        [DataMember]
        public String ConstraintDef
        {
            get { return constraintDef; }
            set { constraintDef = value; }
        }
        private String constraintName;

        [DataMember]
        public String ConstraintName
        {
            get { return constraintName; }
            set { constraintName = value; }
        }
        private String constraintType;

        [DataMember]
        public String ConstraintType
        {
            get { return constraintType; }
            set { constraintType = value; }
        }
        /// <summary>
        /// UpdateConstraint writes here when ExecuteNonQuery reports failure; a successful call
        /// does not clear an earlier value.
        /// </summary>
        private System.Exception pException;

        [DataMember]
        public System.Exception PException
        {
            get { return pException; }
            set { pException = value; }
        }
        private int tableTypeID;

        [DataMember]
        public int TableTypeID
        {
            get { return tableTypeID; }
            set { tableTypeID = value; }
        }

        public Boolean UpdateConstraint()
        {
            String sqlStr = "update WebTableConstraint set ";
            // The row is matched by ConstraintName, the same value that is written, so this update
            // cannot rename a constraint; TableTypeID is not part of the statement.
            sqlStr += "ConstraintType='" + EscapeSql(constraintType) + "', ConstraintName='" + EscapeSql(constraintName) + "', ConstraintDef='" + EscapeSql(constraintDef) + "' where ConstraintName='" + EscapeSql(constraintName) + "';";
            THRDAL dal = new THRDAL();
            try
            {
                if (!dal.ExecuteNonQuery(sqlStr))
                {
                    this.pException = dal.LastException;
                    return false;
                }
                return true;
            }
            finally
            {
                // The finally block closes the connection whether the statement succeeds, fails or
                // throws.
                dal.Close();
            }
        }

        private static String EscapeSql(String value)
        {
            // Doubling quotes keeps text such as it's inside its literal as it''s; null becomes an
            // empty string, so a null property is stored as ''.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
