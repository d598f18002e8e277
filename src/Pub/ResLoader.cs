/*
 * Builds language-specific image paths and looks up localized strings for one fixed language,
 * "zh-cn", which both constructors set whatever arguments are passed. String lookups are delegated
 * to WebLangDetail.GetWebLang.
 */
namespace TelleLia.Pub
{
    /// <summary>
    /// 资源加载器，用于加载多语言包
    /// </summary>
    public class ResLoader
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="p"></param>
        public ResLoader(object p)
        {
            this.StrLange = "zh-cn";        
        }

        public ResLoader(object p, string resMode, string sFile) : this(p)
        {
          
        }
        private readonly string StrLange;
        /// <summary>
        /// 图片自动切换多国语言
        /// </summary>
        /// <param name="strSrc">原始图片路径 例如：Images/function.gif</param>
        /// <returns>自动支持多国的图片路径 例如：Images/function.en-us.gif</returns>
        public string GetImgName(string strSrc)
        {
            string strNewSrc = strSrc.ToLower().Trim();
            int nEnd = strNewSrc.LastIndexOf(".gif");
            // "Images/Function.GIF" lowercases to "images/function.gif" and becomes
            // "images/function.zh-cn.gif". A path without ".gif" makes LastIndexOf return -1, and
            // Substring then throws ArgumentOutOfRangeException.
            return (strNewSrc.Substring(0, nEnd) + "." + this.StrLange + ".gif");
        }
        /// <summary>
        /// 获取多语言字符串,通过Key查找语言包
        /// </summary>
        /// <param name="sName">关键字</param>
        public string GetLangString(string sName)
        {
            return WebLangDetail.GetWebLang(sName, this.StrLange);
        }
    }
}
