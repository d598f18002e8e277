/*
 * Data shapes for record queries and their results. CardParasDto carries user ids and a from/to
 * range, with isI18n starting as the text "false". CardResultDto wraps an error code and message
 * around a list of CardResultDtoInfo, whose workDate and userCheckTime strings InsertDdCard reads
 * as millisecond timestamps.
 */
using System.Collections.Generic;

namespace TelleLia.ALDD.Dto
{
    public class CardParasDto
    {
        public List<string> userIds { get; set; }
        public string checkDateFrom { get; set; }
        public string checkDateTo { get; set; }
        public string isI18n { get; set; } = "false";

    }
    public class CardResultDto
    {
        public string errcode { get; set; }
        public string errmsg { get; set; }
        public List<CardResultDtoInfo> recordresult { get; set; }
    }
    public class CardResultDtoInfo
    {
        public string userId { get; set; }
        public string sourceType { get; set; }
        public string workDate { get; set; }
        public string userCheckTime { get; set; }
        public string userAddress { get; set; }
        public string outsideRemark { get; set; }
        /// <summary>
        /// 不合法状态
        /// </summary>
        public string isLegal { get; set; }
        public string locationResult { get; set; }
    }

}
