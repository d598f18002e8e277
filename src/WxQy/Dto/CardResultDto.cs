/*
 * Holds the check-in query response: an error code and message plus a list of records, which
 * InsertWxCard writes to Wx_Card.
 */
using System.Collections.Generic;

namespace TelleLia.WxQy.Dto
{
    public class CardResultDto
    {
        /// <summary>
        /// 出错代码
        /// </summary>
        public int errcode { get; set; }

        public string errmsg { get; set; }

        /// <summary>
        /// 返回的打卡记录结果参数
        /// </summary>
        public List<CardResultDtoInfo> checkindata { get; set; }
    }


    public class CardResultDtoInfo
    {
        public string userid { get; set; }

        public string groupname { get; set; }

        public string checkin_type { get; set; }

        public string exception_type { get; set; }

        /// <summary>
        /// An int, not a date; InsertWxCard converts it through its decimal text, read as Unix
        /// seconds when ten digits long.
        /// </summary>
        public  int checkin_time { get; set; }

        public string location_title { get; set; }

        public string location_detail { get; set; }

        public string wifiname { get; set; }

        public string notes { get; set; }

        public string wifimac { get; set; }

        public List<string> mediaids { get; set; }

        public int lat { get; set; }

        public int lng { get; set; }


    }



}
