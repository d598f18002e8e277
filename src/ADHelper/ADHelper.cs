/*
 * Manages Active Directory users, groups and organizational units through
 * System.DirectoryServices, and mirrors an HR database's department table b01 and staff table a01
 * into the directory. Nearly every method binds with the static ADPath, ADUser and ADPassword, and
 * the constructor, UpdateDA and Login1 overwrite those values for the whole process, so calls made
 * after them use the new server and account. UpdateDA reads one WebLastUpdateLog settings row and
 * loads departments and changed staff through THRDAL. UpdateOU then walks the directory
 * recursively, matching entries to rows by configured id attributes and renaming, updating,
 * disabling, deleting, moving or creating them. The names of those attributes and of the optional
 * mirrored columns are read lazily from WebLastUpdateLog and cached in static fields, which
 * InitField partly clears at the start of a run. Login2 checks a password over its own LDAP
 * connection from the Novell library instead of DirectoryServices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using ADHelper;
using MyHRDAL;
using System.DirectoryServices;
using DbDataReader = System.Data.Common.DbDataReader;

namespace ADHelper
{
    /// <summary>
    /// 该类用于管理AD域，例如：
    /// 在指定的组织单元中创建用户，删除用户，启用/禁用用户
    /// 创建组织单元，删除组织单元等等
    /// </summary>
    public class ADHelper
    {
        #region 变量，常量，枚举

        /// <summary>
        /// 用户账户控制信息对照表
        /// </summary>
        public enum ADS_USER_FLAG_ENUM
        {
            /// <summary>
            /// 登录脚本标志。如果通过 ADSI LDAP 进行读或写操作，则该标志失效。
            /// 如果通过 ADSI WINNT 进行读或写操作，则该标志为FALSE，其值从相关的用户的 [Flags] 项的第 0 位读取。
            /// </summary>
            ADS_UF_SCRIPT = 1,
            /// <summary>
            /// 用户账户禁用标志。请参阅 ADS_USER_FLAG_ENUM 中的 ADS_UF_ACCOUNTDISABLE 的说明。
            /// </summary>
            ADS_UF_ACCOUNTDISABLE = 2,
            /// <summary>
            /// 主文件夹标志。该标志已被 ADSI 忽略。
            /// </summary>
            ADS_UF_HOMEDIR_REQUIRED = 8,
            /// <summary>
            /// 账户锁定标志。在 Exchange 中，不能将此属性从该对象的 userAccountControl 属性值中删除。 
            /// </summary>
            ADS_UF_LOCKOUT = 16,
            /// <summary>
            /// 密码不是必须的标志，请参阅 ADS_USER_FLAG_ENUM 中的 ADS_UF_PASSWD_NOTREQD 的说明。
            /// </summary>
            ADS_UF_PASSWD_NOTREQD = 32,
            /// <summary>
            /// 用户不能更改密码标志，请参阅 ADS_USER_FLAG_ENUM 中的 ADS_UF_PASSWD_CANT_CHANGE 的说明。
            /// 注意：不能将您本人的密码通过编程的方式或者间接的方式在对象的 userAccountControl 属性中将该标志删除。
            /// </summary>
            ADS_UF_PASSWD_CANT_CHANGE = 64,
            /// <summary>
            /// 版本 2.0 中已失效。
            /// </summary>
            ADS_UF_ENCRYPTED_TEXT_PASSWORD_ALLOWED = 128,
            /// <summary>
            /// 用于本地用户帐户的临时复制帐户。该帐户为启用状态。对于访问域中的其他帐户，请将 userAccountControl 属性设置为 
            /// UF_NORMAL_ACCOUNT。
            /// </summary>
            ADS_UF_TEMP_DUPLICATE_ACCOUNT = 256,
            /// <summary>
            /// 正常帐户标志，请参阅 ADS_USER_FLAG_ENUM 中的 ADS_UF_NORMAL_ACCOUNT 的说明。  
            /// </summary>
            ADS_UF_NORMAL_ACCOUNT = 512,
            /// <summary>
            /// 允许委托此帐户的标志。该帐户为启用状态。
            /// </summary>
            ADS_UF_INTERDOMAIN_TRUST_ACCOUNT = 2048,
            /// <summary>
            /// 工作站帐户 (computer account) 的默认活动帐户标志。管理工具使用该帐户管理域内运行 Windows NT/2000 
            /// 并且属于域一部分的计算机(computer)。请将此标志用于运行 Windows NT/2000 的计算机； 否则，
            /// 请使用 ADS_UF_SERVER_TRUST_ACCOUNT。该帐户为启用状态。
            /// </summary>
            ADS_UF_WORKSTATION_TRUST_ACCOUNT = 4096,
            /// <summary>
            /// 属于域中的备份域控制器的计算机(computer)帐户的默认活动帐户标志。
            /// </summary>
            ADS_UF_SERVER_TRUST_ACCOUNT = 8192,
            /// <summary>
            /// 当在 Windows NT/2000 工作在 GC 或 PDC 上 7 月 (t) 中的密码过期时会触发 AD DELTA 问题的标志。
            /// 设置此标志会使密码永不失效，(e) 设置该标志会不正常的禁用计算机(computer)帐户，小于 4096 (ADS_UF_WORKSTATION_TRUST_ACCOUNT) 的值也是如此。
            /// </summary>
            ADS_UF_DONT_EXPIRE_PASSWD = 65536,
            /// <summary>
            /// 用低于 500 的用户账户控制值启用该帐户。
            /// </summary>
            ADS_UF_MNS_LOGON_ACCOUNT = 131072,
            /// <summary>
            /// 对象不排斥 Kerberos 预身份验证的标志。
            /// </summary>
            ADS_UF_SMARTCARD_REQUIRED = 262144,
            /// <summary>
            /// 允许将域中此帐户的标志委托给其他服务。注意：域控制器不会信任此属性中包含此标志到一个未经批准的用户。
            /// 该操作必须是域管理员来完成。该帐户为启用状态。
            /// </summary>
            ADS_UF_TRUSTED_FOR_DELEGATION = 524288,
            /// <summary>
            /// 不允许使用 SMARTCARD 的标志。
            /// </summary>
            ADS_UF_NOT_DELEGATED = 1048576,
            /// <summary>
            /// 仅需要 DES 加密类型的标志。
            /// </summary>
            ADS_UF_USE_DES_KEY_ONLY = 2097152,
            /// <summary>
            /// 当设置此标志时将会覆盖属性 2097152 的功能。该功能设置属性为 DES 加密类型的密钥。在运行 Windows 2000 
            /// 的域中会忽略该属性。
            /// </summary>
            ADS_UF_DONT_REQUIRE_PREAUTH = 67108864,
            /// <summary>
            /// 在创建用户配置文件时所附带的用户密码已过期的警告标志。
            /// </summary>
            ADS_UF_PASSWORD_EXPIRED = 8388608,
            /// <summary>
            /// 允许委托具有约束力的帐户的标志。如果设置此标志后，需要清除属性把一个用户作为禁用帐户，此操作需要一个系统管理员来添加回他的访问用户。
            /// </summary>
            ADS_UF_TRUSTED_TO_AUTHENTICATE_FOR_DELEGATION = 16777216

        } ;

        /// <summary>
        /// 登录AD域时的返回信息对照表
        /// </summary>
        public enum LoginResult
        {
            /// <summary>
            /// 登录成功
            /// </summary>
            LOGIN_USER_OK = 0,
            /// <summary>
            /// 用户名不存在
            /// </summary>
            LOGIN_USER_DOESNT_EXIST,
            /// <summary>
            /// 账户已被禁用
            /// </summary>
            LOGIN_USER_ACCOUNT_INACTIVE,
            /// <summary>
            /// 密码错误
            /// </summary>
            LOGIN_USER_PASSWORD_INCORRECT
        }

        private static string homeMTA = "";
        /// <summary>
        /// Passed as the only argument to the ADSI CreateMailbox call in CreateADAccount when a
        /// mailbox is requested.
        /// </summary>
        private static string homeMDB = "";
        private static string msExchHomeServerName = "";
        private static string DomainName = "ExampleDomain";
        /// <summary>
        /// Domain distinguished name that GetDomainDN returns and that ends every OU, container and
        /// user path built here. Neither the constructor, UpdateDA nor Login1 changes it, so paths
        /// keep this domain part even after ADPath points to another server.
        /// </summary>
        private static string LDAPDomain = "DC=ExampleDomain,DC=example";
        /// <summary>
        /// Base LDAP URL of the directory. The path builders append "/" and a DN to it, while
        /// GetDirectoryObject(domainReference) appends its argument directly, so that caller must
        /// supply its own separator.
        /// </summary>
        private static string ADPath = "LDAP://ExampleDomain.example";
        /// <summary>
        /// Suffix that CreateADAccount appends to the account name to form userPrincipalName, so
        /// account "jdoe" becomes "jdoe" followed by this value.
        /// </summary>
        private static string sPrincpleNameTail = "@corp.example";
        /// <summary>
        /// Admin account, with its password on the next line, used for nearly every bind and search
        /// in this class. Because both are static, any reassignment affects every later call in the
        /// process, including calls running at the same time.
        /// </summary>
        private static string ADUser = "Manager";
        private static string ADPassword = "<AD_PASSWORD>";
        /// <summary>
        /// Progress text that UpdateOU and CreateIdForOU overwrite before each step with the
        /// Dept_Code or A0188 being handled. When a run fails, UpdateDA and CreateIdForDA append it
        /// to the error after "===", so the message names the record in progress. Both reset it at
        /// the start of a run.
        /// </summary>
        public static string UpdateMsg = "";

        #endregion

        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ADHelper() { }

        /// <summary>
        ///  指定域管理员用户名密码的构造函数
        /// </summary>
        public ADHelper(string sADPath, string sDomainName, string sADUser, string sADUserPWD)
        {
            // Writes the static settings rather than instance fields, so creating any instance
            // redirects every static method. The last constructed instance wins, and LDAPDomain
            // keeps its value.
            ADPath = sADPath;
            DomainName = sDomainName;
            ADUser = sADUser;
            ADPassword = sADUserPWD;
        }

        #endregion

        #region 目录对象的查找，获取一个DirectoryEntry对象

        /// <summary>
        /// 通过（sADPath，sADUser，sADUserPWD）返回域目录对象
        /// </summary>
        /// <returns>DirectoryEntry Object</returns>
        private static DirectoryEntry GetDirectoryObject()
        {
            DirectoryEntry oDSE;
            // Binds to the root of ADPath with the admin account and Secure authentication.
            // DirectoryEntry connects lazily, so a wrong path or password only shows up when a
            // property is read or a search runs.
            oDSE = new DirectoryEntry(ADPath, ADUser, ADPassword,
                                       AuthenticationTypes.Secure);

            
            return oDSE;
        }

        /// <summary>
        /// 通过目录路径获取DirectoryEntry目录对象
        /// </summary>
        /// <param name="adPath">指定路径</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        private static DirectoryEntry GetDirectoryObjectByPath(string adPath, string userName, string password)
        {
            // Used by UpdateOU to bind the container of a user found by name, so that
            // TryToMoveUser can search that container with the given credentials.
            return new DirectoryEntry(adPath, userName, password);
        }
        /// <summary>
        /// 通过（sADPath，sADUser，sADUserPWD）返回域目录对象
        /// </summary>
        /// <returns>DirectoryEntry Object</returns>
        private static DirectoryEntry GetDirectoryObject(string userName, string password)
        {
            // Binds the ADPath root as the given account. GetDirectoryEntry(commonName, password)
            // and the second GetDirectoryEntryByAccount overload use it as a password check,
            // because the bind fails on first use when the credentials are rejected.
            return new DirectoryEntry(ADPath, userName, password);
        }

        /// <summary>
        /// 通过（sADPath + domainReference，sADUser，sADUserPWD）返回域目录对象
        /// </summary>
        /// <returns>DirectoryEntry Object</returns>
        private static DirectoryEntry GetDirectoryObject(string domainReference)
        {
            DirectoryEntry oDSE;
            // ADPath and domainReference are joined without a separator, so the caller must pass
            // the leading slash itself, as in "/OU=Sales," followed by the domain DN.
            oDSE = new DirectoryEntry(ADPath + domainReference, ADUser, ADPassword,
                                       AuthenticationTypes.Secure);

            
            return oDSE;
        }

        private static DirectoryEntry GetDirectoryObject(string domainReference
            , string userName, string password)
        {
            DirectoryEntry oDSE = new DirectoryEntry(ADPath + domainReference, userName, password, AuthenticationTypes.Secure);
            return oDSE;
        }

        /// <summary>
        /// 通过用户名（域中唯一）寻找返回DirectoryEntry对象
        /// </summary>
        public static DirectoryEntry GetDirectoryEntry(string commonName)
        {
            // Searches the whole subtree below ADPath as the admin account for person objects of
            // class user whose cn equals the escaped name. For "a(b)" the filter value becomes
            // "a\28b\29", so the parentheses match literally.
            DirectorySearcher search = new DirectorySearcher(GetDirectoryObject());
            search.Filter = "(&(&(objectCategory=person)(objectClass=user))(cn=" + EscapeLdapFilterValue(commonName) + "))";
            search.SearchScope = SearchScope.Subtree;

            try
            {
                // cn is only unique within one container, so when users with the same cn sit in
                // different OUs, FindOne hands back just the first match.
                SearchResult result = search.FindOne();
                // The returned entry carries the configured admin account, as in
                // GetDirectoryEntryByAccount. If nothing matches, FindOne returns null and the
                // catch turns the resulting exception into null.
                DirectoryEntry entry = new DirectoryEntry(result.Path, ADUser, ADPassword);
                return entry;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 通过用户名（域中唯一） 和 密码，返回DirectoryEntry对象
        /// </summary>
        public static DirectoryEntry GetDirectoryEntry(string commonName, string password)
        {
            // Both the bind of the search root and the cn filter use commonName, so the directory
            // is bound with the cn as login name and the supplied password. A bind the directory
            // rejects makes FindOne throw, and the method returns null.
            DirectorySearcher search = new DirectorySearcher(GetDirectoryObject(commonName, password));
            search.Filter = "(&(&(objectCategory=person)(objectClass=user))(cn=" + EscapeLdapFilterValue(commonName) + "))";
            search.SearchScope = SearchScope.Subtree;

            try
            {
                SearchResult result = search.FindOne();
                // The entry is created from the path alone, with neither the user's nor the
                // admin's credentials, so later reads on it run under the process's own identity.
                DirectoryEntry entry = new DirectoryEntry(result.Path);
                return entry;
            }
            catch
            {
                return null;
            }
        }


        
        /// <summary>
        /// 根据登陆账户名返回域用户对象
        /// 修正GetDirectoryEntry无法处理"某某某(123)"这类AD用户名的问题
        /// </summary>
        public static DirectoryEntry GetDirectoryEntryByAccount(string sAMAccountName)
        {
            // Declared before the try so that the finally block can dispose the search root and
            // the searcher on every exit, including the early returns.
            DirectoryEntry entry = null;
            DirectorySearcher oD = null;
            SearchResult oSR = null;
            try
            {
                // The search root is bound as the admin account and disposed in the finally block.
                // The entry returned below is a separate object with its own binding, so disposing
                // the root does not affect it.
                entry = GetDirectoryObject(ADUser, ADPassword);
                oD = new DirectorySearcher(entry);
                // Matches on sAMAccountName, the login name, rather than cn, so names like
                // "某某某(123)" in the cn do not get in the way. The value is still escaped before it
                // goes into the filter.
                oD.Filter = "(&(&(objectCategory=person)(objectClass=user))(sAMAccountName=" + EscapeLdapFilterValue(sAMAccountName) + "))";
                oD.SearchScope = SearchScope.Subtree;
                oSR = oD.FindOne();
                // When nothing matches, the method returns null instead of throwing, and the
                // finally block still runs.
                if (oSR == null)
                    return null;
                // The returned entry is bound with the admin credentials so callers can change and
                // commit it. Disposing it is up to the caller.
                return new DirectoryEntry(oSR.Path, ADUser, ADPassword);
            }
            catch(Exception)
            {
                return null;
            }
            finally
            {
                
                if (entry != null)
                {
                    entry.Dispose();
                }
                if (oD != null)
                {
                    oD.Dispose();
                }
                
            }
        }
        
        /// <summary>
        /// 根据登陆账户名验证身份
        /// </summary>
        public static DirectoryEntry GetDirectoryEntryByAccount(string sAMAccountName, string password)
        {

            // The account is first found with the admin account, then the domain root is bound
            // once with the login name and the user's own password. That bind is the password
            // check, and null means either a wrong password or that the account could not be found.
            DirectoryEntry entry = GetDirectoryEntryByAccount(sAMAccountName);
            if (entry != null)
            {
                try
                {
                    // Reading Name forces the bind, and a wrong password throws here.
                    string sName = GetDirectoryObject(sAMAccountName, password).Name;
                    return entry;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 通过组名查找组织单元，返回一个DirectoryEntry对象
        /// </summary>
        public static DirectoryEntry GetDirectoryEntryOfGroup(string groupName)
        {
            // Finds a group anywhere under ADPath by cn. When nothing matches, FindOne gives null,
            // reading Path on it throws, and the catch returns null.
            DirectorySearcher search = new DirectorySearcher(GetDirectoryObject());
            search.Filter = "(&(objectClass=group)(cn=" + EscapeLdapFilterValue(groupName) + "))";
            search.SearchScope = SearchScope.Subtree;

            try
            {
                SearchResult result = search.FindOne();
                // Bound with the admin credentials, like the user lookups, so the caller can edit
                // the group and commit.
                DirectoryEntry entry = new DirectoryEntry(result.Path, ADUser, ADPassword);
                return entry;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 通过指定索引获得获取DirectoryEntry的属性值
        /// </summary>
        public static string GetProperty(DirectoryEntry de, string propertyName)
        {
            // Returns only the first value of a possibly multi-valued attribute, as text. An
            // absent attribute gives an empty string, so callers cannot tell absent from empty,
            // and Convert.ToInt32 on that empty result throws FormatException.
            if (de.Properties.Contains(propertyName))
            {
                return de.Properties[propertyName][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 通过指定索引获得搜索结果集合的属性值
        /// </summary>
        public static string GetProperty(SearchResult searchResult, string propertyName)
        {
            // The same rule for a search result: the first value as text, or an empty string when
            // the result does not carry the attribute, which depends on the attributes the search
            // loaded.
            if (searchResult.Properties.Contains(propertyName))
            {
                return searchResult.Properties[propertyName][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置DirectoryEntry指定索引的属性值
        /// </summary>
        public static void SetProperty(DirectoryEntry de, string propertyName, string propertyValue)
        {
            if (propertyValue != string.Empty || propertyValue != "" || propertyValue != null)
            {
                // Overwrites the first value when the attribute already has one and adds a value
                // otherwise. Either way only the cached copy changes, so nothing reaches the
                // directory until the caller runs CommitChanges.
                if (de.Properties.Contains(propertyName))
                    de.Properties[propertyName][0] = propertyValue;
                else
                    de.Properties[propertyName].Add(propertyValue);
            }
        }

        #endregion

        /// <summary>
        /// 新建AD账户
        /// </summary>
        public static string CreateADAccount(string CommonName, string Account, string organizeName, string password, bool CreateMail)
        {

            // An existing sAMAccountName makes the method return an empty string without touching
            // the directory, while success returns the new entry's path. Callers tell the two
            // cases apart by emptiness.
            if (IsAccExists(Account))
                return "";
            DirectoryEntry childs = null;
            string userAccount = Account;
            try
            {
                // The parent path comes from GetOrganizeNamePath, so organizeName "Sales/East"
                // puts the user under OU=East,OU=Sales followed by LDAPDomain. Children.Add only
                // prepares a local object of class user named CN=CommonName until the first
                // commit.
                childs = new DirectoryEntry(GetOrganizeNamePath(organizeName), ADUser, ADPassword, AuthenticationTypes.Secure).Children.Add("CN=" + CommonName, "user");
                // userPrincipalName is the account plus sPrincpleNameTail. sAMAccountName and
                // displayName are added as the first values of the new object.
                childs.Properties["userPrincipalName"].Value = userAccount + sPrincpleNameTail;
                childs.Properties["sAMAccountName"].Add(userAccount);
                childs.Properties["displayName"].Add(CommonName);//commonName for cn 

                // This first commit creates the object in the directory. SetPassword only works on
                // an object that already exists, so these two steps must stay in this order.
                childs.CommitChanges();

                childs.Invoke("SetPassword", new object[] { password });
                //enable the account 
                childs.Properties["userAccountControl"].Value = ADS_USER_FLAG_ENUM.ADS_UF_NORMAL_ACCOUNT | ADS_USER_FLAG_ENUM.ADS_UF_DONT_EXPIRE_PASSWD;
                childs.CommitChanges();
                // Only when a mailbox is requested, the ADSI CreateMailbox method is invoked with
                // homeMDB and committed. A failure here, like one in the password step, lands in
                // the catch that removes the half-made account.
                if (CreateMail)
                {
                    childs.Invoke("CreateMailbox", new object[] { homeMDB });
                    childs.CommitChanges();
                }
                
            }
            catch (Exception ex)
            {
                //如果中途邮箱开设或者密码设置失败则删掉账号
                try
                {
                    // If the failure happened before childs was assigned, DeleteTree on null
                    // throws, and the empty catch ignores that. In every case the original
                    // exception is the one rethrown below.
                    childs.DeleteTree(); 
                }
                catch { }
                throw ex;
            }
            
            // ADsPath of the created user inside the OU named by organizeName.
            return childs.Path;
            
        }

        /// <summary>
        /// 根据用户名（域中唯一）启用账户
        /// </summary>
        public static void EnableUser(string commonName)
        {
            // GetDirectoryEntry returns null when no user has this cn, and the overload below then
            // fails with a NullReferenceException.
            DirectoryEntry de = GetDirectoryEntry(commonName);
            EnableUser(de);
        }

        /// <summary>
        /// 根据DirectoryEntry对象启用账户
        /// </summary>
        public static void EnableUser(DirectoryEntry de)
        {
            // Replaces the whole userAccountControl with 66048 (512 | 65536) instead of only
            // clearing bit 2, so any other flags the account had, such as 32, are dropped. The
            // entry is closed after the commit.
            de.Properties["userAccountControl"][0] =
                                ADS_USER_FLAG_ENUM.ADS_UF_NORMAL_ACCOUNT | ADS_USER_FLAG_ENUM.ADS_UF_DONT_EXPIRE_PASSWD;
            de.CommitChanges();
            de.Close();
        }

        /// <summary>
        /// 根据DirectoryEntry对象启用账户
        /// </summary>
        public static void EnableUser(DirectoryEntry de, object obj)
        {
            // Writes the caller's value unchanged. UpdateOU passes 512 | 32 = 544, a normal,
            // enabled account flagged as not requiring a password.
            de.Properties["userAccountControl"][0] =
                                obj;
            de.CommitChanges();
            de.Close();
        }

        /// <summary>
        /// 根据用户名（域中唯一）禁用账户
        /// </summary>
        public static void DisableUser(string commonName)
        {
            // A cn that does not exist makes GetDirectoryEntry return null, and DisableUser then
            // fails with a NullReferenceException.
            DirectoryEntry de = GetDirectoryEntry(commonName);
            DisableUser(de);
        }

        /// <summary>
        /// 根据DirectoryEntry对象禁用账户
        /// </summary>
        public static void DisableUser(DirectoryEntry de)
        {

            // 2 | 512 | 65536 = 66050, so IsAccountActive reports false afterwards. Like
            // EnableUser, this replaces every other flag and closes the entry.
            de.Properties["userAccountControl"][0] =
               ADS_USER_FLAG_ENUM.ADS_UF_ACCOUNTDISABLE | ADS_USER_FLAG_ENUM.ADS_UF_NORMAL_ACCOUNT | ADS_USER_FLAG_ENUM.ADS_UF_DONT_EXPIRE_PASSWD;
            de.CommitChanges();
            de.Close();
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        public static void ChangeUserPassword(string commonName, string oldPassword, string newPassword)
        {
            // The entry is found by cn and bound as the admin account. ChangePassword needs the
            // correct old password, and a missing user makes the next line throw a
            // NullReferenceException.
            DirectoryEntry de = GetDirectoryEntry(commonName);
            de.Invoke("ChangePassword", new object[] { oldPassword, newPassword });
            de.Close();
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        public static bool ChangeAccPassword(string sAMacc, string oldPassword, string newPassword)
        {
            try
            {
                // Returns false for an unknown account and for any exception. Otherwise the
                // password is reset with SetPassword on an entry bound as the admin account, so
                // the admin's rights decide whether the reset succeeds.
                if (IsAccExists(sAMacc))
                {
                    DirectoryEntry de = GetDirectoryEntryByAccount(sAMacc);
                    de.Invoke("SetPassword", new object[] { newPassword });
                    de.CommitChanges();
                    de.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 根据用户路径移动用户
        /// </summary>
        public static string MoveUser(string user_path, string target_path)
        {

            // Both arguments are full ADsPaths, for example one built by GetAccPath and one by
            // GetOrganizeNamePath. Both entries bind as the admin account.
            DirectoryEntry childeToMove = new DirectoryEntry(user_path, ADUser, ADPassword);
            DirectoryEntry newParrent = new DirectoryEntry(target_path, ADUser, ADPassword);
            childeToMove.MoveTo(newParrent);
            return childeToMove.Path;
        }

        /// <summary>
        /// 根据用户名更改用户显示名
        /// </summary>
        public static bool RenameUser(string sAcc, string newDisplayName)
        {
            try
            {
                // Two searches run here, IsAccExists and then GetDirectoryEntryByAccount. The
                // second returns an admin-bound entry that can be committed.
                if (IsAccExists(sAcc))
                {
                    DirectoryEntry de = GetDirectoryEntryByAccount(sAcc);
                    // The new name becomes both displayName and the CN, so the distinguished name
                    // changes too. A CN that already exists in the same container makes the call
                    // throw, and the method returns false.
                    de.Properties["displayName"][0] = newDisplayName;
                    de.Rename("CN=" + newDisplayName);
                    de.CommitChanges();
                    de.Dispose();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 根据用户名更改用户账户
        /// </summary>
        public static bool RenameAcc(string oldAcc, string newAcc)
        {
            try
            {
                if (IsAccExists(oldAcc))
                {

                    // Refuses when newAcc already belongs to an account, which keeps
                    // sAMAccountName unique. Only that attribute changes; the CN and
                    // userPrincipalName stay as they were.
                    if (IsAccExists(newAcc)){ return false; }
                    DirectoryEntry de = GetDirectoryEntryByAccount(oldAcc);

                    de.Properties["sAMAccountName"][0] = newAcc;
                    de.CommitChanges();
                    de.Dispose();

                    return true;

                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// 根据用户名重置用户密码
        /// </summary>
        public static void SetUserPassword(string userName, string password)
        {
            // Null credentials are fine here because the four-argument overload replaces them with
            // the static admin account.
            SetUserPassword(null, null, userName, password);
        }

        /// <summary>
        /// 根据用户名重置用户密码
        /// </summary>
        public static void SetUserPassword(string adminName, string adminPassword, string userName, string password)
        {
            //以默认的管理员帐户访问
            adminName = ADUser;
            adminPassword = ADPassword;
            // FindObject throws when no account has this sAMAccountName, so the reset fails with
            // an exception rather than a return value.
            DirectoryEntry user = FindObject(adminName, adminPassword, "user", userName);
            user.Invoke("SetPassword", new object[] { password });
            user.CommitChanges();
        }

        public static bool DeleteADAccount(string Account)
        {
            // Looks up the account's path with GetAccPath and deletes it with DeleteTree, which
            // removes any child objects as well. False means the account did not exist.
            if (IsAccExists(Account))
            {
                DetTree(GetAccPath(Account));
                return true;
            }
            else
            { return false; }
            
        }

        /// <summary>
        /// 根据用户名删除用户账户
        /// </summary>
        public static bool DeleteADAccount(string adminUser, string adminPassword, string userName)
        {
            DirectoryEntry directoryObject = null;
            DirectoryEntry user = null;
            try
            {
                //以默认的管理员帐户访问
                adminUser = ADUser;
                adminPassword = ADPassword;
                // The user is found by sAMAccountName and removed from its parent container. Any
                // failure on the way, including a missing user, gives false after the entries are
                // disposed.
                user = FindObject(adminUser, adminPassword, "user", userName);
                directoryObject = user.Parent;
                directoryObject.Children.Remove(user);
                directoryObject.CommitChanges();
                directoryObject.Dispose();
                user.Dispose();
                return true;
            }
            catch (System.Exception e)
            {
                if (directoryObject != null)
                {
                    directoryObject.Dispose();
                }
                if (user != null)
                {
                    user.Dispose();
                }
                return false;
            }
        }

        public static DirectoryEntry FindObject(
            string category, string name)
        {
            // Null credentials are accepted because the four-argument overload replaces them with
            // the static admin account.
            return FindObject(null, null, category, name);
        }

        /// <summary>
        /// 在目录树中按类别和登录名查找DirectoryEntry对象
        /// </summary>
        public static DirectoryEntry FindObject(
            string adminName, string adminPassword,
            string category, string name)
        {
            //以默认的管理员帐户访问
            adminName = ADUser;
            adminPassword = ADPassword;

            DirectoryEntry directoryObject = null;
            // Binds the ADPath root as the admin account. The searcher keeps its default subtree
            // scope, so the whole domain below ADPath is searched.
            directoryObject = new DirectoryEntry(ADPath, adminName, adminPassword, AuthenticationTypes.Secure);

            //创建SearchResult对象
            DirectorySearcher searcher = new DirectorySearcher(directoryObject);
            // category goes into the filter unescaped and name escaped. FindObject("user", "jdoe")
            // yields (&(objectCategory=user)(sAMAccountName=jdoe)).
            string filter =
                string.Format("(&(objectCategory=" + category + ")(sAMAccountName={0}))", EscapeLdapFilterValue(name));
            searcher.Filter = filter;
            //按名字排序
            searcher.Sort.PropertyName = "cn";
            DirectoryEntry entry = null;
            try
            {
                // When nothing matches, FindOne returns null and GetDirectoryEntry throws a
                // NullReferenceException. That exception reaches the caller after the finally
                // block runs.
                entry = searcher.FindOne().GetDirectoryEntry();
            }
            finally
            {
                // Disposing the search root and the searcher does not affect the returned entry,
                // which is a separate object the caller owns.
                if (directoryObject != null)
                {
                    directoryObject.Dispose();
                }
                if (searcher != null)
                {
                    searcher.Dispose();
                }
            }
            return entry;
        }

        /// <summary>
        /// 重命名指定OU
        /// </summary>
        public static bool RenameOU(string oldOUName, string newOUName)
        {
            try
            {
                // oldOUName is a slash path resolved by GetOrganizeNamePath, while newOUName is
                // only the new name, written as OU=newOUName in the same parent.
                if (CheckOU(oldOUName))
                {

                    
                    DirectoryEntry de = new DirectoryEntry(GetOrganizeNamePath(oldOUName), ADUser, ADPassword);
                    de.Rename("OU=" + newOUName);
                    
                    de.CommitChanges();
                    de.Dispose();

                    // The result comes from CheckOU on newOUName, read as a path from the domain
                    // root. Renaming top-level "East" to "West" checks OU=West under the domain,
                    // and renaming "Sales/East" to "West" also checks OU=West under the domain
                    // root, not under Sales.
                    if (CheckOU(newOUName))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
              return false;
            }
        }

        /// <summary>
        /// 返回指定OU中所有成员
        /// </summary>
        /// <returns>用户帐户信息</returns>
        public static DataTable GetUsersFromOU(string OUName)
        {
            try
            {
                if (CheckOU(OUName))
                {
                    // The OU is bound as the admin account. The table has three text columns:
                    // UserID from the name, UserName from displayName, and UserAccount as a state
                    // word.
                    DirectoryEntry de = new DirectoryEntry(GetOrganizeNamePath(OUName), ADUser, ADPassword);
                    DataTable dTU = new DataTable("users");
                    dTU.Columns.Add("UserID", System.Type.GetType("System.String"));
                    dTU.Columns.Add("UserName", System.Type.GetType("System.String"));
                    dTU.Columns.Add("UserAccount", System.Type.GetType("System.String"));
                    DirectorySearcher searcher = new DirectorySearcher("(&(objectCategory=Person)(objectClass=user))");
                    // The search root is the OU found by GetOrganizeNamePath, nested names
                    // included, with the admin account.
                    searcher.SearchRoot = de;
                    searcher.SearchScope = SearchScope.Subtree;
                    // FindAll covers every user in the OU and in all OUs below it.
                    SearchResultCollection results = searcher.FindAll();
                    foreach (SearchResult searchResult in results)
                    {
                        //返回一键值对
                        IDictionaryEnumerator properties = searchResult.Properties.GetEnumerator();
                        DataRow dRO = dTU.NewRow();
                        // UserID takes the object's name attribute, the CN value, and UserName
                        // takes its displayName; each is text or empty.
                        dRO["UserID"] = GetProperty(searchResult, "Name");
                        dRO["UserName"] = GetProperty(searchResult, "displayname");
                        // UserAccount gets 激活 when bit 2 of userAccountControl is clear and 禁用
                        // when it is set, so 66048 gives 激活 and 66050 gives 禁用. A result without
                        // userAccountControl makes Convert.ToInt32 throw, and the whole method
                        // returns null.
                        if (IsAccountActive(Convert.ToInt32(GetProperty(searchResult, "userAccountControl"))))
                            dRO["UserAccount"] = "激活";
                        else
                            dRO["UserAccount"] = "禁用";

                        dTU.Rows.Add(dRO);
                    }
                    return dTU;
                }
                else
                {
                    // Null here means the OU path did not bind. The catch below also returns null
                    // for any other failure, so callers cannot tell the two apart.
                    return null;
                }

            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 返回指定容器中所有成员
        /// </summary>
        /// <param name="FileName">容器名称</param>
        /// <returns>用户帐户信息</returns>
        public static DataTable GetUsersFromFile(string FileName)
        {
            try
            {
                // Same table and row rules as GetUsersFromOU, but for a CN container directly
                // under the domain instead of an OU.
                DataTable dTU = new DataTable("users");
                dTU.Columns.Add("UserID", System.Type.GetType("System.String"));
                dTU.Columns.Add("UserName", System.Type.GetType("System.String"));
                dTU.Columns.Add("UserAccount", System.Type.GetType("System.String"));
                DirectorySearcher searcher = new DirectorySearcher("(&(objectCategory=Person)(objectClass=user))");
                // FileName "Users" gives ADPath + "/CN=Users," + LDAPDomain. The root only binds
                // when FindAll runs, so a missing container lands in the catch and yields null.
                DirectoryEntry root = new DirectoryEntry(ADPath + "/CN=" + FileName + "," + LDAPDomain, ADUser, ADPassword);
                searcher.SearchRoot = root;
                searcher.SearchScope = SearchScope.Subtree;
                SearchResultCollection results = searcher.FindAll();
                foreach (SearchResult searchResult in results)
                {
                    //返回一键值对
                    IDictionaryEnumerator properties = searchResult.Properties.GetEnumerator();
                    DataRow dRO = dTU.NewRow();
                    dRO["UserID"] = GetProperty(searchResult, "Name");
                    dRO["UserName"] = GetProperty(searchResult, "displayname");
                    if (IsAccountActive(Convert.ToInt32(GetProperty(searchResult, "userAccountControl"))))
                        dRO["UserAccount"] = "激活";
                    else
                        dRO["UserAccount"] = "禁用";

                    dTU.Rows.Add(dRO);
                }
                return dTU;

            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 检查是否存在指定OU
        /// </summary>
        public static bool CheckOU(string sOU)
        {
            DirectoryEntry oEntry = null;
            try
            {

                // Reading Name forces the bind, so a path with no OU behind it throws and the
                // catch returns false. The entry is closed on both paths.
                oEntry = new DirectoryEntry(GetOrganizeNamePath(sOU), ADUser, ADPassword);
                string sOuName = oEntry.Name;
                oEntry.Close();
                oEntry = null;
                return true;
            }
            catch
            {
                oEntry.Close();
                oEntry = null;
                return false;
            }
        }

        public static DirectoryEntry CreateOrganizeUnit(string adminName, string adminPassword, string name, string parentOrganizeUnit)
        {
            //以默认的管理员帐户访问
            adminName = ADUser;
            adminPassword = ADPassword;

            DirectoryEntry directoryObject;
            // The credentials were just replaced with the static admin account, so the first
            // branch runs only if that account or its password is null; the other two branches
            // build the same entry. An empty parentOrganizeUnit gives ADPath + "/" + LDAPDomain,
            // the domain root.
            if (adminName == null || adminPassword == null)
            {
                directoryObject = new DirectoryEntry(GetOrganizeNamePath(parentOrganizeUnit));
            }
            else if (parentOrganizeUnit != "")
            {
                directoryObject = new DirectoryEntry(GetOrganizeNamePath(parentOrganizeUnit), adminName, adminPassword, AuthenticationTypes.Secure);
            }
            else
            {
                directoryObject = new DirectoryEntry(GetOrganizeNamePath(parentOrganizeUnit), adminName, adminPassword, AuthenticationTypes.Secure);
            }

            // The new OU is committed at once and returned still open, so the caller owns and
            // disposes it.
            DirectoryEntry ou = directoryObject.Children.Add("OU=" + name, "organizationalUnit");
            ou.CommitChanges();
            return ou;
        }

        public static DirectoryEntry CreateOrganizeUnit(string name, string parentOrganizeUnit)
        {
            return CreateOrganizeUnit(null, null, name, parentOrganizeUnit);
        }

        public static void AddUserToGroup(string userName, string groupName)
        {
            AddUserToGroup(null, null, userName, groupName);
        }

        public static void AddUserToGroup(string adminName, string adminPassword, string userName, string groupName)
        {
            //以默认的管理员帐户访问
            adminName = ADUser;
            adminPassword = ADPassword;

            DirectoryEntry directoryObject = null;
            if (adminName == null || adminPassword == null)
            {
                // GetUserPath() is ADPath + "/CN=Users," + LDAPDomain, so the group is looked up
                // only as a direct child of that container.
                directoryObject = new DirectoryEntry(GetUserPath());
            }
            else
            {
                directoryObject = new DirectoryEntry(GetUserPath(), adminName, adminPassword, AuthenticationTypes.Secure);
            }

            DirectoryEntry group = null;
            DirectoryEntry user = null;
            try
            {
                // Children.Find throws when no such child exists, and that exception is replaced
                // by one naming the group.
                group = directoryObject.Children.Find("CN=" + groupName);
            }
            catch (Exception)
            {
                throw new Exception("在域中不存在组“" + groupName + "”");
            }
            try
            {
                // The user is found anywhere in the domain by sAMAccountName through FindObject. A
                // miss becomes an exception naming the user.
                user = FindObject(adminName, adminPassword, "user", userName);
            }
            catch (Exception)
            {
                throw new Exception("在域中不存在用户“" + userName + "”");
            }
            // Membership is stored as the user's distinguished name in the group's member
            // attribute; it is added as a new value and then committed.
            group.Properties["member"].Add(user.Properties["distinguishedName"].Value);
            group.CommitChanges();
        }

        public static bool DeleteOU(string OUName, bool boolComplete)
        {
            try
            {
                // boolComplete acts as a guard: false returns false without reading the directory.
                if (!boolComplete)
                {
                    return false;
                }
                else
                {
                    // An OU that does not exist counts as already deleted and returns true. An
                    // existing one is deleted with DeleteTree, which removes every user and OU
                    // under it as well.
                    if (CheckOU(OUName))
                    {
                        string path = GetOrganizeNamePath(OUName);
                        if (path == "")
                        { return false; }
                        DetTree(path);
                        return true;

                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from DetTree reach the caller unchanged.
                throw;
            }
        }

        public static string DeleteOU(string OUName)
        {
            try
            {
                // Children.Remove deletes only the OU object itself, and AD refuses that while the
                // OU still has children. The catch reports 非空 for that and for every other
                // failure, 成功 means removed, and 不存在 means the path did not bind.
                if (CheckOU(OUName))
                {
                    DirectoryEntry de = new DirectoryEntry(GetOrganizeNamePath(OUName), ADUser, ADPassword);
                    DirectoryEntry deParent = de.Parent;
                    deParent.Children.Remove(de);
                    deParent.CommitChanges();
                    return "成功";
                }
                else
                {
                    return "不存在";
                }

            }
            catch (Exception)
            {
                return "非空";
            }
        }

        #region 用户登录

        /// <summary>
        ///  用户登录（通过用户名）
        /// </summary>
        public static LoginResult Login(string commonName, string password)
        {
            // Three steps: the admin account finds the user by cn, then the disable bit of
            // userAccountControl is checked, and only an active account is tried with its own
            // password. So a disabled account is reported as inactive even when the password is
            // wrong.
            DirectoryEntry user = GetDirectoryEntry(commonName);
            if (user != null)
            {
                int userAccountControl = Convert.ToInt32(user.Properties["userAccountControl"][0]);
                // Only the number is needed from the admin-bound entry, so it is closed before the
                // checks.
                user.Close();
                if (!IsAccountActive(userAccountControl))
                    return LoginResult.LOGIN_USER_ACCOUNT_INACTIVE;
                else
                {
                    // Any failure of this second lookup, not only a wrong password, is reported as
                    // LOGIN_USER_PASSWORD_INCORRECT.
                    if (GetDirectoryEntry(commonName, password) != null)
                        return LoginResult.LOGIN_USER_OK;
                    else
                        return LoginResult.LOGIN_USER_PASSWORD_INCORRECT;
                }
            }
            else
                return LoginResult.LOGIN_USER_DOESNT_EXIST;
        }

        public static LoginResult LoginByAccount(string sAMAccountName, string password)
        {
            // Same three steps as Login, but the account is found by sAMAccountName, and the
            // password check is the root bind inside GetDirectoryEntryByAccount(sAMAccountName,
            // password).
            DirectoryEntry user = GetDirectoryEntryByAccount(sAMAccountName);
            if (user != null)
            {
                int userAccountControl = Convert.ToInt32(user.Properties["userAccountControl"][0]);
                user.Close();
                if (!IsAccountActive(userAccountControl))
                    return LoginResult.LOGIN_USER_ACCOUNT_INACTIVE;
                else
                {
                    if (GetDirectoryEntryByAccount(sAMAccountName, password) != null)
                        return LoginResult.LOGIN_USER_OK;
                    else
                        return LoginResult.LOGIN_USER_PASSWORD_INCORRECT;
                }
            }
            else
                return LoginResult.LOGIN_USER_DOESNT_EXIST;
        }

        /// <summary>
        /// 判断账户是否激活
        /// </summary>
        /// <param name="userAccountControl">用户账户控制信息</param>
        public static bool IsAccountActive(int userAccountControl)
        {
            // Only bit 2, ADS_UF_ACCOUNTDISABLE, counts. 66050 & 2 = 2 gives false, while 66048
            // and 544 both give 0 and so true; every other flag is ignored.
            int AD_FLAG = Convert.ToInt32(ADS_USER_FLAG_ENUM.ADS_UF_ACCOUNTDISABLE);
            if ((userAccountControl & AD_FLAG) > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 判断用户名是否存在（用户名在域中是唯一的）
        /// </summary>
        public static bool IsUserExists(string commonName)
        {
            // Counts every match in the subtree below ADPath, which is the default scope of
            // DirectorySearcher, so a cn used in several containers still gives true. The search
            // runs as the admin account, and failures throw.
            DirectorySearcher search = new DirectorySearcher(GetDirectoryObject());
            search.Filter = "(&(&(objectCategory=person)(objectClass=user))(cn=" + EscapeLdapFilterValue(commonName) + "))";
            if (search.FindAll().Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断用户登录名是否存在（域中是惟一的）
        /// </summary>
        public static bool IsAccExists(string sAMAccountName)
        {
            // Existence test used before CreateADAccount, ChangeAccPassword, RenameUser, RenameAcc
            // and DeleteADAccount. A null or empty name goes into the filter unchanged.
            DirectorySearcher search = new DirectorySearcher(GetDirectoryObject());
            search.Filter = "(&(&(objectCategory=person)(objectClass=user))(sAMAccountName=" + EscapeLdapFilterValue(sAMAccountName) + "))";
            if (search.FindAll().Count == 0)
            {
                return false;
            }
            else
            { 
                return true;
            }
        }
        #endregion

        #region 功能函数

        public static void DetTree(string path)
        {
            try
            {//同一账户删两次会报错
                // Binds the given path as the admin account and removes the object with everything
                // below it. Errors are rethrown to the caller.
                DirectoryEntry eLead = new DirectoryEntry(path, ADUser, ADPassword);

                eLead.DeleteTree();
            }
            catch (System.Exception e1)
            {
                throw e1;
            }
        }

        /// <summary>
        /// Escapes the five characters that carry meaning in an LDAP filter value as a backslash
        /// and two hex digits, so "ab*(c)" becomes "ab\2a\28c\29". All other characters, non-ASCII
        /// ones included, are copied unchanged, and null or empty input comes back as it is.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string GetUserPath()
        {
            // With no user name the result is the Users container itself: ADPath + "/CN=Users," +
            // LDAPDomain.
            return GetUserPath(null);
        }

        private static string GetUserPath(string userName)
        {
            StringBuilder buff = new StringBuilder();
            buff.Append(ADPath);
            buff.Append("/");
            // With a name, a CN goes in front, so "Ann" gives ADPath + "/CN=Ann,CN=Users," +
            // LDAPDomain. The name is not escaped for DN special characters.
            if (userName != null && userName.Length > 0)
                buff.Append("CN=").Append(userName).Append(",");
            buff.Append("CN=Users,").Append(GetDomainDN());
            return buff.ToString();
        }

        /// <summary>
        /// 获取用户路径
        /// </summary>
        public static string GetUserPath(string userName, string organzieName)
        {
            // Builds a user path inside an OU chain: ("Ann", "Sales/East") gives ADPath +
            // "/CN=Ann,OU=East,OU=Sales," + LDAPDomain.
            StringBuilder buff = new StringBuilder();
            buff.Append(ADPath);
            buff.Append("/");
            buff.Append("CN=").Append(userName).Append(",").Append(
                SplitOrganizeNameToDN(organzieName));
            return buff.ToString();
        }

        public static string GetAccPath(string sAcc)
        {
            // Finds the account by sAMAccountName below ADPath as the admin account and returns
            // its ADsPath. When nothing matches, FindOne gives null, reading Path throws, and the
            // catch returns an empty string; the searcher and root are disposed on both paths.
            DirectoryEntry directoryObject = GetDirectoryObject();
            DirectorySearcher search = new DirectorySearcher(directoryObject);
            search.Filter = "(&(&(objectCategory=person)(objectClass=user))(sAMAccountName=" + EscapeLdapFilterValue(sAcc) + "))";
            search.SearchScope = SearchScope.Subtree;

            try
            {
                SearchResult result = search.FindOne();
                string strPath = result.Path;
                search.Dispose();
                directoryObject.Dispose();
                return strPath;

            }
            catch (Exception)
            {
                search.Dispose();
                directoryObject.Dispose();

                return string.Empty;
            }
        }

        /// <summary>
        /// 获取域名LDAP路径
        /// </summary>
        public static string GetDomainDN()
        {
            // Returns the static LDAPDomain as it is; nothing in this class changes that value.
            return LDAPDomain;
        }

        /// <summary>
        /// ADPath, a slash, then the DN from SplitOrganizeNameToDN. An empty or null organizeUnit
        /// gives the domain root, ADPath + "/" + LDAPDomain.
        /// </summary>
        public static string GetOrganizeNamePath(string organizeUnit)
        {
            StringBuilder buff = new StringBuilder();
            buff.Append(ADPath);
            buff.Append("/");
            return buff.Append(SplitOrganizeNameToDN(organizeUnit)).ToString();
        }

        /// <summary>
        /// Turns a slash path written top level first into OU components written lowest level
        /// first, followed by the domain DN.
        /// </summary>
        public static string SplitOrganizeNameToDN(string organizeName)
        {
            StringBuilder buff = new StringBuilder();
            if (organizeName != null && organizeName.Length > 0)
            {
                // Both '/' and '\' separate levels, and the parts are read from the end, so
                // "A/B\C" gives OU=C,OU=B,OU=A, then a comma and the domain DN. An empty part, as
                // in "A//B", still produces an empty OU= component, and part names are not
                // escaped.
                string[] depts = organizeName.Split('/', '\\');
                for (int i = depts.Length - 1; i >= 0; i--)
                {
                    string dept = depts[i];
                    if (buff.Length > 0)
                        buff.Append(",");
                    buff.Append("OU=").Append(dept);
                }
            }
            // The comma goes in only when at least one OU was written, so null or empty input
            // yields the domain DN alone.
            if (buff.Length > 0)
                buff.Append(",");
            buff.Append(GetDomainDN());
            return buff.ToString();
        }

        #endregion

        #region 更新AD
        /// <summary>
        /// Writes one message through the stored procedure Sp_ADUpdateLog. A size of -1 makes the
        /// parameter varchar(max), so long texts are not cut. Each call opens a new THRDAL, and
        /// SetUserProperties calls this method for every field it handles.
        /// </summary>
        public static void LogToDB(string msg)
        {
            THRCommand cmd = new THRCommand("Exec Sp_ADUpdateLog @Msg");
            cmd.Parameters.Add("@Msg", SqlDbType.VarChar, -1).Value = msg;
            THRDAL dal = new THRDAL();
            dal.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Runs UpdateDA for every id in WebLastUpdateLog and joins the result texts with no
        /// separator. Each run replaces the static connection settings, so afterwards they hold the
        /// values of the last row that got past the hand-off check.
        /// </summary>
        public static string UpdateDA()
        {
            string str = string.Empty;
            string sql = "select id from WebLastUpdateLog";
            THRDAL dal = new THRDAL();
            DataTable table = dal.ExecuteWithQuery(sql).Tables[0];
            foreach (DataRow row in table.Rows)
            {
                str += UpdateDA((int)row[0]);
            }
            return str;
        }

        /// <summary>
        /// 根据参数表记录更新AD
        /// </summary>
        public static string UpdateDA(int id)
        {
            // UpdateMsg and the cached field names live in static fields across runs, so both are
            // reset first. InitField clears only the department id, employee id, name, English
            // name and Guid field names; the other cached names keep the values an earlier run
            // loaded.
            UpdateMsg = string.Empty;
            InitField();

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand();

            // HrDBField tells whether the Password column is stored encrypted. In that case the
            // query reads it through dbo.d and aliases the result back to Password, so the code
            // below reads the column the same way in both cases.
            TelleLia.DBObject.HrDBField passwordDBField = new TelleLia.DBObject.HrDBField("WEBLASTUPDATELOG_PASSWORD");
            if (!passwordDBField.IsEncrypt)
            {
                cmd.CommandText = "select ADName,UpdateTime,ADPath,Username,Password,DeptCondition,A01Condition,"
                    + "OffLineA0191 from WebLastUpdateLog where ID=@ID";
            }
            else
            {
                cmd.CommandText = "select ADName,UpdateTime,ADPath,Username,dbo.d(Password) Password,DeptCondition,A01Condition,"
                                        + "OffLineA0191 from WebLastUpdateLog where ID=@ID";
            }

            cmd.Parameters.AddWithValue("@ID", id);
            DataTable mainTable = dal.ExecuteWithQuery(cmd).Tables[0];
            // When no settings row has this id, the run ends with a message before anything is
            // changed.
            if (mainTable.Rows.Count == 0)
            {
                return "ID不存在！";
            }
            // Rows whose ADName is "BELBELIX" are handed to ADHelperBelbelix in full, before any
            // static connection settings are changed.
            if (mainTable.Rows[0]["ADName"].ToString().ToUpper() == "BELBELIX")
            {
                return ADHelperBelbelix.UpdateDA(id);
            }
            // UpdateTime is kept as text and serves three purposes: the @LastTime parameter of the
            // a01 query, the OPDate filter on departments, and the year check that decides whether
            // existing entries are searched for and moved.
            string lastTime = mainTable.Rows[0]["UpdateTime"].ToString();
            string adPath = mainTable.Rows[0]["ADPath"].ToString();
            string adUser = mainTable.Rows[0]["Username"].ToString();
            string adPassword = mainTable.Rows[0]["Password"].ToString();

            // From here on the static settings point at this row's server and account, so helpers
            // such as GetDirectoryEntry inside UpdateOU use them, and so does every other caller
            // in the process.
            ADPath = adPath;
            ADUser = adUser;
            ADPassword = adPassword;

            string deptCondition = mainTable.Rows[0]["DeptCondition"].ToString();
            string a01Condition = mainTable.Rows[0]["A01Condition"].ToString();
            string offLineA0191 = mainTable.Rows[0]["OffLineA0191"].ToString().Trim();


            // Each Get…FieldSql helper returns the configured column name with a trailing comma,
            // or an empty string, so optional columns slot in before Content. With only a
            // description column named Remark configured, the list starts
            // "Dept_Code,Remark,Content". DeptCondition is appended after WHERE as raw SQL.
            cmd.CommandText = "select Dept_Code," + GetHrADOrgDescFieldSql() + GetHrADOrgStFieldSql() + GetHrADOrgLFieldSql() + GetHrADOrgStreetFieldSql() + "Content,Disable,ParentCode,Dept_Id,OPDate from b01";
            if (!string.IsNullOrEmpty(deptCondition))
            {
                cmd.CommandText += " where " + deptCondition;
            }
            cmd.Parameters.Clear();
            DataSet ds = dal.ExecuteWithQuery(cmd);
            // A null DataSet is treated as a failed query, with the cause taken from
            // LastException; line breaks are stripped so the message stays on one line.
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            DataTable deptTable = ds.Tables[0];
            // The first department whose ParentCode is 'ROOT' is the root department. Its code
            // starts the recursion and is paired with the ADPath entry itself.
            deptTable.DefaultView.RowFilter = "ParentCode='ROOT'";
            if (deptTable.DefaultView.Count == 0)
            {
                return "部门表不存在根部门！";
            }
            string rootDeptCode = deptTable.DefaultView[0]["Dept_Code"].ToString();

            // Only staff rows with OPDate on or after the last run are loaded, so UpdateOU sees
            // changed people only. The name field is inserted without the empty check the optional
            // columns get, so it must be configured. A01Condition is ANDed in inside parentheses.
            cmd.CommandText = "select A0188," + GetHrADNameField() + "," + GetHrADEnNameFieldSql() + GetHrADDescriptionFieldSql() + GetHrADOfficeFieldSql() + GetHrADWwwHomePageFieldSql() + GetHrADHomePhoneFieldSql() + GetHrADMobileFieldSql() + GetHrADTelephoneNumberFieldSql() + "Dept_Code, A0191, Deleted, OPDate, Email, ADAccountName, ADPrincipalName, ADTitle, ADPassword from a01 where OPDate>=@LastTime";
            if (!string.IsNullOrEmpty(a01Condition))
            {
                cmd.CommandText += " and (" + a01Condition + ")";
            }
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@LastTime", lastTime);
            ds = dal.ExecuteWithQuery(cmd);
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            DataTable a01Table = ds.Tables[0];

            // Departments were loaded in full, so the change check filters them by OPDate here,
            // comparing against the UpdateTime text inside the DataView. With no changed
            // department and no changed person, the run ends without touching the directory or
            // UpdateTime.
            deptTable.DefaultView.RowFilter = "OPDate>='" + lastTime + "'";
            if (deptTable.DefaultView.Count == 0 && a01Table.Rows.Count == 0)
                return "没有数据需要更新！";

            // The new UpdateTime is taken before any work starts, so rows changed in HR during the
            // run have an OPDate at or after it and are picked up again next time.
            DateTime opDate = DateTime.Now;
            try
            {
                // The domain entry is bound with this row's path and account. It stands for the
                // root department during the recursion and is disposed when the using block ends,
                // including after the return.
                using (DirectoryEntry entry = new DirectoryEntry())
                {
                    entry.Path = adPath;
                    entry.Username = adUser;
                    entry.Password = adPassword;
                    DirectoryEntry root = null;

                    // When UpdateTime falls in 1999, root stays null. UpdateOU then skips its
                    // searches for existing users and departments elsewhere in the tree and
                    // creates a new entry for every unmatched record.
                    if (!Convert.ToDateTime(lastTime).Year.Equals(1999))
                    {
                        root = entry;
                    }
                    UpdateOU(root, entry, rootDeptCode, deptTable, a01Table, lastTime, offLineA0191);

                    // UpdateTime is only stored after UpdateOU finished without throwing, so a
                    // failed run leaves it unchanged and the next run reprocesses the same period.
                    cmd.CommandText = "update WebLastUpdateLog set UpdateTime=@UpdateTime where ID=@ID";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@ID", id);
                    cmd.Parameters.AddWithValue("@UpdateTime", opDate);
                    dal.ExecuteNonQuery(cmd);
                    return "更新成功！";
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                // Directory errors often carry the useful text in the inner exception, so that
                // message is preferred. UpdateMsg after "===" tells which department or person was
                // being handled.
                if (ex.InnerException != null)
                {
                    error = ex.InnerException.Message;
                }
                return error.Replace("\r\n", "") + "===" + UpdateMsg;
            }
        }

        /// <summary>
        /// 递归更新组织机构(系统中的部门)
        /// </summary>
        /// <param name="root">A01记录中要更新HrADOrgDescField,HrADOrgStField,HrADOrgLField,HrADOrgStreetField描述所在的根OU</param>
        /// <param name="de">要更新OU节点</param>
        /// <param name="dept_Code">OU所在组织机构中的代码</param>
        /// <param name="deptTable">B01表记录集</param>
        /// <param name="a01Table">A01表记录集</param>
        /// <param name="lastTime">上次更新时间</param>
        /// <param name="offLineA0191">离职人员的A0191值</param>
        private static void UpdateOU(DirectoryEntry root, DirectoryEntry de, string dept_Code, DataTable deptTable, DataTable a01Table, string lastTime, string offLineA0191)
        {
            // Rows for the departments directly under dept_Code and for the changed staff directly
            // in it are copied into lists. The shared DefaultView filters are rewritten further
            // down and in every recursive call, which would otherwise change a live view during
            // the loops.
            deptTable.DefaultView.RowFilter = "ParentCode='" + dept_Code + "'";
            List<DataRowView> deptViewList = new List<DataRowView>();
            foreach (DataRowView dv in deptTable.DefaultView)
            {
                deptViewList.Add(dv);
            }

            // a01Table already holds only changed staff, so this list contains the people of this
            // department who changed since the last run.
            a01Table.DefaultView.RowFilter = "Dept_Code='" + dept_Code + "'";
            List<DataRowView> a01ViewList = new List<DataRowView>();
            foreach (DataRowView dv in a01Table.DefaultView)
            {
                a01ViewList.Add(dv);
            }

            // Each child of de is matched by its id attribute to a row in these lists, and matched
            // rows are removed. Whatever remains after the loop has no entry here and is moved or
            // created below.
            foreach (DirectoryEntry deSub in de.Children)
            {
                //locate a DirectoryEntry whose name is deSub.Name
                bool found = false;
                foreach (DirectoryEntry deSub1 in de.Children)
                {
                    if (deSub1.Name == deSub.Name)
                    {
                        found = true;
                        break;
                    }
                }
                //if no such DirectoryEntry is found, go to next
                if (!found)
                {
                    continue;
                }

                // The id attribute depends on the class: ADDeptIdField for OUs, ADEmpIdField for
                // users, and none for other classes. Children without an id value are left alone,
                // and a value that is not a number makes Convert.ToInt32 throw, which ends the
                // whole run.
                string idValue = GetProperty(deSub, GetADIdField(deSub.SchemaClassName));
                if (string.IsNullOrEmpty(idValue))
                {
                    continue;
                }
                int id = Convert.ToInt32(idValue);
                string nameValue = deSub.Name;
                //如果是Dept
                if (deSub.SchemaClassName == "organizationalUnit")
                {
                    //查找是否有对应的dept
                    int deptIndex = -1;
                    // Linear search over this level's department rows by Dept_Id; if two rows
                    // share an id, the last one wins.
                    for (int i = 0; i <= deptViewList.Count - 1; i++)
                    {
                        if (Convert.ToInt32(deptViewList[i]["Dept_Id"]) == id)
                        {
                            deptIndex = i;
                        }
                    }
                    if (deptIndex != -1)
                    {

                        //就更新dept
                        //递归子级
                        //最后，处理本结点
                        //find all dept for UpdateOU
                        deptTable.DefaultView.RowFilter = string.Format("ParentCode like '{0}%' and OPDate>='{1}'",
                            deptViewList[deptIndex]["Dept_Code"], lastTime);
                        a01Table.DefaultView.RowFilter = string.Format("Dept_Code like '{0}%'",
                            deptViewList[deptIndex]["Dept_Code"]);
                        // Recursion into the matched OU happens only if a changed department's
                        // ParentCode, or a changed person's Dept_Code, starts with this Dept_Code.
                        // The match is by prefix, so code "01" also counts rows under "0101" and
                        // "0102" further down.
                        if (deptTable.DefaultView.Count > 0 || a01Table.DefaultView.Count > 0)
                        {
                            UpdateMsg = "处理子部门，Dept_Code=" + deptViewList[deptIndex]["Dept_Code"]?.ToString();
                            UpdateOU(root, deSub, deptViewList[deptIndex]["Dept_Code"].ToString(), deptTable, a01Table, lastTime, offLineA0191);
                        }

                        //已经不用处理禁用的部门了
                        if (deptViewList[deptIndex]["Disable"].ToString() != "1")
                        {
                            // Reached only for departments whose Disable is not "1". Disabled ones
                            // are neither renamed nor updated, but they are still removed from the
                            // list below, so they are not created again.
                            UpdateMsg = "处理更新部门，Dept_Code=" + deptViewList[deptIndex]["Dept_Code"]?.ToString();
                            //更新部门
                            string content = "OU=" + deptViewList[deptIndex]["Content"]?.ToString();
                            // The OU is renamed only when its RDN differs from "OU=" plus Content,
                            // for example "OU=Sales" against an HR Content of "Sales Dept".
                            if (nameValue != content)
                            {
                                deSub.Rename(content);
                            }
                            // SetDeptProperties may commit the description on its own; the commit
                            // on the next line writes the other mirrored attributes.
                            SetDeptProperties(deptViewList[deptIndex], deSub);
                            deSub.CommitChanges();
                        }

                        // Removing the row marks it as matched; rows left in deptViewList are
                        // moved or created after the loop.
                        deptViewList.RemoveAt(deptIndex);
                    }
                }
                //如果是Employee
                else if (deSub.SchemaClassName == "user")
                {
                    int a01Index = -1;
                    for (int i = 0; i <= a01ViewList.Count - 1; i++)
                    {
                        // The (int) cast expects A0188 to come back as an int column. The id read
                        // from the employee id attribute is compared with it, and the last
                        // matching row wins.
                        if ((int)a01ViewList[i]["A0188"] == id)
                        {
                            a01Index = i;
                        }
                    }
                    if (a01Index != -1)
                    {
                        // A row with Deleted "1" removes the user object from the OU at once. This
                        // check comes before the offline check, so a deleted person is never
                        // merely disabled.
                        if (a01ViewList[a01Index]["Deleted"].ToString() == "1")
                        {
                            //删除
                            UpdateMsg = "处理删除人员，A0188=" + a01ViewList[a01Index]["A0188"]?.ToString();
                            de.Children.Remove(deSub);
                        }
                        else if (a01ViewList[a01Index]["A0191"].ToString().Trim() == offLineA0191)
                        {
                            //禁用
                            UpdateMsg = "处理禁用人员，A0188=" + a01ViewList[a01Index]["A0188"]?.ToString();
                            // A person whose A0191 equals OffLineA0191 is disabled only if bit 2
                            // is still clear; DisableUser then writes 66050 and closes the entry.
                            if (IsAccountActive(Convert.ToInt32(GetProperty(deSub, "userAccountControl"))))
                            {
                                DisableUser(deSub);
                            }
                        }
                        else
                        {
                            //更新
                            UpdateMsg = "处理更新人员，A0188=" + a01ViewList[a01Index]["A0188"]?.ToString();
                            //ADName
                            string content = "CN=" + a01ViewList[a01Index][GetHrADNameField()]?.ToString();
                            // The CN is compared with "CN=" plus the configured name column and
                            // renamed when they differ, before the other attributes are set.
                            if (nameValue != content)
                            {
                                deSub.Rename(content);
                            }
                            // The using block disposes deSub after the update and the enable step;
                            // the outer loop does not use it again.
                            using (deSub)
                            {
                                // Besides the row's columns, SetUserProperties writes the
                                // department attribute from the name of de, the OU the user sits
                                // in.
                                SetUserProperties(deSub, a01ViewList[a01Index], de);

                                deSub.CommitChanges();

                                UpdateMsg = "处理启用人员，A0188=" + a01ViewList[a01Index]["A0188"]?.ToString();
                                int uac = Convert.ToInt32(GetProperty(deSub, "userAccountControl"));
                                // A disabled account is enabled again with 544 (512 | 32) unless
                                // its value is exactly 546 (512 + 32 + 2). So 66050 written by
                                // DisableUser is re-enabled once the person is no longer offline,
                                // while 546 stays disabled.
                                if (!IsAccountActive(uac) && uac != 512 + 32 + 2)
                                {
                                    //启用
                                    try
                                    {
                                        EnableUser(deSub, ADS_USER_FLAG_ENUM.ADS_UF_NORMAL_ACCOUNT | ADS_USER_FLAG_ENUM.ADS_UF_PASSWD_NOTREQD);
                                    }
                                    catch (Exception ex)
                                    {
                                        string error = ex.Message;
                                        if (ex.InnerException != null)
                                        {
                                            error = ex.InnerException.Message;
                                        }
                                        // Enable failures are logged to the database and do not
                                        // stop the run.
                                        LogToDB(error);
                                    }
                                }
                            }
                        }
                        a01ViewList.RemoveAt(a01Index);
                    }
                }
            }

            //还没有对应节点的A01需要移动人员或新建人
            foreach (DataRowView dv in a01ViewList)
            {
                // Deleted people who have no entry under this OU need no action and are skipped.
                if (dv["Deleted"].ToString() == "1")
                {
                    continue;
                }

                //查找用户是否已经存在
                UpdateMsg = "处理移动人员，A0188=" + dv["A0188"]?.ToString();
                if (root != null)
                {
                    // GetDirectoryEntry compares ADAccountName with cn, not with sAMAccountName,
                    // anywhere below ADPath as the admin account. A miss returns null, and the
                    // person is then created below.
                    DirectoryEntry oldDentry = GetDirectoryEntry(dv["ADAccountName"].ToString());
                    if (oldDentry != null)
                    {
                        string oldDentryPath = oldDentry.Path;
                        int slashIndex = oldDentryPath.LastIndexOf("/");
                        int commaIndex = oldDentryPath.IndexOf(",");
                        oldDentryPath = oldDentryPath.Substring(0, slashIndex + 1) + oldDentryPath.Substring(commaIndex + 1);
                        // TryToMoveUser searches that container and its OUs for a user whose
                        // employee id attribute equals A0188 and moves it under de. When it
                        // returns false, the person falls through to creation.
                        if (TryToMoveUser(GetDirectoryObjectByPath(oldDentryPath, ADUser, ADPassword), (int)dv["A0188"], de))
                        {
                            continue;
                        }
                    }
                }

                //新建
                //调整子结点的部门时注意新建的人不按离职离退处理
                if (dv["A0191"].ToString().Trim() == offLineA0191)
                {
                    continue;
                }
                UpdateMsg = "处理新增人员，A0188=" + dv["A0188"]?.ToString();
                // Children.Add only prepares the object, which exists in the directory after the
                // first CommitChanges. So a failure there also makes the password and enable steps
                // fail, and each failure is logged separately.
                using (DirectoryEntry userEntry = de.Children.Add("CN=" + dv[GetHrADNameField()]?.ToString(), "user"))
                {
                    try
                    {
                        SetUserProperties(userEntry, dv, de);
                        userEntry.CommitChanges();
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        if (ex.InnerException != null)
                        {
                            error = ex.InnerException.Message;
                        }
                        LogToDB("设置用户属性:" + error);
                    }
                    // An empty ADPassword skips both password attempts; the enable step below
                    // still sets flag 32, password not required.
                    string pwd = dv["ADPassword"].ToString();
                    if (!string.IsNullOrEmpty(pwd))
                    {
                        try
                        {
                            userEntry.Invoke("SetPassword", new object[] { pwd });
                            userEntry.CommitChanges();
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message;
                            if (ex.InnerException != null)
                            {
                                error = ex.InnerException.Message;
                            }
                            LogToDB("设置密码:" + error);
                            try
                            {
                                // When SetPassword fails, the ADSI ChangePassword call is tried
                                // with a null old password. Each failure is logged with its own
                                // prefix.
                                userEntry.Invoke("ChangePassword", new object[] { null, pwd });
                                userEntry.CommitChanges();
                            }
                            catch (Exception ex1)
                            {
                                string error1 = ex1.Message;
                                if (ex1.InnerException != null)
                                {
                                    error1 = ex1.InnerException.Message;
                                }
                                LogToDB("更改密码:" + error1);
                            }
                        }
                    }
                    try
                    {
                        // New users are written as 544 (512 | 32): enabled and not requiring a
                        // password, whatever flags they had before.
                        EnableUser(userEntry, ADS_USER_FLAG_ENUM.ADS_UF_NORMAL_ACCOUNT | ADS_USER_FLAG_ENUM.ADS_UF_PASSWD_NOTREQD);
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                        if (ex.InnerException != null)
                        {
                            error = ex.InnerException.Message;
                        }
                        LogToDB("启用用户:" + error);
                    }
                }
            }


            //还没有对应节点的部门需要移动或新建
            foreach (DataRowView dv in deptViewList)
            {
                // Disabled departments that have no entry here are neither moved nor created.
                if (dv["Disable"].ToString() == "1")
                {
                    continue;
                }

                //新建
                UpdateMsg = "处理新增部门，Dept_Code=" + dv["Dept_Code"]?.ToString();
                //查找部门是否已经存在
                if (root != null)
                {
                    // Searches the whole tree from root for an OU carrying this Dept_Id, moves it
                    // under de and syncs its contents. Only when no such OU is found is a new one
                    // created.
                    if (TryToMoveDept(root, (int)dv["Dept_Id"], de, root, deptTable, a01Table, lastTime, offLineA0191))
                    {
                        continue;
                    }
                }
                using (DirectoryEntry userEntry = de.Children.Add("OU=" + dv["Content"]?.ToString(), "organizationalUnit"))
                {
                    // The new OU gets the Dept_Id in the configured attribute so later runs can
                    // match it, then the mirrored description, state, locality and street values.
                    SetProperty(userEntry, GetADDeptIdField(), dv["Dept_Id"].ToString());
                    SetDeptProperties(dv, userEntry);
                    userEntry.CommitChanges();

                    // Recursion into the new OU happens if departments, changed or not, or changed
                    // staff exist below it, since later runs only look below it for changed ones.
                    deptTable.DefaultView.RowFilter = string.Format("ParentCode like '{0}%'", dv["Dept_Code"]);
                    a01Table.DefaultView.RowFilter = string.Format("Dept_Code like '{0}%'", dv["Dept_Code"]);
                    if (deptTable.DefaultView.Count > 0 || a01Table.DefaultView.Count > 0)
                    {
                        //递归子级
                        UpdateOU(root, userEntry, dv["Dept_Code"].ToString(), deptTable, a01Table, lastTime, offLineA0191);
                    }
                }
            }
        }

        /// <summary>
        /// 移动人员，成功返回true，不存在返回false
        /// </summary>
        private static bool TryToMoveUser(DirectoryEntry dept, int userId, DirectoryEntry newDept)
        {
            // Depth first: OUs are searched recursively, users are compared by the employee id
            // attribute, and other object classes are ignored. The first match is moved under
            // newDept and ends the search with true.
            foreach (DirectoryEntry de in dept.Children)
            {
                if (de.SchemaClassName == "organizationalUnit")
                {
                    if (TryToMoveUser(de, userId, newDept))
                    {
                        return true;
                    }
                }
                else if (de.SchemaClassName == "user")
                {
                    string valueId = GetProperty(de, GetADEmpIdField());
                    if (string.IsNullOrEmpty(valueId) || valueId != userId.ToString())
                    {
                        continue;
                    }
                    de.MoveTo(newDept);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 移动部门，成功返回true，部门不存在返回false
        /// </summary>
        private static bool TryToMoveDept(DirectoryEntry parentDept, int deptId, DirectoryEntry newParentDept, DirectoryEntry root, DataTable deptTable, DataTable a01Table, string lastTime, string offLineA0191)
        {
            // Depth first over OUs only, and only OUs that carry a department id are searched
            // beneath, so a department below an OU without an id is not found. The matching OU is
            // moved under newParentDept and then synced by UpdateOU, using the Dept_Code read back
            // from B01 for its id.
            foreach (DirectoryEntry de in parentDept.Children)
            {
                if (de.SchemaClassName == "organizationalUnit")
                {
                    string idValue = GetProperty(de, GetADDeptIdField());
                    if (!string.IsNullOrEmpty(idValue))
                    {
                        int value = Convert.ToInt32(idValue);
                        if (value == deptId)
                        {
                            de.MoveTo(newParentDept);
                            UpdateOU(root, de, GetDeptCodeById(value), deptTable, a01Table, lastTime, offLineA0191);
                            return true;
                        }
                        if (TryToMoveDept(de, deptId, newParentDept, root, deptTable, a01Table, lastTime, offLineA0191))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 根据部门ID获取部门代码
        /// </summary>
        private static string GetDeptCodeById(int deptId)
        {
            // Parameterized lookup of the department code for an id, used after a move so that
            // UpdateOU can filter the rows for that department.
            THRCommand cmd = new THRCommand("Select Dept_Code From B01 Where Dept_Id=@DeptId");
            cmd.Parameters.Add("@DeptId", SqlDbType.Int).Value = deptId;
            THRDAL dal = new THRDAL();
            return dal.ExecuteScalar(cmd).ToString();
        }

        /// <summary>
        /// 设置用户属性
        /// </summary>
        /// <param name="dept">上级部门的DirectoryEntry对象</param>
        private static void SetUserProperties(DirectoryEntry user, DataRowView row, DirectoryEntry dept)
        {
            //镜像7(英文名称映射AD属性:initials)
            String hrADEnNameField = GetHrADEnNameField();
            // Each step logs the field it is about to handle through LogToDB, one database call
            // per step, which leaves a trail of how far the mapping got.
            LogToDB("HrADEnNameField:" + hrADEnNameField);
            // The English name column is optional; it is written to initials only when configured
            // and non-empty.
            if (!string.IsNullOrEmpty(GetHrADEnNameField()))
            {
                string HrADEnNameFieldValue = row[GetHrADEnNameField()].ToString();
                if (!string.IsNullOrEmpty(HrADEnNameFieldValue))
                {
                    SetProperty(user, "initials", HrADEnNameFieldValue);
                }
            }

            //镜像1(显示名称,简单姓氏,名,员工ID等(映射AD属性:displayName, sn,givenName,adId))
            string HrADNameField = GetHrADNameField();
            LogToDB("HrADNameField:" + HrADNameField);
            // The name column feeds displayName, sn and givenName: "ABC" gives sn "A" and
            // givenName "BC". A one-character name sets no givenName, and an empty one sets none
            // of the three.
            string displayName = row[HrADNameField].ToString();
            if (displayName.Length > 0)
            {
                SetProperty(user, "displayName", displayName);
                SetProperty(user, "sn", displayName.Substring(0, 1));
            }
            if (displayName.Length > 1)
            {
                SetProperty(user, "givenName", displayName.Substring(1, displayName.Length - 1));
            }
            string ADEmpIdField = GetADEmpIdField();
            LogToDB("ADEmpIdField:" + ADEmpIdField);
            // A0188 goes into the employee id attribute, which is the value UpdateOU and
            // TryToMoveUser match on in later runs.
            SetProperty(user, ADEmpIdField, row["A0188"].ToString());

            //电话号码
            string HrADTelephoneNumberField = GetHrADTelephoneNumberField();
            LogToDB("HrADTelephoneNumberField:" + HrADTelephoneNumberField);
            if (!string.IsNullOrEmpty(HrADTelephoneNumberField))
            {
                string HrADTelNumberFieldValue = row[HrADTelephoneNumberField].ToString();
                if (!string.IsNullOrEmpty(HrADTelNumberFieldValue))
                {
                    SetProperty(user, "telephoneNumber", HrADTelNumberFieldValue);
                }
            }


            //email
            LogToDB("Email");
            // Mail, login name and principal name are trimmed and written only when non-empty, so
            // an empty HR value leaves the directory value as it was.
            string mail = row["Email"].ToString().Trim();
            if (!string.IsNullOrEmpty(mail))
            {
                SetProperty(user, "mail", mail);
            }

            //用户登录名(发信人地址)
            LogToDB("ADAccountName");
            string userLogonName = row["ADAccountName"].ToString().Trim();
            if (!string.IsNullOrEmpty(userLogonName))
            {
                SetProperty(user, "sAMAccountName", userLogonName);
            }

            //用户名
            LogToDB("ADPrincipalName");
            string principalName = row["ADPrincipalName"].ToString().Trim();
            if (!string.IsNullOrEmpty(principalName))
            {
                SetProperty(user, "userPrincipalName", principalName);
            }

            //部门
            LogToDB("Dept");
            // department comes from the name attribute of the parent OU passed in, not from an HR
            // column.
            string department = GetProperty(dept, "name");
            if (!string.IsNullOrEmpty(department))
            {
                SetProperty(user, "department", department);
            }


            //title
            LogToDB("ADTitle");
            string title = row["ADTitle"].ToString().Trim();
            if (!string.IsNullOrEmpty(title))
            {
                SetProperty(user, "title", title);
            }

            //HrADDescriptionField
            string HrADDescriptionField = GetHrADDescriptionField();
            LogToDB("HrADDescriptionField:" + HrADDescriptionField);
            // The remaining optional columns all follow one rule: each is written only when the
            // column is configured and its trimmed value is non-empty.
            if (!string.IsNullOrEmpty(HrADDescriptionField))
            {
                if (!string.IsNullOrEmpty(row[HrADDescriptionField].ToString().Trim()))
                {
                    SetProperty(user, "description", row[HrADDescriptionField].ToString().Trim());
                }
            }

            //Office
            string HrADOfficeField = GetHrADOfficeField();
            LogToDB("HrADOfficeField:" + HrADOfficeField);
            if (!string.IsNullOrEmpty(HrADOfficeField))
            {
                if (!string.IsNullOrEmpty(row[HrADOfficeField].ToString().Trim()))
                {
                    SetProperty(user, "physicalDeliveryOfficeName", row[HrADOfficeField].ToString().Trim());
                }
            }

            //HrADWwwHomePageField
            string HrADWwwHomePageField = GetHrADWwwHomePageField();
            LogToDB("HrADWwwHomePageField:" + HrADWwwHomePageField);
            if (!string.IsNullOrEmpty(HrADWwwHomePageField))
            {
                if (!string.IsNullOrEmpty(row[HrADWwwHomePageField].ToString().Trim()))
                {
                    SetProperty(user, "wWWHomePage", row[HrADWwwHomePageField].ToString().Trim());
                }
            }

            //HrADHomePhoneField
            string HrADHomePhoneField = GetHrADHomePhoneField();
            LogToDB("HrADHomePhoneField:" + HrADHomePhoneField);
            if (!string.IsNullOrEmpty(HrADHomePhoneField))
            {
                if (!string.IsNullOrEmpty(row[HrADHomePhoneField].ToString().Trim()))
                {
                    SetProperty(user, "homePhone", row[HrADHomePhoneField].ToString().Trim());
                }
            }

            //HrADMobileField
            string HrADMobileField = GetHrADMobileField();
            LogToDB("HrADMobileField:" + HrADMobileField);
            if (!string.IsNullOrEmpty(HrADMobileField))
            {
                if (!string.IsNullOrEmpty(row[HrADMobileField].ToString().Trim()))
                {
                    SetProperty(user, "mobile", row[HrADMobileField].ToString().Trim());
                }
            }
        }

        /// <summary>
        /// 设置部门属性
        /// </summary>
        private static void SetDeptProperties(DataRowView row, DirectoryEntry dept)
        {
            // Four optional department columns map to description, st, l and street. Each is
            // written only when configured and non-empty after trimming.
            string orgDescField = GetHrADOrgDescField();
            if (!string.IsNullOrEmpty(orgDescField))
            {
                if (!string.IsNullOrEmpty(row[orgDescField].ToString().Trim()))
                {
                    SetProperty(dept, "description", row[orgDescField].ToString().Trim());
                    // Only the description is committed here; the other three stay staged until
                    // the caller's CommitChanges.
                    dept.CommitChanges();
                }
            }

            string orgStField = GetHrADOrgStField();
            if (!string.IsNullOrEmpty(orgStField))
            {
                if (!string.IsNullOrEmpty(row[orgStField].ToString().Trim()))
                {
                    SetProperty(dept, "St", row[orgStField].ToString().Trim());
                }
            }

            string orgLField = GetHrADOrgLField();
            if (!string.IsNullOrEmpty(orgLField))
            {
                if (!string.IsNullOrEmpty(row[orgLField].ToString().Trim()))
                {
                    SetProperty(dept, "L", row[orgLField].ToString().Trim());
                }
            }

            string orgStreetField = GetHrADOrgStreetField();
            if (!string.IsNullOrEmpty(orgStreetField))
            {
                if (!string.IsNullOrEmpty(row[orgStreetField].ToString().Trim()))
                {
                    SetProperty(dept, "Street", row[orgStreetField].ToString().Trim());
                }
            }
        }
        #endregion

        #region 初始化AD部门、员工ID字段及各种镜像字段设置

        /// <summary>
        /// 初始化AD部门、员工ID字段各种镜像字段设置
        /// </summary>
        private static void InitField()
        {
            // Clears five of the cached column names so they are read again. The description,
            // office, home page, home phone, mobile, telephone and organization field names are
            // not reset here.
            _adDeptIdField = null;
            _adEmpIdField = null;
            _hrADNameField = null;
            _hrADEnNameField = null;
            _hrADGuidField = null;
        }

        /// <summary>
        /// Name of the directory attribute that holds the department id, read lazily from
        /// WebLastUpdateLog.
        /// </summary>
        private static string _adDeptIdField = null;

        private static string GetADDeptIdField()
        {
            // Uses IsNullOrEmpty, so an empty configured value is queried again on every call. The
            // getters that test only for null keep an empty value once it is loaded.
            if (string.IsNullOrEmpty(_adDeptIdField))
            {
                THRDAL dal = new THRDAL();
                // The value comes from the first row the query returns, independent of the id
                // passed to UpdateDA.
                object val = dal.ExecuteScalar("Select Top 1 ADDeptIdField From WebLastUpdateLog");
                if (val != null)
                {
                    _adDeptIdField = val.ToString();
                }
            }
            return _adDeptIdField;
        }

        /// <summary>
        /// Name of the directory attribute that holds the employee id (A0188), with the same lazy
        /// load and empty-value rule as the department id field.
        /// </summary>
        private static string _adEmpIdField = null;

        private static string GetADEmpIdField()
        {
            if (string.IsNullOrEmpty(_adEmpIdField))
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 ADEmpIdField From WebLastUpdateLog");
                if (val != null)
                {
                    _adEmpIdField = val.ToString();
                }
            }
            return _adEmpIdField;
        }

        /// <summary>
        /// Maps an entry's schema class to the id attribute UpdateOU reads. Other classes get an
        /// empty name, so their entries are skipped.
        /// </summary>
        private static string GetADIdField(string schemaClassName)
        {
            if (schemaClassName == "organizationalUnit")
            {
                return GetADDeptIdField();
            }
            else if (schemaClassName == "user")
            {
                return GetADEmpIdField();
            }
            else
            {
                return string.Empty;
            }
        }
        private static string _hrADNameField = null;

        /// <summary>
        /// Column of a01 holding the person's name, used for the CN, displayName, sn and givenName.
        /// UpdateDA inserts it into the SELECT without a check, so it has to be configured.
        /// </summary>
        private static string GetHrADNameField()
        {
            if (string.IsNullOrEmpty(_hrADNameField))
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADNameField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADNameField = val.ToString();
                }
            }
            return _hrADNameField;
        }

        private static string _hrADEnNameField = null;

        private static string GetHrADEnNameField()
        {
            // Tests only for null, so an empty configured value is cached as empty and the
            // optional column is left out without further queries.
            if (_hrADEnNameField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADEnNameField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADEnNameField = val.ToString();
                }
            }
            return _hrADEnNameField;
        }

        /// <summary>
        /// Calls the getter to fill the cache, then returns the name plus a comma for the SELECT
        /// list, so "EnName" gives "EnName,". It returns an empty string when nothing is
        /// configured.
        /// </summary>
        private static string GetHrADEnNameFieldSql()
        {
            string str = GetHrADEnNameField();
            if (!string.IsNullOrEmpty(_hrADEnNameField))
            {
                return _hrADEnNameField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 that CreateIdForOU compares with the part of userPrincipalName before '@'.
        /// </summary>
        private static string _hrADGuidField = null;

        private static string GetHrADGuidField()
        {
            if (_hrADGuidField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADGuidField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADGuidField = val.ToString();
                }
            }
            return _hrADGuidField;
        }

        private static string GetHrADGuidFieldSql()
        {
            string str = GetHrADGuidField();
            if (!string.IsNullOrEmpty(_hrADGuidField))
            {
                return _hrADGuidField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to the user's description attribute.
        /// </summary>
        private static string _hrADDescriptionField = null;

        private static string GetHrADDescriptionField()
        {
            if (_hrADDescriptionField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADDescriptionField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADDescriptionField = val.ToString();
                }
            }
            return _hrADDescriptionField;
        }

        private static string GetHrADDescriptionFieldSql()
        {
            string str = GetHrADDescriptionField();
            if (!string.IsNullOrEmpty(_hrADDescriptionField))
            {
                return _hrADDescriptionField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to physicalDeliveryOfficeName.
        /// </summary>
        private static string _hrADOfficeField = null;

        private static string GetHrADOfficeField()
        {
            if (_hrADOfficeField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADOfficeField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADOfficeField = val.ToString();
                }
            }
            return _hrADOfficeField;
        }

        private static string GetHrADOfficeFieldSql()
        {
            string str = GetHrADOfficeField();
            if (!string.IsNullOrEmpty(_hrADOfficeField))
            {
                return _hrADOfficeField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to wWWHomePage.
        /// </summary>
        private static string _hrADWwwHomePageField = null;

        private static string GetHrADWwwHomePageField()
        {
            if (_hrADWwwHomePageField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADWwwHomePageField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADWwwHomePageField = val.ToString();
                }
            }
            return _hrADWwwHomePageField;
        }

        private static string GetHrADWwwHomePageFieldSql()
        {
            string str = GetHrADWwwHomePageField();
            if (!string.IsNullOrEmpty(_hrADWwwHomePageField))
            {
                return _hrADWwwHomePageField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to homePhone.
        /// </summary>
        private static string _hrADHomePhoneField = null;

        private static string GetHrADHomePhoneField()
        {
            if (_hrADHomePhoneField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADHomePhoneField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADHomePhoneField = val.ToString();
                }
            }
            return _hrADHomePhoneField;
        }

        private static string GetHrADHomePhoneFieldSql()
        {
            string str = GetHrADHomePhoneField();
            if (!string.IsNullOrEmpty(_hrADHomePhoneField))
            {
                return _hrADHomePhoneField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to mobile.
        /// </summary>
        private static string _hrADMobileField = null;

        private static string GetHrADMobileField()
        {
            if (_hrADMobileField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADMobileField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADMobileField = val.ToString();
                }
            }
            return _hrADMobileField;
        }

        private static string GetHrADMobileFieldSql()
        {
            string str = GetHrADMobileField();
            if (!string.IsNullOrEmpty(_hrADMobileField))
            {
                return _hrADMobileField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Column of a01 mirrored to telephoneNumber. Its setting lives in the WebLastUpdateLog
        /// column HrADTelNumberField, whose name is shorter than this field's.
        /// </summary>
        private static string _hrADTelephoneNumberField = null;

        private static string GetHrADTelephoneNumberField()
        {
            if (_hrADTelephoneNumberField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADTelNumberField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADTelephoneNumberField = val.ToString();
                }
            }
            return _hrADTelephoneNumberField;
        }


        /// <summary>
        /// Used by both UpdateDA and CreateIdForDA to add the telephone column to their a01 SELECT
        /// lists.
        /// </summary>
        private static string GetHrADTelephoneNumberFieldSql()
        {
            string str = GetHrADTelephoneNumberField();
            if (!string.IsNullOrEmpty(_hrADTelephoneNumberField))
            {
                return _hrADTelephoneNumberField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Department column mirrored to the OU's description; it is the first of the four optional
        /// department columns that SetDeptProperties writes.
        /// </summary>
        private static string _hrADOrgDescField = null;

        private static string GetHrADOrgDescField()
        {
            if (_hrADOrgDescField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADOrgDescField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADOrgDescField = val.ToString();
                }
            }
            return _hrADOrgDescField;
        }

        private static string GetHrADOrgDescFieldSql()
        {
            string str = GetHrADOrgDescField();
            if (!string.IsNullOrEmpty(_hrADOrgDescField))
            {
                return _hrADOrgDescField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Department column mirrored to the OU's st attribute.
        /// </summary>
        private static string _hrADOrgStField = null;

        private static string GetHrADOrgStField()
        {
            if (_hrADOrgStField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADOrgStField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADOrgStField = val.ToString();
                }
            }
            return _hrADOrgStField;
        }

        private static string GetHrADOrgStFieldSql()
        {
            string str = GetHrADOrgStField();
            if (!string.IsNullOrEmpty(_hrADOrgStField))
            {
                return _hrADOrgStField + ",";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Department column mirrored to the OU's l attribute.
        /// </summary>
        private static string _hrADOrgLField = null;

        private static string GetHrADOrgLField()
        {
            if (_hrADOrgLField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADOrgLField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADOrgLField = val.ToString();
                }
            }
            return _hrADOrgLField;
        }

        private static string GetHrADOrgLFieldSql()
        {
            string str = GetHrADOrgLField();
            if (!string.IsNullOrEmpty(_hrADOrgLField))
            {
                return _hrADOrgLField + ",";
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Department column mirrored to the OU's street attribute.
        /// </summary>
        private static string _hrADOrgStreetField = null;

        private static string GetHrADOrgStreetField()
        {
            if (_hrADOrgStreetField == null)
            {
                THRDAL dal = new THRDAL();
                object val = dal.ExecuteScalar("Select Top 1 HrADOrgStreetField From WebLastUpdateLog");
                if (val != null)
                {
                    _hrADOrgStreetField = val.ToString();
                }
            }
            return _hrADOrgStreetField;
        }

        private static string GetHrADOrgStreetFieldSql()
        {
            string str = GetHrADOrgStreetField();
            if (!string.IsNullOrEmpty(_hrADOrgStreetField))
            {
                return _hrADOrgStreetField + ",";
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion


        #region 更新AD Id值

        /// <summary>
        ///  根据参数表记录更新AD Id值
        /// </summary>
        public static string CreateIdForDA(int id)
        {

            UpdateMsg = string.Empty;
            InitField();
            // The Guid column is required because it is the only key CreateIdForOU matches users
            // by.
            if (string.IsNullOrEmpty(GetHrADGuidField()))
            {
                return "请先维护WebLastUpdateLog.HrADGuidField字段！";
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand();

            cmd.CommandText = "select * from WebLastUpdateLog where ID=@ID";

            cmd.Parameters.AddWithValue("@ID", id);
            DataTable mainTable = dal.ExecuteWithQuery(cmd).Tables[0];
            if (mainTable.Rows.Count == 0)
            {
                return "ID不存在！";
            }
            // The row's ADPath and account are used only for the entry below. Unlike UpdateDA,
            // this method leaves the static connection settings unchanged.
            string lastTime = mainTable.Rows[0]["UpdateTime"].ToString();
            string adPath = mainTable.Rows[0]["ADPath"].ToString();
            string adUser = mainTable.Rows[0]["UserName"].ToString();
            string adPassword = mainTable.Rows[0]["Password"].ToString();
            string deptCondition = mainTable.Rows[0]["DeptCondition"].ToString();
            string a01Condition = mainTable.Rows[0]["A01Condition"].ToString();
            string offLineA0191 = mainTable.Rows[0]["OffLineA0191"].ToString().Trim();

            // Only the root department rows are loaded; their view being non-empty keeps the
            // recursion in CreateIdForOU going.
            cmd.CommandText = "Select * From B01 Where ParentCode='ROOT'";
            cmd.Parameters.Clear();
            DataSet ds = dal.ExecuteWithQuery(cmd);
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            DataTable deptTable = ds.Tables[0];
            deptTable.DefaultView.RowFilter = "ParentCode='ROOT'";
            if (deptTable.DefaultView.Count == 0)
            {
                return "部门表不存在根部门！";
            }
            string rootDeptCode = deptTable.DefaultView[0]["Dept_Code"].ToString();

            // All a01 rows are loaded, not only changed ones; "1=1" lets A01Condition be appended
            // with AND.
            cmd.CommandText = "select A0188," + GetHrADNameField() + "," + GetHrADEnNameFieldSql() + GetHrADGuidFieldSql() + "Dept_Code,A0191,Deleted,OPDate,"
                + GetHrADTelephoneNumberFieldSql() + "Email,ADAccountName,ADPrincipalName,ADTitle,ADPassword from a01 where 1=1";
            if (!string.IsNullOrEmpty(a01Condition))
            {
                cmd.CommandText += " and (" + a01Condition + ")";
            }
            cmd.Parameters.Clear();
            ds = dal.ExecuteWithQuery(cmd);
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            DataTable a01Table = ds.Tables[0];

            if (deptTable.DefaultView.Count == 0 && a01Table.Rows.Count == 0)
                return "没有数据需要处理！";
            try
            {
                using (DirectoryEntry entry = new DirectoryEntry())
                {
                    entry.Path = adPath;
                    entry.Username = adUser;
                    entry.Password = adPassword;
                    // Starts at the domain entry, and CreateIdForOU walks every OU below it.
                    CreateIdForOU(null, entry, rootDeptCode, deptTable, a01Table, lastTime, offLineA0191);
                    return "根据Guid生成Id成功！";
                }
            }
            catch (Exception ex)
            {
                // Unlike UpdateDA, only the outer exception message is used, followed by "===" and
                // the step recorded in UpdateMsg.
                return ex.Message.Replace("\r\n", "") + "===" + UpdateMsg;
            }
        }

        /// <summary>
        /// 递归更新AD域中的组织机构的Id(部门、人员相对于sql数据库)
        /// </summary>
        /// <param name="root">A01记录中要更新HrADOrgDescField,HrADOrgStField,HrADOrgLField,HrADOrgStreetField描述所在的根OU</param>
        /// <param name="de">要更新OU节点</param>
        /// <param name="dept_Code">OU所在组织机构中的代码</param>
        /// <param name="deptTable">B01表记录集</param>
        /// <param name="a01Table">A01表记录集</param>
        /// <param name="lastTime">上次更新时间(暂不处理)</param>
        /// <param name="offLineA0191">离职人员的A0191值(暂不处理)</param>
        public static void CreateIdForOU(DirectoryEntry root, DirectoryEntry de, string dept_Code, DataTable deptTable, DataTable a01Table, string lastTime, string offLineA0191)
        {
            // Each call copies the whole current a01 view, so every OU level starts from the full
            // list, and a person matched in one OU can match again in another.
            List<DataRowView> a01ViewList = new List<DataRowView>();
            foreach (DataRowView dv in a01Table.DefaultView)
            {
                a01ViewList.Add(dv);
            }

            foreach (DirectoryEntry deSub in de.Children)
            {
                // Every child OU is walked while the views are non-empty, which holds once
                // CreateIdForDA has loaded the root department rows.
                if (deSub.SchemaClassName == "organizationalUnit")
                {
                    //最后，处理本结点
                    if (deptTable.DefaultView.Count > 0 || a01Table.DefaultView.Count > 0)
                    {
                        //递归子级
                        CreateIdForOU(root, deSub, "-1", deptTable, a01Table, lastTime, offLineA0191);
                    }
                }
                else if (deSub.SchemaClassName == "user")
                {
                    string pricipal = GetProperty(deSub, "userPrincipalName");
                    pricipal = pricipal.Split('@')[0];
                    int a01Index = -1;
                    for (int i = 0; i <= a01ViewList.Count - 1; i++)
                    {
                        if (a01ViewList[i][GetHrADGuidField()].ToString() == pricipal)
                        {
                            a01Index = i;
                        }
                    }
                    if (a01Index != -1)
                    {
                        //更新
                        UpdateMsg = "处理创建人员Id，A0188=" + a01ViewList[a01Index]["A0188"]?.ToString();
                        using (deSub)
                        {
                            // Writes A0188 into the employee id attribute so that UpdateOU can
                            // match this user from now on; the using block disposes deSub
                            // afterwards.
                            SetProperty(deSub, GetADEmpIdField(), a01ViewList[a01Index]["A0188"].ToString());
                            deSub.CommitChanges();
                        }
                        a01ViewList.RemoveAt(a01Index);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 更新AD Login
        /// </summary>
        public static bool Login2(string host, string username, string password)
        {
            try
            {
                string adPath = null;
                string accountName = null;
                string accountPassword = null;
                // Only the first settings row is read; it gives the directory path and the account
                // that searches for the user.
                string sql = "Select ADPath,UserName,PassWord From WebLastUpdateLog";
                using (THRDAL dal = new THRDAL())
                {
                    using (DbDataReader reader = dal.ExecuteReader(sql))
                    {
                        if (reader.Read())
                        {
                            adPath = reader["ADPath"].ToString();
                            accountName = reader["UserName"].ToString();
                            accountPassword = reader["PassWord"].ToString();
                        }
                    }
                }

                // Without a configured path there is no search base, so the check fails.
                if (string.IsNullOrEmpty(adPath)) { return false; }

                string searchDn = string.Empty;
                string[] adPathValues = adPath.Substring(adPath.LastIndexOf('/') + 1).Split(",");
                for (int i = adPathValues.Length - 1; i >= 0; i--)
                {
                    string value = adPathValues[i].Trim();
                    if (!value.ToUpper().StartsWith("DC=")) { break; }
                    if (searchDn.Length > 0) { searchDn = "," + searchDn; }
                    searchDn = value + searchDn;
                }

                int port = 389;
                Novell.Directory.Ldap.LdapConnectionOptions options = new Novell.Directory.Ldap.LdapConnectionOptions();
                if (adPath.StartsWith("LDAPS://", StringComparison.InvariantCultureIgnoreCase))
                {
                    port = 636;
                    options.UseSsl().ConfigureRemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None);
                }
                using (Novell.Directory.Ldap.LdapConnection conn = new Novell.Directory.Ldap.LdapConnection(options))
                {
                    // The server is the host argument, not the host in ADPath, and the admin bind
                    // must succeed before the search can run.
                    conn.Connect(host, port);
                    conn.Bind(accountName, accountPassword);

                    // Searches the subtree below the DC base for the escaped login name and loads
                    // only sAMAccountName.
                    Novell.Directory.Ldap.ILdapSearchResults results = conn.Search(searchDn, Novell.Directory.Ldap.LdapConnection.ScopeSub, "(sAMAccountName=" + EscapeLdapFilterValue(username) + ")", new string[] { "sAMAccountName" }, false);
                    string userDn = null;
                    while (results.HasMore())
                    {
                        Novell.Directory.Ldap.LdapEntry user = results.Next();
                        Novell.Directory.Ldap.LdapAttribute user_dn = user.GetAttribute("sAMAccountName");
                        // The search filter may return more than one entry, so only an exact
                        // match on the returned sAMAccountName is accepted, ignoring case as the
                        // directory does.
                        if (user_dn != null && string.Equals(user_dn.StringValue, username, StringComparison.OrdinalIgnoreCase))
                        {
                            userDn = user.Dn;
                            break;
                        }
                    }
                    // An empty password is refused before the user bind, since an LDAP simple bind
                    // with a DN and an empty password can succeed without any password check.
                    if (string.IsNullOrWhiteSpace(userDn) || string.IsNullOrEmpty(password))
                    {
                        return false;
                    }
                    // This bind is the password check: a wrong password throws LdapException,
                    // which is caught below and turned into false.
                    conn.Bind(userDn, password);
                    conn.Disconnect();

                    return true;
                }
            }
            catch (Novell.Directory.Ldap.LdapException ex)
            {
                // Every failure, LDAP or other, is logged and reported as false.
                TelleLia.HrLog.HrLogClass.WriteLog(ex.Message, "AD错误:");
                return false;
            }
            catch (Exception ex)
            {
                TelleLia.HrLog.HrLogClass.WriteLog(ex.Message, "AD错误:");
                return false;
            }
        }


        /// <summary>
        /// 用户登录（通过帐户名）
        /// </summary>
        /// <param name="adPath">AD服务器名称</param>
        /// <param name="accountName">域管理员名</param>
        /// <param name="password">域管理员密码</param>
        public static bool Login1(string adPath, string accountName, string password)
        {
            // Overwrites the static settings with the given account, so later calls in the process
            // bind as that account too. The result is true when the account can bind to adPath and
            // find its own sAMAccountName, because a failed bind makes the lookup return null.
            ADPath = adPath;
            ADUser = accountName;
            ADPassword = password;
            return LoginByAccountAndPassword(accountName, password) == LoginResult.LOGIN_USER_OK;
        }

        /// <summary>
        /// 用户登录（通过帐户名）
        /// </summary>
        public static LoginResult LoginByAccountAndPassword(string sAMAccountName, string password)
        {
            DirectoryEntry user = null;
            try
            {

                // The lookup runs with the static ADUser and ADPassword, which Login1 sets just
                // before. A found account gives LOGIN_USER_OK, and a miss or any exception gives
                // LOGIN_USER_DOESNT_EXIST.
                user = GetDirectoryEntryByAccount(sAMAccountName);

                if (user != null)
                {
                    
                        return LoginResult.LOGIN_USER_OK;
                    
                }
                else
                    return LoginResult.LOGIN_USER_DOESNT_EXIST;
            }
            catch (Exception)
            {
                return LoginResult.LOGIN_USER_DOESNT_EXIST;
            }
            finally
            {
                // The found entry only serves as a presence test, so it is disposed in every case.
                if (user != null)
                {
                    user.Dispose();
                }
            }
        }
    }
}
