/*
 * Parses a recommendation report's HTML into plain text and extracts name, sex, birth date, phone,
 * email and education through the GetBaseInfo and zhilianResumeAnanly helpers. It then writes them
 * into the ZPResumeInfo row whose ID is ResumeID. Any value that comes back empty leaves that
 * column unchanged.
 */
using System;
using MyHRDAL;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 智联招聘推荐报告：报告对应一份已导入的简历（ResumeID），用报告中取到的字段更新这份简历，报告中没有的字段保留原值
    /// </summary>
    public class zhilianResumeAnanlyForTJ
    {
        public void GetBaseInfo(string sourceHtml, string ResumeID)
        {
            GetBaseInfo getbase = new GetBaseInfo();
            zhilianResumeAnanly zl = new zhilianResumeAnanly();
            string getTxt = new ClearHtml().parsehtml(sourceHtml);
            string A0102 = "";
            int intMan = getbase.GetMatchIndex("男", getTxt);
            int intWoman = getbase.GetMatchIndex("女", getTxt);
            // The sex word found first wins. With 男 at index 5 and 女 at 20, A0102 is 男; with only
            // 女 found it is 女; with neither it stays empty and the stored value is kept.
            if (intMan >= 0 && (intWoman < 0 || intMan < intWoman))
            {
                A0102 = "男";
            }
            else if (intWoman >= 0)
            {
                A0102 = "女";
            }
            string A0103 = getbase.getBirthForZhiLian(getTxt);
            if (A0103 == "")
            {
                A0103 = getbase.getBirthForZhiLianNew(getTxt);
            }
            string A0122 = zl.getZhaoPinEmail(getTxt);
            if (A0122 == "")
            {
                A0122 = getbase.getEmail(getTxt);
            }

            // coalesce(nullif(@x,''),col) turns an empty parameter into NULL and falls back to the
            // current column, so only fields the report supplied are overwritten.
            THRCommand cmd = new THRCommand("update ZPResumeInfo set A0101=coalesce(nullif(@A0101,''),A0101),A0102=coalesce(nullif(@A0102,''),A0102),A0103=coalesce(nullif(@A0103,''),A0103),"
                + "A0118=coalesce(nullif(@A0118,''),A0118),A0122=coalesce(nullif(@A0122,''),A0122),A0124=coalesce(nullif(@A0124,''),A0124) where ID=@ID");
            cmd.Parameters.AddWithValue("@A0101", getbase.getName(sourceHtml, getTxt));
            cmd.Parameters.AddWithValue("@A0102", A0102);
            cmd.Parameters.AddWithValue("@A0103", A0103);
            cmd.Parameters.AddWithValue("@A0118", getbase.GetPhoneForClearTxt(getTxt));
            cmd.Parameters.AddWithValue("@A0122", A0122);
            cmd.Parameters.AddWithValue("@A0124", getbase.getXueLi(getTxt, "教育经历"));
            // Convert.ToInt32 throws on a non-numeric ResumeID before any SQL runs.
            cmd.Parameters.AddWithValue("@ID", Convert.ToInt32(ResumeID));
            new THRDAL().ExecuteNonQuery(cmd);
        }
    }
}
