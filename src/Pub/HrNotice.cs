/*
 * Represents one WebAutoPrompt row, an automatic prompt definition, and reads, inserts, updates
 * and deletes it through THRDAL instances opened on the connection string kept in FConnectString.
 * Both constructors preset defaults; the id constructor then overwrites each field whose column is
 * not NULL. GetAutoPromptList builds one object per row through the connection-string constructor,
 * so each listed object can later be updated or deleted. Insert and update build SQL text,
 * doubling single quotes in string fields and writing numbers through ToString.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using MyHRDAL;
using TelleLia.DBFun;

////自动短信提示模块////
namespace TelleLia.Pub
{
    /// <summary>
    /// 自动短信提示类
    /// </summary>
    public class HrNotice
    {
        /// <summary>
        /// Backing field of PromptName. Insert and Update refuse to run when it is the empty
        /// string.
        /// </summary>
        private string _PromptName;
        private string FConnectString;

        public int A0188;
        public DateTime LastTime;
        public string PromptContent;
        public int PromptCycle;


        public int PromptId;
        public int PromptOnSql;
        public string PromptSql;
        public int PromptTime;
        public int PromptType;
        public int PromptWithSql;
        public string Receivers;
        public int ReceiverType;

        /// <summary>
        /// PromptId -1 marks an object not loaded from a row. LastTime and A0188 are not set, so
        /// they stay DateTime.MinValue and 0.
        /// </summary>
        public HrNotice(string ConnectString)
        {
            FConnectString = ConnectString;
            PromptId = -1;
            PromptName = "";
            ReceiverType = 0;
            Receivers = "";
            PromptContent = "";
            PromptSql = "";
            PromptCycle = 3;
            PromptTime = 1;
            PromptOnSql = 1;
            PromptType = 0;
            PromptWithSql = 1;
        }

        /// <summary>
        /// Unlike the other constructor, this one does not preset PromptWithSql, so it becomes 0
        /// when its column is NULL or no row matches. With no row, every other field keeps its
        /// default and PromptId keeps Id.
        /// </summary>
        public HrNotice(int Id, string ConnectString)
        {
            FConnectString = ConnectString;
            PromptId = Id;
            PromptName = "";
            ReceiverType = 0;
            Receivers = "";
            PromptContent = "";
            PromptSql = "";
            PromptCycle = 3;
            PromptTime = 1;
            PromptOnSql = 1;
            PromptType = 0;

            string sql = "select PromptId,PromptName,ReceiverType,Receivers,PromptContent,PromptSql,PromptCycle,PromptTime,PromptOnSql,PromptType,PromptWithSql,LastTime,A0188 ";
            sql += "from WebAutoPrompt  where PromptId=" + Id.ToString();

            THRDAL dh = new THRDAL(FConnectString);
            DbDataReader dr = dh.ExecuteReader(sql);
            if (dr != null)
            {
                if (dr.Read())
                {
                    PromptName = dr[1].ToString();
                    if (!dr.IsDBNull(2))
                        ReceiverType = Convert.ToInt32(dr[2]);
                    if (!dr.IsDBNull(3))
                        Receivers = dr[3].ToString();
                    if (!dr.IsDBNull(4))
                        PromptContent = dr[4].ToString();

                    if (!dr.IsDBNull(5))
                        PromptSql = dr[5].ToString();
                    if (!dr.IsDBNull(6))
                        PromptCycle = Int32.Parse(dr[6].ToString());
                    if (!dr.IsDBNull(7))
                        PromptTime = Int32.Parse(dr[7].ToString());
                    if (!dr.IsDBNull(8))
                        PromptOnSql = Int32.Parse(dr[8].ToString());
                    if (!dr.IsDBNull(9))
                        PromptType = Int32.Parse(dr[9].ToString());
                    if (!dr.IsDBNull(10))
                        PromptWithSql = Int32.Parse(dr[10].ToString());
                    if (!dr.IsDBNull(11))
                        LastTime = Convert.ToDateTime(dr[11]);
                    if (!dr.IsDBNull(12))
                        A0188 = Int32.Parse(dr[12].ToString());
                }
                dr.Close();
            }
            dh.Close();
        }

        public string PromptName
        {
            get { return _PromptName; }
            set { _PromptName = value; }
        }

        public bool InsertAutoPrompt()
        {
            // Returns false without touching the database when the name is the empty string.
            // Receivers, PromptContent and PromptSql must also be non-null, since Replace is
            // called on them.
            if (_PromptName == "")
                return false;
            // PromptId and LastTime are not written; the insert takes the other eleven fields in
            // the listed column order.
            string strSql = "insert into WebAutoPrompt(PromptName,ReceiverType,Receivers,PromptContent,PromptSql,PromptCycle,PromptTime,PromptOnSql,PromptType,A0188,PromptWithSql)";

            strSql += " values('" + PromptName.Replace("'", "''") + "'," + ReceiverType + ",'" + Receivers.Replace("'", "''") + "'";
            strSql += ",'" + PromptContent.Replace("'", "''") + "','" + PromptSql.Replace("'", "''") + "'," + PromptCycle.ToString() + "," + PromptTime.ToString();
            strSql += "," + PromptOnSql.ToString() + "," + PromptType.ToString() + "," + A0188.ToString() + "," + PromptWithSql.ToString() + ")";

            THRDAL DA = new THRDAL(FConnectString);
            bool flag = DA.ExecuteNonQuery(strSql);
            DA.Close();
            return flag;
        }

        /// <summary>
        /// Deletes by the Id passed in, not by this object's PromptId. T-SQL accepts DELETE without
        /// FROM.
        /// </summary>
        public bool DeleteAutoPrompt(int Id)
        {
            string strSql = "delete WebAutoPrompt where PromptId=" + Id.ToString();
            THRDAL DA = new THRDAL(FConnectString);
            bool flag = DA.ExecuteNonQuery(strSql);
            DA.Close();
            return flag;
        }

        public static HrNotice[] GetAutoPromptList(string ConnectString)
        {
            // This list omits PromptWithSql and LastTime, so index 10 is A0188 here, while the id
            // constructor reads A0188 at index 12. Listed objects keep PromptWithSql 1 and
            // LastTime DateTime.MinValue.
            string sql = "select PromptId,PromptName,ReceiverType,Receivers,PromptContent,PromptSql,PromptCycle,PromptTime,PromptOnSql,PromptType,A0188 from WebAutoPrompt ";

            THRDAL dh = new THRDAL(ConnectString);
            DbDataReader dr = dh.ExecuteReader(sql);
            ArrayList notices = new ArrayList();
            HrNotice[] t;

            if (dr != null)
            {
                while (dr.Read())
                {
                    // Built through the connection-string constructor, so the defaults apply
                    // before the row's non-NULL columns overwrite them.
                    HrNotice notice = new HrNotice(ConnectString);
                    notice.PromptId = Int32.Parse(dr[0].ToString());
                    notice.PromptName = dr[1].ToString();
                    notice._PromptName = dr[1].ToString();


                    if (!dr.IsDBNull(2))
                        notice.ReceiverType = Convert.ToInt32(dr[2]);
                    if (!dr.IsDBNull(3))
                        notice.Receivers = dr[3].ToString();
                    if (!dr.IsDBNull(4))
                        notice.PromptContent = dr[4].ToString();
                    if (!dr.IsDBNull(5))
                        notice.PromptSql = dr[5].ToString();
                    if (!dr.IsDBNull(6))
                        notice.PromptCycle = Int32.Parse(dr[6].ToString());
                    if (!dr.IsDBNull(7))
                        notice.PromptTime = Int32.Parse(dr[7].ToString());
                    if (!dr.IsDBNull(8))
                        notice.PromptOnSql = Int32.Parse(dr[8].ToString());
                    if (!dr.IsDBNull(9))
                        notice.PromptType = Int32.Parse(dr[9].ToString());
                    if (!dr.IsDBNull(10))
                        notice.A0188 = Int32.Parse(dr[10].ToString());
                    notices.Add(notice);
                }
                dr.Close();
            }
            dh.Close();

            t = new HrNotice[notices.Count];
            for (int i = 0; i < notices.Count; i++)
            {
                t[i] = (HrNotice)notices[i];
            }
            return t;
        }

        /// <summary>
        /// Writes every field except LastTime to the row whose PromptId matches. An object from the
        /// connection-string constructor still has PromptId -1 unless the caller sets it.
        /// </summary>
        public bool UpdateAutoPrompt()
        {
            string strSql = "";
            if (_PromptName == "")
                return false;

            // ReceiverType is concatenated as an int. A prompt named "It's" is written as 'It''s'.
            strSql = "update WebAutoPrompt set PromptName='" + PromptName.Replace("'", "''") + "',ReceiverType=" + ReceiverType + ",Receivers='" + Receivers.Replace("'", "''") + "'";
            strSql += ",PromptContent='" + PromptContent.Replace("'", "''") + "',PromptSql='" + PromptSql.Replace("'", "''") + "',PromptCycle=" + PromptCycle.ToString();
            strSql += ",PromptTime=" + PromptTime.ToString() + ",PromptOnSql=" + PromptOnSql.ToString() + ",PromptType=" + PromptType.ToString() + ",PromptWithSql=" + PromptWithSql.ToString() + ",A0188=" + A0188.ToString();
            strSql += "  where PromptId=" + PromptId.ToString();
            THRDAL DA = new THRDAL(FConnectString);
            bool flag = DA.ExecuteNonQuery(strSql);
            DA.Close();
            return flag;
        }
    }
}
