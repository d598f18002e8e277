/*
 * Employee business operations run against an HR database through the THRDAL data-access layer.
 * The code loads one employee or a list from A01, checks for duplicate numbers and validates
 * identity-card numbers. It also soft-deletes, restores and hard-deletes rows, sets approval
 * flags, and reads and writes photo blobs in A20 and ZPPhoto. Each method creates its own THRDAL
 * and closes it on its normal path, and loaded values land on the instance's properties for the
 * caller to read afterwards. The only state shared across instances is the static BytePhotoLogo
 * cache, which ClearDictionary resets. Comma-separated ID lists pass through ToIdList, which turns
 * each entry into an integer, before they are placed in IN clauses.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using MyHRDAL;

namespace TelleLia.Emp
{
    /// <summary> Business Logic of Employee </summary>
    public class Employee
    {
        #region 构造
        public Employee()
        {
        }
        /// <summary>
        /// 构造根据指定的EmployeeID, 赋值给本对象的EmployeeID，并获取对应的员工信息
        /// </summary>
        /// <param name="EmployeeID"></param>
        public Employee(int EmployeeID)
        {
            // The ID is assigned before loading so that GetEmpInfo() can read it; if no
            // non-deleted row matches, the properties stay at their defaults but EmployeeID keeps
            // the value passed in.
            this.EmployeeID = EmployeeID;
            GetEmpInfo();
        }

        /// <summary>
        /// 构造根据指定的EmployeeID, 获取对应的已删除员工信息
        /// </summary>
        /// <param name="EmployeeID"></param>
        /// <param name="i">为了区分不同的构造, 此construct无效</param>
        public Employee(int EmployeeID, int i)
        {
            i = -1;
            this.EmployeeID = EmployeeID;
            // Loads only rows that are marked Deleted = 1 and still have signed = 0, so restored
            // or approved rows are not found by this constructor.
            GetDeletedEmployee(this.EmployeeID);
        }

        #endregion 构造结束

        #region 属性
        public string CardNo { get; set; }

        public string ChineseName { get; set; }

        public string DeptCode { get; set; }

        public string Email { get; set; }

        public int EmployeeID { get; set; }

        public string EmployeeNo { get; set; }

        public string EmployeeType { get; set; }

        /// <summary>
        /// Photo bytes are filled only by the GetPicture overloads and read back through PhotoFile;
        /// each failed lookup resets them to null.
        /// </summary>
        private byte[] _bytePhoto;
        public byte[] PhotoFile
        {
            get
            {
                return _bytePhoto;
            }
        }

        /// <summary>
        /// Static cache shared by every Employee instance; GetPicture(int) fills it only for
        /// EmployeeID -100 and reuses it on later calls until ClearDictionary sets it back to null.
        /// </summary>
        private static byte[] BytePhotoLogo = null;
        /// <summary>
        /// Set together with _bytePhoto by GetPicture(int, string); a failed lookup nulls the bytes
        /// but leaves this value from the previous successful read.
        /// </summary>
        private TelleLia.Pub.ImageTypeEnum _photoType ;
        public TelleLia.Pub.ImageTypeEnum PhotoType
        {
            get
            {
                return _photoType;
            }
        }                

        public string Position { get; set; }
        public string KqPatSet { get; set; }
        #endregion

        #region 方法
        /// <summary>
        /// 用于检查工号是否在库中已经存在, 不检查本表中的记录
        /// </summary>
        /// <param name="EmployeeID"></param>
        /// <param name="EmployeeNo"></param>
        public bool CheckExistA0190(int EmployeeID, string EmployeeNo)
        {
            bool returnValue = false;
            THRDAL thdl = new THRDAL();
            string cmdText = " select A0188 from A01 where A0190 =@A0190";
            // A positive EmployeeID excludes that employee's own row, so an edit that keeps its
            // number is not reported as a duplicate; zero or a negative ID checks every row.
            if (EmployeeID > 0) cmdText = cmdText + " and A0188 <>" + EmployeeID.ToString();

            THRCommand hrCmd = new THRCommand(cmdText);
            hrCmd.Parameters.AddWithValue("@A0190", EmployeeNo ?? string.Empty);
            object objID = thdl.ExecuteScalar(hrCmd);
            // Any non-null scalar counts as an existing match, so the method returns true as soon
            // as one other row carries the same A0190.
            if (objID != null)
            {
                returnValue = true;
            }
            thdl.Close();
            return returnValue;
        }

        /// <summary>
        /// 用于检查工号是否有重复
        /// </summary>
        /// <param name="EmployeeNo"></param>
        public bool CheckExistEmpNo(int EmployeeID, string EmployeeNo)
        {
            // Single quotes in EmployeeNo are doubled before being embedded in the condition text,
            // so a null number becomes an empty string and the employee's own A0188 row is always
            // excluded.
            return TelleLia.DBFun.HrSqlHelper.CheckIsCaption("A01", "A0190", EmployeeNo, "A0190='" + (EmployeeNo ?? string.Empty).Replace("'", "''") + "' and A0188<>" + EmployeeID.ToString());
        }

        /// <summary>
        /// 用于检查身份证是否有重复
        /// </summary>
        /// <param name="EmployeeNo"></param>
        public string CheckIdCardvalid(int EmployeeID, string IDCard, DateTime Birthday, string Gender)
        {
            //检查身份证是否有效，有效返回空，无效返回具体的异常消息

            int idCardLength = IDCard.Length;

            // Length decides the path: 15 or 18 runs the full checks, 0 means no card was entered
            // and returns "", and any other length returns the length error. A null IDCard throws
            // at the Length read above.
            switch (idCardLength)
            {
                case 15:
                case 18: // 18位身份证验证时要计算最后一位
                    {
                        //15位从第7位开始取6位，18位从第7位开始取8位

                        int genderDigitIndex = (idCardLength == 15) ? 14 : 16;//性别位：15位身份证取索引14，18位身份证取索引16

                        // A birthday of 9999-01-01 skips the birth-date comparison; the gender,
                        // checksum and duplicate checks still run.
                        if (Birthday.Date.ToString("yyyyMMdd") != "99990101")
                        {
                            // Builds the date as digits, e.g. 1985-03-12 gives 19850312 →
                            // "19850312".
                            string strBirthday = (Birthday.Year * 10000 + Birthday.Month * 100 + Birthday.Day).ToString();
                            int birthDigitCount;
                            if (idCardLength == 15)
                            {
                                // A 15-digit card stores a two-digit year, so the century is
                                // dropped: "19850312" becomes "850312", which is compared with the
                                // 6 characters starting at index 6.
                                strBirthday = strBirthday.Substring(2, strBirthday.Length - 2);
                                birthDigitCount = 6;
                            }
                            else
                            {
                                birthDigitCount = 8;
                            }
                            if (IDCard.Substring(6, birthDigitCount) != strBirthday)
                                return "输入的身份证号码和出生日期不匹配。";
                        }

                        // The gender and checksum digits are read with Int32.Parse, so a non-digit
                        // in those positions, or a Gender that is not numeric, throws a
                        // FormatException instead of returning a message.
                        if (!String.IsNullOrEmpty(Gender))
                        {
                            //1表示男，2表示女。末位偶数表示女性，奇数表示男性
                            int cardGenderDigit = System.Int32.Parse(IDCard.Substring(genderDigitIndex, 1));
                            int givenGender = System.Int32.Parse(Gender);
                            // Gender "2" is mapped to 0 so it can be compared with the digit's
                            // remainder mod 2; "1" stays 1; any other value is reported as a
                            // mismatch. For example, card digit 7 gives 7 % 2 = 1, which matches
                            // "1".
                            if (givenGender == 2)
                                givenGender = 0;
                            else if (givenGender != 1)
                                return "输入的身份证号码和性别不匹配。";

                            if (cardGenderDigit % 2 != givenGender)
                                return "输入的身份证号码和性别不匹配。";
                        }

                        //最后一位身份证验证
                        if (idCardLength == 18)
                        {
                            int sigma = 0;
                            // Weights the first 17 characters: m = 18 reads index 0 with weight
                            // 2^17 % 11 = 7, and m = 2 reads index 16 with weight 2^1 % 11 = 2.
                            // Index 17 itself is never parsed, so an 'X' there does not break the
                            // loop.
                            for (int m = 18; m >= 2; m--)  //18位身份证算法  
                                sigma += ((int)Math.Pow(2, (m - 1)) % 11) * System.Int32.Parse(IDCard[19 - m - 1].ToString());

                            sigma = sigma % 11;

                            // Maps the remainder to the expected last character: sigma 3 gives '0'
                            // + 9 = '9' and sigma 10 gives '2'. Sigma 0, 1 and 2 fall outside this
                            // formula and are overridden to '1', '0' and 'X' below.
                            char lastPosition = (char)(Convert.ToInt32('0') + (12 - sigma));
                            if (sigma == 0)
                                lastPosition = '1';
                            if (sigma == 1)
                                lastPosition = '0';
                            if (sigma == 2)
                                lastPosition = 'X';

                            // The comparison is case-sensitive, so a lowercase 'x' in the last
                            // position fails the check.
                            if (IDCard[17] != lastPosition)
                                return "您输入的身份证号码有误。";
                        }

                        //身份证号是否已存在

                        THRDAL thdl = new THRDAL();
                        // The duplicate query runs only after every format check has passed, and
                        // it excludes the employee's own row so that re-saving an unchanged card
                        // is accepted.
                        THRCommand hrCmd = new THRCommand(" select A0188 from A01 where A0177 =@A0177 and A0188 <>" + EmployeeID.ToString());
                        hrCmd.Parameters.AddWithValue("@A0177", IDCard);
                        object objID = thdl.ExecuteScalar(hrCmd);
                        thdl.Close();
                        if (objID != null) return "输入的身份证号已经存在。";
                        else return "";
                    }

                case 0:
                    break;
                default:
                    return "输入的身份证号码的长度不正确。";
            }
             return "";
        }

        /// <summary>
        /// 批量标记员工记录为删除状态
        /// </summary>
        /// <param name="IDList"></param>
        public bool UpdateDeleteFlag(string IDList)
        {
            THRDAL thrDAL = new THRDAL();
            // Soft delete: rows stay in A01 with Deleted = 1, which hides them from GetEmpInfo and
            // makes them visible to GetDeletedEmployee while signed is 0.
            string strReplace = " update A01 set Deleted =1 where A0188 in (" + ToIdList(IDList) + ")";
            bool blnReturn = thrDAL.ExecuteNonQuery(strReplace);
            thrDAL.Close();
            return blnReturn;
        }

        /// <summary>
        /// 批量删除子表中未审批的记录
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IDField"></param>
        /// <param name="IDList"></param>
        public bool DeleteAnnex(string TableName, string IDField, string IDList)
        {
            bool returnValue = false;
            THRDAL thdl = new THRDAL();
            // Only rows whose signed value is '0' are removed; rows in the list with any other
            // signed value stay in the table.
            string cmdtxt = " delete from " + TableName + " where " + IDField + " in (" + ToIdList(IDList) + ")";
            cmdtxt += " and signed='0'";

            returnValue = thdl.ExecuteNonQuery(cmdtxt);
            thdl.Close();
            return returnValue;
        }

        /// <summary>
        /// Passes the given SQL text unchanged to HrSqlHelper.ExecuteNonQuery and returns its
        /// result.
        /// </summary>
        public bool ExecuteReplace(string UpdateDesc)
        {
            return TelleLia.DBFun.HrSqlHelper.ExecuteNonQuery(UpdateDesc);
        }

        /// <summary>
        /// 根据传递的部门编码, 获取此部门对应的公司名称
        /// </summary>
        /// <param name="DeptCode">部门编码</param>
        /// <returns>公司名称</returns>
        public string GetContentByDeptCode(string DeptCode)
        {
            string ReturnValue = "";
            MyHRDAL.THRDAL thrDAL = new THRDAL();

            // The code matches with LIKE on the bound parameter, so any wildcard characters in
            // DeptCode act as a pattern. A null code is bound as an empty string, and a null
            // scalar yields "".
            THRCommand hrCmd = new THRCommand(" select content from B01 where dept_code like @DeptCode");
            hrCmd.Parameters.AddWithValue("@DeptCode", DeptCode ?? string.Empty);

            object objCompany = thrDAL.ExecuteScalar(hrCmd);
            if (objCompany != null)
            {
                ReturnValue = objCompany.ToString();
            }

            thrDAL.Close();
            return ReturnValue;
        }

        /// <summary>
        /// 功能:获取某员工基本信息
        /// </summary>
        /// <returns>
        /// 获取数据返回true，否则返回false
        /// </returns>
        public bool GetEmpInfo()
        {
            // Reloads from the EmployeeID already set on this instance.
            return GetEmpInfo(EmployeeID);
        }

        /// <summary>
        /// Reads one A01 row with Deleted = 0 and copies its columns onto this instance, including
        /// KqPatSet, which the list and deleted-row loaders do not read. It returns false and
        /// leaves the properties untouched when no row matches.
        /// </summary>
        public bool GetEmpInfo(int EmployeeID)
        {
            bool returnValue = false;

            THRDAL thrdal = new THRDAL();
            string cmdText = "SELECT A0188 AS EmployeeID, A0190 AS EmployeeNo, A0191 as EmployeeType, A0101 AS CName, email, CardNo, Signed, Dept_Code, Deleted, KqPatSet FROM A01 where A0188=" + EmployeeID.ToString() + " and Deleted = 0 ";

            System.Data.Common.DbDataReader hrd = thrdal.ExecuteReader(cmdText);
            if (hrd.Read())
            {
                // The ID is read back from the row through ToString and int.Parse. CardNo and
                // email go through GetStringFromObject, while the other columns use ToString,
                // which turns a DBNull into "".
                this.EmployeeID = int.Parse(hrd["EmployeeID"].ToString());
                CardNo = TelleLia.DBFun.CommonFun.GetStringFromObject(hrd["CardNo"]);
                ChineseName = hrd["CName"].ToString();
                DeptCode = hrd["dept_code"].ToString();
                Email = TelleLia.DBFun.CommonFun.GetStringFromObject(hrd["email"]);
                EmployeeNo = hrd["EmployeeNo"].ToString();
                EmployeeType = hrd["EmployeeType"].ToString();
                KqPatSet = hrd["KqPatSet"].ToString();

                returnValue = true;
            }
            hrd.Close();
            thrdal.Close();
            return returnValue;
        }

        /// <summary>
        /// Builds an IN condition from the normalised list and returns the resulting EmployeeList,
        /// which is empty when nothing matches.
        /// </summary>
        public EmployeeList GetEmpListByIds(string IDList)
        {
            return GetEmpListBySql(" A0188 in (" + ToIdList(IDList) + ")");
        }

        /// <summary>
        /// Normalises a comma-separated ID string into plain integers, e.g. "'3', 5,,7" → "3,5,7".
        /// Empty entries are dropped, and surrounding spaces and single quotes are trimmed.
        /// </summary>
        private static string ToIdList(string IDList)
        {
            // A null, empty or whitespace-only input is returned as-is without parsing.
            if (string.IsNullOrWhiteSpace(IDList)) return IDList;
            string[] parts = IDList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
                parts[i] = int.Parse(parts[i].Trim().Trim('\'')).ToString();
            return string.Join(",", parts);
        }

        /// <summary>
        /// Appends ConExp verbatim after WHERE and builds one Employee per returned row, without
        /// running each child's own load.
        /// </summary>
        private EmployeeList GetEmpListBySql(string ConExp)
        {
            EmployeeList ReturnValue = new EmployeeList();

            string cmdText = " select A0188 AS EmployeeID, A0190 AS EmployeeNo, A0191 as EmployeeType, A0101 AS CName, email, CardNo, Signed, Dept_Code, Deleted from A01 where  " + ConExp;
            THRDAL thrdal = new THRDAL();
            System.Data.Common.DbDataReader hrd = thrdal.ExecuteReader(cmdText);
            while (hrd.Read())
            {
                Employee temp = new Employee();
                temp.EmployeeID = int.Parse(hrd["EmployeeID"].ToString());
                temp.CardNo = TelleLia.DBFun.CommonFun.GetStringFromObject(hrd["CardNo"]);
                // CName, dept_code, EmployeeNo and EmployeeType are cast directly to string, so a
                // DBNull in any of them throws an InvalidCastException. KqPatSet is not selected
                // and stays null on these objects.
                temp.ChineseName = (string)hrd["CName"];
                temp.DeptCode = (string)hrd["dept_code"];
                temp.Email = TelleLia.DBFun.CommonFun.GetStringFromObject(hrd["email"]);
                temp.EmployeeNo = (string)hrd["EmployeeNo"];
                temp.EmployeeType = (string)hrd["EmployeeType"];

                ReturnValue.Add(temp);
            }
            hrd.Close();
            thrdal.Close();

            return ReturnValue;
        }

        public int GetMaxA0188()
        {
            string cmdText = "SELECT max(A0188) from A01 ";
            THRDAL thrdal = new THRDAL();
            // The scalar is unboxed straight to int, so the method expects A01 to hold at least
            // one row with an int A0188.
            int A0188 = (int)thrdal.ExecuteScalar(cmdText);
            thrdal.Close();
            return A0188;
        }

        public int GetMaxId(string SubTable, int EmployeeID)
        {
            // Defaults to 1 when the employee has no rows in SubTable, or when max(A_ID) comes
            // back as DBNull.
            int ReturnValue = 1;

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("select max(A_ID) from ");
            strBuilder.Append(SubTable);
            strBuilder.AppendFormat(" where A0188={0}", EmployeeID);
            THRDAL thrDAL = new THRDAL();
            System.Data.Common.DbDataReader hr = thrDAL.ExecuteReader(strBuilder.ToString());
            if (hr.Read())
            {
                if (!Convert.IsDBNull(hr[0]))
                {
                    // Next ID is the current maximum plus one, e.g. existing A_ID values 1, 2 and
                    // 4 give 5.
                    ReturnValue = hr.GetInt32(0) + 1;
                }
            }
            hr.Close();
            thrDAL.Close();

            return ReturnValue;
        }

        public bool GetPicture(int EmployeeID)
        {
            // For -100 the cached bytes are used without a query once they have been loaded; other
            // IDs always query A20.
            if (EmployeeID == -100 && BytePhotoLogo != null)
            {
                _bytePhoto = BytePhotoLogo;
                return true;
            }

            THRCommand hrCmd = new THRCommand("select photo from A20 where A0188 =@A0188");
            hrCmd.Parameters.AddWithValue("@A0188", EmployeeID);
            THRDAL thrDAL = new THRDAL();
            object objPhoto = thrDAL.ExecuteScalar(hrCmd);
            thrDAL.Close();
            if (objPhoto != null && objPhoto != System.DBNull.Value)
            {
                _bytePhoto = (byte[])objPhoto;
                // Only a successful load for -100 fills the shared cache, so a missing photo for
                // -100 is queried again on every call.
                if (EmployeeID == -100)
                {
                    BytePhotoLogo = _bytePhoto;
                }

                return true;
            }
            _bytePhoto = null;
            return false;
        }

        /// <summary>
        /// Chooses the blob and type columns of A20 by PhotoType. "lifephoto", "AutographPhoto" and
        /// "cardphoto" are matched case-sensitively, and any other value, including null, reads the
        /// main photo and type columns.
        /// </summary>
        public bool GetPicture(int EmployeeID, string PhotoType)
        {
            bool returnValue = false;

            THRDAL thrDAL = new THRDAL();
            System.Data.Common.DbDataReader hr;
            string cmdText = "";
            if (PhotoType == "lifephoto")
            {
                cmdText = "select lifetype, lifephoto from A20 where A0188 =" + EmployeeID.ToString();
                hr = thrDAL.ExecuteReader(cmdText);
                try
                {
                    // A missing row and a DBNull blob both count as no photo, and the method then
                    // returns false.
                    if (hr.Read() && hr["lifephoto"] != System.DBNull.Value)
                    {
                        _bytePhoto = (byte[])hr["lifephoto"];
                        // The stored type column is converted to int and cast to ImageTypeEnum, so
                        // the value written by SavePicture comes back as the same enum member.
                        _photoType = (TelleLia.Pub.ImageTypeEnum)System.Convert.ToInt32(hr["lifetype"]);

                        returnValue = true;
                    }
                    else
                    {
                        _bytePhoto = null;
                    }
                    hr.Close();
                }
                catch
                {
                    // In the three named branches any exception from reading or casting is
                    // swallowed and reported as false with no photo; the default branch below has
                    // no such handler, so its exceptions reach the caller.
                    _bytePhoto = null;
                }
                thrDAL.Close();
                return returnValue;
            }
            else if (PhotoType == "AutographPhoto")
            {
                cmdText = "select Autographtype, AutographPhoto from A20 where A0188 =" + EmployeeID.ToString();
                hr = thrDAL.ExecuteReader(cmdText);
                try
                {
                    if (hr.Read() && hr["AutographPhoto"] != System.DBNull.Value)
                    {
                        _bytePhoto = (byte[])hr["AutographPhoto"];
                        _photoType = (TelleLia.Pub.ImageTypeEnum)System.Convert.ToInt32(hr["Autographtype"]);

                        returnValue = true;
                    }
                    else
                    {
                        _bytePhoto = null;
                    }
                    hr.Close();
                }
                catch
                {
                    _bytePhoto = null;
                }
                thrDAL.Close();
                return returnValue;
            }
            else if (PhotoType == "cardphoto")
            {
                cmdText = "select cardtype, cardphoto from A20 where A0188 =" + EmployeeID.ToString();
                hr = thrDAL.ExecuteReader(cmdText);
                try
                {
                    if (hr.Read() && hr["cardphoto"] != System.DBNull.Value)
                    {
                        _bytePhoto = (byte[])hr["cardphoto"];
                        _photoType = (TelleLia.Pub.ImageTypeEnum)System.Convert.ToInt32(hr["cardtype"]);

                        returnValue = true;
                    }
                    else
                    {
                        _bytePhoto = null;
                    }
                    hr.Close();
                }
                catch
                {
                    _bytePhoto = null;
                }
                thrDAL.Close();
                return returnValue;
            }
            else
            {
                cmdText = "select type, photo from A20 where A0188 =" + EmployeeID.ToString();
                hr = thrDAL.ExecuteReader(cmdText);
                if (hr.Read() && hr["photo"] != System.DBNull.Value)
                {
                    _bytePhoto = (byte[])hr["photo"];
                    _photoType = (TelleLia.Pub.ImageTypeEnum)System.Convert.ToInt32(hr["type"]);
                    returnValue = true;
                }
                else
                {
                    _bytePhoto = null;
                }
                hr.Close();
                thrDAL.Close();
                return returnValue;
            }
        }

        /// <summary>
        /// 功能:获取某员工已经被删除的基本信息
        /// </summary>
        /// <returns>
        /// 获取数据返回true，否则返回false
        /// </returns>
        public bool GetDeletedEmployee(int EmployeeID)
        {
            bool returnValue = false;

            THRDAL thdl = new THRDAL();
            // Matches only rows that are soft-deleted (Deleted = 1) and still have signed = 0; the
            // field mapping otherwise follows GetEmpListBySql.
            string cmdText = "SELECT A0188 AS EmployeeID, A0190 AS EmployeeNo, A0191 as EmployeeType, A0101 AS CName, email, CardNo, Signed, Dept_Code, Deleted FROM A01 where A0188=" + EmployeeID.ToString() + " and Deleted = 1 and signed=0";

            System.Data.Common.DbDataReader thr = thdl.ExecuteReader(cmdText);
            if (thr.Read())
            {
                this.EmployeeID = int.Parse(thr["EmployeeID"].ToString());
                CardNo = TelleLia.DBFun.CommonFun.GetStringFromObject(thr["CardNo"]);
                ChineseName = (string)thr["CName"];
                DeptCode = (string)thr["dept_code"];
                Email = TelleLia.DBFun.CommonFun.GetStringFromObject(thr["email"]);
                EmployeeNo = (string)thr["EmployeeNo"];
                EmployeeType = (string)thr["EmployeeType"];

                returnValue = true;
            }
            thr.Close();
            thdl.Close();
            return returnValue;
        }

        public int GetAnnexIentity(string TableName)
        {
            string cmdText = "SELECT max(RecordID) from " + TableName;
            THRDAL thrDAL = new THRDAL();
            object identity = thrDAL.ExecuteScalar(cmdText);
            thrDAL.Close();
            // An empty table gives DBNull, which is reported as 0; otherwise the maximum RecordID
            // is unboxed to int.
            return Convert.IsDBNull(identity) ? 0 : (int)identity;
        }

        public bool DeleteEmployee(string IDList)
        {
            // Hard delete: the rows leave A01 entirely, unlike UpdateDeleteFlag, which only flags
            // them.
            string thrStr = " delete from A01 where A0188 in (" + ToIdList(IDList) + ")";
            THRDAL thrDAL = new THRDAL();
            bool blnReturn = thrDAL.ExecuteNonQuery(thrStr);
            thrDAL.Close();
            return blnReturn;
        }

        public bool ResumeEmployee(string IDList)
        {
            // Undoes UpdateDeleteFlag and sets signed to 1 in the same statement, so
            // GetDeletedEmployee no longer finds these rows.
            string thrStr = " update A01 set Deleted =0,signed=1 where A0188 in (" + ToIdList(IDList) + ")";
            THRDAL thrDAL = new THRDAL();
            bool blnReturn = thrDAL.ExecuteNonQuery(thrStr);
            thrDAL.Close();
            return blnReturn;
        }

        /// <summary>
        /// 功能:保存员工照片(外包或员工信息人事照片)
        /// </summary>
        /// <param name="EmployeeID">员工ID</param>
        /// <param name="ImageType">保存照片的格式</param>
        /// <param name="PhotoBuffer">照片数据</param>
        /// <returns>
        /// 保存员工照片成功返回ture，否则返回false</returns>
        public bool SavePicture(int EmployeeID, TelleLia.Pub.ImageTypeEnum ImageType, byte[] PhotoBuffer)
        {
            // All the lookups before the try block run outside it, so a failure there propagates
            // instead of returning false.
            THRDAL thrDAL = new THRDAL();
            string cmdText = "";

            //根据是否存在相应的字段，确定保存的方式
            string cmdTextName;
            string cmdTextDate;
            // The column check differs by database type: MySQL reads information_schema for the
            // current schema, and other types read syscolumns for A20.
            if (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.MySql)
            {
                cmdTextName = "SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema=DATABASE() AND Table_Name='A20' AND Column_Name='OPName'";
                cmdTextDate = "SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema=DATABASE() AND Table_Name='A20' AND Column_Name='OPDate'";
            }
            else
            {
                cmdTextName = "select name from syscolumns where id=object_id('A20') and name='OPName'";
                cmdTextDate = "select name from syscolumns where id=object_id('A20') and name='OPDate'";
            }

            // Each lookup returns non-null only when its column exists, and the audit form of the
            // statement is used only when both OPName and OPDate are present.
            object objColName = thrDAL.ExecuteScalar(cmdTextName);
            object objColDate = thrDAL.ExecuteScalar(cmdTextDate);

            // The employee's A0101 value is recorded as OPName; Convert.ToString turns a null
            // result into an empty string.
            object objName = thrDAL.ExecuteScalar("select A0101 from A01 where A0188=" + EmployeeID.ToString());

            
            cmdText = "select A0188 from A20 where A0188 =" + EmployeeID.ToString();
            System.Data.Common.DbDataReader thr = thrDAL.ExecuteReader(cmdText);
            // Chooses update or insert by whether A20 already has a row for this employee, so each
            // employee keeps a single A20 row.
            if (thr.Read())
            {
                if (objColName != null && objColDate != null)
                {
                    cmdText = "update A20 set photo =@photo, type=" + (int)ImageType +",OPName=@OPName,OPDate=getdate()"+ " where A0188 = " + EmployeeID;
                }
                else
                {
                    cmdText = "update A20 set photo =@photo, type=" + (int)ImageType + " where A0188 = " + EmployeeID;
                }
            }
            else
            {
                if (objColName != null && objColDate != null)
                {
                    cmdText = "insert A20 (A0188, photo, type,OPName,OPDate) values (" + EmployeeID + ",@photo, " + (int)ImageType + ",@OPName,getdate())";
                }
                else 
                {
                    cmdText = "insert A20 (A0188, photo, type) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")";
                }
            }
            thr.Close();

            //把照片的内容存入数据库, 这样就可以直接从数据库读取出来, 而不是从临时文件中读取出来了
            try
            {
                // The blob is bound as an Image-typed parameter. @OPName is always added, even
                // when the chosen statement text does not use it.
                System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand(cmdText);
                sqlCmd.Parameters.Add("@photo", System.Data.SqlDbType.Image).Value = PhotoBuffer;
                sqlCmd.Parameters.AddWithValue("@OPName", Convert.ToString(objName));
                thrDAL.ExecuteNonQuery(sqlCmd);
                thrDAL.Close();
                // True means only that ExecuteNonQuery raised no exception; its return value is
                // not checked.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存员工照片
        /// </summary>
        /// <param name="EmployeeID"></param>
        /// <param name="ImageType">GetImageType方法返回值</param>
        /// <param name="PhotoBuffer"></param>
        /// <param name="PhotoType"></param>
        public bool SavePicture(int EmployeeID, TelleLia.Pub.ImageTypeEnum ImageType, byte[] PhotoBuffer, string PhotoType)
        {
            // The existence reader is opened before branching. Each branch calls Read once to
            // choose update or insert and then closes the reader.
            THRDAL thrDAL = new THRDAL();
            string cmdText = "select A0188 from A20 where A0188 =" + EmployeeID.ToString();
            System.Data.Common.DbDataReader thr = thrDAL.ExecuteReader(cmdText);
            // Stays null outside the default branch, so Convert.ToString binds an empty @OPName
            // there and the statement never uses it.
            object objName = null;
            if (PhotoType == "lifephoto")
            {
                // Life photos write lifephoto and lifetype. They use the same update-or-insert
                // choice as the other branches but have no audit columns.
                cmdText = thr.Read() ? "update A20 set lifephoto =@photo, lifetype=" + (int)ImageType + " where A0188 = " + EmployeeID : "insert A20 (A0188, lifephoto, lifetype) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")";
                thr.Close();
            }
            else if (PhotoType == "cardphoto")
            {

                cmdText = thr.Read() ? "update A20 set cardphoto =@photo, cardtype=" + (int)ImageType + " where A0188 = " + EmployeeID : "insert A20 (A0188, cardphoto, cardtype) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")";
                thr.Close();
            }
            else if (PhotoType == "AutographPhoto")
            {
                cmdText = thr.Read() ? "update A20 set autographphoto =@photo, autographtype=" + (int)ImageType + " where A0188 = " + EmployeeID : "insert A20 (A0188, autographphoto, autographtype) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")";
                thr.Close();
            }
            else
            {
                //增加员工最后更改人及变更日期，取登记人的服务器时间即可。

                //根据是否存在相应的字段，确定保存的方式
                string cmdTextName;
                string cmdTextDate;
                if (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.MySql)
                {
                    cmdTextName = "SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema=DATABASE() AND Table_Name='A20' AND Column_Name='OPName'";
                    cmdTextDate = "SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema=DATABASE() AND Table_Name='A20' AND Column_Name='OPDate'";
                }
                else
                {
                    cmdTextName = "select name from syscolumns where id=object_id('A20') and name='OPName'";
                    cmdTextDate = "select name from syscolumns where id=object_id('A20') and name='OPDate'";
                }

                object objColName = thrDAL.ExecuteScalar(cmdTextName);
                object objColDate = thrDAL.ExecuteScalar(cmdTextDate);

                // Only the main photo branch checks the audit columns and looks up the operator
                // name, matching the three-argument SavePicture.
                objName = thrDAL.ExecuteScalar("select A0101 from A01 where A0188=" + EmployeeID.ToString());

                if (objColName != null && objColDate != null)
                {
                    // This Read is the first read of the reader opened above, run after the three
                    // scalar lookups on the same THRDAL.
                    cmdText = thr.Read() ? ("update A20 set photo =@photo, type=" + (int)ImageType + ",OPName=@OPName,OPDate=getdate() where A0188 = " + EmployeeID) : ("insert A20 (A0188, photo, type,OPName,OPDate) values (" + EmployeeID + ",@photo, " + (int)ImageType + ",@OPName,getdate())");   
                }
                else
                {
                    cmdText = thr.Read() ? ("update A20 set photo =@photo, type=" + (int)ImageType + " where A0188 = " + EmployeeID) : ("insert A20 (A0188, photo, type) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")");   
                }

                thr.Close();
            }

            System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand(cmdText);
            sqlCmd.Parameters.Add("@photo", System.Data.SqlDbType.Image).Value = PhotoBuffer;
            sqlCmd.Parameters.AddWithValue("@OPName", Convert.ToString(objName));
            try
            {
                thrDAL.ExecuteNonQuery(sqlCmd);
                thrDAL.Close();
                // As in the other overload, success means no exception was raised while executing
                // the statement.
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 功能:保存员工简历缩略图
        /// </summary>
        /// <param name="EmployeeID">员工ID</param>
        /// <param name="ImageType">保存照片的格式</param>
        /// <param name="PhotoBuffer">照片数据</param>
        /// <returns>
        /// 保存员工照片成功返回ture，否则返回false</returns>
        public bool SaveZPResumeImg(int EmployeeID, TelleLia.Pub.ImageTypeEnum ImageType, byte[] PhotoBuffer)
        {
            THRDAL thrDAL = new THRDAL();
            string cmdText = "select A0188 from ZPPhoto where A0188 =" + EmployeeID.ToString();
            System.Data.Common.DbDataReader thr = thrDAL.ExecuteReader(cmdText);
            // ZPPhoto gets the same update-or-insert treatment as A20, keyed on A0188, with no
            // audit columns.
            cmdText = thr.Read() ? "update ZPPhoto set photo =@photo, type=" + (int)ImageType + " where A0188 = " + EmployeeID : "insert ZPPhoto (A0188, photo, type) values (" + EmployeeID + ",@photo, " + (int)ImageType + ")";
            thr.Close();

            System.Data.SqlClient.SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand(cmdText);
            sqlCmd.Parameters.Add("@photo", System.Data.SqlDbType.Image).Value = PhotoBuffer;
            try
            {
                thrDAL.ExecuteNonQuery(sqlCmd);
                thrDAL.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary> 
        /// 功能:设置某员工状态
        /// 总结:0－新增，1－修改，审批通过，2－删除
        /// </summary>
        /// <param name="EmployeeID">员工ID</param>
        /// <returns>设定状态则返回true，否则返回false</returns>
        public bool SetSign(int EmployeeID)
        {
            //取默认新增员工的状态
            EmpPara empPara = new EmpPara();
            // The approval state comes from EmpPara, so new employees get Signed = Yes only when
            // the RYApprove parameter is "1".
            return SetSign(EmployeeID, empPara.NewEmpNeedApprove());
        }

        /// <summary> 
        /// 功能:设置某员工状态
        /// 总结:0－新增，1－修改，审批通过，2－删除
        /// </summary>
        /// <param name="EmployeeID">员工ID</param>
        /// <param name="Signed">员工状态</param>
        /// <returns>设定状态则返回true，否则返回false</returns>
        public bool SetSign(int EmployeeID, NewEmpSignEnum Signed)
        {
            // A01 is routed through SetSignSub, which keys that table on A0188 instead of
            // RecordID.
            return SetSignSub("A01", EmployeeID, Signed);
        }

        public bool SetSignSub(string TableName, int RecordID)
        {
            //取默认新增员工的状态
            EmpPara empPara = new EmpPara();
            return SetSignSub(TableName, RecordID, empPara.NewEmpNeedApprove());
        }

        /// <summary>
        /// Writes the enum's integer value into Signed for one row. A01 is matched on A0188 and
        /// every other table on RecordID, and the result of ExecuteNonQuery is returned unchanged.
        /// </summary>
        public bool SetSignSub(string TableName, int RecordID, NewEmpSignEnum Signed)
        {
            THRDAL thrDAL = new THRDAL();
            string cmdText = " update " + TableName + " set Signed = " + ((int)Signed).ToString() + "  where ";
            string sPos = "RecordID";
            if (TableName == "A01")
            {
                cmdText = " update " + TableName + " set Signed = " + ((int)Signed).ToString() + "  where ";
                sPos = "A0188";
            }
            cmdText += sPos + " = " + RecordID;

            bool blnReturn = thrDAL.ExecuteNonQuery(cmdText);
            thrDAL.Close();
            return blnReturn;
        }

        public bool UpdateSignByIDList(string TableName, string IDList)
        {
            THRDAL thrDAL = new THRDAL();
            string cmdText = " update " + TableName + " set Signed= 1 where ";
            string sPos = "RecordID";
            // For A01 the approval also clears deleted, so a soft-deleted employee reappears as
            // active; other tables only get Signed = 1 by RecordID.
            if (TableName == "A01")
            {
                cmdText = " update " + TableName + " set Signed= 1,deleted=0 where ";
                sPos = "A0188";
            }
            cmdText += sPos + " in (" + ToIdList(IDList) + ")";
            bool blnReturn = thrDAL.ExecuteNonQuery(cmdText);
            thrDAL.Close();
            return blnReturn;
        }

        /// <summary>
        /// 功能:修正BGC子表A_id(自动升序)
        /// </summary>
        /// <param name="SubTable"></param>
        /// <param name="EmployeeID"></param>
        /// <param name="RecordID"></param>
        public int CorrectAid(string SubTable, int EmployeeID, int RecordID)
        {
            // Computes the employee's next A_ID in the same way as GetMaxId, starting at 1 when
            // SubTable has no rows for that employee.
            int ReturnValue = 1;

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("select max(A_ID) from ");
            strBuilder.Append(SubTable);
            strBuilder.AppendFormat(" where A0188={0}", EmployeeID);
            THRDAL thrDAL = new THRDAL();
            System.Data.Common.DbDataReader hr = thrDAL.ExecuteReader(strBuilder.ToString());
            if (hr.Read())
            {
                if (!Convert.IsDBNull(hr[0]))
                {
                    ReturnValue = hr.GetInt32(0) + 1;
                }
            }
            hr.Close();

            // Writes the computed value onto the row identified by RecordID, using the same THRDAL
            // after the reader is closed. If that row already holds the maximum it is moved one
            // higher, e.g. from 3 to 4.
            strBuilder = new System.Text.StringBuilder(" update ");
            strBuilder.Append(SubTable);
            strBuilder.AppendFormat(" set A_ID ={0}", ReturnValue);
            strBuilder.AppendFormat(" where RecordID ={0}", RecordID);

            thrDAL.ExecuteNonQuery(strBuilder.ToString());
            thrDAL.Close();

            return ReturnValue;
        }

        public static TelleLia.Pub.ImageTypeEnum GetImageType(string contentType)
        {
            TelleLia.Pub.ImageTypeEnum imageType = TelleLia.Pub.ImageTypeEnum.None;
            // Exact, case-sensitive MIME matching: both the jpeg spellings map to JPEG and both
            // the png spellings map to PNG, and any other content type, including null, returns
            // None.
            switch (contentType)
            {
                case "image/pjpeg":
                    imageType = TelleLia.Pub.ImageTypeEnum.JPEG;
                    break;
                case "image/jpeg":
                    imageType = TelleLia.Pub.ImageTypeEnum.JPEG;
                    break;
                case "image/gif":
                    imageType = TelleLia.Pub.ImageTypeEnum.GIF;
                    break;
                case "image/bmp":
                    imageType = TelleLia.Pub.ImageTypeEnum.BMP;
                    break;
                case "image/x-png":
                    imageType = TelleLia.Pub.ImageTypeEnum.PNG;
                    break;
                case "image/png":
                    imageType = TelleLia.Pub.ImageTypeEnum.PNG;
                    break;
            }
            return imageType;
        }

        public static string GetUserNameBy(string adAccountName)
        {
            string[] filedName = { "ADAccountName" };
            return GetUserNameByField(filedName, adAccountName);
        }
        public static string GetUserNameByField(string[] filedName,string filedValue)
        {
            THRDAL hrDal = new THRDAL();
            THRCommand hrCommand = new THRCommand();
            string cmdText = "select a0190 from a01 where "+filedName[0]+"=@"+filedName[0]+"";
            hrCommand.Parameters.AddWithValue("@"+filedName[0], filedValue);

            //多个查询条件
            for (int i = 1; i < filedName.Length; i++)
            {
                cmdText = cmdText + " or " + filedName[i] + "=@" + filedName[i] + "";                
                hrCommand.Parameters.AddWithValue("@" + filedName[i], filedValue);
            }

            hrCommand.CommandText = cmdText;

            object objUserName = hrDal.ExecuteScalar(hrCommand);
            hrDal.Close();
            // Returns the a0190 scalar as text, or an empty string when the lookup returns null.
            if (objUserName == null) return string.Empty;

            return objUserName.ToString();
        }

        /// <summary>
        /// 获取访问AD的服务器
        /// </summary>
        /// <param name="adAccountName"></param>
        public static string GetADServerBy(string adAccountName)
        {
            THRDAL hrDal = new THRDAL();

            // Resolves the server in two steps: first the employee's ADNo, then the WebADServer
            // row for that number. It returns an empty string whenever a step yields null.
            THRCommand hrCommand = new THRCommand("select ADNo from a01 where ADAccountName=@ADAccountName");
            hrCommand.Parameters.AddWithValue("@ADAccountName", adAccountName);

            object objAdNo = hrDal.ExecuteScalar(hrCommand);
            hrDal.Close();
            if (objAdNo == null) return string.Empty;
            string adNo = objAdNo.ToString();

            // A DBNull ADNo turns into "" through ToString, so an employee without an ADNo falls
            // back to the server flagged DefaultServer = 1.
            if (string.IsNullOrEmpty(adNo))
            {
                object objDefaultServer = hrDal.ExecuteScalar("select ADServer from WebADServer where DefaultServer=1");
                hrDal.Close();
                if (objDefaultServer == null) return string.Empty;

                return objDefaultServer.ToString(); 
            }

            THRCommand hrCommand2 = new THRCommand("select ADServer from WebADServer where ADNo=@ADNo");
            hrCommand2.Parameters.AddWithValue("@ADNo", adNo);

            object objADServer = hrDal.ExecuteScalar(hrCommand2);
            hrDal.Close();
            if (objADServer == null) return string.Empty;

            return objADServer.ToString();
        }

        #endregion 方法

        public string GetDeptFullName(string DeptCode)
        {
            string ReturnValue = "/";
            THRDAL thrdal = new THRDAL();
            // Selects every b01 row whose dept_code is a prefix of the given code (charindex = 1),
            // in dept_code order, so ancestors come before descendants.
            string cmdText = " select content from b01 where charindex(dept_code,'" + (DeptCode ?? string.Empty).Replace("'", "''") + "')=1 order by dept_code";
            foreach (DataRow hr in thrdal.ExecuteWithQuery(cmdText).Tables[0].Rows)
            {
                // Each content value is trimmed and appended after a slash, on top of the initial
                // "/". For example, code "0102" with rows "01" → A and "0102" → B gives "//A/B",
                // and no matching rows gives "/".
                ReturnValue = ReturnValue + "/" + hr[0].ToString().Trim();
            }
            thrdal.Close();
            return ReturnValue;
        }

        /// <summary>
        /// Drops the shared cached photo so that the next GetPicture(-100) reloads it from A20.
        /// </summary>
        public static void ClearDictionary()
        {
            BytePhotoLogo = null;
        }
    }

    /// <summary>
    /// Untyped ArrayList of Employee objects filled by GetEmpListBySql, so items must be cast back
    /// to Employee when read.
    /// </summary>
    public class EmployeeList : System.Collections.ArrayList
    {
        public EmployeeList()
        {
        }
    }

    public class EmpPara
    {
        public NewEmpSignEnum NewEmpNeedApprove()
        {
            NewEmpSignEnum ReturnValue = NewEmpSignEnum.No;
            TelleLia.Pub.HrDictionary hrDictionary = new TelleLia.Pub.HrDictionary();
            // Only the exact string "1" for RYApprove yields Yes; any other value, including a
            // missing one, yields No.
            if (hrDictionary.GetParamValueByName("RYApprove") == "1")
            {
                ReturnValue = NewEmpSignEnum.Yes;
            }
            return ReturnValue;
        }
    }
}
