/*
 * Pulls name, gender, birth date, phone, email and highest education from a resume's parsed text
 * with GetBaseInfo, asks AnalyMain whether a matching resume exists, and otherwise inserts one
 * ZPResumeInfo row and then the full text into ZPResumeInfo_3. A match sets SameResume and
 * SameResumeID and returns true without writing anything. The four-argument overload forwards with
 * empty MessageID, ResumeName and sourceHtml.
 */
using System;
using MyHRDAL;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 中华英才网新版简历（含 基本概况/教育概况），只用解析后的文本
    /// </summary>
    public class chinaHrResumeAnalyNew
    {
        public bool SameResume = false;

        public int SameResumeID = 0;

        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate)
        {
            return Flag20Info(getTxt, getUser, "", "", getSubject, getDate, "");
        }

        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date, string sourceHtml)
        {
            GetBaseInfo getbase = new GetBaseInfo();
            //基本概况：姓名、性别、出生日期、手机、邮箱
            string A0101 = getbase.getName(sourceHtml, getTxt);
            int intMan = getbase.GetMatchIndex("男", getTxt);
            int intWoman = getbase.GetMatchIndex("女", getTxt);
            // The earlier character wins: 男 at 30 and 女 at 50 gives 男, 男 missing and 女 at 50 gives
            // 女, and neither found gives an empty string. A negative index counts as not found.
            string A0102 = intMan >= 0 && (intWoman < 0 || intMan < intWoman) ? "男" : (intWoman >= 0 ? "女" : "");
            string A0103 = getbase.getBirthChinahr(getTxt);
            string A0118 = getbase.GetPhoneForClearTxt(getTxt);
            string A0122 = getbase.getEmail(getTxt);
            //教育概况中的最高学历
            string A0124 = getbase.getXueLi(getTxt, "教育概况");
            if (A0124 == "" || A0124 == "未填写")
            {
                A0124 = getbase.getXueLiForChinaHr(getTxt);
            }

            // A positive result is the ID of an existing resume, so a true return from here means
            // no row was written.
            int getSameResumeID = AnalyMain.CheckSameResumeBy_A0122AndA0118_A0101_A0102_A0103_Condition(A0122, A0118, A0101, A0102, A0103, subject);
            if (getSameResumeID > 0)
            {
                SameResume = true;
                SameResumeID = getSameResumeID;
                return true;
            }

            // An empty Date means the current time; any other value must parse with
            // Convert.ToDateTime. This one string fills both OPDate and RKDate, just as @OPName
            // fills both OPName and RKName.
            string opDate = (Date == "" ? DateTime.Now : Convert.ToDateTime(Date)).ToString("yyyy-MM-dd HH:mm:ss");
            THRCommand cmd = new THRCommand("insert into ZPResumeInfo(A0101,A0102,A0103,A0118,A0122,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate) values(@A0101,@A0102,@A0103,@A0118,@A0122,@A0124,@OPName,@OPName,@MessageID,@A0123,@subject,@OPDate,@OPDate); select @@IDENTITY");
            cmd.Parameters.AddWithValue("@A0101", A0101);
            cmd.Parameters.AddWithValue("@A0102", A0102);
            cmd.Parameters.AddWithValue("@A0103", A0103);
            cmd.Parameters.AddWithValue("@A0118", A0118);
            cmd.Parameters.AddWithValue("@A0122", A0122);
            cmd.Parameters.AddWithValue("@A0124", A0124);
            cmd.Parameters.AddWithValue("@OPName", getUser);
            cmd.Parameters.AddWithValue("@MessageID", MessageID);
            cmd.Parameters.AddWithValue("@A0123", ResumeName);
            cmd.Parameters.AddWithValue("@subject", subject);
            cmd.Parameters.AddWithValue("@OPDate", opDate);
            THRDAL dal = new THRDAL();
            object id = dal.ExecuteScalar(cmd);
            // select @@IDENTITY yields the new row's ID; a null result is reported as failure and
            // no full-text row is written.
            if (id == null)
            {
                return false;
            }
            //全文保存到 ZPResumeInfo_3
            cmd = new THRCommand("insert into ZPResumeInfo_3 (ResumeID,Content) values (@ResumeID,@Content)");
            cmd.Parameters.AddWithValue("@ResumeID", Convert.ToInt32(id));
            cmd.Parameters.AddWithValue("@Content", getTxt);
            dal.ExecuteNonQuery(cmd);
            return true;
        }
    }
}
