/*
 * Keeps the description of one user-defined database table and turns it into DDL plus rows in the
 * WebTables and WebColumns catalogue tables. An object starts empty, is loaded from a WebTables
 * row by name, or is filled from explicit values before creation. Columns and constraints sit in
 * two ArrayLists that Create may replace with the lists of the table's type. Create builds CREATE
 * TABLE from each column through GetCreateColumnString, which also gathers key columns into the
 * shared PrimaryKey text. It then adds the key, constraints and indexes, inserts the WebTables row
 * and calls Save for the columns. Most failures return false and leave the cause in PException.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MyHRDAL;

/// <summary>
/// HrDBTable类用户表的创建修改删除等操作
/// </summary>
namespace TelleLia.DBObject
{
    /// <summary>
    /// HrDBTable类用户表的创建修改删除等操作
    /// </summary>
    [Serializable]
    public class HrDBTable
    {
        /// <summary>
        /// 允许操作的用户组,在这个属性里面注册允许操作的用户角色的组名,用逗号分隔
        /// </summary>
        private string accessModule;//权限用户组

        /// <summary>
        /// 用来放置列的数组
        /// </summary>

        [System.Runtime.Serialization.DataMember]
        public ArrayList columnList;//列清单

        /// <summary>
        /// 用来放置约束的数组
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ArrayList constraintList;//约束清单

        /// <summary>
        /// 英文表描述
        /// </summary>
        private string enus;//英文表描述

        /// <summary>
        /// 允许访问该表的模块代码,在这个属性里面注册允许访问的模块,每个模块代码用逗号分隔,如果要设
        /// 置停用的表就有为 0 就好了,表示对所有的模块都为不可见
        /// </summary>
        private string IsModule;//模块代码

        /// <summary>
        /// 其他语言表描述
        /// </summary>
        private string otherLanguage;//其他语言表描述

        /// <summary>
        /// 异常类
        /// </summary>
        private Exception pException;//异常类

        /// <summary>
        /// 主键
        /// </summary>
        public string PrimaryKey;

        #region Create

        /// <summary>
        /// 访问权限
        /// </summary>
        private string tableAccess;//访问权限

        /// <summary>
        /// 表等级
        /// </summary>
        private int tableGrade;//表等级

        /// <summary>
        /// 表显示名
        /// </summary>
        private string tableLabel;//表标签

        /// <summary>
        /// 表名
        /// </summary>
        private string tableName;//表名

        /// <summary>
        /// 表序号
        /// </summary>
        private int tableOrder;//表序号

        /// <summary>
        /// 用户表类型
        /// </summary>
        private int tableType;//用户表类型

        /// <summary>
        /// 是否可见标志
        /// </summary>
        private int tableVisible;//标志是否可见
        /// <summary>
        /// 中文表描述
        /// </summary>
        private string zhtw;//中文表描述

        /// <summary>
        /// 表时文本
        /// </summary>
        private string tableDes;

        /// <summary>
        /// 表标签
        /// </summary>
        private string tableTag;

        /// <summary>
        /// 是否有附件管理功能
        /// </summary>
        private string tableAttach;

        /// <summary>
        /// 连接计算
        /// </summary>
        private string linkCalculate;
        #endregion


        /// <summary>
        /// 创建空对象的构造函数
        /// </summary>
        public HrDBTable()//先来一个空对象
        {
            // Starts with empty key text, grade 1 and empty language and access strings; tableName
            // and the remaining fields keep their defaults until set through the properties.
            columnList = new ArrayList();
            constraintList = new ArrayList();
            // PrimaryKey must start empty, because GetCreateColumnString tests it against
            // string.Empty to decide whether to open the parenthesis of the key list.
            this.PrimaryKey = String.Empty;
            this.tableGrade = 1;
            this.pException = null;
            this.enus = String.Empty;
            this.zhtw = String.Empty;
            this.otherLanguage = String.Empty;
            this.tableAccess = String.Empty;
        }

        /// <summary>
        /// 根据表名创建表对象
        /// </summary>
        /// <param name="ptableName">表名字符串</param>
        public HrDBTable(string ptableName)//读取对象的时候的构造函数
        {
            // Loads the catalogue row named ptableName from WebTables. When no row matches, the
            // fields keep their defaults and PException stays null, since only a null reader is
            // treated as an error; if several rows matched, the values of the last one read would
            // remain.
            columnList = new ArrayList();
            constraintList = new ArrayList();
            this.tableName = ptableName;
            this.PrimaryKey = String.Empty;
            this.pException = null;
            THRDAL tDAL = new THRDAL();
            THRCommand cmdQuery = new THRCommand("select * from WebTables where TableName=@TableName");
            cmdQuery.Parameters.AddWithValue("@TableName", this.tableName);
            DbDataReader dr = tDAL.ExecuteReader(cmdQuery);
            if (dr != null)
            {
                while (dr.Read())
                {
                    this.tableLabel = dr["TableLabel"].ToString();
                    // A null TableOrder reads as 0 and a null Grades as 1; TableTypeID and
                    // TableVisible are parsed without a null check, so those columns must hold
                    // integers.
                    this.tableOrder = dr["TableOrder"] != System.Convert.DBNull
                    ? int.Parse(dr["TableOrder"].ToString()) : 0;
                    this.tableGrade = dr["Grades"] != System.Convert.DBNull
                    ? int.Parse(dr["Grades"].ToString()) : 1;
                    this.tableType = int.Parse(dr["TableTypeID"].ToString());
                    this.tableAccess = dr["ACessable"].ToString();
                    this.tableVisible = int.Parse(dr["TableVisible"].ToString());
                    this.IsModule = dr["ModuleId"].ToString();
                    this.accessModule = dr["ACessModule"].ToString();
                    this.tableDes = dr["TableDes"].ToString();
                    this.tableTag = dr["TableTag"].ToString();
                    this.tableAttach = dr["EnableAttachManage"].ToString();
                    this.linkCalculate = dr["LinkCalculate"].ToString();
                    // The language texts are copied only when the column is not DBNull; this
                    // constructor does not initialise them, so otherwise they stay null, which
                    // UpdateTable sends as empty strings.
                    if (!System.Convert.IsDBNull(dr["enus"]))
                    {
                        this.enus = dr["enus"].ToString();
                    }
                    if (!System.Convert.IsDBNull(dr["zhtw"]))
                    {
                        this.zhtw = dr["zhtw"].ToString();
                    }
                    if (!System.Convert.IsDBNull(dr["OtherLanguage"]))
                    {
                        this.otherLanguage = dr["OtherLanguage"].ToString();
                    }
                }
                dr.Close();
            }
            else
            {
                // A null reader is the only case recorded as a failure here, and it is stored in
                // PException instead of being thrown.
                Exception e = new Exception("没有该表;");
                this.pException = e;
            }
            // The reader is closed before the connection, and the connection is closed on both
            // branches.
            tDAL.Close();
        }

        /// <summary>
        /// 当创建新表的时候要目的初始化的构造函数
        /// </summary>
        /// <param name="ptableName">表ＩＤ由操作用户自己加入</param>
        /// <param name="ptableLabel">表标签</param>
        /// <param name="ptableOrder">表序号,现在系统中站点的并没有做出该功能</param>
        /// <param name="ptableType">表类型选择的都是模板</param>
        /// <param name="ptableAccess">表访问限制</param>
        /// <param name="ptableVisible">是否可见</param>
        /// <param name="pisModule">表所属模块</param>
        /// <param name="paccessModule">创建用户表可以操作用户表的用户ＩＤ</param>
        public HrDBTable(string ptableName, string ptableLabel,
            int ptableOrder, int ptableType, string ptableAccess, int ptableVisible,
            string pisModule, string paccessModule)//创建表的时候的构造函数
        {
            // Used before Create: fills the values a new catalogue row needs, sets grade 1 and an
            // empty description and tag, and leaves the language texts, attachment flag and link
            // text null; Create sends each of these nulls as an empty string.
            columnList = new ArrayList();
            this.tableName = ptableName;
            this.tableLabel = ptableLabel;
            this.tableOrder = ptableOrder;
            this.tableType = ptableType;
            this.tableAccess = ptableAccess;
            this.tableVisible = ptableVisible;
            this.IsModule = pisModule;
            this.AccessModule = paccessModule;
            this.tableGrade = 1;
            constraintList = new ArrayList();
            this.PrimaryKey = String.Empty;
            this.pException = null;
            this.tableDes = String.Empty;
            this.tableTag = String.Empty;
        }

        /// <summary>
        /// 在当前表中创建一个新用户列
        /// </summary>
        /// <param name="pfield"></param>
        public void CreateColumn(HrDBField pfield)
        {
            // The list order becomes the column order of CREATE TABLE, but Create discards this
            // list when the table type has template columns.
            this.columnList.Add(pfield);
        }

        /// <summary>
        /// 取创建列的字符串
        /// </summary>
        /// <param name="field">传入列参数</param>
        /// <returns>返回串</returns>
        public string GetCreateColumnString(HrDBField field)
        {
            // Builds one column clause of CREATE TABLE from the field's name, type, width,
            // precision, key flag, nullability and default. The type is upper-cased and trimmed,
            // and any type containing CHAR (CHAR, NVARCHAR and so on) or equal to BINARY gets the
            // width: name Title, type nvarchar and width 50 give 'Title NVARCHAR(50)'.
            string fieldString = field.ColName;
            string fieldType = field.ColType.ToUpper().Trim();
            if (fieldType.IndexOf("CHAR") >= 0 || fieldType == "BINARY")
            {
                fieldString = fieldString + " " + fieldType + "("
                    + field.ColWidth + ")";
            }
            else if (fieldType == "DECIMAL" || fieldType == "NUMERIC"
                || fieldType == "FLOAT")
            {
                // DECIMAL, NUMERIC and FLOAT take width and precision, so width 18 and precision 2
                // give 'Amount DECIMAL(18,2)'.
                fieldString = fieldString + " " + fieldType + "("
                    + field.ColWidth + "," + field.ColPrecision + ")";
            }
            else if (fieldType.IndexOf("INT") >= 0)
            {
                // Any type containing INT, such as BIGINT or 'INT IDENTITY', is copied as it
                // stands, with no size.
                fieldString = fieldString + " " + fieldType;
            }
            else if (fieldType == "DATETIME" || fieldType == "MONEY" || fieldType == "TEXT")
            {
                fieldString = fieldString + " " + fieldType;
            }
            // A ColProperty of 1 marks a key column and adds its name to PrimaryKey: key columns
            // Id and Code give '(Id,Code', and Create appends the closing parenthesis. PrimaryKey
            // keeps growing with each call, so each column should pass through here once per table
            // build.
            if (field.ColProperty == 1)
            {
                if (PrimaryKey == string.Empty)
                {
                    PrimaryKey = PrimaryKey + "(" + field.ColName;
                }
                else
                {
                    PrimaryKey = PrimaryKey + "," + field.ColName;
                }
                // Key columns are forced to NOT NULL by changing the passed field itself, so the
                // ColNull that Save writes later is 0 as well.
                field.ColNull = 0;
            }
            if (field.ColNull == 0)
            {
                fieldString += " NOT NULL";
            }
            // For MySQL an IDENTITY type becomes AUTO_INCREMENT and a KEY on the column is
            // appended, because MySQL requires an auto-increment column to be indexed: 'Id INT
            // IDENTITY NOT NULL' becomes 'Id INT AUTO_INCREMENT NOT NULL, KEY(Id)'.
            if (THRDAL.DBType.Equals(DBType.MySql))
            {
                if (fieldType.Contains("IDENTITY"))
                {
                    fieldString = fieldString.Replace("IDENTITY", "AUTO_INCREMENT") + ", KEY(" + field.ColName + ")";
                }
            }

            // With a null or empty default, the clause ends without a DEFAULT part.
            if (string.IsNullOrEmpty(field.ColDefault))
            {
                //返回拼好的创建列的字符串
                return fieldString;
            }
            // Character, date and text defaults are quoted, with inner single quotes doubled, so
            // it's becomes Default 'it''s'; other types take the default text as it stands, as in
            // Default 0.
            if (field.ColType.ToUpper().IndexOf("CHAR") >= 0 || field.ColType.ToUpper().IndexOf("DATE") >= 0 || field.ColType.ToUpper().IndexOf("TEXT") >= 0)
            {//是否缺省字符类型-精度 
                return fieldString + " Default '" + field.ColDefault.Replace("'", "''") + "' ";
            }
            else
            {//是否缺省数字类型-实型             
                return fieldString + " Default " + field.ColDefault + " ";
            }

        }
        #region InsertConstraint

        /// <summary>
        /// 插入一个约束
        /// </summary>
        /// <param name="pconstraint">表约束</param>
        public void InsertConstraint(HrDBConstraint pconstraint)
        {
            // Create replaces this list when the table type has stored constraints, so entries
            // added here only take effect for types that have none.
            this.constraintList.Add(pconstraint);
        }

        /// <summary>
        /// 修改表信息
        /// </summary>
        /// <returns>成功返回真</returns>
        public bool UpdateTable()
        {
            // Rewrites the WebTables row matched by tableName from the current fields; type,
            // access string and grade are left unchanged. Null strings are sent as empty text,
            // except the tag, attachment flag and link text, which are passed as they stand.
            THRCommand cmd = new THRCommand("update WebTables set TableOrder=@TableOrder,TableLabel=@TableLabel,TableVisible=@TableVisible,ModuleId=@ModuleId,AcessModule=@AccessModule,enus=@Enus,zhtw=@Zhtw,OtherLanguage=@OtherLanguage,TableDes=@TableDes,TableTag=@TableTag,EnableAttachManage=@EnableAttachManage,LinkCalculate=@LinkCalculate where TableName=@TableName");
            cmd.Parameters.AddWithValue("@TableOrder", this.TableOrder);
            cmd.Parameters.AddWithValue("@TableLabel", this.TableLabel == null ? string.Empty : this.TableLabel);
            cmd.Parameters.AddWithValue("@TableVisible", this.TableVisible);
            cmd.Parameters.AddWithValue("@ModuleId", this.ModuleId == null ? string.Empty : this.ModuleId);
            cmd.Parameters.AddWithValue("@AccessModule", this.AccessModule == null ? string.Empty : this.AccessModule);
            cmd.Parameters.AddWithValue("@Enus", this.EnUs == null ? string.Empty : this.EnUs);
            cmd.Parameters.AddWithValue("@Zhtw", this.ZhTw == null ? string.Empty : this.ZhTw);
            cmd.Parameters.AddWithValue("@OtherLanguage", this.OtherLanguage == null ? string.Empty : this.OtherLanguage);
            cmd.Parameters.AddWithValue("@TableDes", this.TableDes == null ? string.Empty : this.TableDes);
            cmd.Parameters.AddWithValue("@TableName", this.tableName);
            cmd.Parameters.AddWithValue("@TableTag", this.tableTag);
            cmd.Parameters.AddWithValue("@EnableAttachManage", this.tableAttach);
            cmd.Parameters.AddWithValue("@LinkCalculate", this.linkCalculate);

            THRDAL DataAccess = new THRDAL();
            // On failure, the cause is taken from the connection's LastException and false is
            // returned.
            if (!DataAccess.ExecuteNonQuery(cmd))
            {
                this.PException = DataAccess.LastException;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 创建新表;如果是一个新表则参数先赋值
        /// 然后调用这个函数创建一个新表.
        /// 新表在系统中的描述都被创建,如果
        /// 创建成功,标志这个用户表已经可以使用了,即将该表的属性
        /// 记录在WebTable表中,但如果创建失败,这个将创建的信息是
        /// 不会保存到网站元数据WebTable表中的.
        /// </summary>
        /// <returns>成功返回真</returns>
        public bool Create()//创建表
        {
            // Runs the creation on a new connection of its own; the overload below does all the
            // steps.
            THRDAL DataAccess = new THRDAL();
            return Create(DataAccess);
        }

        /// <summary>
        /// 创建新表;如果是一个新表则参数先赋值
        /// 然后调用这个函数创建一个新表.
        /// 新表在系统中的描述都被创建,如果
        /// 创建成功,标志这个用户表已经可以使用了,即将该表的属性
        /// 记录在WebTable表中,但如果创建失败,这个将创建的信息是
        /// 不会保存到网站元数据WebTable表中的.
        /// </summary>
        /// <param name="DataAccess">连接的实例，用于启用事务</param>
        /// <returns>成功返回真</returns>
        public bool Create(THRDAL DataAccess)//创建表
        {
            // Does all its work on DataAccess and closes it before returning on every path except
            // the empty-column check, so a caller should not expect the connection to stay open
            // afterwards.
            string strSql;
            DbDataReader dr;
            THRCommand cmd;

            strSql = "create table " + tableName + "(";
            //从表中读取列及约束
            HrDBTableType TypeNew = new HrDBTableType(this.tableType);
            if (TypeNew.CheckTableTemplete())
            {
                this.columnList.Clear();
                this.columnList = TypeNew.GetColumnList();
            }
            if (TypeNew.CheckTableConstraint())
            {
                this.constraintList.Clear();
                this.constraintList = TypeNew.GetConstraintList();
            }
            // Without any column, no statement is run and false is returned.
            if (columnList.Count <= 0)
            {
                PException = new Exception("建新表的时候没有新建列");
                return false;
            }
            // Joins the column clauses with commas and closes the list, so columns Id and Name
            // give 'create table T(Id INT NOT NULL,Name NVARCHAR(50))'. This loop is also what
            // fills PrimaryKey.
            for (int i = 0; i < this.columnList.Count; i++)
            {

                HrDBField field = (HrDBField)columnList[i];
                strSql = strSql + GetCreateColumnString(field);
                if (i < this.columnList.Count - 1)
                {
                    strSql = strSql + ",";
                }
                else
                {
                    strSql = strSql + ")";
                }

            }
            // If the table itself cannot be created, nothing else has been written yet, so only
            // the connection is closed.
            if (!DataAccess.ExecuteNonQuery(strSql))
            {
                PException = DataAccess.LastException;
                DataAccess.Close();
                return false;
            }
            // With key columns Id and Code, PrimaryKey becomes '(Id,Code)' and the statement
            // 'alter table T add constraint pk_T PRIMARY KEY (Id,Code)'. If that fails, the new
            // table is dropped so that no half-built table remains.
            if (this.PrimaryKey != string.Empty)
            {
                PrimaryKey += ")";
                strSql = "alter table " + tableName + " add constraint pk_" + this.tableName
                            + " PRIMARY KEY " + this.PrimaryKey;
                if (!DataAccess.ExecuteNonQuery(strSql))
                {
                    PException = DataAccess.LastException;
                    strSql = "drop table " + this.tableName;
                    DataAccess.ExecuteNonQuery(strSql);
                    DataAccess.Close();
                    return false;
                }
            }

            foreach (HrDBConstraint constraint in this.constraintList)
            {
                if (constraint.ConstraintType == "FK")
                {
                    strSql = "alter table " + tableName + " add constraint "
                      + constraint.ConstraintName + "_" + this.tableName + " Foreign Key "
                      + constraint.ConstraintDef;
                }
                else if (constraint.ConstraintType == "C")
                {
                    strSql = "alter table " + tableName + " add constraint "
                        + constraint.ConstraintName + "_" + this.tableName + " Check "
                        + constraint.ConstraintDef;
                }
                else if (constraint.ConstraintType == "I")
                {
                    strSql = "create index " + constraint.ConstraintName + "_" + this.tableName
                        + " ON " + this.tableName + " " + constraint.ConstraintDef;
                }
                else if (constraint.ConstraintType == "UI")
                {
                    strSql = "create unique index " + constraint.ConstraintName + "_" + this.tableName
                        + " ON " + tableName + " " + constraint.ConstraintDef;
                }
                // A failing constraint drops the table, which removes the key and earlier
                // constraints with it, and records a fixed message instead of LastException.
                if (!DataAccess.ExecuteNonQuery(strSql))
                {
                    PException = new Exception("新建约束出错,新建表失败！");
                    strSql = "drop table " + this.tableName;
                    DataAccess.ExecuteNonQuery(strSql);
                    DataAccess.Close();
                    return false;
                }
            }
            // Reads the type's row to fill blanks: an empty access module or module id is taken
            // from the type, and an empty access string becomes '111', which IsAllowInsert,
            // IsAllowEdit and IsAllowDelete read as allowing all three. If no row is found, the
            // fields stay as they were.
            strSql = "select * from WebTableType where TableTypeID=" + this.tableType.ToString();
            dr = DataAccess.ExecuteReader(strSql);
            if (dr != null)
            {
                if (dr.Read())
                {
                    if (this.accessModule == null || this.accessModule.Trim() == string.Empty)
                    {
                        this.accessModule = dr["AcessModule"].ToString();
                    }
                    if (string.IsNullOrEmpty(this.IsModule))
                    {
                        this.IsModule = dr["ModuleId"].ToString();
                    }
                    if (string.IsNullOrEmpty(this.tableAccess))
                    {
                        this.tableAccess = "111";
                    }
                }
                dr.Close();
            }
            // The catalogue row is written only after the table and its constraints exist, and
            // every null string is sent as empty text.
            cmd = new THRCommand("insert into WebTables(TableName,TableOrder,TableLabel,TableVisible,Acessable,TableTypeID,ModuleId,AcessModule,Grades,enus,zhtw,OtherLanguage,TableDes,TableTag,EnableAttachManage,LinkCalculate) values(@TableName,@TableOrder,@TableLabel,@TableVisible,@Acessable,@TableTypeID,@ModuleId,@AccessModule,@Grades,@enus,@zhtw,@OtherLanguage,@TableDes,@TableTag,@EnableAttachManage,@LinkCalculate)");
            cmd.Parameters.AddWithValue("@TableName", this.tableName);
            cmd.Parameters.AddWithValue("@TableOrder", this.TableOrder);
            cmd.Parameters.AddWithValue("@TableLabel", this.TableLabel == null ? string.Empty : this.TableLabel);
            cmd.Parameters.AddWithValue("@TableVisible", this.TableVisible);
            cmd.Parameters.AddWithValue("@Acessable", this.tableAccess == null ? string.Empty : this.tableAccess);
            cmd.Parameters.AddWithValue("@TableTypeID", this.tableType);
            cmd.Parameters.AddWithValue("@ModuleId", this.ModuleId == null ? string.Empty : this.ModuleId);
            cmd.Parameters.AddWithValue("@AccessModule", this.AccessModule == null ? string.Empty : this.AccessModule);
            cmd.Parameters.AddWithValue("@Grades", this.tableGrade);
            cmd.Parameters.AddWithValue("@Enus", this.EnUs == null ? string.Empty : this.EnUs);
            cmd.Parameters.AddWithValue("@Zhtw", this.ZhTw == null ? string.Empty : this.ZhTw);
            cmd.Parameters.AddWithValue("@OtherLanguage", this.OtherLanguage == null ? string.Empty : this.OtherLanguage);
            cmd.Parameters.AddWithValue("@TableDes", this.TableDes == null ? string.Empty : this.TableDes);
            cmd.Parameters.AddWithValue("@TableTag", this.TableTag == null ? string.Empty : this.TableTag);
            cmd.Parameters.AddWithValue("@EnableAttachManage", this.TableAttach == null ? string.Empty : this.TableAttach);
            cmd.Parameters.AddWithValue("@LinkCalculate", this.LinkCalculate == null ? string.Empty : this.LinkCalculate);
            // Save runs only after this insert succeeds. It opens its own connections, so the
            // column rows are not written through DataAccess, and a failure there only sets
            // PException while Create still returns true.
            if (!DataAccess.ExecuteNonQuery(cmd))
            {
                this.PException = DataAccess.LastException;
                DataAccess.Close();
                return false;
            }
            else
            {
                Save();
            }
            DataAccess.Close();
            return true;
        }
        #endregion

        /// <summary>
        /// 删除表
        /// </summary>
        /// <returns></returns>
        public bool DeleteTable()//删除表
        {
            // Drops the physical table first and deletes its WebTables row only if the drop
            // succeeded; WebColumns rows are not touched here. The finally block closes the
            // connection on every path.
            string strSql = "drop table " + this.tableName;
            THRDAL DataAccess = new THRDAL();
            try
            {
                if (DataAccess.ExecuteNonQuery(strSql))
                {
                    THRCommand cmd = new THRCommand("delete from WebTables where TableName=@TableName");
                    cmd.Parameters.AddWithValue("@TableName", ToDbText(this.tableName));
                    if (DataAccess.ExecuteNonQuery(cmd))
                    {
                        return true;
                    }
                    else
                    {
                        this.PException = DataAccess.LastException;
                        return false;
                    }
                }
                else
                {
                    this.PException = DataAccess.LastException;
                    return false;
                }
            }
            finally
            {
                DataAccess.Close();
            }
        }
        /// <summary>
        /// 取列表
        /// </summary>
        /// <param name="ptableName">表名</param>
        /// <returns></returns>
        public ArrayList GetColumnList(string ptableName)//取列表
        {
            // Reads the stored columns of the named table through HrWebColumns; the object's own
            // lists and fields are neither used nor changed.
            return HrWebColumns.GetFeildList(ptableName);
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        public void Save()//保存
        {
            // Writes one WebColumns row for each entry in columnList, each through a new
            // connection. A failing insert sets PException and the loop goes on, so later columns
            // are still written and PException holds the last failure. Every value goes through
            // ToDbText, so numbers are sent as text, for example width 50 as '50'.
            string strSql;
            foreach (HrDBField field in columnList)
            {
                strSql = "insert into WebColumns(TableName,ColName,ColOrder,ColType,";
                strSql = strSql + "ColWidth,ColPrecision,ColNull,ColDefault,DisplayLabel,DisplayWidth,DisplayFormat,EditFormat,ColVarify,VarifyMsg,ColVisible,ColProperty,ColGroup,enus,zhtw,OtherLanguage)";
                strSql = strSql + "Values(@TableName,@ColName,@ColOrder,@ColType,@ColWidth,@ColPrecision,@ColNull,@ColDefault,@DisplayLabel,@DisplayWidth,@DisplayFormat,@EditFormat,@ColVarify,@VarifyMsg,@ColVisible,@ColProperty,@ColGroup,@EnUs,@ZhTw,@OtherLanguage)";
                THRCommand cmd = new THRCommand(strSql);
                cmd.Parameters.AddWithValue("@TableName", ToDbText(this.tableName));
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
                cmd.Parameters.AddWithValue("@ColGroup", ToDbText(field.ColGroup));
                cmd.Parameters.AddWithValue("@EnUs", ToDbText(field.EnUs));
                cmd.Parameters.AddWithValue("@ZhTw", ToDbText(field.ZhTw));
                cmd.Parameters.AddWithValue("@OtherLanguage", ToDbText(field.OtherLanguage));
                THRDAL DataAccess = new THRDAL();
                if (!DataAccess.ExecuteNonQuery(cmd))
                {
                    this.PException = DataAccess.LastException;
                }
                DataAccess.Close();
            }

        }

        /// <summary>
        /// 转换为写入数据库的文本,空值写为空串
        /// </summary>
        private static string ToDbText(object value)
        {
            // Null becomes an empty string; anything else becomes its ToString text.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// 允许操作的用户组,在这个属性里面注册允许操作的用户角色的组名,用逗号分隔
        /// </summary>

        public string AccessModule
        {
            set { accessModule = value; }
            get { return accessModule; }
        }


        /// <summary>
        /// 英文标签
        /// </summary>
        public string EnUs
        {
            set { enus = value; }
            get { return enus; }
        }

        /// <summary>
        /// 是否允许删除
        /// </summary>
        public bool IsAllowDelete
        {
            get
            {
                // tableAccess is read as three flags by position: index 0 for insert, 1 for edit
                // and 2 for delete. With '110', insert and edit are allowed and delete is not;
                // this property needs a string of at least three characters.
                return this.tableAccess.Substring(2, 1) == "1";
            }
        }

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        public bool IsAllowEdit
        {
            get
            {
                // The second character of tableAccess; '1' allows editing.
                return this.tableAccess.Substring(1, 1) == "1";
            }
        }



        /// <summary>
        /// 是否允许插入
        /// </summary>
        public bool IsAllowInsert
        {
            get
            {
                // The first character of tableAccess; '1' allows inserting.
                return this.tableAccess.Substring(0, 1) == "1";
            }
        }

        /// <summary>
        /// 允许访问该表的模块代码,在这个属性里面注册允许访问的模块,每个模块代码用逗号分隔,如果要设
        /// 置停用的表就有为 0 就好了,表示对所有的模块都为不可见
        /// </summary>
        public string ModuleId
        {
            set { IsModule = value; }
            get { return IsModule; }
        }

        /// <summary>
        /// 其他语言标签
        /// </summary>
        public string OtherLanguage
        {
            set { otherLanguage = value; }
            get { return otherLanguage; }
        }

        /// <summary>
        /// 错误信息成员
        /// </summary>
        public Exception PException
        {
            // Only failing methods and the constructors assign it, and nothing clears it after a
            // success, so a value may come from an earlier call.
            set { pException = value; }
            get { return pException; }
        }

        /// <summary>
        /// 访问权限
        /// </summary>
        public string TableAccess
        {
            set { tableAccess = value; }
            get { return tableAccess; }
        }

        /// <summary>
        /// 表等级
        /// </summary>
        public int TableGrade
        {
            set { tableGrade = value; }
            get { return tableGrade; }
        }

        /// <summary>
        /// 表标签
        /// </summary>
        public string TableLabel
        {
            set { tableLabel = value; }
            get { return tableLabel; }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            set { tableName = value; }
            get { return tableName; }
        }

        /// <summary>
        /// 表序号
        /// </summary>
        public int TableOrder
        {
            set { tableOrder = value; }
            get { return tableOrder; }
        }

        /// <summary>
        /// 表类型
        /// </summary>
        public int TableType
        {
            set { tableType = value; }
            get { return tableType; }
        }

        /// <summary>
        /// 表是否可见
        /// </summary>
        public int TableVisible
        {
            set { tableVisible = value; }
            get { return tableVisible; }
        }

        /// <summary>
        /// 中文表标签
        /// </summary>
        public string ZhTw
        {
            set { zhtw = value; }
            get { return zhtw; }
        }

        /// <summary>
        /// Written to the TableDes column of WebTables by Create and UpdateTable.
        /// </summary>
        public string TableDes
        {
            get { return tableDes; }
            set { tableDes = value; }
        }

        /// <summary>
        /// Written to the TableTag column of WebTables by Create and UpdateTable.
        /// </summary>
        public string TableTag
        {
            set { tableTag = value; }
            get { return tableTag; }
        }
        /// <summary>
        /// Text written to the EnableAttachManage column of WebTables.
        /// </summary>
        public string TableAttach
        {
            set { tableAttach = value; }
            get { return tableAttach; }
        }

        /// <summary>
        /// Text written to the LinkCalculate column of WebTables.
        /// </summary>
        public string LinkCalculate
        {
            get { return linkCalculate; }
            set { linkCalculate = value; }
        }
    }
}
