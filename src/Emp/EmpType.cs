/*
 * Maintains the code list in table BM_KK, whose rows tie a code (BM0000) and a caption (MC0000) to
 * a table name and to enus, zhtw and OtherLanguage labels, and turns those rows into EmpType
 * objects. Reads go through GetBmView, which loads the whole table into a new DataSet on each
 * call. The constructor and the GetTypeList overloads filter that copy in memory and copy its rows
 * into an EmpTypeList. Writes send parameterized THRCommand statements through a new THRDAL.
 * SaveEmpType updates an existing code, or for a new one creates a table named with the A9 prefix
 * before inserting the row. DeleteEmpType removes the row and then its table.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections;
using System.Runtime.Serialization;

using MyHRDAL;
using TelleLia.Pub;
using TelleLia.DBObject;

namespace TelleLia.Emp
{
    /// <summary>
    /// Serves both as one code-list entry (the DataMember properties carried by DataContract
    /// serialization) and as the object whose methods read and change BM_KK; apart from the
    /// code-taking constructor, no method reads or writes the instance's own fields.
    /// </summary>
    [DataContract]
    public class EmpType
    {
        public EmpType()
        {
        }
        private const int conModuleID = 4;
        /// <summary>
        /// Every table SaveEmpType creates gets this table type, and it also copies its visibility
        /// from this type's settings.
        /// </summary>
        private const int conTableTypeID = 8;
        /// <summary>
        /// Prefix for generated table names and the key passed to HrDictionary.GetNextCode; a next
        /// code of 12 gives the table A912.
        /// </summary>
        private const string conTablePre = "A9";

        private string _sCaption;
        private string _sTypeCode;
        private string _sTableName;
        private string _EnUs;
        private string _ZhTw;
        private string _OtherLanguage;
        /// <summary>
        /// Loads one entry by exact code from a fresh copy of BM_KK. Single quotes are doubled for
        /// the DataView filter, so O'K becomes BM0000 ='O''K', and a null code is searched as an
        /// empty one.
        /// </summary>
        public EmpType(string TypeCode)
        {
            DataView bmView = GetBmView("BM_KK");

            bmView.RowFilter = "BM0000 ='" + (TypeCode ?? string.Empty).Replace("'", "''") + "'";
            if (bmView.Count > 0)
            {
                // If several rows share the code, only the view's first row is used.
                DataRowView Row = bmView[0];
                _sCaption = Row["MC0000"].ToString();
                _sTypeCode = TypeCode;
                _sTableName = Row["TableName"].ToString();
                // These columns may be NULL; they become empty strings here and in both list
                // builders.
                _EnUs = Convert.IsDBNull( Row["enus"]) ? string.Empty : Row["enus"].ToString();
                _ZhTw = Convert.IsDBNull(Row["zhtw"]) ? string.Empty : Row["zhtw"].ToString();
                _OtherLanguage = Convert.IsDBNull(Row["OtherLanguage"]) ? string.Empty : Row["OtherLanguage"].ToString();
            }
            else
            {
                // On a miss the caption, code and table name become empty, but EnUs, ZhTw and
                // OtherLanguage stay null.
                _sCaption = string.Empty;
                _sTypeCode = string.Empty;
                _sTableName = string.Empty;
            }
        }

        #region define public property
        [DataMember]
        public string Caption
        {
            set { _sCaption = value; }
            get { return _sCaption; }
        }


        [DataMember]
        public string TypeCode
        {
            set { _sTypeCode = value; }
            get { return _sTypeCode; }
        }

        [DataMember]
        public string TableName
        {
            set { _sTableName = value; }
            get { return _sTableName; }
        }

        [DataMember]
        public string EnUs
        {
            set { _EnUs = value; }
            get { return _EnUs; }
        }

        [DataMember]
        public string ZhTw
        {
            set { _ZhTw = value; }
            get { return _ZhTw; }
        }

        [DataMember]
        public string OtherLanguage
        {
            set { _OtherLanguage = value; }
            get { return _OtherLanguage; }
        }
        #endregion

        /// <summary>
        /// Returns true when a row whose code does not match Code already has a caption matching
        /// Caption. Both tests use LIKE, so % and _ in either argument act as wildcards; for
        /// example, Caption "Temp%" also finds "Temporary".
        /// </summary>
        public bool CheckExistSameCaption(string Code, string Caption)
        {
            string strSql = " select BM0000 from BM_KK where BM0000 not like @BM0000 and MC0000 like @MC0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", Code ?? string.Empty);
            myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
            MyHRDAL.THRDAL myTHRDAL = new MyHRDAL.THRDAL();
            bool result = myTHRDAL.ExecuteScalar(myTHRCommand) != null;
            myTHRDAL.Close();
            return result;
        }

        /// <summary>
        /// Matches BM0000 with plain equality, unlike the LIKE lookups in CheckExistSameCaption and
        /// SaveEmpType.
        /// </summary>
        public bool CheckExistSameCode(string Code)
        {
            string strSql = " select BM0000 from BM_KK where BM0000=@BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", Code);
            THRDAL myTHRDAL = new THRDAL();
            return myTHRDAL.ExecuteScalar(myTHRCommand) != null;
        }

        /// <summary>
        /// Returns true when at least one A01 row holds this type in A0191; top 1 limits the query
        /// to a single row. DeleteEmpType does not run this check itself.
        /// </summary>
        public bool CheckExistEmpTypeToA01(string TypeCode)
        {
            string strSql = " select top 1 A0188 from A01 where A0191=@A0191";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@A0191", TypeCode);
            THRDAL myTHRDAL = new THRDAL();
            return myTHRDAL.ExecuteScalar(myTHRCommand) != null;

        }

        /// <summary>
        /// The BM_KK row is deleted first, and the table is dropped only if that statement reports
        /// success; when the drop runs, its result becomes the return value. TableName is taken
        /// from the caller and is not read from the deleted row.
        /// </summary>
        public bool DeleteEmpType(string TypeCode, string TableName)
        {
            string strSql = "delete from BM_KK where BM0000=@BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode);
            THRDAL myTHRDAL = new THRDAL();
            bool bResult = myTHRDAL.ExecuteNonQuery(myTHRCommand);
            if (bResult)
            {
                HrDBTable myTable = new HrDBTable();
                myTable.TableName = TableName;
                bResult = myTable.DeleteTable();
            }
            // Runs whether or not the delete or the drop succeeded.
            ClearBmCache("BM_KK");
            return bResult;
        }

        /// <summary>
        /// Returns every BM_KK row as an EmpType, in the order of the unsorted view.
        /// </summary>
        public EmpTypeList GetTypeList()
        {

            EmpTypeList Types = new EmpTypeList();
            DataView bmView = GetBmView("BM_KK");
            FillContent(Types, bmView);
            return Types;
        }

        /// <summary>
        /// Of the list builders, only this copier trims BM0000 and fills TableName; the
        /// two-argument GetTypeList copies rows itself and does neither.
        /// </summary>
        private void FillContent(EmpTypeList types, DataView dv)
        {
            foreach (DataRowView Row in dv)
            {
                EmpType TempType = new EmpType();
                TempType.Caption = Row["MC0000"].ToString();
                TempType.TypeCode = Row["BM0000"].ToString().Trim();
                TempType.TableName = Row["TableName"].ToString();
                TempType.EnUs = Convert.IsDBNull(Row["enus"]) ? string.Empty : Row["enus"].ToString();
                TempType.ZhTw = Convert.IsDBNull(Row["zhtw"]) ? string.Empty : Row["zhtw"].ToString();
                TempType.OtherLanguage = Convert.IsDBNull(Row["OtherLanguage"]) ? string.Empty : Row["OtherLanguage"].ToString();
                types.Add(TempType);
            }
        }

        /// <summary>
        /// ConExp is a DataView RowFilter expression, not SQL, for example "BM0000 = '01'"; an
        /// empty string keeps all rows.
        /// </summary>
        public EmpTypeList GetTypeList(string ConExp)
        {
            DataView bmView = GetBmView("BM_KK");
            bmView.RowFilter = ConExp;

            EmpTypeList Types = new EmpTypeList();
            FillContent(Types, bmView);
            return Types;
        }

        /// <summary>
        /// Reads any table with the same column layout. The table must have MC0000, BM0000, enus,
        /// zhtw and OtherLanguage, or the row indexer throws. ConExp is applied only when tableName
        /// is exactly "BM_KK"; for any other table it is ignored and every row is returned.
        /// </summary>
        public EmpTypeList GetTypeList(string tableName, string ConExp)
        {
            DataView bmView = GetBmView(tableName);
            if (tableName == "BM_KK")
            {
                bmView.RowFilter = ConExp;
            }
            EmpTypeList Types = new EmpTypeList();
            foreach (DataRowView Row in bmView)
            {
                EmpType TempType = new EmpType();
                TempType.Caption = Row["MC0000"].ToString();
                TempType.TypeCode = Row["BM0000"].ToString();
                TempType.EnUs = Convert.IsDBNull(Row["enus"]) ? string.Empty : Row["enus"].ToString();
                TempType.ZhTw = Convert.IsDBNull(Row["zhtw"]) ? string.Empty : Row["zhtw"].ToString();
                TempType.OtherLanguage = Convert.IsDBNull(Row["OtherLanguage"]) ? string.Empty : Row["OtherLanguage"].ToString();
                Types.Add(TempType);
            }
            return Types;
        }

        /// <summary>
        /// Queries the database directly rather than through GetBmView. It returns an empty string
        /// when no row matches, and a null code is searched as an empty one.
        /// </summary>
        public string GetTableNameByCode(string strCode)
        {
            MyHRDAL.THRDAL myTHRDAL = new MyHRDAL.THRDAL();
            string strSql = "select TableName from BM_KK where BM0000=@BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", strCode ?? string.Empty);
            object obj = myTHRDAL.ExecuteScalar(myTHRCommand);
            return obj == null ? string.Empty : obj.ToString();

        }

        /// <summary>
        /// Updates the caption when the code exists, and otherwise creates a new table and inserts
        /// a row. The existence test uses LIKE, so % or _ in TypeCode act as wildcards there, while
        /// the update itself matches BM0000 with =.
        /// </summary>
        public bool SaveEmpType(string TypeCode, string Caption)
        {
            bool result =false ;

            string strSql = "select BM0000 from BM_KK where BM0000 like @BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
            MyHRDAL.THRDAL myTHRDAL = new MyHRDAL.THRDAL();
            if (myTHRDAL.ExecuteScalar(myTHRCommand) != null)
            {
                //Update BM Name
                strSql = "update BM_KK set MC0000 = @MC0000 where BM0000 = @BM0000";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
            }
            else
            {
                //Insert BM

                //Check Duplicate Caption
                string chkSql = " select TableName from WebTables where TableLabel like @TableLabel  ";
                THRCommand chkCommand = new THRCommand(chkSql);
                chkCommand.Parameters.AddWithValue("@TableLabel", Caption ?? string.Empty);
                // A new entry is refused when any WebTables label already matches the caption (by
                // LIKE), and false is returned before any table is created. Renaming an existing
                // code skips this check.
                if (myTHRDAL.ExecuteScalar(chkCommand) != null)
                {
                    myTHRDAL.Close();
                    return result;
                }


                //Create Table
                int nNextCode = new HrDictionary().GetNextCode(conTablePre);
                // Example: if GetNextCode("A9") returns 7, the table is named A97 and 7 is also
                // used as its TableOrder.
                string strTableName = conTablePre + nNextCode.ToString();

                HrDBTable myDBTable = new HrDBTable();
                myDBTable.TableName = strTableName;
                myDBTable.TableLabel = Caption;
                myDBTable.TableType = conTableTypeID;
                myDBTable.TableOrder = nNextCode;
                HrDBTableType myDBTableType = new HrDBTableType();
                myDBTableType.GetTableType(conTableTypeID);
                myDBTable.TableVisible = myDBTableType.TableVisible;
                // The table is created before the BM_KK insert runs, and the method's result comes
                // only from the final BM_KK statement.
                myDBTable.Create();

                //insert bm
                strSql = " insert into BM_KK (BM0000, MC0000,TableName ) values(@BM0000, @MC0000, @TableName)";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@TableName", strTableName);
            }

            // Executes whichever statement the branch prepared, either the update or the insert.
            result = myTHRDAL.ExecuteNonQuery(myTHRCommand);
            myTHRDAL.Close();
            ClearBmCache("BM_KK");
            return result;
        }
        /// <summary>
        /// Follows the same flow as the two-argument overload, but also writes enus and zhtw on
        /// both update and insert; OtherLanguage is not written by any overload.
        /// </summary>
        public bool SaveEmpType(string TypeCode, string Caption,string enus,string zhtw)
        {
            bool result =false ;

            string strSql = "select BM0000 from BM_KK where BM0000 like @BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
            MyHRDAL.THRDAL myTHRDAL = new MyHRDAL.THRDAL();
            if (myTHRDAL.ExecuteScalar(myTHRCommand) != null)
            {
                //Update BM Name
                strSql = "update BM_KK set MC0000 = @MC0000, enus=@enus,zhtw=@zhtw where BM0000 = @BM0000";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@enus", enus ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@zhtw", zhtw ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
            }
            else
            {
                //Insert BM

                //Check Duplicate Caption
                string chkSql = " select TableName from WebTables where TableLabel like @TableLabel  ";
                THRCommand chkCommand = new THRCommand(chkSql);
                chkCommand.Parameters.AddWithValue("@TableLabel", Caption ?? string.Empty);
                if (myTHRDAL.ExecuteScalar(chkCommand) != null)
                {
                    myTHRDAL.Close();
                    return result;
                }


                //Create Table
                int nNextCode = new HrDictionary().GetNextCode(conTablePre);
                string strTableName = conTablePre + nNextCode.ToString();

                HrDBTable myDBTable = new HrDBTable();
                myDBTable.TableName = strTableName;
                myDBTable.TableLabel = Caption;
                myDBTable.TableType = conTableTypeID;
                myDBTable.TableOrder = nNextCode;
                HrDBTableType myDBTableType = new HrDBTableType();
                myDBTableType.GetTableType(conTableTypeID);
                myDBTable.TableVisible = myDBTableType.TableVisible;
                myDBTable.Create();

                //insert bm
                strSql = " insert into BM_KK (BM0000, MC0000,TableName,enus,zhtw ) values(@BM0000, @MC0000, @TableName, @enus, @zhtw)";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@TableName", strTableName);
                myTHRCommand.Parameters.AddWithValue("@enus", enus ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@zhtw", zhtw ?? string.Empty);
            }

            result = myTHRDAL.ExecuteNonQuery(myTHRCommand);
            myTHRDAL.Close();
            ClearBmCache("BM_KK");
            return result;
        }

        /// <summary>
        /// On update, sends one batch of two statements: BM_KK is updated by code and WebTables by
        /// the given TableName, so the table's label and language names follow the caption. On
        /// insert, TableName is ignored and a new A9 name is generated, as in the other overloads.
        /// </summary>
        public bool SaveEmpType(string TypeCode, string Caption, string enus, string zhtw,string TableName)
        {
            bool result = false; 

            string strSql = "select BM0000 from BM_KK where BM0000 like @BM0000";
            THRCommand myTHRCommand = new THRCommand(strSql);
            myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
            MyHRDAL.THRDAL myTHRDAL = new MyHRDAL.THRDAL();
            if (myTHRDAL.ExecuteScalar(myTHRCommand) != null)
            {
                //Update BM Name
                strSql = "update BM_KK set MC0000 = @MC0000, enus=@enus,zhtw=@zhtw where BM0000 = @BM0000";
                strSql += " update WebTables set TableLabel = @MC0000, enus=@enus,zhtw=@zhtw where TableName = @TableName";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@enus", enus ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@zhtw", zhtw ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@TableName", TableName ?? string.Empty);
            }
            else
            {
                //Insert BM

                //Check Duplicate Caption
                string chkSql = " select TableName from WebTables where TableLabel like @TableLabel  ";
                THRCommand chkCommand = new THRCommand(chkSql);
                chkCommand.Parameters.AddWithValue("@TableLabel", Caption ?? string.Empty);
                if (myTHRDAL.ExecuteScalar(chkCommand) != null)
                {
                    myTHRDAL.Close();
                    return result;
                }


                //Create Table
                HrDBTable myDBTable = new HrDBTable();
                int nNextCode = new HrDictionary().GetNextCode(conTablePre);
                string strTableName = conTablePre + nNextCode.ToString();
                myDBTable.TableName = strTableName;
                myDBTable.TableLabel = Caption;
                myDBTable.TableType = conTableTypeID;
                myDBTable.TableOrder = nNextCode;
                HrDBTableType myDBTableType = new HrDBTableType();
                myDBTableType.GetTableType(conTableTypeID);
                myDBTable.TableVisible = myDBTableType.TableVisible;
                myDBTable.Create();

                //insert bm
                strSql = " insert into BM_KK (BM0000, MC0000,TableName,enus,zhtw ) values(@BM0000, @MC0000, @TableName, @enus, @zhtw)";
                myTHRCommand = new THRCommand(strSql);
                myTHRCommand.Parameters.AddWithValue("@BM0000", TypeCode ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@MC0000", Caption ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@TableName", strTableName);
                myTHRCommand.Parameters.AddWithValue("@enus", enus ?? string.Empty);
                myTHRCommand.Parameters.AddWithValue("@zhtw", zhtw ?? string.Empty);
            }

            result = myTHRDAL.ExecuteNonQuery(myTHRCommand);
            myTHRDAL.Close();
            ClearBmCache("BM_KK");
            return result;
        }


        /// <summary>
        /// Runs select * on the named table, with the name bracket-quoted by QuoteIdentifier (BM_KK
        /// becomes [BM_KK], and any ] inside is doubled). It returns the default view of a copy of
        /// the first result table, so a RowFilter set by one caller does not reach another.
        /// </summary>
        public DataView GetBmView(String TableName)
        {
            DataSet dsBm =null;
         
            if (dsBm == null)
            {
                MyHRDAL.THRDAL MyHRDB = new MyHRDAL.THRDAL();
                dsBm = MyHRDB.ExecuteWithQuery("select * from " + new SqlCommandBuilder().QuoteIdentifier(TableName));
            }
            return (dsBm.Copy()).Tables[0].DefaultView;
        }

        public void ClearBmCache(String TableName)
        {
        }
    }



    /// <summary>
    /// An untyped ArrayList: GetTypeList fills it with EmpType objects, which readers must cast
    /// back from object.
    /// </summary>
    public class EmpTypeList : ArrayList
    {
        public EmpTypeList()
        { }
    }
}
