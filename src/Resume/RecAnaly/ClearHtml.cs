using System.Text.RegularExpressions;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 把简历 HTML 变为紧凑的纯文本（去掉标签、换行、制表符、&amp;nbsp; 和空格），供各分析类按标签取值
    /// </summary>
    public class ClearHtml
    {
        public string parsehtml(string html)
        {
            // Tags are removed first so text split across tags joins up, and spaces left by &nbsp;
            // removal are then stripped. For example, "<b>张 三</b>&nbsp;男" becomes "张三男".
            return Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(html, "<[^>]*>", ""), @"\r", ""), @"\n", ""), @"\t", ""), "&nbsp;", ""), "{[^}]*}", ""), " ", ""), "\u3000", ""), "\uE5E5", ""), "【", ""), "】", "");
        }

        /// <summary>
        /// www.shjob.cn：页面含脚本和样式，先去掉 script/style 块，不去 {} 内容
        /// </summary>
        public string parsehtmlForSHJob(string html)
        {
            return parsehtmlNoScript(html);
        }

        /// <summary>
        /// www.jobcn.com：通用方法取不出正文时用，同样先去掉 script/style 块，不去 {} 内容
        /// </summary>
        public string parsehtmlForJobcn(string html)
        {
            return parsehtmlNoScript(html);
        }

        private string parsehtmlNoScript(string html)
        {
            // The lazy match with a backreference removes each script or style block together with
            // its content, even across lines.
            html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Replace(Regex.Replace(Regex.Replace(html, "<[^>]*>", ""), @"[\r\n\t \u3000\uE5E5]", ""), "&nbsp;", "");
        }
    }
}
