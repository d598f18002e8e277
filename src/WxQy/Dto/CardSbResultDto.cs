/*
 * Plain data holders with no logic: one carries a time window and a list of user ids, the other an
 * error code, a message and per-user check-in records with device details.
 */
using System.Collections.Generic;

namespace TelleLia.WxQy.Dto
{
    public class WxSbCard
    {
        public string starttime { get; set; }

        public string endtime { get; set; }

        public List<string> useridlist { get; set; }
    }

    public class CardSbResultDto
    {
        public int errcode { get; set; }

        public string errmsg { get; set; }

        public List<CardSbResultDtoInfo> checkindata { get; set; }
    }

    public class CardSbResultDtoInfo
    {
        public string userid { get; set; }

        /// <summary>
        /// The check-in time is kept as text, with no parsing or format check here.
        /// </summary>
        public string checkin_time { get; set; }

        public string device_sn { get; set; }

        public string device_name { get; set; }
    }
}
