/*
 * Manages a table type, which is a stored template of columns and constraints plus descriptive
 * defaults. These are kept in the WebTableTemplate, WebTableConstraint and WebTableType tables and
 * are read by HrDBTable.Create when a table of that type is built. To store a type, columns and
 * constraints are collected in two ArrayLists through CreateColumn and CreateConstraint, then
 * written by Save, SaveByConstraint and SaveByTableType, all keyed by tableTypeID, which must be
 * set first. Reading goes the other way: the two Check methods count stored rows, the two Get list
 * methods rebuild the objects, and GetTableType fills the descriptive fields.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.DBObject
{
    /// <summary>
    /// Under DataContract serialization only members marked DataMember are written, that is the two
    /// lists and the public properties, not the private fields on their own.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class HrDBTableType
    {
        /// <summary>
        /// 定义访问该表类型预先创建的表的权限
        /// </summary>
        private string accessModule;

        /// <summary>
        /// 定义了表的列属性数组
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ArrayList columnList;//列清单

        /// <summary>
        /// 定义了列的约束属性数组
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ArrayList constraintList;//约束清单

        /// <summary>
        /// 定义该表结构允许访问的模块
        /// </summary>
        private string moduleID;

        /// <summary>
        /// 异常类
        /// </summary>
        private Exception pException;//异常类

        /// <summary>
        /// 存储预制表类型的自动添加表名的前缀
        /// </summary>
        private string tablePrefix;//为创建表的前缀

        /// <summary>
        /// 表类型的描述string
        /// </summary>
        private string tableTypeDes;//表类型的描述

        /// <summary>
        /// 表类型的唯一标识
        /// </summary>
        private int tableTypeID;//表类型ID

        /// <summary>
        /// 表类型是否可见
        /// </summary>
        private int tableVisible;//表类型是否可见

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public HrDBTableType()//创建空对象的构造函数
        {
            // tableTypeID stays 0 until it is set through TableTypeID.
            columnList = new ArrayList();
            constraintList = new ArrayList();
            pException = null;
        }

        /// <summary>
        /// 把一个表类型读出来
        /// </summary>
        /// <param name="ptableTypeID">表ＩＤ，唯一标识一个表结构</param>
        public HrDBTableType(int ptableTypeID)//从数据操作类型的构造函数
        {
            // Only stores the ID and creates empty lists; nothing is read from the database, so
            // GetTableType must be called to load the descriptive fields.
            this.tableTypeID = ptableTypeID;
            columnList = new ArrayList();
            constraintList = new ArrayList();
            pException = null;
        }
        /// <summary>
        /// 开始创建一个表,在程序内部先调用this(tableTypeID )先构建对象.好处是可以限制创建
        /// 表的位置.创建新列对象
        /// </summary>
        /// <param name="pfield">HrDBField　对象，在列对象中创建要新建语句拼写的方法</param>
        public void CreateColumn(HrDBField pfield)
        {
            // Collects a template column for Save; rows are written in list order, while the
            // stored ColOrder comes from each field.
            this.columnList.Add(pfield);
        }

        /// <summary>
        /// 插入约束
        /// </summary>
        /// <param name="pconstraint">约束对象</param>
        public void CreateConstraint(HrDBConstraint pconstraint)
        {
            // Collects a constraint for SaveByConstraint.
            this.constraintList.Add(pconstraint);
        }

        /// <summary>
        /// 修改ＩＤ为ｉｄ的用户表类型
        /// </summary>
        /// <returns></returns>
        public bool AlterTableType()//修改用户表类型
        {
            return true;
        }

        /// <summary>
        /// 删除ＩＤ为ｉｄ的用户表类型
        /// </summary>
        /// <returns>成功返回true</returns>
        public bool DropTableType()//删除用户表类型
        {
            // Deletes only the WebTableType row for this ID; the template and constraint rows
            // stored under it stay in place.
            string strSql = "delete from WebTableType where TableTypeID='" + tableTypeID.ToString() + "'";
            THRDAL DataAccess = new THRDAL();
            try
            {
                if (!DataAccess.ExecuteNonQuery(strSql))
                {
                    this.pException = DataAccess.LastException;
                    return false;
                }
                return true;
            }
            finally
            {
                DataAccess.Close();
            }
        }

        /// <summary>
        /// 纯取内存中的列的ＡＲＲＡＹ　List数组
        /// </summary>
        /// <returns>成功返回数组</returns>
        public ArrayList GetColumnList()//取列表
        {
            // Rebuilds the template columns of this type, ordered by ColOrder, which is the order
            // HrDBTable.Create uses for CREATE TABLE. Each call returns a new list and leaves
            // this.columnList unchanged, because the local variable hides the field; a failed
            // query returns null.
            THRCommand cmdQuery = new THRCommand("Select * From WebTableTemplate Where TableTypeID=@TableTypeID Order By ColOrder");
            cmdQuery.Parameters.Add("@TableTypeID", SqlDbType.Int).Value = tableTypeID;
            DataSet dsTemp = new THRDAL().ExecuteWithQuery(cmdQuery);
            if (dsTemp == null)
            {
                return null;
            }
            else
            {
                ArrayList columnList = new ArrayList();
                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                {
                    HrDBField field = new HrDBField();
                    field.ColDefault = dr["ColDefault"].ToString();
                    field.ColName = dr["ColName"].ToString();
                    field.ColNull = System.Convert.ToInt32(dr["ColNull"].ToString());
                    // ColOrder is unboxed directly, so the column must hold an int; the other
                    // numbers go through their text.
                    field.ColOrder = (int)dr["ColOrder"];
                    // Empty text, which is what a DBNull value gives, leaves precision, width and
                    // display width at the field's defaults.
                    if (dr["ColPrecision"].ToString() != "")
                    {
                        field.ColPrecision = System.Convert.ToInt32(dr["ColPrecision"].ToString());
                    }
                    field.ColProperty = System.Convert.ToInt32(dr["ColProperty"].ToString());
                    field.ColType = dr["ColType"].ToString();
                    field.ColVarify = dr["ColVarify"].ToString();
                    field.ColVisible = System.Convert.ToInt32(dr["ColVisible"].ToString());
                    if (dr["ColWidth"].ToString() != "")
                    {
                        field.ColWidth = System.Convert.ToInt32(dr["ColWidth"].ToString());
                    }
                    field.DisplayFormat = dr["DisplayFormat"].ToString();
                    field.DisplayLabel = dr["DisplayLabel"].ToString();
                    if (dr["DisplayWidth"].ToString() != "")
                    {
                        field.DisplayWidth = System.Convert.ToInt32(dr["DisplayWidth"].ToString());
                    }
                    field.EditFormat = dr["EditFormat"].ToString();
                    field.VarifyMsg = dr["VarifyMsg"].ToString();
                    columnList.Add(field);
                }
                return columnList;
            }
        }

        /// <summary>
        /// 纯取内存中的约束的ＡＲＲＡＹ　ＬＩＳＴ
        /// </summary>
        /// <returns>返回约束的ＡＲＲＡＹ　ＬＩＳＴ</returns>
        public ArrayList GetConstraintList()//取约束列表
        {
            // Clears and refills this object's own constraintList and returns that same list, so
            // the caller and this object share one instance; a failed query returns null.
            this.constraintList.Clear();
            String strSql = "select * from WebTableConstraint where TableTypeID='" + tableTypeID.ToString() + "';";
            THRDAL DataAccess = new THRDAL();
            DataSet dsTemp = DataAccess.ExecuteWithQuery(strSql);
            if (dsTemp == null)
            {
                return null;
            }
            foreach (DataRow dr in dsTemp.Tables[0].Rows)
            {
                HrDBConstraint constraint = new HrDBConstraint();
                constraint.ConstraintDef = dr["ConstraintDef"].ToString();
                constraint.ConstraintName = dr["ConstraintName"].ToString();
                constraint.ConstraintType = dr["ConstraintType"].ToString();
                this.constraintList.Add(constraint);
            }
            DataAccess.Close();
            return this.constraintList;
        }

        /// <summary>
        /// 把一个表类型读出来
        /// </summary>
        /// <param name="tableTypeID">ＩＤ，唯一标识一个表结构</param>
        public void GetTableType(int tableTypeID)//取一有表类型
        {
            // Loads the descriptive fields by their position in the select list: 1 description, 2
            // visibility, 3 access module, 4 module id, 5 prefix. These columns must not be null
            // for the typed getters, and when no row matches the fields stay as they were.
            HrDBTableType tableType = this;
            String strSql = " SELECT TableTypeID, TableTypeDes, TableVisible,AcessModule, ModuleId, TablePreFix"
                  + "  FROM WebTableType where TableTypeID= " + tableTypeID.ToString();
            THRDAL DataAccess = new THRDAL();
            DbDataReader dr = DataAccess.ExecuteReader(strSql);
            if (dr.Read())
            {
                tableType.TableTypeID = tableTypeID;
                tableType.TableTypeDes = dr.GetString(1);
                tableType.TableVisible = dr.GetInt32(2);
                tableType.accessModule = dr.GetString(3);
                tableType.moduleID = dr.GetString(4);
                tableType.tablePrefix = dr.GetString(5);
            }
            dr.Close();
            DataAccess.Close();
        }
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()//保存
        {
            // Inserts one WebTableTemplate row per column on a single connection and stops at the
            // first failure, leaving the rows inserted before it in place. Constraints and the
            // type row are written separately by SaveByConstraint and SaveByTableType.
            string strSql = "";
            THRDAL DataAccess = new THRDAL();
            for (int i = 0; i < columnList.Count; i++)
            {
                HrDBField field = (HrDBField)columnList[i];
                strSql = "insert into WebTableTemplate(TableTypeID,ColName,ColOrder,ColType,";
                strSql = strSql
                    + "ColWidth,ColPrecision,ColNull,ColDefault,DisplayLabel,DisplayWidth,DisplayFormat,EditFormat,ColVarify,VarifyMsg,ColVisible,ColProperty)";
                strSql = strSql + "Values(@TableTypeID,@ColName,@ColOrder,@ColType,@ColWidth,@ColPrecision,@ColNull,@ColDefault,@DisplayLabel,@DisplayWidth,@DisplayFormat,@EditFormat,@ColVarify,@VarifyMsg,@ColVisible,@ColProperty)";
                THRCommand cmd = new THRCommand(strSql);
                cmd.Parameters.AddWithValue("@TableTypeID", ToDbText(tableTypeID));
                cmd.Parameters.AddWithValue("@ColName", ToDbText(field.ColName));
                cmd.Parameters.AddWithValue("@ColOrder", ToDbText(field.ColOrder));
                cmd.Parameters.AddWithValue("@ColType", ToDbText(field.ColType));
                cmd.Parameters.AddWithValue("@ColWidth", ToDbText(field.ColWidth));
                cmd.Parameters.AddWithValue("@ColPrecision", ToDbText(field.ColPrecision));
                cmd.Parameters.AddWithValue("@ColNull", ToDbText(field.ColNull));
                cmd.Parameters.AddWithValue("@ColDefault", ToDbText(field.ColDefault));
                cmd.Parameters.AddWithValue("@DisplayLabel", ToDbText(field.DisplayLabel));
                cmd.Parameters.AddWithValue("@DisplayWidth", ToDbText(field.DisplayWidth));
                cmd.Parameters.AddWithValue("@DisplayFormat", ToDbText(field.DisplayFormat));
                cmd.Parameters.AddWithValue("@EditFormat", ToDbText(field.EditFormat));
                cmd.Parameters.AddWithValue("@ColVarify", ToDbText(field.ColVarify));
                cmd.Parameters.AddWithValue("@VarifyMsg", ToDbText(field.VarifyMsg));
                cmd.Parameters.AddWithValue("@ColVisible", ToDbText(field.ColVisible));
                cmd.Parameters.AddWithValue("@ColProperty", ToDbText(field.ColProperty));
                if (!DataAccess.ExecuteNonQuery(cmd))
                {
                    this.pException = DataAccess.LastException;
                    break;
                }
            }
            DataAccess.Close();
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveByConstraint()//保存
        {
            // Follows the same pattern for WebTableConstraint: one row per constraint, a stop at
            // the first failure, and the connection closed in finally.
            THRDAL DataAccess = new THRDAL();
            string strSql = "";

            try
            {
                for (int i = 0; i < this.constraintList.Count; i++)
                {
                    HrDBConstraint constraint = (HrDBConstraint)constraintList[i];
                    strSql = "insert into WebTableConstraint(TableTypeID,ConstraintName,ConstraintType,ConstraintDef)";
                    strSql = strSql + " Values(@TableTypeID,@ConstraintName,@ConstraintType,@ConstraintDef)";
                    THRCommand cmd = new THRCommand(strSql);
                    cmd.Parameters.AddWithValue("@TableTypeID", ToDbText(tableTypeID));
                    cmd.Parameters.AddWithValue("@ConstraintName", ToDbText(constraint.ConstraintName));
                    cmd.Parameters.AddWithValue("@ConstraintType", ToDbText(constraint.ConstraintType));
                    cmd.Parameters.AddWithValue("@ConstraintDef", ToDbText(constraint.ConstraintDef));
                    if (!DataAccess.ExecuteNonQuery(cmd))
                    {
                        this.pException = DataAccess.LastException;
                        break;
                    }
                }
            }
            finally
            {
                DataAccess.Close();
            }

        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveByTableType()//保存
        {

            // Inserts the WebTableType row that HrDBTable.Create later reads for default access
            // and module values; every value is sent as text through ToDbText.
            string strSql = "insert into WebTableType(TableTypeID,TableTypeDes,TableVisible,AcessModule,ModuleId,TablePreFix) ";
            strSql += "Values(";
            strSql = strSql
                + "@TableTypeID,@TableTypeDes,@TableVisible,@AccessModule,@ModuleId,@TablePrefix)";
            THRCommand cmd = new THRCommand(strSql);
            cmd.Parameters.AddWithValue("@TableTypeID", ToDbText(tableTypeID));
            cmd.Parameters.AddWithValue("@TableTypeDes", ToDbText(tableTypeDes));
            cmd.Parameters.AddWithValue("@TableVisible", ToDbText(tableVisible));
            cmd.Parameters.AddWithValue("@AccessModule", ToDbText(accessModule));
            cmd.Parameters.AddWithValue("@ModuleId", ToDbText(moduleID));
            cmd.Parameters.AddWithValue("@TablePrefix", ToDbText(tablePrefix));
            THRDAL DataAccess = new THRDAL();
            if (!DataAccess.ExecuteNonQuery(cmd))
            {
                this.pException = DataAccess.LastException;
            }
            DataAccess.Close();
        }

        /// <summary>
        /// 检查表约束
        /// </summary>
        /// <returns>存在约束返回真</returns>
        public bool CheckTableConstraint()//检查表约束
        {
            // Returns true when at least one constraint row exists for this ID. A null reader
            // gives false, the same answer as no rows, so HrDBTable.Create then keeps its own
            // constraint list.
            string strSql = "select count(*) from WebTableConstraint where TableTypeID='" + tableTypeID.ToString() + "';";
            THRDAL DataAccess = new THRDAL();
            DbDataReader dr = DataAccess.ExecuteReader(strSql);
            if (dr == null)
            {
                DataAccess.Close();
                return false;
            }
            try
            {
                dr.Read();
                if (System.Convert.ToInt32(dr[0].ToString()) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                dr.Close();
                DataAccess.Close();
            }
        }

        /// <summary>
        /// 检查是否预制表类型模板
        /// </summary>
        /// <returns></returns>
        public bool CheckTableTemplete()//检查是否预制表类型模板
        {
            // Does the same count for template columns; true makes HrDBTable.Create take its
            // columns from GetColumnList instead of its own list.
            string strSql = "select count(*) from WebTableTemplate where TableTypeID='";
            strSql = strSql + tableTypeID.ToString() + "';";
            THRDAL DataAccess = new THRDAL();
            DbDataReader dr = DataAccess.ExecuteReader(strSql);
            if (dr == null)
            {
                DataAccess.Close();
                return false;
            }
            dr.Read();
            try
            {
                if (System.Convert.ToInt32(dr[0].ToString()) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                dr.Close();
                DataAccess.Close();
            }
        }

        /// <summary>
        /// 转换为写入数据库的文本,空值写为空串
        /// </summary>
        private static string ToDbText(object value)
        {
            // Null becomes an empty string, and numbers such as a tableTypeID of 5 become '5'.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// 存取该表类型的访问权限
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string AccessModule
        {
            set { accessModule = value; }
            get { return accessModule; }
        }

        /// <summary>
        /// 存储表类型允许访问的模块
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ModuleId
        {
            set { moduleID = value; }
            get { return moduleID; }
        }

        /// <summary>
        /// 错误信息成员
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Exception PException
        {
            set { pException = value; }
            get { return pException; }
        }

        /// <summary>
        /// 存取该表类型设置自动创建表的前缀
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TablePrefix
        {
            set { tablePrefix = value; }
            get { return tablePrefix; }
        }

        /// <summary>
        /// 存取该表类型的描述
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TableTypeDes
        {
            set { tableTypeDes = value; }
            get { return tableTypeDes; }
        }

        /// <summary>
        /// 存取该表类型的ＩＤ
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int TableTypeID
        {
            // Every row written by Save, SaveByConstraint and SaveByTableType is keyed by this
            // value.
            set { tableTypeID = value; }
            get { return tableTypeID; }
        }
        /// <summary>
        /// 存取该表类型是否可见
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int TableVisible
        {
            set { tableVisible = value; }
            get { return tableVisible; }
        }
    }
}
