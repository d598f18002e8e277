/*
 * Holds e-signature settings and loads them from the ESignParas table row whose ParaName is '默认',
 * going through the cache named BLL-ESP under key "1". Get hands that cache a loader that builds
 * the object from the database, and ClearDictionary clears the same cache. Connection values and
 * flags come from table columns, while every API path is a fixed string set in the loader. Columns
 * for the two automatic-signing platforms are read only when the result set contains them, so a
 * table without them still loads and those properties keep their defaults.
 */
using TelleLia.Caching;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace TelleLia.ThirdPart
{
    /// <summary>
    /// 电子合同签署参数
    /// </summary>
    public class ESignParas
    {
        /// <summary>
        /// 使用哪一家公司电子签
        /// </summary>
        public string ESignApp { get; set; }
        /// <summary>
        /// 是为电子签约 
        /// </summary>
        public bool EnableESign { get; set; }

        /// <summary>
        /// 请求的URL
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// appId
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 应用程序密钥
        /// </summary>
        public string AppKey { get; set; }
        /// <summary>
        /// 平台账户
        /// </summary>
        public string PsnAccount { get; set; }
        /// <summary>
        /// 企业注册服务API用法
        /// </summary>
        public string RegisterCompanyApiUrl { get; set; }
        /// <summary>
        /// 企业认证服务API用法
        /// </summary>
        public string VerifyCompanyApiUrl { get; set; }

        #region 文件类
        /// <summary>
        /// 模板填充服务API用法
        /// </summary>
        public string GenerateContractApiUrl { get; set; }
        #endregion

        #region 签署流程类
        /// <summary>
        /// 文件签署API用法
        /// </summary>
        public string SignContractApiUrl { get; set; }
        /// <summary>
        /// 观看签署流程API用法
        /// </summary>
        public string SignContractViewApiUrl { get; set; }
        /// <summary>
        /// 签署流程签署API用法
        /// </summary>
        public string SignContractSignApiUrl { get; set; }
        /// <summary>
        /// 文件下载API用法
        /// </summary>
        public string FileDownloadUrl { get; set; }
        #endregion
        /// <summary>
        /// 个人注册服务API用法
        /// </summary>
        public string RegisterUserApiUrl { get; set; }
        /// <summary>
        /// 个人认证服务API用法
        /// </summary>
        public string VerifyUserApiUrl { get; set; }

        /// <summary>
        /// 合同签名服务API地址
        /// </summary>
        public string HcmPCUrl { get; set; }

        #region LQYS自动化签署
        /// <summary>
        /// 自动化签署平台域名
        /// </summary>
        public string LQYSBaseServiceUrl { get; set; }
        /// <summary>
        /// 自动化签署平台AppToken
        /// </summary>
        public string LQYSAppToken { get; set; }
        /// <summary>
        /// 自动化签署平台AppSecret
        /// </summary>
        public string LQYSAppSecret { get; set; }
        /// <summary>
        /// 启用自动化合同签署
        /// </summary>
        public bool LQYSEnableAutoSign { get; set; }
        /// <summary>
        /// 自动化合同签署运行间隔，单位毫秒
        /// </summary>
        public int LQYSInterval { get; set; } = 60 * 60 * 1000;
        #endregion
        #region QYS自动化签署
        /// <summary>
        /// 自动化签署平台域名
        /// </summary>
        public string QYSBaseServiceUrl { get; set; }
        /// <summary>
        /// 自动化签署平台AppToken
        /// </summary>
        public string QYSAppToken { get; set; }
        /// <summary>
        /// 自动化签署平台AppSecret
        /// </summary>
        public string QYSAppSecret { get; set; }
        /// <summary>
        /// 启用自动化合同签署
        /// </summary>
        public bool QYSEnableAutoSign { get; set; }
        /// <summary>
        /// 自动化合同签署运行间隔，单位毫秒
        /// </summary>
        public int QYSInterval { get; set; } = 60 * 60 * 1000;
        /// <summary>
        /// 回调地址密钥
        /// </summary>
        public string QYSAppCallBackSecret { get; set; }
        #endregion
        /// <summary>
        /// The constructor is private, so code outside this class obtains instances only through
        /// Get.
        /// </summary>
        private ESignParas()
        {
        }
        /// <summary>
        /// Empties the whole BLL-ESP cache, not just key "1", so any other entries stored there are
        /// removed too.
        /// </summary>
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-ESP").Clear();
        }
        public static ESignParas Get()
        {
            // The lambda is the loader that the cache is given for key "1"; it opens its own
            // data-access object and disposes it when the query is done.
            return CacheFactory.GetCacheManager().GetCache("BLL-ESP").Get("1", () =>
            {
                ESignParas model = new ESignParas();
                // Only the first matching row is used; if several rows share this ParaName, the
                // others are ignored.
                string sql = "Select * From ESignParas Where ParaName='默认'";
                using (var dal = new MyHRDAL.THRDAL())
                {
                    var ds = dal.ExecuteWithQuery(sql);
                    // When the query returns null or no rows, the loader returns a model whose
                    // strings are null, whose flags are false and whose intervals keep their
                    // initialiser value of 3,600,000 ms.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        var row = ds.Tables[0].Rows[0];
                        // ESignApp is optional: without the column the property stays null.
                        if (ds.Tables[0].Columns.Contains("ESignApp"))
                        {
                            model.ESignApp = row["ESignApp"].ToString();
                        }

                        // A NULL column gives false, and so does any value other than 1; for
                        // example, 2 yields false.
                        model.EnableESign = !Convert.IsDBNull(row["EnableESign"]) && Convert.ToInt32(row["EnableESign"]) == 1;
                        // Url, AppId, AppKey, PsnAccount and HcmPCUrl are read without a
                        // Columns.Contains check, so these columns must exist or the indexer
                        // throws; a NULL in them becomes an empty string through DBNull.ToString.
                        model.Url = row["Url"].ToString();
                        model.AppId = row["AppId"].ToString();
                        model.AppKey = row["AppKey"].ToString();
                        model.PsnAccount = row["PsnAccount"].ToString();
                        // These API paths are constants rather than table columns, so changing an
                        // endpoint means changing this code.
                        model.RegisterCompanyApiUrl = "/v1/organizations/createByThirdPartyUserId";
                        model.VerifyCompanyApiUrl = "/v3/org-auth-url";
                        model.GenerateContractApiUrl = "/v1/files/createByTemplate";
                        model.SignContractApiUrl = "/v3/sign-flow/create-by-file";
                        // The view and sign entries hold the same path, and both keep the
                        // {signFlowId} placeholder as literal text for the caller to fill in.
                        model.SignContractViewApiUrl = "/v3/sign-flow/{signFlowId}/sign-url";
                        model.SignContractSignApiUrl = "/v3/sign-flow/{signFlowId}/sign-url";
                        model.FileDownloadUrl = "/v3/sign-flow/{signFlowId}/file-download-url";
                        model.RegisterUserApiUrl = "/v1/accounts/createByThirdPartyUserId";
                        model.VerifyUserApiUrl = "/v3/psn-auth-url";
                        model.HcmPCUrl = row["HcmPCUrl"].ToString();
                        if (ds.Tables[0].Columns.Contains("LQYSBaseServiceUrl"))
                        {
                            model.LQYSBaseServiceUrl = row["LQYSBaseServiceUrl"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("LQYSAppToken"))
                        {
                            model.LQYSAppToken = row["LQYSAppToken"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("LQYSAppSecret"))
                        {
                            model.LQYSAppSecret = row["LQYSAppSecret"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("LQYSEnableAutoSign"))
                        {
                            // Same rule as EnableESign: true only for a non-NULL value equal to 1.
                            model.LQYSEnableAutoSign = !Convert.IsDBNull(row["LQYSEnableAutoSign"]) && Convert.ToInt32(row["LQYSEnableAutoSign"]) == 1;
                        }
                        if (ds.Tables[0].Columns.Contains("LQYSInterval"))
                        {
                            // The column holds seconds and is scaled to milliseconds; for example,
                            // 1800 becomes 1,800,000 ms, and NULL falls back to 3,600,000 ms (one
                            // hour).
                            model.LQYSInterval = Convert.IsDBNull(row["LQYSInterval"]) ? 60 * 60 * 1000 : Convert.ToInt32(row["LQYSInterval"]) * 1000;
                        }
                        if (ds.Tables[0].Columns.Contains("QYSBaseServiceUrl"))
                        {
                            model.QYSBaseServiceUrl = row["QYSBaseServiceUrl"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("QYSAppToken"))
                        {
                            model.QYSAppToken = row["QYSAppToken"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("QYSAppSecret"))
                        {
                            model.QYSAppSecret = row["QYSAppSecret"].ToString();
                        }
                        if (ds.Tables[0].Columns.Contains("QYSEnableAutoSign"))
                        {
                            model.QYSEnableAutoSign = !Convert.IsDBNull(row["QYSEnableAutoSign"]) && Convert.ToInt32(row["QYSEnableAutoSign"]) == 1;
                        }
                        if (ds.Tables[0].Columns.Contains("QYSInterval"))
                        {
                            // Uses the same seconds-to-milliseconds rule as LQYSInterval; for
                            // example, 300 in the table gives 300,000.
                            model.QYSInterval = Convert.IsDBNull(row["QYSInterval"]) ? 60 * 60 * 1000 : Convert.ToInt32(row["QYSInterval"]) * 1000;
                        }
                        if (ds.Tables[0].Columns.Contains("QYSAppCallBackSecret"))
                        {
                            model.QYSAppCallBackSecret = row["QYSAppCallBackSecret"].ToString();
                        }
                    }
                }
                // The model is returned even when no row matched, so callers receive an object
                // rather than null.
                return model;
            }
            );
        }



    }


}
