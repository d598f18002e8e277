/*
 * Reads the service configuration row from the ServiceParas table into one ServiceParas object and
 * hands it out through a cache named "BLL-SP" under the fixed key "1". Get gives the cache a
 * delegate that opens a database link, runs the query, copies each column into the matching
 * property and then fills in two login fallbacks. ClearDictionary empties that same named cache.
 * The private constructor means instances are created only inside that delegate. Most columns are
 * read only when the result contains them, so a table lacking optional columns still loads, with
 * those properties left at their defaults.
 */
using System;
using System.Data;
using TelleLia.Caching;
using MyHRDAL;

namespace TelleLia.Pub
{
    /// <summary>
    /// Holds the switches, endpoints and credentials of the external services as plain properties.
    /// Every property has a public setter, so the values can be changed after Get returns them.
    /// </summary>
    public class ServiceParas
    {
        /// <summary>
        /// These five flags are read without a column check, so the query result must contain their
        /// columns. Each flag is true only when the cell's text is exactly "1".
        /// </summary>
        public bool EnableCalService { get; set; }
        public bool EnableRptService { get; set; }
        public bool EnableAttService { get; set; }
        public bool EnableMailService { get; set; }
        public bool EnableSmsService { get; set; }

        /// <summary>
        /// From here on, each property is set only when its column appears in the query result. An
        /// absent column leaves the type's default: false, null or 0.
        /// </summary>
        public bool EnableRyTransEnableTimeService { get; set; }
        public bool DisableRyTransEnableTime { get; set; }

        /// <summary>
        /// Both are read without a column check. Get then replaces an empty or null value with a
        /// fixed fallback, so after Get neither is null or empty.
        /// </summary>
        public string LoginUserName { get; set; }
        public string LoginPassword { get; set; }

        /// <summary>
        /// Each service group below pairs an Enable flag with the endpoint and credential strings
        /// it needs. The flag and its strings are read independently, so a flag can be true while
        /// its URL is still null.
        /// </summary>
        public bool EnableGarlaNoMessage { get; set; }
        public string GarlaNoMessageTopic { get; set; }
        public string GarlaNoMessageUrl { get; set; }
        public string GarlaNoMessageGroup { get; set; }

        public bool EnableGarlaNoJX { get; set; }
        public string GarlaNoJXUrl { get; set; }
        public string GarlaNoJXClientId { get; set; }
        public string GarlaNoJXClientSecret { get; set; }

        public bool EnableGarlaNoTask { get; set; }
        /// <summary>
        /// Holds milliseconds once loaded. Get multiplies the stored seconds by 1000 and uses
        /// 300000 when the cell is DBNull. The value stays 0 when the column is missing.
        /// </summary>
        public int GarlaNoTaskInterval { get; set; }
        public string GarlaNoTaskUrl { get; set; }
        public string GarlaNoTaskClientId { get; set; }
        public string GarlaNoTaskClientSecret { get; set; }

        public bool EnableFSMsg { get; set; }
        public string FSMsgUrl { get; set; }
        public string FSMsgAppToken { get; set; }
        public string FSMsgAppId { get; set; }
        public string FSMsgAppSecret { get; set; }

        public bool EnableFSUserId { get; set; }
        public string FSUserIdUrl { get; set; }
        public string FSUserIdAppId { get; set; }
        public string FSUserIdAppSecret { get; set; }

        public bool EnableBranoriaService { get; set; }
        public string BranoriaUrl { get; set; }
        public string BranoriaApiToken { get; set; }

        public bool EnableQiDaService { get; set; }
        public string QiDaUrl { get; set; }
        public string QiDaAppId { get; set; }
        public string QiDaAppSecret { get; set; }
        public string QiDaUId { get; set; }

        public bool EnableAlnovelService { get; set; }
        public string AlnovelUrl { get; set; }
        public string AlnovelUserName { get; set; }
        public string AlnovelPassWord { get; set; }
        /// <summary>
        /// Kept as the raw column text; this class does not parse it.
        /// </summary>
        public string AlnovelRunTimes { get; set; }
        
