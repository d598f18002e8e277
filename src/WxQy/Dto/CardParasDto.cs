using System.Collections.Generic;

namespace TelleLia.WxQy.Dto
{
    /// <summary>
    /// Request body for a check-in pull; the lower-case names are kept as the JSON field names.
    /// </summary>
    public class CardParasDto
    {
       /// <summary>
       /// UserId列表
       /// </summary>
        public List<string> useridlist { get; set; }

        /// <summary>
        /// 拉取考勤记录的开始时间
        /// </summary>
        public string starttime { get; set; }

        /// <summary>
        /// 拉取考勤记录的结束时间
        /// </summary>
        public string endtime { get; set; }

        /// <summary>
        /// 打卡方式：3-上下班打卡；5-外出打卡
        /// </summary>
        public int opencheckindatatype { get; set; }
    }
}
