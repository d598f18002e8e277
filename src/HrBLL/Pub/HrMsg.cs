/*
 * Writes outgoing notifications as rows in database outbox tables, one static method per channel:
 * SmsList for text messages, WebEmailOutBox for mail and WeiXin_OutBox for WeChat. Each method
 * builds a parameterised insert and turns null string arguments into empty strings, so the insert
 * gets no nulls for them. It returns the boolean result of THRDAL.ExecuteNonQuery. The methods
 * only add the row, and they share no state between calls.
 */
using System;
using MyHRDAL;
using System.Data;

namespace HrBLL.Pub
{
    public class HrMsg
    {
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="receiverName">接收人姓名</param>
        /// <param name="receiverMobile">接收人手机</param>       
        /// <param name="title">标题</param>
        /// <param name="content">发送内容</param>
        public static bool SendToSms(string receiverName, string receiverMobile, string title, string content)
        {
            // SendCount starts at 0 and EID is fixed to 1 in the SQL text itself, so every row
            // written here carries EID 1.
            THRCommand com=new THRCommand("Insert Into SmsList(MobilePhone,A0101,Content,Title,SendCount,SendTime,EID) Values(@MobilePhone,@A0101,@Content,@Title,@SendCount,@SendTime,1)");
            // The parameter sizes (40 for mobile and name, 100 for title, 2000 for content) should
            // be kept in step with the SmsList column widths.
            com.Parameters.Add("@MobilePhone", SqlDbType.VarChar, 40).Value = (receiverMobile == null) ? string.Empty : receiverMobile;
            com.Parameters.Add("@A0101", SqlDbType.VarChar, 40).Value =(receiverName==null)? string.Empty:receiverName;
            com.Parameters.Add("@Title", SqlDbType.VarChar, 100).Value = (title==null)? string.Empty:title;
            com.Parameters.Add("@Content", SqlDbType.VarChar, 2000).Value = (content==null)?string.Empty:content;
            com.Parameters.Add("@SendCount", SqlDbType.Int).Value = 0;
            // SendTime is the local clock at the moment of the call.
            com.Parameters.Add("@SendTime", SqlDbType.DateTime).Value = DateTime.Now;
            THRDAL objHRDAL =new THRDAL();
            return objHRDAL.ExecuteNonQuery(com);
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="receiverEmailList">接收人邮箱,分号;隔开,请确保邮箱能发送体外。</param>
        /// <param name="ccEmailList">抄送人邮箱,分号;隔开</param>
        /// <param name="title">邮件标题</param>
        /// <param name="content">邮件内容</param>
        public static bool SendToEmail(string receiverEmailList, string ccEmailList, string title, string content, int? mailType=null)
        {
            // Recipient and CC strings are stored as given, still joined by semicolons; nothing
            // here splits or checks the addresses.
            THRCommand com=new THRCommand("Insert Into WebEmailOutBox(RecipientList,CCList,Subject,Body,MailType)Values(@RecipientList,@CCList,@Subject,@Body,@MailType)");
            com.Parameters.Add("@RecipientList", SqlDbType.Text).Value = (receiverEmailList==null)?string.Empty:receiverEmailList;
            com.Parameters.Add("@CCList", SqlDbType.Text).Value = (ccEmailList == null) ? string.Empty : ccEmailList;
            com.Parameters.Add("@Subject", SqlDbType.VarChar, 1000).Value = (title == null) ? string.Empty : title;
            com.Parameters.Add("@Body", SqlDbType.Text).Value = (content == null) ? string.Empty : content;
            // A null mailType is stored as SQL NULL rather than 0, so a reader of the column can
            // tell an unset type from type 0.
            if (!mailType.HasValue)
                com.Parameters.Add("@MailType", SqlDbType.Int).Value = DBNull.Value;
            else
                com.Parameters.Add("@MailType", SqlDbType.Int).Value = mailType;

            THRDAL objHRDAL = new THRDAL();
            return objHRDAL.ExecuteNonQuery(com);
        }


        /// <summary>
        /// 发送微信消息
        /// </summary>
        /// <param name="receiverId">接收人微信ID</param>
        /// <param name="messageType">消息类型:media/text/news</param>
        /// <param name="title">标题（图文)</param>
        /// <param name="content">发送内容</param>
        /// <param name="fileUrl">图文展示的图片URL</param>
        /// <param name="contentSourceUrl">查看全文时打开的URL地址</param>
        public static bool SendToWeiXin(string receiverId, string messageType, string title, string content,string fileUrl,string contentSourceUrl)
        {
            // When GetEmpByWeiXinId finds no employee for the receiver, the method returns false
            // before any insert, so the result alone does not tell this case apart from a failed
            // insert.
            TelleLia.HRPublic.DEmp objEmp= TelleLia.HRPublic.DEmp.GetEmpByWeiXinId(receiverId);
            if (objEmp == null) return false;
            THRCommand com = new THRCommand("Insert Into WeiXin_OutBox(FromName,Author,Title,Contents,FileUrl,Content_Source_Url,ToUser,CorpId,AgentId,MessgeType) Values(@FromName,@Author,@Title,@Content,@FileUrl,@ContentSourceUrl,@ToUser,@CorpId,@AgentId,@MessageType)");
            com.Parameters.Add("@FromName", SqlDbType.VarChar, 200).Value = "HR管理软件";
            com.Parameters.Add("@Author", SqlDbType.VarChar, 200).Value = "HR管理软件";
            com.Parameters.Add("@Title",SqlDbType.VarChar,100).Value =(title==null)?string.Empty:title;
            com.Parameters.Add("@Content", SqlDbType.VarChar, 2000).Value = (content == null) ? string.Empty : content;
            com.Parameters.Add("@FileUrl", SqlDbType.VarChar, 200).Value = (fileUrl == null) ? string.Empty : fileUrl;
            com.Parameters.Add("@ContentSourceUrl",SqlDbType.VarChar,500).Value =(contentSourceUrl==null)? string.Empty:contentSourceUrl;
            // ToUser and CorpId come from the employee record found above, not from the receiverId
            // argument directly.
            com.Parameters.Add("@ToUser", SqlDbType.VarChar, 100).Value = objEmp.WeiXinId;
            com.Parameters.Add("@CorpId",SqlDbType.VarChar,50).Value = objEmp.CorpId;
            // AgentId is fixed at 1, and FromName and Author are fixed to one constant label, so
            // every row carries the same sender.
            com.Parameters.Add("@AgentId",SqlDbType.Int).Value = 1;
            // A null messageType falls back to "news"; any other value is passed through
            // unchecked, so the media/text/news set named in the summary is not enforced here.
            com.Parameters.Add("@MessageType",SqlDbType.VarChar,50).Value=(messageType==null)?"news":messageType;
            THRDAL objHRDAL = new THRDAL();
            return objHRDAL.ExecuteNonQuery(com);
        }
    }


}