        public bool EnableICCMenJinService { get; set; }
        public string ICCMenJinUrl { get; set; }
        public string ICCMenJinUserName { get; set; }
        public string ICCMenJinPassWord { get; set; }
        public string ICCMenJinClientId { get; set; }
        public string ICCMenJinClientSecret { get; set; }
        public string ICCMenJinService { get; set; }
        /// <summary>
        /// Both are kept as raw column text, and no date or number parsing happens here.
        /// </summary>
        public string ICCMenJinBeginTime { get; set; }
        public string ICCMenJinCardTimes { get; set; }

        public bool EnableSyncDataService { get; set; }
        public string SyncDataWMSUrl { get; set; }
        public string SyncDataMESUrl { get; set; }

        /// <summary>
        /// This group has no enable flag of its own. Each value is set whenever its column exists.
        /// </summary>
        public string SelvoLiaUrl { get; set; }
        public string SelvoLiaEncryptUrl { get; set; }
        public string SelvoLiaEncryptType { get; set; }
        public string SelvoLiaEncryptSysName { get; set; }

        public bool EnableLFddService { get; set; }
        public string LFddUrl { get; set; }
        public string LFddAppId { get; set; }
        public string LFddAppKey { get; set; }
        public string LFddVerifyNotifyUrl { get; set; }
        public string LFddAutoSignNotifyUrl { get; set; }
        public string LFddManualSignNotifyUrl { get; set; }

        public string BradeBexUrl { get; set; }
        public string BradeBexUserName { get; set; }
        public string BradeBexPassWord { get; set; }

        public bool EnableRenromexGroupTask { get; set; }
        public string RenromexGroupAddTaskUrl { get; set; }
        public string RenromexGroupDelTaskUrl { get; set; }
        public string RenromexGroupTaskToken { get; set; }
        /// <summary>
        /// Holds milliseconds, derived in Get by the same rule as GarlaNoTaskInterval.
        /// </summary>
        public int RenromexGroupTaskInterval { get; set; }

        /// <summary>
        /// Default Singleton Constructor.
        /// </summary>
        private ServiceParas() { }
        
        /// <summary>Clears the cached service parameters</summary>
        public static void ClearDictionary()
        {
            // Empties the whole named cache rather than removing only key "1", so any other entry
            // stored under CacheName is removed as well.
            TelleLia.Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Clear();
        }

        /// <summary>
        /// Shared by Get and ClearDictionary. Both must use the same name, or clearing will not
        /// reach the entry that Get reads.
        /// </summary>
        private static readonly string CacheName = "BLL-SP";
        
