/*
 * Stores and tracks internal short messages. SendMsg writes, in one batch, the message row to
 * WebShortMessage, one WebMessageMap row per matched recipient, and the relink of pending
 * attachments. ReadMsg and DeleteMsg each act on a single WebMessageMap row, and the id
 * constructor loads one message's fields. Every member works through the THRDAL held in
 * DataAccess.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using MyHRDAL;
using TelleLia.DBFun;
using TelleLia.DBObject;

////内部短消息模块////
namespace TelleLia.Pub
{
	/// <summary>
	/// 消息类
	/// </summary>
	public class HrMessage
	{
		private THRDAL DataAccess;
		private string MessageID;
		private string Title;
		private string Content;
		private int Sender;
		private DateTime SendTime;
		private string Reciever;
		private string Additional;

		public HrMessage()
		{
			DataAccess=new THRDAL();
		}
		public HrMessage(string ConnectString)
		{
			DataAccess=new THRDAL(ConnectString);
		}
		/// <summary>
		/// If no row has this MessageId, the fields keep their defaults. The reader and DataAccess
		/// are closed before returning.
		/// </summary>
		public HrMessage(int MessageId,string ConnectString)
		{
			DataAccess=new THRDAL(ConnectString);
			string strSQL="select * from WebShortMessage where MessageID = " + MessageId.ToString();
			DbDataReader dr=DataAccess.ExecuteReader(strSQL);
			if (dr.Read())
				{
					this.MessageID=dr["MessageID"].ToString();
					this.Title=dr["Title"].ToString();
					this.Content=dr["Content"].ToString();
					this.Sender=System.Convert.ToInt32(dr["A0188"]);
					this.SendTime=System.Convert.ToDateTime(dr["SendTime"]);
					this.Reciever=dr["Receiver"].ToString();
				}
			dr.Close();
			DataAccess.Close();
		}

		/// <summary>
		/// Removes only this recipient's mapping row; the WebShortMessage row stays.
		/// </summary>
		public void DeleteMsg(int MapId)
		{
			string strSQL;
			strSQL="delete from WebMessageMap where Mapid = '"+MapId.ToString()+"'";
			DataAccess.ExecuteNonQuery(strSQL);
		}
		
		public void ReadMsg(int MapId)
		{
            string strSQL;
            strSQL = "update WebMessagemap set readtag=1 where Mapid = '" + MapId.ToString() + "'";
			DataAccess.ExecuteNonQuery(strSQL);
		}
        /// <summary>
        /// 发送内部消息
        /// </summary>
        /// <param name="Sender">发送者</param>
        /// <param name="Receiver">接收者姓名,用逗号隔开</param>
        /// <param name="Title">消息标题</param>
        /// <param name="Message">消息文本</param>
		public bool SendMsg(int Sender,string Receiver,string Title,string Message)
		{
			string strSQL="";
            // 每条消息一个唯一的ID，同一发送者在同一秒内发出的消息也不相同
            string MessageID = Guid.NewGuid().ToString("N");
            // Title and Message must be non-null because Replace is called on them; Receiver may
            // be null.
            strSQL = string.Format(@"Insert into WebShortMessage(MessageID,A0188,Receiver,Title,Content)
   values('{0}',{1},'{2}','{3}','{4}');
", new object[] { MessageID, Sender, Receiver == null ? null : Receiver.Replace("'", "''"), Title.Replace("'", "''"), Message.Replace("'", "''") });
            // A recipient row is added when its trimmed A0101, A0190 or A0188 equals one whole
            // comma-separated item of Receiver. For example, "abc,1001" becomes ",abc,1001,",
            // which matches a row whose A0188 is 1001 through '%,1001,%'.
            Receiver = "," + (Receiver == null ? null : Receiver.Replace("'", "''")) + ",";
            strSQL += string.Format(@"insert into WebMessageMap(MessageID,A0188) select '{0}', A0188 from A01 where ('{1}' like CONCAT('%,',rtrim(A0101),',%') ) or ('{1}' like CONCAT('%,',rtrim(A0190),',%')) or  ('{1}' like CONCAT('%,',rtrim(A0188),',%'));
", MessageID, Receiver);

            //往消息表中写入了消息之后,就把附件表(webattachmain)中没有关联到消息的附件用消息ID做关联
            strSQL += string.Format(@"update webattachmain set KeyFieldValue='{0}' where TableName='WebShortMessage' and KeyFieldValue='{1}';", MessageID, "-" + Sender.ToString());

			// The batch ends with the attachment update. Attachments keyed '-1001' for sender 1001
			// are given the new MessageID.
			return DataAccess.ExecuteNonQuery(strSQL);
		}
	}
}
