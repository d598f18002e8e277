using MyHRDAL;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TelleLia.M
{
    public class WeiXinParam
    {
        /// <summary>
        /// Keeps "A0188" when WeiXin_Paras has no row named 默认.
        /// </summary>
        public string A01WeiXinIdFeild = "A0188";

        public WeiXinParam()
        {
            THRDAL thrdal = new THRDAL();
            System.Data.Common.DbDataReader drModuleAtt = null;
            try
            {
                drModuleAtt = thrdal.ExecuteReader(@"select A01WeixinIdField from WeiXin_Paras where ParaName='默认'");
                if (drModuleAtt.Read() && !drModuleAtt.IsDBNull(0))
                {
                    this.A01WeiXinIdFeild = drModuleAtt.GetString(0);
                }
            }
            finally
            {
                // Closed in finally so the connection is released even if the query throws.
                if (drModuleAtt != null)
                {
                    drModuleAtt.Close();
                }
                thrdal.Close();
            }
        }
    }
}