        /// <summary>
        /// Returns the configuration entry that the cache holds under key "1". The delegate passed
        /// here builds that entry from the database: it queries, maps the first row, applies the
        /// login fallbacks and returns the finished object.
        /// </summary>
        public static ServiceParas Get()
        {
            // The key is the constant "1", so every call asks the cache for the same entry. The
            // lambda holds all of the loading work.
            return TelleLia.Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("1", () =>
            {
                // Starts with every flag false, every string null and both intervals 0. If no row
                // matches, these defaults survive except for the two login fallbacks.
                ServiceParas item = new ServiceParas();
                // Selects all columns of the rows whose ParaName equals the literal in the query.
                // SELECT * is what lets the Columns.Contains checks below detect which optional
                // columns the table has.
                string sql = "Select * From ServiceParas Where ParaName='默认'";


                // The using block disposes the link when the delegate leaves it, including when a
                // read or a conversion below throws.
                using (THRDAL DbLink = new THRDAL())
                {
                    // Only the first table of the result is read.
                    DataSet dt = DbLink.ExecuteWithQuery(sql);
                    // With zero rows every mapping is skipped. The login fallbacks below still
                    // run, because they sit outside this block.
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is mapped and any further matching rows are ignored.
                        // The query has no ORDER BY, so which row comes first depends on the
                        // database.
                        DataRow dr = dt.Tables[0].Rows[0];
                        // DBNull.ToString() returns an empty string, so a null cell gives "" here.
                        // The IsNullOrEmpty checks at the end then replace it.
                        item.LoginUserName = dr["LoginUserName"].ToString();
                        item.LoginPassword = dr["LoginPassword"].ToString();
                        // A cell holding 1 gives true, while 0, DBNull (empty text) or any other
                        // text gives false. These five columns are not guarded, so if one is
                        // missing the DataRow indexer throws an ArgumentException and the load
                        // fails.
                        item.EnableCalService = dr["EnableCalService"].ToString() == "1" ? true : false;
                        item.EnableRptService = dr["EnableRptService"].ToString() == "1" ? true : false;
                        item.EnableAttService = dr["EnableAttService"].ToString() == "1" ? true : false;
                        item.EnableMailService = dr["EnableMailService"].ToString() == "1" ? true : false;
                        item.EnableSmsService = dr["EnableSmsService"].ToString() == "1" ? true : false;

                        // Every guarded read follows one pattern: confirm the column exists in the
                        // result, then convert the cell. This keeps Get working against tables
                        // that lack the column.
                        if (dt.Tables[0].Columns.Contains("EnableRyTransEnableTimeService"))
                        { 
                            item.EnableRyTransEnableTimeService = dr["EnableRyTransEnableTimeService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("DisableRyTransEnableTime"))
                        {
                            item.DisableRyTransEnableTime = dr["DisableRyTransEnableTime"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("EnableGarlaNoMessage"))
                        {
                            item.EnableGarlaNoMessage = dr["EnableGarlaNoMessage"].ToString() == "1" ? true : false;
                        }

                        // A string property gets the cell's text. A present but DBNull cell gives
                        // an empty string, while an absent column leaves null, so callers may see
                        // either value for a setting that is not configured.
                        if (dt.Tables[0].Columns.Contains("GarlaNoMessageTopic"))
                        {
                            item.GarlaNoMessageTopic = dr["GarlaNoMessageTopic"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("GarlaNoMessageUrl"))
                        {
                            item.GarlaNoMessageUrl = dr["GarlaNoMessageUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoMessageGroup"))
                        {
                            item.GarlaNoMessageGroup = dr["GarlaNoMessageGroup"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableGarlaNoJX"))
                        {
                            item.EnableGarlaNoJX = dr["EnableGarlaNoJX"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoJXUrl"))
                        {
                            item.GarlaNoJXUrl = dr["GarlaNoJXUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoJXClientId"))
                        {
                            item.GarlaNoJXClientId = dr["GarlaNoJXClientId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoJXClientSecret"))
                        {
                            item.GarlaNoJXClientSecret = dr["GarlaNoJXClientSecret"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableGarlaNoTask"))
                        {
                            item.EnableGarlaNoTask = dr["EnableGarlaNoTask"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoTaskInterval"))
                        {
                            // A stored 30 becomes 1000 * 30 = 30000 ms, and a DBNull cell becomes
                            // 5 * 60 * 1000 = 300000 ms. Convert.ToInt32 throws on text that is
                            // not a number, which aborts the whole load. Stored values above
                            // 2147483 push the product past the Int32 range.
                            item.GarlaNoTaskInterval = Convert.IsDBNull(dr["GarlaNoTaskInterval"]) ? (5 * 60 * 1000) : (1000 * Convert.ToInt32(dr["GarlaNoTaskInterval"]));
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoTaskUrl"))
                        {
                            item.GarlaNoTaskUrl = dr["GarlaNoTaskUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoTaskClientId"))
                        {
                            item.GarlaNoTaskClientId = dr["GarlaNoTaskClientId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("GarlaNoTaskClientSecret"))
                        {
                            item.GarlaNoTaskClientSecret = dr["GarlaNoTaskClientSecret"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableFSMsg"))
                        {
                            item.EnableFSMsg = dr["EnableFSMsg"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("FSMsgUrl"))
                        {
                            item.FSMsgUrl = dr["FSMsgUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("FSMsgAppToken"))
                        {
                            item.FSMsgAppToken = dr["FSMsgAppToken"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("FSMsgAppId"))
                        {
                            item.FSMsgAppId = dr["FSMsgAppId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("FSMsgAppSecret"))
                        {
                            item.FSMsgAppSecret = dr["FSMsgAppSecret"].ToString();
                        }


                        if (dt.Tables[0].Columns.Contains("EnableFSUserId"))
                        {
                            item.EnableFSUserId = dr["EnableFSUserId"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("FSUserIdUrl"))
                        {
                            item.FSUserIdUrl = dr["FSUserIdUrl"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("FSUserIdAppId"))
                        {
                            item.FSUserIdAppId = dr["FSUserIdAppId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("FSUserIdAppSecret"))
                        {
                            item.FSUserIdAppSecret = dr["FSUserIdAppSecret"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableBranoriaService"))
                        {
                            item.EnableBranoriaService = dr["EnableBranoriaService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("BranoriaUrl"))
                        {
                            item.BranoriaUrl = dr["BranoriaUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("BranoriaApiToken"))
                        {
                            item.BranoriaApiToken = dr["BranoriaApiToken"].ToString();
                        }
                      
                        if (dt.Tables[0].Columns.Contains("EnableQiDaService"))
                        {
                            item.EnableQiDaService = dr["EnableQiDaService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("QiDaUrl"))
                        {
                            item.QiDaUrl = dr["QiDaUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("QiDaAppId"))
                        {
                            item.QiDaAppId = dr["QiDaAppId"].ToString();
                        }                      
                        if (dt.Tables[0].Columns.Contains("QiDaAppSecret"))
                        {
                            item.QiDaAppSecret = dr["QiDaAppSecret"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("QiDaUId"))
                        {
                            item.QiDaUId = dr["QiDaUId"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableAlnovelService"))
                        {
                            item.EnableAlnovelService = dr["EnableAlnovelService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("AlnovelUrl"))
                        {
                            item.AlnovelUrl = dr["AlnovelUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("AlnovelUserName"))
                        {
                            item.AlnovelUserName = dr["AlnovelUserName"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("AlnovelPassWord"))
                        {
                            item.AlnovelPassWord = dr["AlnovelPassWord"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("AlnovelRunTimes"))
                        {
                            item.AlnovelRunTimes = dr["AlnovelRunTimes"].ToString();
                        }
                        // All nine ICCMenJin values, including the begin time and card times, are
                        // copied as text. None is parsed or validated here.
                        if (dt.Tables[0].Columns.Contains("EnableICCMenJinService"))
                        {
                            item.EnableICCMenJinService = dr["EnableICCMenJinService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinUrl"))
                        {
                            item.ICCMenJinUrl = dr["ICCMenJinUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinUserName"))
                        {
                            item.ICCMenJinUserName = dr["ICCMenJinUserName"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinPassWord"))
                        {
                            item.ICCMenJinPassWord = dr["ICCMenJinPassWord"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinClientId"))
                        {
                            item.ICCMenJinClientId = dr["ICCMenJinClientId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinClientSecret"))
                        {
                            item.ICCMenJinClientSecret = dr["ICCMenJinClientSecret"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinService"))
                        {
                            item.ICCMenJinService = dr["ICCMenJinService"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinBeginTime"))
                        {
                            item.ICCMenJinBeginTime = dr["ICCMenJinBeginTime"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("ICCMenJinCardTimes"))
                        {
                            item.ICCMenJinCardTimes = dr["ICCMenJinCardTimes"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableSyncDataService"))
                        {
                            item.EnableSyncDataService = dr["EnableSyncDataService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("SyncDataWMSUrl"))
                        {
                            item.SyncDataWMSUrl = dr["SyncDataWMSUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("SyncDataMESUrl"))
                        {
                            item.SyncDataMESUrl = dr["SyncDataMESUrl"].ToString();
                        }

                        // The three notify URLs are copied as text like the other values. This
                        // method does not check that they are well formed.
                        if (dt.Tables[0].Columns.Contains("EnableLFddService"))
                        {
                            item.EnableLFddService = dr["EnableLFddService"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("LFddUrl"))
                        {
                            item.LFddUrl = dr["LFddUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("LFddAppId"))
                        {
                            item.LFddAppId = dr["LFddAppId"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("LFddAppKey"))
                        {
                            item.LFddAppKey = dr["LFddAppKey"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("LFddVerifyNotifyUrl"))
                        {
                            item.LFddVerifyNotifyUrl = dr["LFddVerifyNotifyUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("LFddAutoSignNotifyUrl"))
                        {
                            item.LFddAutoSignNotifyUrl = dr["LFddAutoSignNotifyUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("LFddManualSignNotifyUrl"))
                        {
                            item.LFddManualSignNotifyUrl = dr["LFddManualSignNotifyUrl"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("SelvoLiaUrl"))
                        {
                            item.SelvoLiaUrl = dr["SelvoLiaUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("SelvoLiaEncryptUrl"))
                        {
                            item.SelvoLiaEncryptUrl = dr["SelvoLiaEncryptUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("SelvoLiaEncryptType"))
                        {
                            item.SelvoLiaEncryptType = dr["SelvoLiaEncryptType"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("SelvoLiaEncryptSysName"))
                        {
                            item.SelvoLiaEncryptSysName = dr["SelvoLiaEncryptSysName"].ToString();
                        }

                        // The column names use the EKP prefix while the properties use BradeBex, so
                        // renaming either side breaks this mapping without any error.
                        if (dt.Tables[0].Columns.Contains("EKPUrl"))
                        {
                            item.BradeBexUrl = dr["EKPUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("EKPUserName"))
                        {
                            item.BradeBexUserName = dr["EKPUserName"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("EKPPassWord"))
                        {
                            item.BradeBexPassWord = dr["EKPPassWord"].ToString();
                        }

                        if (dt.Tables[0].Columns.Contains("EnableRenromexGroupTask"))
                        {
                            item.EnableRenromexGroupTask = dr["EnableRenromexGroupTask"].ToString() == "1" ? true : false;
                        }
                        if (dt.Tables[0].Columns.Contains("RenromexGroupAddTaskUrl"))
                        {
                            item.RenromexGroupAddTaskUrl = dr["RenromexGroupAddTaskUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("RenromexGroupDelTaskUrl"))
                        {
                            item.RenromexGroupDelTaskUrl = dr["RenromexGroupDelTaskUrl"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("RenromexGroupTaskToken"))
                        {
                            item.RenromexGroupTaskToken = dr["RenromexGroupTaskToken"].ToString();
                        }
                        if (dt.Tables[0].Columns.Contains("RenromexGroupTaskInterval"))
                        {
                            // Uses the same rule as GarlaNoTaskInterval: DBNull gives 300000 ms,
                            // and a stored value in seconds is multiplied by 1000. If the column
                            // does not exist, the property stays 0, not 300000.
                            item.RenromexGroupTaskInterval = Convert.IsDBNull(dr["RenromexGroupTaskInterval"]) ? (5 * 60 * 1000) : (1000 * Convert.ToInt32(dr["RenromexGroupTaskInterval"]));
                        }
                    }

                    // Runs whether or not a row was found, so a missing row or an empty user name
                    // both end with "Admin".
                    if (string.IsNullOrEmpty(item.LoginUserName))
                    {
                        item.LoginUserName = "Admin";
                    }
                    // The password follows the same rule: a null or empty value is replaced by the
                    // fixed literal, so callers never receive an empty password from Get.
                    if (string.IsNullOrEmpty(item.LoginPassword))
                    {
                        item.LoginPassword = "DEFAULT_PASSWORD_PLACEHOLDER";
                    }
                }
                // Returned from inside the delegate after the using block has disposed the link.
                // The object holds only flags, numbers and strings copied out of the row, so it
                // does not depend on the disposed link or on the DataSet.
                return item;
            });

        }
    }
}
