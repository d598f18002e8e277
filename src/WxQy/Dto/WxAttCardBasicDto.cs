/*
 * Holds one WxAttCardBasic settings row as GetWxAttCardBasic fills it, with blank columns already
 * replaced by defaults.
 */
namespace TelleLia.WxQy.Dto
{
    public class WxAttCardBasicDto
    {
        public string CorpId { get; set; }

        public string Secret { get; set; }
        /// <summary>
        /// 保存考勤记录群组的下属变量
        /// </summary>
        public string UserCondition { get; set; }
        /// <summary>
        /// 要查询的日期的联系，格式为yyyy-MM-dd
        /// </summary>
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        /// <summary>
        /// GetWxAttCardBasic also falls back to 3 for a blank column, so both paths give the same
        /// value.
        /// </summary>
        public int OpenCheckinDataType { get; set; } = 3;//默认为上下班打卡方式

        public string AutoSyncUserCondition { get; set; }

        /// <summary>
        /// The sync time fields are strings that hold "0" when blank, while the two last-sync
        /// fields hold an empty string.
        /// </summary>
        public string YesTerdaySyncTime { get; set; }

        public string ToDaySyncTime1 { get; set; }

        public int EnableTime2 { get; set; }

        public string ToDaySyncTime2 { get; set; }

        public int EnableTime3 { get; set; }

        public string ToDaySyncTime3 { get; set; }

        public int EnableAutoSync { get; set; }
        public string LastAutoSyncTime { get; set; }
        public int AutoAsyncErrCount { get; set; }

        public string YLastAutoSyncTime { get; set; }
        public int YAutoAsyncErrCount { get; set; }

    }
}
