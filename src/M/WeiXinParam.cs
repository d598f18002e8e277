/*
 * Reads which A01 field holds an employee's WeChat ID from the WeiXin_Paras row named '默认',
 * keeping "A0188" when that row is missing or its value is null.
 */
using MyHRDAL;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TelleLia.M
{
    public class WeiXinParam
    {
        public string A01WeiXinIdFeild = "A0188";

        public WeiXinParam()
        {
            THRDAL thrdal = new THRDAL();
            System.Data.Common.DbDataReader reader = null;
            try
            {
                reader = thrdal.ExecuteReader(@"select A01WeixinIdField from WeiXin_Paras where ParaName='默认'");
                // Only the first matching row is read; reader and connection are closed in finally
                // even when the query throws.
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    this.A01WeiXinIdFeild = reader.GetString(0);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                thrdal.Close();
            }
        }
    }
}
