/*
 * Loads the WeChat settings from the first row of WeiXin_Basic when an instance is built: server
 * URL, department and user conditions, work start and end times, corp ID and secret. WeiXinGlobal
 * caches that instance.
 */
using MyHRDAL;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TelleLia.M
{
    public class WeiXinBasic
    {
        public string ServerUrl;
        public string DeptCondition;
        public string UserCondition;
        public DateTime GoToWorkTime;
        public DateTime AfterWorkTime;
        public string CorpID;
        public string Secret;

        public WeiXinBasic()
        {
            THRDAL thrdal = new THRDAL();
            System.Data.Common.DbDataReader reader = null;
            try
            {
                reader = thrdal.ExecuteReader(@"select ServerURL,DeptCondition,UserCondition,GoToWorkTime,AfterWorkTime,CorpID,Secret from WeiXin_Basic");
                // With no row every field keeps its default: null strings and DateTime.MinValue.
                if (reader.Read())
                {
                    this.ServerUrl = reader.GetString(0);
                    this.DeptCondition = reader.GetString(1);
                    this.UserCondition = reader.GetString(2);
                    this.GoToWorkTime = reader.GetDateTime(3);
                    this.AfterWorkTime = reader.GetDateTime(4);
                    this.CorpID = reader.GetString(5);
                    this.Secret = reader.GetString(6);
                }
            }
            finally
            {
                // The finally block closes reader and connection even when the query or a read
                // throws.
                if (reader != null)
                {
                    reader.Close();
                }
                thrdal.Close();
            }
        }
    }
}
