/*
 * Parses a resume's plain text by finding many field labels, some Chinese and some Japanese, and
 * taking the text between one label and the nearest later label as that field's value. Both
 * Flag20Info overloads run the same pipeline: record label positions in jblst, extract name,
 * gender and birth text, stop early through AnalyMain's duplicate check, extract the remaining
 * fields, insert a ZPResumeInfo row, then write section texts with an UPDATE and store the full
 * text in ZPResumeInfo_3. They differ in label sets, guard conditions and inserted columns. Three
 * private helpers supply work-years text, a digit-run phone fallback and quote escaping.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MyHRDAL;
using System.Collections;
using System.Data;

namespace TelleLia.Resume.RecAnaly
{
    public class wwwpelvavelcom
    {
        /// <summary>
        /// Set together with SameResumeID only when the duplicate check returns a positive ID;
        /// neither overload clears them, so an instance reused after a duplicate still reports the
        /// earlier result.
        /// </summary>
        public Boolean SameResume;
        public int SameResumeID;
        /// <summary>
        /// Overload for labels such as 氏名, 性別, 現住所〒 and 自己ＰＲ. It returns true when a duplicate is
        /// found or the main row is inserted, even if the later section update fails, and false
        /// when the insert yields no ID or any exception escapes, since the outer try turns every
        /// error into false.
        /// </summary>
        public Boolean Flag20Info(string getTxt, string getUser, string getSubject, string getDate)
        {
            try
            {

                GetBaseInfo getinfo = new GetBaseInfo();
                ClearHtml getcleanhtml = new ClearHtml();

                //基本信息 
                string No1insert = "";
                string No2insert = "";

                //基本信息标签
                string JBXXBQ = "基本信息";
                // Section headings for the post-insert stage; they are added to jblst only after
                // the row exists, so they bound the section texts but never the basic fields. YYBQ
                // here is 得意な学科, and JYJLBQ may be swapped for 教育背景 later.
                string ZPYXBQ = "求职意向";
                string ZWPJBQ = "自我评价";
                string GZJLBQ = "工作经验";
                string XMJLBQ = "项目经验";
                string JYJLBQ = "教育经历";
                string ZSBQ = "证书";
                string YYBQ = "得意な学科";
                string ITJNBQ = "IT技能";
                string PXJLBQ = "培训经历";
                //----------------------------分析开始-----------------------------------------

                //基本信息分析 标识符1----基本信息目录的位置
                int Flag_JBXX_Index = getinfo.GetMatchIndex(JBXXBQ, getTxt);
                // A missing 基本信息 heading falls back to 个人信息; this index is read only by the name
                // fallback used when no name label exists.
                if (Flag_JBXX_Index < 0)
                {
                    Flag_JBXX_Index = getinfo.GetMatchIndex("个人信息", getTxt);
                }

                // Holds a FlagItem (position, label) for every searched label, misses included at
                // negative positions. Each extraction scans it for the smallest position greater
                // than its own label's position; a miss can never be that boundary because it lies
                // below any found position, so adding misses is harmless.
                System.Collections.ArrayList jblst = new System.Collections.ArrayList();

                //姓名
                string labXM = "氏名";
                //性别
                string labXB = "性別";
                //现住址
                string labJlWeb = "現住所〒";
                //工作年限
                string labGZNX = "工作年限";
                //户口
                string labHJSZD = "户口";
                //目前年新
                string labMQNX = "目前年薪";
                //地址
                string labDZ = "連絡先";
                //邮编
                string labYB = "邮编";
                //家庭电话
                string labJTDH = "家庭电话";
                //移动电话
                string labYDDH = "移动电话";
                //个人主页
                string labJLWeb = "个人主页";
                //公司电话
                string labGsDh = "公司电话";
                //传呼机
                string labChjh = "传呼机";
                //证件类型
                string labZhjl = "证件类型";
                //证件号
                string labZhjhm = "身分証明書番号";
                //毕业学校
                string labByXx = "毕业学校";
                //学历
                string labXLK = "学歴";
                //联系电话
                string labYXK = "联系电话";
                //年龄
                string labDH = "年龄";
                //工作类型
                string gzlx = "工作类型";
                //教育程度
                string xlcd = "教育程度";
                //期望职位
                string labQWZW = "期望职位";
                //期望薪资
                string labQWXZ = "期望薪资";
                //期望工作地点
                string labQWGZDD = "期望工作地点";
                //期望行业
                string labQWHY = "期望行业";
                //职业专长 
                string labZYZC = "职业专长";
                //电子邮箱 
                string labDZYX = "电子邮箱";
                //电话 
                string labDzyXsX = "电话";
                //求职意向
                string labQZYXJN = "求职意向";
                //到岗所需时间
                string labDgsxSj = "到岗所需时间";
                //出生年月
                string labCsNy = "出生日期";
                //现住址
                string labXzz = "现住址";
                //专业
                string labZY = "专业";
                //出生年月
                string lbCSYY2 = "出生年月";
                //出生年月
                string lbCSYY3 = "出身年月";
                //工作经验
                string lbSGYY4 = "工作经验";
                //学历以及专业
                string lbSGYY5 = "学历以及专业";
                //Email
                string lbSQYY6 = "E-mail";
                //原籍
                string lbSQYY7 = "原籍";
                //政治面貌
                string lbSQYY8 = "政治面貌";
                //民族
                string lbSQYY9 = "民族";
                //毕业院校
                string lbSQYY10 = "毕业院校";

                //自我评价
                string lbSQYY11 = "自己ＰＲ";
                //教育经历
                string lbSQYY12 = "教育背景";
                //教育经历
                string lbSQYY13 = "何年何月から何年何月まで学歴·職歴（各項目別にまとめて書く）";
                //项目经验
                string lbSQYY14 = "项目经验";

                //语言能力
                string lbSQYY15 = "语言能力";
                // 现居住地
                string lbSQYY16 = "现居住地";
                // 手机
                string lbSQYY17 = "手机";
                // Email
                string lbSQYY18 = "Email";
                // IT技能
                string lbSQYY19 = "IT技能";
                // 电子邮件
                string lbSQYY20 = "电子邮件";
                //得意な学科
                string lbSQYY21 = "得意な学科";
                //户籍
                string lbSQYY22 = "本籍";
                //志望工作
                string lbSQYY23 = "志望";
                // Labels from here on mostly act only as boundaries: once in jblst they end the
                // value of whichever label precedes them, even where their own value is never
                // read.
                string lbSQYY24 = "目标地点";
                string lbSQYY25 = "希望月給";
                string lbSQYY26 = "志望の動機";
                string lbSQYY27 = "期望薪金";
                string lbSQYY28 = "英语水平";
                string lbSQYY29 = "技术特长";
                string lbSQYY30 = "工作经历";
                string lbSQYY31 = "国籍";
                string lbSQYY32 = "户口所在地";
                string lbSQYY33 = "婚姻状况";
                string lbSQYY34 = "教育培训";
                string lbSQYY35 = "配偶者";
                string lbSQYY36 = "趣味";
                string lbSQYY37 = "户籍";
                string lbSQYY38 = "希望职能";
                string lbSQYY39 = "联系方式";
                string lbSQYY40 = "所在地区";
                string lbSQYY41 = "健康状況";


                /*姓名*/
                int i_XM = getinfo.GetMatchIndex(labXM, getTxt);
                // Each label is searched once and recorded at once; the local index later serves
                // as the start of that field, while the jblst entry serves as an end for the
                // others.
                jblst.Add(new FlagItem(i_XM, labXM));

                /*性别*/
                int i_XB = getinfo.GetMatchIndex(labXB, getTxt);
                jblst.Add(new FlagItem(i_XB, labXB));

                /*现住址*/
                int i_XZZ = getinfo.GetMatchIndex(labJlWeb, getTxt);
                // labJlWeb (現住所〒) supplies the current address; it is also the one label the
                // post-insert section scans refuse to treat as a boundary.
                jblst.Add(new FlagItem(i_XZZ, labJlWeb));

                /*工作年限*/
                int i_Nx = getinfo.GetMatchIndex(labGZNX, getTxt);
                jblst.Add(new FlagItem(i_Nx, labGZNX));

                /*户口*/
                int i_H_k = getinfo.GetMatchIndex(labHJSZD, getTxt);
                jblst.Add(new FlagItem(i_H_k, labHJSZD));

                /*目前年薪*/
                int i_MQNX = getinfo.GetMatchIndex(labMQNX, getTxt);
                jblst.Add(new FlagItem(i_MQNX, labMQNX));

                /*地址*/
                int i_DZ = getinfo.GetMatchIndex(labDZ, getTxt);
                jblst.Add(new FlagItem(i_DZ, labDZ));

                /*邮编*/
                int i_YB = getinfo.GetMatchIndex(labYB, getTxt);
                jblst.Add(new FlagItem(i_YB, labYB));

                /*家庭电话*/
                int i_JTDH = getinfo.GetMatchIndex(labJTDH, getTxt);
                jblst.Add(new FlagItem(i_JTDH, labJTDH));

                /*移动电话*/
                int i_YDDH = getinfo.GetMatchIndex(labYDDH, getTxt);
                jblst.Add(new FlagItem(i_YDDH, labYDDH));

                /*个人主页*/
                int i_Grzy = getinfo.GetMatchIndex(labJLWeb, getTxt);
                // labJLWeb (个人主页) differs from labJlWeb only in letter case; swapping them changes
                // which label is found and which one the section scans skip.
                jblst.Add(new FlagItem(i_Grzy, labJLWeb));

                /*公司电话*/
                int i_GSDH = getinfo.GetMatchIndex(labGsDh, getTxt);
                jblst.Add(new FlagItem(i_GSDH, labGsDh));

                /*传呼机*/
                int i_Ddj = getinfo.GetMatchIndex(labChjh, getTxt);
                jblst.Add(new FlagItem(i_Ddj, labChjh));

                /*证件类型*/
                int i_Jj = getinfo.GetMatchIndex(labZhjl, getTxt);
                jblst.Add(new FlagItem(i_Jj, labZhjl));

                /*证件号*/
                int i_Zhjhm = getinfo.GetMatchIndex(labZhjhm, getTxt);
                jblst.Add(new FlagItem(i_Zhjhm, labZhjhm));

                /*毕业学校 */
                int i_Xxao = getinfo.GetMatchIndex(labByXx, getTxt);
                jblst.Add(new FlagItem(i_Xxao, labByXx));

                /*学历*/
                int i_XLG = getinfo.GetMatchIndex(labXLK, getTxt);
                jblst.Add(new FlagItem(i_XLG, labXLK));

                /*联系电话*/
                int i_GzjlJ = getinfo.GetMatchIndex(labYXK, getTxt);
                jblst.Add(new FlagItem(i_GzjlJ, labYXK));

                /*年龄*/
                int i_NL = getinfo.GetMatchIndex(labDH, getTxt);
                jblst.Add(new FlagItem(i_NL, labDH));

                //工作类型
                int i_GZLX = getinfo.GetMatchIndex(gzlx, getTxt);
                jblst.Add(new FlagItem(i_GZLX, gzlx));

                //教育程度
                int i_Jyjl = getinfo.GetMatchIndex(xlcd, getTxt);
                jblst.Add(new FlagItem(i_Jyjl, xlcd));

                /*期望职位*/
                int i_YX = getinfo.GetMatchIndex(labQWZW, getTxt);
                jblst.Add(new FlagItem(i_YX, labQWZW));

                /*期望薪资*/
                int i_WXZ = getinfo.GetMatchIndex(labQWXZ, getTxt);
                jblst.Add(new FlagItem(i_WXZ, labQWXZ));

                /*期望工作地点*/
                int i_WGZDD = getinfo.GetMatchIndex(labQWGZDD, getTxt);
                jblst.Add(new FlagItem(i_WGZDD, labQWGZDD));

                /*期望行业*/
                int i_QWHY = getinfo.GetMatchIndex(labQWHY, getTxt);
                jblst.Add(new FlagItem(i_QWHY, labQWHY));

                /*职业专长 */
                int i_ZYZC = getinfo.GetMatchIndex(labZYZC, getTxt);
                jblst.Add(new FlagItem(i_ZYZC, labZYZC));

                /*电子邮箱 */
                int i_DZYX = getinfo.GetMatchIndex(labDZYX, getTxt);
                jblst.Add(new FlagItem(i_DZYX, labDZYX));

                /*电话 */
                int i_DZYXW = getinfo.GetMatchIndex(labDzyXsX, getTxt);
                jblst.Add(new FlagItem(i_DZYXW, labDzyXsX));

                /*求职意向*/
                int i_QZYX = getinfo.GetMatchIndex(labQZYXJN, getTxt);
                jblst.Add(new FlagItem(i_QZYX, labQZYXJN));

                /*到岗所需时间*/
                int i_DGSXSJ = getinfo.GetMatchIndex(labDgsxSj, getTxt);
                jblst.Add(new FlagItem(i_DGSXSJ, labDgsxSj));

                /*出生年月*/
                int i_CsNy = getinfo.GetMatchIndex(labCsNy, getTxt);
                jblst.Add(new FlagItem(i_CsNy, labCsNy));

                /*现住址 */
                int i_XzZ = getinfo.GetMatchIndex(labXzz, getTxt);
                jblst.Add(new FlagItem(i_XzZ, labXzz));

                /*专业*/
                int i_ZY = getinfo.GetMatchIndex(labZY, getTxt);
                jblst.Add(new FlagItem(i_ZY, labZY));

                //出生年月2
                int i_CSNY2 = getinfo.GetMatchIndex(lbCSYY2, getTxt);
                jblst.Add(new FlagItem(i_CSNY2, lbCSYY2));

                //出生年月3
                int i_CSNY3 = getinfo.GetMatchIndex(lbCSYY3, getTxt);
                jblst.Add(new FlagItem(i_CSNY3, lbCSYY3));

                //学历以及专业
                int i_CSNY5 = getinfo.GetMatchIndex(lbSGYY5, getTxt);
                jblst.Add(new FlagItem(i_CSNY5, lbSGYY5));


                //E-mail
                int i_CSNY6 = getinfo.GetMatchIndex(lbSQYY6, getTxt);
                jblst.Add(new FlagItem(i_CSNY6, lbSQYY6));


                //原籍
                int i_CSNY7 = getinfo.GetMatchIndex(lbSQYY7, getTxt);
                jblst.Add(new FlagItem(i_CSNY7, lbSQYY7));

                //政治面貌
                int i_CSNY8 = getinfo.GetMatchIndex(lbSQYY8, getTxt);
                jblst.Add(new FlagItem(i_CSNY8, lbSQYY8));

                //民族
                int i_CSNY9 = getinfo.GetMatchIndex(lbSQYY9, getTxt);
                jblst.Add(new FlagItem(i_CSNY9, lbSQYY9));

                //毕业院校
                int i_CSNY10 = getinfo.GetMatchIndex(lbSQYY10, getTxt);
                jblst.Add(new FlagItem(i_CSNY10, lbSQYY10));

                //自我评价
                int Flag_ZWPJ_Index = getinfo.GetMatchIndex(lbSQYY11, getTxt);
                jblst.Add(new FlagItem(Flag_ZWPJ_Index, lbSQYY11));

                // 教育经历
                int i_CSNY12 = getinfo.GetMatchIndex(lbSQYY12, getTxt);
                jblst.Add(new FlagItem(i_CSNY12, lbSQYY12));

                // 教育经历
                int i_CSNY13 = getinfo.GetMatchIndex(lbSQYY13, getTxt);
                jblst.Add(new FlagItem(i_CSNY13, lbSQYY13));

                // 项目经验
                int Flag_XMJL_Index = getinfo.GetMatchIndex(lbSQYY14, getTxt);
                jblst.Add(new FlagItem(Flag_XMJL_Index, lbSQYY14));

                //语言能力
                int i_CSNY15 = getinfo.GetMatchIndex(lbSQYY15, getTxt);
                jblst.Add(new FlagItem(i_CSNY15, lbSQYY15));

                //现居住地
                int i_CSNY16 = getinfo.GetMatchIndex(lbSQYY16, getTxt);
                jblst.Add(new FlagItem(i_CSNY16, lbSQYY16));

                //手机
                int i_CSNY17 = getinfo.GetMatchIndex(lbSQYY17, getTxt);
                jblst.Add(new FlagItem(i_CSNY17, lbSQYY17));

                //Email
                int i_CSNY18 = getTxt.ToLower().IndexOf("email");
                // Searched in a lower-cased copy, so Email, EMAIL and email all match; the stored
                // label string is only a tag and is not compared anywhere.
                jblst.Add(new FlagItem(i_CSNY18, lbSQYY18));

                //IT 技能
                int i_CSNY19 = getTxt.ToLower().IndexOf("it技能");
                // Same lower-casing for IT技能, so the heading is found whatever the case of its
                // Latin letters.
                jblst.Add(new FlagItem(i_CSNY19, lbSQYY19));

                //电子邮件
                int i_CSNY20 = getinfo.GetMatchIndex(lbSQYY20, getTxt);
                jblst.Add(new FlagItem(i_CSNY20, lbSQYY20));

                //得意な学科
                int i_CSNY21 = getinfo.GetMatchIndex(lbSQYY21, getTxt);
                jblst.Add(new FlagItem(i_CSNY21, lbSQYY21));

                //户籍
                int i_CSNY22 = getinfo.GetMatchIndex(lbSQYY22, getTxt);
                jblst.Add(new FlagItem(i_CSNY22, lbSQYY22));

                int i_CSNY23 = getinfo.GetMatchIndex(lbSQYY23, getTxt);
                jblst.Add(new FlagItem(i_CSNY23, lbSQYY23));

                int i_CSNY24 = getinfo.GetMatchIndex(lbSQYY24, getTxt);
                jblst.Add(new FlagItem(i_CSNY24, lbSQYY24));

                int i_CSNY25 = getinfo.GetMatchIndex(lbSQYY25, getTxt);
                jblst.Add(new FlagItem(i_CSNY25, lbSQYY25));

                int i_CSNY26 = getinfo.GetMatchIndex(lbSQYY26, getTxt);
                jblst.Add(new FlagItem(i_CSNY26, lbSQYY26));

                int i_CSNY27 = getinfo.GetMatchIndex(lbSQYY27, getTxt);
                jblst.Add(new FlagItem(i_CSNY27, lbSQYY27));

                int i_CSNY28 = getinfo.GetMatchIndex(lbSQYY28, getTxt);
                jblst.Add(new FlagItem(i_CSNY28, lbSQYY28));

                int i_CSNY29 = getinfo.GetMatchIndex(lbSQYY29, getTxt);
                jblst.Add(new FlagItem(i_CSNY29, lbSQYY29));

                int i_CSNY30 = getinfo.GetMatchIndex(lbSQYY30, getTxt);
                jblst.Add(new FlagItem(i_CSNY30, lbSQYY30));

                int i_CSNY31 = getinfo.GetMatchIndex(lbSQYY31, getTxt);
                jblst.Add(new FlagItem(i_CSNY31, lbSQYY31));

                int i_CSNY32 = getinfo.GetMatchIndex(lbSQYY32, getTxt);
                jblst.Add(new FlagItem(i_CSNY32, lbSQYY32));

                int i_CSNY33 = getinfo.GetMatchIndex(lbSQYY33, getTxt);
                jblst.Add(new FlagItem(i_CSNY33, lbSQYY33));

                int i_CSNY34 = getinfo.GetMatchIndex(lbSQYY34, getTxt);
                jblst.Add(new FlagItem(i_CSNY34, lbSQYY34));

                int i_CSNY35 = getinfo.GetMatchIndex(lbSQYY35, getTxt);
                jblst.Add(new FlagItem(i_CSNY35, lbSQYY35));

                int i_CSNY36 = getinfo.GetMatchIndex(lbSQYY36, getTxt);
                jblst.Add(new FlagItem(i_CSNY36, lbSQYY36));

                int i_CSNY37 = getinfo.GetMatchIndex(lbSQYY37, getTxt);
                jblst.Add(new FlagItem(i_CSNY37, lbSQYY37));

                int i_CSNY38 = getinfo.GetMatchIndex(lbSQYY38, getTxt);
                jblst.Add(new FlagItem(i_CSNY38, lbSQYY38));

                int i_CSNY39 = getinfo.GetMatchIndex(lbSQYY39, getTxt);
                jblst.Add(new FlagItem(i_CSNY39, lbSQYY39));

                int i_CSNY40 = getinfo.GetMatchIndex(lbSQYY40, getTxt);
                jblst.Add(new FlagItem(i_CSNY40, lbSQYY40));

                int i_CSNY41 = getinfo.GetMatchIndex(lbSQYY41, getTxt);
                jblst.Add(new FlagItem(i_CSNY41, lbSQYY41));

                //工作经历
                int Flag_GZJL_Index = -1;
                // When 求职意向 is found past position 0, the first 工作经验 after it is used, so mentions
                // in the header area are skipped; otherwise the last occurrence in the whole text
                // is used. A miss is still recorded as -1.
                if (i_QZYX > 0)
                {
                    Flag_GZJL_Index = getTxt.IndexOf(lbSGYY4, i_QZYX);
                    jblst.Add(new FlagItem(Flag_GZJL_Index, lbSGYY4));
                }
                else
                {
                    Flag_GZJL_Index = getTxt.LastIndexOf(lbSGYY4);
                    jblst.Add(new FlagItem(Flag_GZJL_Index, lbSGYY4));
                }

                //性别判断求出基本信息
                string zhXb1 = "男■";
                // Gender is read from a marker, the sex character followed by ■. 男■ is tested
                // first, a match at position 0 is ignored, and the value saved to A0102 and passed
                // to the duplicate check keeps the ■ character.
                string zhXb2 = "女■";
                int Flag_zhXb1 = getinfo.GetMatchIndex(zhXb1, getTxt);
                int Flag_zhXb2 = getinfo.GetMatchIndex(zhXb2, getTxt);
                string zhXb_Value = "";
                if (Flag_zhXb1 > 0)
                {
                    zhXb_Value = zhXb1;
                    // Only the local i_XB moves, to the marker minus the label length, so for 性別男■
                    // with the marker at 52 it becomes 50, where 性別 would start; the 性別 entry
                    // already in jblst keeps its original position. The moved value feeds only the
                    // name fallback.
                    i_XB = Flag_zhXb1 - labXB.Length;
                }
                else if (Flag_zhXb2 > 0)
                {
                    zhXb_Value = zhXb2;
                    i_XB = Flag_zhXb2 - labXB.Length;
                }

                string xm = "";

                // The name runs from the end of 氏名 to the nearest later label. Example: 氏名 at 10
                // and 性別 at 16 gives Substring(12, 4), with full-width and ASCII colons removed
                // afterwards.
                if (i_XM >= 0)
                {
                    int nextLabelIndex = 1000000;
                    string sbx = "";
                    foreach (FlagItem fi in jblst)
                    {
                        // The strict > means a label found at the same position as 氏名 never ends
                        // it, and the < keeps the nearest one; sbx changes together with
                        // nextLabelIndex, so it names the label that actually ended the name.
                        if (fi.Index > i_XM && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                            sbx = fi.Value;
                        }
                    }

                    // With no later label nextLabelIndex stays 1000000, and for any text shorter
                    // than that the guard fails, leaving the name empty rather than running to the
                    // end.
                    if (getTxt.Length > nextLabelIndex - i_XM - labXM.Length)
                    {
                        xm = getTxt.Substring(i_XM + labXM.Length, nextLabelIndex - i_XM - labXM.Length).Replace("：", "").Replace(":", "");
                    }
                    // A name longer than three characters is cut to its first three unless the
                    // gender label ended it; with 年龄 following instead, ten characters of text
                    // shrink to three.
                    if (xm.Length > 3)
                        if (sbx != labXB)
                            xm = xm.Substring(0, 3);
                }
                else if (i_XB - Flag_JBXX_Index - JBXXBQ.Length - labXB.Length > 0)
                {
                    // Without a name label, the name is taken from just after the 基本信息/个人信息
                    // heading up to i_XB less the label length, then 姓, 名, 性, 别 and colons are
                    // stripped. Example: heading at 0 (four characters) and i_XB at 12 gives
                    // Substring(4, 6). The branch runs only when that length is positive.
                    xm = getTxt.Substring(Flag_JBXX_Index + JBXXBQ.Length, (i_XB - Flag_JBXX_Index - JBXXBQ.Length - labXB.Length)).Trim().Replace("姓", "").Trim().Replace("名", "").Trim().Replace("性", "").Trim().Replace("别", "").Trim().Replace("：", "").Trim().Replace(":", "");
                }


                // jz stays empty and is inserted into A0125, which the post-insert UPDATE then
                // sets to the new row's own ID.
                string jz = "";
                string gzdd = "";
                // Address comes from 現住所〒, and any label recorded as 地址 is not allowed to end it.
                // 现住址 is consulted only when the first label is absent or at position 0.
                if (i_XZZ > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_XZZ && fi.Index < nextLabelIndex && fi.Value != "地址")
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_XZZ - labJlWeb.Length)
                    {
                        gzdd = getTxt.Substring(i_XZZ + labJlWeb.Length, nextLabelIndex - i_XZZ - labJlWeb.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_XzZ > 0)
                {
                    // Second address label; here any later label may end the value, and the same
                    // length guard leaves it empty when no later label exists.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_XzZ && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_XzZ - labXzz.Length)
                    {
                        gzdd = getTxt.Substring(i_XzZ + labXzz.Length, nextLabelIndex - i_XzZ - labXzz.Length).Replace("：", "").Replace(":", "");
                    }
                }

                string csny = "";
                // Birth candidates are tried in the order 出生日期, 出生年月, 出身年月, then 年龄; only the
                // first one found past position 0 is used, even if its extracted value turns out
                // empty, so later labels are not consulted.
                if (i_CsNy > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CsNy && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_CsNy - labCsNy.Length)
                    {
                        csny = getTxt.Substring(i_CsNy + labCsNy.Length, nextLabelIndex - i_CsNy - labCsNy.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY2 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY2 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_CSNY2 - lbCSYY2.Length)
                    {
                        csny = getTxt.Substring(i_CSNY2 + lbCSYY2.Length, nextLabelIndex - i_CSNY2 - lbCSYY2.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY3 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY3 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_CSNY3 - lbCSYY3.Length)
                    {
                        csny = getTxt.Substring(i_CSNY3 + lbCSYY3.Length, nextLabelIndex - i_CSNY3 - lbCSYY3.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_NL > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_NL && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - i_NL - labDH.Length)
                    {
                        csny = getTxt.Substring(i_NL + labDH.Length, nextLabelIndex - i_NL - labDH.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    // Used only when none of the four birth labels was found past position 0; it
                    // searches the whole text without a label.
                    csny = getinfo.getBirthForOther(getTxt);
                }
                // This data-access object is used only for the parameterised UPDATE after the
                // insert; the insert itself and the full-text save go through mysqldal.
                MyHRDAL.THRDAL mydal = new MyHRDAL.THRDAL();
                // Duplicates are judged on name, gender value (marker included), birth text and
                // subject. A positive ID ends the method with true before anything is written, so
                // the remaining fields are never extracted for duplicates.
                int samer = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(xm, zhXb_Value, csny, getSubject);
                if (samer > 0)
                {
                    SameResume = true;
                    SameResumeID = samer;
                    return true;
                }

                string hyzk = "";
                // 未婚 is tested before 已婚 and only matches past position 0 count; with neither,
                // A0105 is saved as an empty string.
                if (getTxt.IndexOf("未婚") > 0)
                    hyzk = "未婚";
                else if (getTxt.IndexOf("已婚") > 0)
                    hyzk = "已婚";

                string email = "";
                // When the name label lies past position 0 the email search starts there, ignoring
                // anything before the name; otherwise the whole text is searched.
                if (i_XM > 0)
                    email = getinfo.getEmail(getTxt.Substring(i_XM, getTxt.Length - i_XM));
                else
                    email = getinfo.getEmail(getTxt);
                if (email != "")
                {
                    email = email.ToLower();
                    if (email.IndexOf("电子邮件") >= 0)
                    {
                        int ix = email.IndexOf("电子邮件");
                        email = email.Substring(ix + 4, email.Length - ix - 4);
                    }
                    else if (email.IndexOf("email") >= 0)
                    {
                        int ix = email.IndexOf("email");
                        email = email.Substring(ix + 5, email.Length - ix - 5);
                    }
                    else if (email.IndexOf("e-mail") >= 0)
                    {
                        int ix = email.IndexOf("e-mail");
                        email = email.Substring(ix + 6, email.Length - ix - 6);
                    }
                }

                #region 年限

                // 工作经验求出基本信息
                string nx1 = "";
                // Work years are tried in four steps, each only while the value is still blank:
                // the regex helper, the 工作年限 label value, a keyword list, and finally the 工作经验
                // section text.
                nx1 = GetnianxianJob(getTxt);
                if (nx1.Trim() == "")
                {
                    if (i_Nx > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_Nx && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        // Unlike the name guard, this one demands a later label; a 工作年限 label with
                        // no label after it yields nothing, and the keyword list is tried next.
                        if (nextLabelIndex != 1000000)
                        {
                            nx1 = getTxt.Substring(i_Nx + labGZNX.Length, nextLabelIndex - i_Nx - labGZNX.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Keywords are tested in array order and the first one found past position 0 wins,
                // so each longer phrase precedes its prefix: 一年以上 and 一年半 come before 一年, and a
                // text containing only 一年半 stores 一年半.
                if (nx1.Trim() == "")
                {
                    string nx2 = "在读学生";
                    string nx3 = "应届毕业生";
                    string nx4 = "一年以上";
                    string nx5 = "二年以上";
                    string nx6 = "三年以上";
                    string nx7 = "五年以上";
                    string nx8 = "八年以上";
                    string nx9 = "十年以上";

                    string nx10 = "一年半";
                    string nx11 = "一年";
                    string nx12 = "二年半";
                    string nx13 = "二年";
                    string nx14 = "三年半";
                    string nx15 = "三年";
                    string nx16 = "四年半";
                    string nx17 = "四年";
                    string nx18 = "五年半";
                    string nx19 = "五年";
                    string nx20 = "半年";

                    string nx21 = "1年以上";
                    string nx22 = "2年以上";
                    string nx23 = "3年以上";
                    string[] nxstr = {nx2, nx3,
                                     nx4, nx5, nx6, nx7, nx8, nx9, 
                                     nx10, nx11, nx12, nx13, nx14, nx15,
                                     nx16, nx17, nx18, nx19, nx20, nx21,nx22,nx23
                                      };

                    // GetMatchIndex > 0 again ignores a keyword at the very start of the text.
                    for (int i = 0; i < nxstr.Length; i++)
                    {
                        if (getinfo.GetMatchIndex(nxstr[i].ToString(), getTxt) > 0)
                        {
                            nx1 = nxstr[i].Trim().ToString();
                            break;
                        }
                    }
                }
                if (nx1.Trim() == "")
                {
                    // The 工作经验 section is used only when the self-evaluation heading (自己ＰＲ) lies
                    // after it, and the value is cut at the next label in jblst.
                    if (Flag_GZJL_Index > 0 && Flag_ZWPJ_Index > Flag_GZJL_Index)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > Flag_GZJL_Index && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            // Example: 工作经验 at 200 and the next label at 230 store the 26
                            // characters starting at 204, with colons removed.
                            nx1 = getTxt.Substring(Flag_GZJL_Index + lbSGYY4.Length, nextLabelIndex - Flag_GZJL_Index - lbSGYY4.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                #endregion

                // 目前年薪求出基本信息
                string mqnx = "";
                // Current salary follows the usual next-label rule; this guard compares against
                // the text length, so with no later label the difference stays near 1000000 and
                // the value stays empty for ordinary texts.
                if (i_MQNX > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_MQNX && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_MQNX - labMQNX.Length < getTxt.Length)
                    {
                        // Example: 目前年薪 at 80 and the next label at 92 gives Substring(84, 8).
                        mqnx = getTxt.Substring(i_MQNX + labMQNX.Length, nextLabelIndex - i_MQNX - labMQNX.Length).Replace("：", "").Replace(":", "");
                    }
                }

                //求出学习经历
                string cursubject = "";
                // Education text comes from 教育背景, else the long Japanese history heading, else
                // 教育培训. A 专业 label may not end it, so a major listed inside the section stays in
                // the value. It is inserted into A0110, which the post-insert UPDATE overwrites.
                if (i_CSNY12 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY12 && fi.Index < nextLabelIndex && fi.Value != "专业")
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_CSNY12 - lbSQYY12.Length < getTxt.Length)
                    {
                        cursubject = getTxt.Substring(i_CSNY12 + lbSQYY12.Length, nextLabelIndex - i_CSNY12 - lbSQYY12.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY13 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY13 && fi.Index < nextLabelIndex && fi.Value != "专业")
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_CSNY13 - lbSQYY13.Length < getTxt.Length)
                    {
                        cursubject = getTxt.Substring(i_CSNY13 + lbSQYY13.Length, nextLabelIndex - i_CSNY13 - lbSQYY13.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY34 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY34 && fi.Index < nextLabelIndex && fi.Value != "专业")
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_CSNY34 - lbSQYY34.Length < getTxt.Length)
                    {
                        cursubject = getTxt.Substring(i_CSNY34 + lbSQYY34.Length, nextLabelIndex - i_CSNY34 - lbSQYY34.Length).Replace("：", "").Replace(":", "");
                    }
                }

                string dw = "";
                string gzdw = "";
                // resumesource is the analysis time in yyyy-MM-dd HH:mm:ss form and goes into
                // A0117; gzdw stays empty and fills A0116.
                string resumesource = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //电话求出基本信息
                if (i_YDDH > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        // A label recorded as 电话 may not end the mobile number, so the value runs
                        // to the next label of any other kind.
                        if (fi.Index > i_YDDH && fi.Index < nextLabelIndex && fi.Value != "电话")
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_YDDH - labYDDH.Length < getTxt.Length)
                    {
                        // Example: 移动电话 at 40 and the next label at 59 gives Substring(44, 15),
                        // which the letter and CJK cleanup below trims further.
                        dw = getTxt.Substring(i_YDDH + labYDDH.Length, nextLabelIndex - i_YDDH - labYDDH.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        // With no later label at all, the mobile value runs to the end of the text
                        // instead of staying empty.
                        dw = getTxt.Substring(i_YDDH + labYDDH.Length, getTxt.Length - i_YDDH - labYDDH.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Other phone labels are consulted only when none of 移动电话, 家庭电话 and 公司电话 was found
                // (-1 each); a home or office label alone leaves dw as found above, possibly
                // empty.
                if (i_YDDH == -1 && i_JTDH == -1 && i_GSDH == -1)
                {
                    if (i_GzjlJ > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            // As for the mobile label, a 电话 entry may not end the 联系电话 value.
                            if (fi.Index > i_GzjlJ && fi.Index < nextLabelIndex && fi.Value != labDzyXsX)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - i_GzjlJ - labYXK.Length > getTxt.Length)
                        {
                            // Without a usable later label, at most 11 characters after the label
                            // are taken. Example: 联系电话 at 50 in a 300-character text gives
                            // Substring(54, 11).
                            dw = getTxt.Substring(i_GzjlJ + labYXK.Length, Math.Min(11, getTxt.Length - i_GzjlJ - labYXK.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            dw = getTxt.Substring(i_GzjlJ + labYXK.Length, nextLabelIndex - i_GzjlJ - labYXK.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (i_DZYXW > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_DZYXW && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - i_DZYXW - labDzyXsX.Length > getTxt.Length)
                        {
                            dw = getTxt.Substring(i_DZYXW + labDzyXsX.Length, Math.Min(11, getTxt.Length - i_DZYXW - labDzyXsX.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            dw = getTxt.Substring(i_DZYXW + labDzyXsX.Length, nextLabelIndex - i_DZYXW - labDzyXsX.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (i_CSNY17 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_CSNY17 && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - i_CSNY17 - lbSQYY17.Length > getTxt.Length)
                        {
                            dw = getTxt.Substring(i_CSNY17 + lbSQYY17.Length, Math.Min(11, getTxt.Length - i_CSNY17 - lbSQYY17.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            dw = getTxt.Substring(i_CSNY17 + lbSQYY17.Length, nextLabelIndex - i_CSNY17 - lbSQYY17.Length).Replace("：", "").Replace(":", "");
                        }
                    }


                    if (dw.Trim() == "")
                    {
                        // Last resort when every label-based attempt left dw blank: the first run
                        // of 11 or 12 digits anywhere in the text, or an empty string.
                        dw = Getphone51job(getTxt);
                    }
                }
                // Removes every character above U+00FF and every ASCII letter, keeping digits,
                // spaces and punctuation. Example: Tel12345678901 becomes 12345678901. The pattern
                // also matches empty strings, which Replace turns into nothing, so other
                // characters are untouched.
                dw = System.Text.RegularExpressions.Regex.Replace(dw, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");

                string hj = "";
                // Registered residence tries 户口所在地, 户口, 原籍, 本籍, then 户籍, using the first found
                // past position 0. Only this first label caps the value at 4 characters when no
                // usable later label exists; the others require a later label.
                if (i_CSNY32 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY32 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - i_CSNY32 - lbSQYY32.Length > getTxt.Length)
                    {
                        // Example: 户口所在地 at 100 with no later label in a 200-character text gives
                        // Substring(105, 4).
                        hj = getTxt.Substring(i_CSNY32 + lbSQYY32.Length, Math.Min(4, getTxt.Length - i_CSNY32 - lbSQYY32.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        hj = getTxt.Substring(i_CSNY32 + lbSQYY32.Length, nextLabelIndex - i_CSNY32 - lbSQYY32.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_H_k > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_H_k && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    // For 户口 and the remaining residence labels, a missing later label leaves hj
                    // empty.
                    if (nextLabelIndex != 1000000)
                    {
                        hj = getTxt.Substring(i_H_k + labHJSZD.Length, nextLabelIndex - i_H_k - labHJSZD.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY7 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY7 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hj = getTxt.Substring(i_CSNY7 + lbSQYY7.Length, nextLabelIndex - i_CSNY7 - lbSQYY7.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY22 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY22 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hj = getTxt.Substring(i_CSNY22 + lbSQYY22.Length, nextLabelIndex - i_CSNY22 - lbSQYY22.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY37 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY37 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hj = getTxt.Substring(i_CSNY37 + lbSQYY37.Length, nextLabelIndex - i_CSNY37 - lbSQYY37.Length).Replace("：", "").Replace(":", "");
                    }
                }

                string xlgx = "";
                // Education level comes from the text-wide helper first; label-based extraction
                // runs only when that returns empty or the placeholder 未填写.
                xlgx = getinfo.getXueLiWgx2(getTxt);
                if (xlgx == "" || xlgx == "未填写")
                {
                    if (i_CSNY5 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            // 专业 may not end the 学历以及专业 value, so the major stays in it.
                            if (fi.Index > i_CSNY5 && fi.Index < nextLabelIndex && fi.Value != labZY)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            xlgx = getTxt.Substring(i_CSNY5 + lbSGYY5.Length, nextLabelIndex - i_CSNY5 - lbSGYY5.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (i_XLG > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_XLG && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex - i_XLG - labXLK.Length < getTxt.Length)
                        {
                            xlgx = getTxt.Substring(i_XLG + labXLK.Length, nextLabelIndex - i_XLG - labXLK.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (xlgx == "" || xlgx == "未填写")
                    {
                        xlgx = getinfo.getXueLiWgx2(getTxt);
                    }
                }

                //简历存储
                string Cv = "'" + SqlText(xm) + "','" + zhXb_Value + "','" + SqlText(csny) + "','" + SqlText(gzdd) + "','" + SqlText(mqnx) + "'";
                Cv += ",'" + SqlText(cursubject) + "','" + SqlText(email) + "','" + gzdw + "','" + resumesource + "','" + SqlText(dw) + "'";
                // These 14 values match, in order, A0101, A0102, A0103, A0112, A0109, A0110,
                // A0122, A0116, A0117, A0118, A0104, A0111, A0125 and A0124; every free-text value
                // goes through SqlText, and the rest are fixed strings, the timestamp or empty.
                No1insert = Cv + ",'" + SqlText(nx1) + "','" + SqlText(hj) + "','" + jz + "','" + SqlText(xlgx) + "'";

                //QZYXJN位置
                int pdqz = getinfo.GetMatchIndex(labQZYXJN, getTxt);
                string gzcl = "全职";
                string qbz1 = "兼职";
                string qbz2 = "全/兼职";
                string qzzt = "";
                // 全职 is tested before 全/兼职 and 兼职; 全/兼职 does not contain 全职, so it can still be
                // reached, and it precedes 兼职, which it also contains. The value goes into A0201.
                string[] qzztmat = { gzcl, qbz2, qbz1 };
                for (int i = 0; i < qzztmat.Length; i++)
                {
                    if (getinfo.GetMatchIndex(qzztmat[i].ToString(), getTxt) > 0)
                    {
                        qzzt = qzztmat[i].ToString();
                        break;
                    }
                }

                // When 志望の動機 is absent, the 寻求职位 position stands in for it, both for the szhy
                // block and for the 期望职位 fallback test further down.
                if (i_CSNY26 < 0)
                    i_CSNY26 = getinfo.GetMatchIndex("寻求职位", getTxt);
                //期望工作地区   
                string qwz = "";
                string qwdq = "";
                string yqgz = "";
                string szhy = "";
                // qwz (A0203) comes from 志望, qwdq (A0202) from 目标地点, yqgz (A0205) from 希望月給 and
                // szhy (A0204) from the position label; the blocks that follow fill each one from
                // other labels only when its primary label is missing.
                if (i_CSNY23 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY23 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        qwz = getTxt.Substring(i_CSNY23 + lbSQYY23.Length, nextLabelIndex - i_CSNY23 - lbSQYY23.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (i_CSNY24 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY24 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        qwdq = getTxt.Substring(i_CSNY24 + lbSQYY24.Length, nextLabelIndex - i_CSNY24 - lbSQYY24.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (i_CSNY25 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY25 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        yqgz = getTxt.Substring(i_CSNY25 + lbSQYY25.Length, nextLabelIndex - i_CSNY25 - lbSQYY25.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (i_CSNY26 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY26 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    // This block uses the text-length guard, unlike the three before it, so a
                    // position label with no later label stays empty rather than being skipped by
                    // a sentinel test.
                    if (nextLabelIndex - i_CSNY26 - lbSQYY26.Length < getTxt.Length)
                    {
                        szhy = getTxt.Substring(i_CSNY26 + lbSQYY26.Length, nextLabelIndex - i_CSNY26 - lbSQYY26.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Fallbacks run only when the primary index is negative, so a primary label at
                // position 0 leaves the field empty instead of using these.
                if (i_CSNY23 < 0 && i_QWHY > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_QWHY && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        qwz = getTxt.Substring(i_QWHY + labQWHY.Length, nextLabelIndex - i_QWHY - labQWHY.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (i_CSNY24 < 0 && i_WGZDD > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_WGZDD && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        qwdq = getTxt.Substring(i_WGZDD + labQWGZDD.Length, nextLabelIndex - i_WGZDD - labQWGZDD.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Salary falls back to 期望薪资 first, then 期望薪金.
                if (i_CSNY25 < 0)
                {
                    if (i_WXZ > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_WXZ && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex - i_WXZ - labQWXZ.Length < getTxt.Length)
                        {
                            yqgz = getTxt.Substring(i_WXZ + labQWXZ.Length, nextLabelIndex - i_WXZ - labQWXZ.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (i_CSNY27 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem fi in jblst)
                        {
                            if (fi.Index > i_CSNY27 && fi.Index < nextLabelIndex)
                            {
                                nextLabelIndex = fi.Index;
                            }
                        }
                        if (nextLabelIndex - i_CSNY27 - lbSQYY27.Length < getTxt.Length)
                        {
                            yqgz = getTxt.Substring(i_CSNY27 + lbSQYY27.Length, nextLabelIndex - i_CSNY27 - lbSQYY27.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Falls back to 期望职位 only when both 志望の動機 and 寻求职位 are missing, since i_CSNY26 was
                // already replaced by the 寻求职位 position above.
                if (i_CSNY26 < 0 && i_YX > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_YX && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        szhy = getTxt.Substring(i_YX + labQWZW.Length, nextLabelIndex - i_YX - labQWZW.Length).Replace("：", "").Replace(":", "");
                    }
                }

                MyHRDAL.THRDAL mysqldal = new MyHRDAL.THRDAL();
                try
                {
                    string sUID = "";
                    sUID = getUser;
                    // An empty getDate means now; otherwise it must parse, and a parse error lands
                    // in the catch below, returning false before any insert.
                    if (getDate == "")
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    else
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");

                    No2insert = "";
                    Cv = No2insert;
                    // No2insert is emptied first, so the value list starts with the job type
                    // string.
                    Cv += "'" + qzzt + "','" + SqlText(qwdq) + "'";
                    Cv += ",'" + SqlText(qwz) + "','" + SqlText(szhy) + "','" + SqlText(yqgz) + "'";
                    // Values open with qzzt, qwdq, qwz, szhy and yqgz for A0201 to A0205, then the
                    // 14 basic values, the user twice for OPName and RKName, the subject, the date
                    // twice for OPDate and RKDate, and the marital status for A0105.
                    No2insert = Cv + "," + No1insert + ",'" + SqlText(sUID) + "','" + SqlText(sUID) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + hyzk + "' ";

                    string Fields = "";
                    Fields = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    // Columns and values are paired by position only; adding a column means adding
                    // its value at the same place in the value list.
                    Fields += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105";
                    string getQzxxcom = "insert into ZPResumeInfo(" + Fields + ")values(" + No2insert + "); select @@IDentity";
                    // The batch ends with select @@IDentity, so the scalar is the new row ID; null
                    // leads to false.
                    object getQzxx = mysqldal.ExecuteScalar(getQzxxcom);
                    if (getQzxx != null)
                    {
                        try
                        {
                            string str_3 = "";

                            //求职意向
                            int Flag_QZYX_Index = getinfo.GetMatchIndex(ZPYXBQ, getTxt);
                            // Post-insert stage: section headings join jblst now, so each section
                            // text ends at the next heading or field label.
                            jblst.Add(new FlagItem(Flag_QZYX_Index, ZPYXBQ));

                            //自我评价
                            int Flag_ZWPJ_Index2 = -1;
                            int hblta_GZJL_Index = -1;
                            int hblta_XMJL_Index = -1;
                            int hblta_JYJL_Index = -1;
                            int hblta_ZS_Index = -1;
                            int hblta_YY_Index = -1;
                            int hblta_ItJn_Index = -1;
                            int hblta_PXJL_Index = -1;

                            string strhlta = "";
                            //用于获取本简历的内容文本结构
                            strhlta = getTxt;

                            Flag_ZWPJ_Index2 = getinfo.GetMatchIndex(ZWPJBQ, strhlta);
                            jblst.Add(new FlagItem(Flag_ZWPJ_Index2, ZWPJBQ));

                            hblta_XMJL_Index = getinfo.GetMatchIndex(XMJLBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_XMJL_Index, XMJLBQ));

                            hblta_JYJL_Index = getinfo.GetMatchIndex(JYJLBQ, strhlta);
                            // When 教育经历 is missing, 教育背景 replaces the heading string, and its
                            // length is what the section cut below skips.
                            if (hblta_JYJL_Index < 0)
                            {
                                JYJLBQ = "教育背景";
                                hblta_JYJL_Index = getinfo.GetMatchIndex(JYJLBQ, strhlta);
                                jblst.Add(new FlagItem(hblta_JYJL_Index, JYJLBQ));
                            }
                            else
                            {
                                jblst.Add(new FlagItem(hblta_JYJL_Index, JYJLBQ));
                            }
                            hblta_ZS_Index = getinfo.GetMatchIndex(ZSBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_ZS_Index, ZSBQ));

                            // The 得意な学科 heading is searched from the education heading onward, so
                            // an earlier mention is ignored; without an education heading the
                            // whole text is searched.
                            if (hblta_JYJL_Index > 0)
                            {
                                hblta_YY_Index = strhlta.IndexOf(YYBQ, hblta_JYJL_Index);
                                jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                            }
                            else if (hblta_GZJL_Index > 0)
                            {
                                hblta_YY_Index = strhlta.IndexOf(YYBQ, hblta_GZJL_Index);
                                jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                            }
                            else
                            {
                                hblta_YY_Index = getinfo.GetMatchIndex(YYBQ, strhlta);
                                jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                            }
                            hblta_ItJn_Index = getinfo.GetMatchIndex(ITJNBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_ItJn_Index, ITJNBQ));

                            hblta_PXJL_Index = getinfo.GetMatchIndex(PXJLBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_PXJL_Index, PXJLBQ));

                            // The work heading is searched after 求职意向 when that heading lies past
                            // position 0, otherwise from the start.
                            if (Flag_QZYX_Index > 0)
                            {
                                hblta_GZJL_Index = strhlta.IndexOf(GZJLBQ, Flag_QZYX_Index);
                                jblst.Add(new FlagItem(hblta_GZJL_Index, GZJLBQ));
                            }
                            else
                            {
                                hblta_GZJL_Index = getinfo.GetMatchIndex(GZJLBQ, strhlta);
                                jblst.Add(new FlagItem(hblta_GZJL_Index, GZJLBQ));
                            }
                            string strzxsc = "";
                            string strYyps = "";
                            string strZxss = "";

                            // Each section runs from the end of its heading to the nearest later
                            // jblst position, ignoring the address label; single quotes are
                            // doubled because the text is placed in the SQL string directly.
                            if (hblta_JYJL_Index > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem fi in jblst)
                                {
                                    if (fi.Index > hblta_JYJL_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                    {
                                        nextLabelIndex = fi.Index;
                                    }
                                }
                                // nextLabelIndex != 1000000 keeps a section with no later heading
                                // empty, so the last section of a text is not captured here.
                                if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_JYJL_Index - JYJLBQ.Length < strhlta.Length)
                                {
                                    strzxsc = strhlta.Substring(hblta_JYJL_Index + JYJLBQ.Length, nextLabelIndex - hblta_JYJL_Index - JYJLBQ.Length).Replace("'", "''");
                                }
                            }
                            if (hblta_GZJL_Index > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem fi in jblst)
                                {
                                    if (fi.Index > hblta_GZJL_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                    {
                                        nextLabelIndex = fi.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_GZJL_Index - GZJLBQ.Length < strhlta.Length)
                                {
                                    strYyps = strhlta.Substring(hblta_GZJL_Index + GZJLBQ.Length, nextLabelIndex - hblta_GZJL_Index - GZJLBQ.Length).Replace("'", "''");
                                }
                            }
                            if (hblta_YY_Index > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem fi in jblst)
                                {
                                    if (fi.Index > hblta_YY_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                    {
                                        nextLabelIndex = fi.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_YY_Index - YYBQ.Length < strhlta.Length)
                                {
                                    strZxss = strhlta.Substring(hblta_YY_Index + YYBQ.Length, nextLabelIndex - hblta_YY_Index - YYBQ.Length).Replace("'", "''");
                                }
                            }


                            // Writes the row's own ID into A0125, education text into A0110
                            // (replacing the inserted value), work text into F1 through a
                            // parameter, and 得意な学科 text into F2.
                            SqlCommand ob = new SqlCommand("update ZPResumeInfo set A0125='" + getQzxx.ToString() + "',A0110='" + strzxsc + "',F1=@strF2,F2='" + strZxss + "' where ID=" + getQzxx.ToString());
                            // strYyps already has its quotes doubled, so each original ' ends up
                            // as ’’ here; the text parameter avoids any length limit on the work
                            // section.
                            ob.Parameters.Add("@strF2", SqlDbType.Text).Value = strYyps.Replace("'", "’");
                            mydal.ExecuteNonQuery(ob);

                            // Delete and insert run in one batch, so the ID ends up with a single
                            // full-text row even if one already existed.
                            str_3 = "delete from ZPResumeInfo_3 where ResumeID=" + getQzxx.ToString();
                            str_3 = str_3 + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + getQzxx.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            mysqldal.ExecuteNonQuery(str_3);
                        }
                        catch (Exception)
                        {
                            // The main row already exists, so a failure in the section update or
                            // full-text save still returns true, leaving those columns as first
                            // inserted.
                            return true;
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    // Covers the date parse, the insert and anything else in this block before the
                    // post-insert stage.
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception during extraction, including Substring range errors, becomes
                // false; no row has been written by then.
                return false;
            }
        }

        /// <summary>
        /// Overload for Chinese labels (姓名, 性别, 居住地, 自我评价) that also stores MessageID and
        /// ResumeName (as A0123) and fills OPName but not RKName. Its extraction is not inside a
        /// try, so exceptions raised before the insert reach the caller; from the insert on, errors
        /// are caught.
        /// </summary>
        public Boolean Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            GetBaseInfo getinfo = new GetBaseInfo();
            ClearHtml getcleanhtml = new ClearHtml();

            //基本信息 
            string No1insert = "";
            string No2insert = "";

            //基本信息标签
            string JBXXBQ = "基本信息";
            string ZPYXBQ = "求职意向";
            string ZWPJBQ = "自我评价";
            string GZJLBQ = "工作经验";
            string XMJLBQ = "项目经验";
            string JYJLBQ = "教育经历";
            string ZSBQ = "证书";
            // Here 语言能力 takes the place 得意な学科 has in the other overload, and its section text goes
            // to F2.
            string YYBQ = "语言能力";
            string ITJNBQ = "IT技能";
            string PXJLBQ = "培训经历";
            //----------------------------分析开始-----------------------------------------

            //基本信息分析 标识符1----基本信息目录的位置
            int Flag_JBXX_Index = getinfo.GetMatchIndex(JBXXBQ, getTxt);
            if (Flag_JBXX_Index < 0)
            {
                Flag_JBXX_Index = getinfo.GetMatchIndex("个人信息", getTxt);
            }

            System.Collections.ArrayList jblst = new System.Collections.ArrayList();

            //姓名
            string labXM = "姓名";
            //性别
            string labXB = "性别";
            //现住址
            string labJlWeb = "居住地";
            //工作年限
            string labGZNX = "工作年限";
            //户口
            string labHJSZD = "户口";
            //目前年新
            string labMQNX = "目前年薪";
            //地址
            string labDz = "地址";
            //邮编
            string labYb = "邮编";
            //家庭电话
            string labJTDH = "家庭电话";
            //移动电话
            string labYDDH = "移动电话";
            //个人主页
            string labJLWeb = "个人主页";
            //公司电话
            string labGsDh = "公司电话";
            //传呼机
            string labChjh = "传呼机";
            //证件类型
            string labZhjl = "证件类型";
            //证件号
            string labZhjhm = "证件号";
            //毕业学校
            string labByXx = "毕业学校";
            //学历
            string labXLK = "学历";
            //联系电话
            string labYXK = "联系电话";
            //年龄
            string labDH = "年龄";
            //工作类型
            string gzlx = "工作类型";
            //教育程度
            string xlcd = "教育程度";
            //期望职位
            string labQwgzdu = "期望职位";
            //期望薪资
            string labQwxz = "期望薪资";
            //期望工作地点
            string labQwgzdd = "期望工作地点";
            //期望行业
            string labQwhy = "期望行业";
            //职业专长 
            string labZyzc = "职业专长";
            //电子邮箱 
            string labDzyx = "电子邮箱";
            //电话 
            string labDzyxsx = "电话";
            //求职意向
            string labQzyxjn = "求职意向";
            //到岗所需时间
            string labDgsxSj = "到岗所需时间";
            //出生年月
            string labCsNy = "出生日期";
            //现住址
            string labXzz = "现住址";
            //专业
            string labZy = "专业";
            //出生年月
            string lbCSYY2 = "出生年月";
            //出生年月
            string lbCSYY3 = "出身年月";
            //工作经验
            string lbSGYY4 = "工作经验";
            //学历以及专业
            string lbSGYY5 = "学历以及专业";
            //Email
            string lbSQYY6 = "E-mail";
            //原籍
            string lbSQYY7 = "原籍";
            //政治面貌
            string lbSQYY8 = "政治面貌";
            //民族
            string lbSQYY9 = "民族";
            //毕业院校
            string lbSQYY10 = "毕业院校";

            //自我评价
            string lbSQYY11 = "自我评价";
            //教育经历
            string lbSQYY12 = "教育背景";
            //教育经历
            string lbSQYY13 = "教育经历";
            //项目经验
            string lbSQYY14 = "项目经验";

            //语言能力
            string lbSQYY15 = "语言能力";
            // 现居住地
            string lbSQYY16 = "现居住地";

            // 手机
            string lbSQYY17 = "手机";

            // Email
            string lbSQYY18 = "Email";

            string lbSQYY19 = "IT技能";
            // Email
            string lbSQYY20 = "电子邮件";
            // 特长
            string lbSQYY21 = "特长技能";
            //户籍
            string lbSQYY22 = "籍贯";
            //志望工作
            string lbSQYY23 = "希望行业";
            // From about lbSQYY21 on the list differs from the other overload: 籍贯 (lbSQYY22) and
            // 户籍 (lbSQYY40) feed the residence chain, while 希望行业, 期望工资 and 目标职能 are the primary
            // expected-job labels.
            string lbSQYY24 = "目标地点";
            string lbSQYY25 = "期望工资";
            string lbSQYY26 = "目标职能";
            string lbSQYY27 = "期望薪金";
            string lbSQYY28 = "英语水平";
            string lbSQYY29 = "技术特长";
            string lbSQYY30 = "工作经历";
            string lbSQYY31 = "国籍";
            string lbSQYY32 = "户口所在地";
            string lbSQYY33 = "婚姻状况";
            string lbSQYY34 = "教育培训";
            string lbSQYY35 = "联系方式";
            string lbSQYY36 = "所在地区";
            string lbSQYY37 = "健康状况";
            string lbSQYY38 = "婚否";
            string lbSQYY39 = "身高";
            string lbSQYY40 = "户籍";
            string lbSQYY41 = "希望职能";
            /*姓名*/
            int i_XM = getinfo.GetMatchIndex(labXM, getTxt);
            jblst.Add(new FlagItem(i_XM, labXM));

            /*性别*/
            int i_XB = getinfo.GetMatchIndex(labXB, getTxt);
            jblst.Add(new FlagItem(i_XB, labXB));

            /*现住址*/
            int i_XZZ = getinfo.GetMatchIndex(labJlWeb, getTxt);
            jblst.Add(new FlagItem(i_XZZ, labJlWeb));

            /*工作年限*/
            int i_Nx = getinfo.GetMatchIndex(labGZNX, getTxt);
            jblst.Add(new FlagItem(i_Nx, labGZNX));

            /*户口*/
            int i_H_k = getinfo.GetMatchIndex(labHJSZD, getTxt);
            jblst.Add(new FlagItem(i_H_k, labHJSZD));

            /*目前年薪*/
            int i_MQNX = getinfo.GetMatchIndex(labMQNX, getTxt);
            jblst.Add(new FlagItem(i_MQNX, labMQNX));

            /*地址*/
            int i_DZ = getinfo.GetMatchIndex(labDz, getTxt);
            jblst.Add(new FlagItem(i_DZ, labDz));

            /*邮编*/
            int i_YB = getinfo.GetMatchIndex(labYb, getTxt);
            jblst.Add(new FlagItem(i_YB, labYb));

            /*家庭电话*/
            int i_JTDH = getinfo.GetMatchIndex(labJTDH, getTxt);
            jblst.Add(new FlagItem(i_JTDH, labJTDH));

            /*移动电话*/
            int i_YDDH = getinfo.GetMatchIndex(labYDDH, getTxt);
            jblst.Add(new FlagItem(i_YDDH, labYDDH));

            /*个人主页*/
            int i_Grzy = getinfo.GetMatchIndex(labJLWeb, getTxt);
            jblst.Add(new FlagItem(i_Grzy, labJLWeb));

            /*公司电话*/
            int i_GSDH = getinfo.GetMatchIndex(labGsDh, getTxt);
            jblst.Add(new FlagItem(i_GSDH, labGsDh));

            /*传呼机*/
            int i_Ddj = getinfo.GetMatchIndex(labChjh, getTxt);
            jblst.Add(new FlagItem(i_Ddj, labChjh));

            /*证件类型*/
            int i_Jj = getinfo.GetMatchIndex(labZhjl, getTxt);
            jblst.Add(new FlagItem(i_Jj, labZhjl));

            /*证件号*/
            int i_Zhjhm = getinfo.GetMatchIndex(labZhjhm, getTxt);
            jblst.Add(new FlagItem(i_Zhjhm, labZhjhm));

            /*毕业学校 */
            int i_Xxao = getinfo.GetMatchIndex(labByXx, getTxt);
            jblst.Add(new FlagItem(i_Xxao, labByXx));

            /*学历*/
            int i_XLG = getinfo.GetMatchIndex(labXLK, getTxt);
            jblst.Add(new FlagItem(i_XLG, labXLK));

            /*联系电话*/
            int i_GzjlJ = getinfo.GetMatchIndex(labYXK, getTxt);
            jblst.Add(new FlagItem(i_GzjlJ, labYXK));

            /*年龄*/
            int i_NL = getinfo.GetMatchIndex(labDH, getTxt);
            jblst.Add(new FlagItem(i_NL, labDH));

            //工作类型
            int i_GZLX = getinfo.GetMatchIndex(gzlx, getTxt);
            jblst.Add(new FlagItem(i_GZLX, gzlx));

            //教育程度
            int i_Jyjl = getinfo.GetMatchIndex(xlcd, getTxt);
            jblst.Add(new FlagItem(i_Jyjl, xlcd));

            /*期望职位*/
            int i_YX = getinfo.GetMatchIndex(labQwgzdu, getTxt);
            jblst.Add(new FlagItem(i_YX, labQwgzdu));

            /*期望薪资*/
            int i_WXZ = getinfo.GetMatchIndex(labQwxz, getTxt);
            jblst.Add(new FlagItem(i_WXZ, labQwxz));

            /*期望工作地点*/
            int i_WGZDD = getinfo.GetMatchIndex(labQwgzdd, getTxt);
            jblst.Add(new FlagItem(i_WGZDD, labQwgzdd));

            /*期望行业*/
            int i_QWHY = getinfo.GetMatchIndex(labQwhy, getTxt);
            jblst.Add(new FlagItem(i_QWHY, labQwhy));

            /*职业专长 */
            int i_ZYZC = getinfo.GetMatchIndex(labZyzc, getTxt);
            jblst.Add(new FlagItem(i_ZYZC, labZyzc));

            /*电子邮箱 */
            int i_DZYX = getinfo.GetMatchIndex(labDzyx, getTxt);
            jblst.Add(new FlagItem(i_DZYX, labDzyx));

            /*电话 */
            int i_DZYXW = getinfo.GetMatchIndex(labDzyxsx, getTxt);
            jblst.Add(new FlagItem(i_DZYXW, labDzyxsx));

            /*求职意向*/
            int i_QZYX = getinfo.GetMatchIndex(labQzyxjn, getTxt);
            jblst.Add(new FlagItem(i_QZYX, labQzyxjn));

            /*到岗所需时间*/
            int i_DGSXSJ = getinfo.GetMatchIndex(labDgsxSj, getTxt);
            jblst.Add(new FlagItem(i_DGSXSJ, labDgsxSj));

            /*出生年月*/
            int i_CsNy = getinfo.GetMatchIndex(labCsNy, getTxt);
            jblst.Add(new FlagItem(i_CsNy, labCsNy));

            /*现住址 */
            int i_XzZ = getinfo.GetMatchIndex(labXzz, getTxt);
            jblst.Add(new FlagItem(i_XzZ, labXzz));

            /*专业*/
            int i_ZY = getinfo.GetMatchIndex(labZy, getTxt);
            jblst.Add(new FlagItem(i_ZY, labZy));

            //出生年月2
            int i_CSNY2 = getinfo.GetMatchIndex(lbCSYY2, getTxt);
            jblst.Add(new FlagItem(i_CSNY2, lbCSYY2));

            //出生年月3
            int i_CSNY3 = getinfo.GetMatchIndex(lbCSYY3, getTxt);
            jblst.Add(new FlagItem(i_CSNY3, lbCSYY3));

            //学历以及专业
            int i_CSNY5 = getinfo.GetMatchIndex(lbSGYY5, getTxt);
            jblst.Add(new FlagItem(i_CSNY5, lbSGYY5));


            //E-mail
            int i_CSNY6 = getinfo.GetMatchIndex(lbSQYY6, getTxt);
            jblst.Add(new FlagItem(i_CSNY6, lbSQYY6));


            //原籍
            int i_CSNY7 = getinfo.GetMatchIndex(lbSQYY7, getTxt);
            jblst.Add(new FlagItem(i_CSNY7, lbSQYY7));

            //政治面貌
            int i_CSNY8 = getinfo.GetMatchIndex(lbSQYY8, getTxt);
            jblst.Add(new FlagItem(i_CSNY8, lbSQYY8));

            //民族
            int i_CSNY9 = getinfo.GetMatchIndex(lbSQYY9, getTxt);
            jblst.Add(new FlagItem(i_CSNY9, lbSQYY9));

            //毕业院校
            int i_CSNY10 = getinfo.GetMatchIndex(lbSQYY10, getTxt);
            jblst.Add(new FlagItem(i_CSNY10, lbSQYY10));

            //自我评价
            int FlagZwpj = getinfo.GetMatchIndex(lbSQYY11, getTxt);
            jblst.Add(new FlagItem(FlagZwpj, lbSQYY11));

            // 教育经历
            int i_CSNY12 = getinfo.GetMatchIndex(lbSQYY12, getTxt);
            jblst.Add(new FlagItem(i_CSNY12, lbSQYY12));

            // 教育经历
            int i_CSNY13 = getinfo.GetMatchIndex(lbSQYY13, getTxt);
            jblst.Add(new FlagItem(i_CSNY13, lbSQYY13));

            // 项目经验
            int Flag_XMJL_Index = getinfo.GetMatchIndex(lbSQYY14, getTxt);
            jblst.Add(new FlagItem(Flag_XMJL_Index, lbSQYY14));

            //语言能力
            int i_CSNY15 = getinfo.GetMatchIndex(lbSQYY15, getTxt);
            jblst.Add(new FlagItem(i_CSNY15, lbSQYY15));

            //现居住地
            int i_CSNY16 = getinfo.GetMatchIndex(lbSQYY16, getTxt);
            jblst.Add(new FlagItem(i_CSNY16, lbSQYY16));

            //手机
            int i_CSNY17 = getinfo.GetMatchIndex(lbSQYY17, getTxt);
            jblst.Add(new FlagItem(i_CSNY17, lbSQYY17));

            //Email
            int i_CSNY18 = getTxt.ToLower().IndexOf("email");
            jblst.Add(new FlagItem(i_CSNY18, lbSQYY18));

            //IT 技能
            int i_CSNY19 = getTxt.ToLower().IndexOf("it技能");
            jblst.Add(new FlagItem(i_CSNY19, lbSQYY19));


            //电子邮件
            int i_CSNY20 = getinfo.GetMatchIndex(lbSQYY20, getTxt);
            jblst.Add(new FlagItem(i_CSNY20, lbSQYY20));

            //特长技能
            int i_CSNY21 = getinfo.GetMatchIndex(lbSQYY21, getTxt);
            jblst.Add(new FlagItem(i_CSNY21, lbSQYY21));

            //籍贯
            int i_CSNY22 = getinfo.GetMatchIndex(lbSQYY22, getTxt);
            jblst.Add(new FlagItem(i_CSNY22, lbSQYY22));

            int i_CSNY23 = getinfo.GetMatchIndex(lbSQYY23, getTxt);
            jblst.Add(new FlagItem(i_CSNY23, lbSQYY23));

            int i_CSNY24 = getinfo.GetMatchIndex(lbSQYY24, getTxt);
            jblst.Add(new FlagItem(i_CSNY24, lbSQYY24));

            int i_CSNY25 = getinfo.GetMatchIndex(lbSQYY25, getTxt);
            jblst.Add(new FlagItem(i_CSNY25, lbSQYY25));

            int i_CSNY26 = getinfo.GetMatchIndex(lbSQYY26, getTxt);
            jblst.Add(new FlagItem(i_CSNY26, lbSQYY26));

            int i_CSNY27 = getinfo.GetMatchIndex(lbSQYY27, getTxt);
            jblst.Add(new FlagItem(i_CSNY27, lbSQYY27));

            int i_CSNY28 = getinfo.GetMatchIndex(lbSQYY28, getTxt);
            jblst.Add(new FlagItem(i_CSNY28, lbSQYY28));

            int i_CSNY29 = getinfo.GetMatchIndex(lbSQYY29, getTxt);
            jblst.Add(new FlagItem(i_CSNY29, lbSQYY29));

            int i_CSNY30 = getinfo.GetMatchIndex(lbSQYY30, getTxt);
            jblst.Add(new FlagItem(i_CSNY30, lbSQYY30));

            int i_CSNY31 = getinfo.GetMatchIndex(lbSQYY31, getTxt);
            jblst.Add(new FlagItem(i_CSNY31, lbSQYY31));

            int i_CSNY32 = getinfo.GetMatchIndex(lbSQYY32, getTxt);
            jblst.Add(new FlagItem(i_CSNY32, lbSQYY32));

            int i_CSNY33 = getinfo.GetMatchIndex(lbSQYY33, getTxt);
            jblst.Add(new FlagItem(i_CSNY33, lbSQYY33));

            int i_CSNY34 = getinfo.GetMatchIndex(lbSQYY34, getTxt);
            jblst.Add(new FlagItem(i_CSNY34, lbSQYY34));

            int i_CSNY35 = getinfo.GetMatchIndex(lbSQYY35, getTxt);
            jblst.Add(new FlagItem(i_CSNY35, lbSQYY35));

            int i_CSNY36 = getinfo.GetMatchIndex(lbSQYY36, getTxt);
            jblst.Add(new FlagItem(i_CSNY36, lbSQYY36));

            int i_CSNY37 = getinfo.GetMatchIndex(lbSQYY37, getTxt);
            jblst.Add(new FlagItem(i_CSNY37, lbSQYY37));

            int i_CSNY38 = getinfo.GetMatchIndex(lbSQYY38, getTxt);
            jblst.Add(new FlagItem(i_CSNY38, lbSQYY38));

            int i_CSNY39 = getinfo.GetMatchIndex(lbSQYY39, getTxt);
            jblst.Add(new FlagItem(i_CSNY39, lbSQYY39));

            int i_CSNY40 = getinfo.GetMatchIndex(lbSQYY40, getTxt);
            jblst.Add(new FlagItem(i_CSNY40, lbSQYY40));

            int i_CSNY41 = getinfo.GetMatchIndex(lbSQYY41, getTxt);
            jblst.Add(new FlagItem(i_CSNY41, lbSQYY41));


            //工作经历

            int Flag_GZJL_Index = -1;
            // Same rule as the other overload: first 工作经验 after 求职意向, else the last one in the
            // text.
            if (i_QZYX > 0)
            {
                Flag_GZJL_Index = getTxt.IndexOf(lbSGYY4, i_QZYX);
                jblst.Add(new FlagItem(Flag_GZJL_Index, lbSGYY4));
            }
            else
            {
                Flag_GZJL_Index = getTxt.LastIndexOf(lbSGYY4);
                jblst.Add(new FlagItem(Flag_GZJL_Index, lbSGYY4));
            }


            //性别判断求出基本信息
            string zhXb1 = "男";
            // Here gender is a bare 男 or 女 anywhere past position 0, with 男 tested first, so any 男
            // past the start decides the value even when 女 appears earlier. Example: 女 at 20 and 男
            // at 300 store 男.
            string zhXb2 = "女";
            int Flag_zhXb1 = getinfo.GetMatchIndex(zhXb1, getTxt);
            int Flag_zhXb2 = getinfo.GetMatchIndex(zhXb2, getTxt);
            string zhXb_Value = "";
            if (Flag_zhXb1 > 0)
            {
                zhXb_Value = zhXb1;
                // Only the local i_XB moves, for the name fallback; jblst keeps the 性别 label
                // position.
                i_XB = Flag_zhXb1 - labXB.Length;
            }
            else if (Flag_zhXb2 > 0)
            {
                zhXb_Value = zhXb2;
                i_XB = Flag_zhXb2 - labXB.Length;
            }

            string xm = "";

            // Same name rule as the other overload: text up to the next label, colons removed, cut
            // to three characters unless 性别 ended it.
            if (i_XM >= 0)
            {
                int nextLabelIndex = 1000000;
                string sbx = "";
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_XM && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                        sbx = fi.Value;
                    }
                }

                if (getTxt.Length > nextLabelIndex - i_XM - labXM.Length)
                {
                    xm = getTxt.Substring(i_XM + labXM.Length, nextLabelIndex - i_XM - labXM.Length).Replace("：", "").Replace(":", "");
                }
                if (xm.Length > 3)
                    if (sbx != "性别")
                        xm = xm.Substring(0, 3);
            }
            else if (i_XB - Flag_JBXX_Index - JBXXBQ.Length - labXB.Length > 0)
            {
                xm = getTxt.Substring(Flag_JBXX_Index + JBXXBQ.Length, i_XB - Flag_JBXX_Index - JBXXBQ.Length - labXB.Length).Trim().Replace("姓", "").Trim().Replace("名", "").Trim().Replace("性", "").Trim().Replace("别", "").Trim().Replace("：", "").Trim().Replace(":", "");
            }


            string jz = "";
            string gzdd = "";
            if (i_XZZ > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_XZZ && fi.Index < nextLabelIndex && fi.Value != "地址")
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Most blocks in this overload require a later label (nextLabelIndex != 1000000),
                // so a field whose label is the last one found stays empty.
                if (nextLabelIndex != 1000000)
                {
                    gzdd = getTxt.Substring(i_XZZ + labJlWeb.Length, nextLabelIndex - i_XZZ - labJlWeb.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_XzZ > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_XzZ && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    gzdd = getTxt.Substring(i_XzZ + labXzz.Length, nextLabelIndex - i_XzZ - labXzz.Length).Replace("：", "").Replace(":", "");
                }
            }
            string csny = "";
            if (i_CsNy > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CsNy && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    csny = getTxt.Substring(i_CsNy + labCsNy.Length, nextLabelIndex - i_CsNy - labCsNy.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY2 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY2 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    csny = getTxt.Substring(i_CSNY2 + lbCSYY2.Length, nextLabelIndex - i_CSNY2 - lbCSYY2.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY3 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY3 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    csny = getTxt.Substring(i_CSNY3 + lbCSYY3.Length, nextLabelIndex - i_CSNY3 - lbCSYY3.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_NL > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_NL && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    csny = getTxt.Substring(i_NL + labDH.Length, nextLabelIndex - i_NL - labDH.Length).Replace("：", "").Replace(":", "");
                }
            }
            else
            {
                // Whole-text birth search, used only when none of the four birth labels was found
                // past position 0.
                csny = getinfo.getBirthForOther(getTxt);
            }
            MyHRDAL.THRDAL mydal = new MyHRDAL.THRDAL();
            // Same duplicate test as the other overload; a match returns true before anything is
            // written and before the remaining fields are extracted.
            int samer = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(xm, zhXb_Value, csny, subject);
            if (samer > 0)
            {
                SameResume = true;
                SameResumeID = samer;
                return true;
            }

            string hyzk = "";
            // 未婚 is tested before 已婚, and only matches past position 0 count.
            if (getTxt.IndexOf("未婚") > 0)
                hyzk = "未婚";
            else if (getTxt.IndexOf("已婚") > 0)
                hyzk = "已婚";

            string email = "";
            if (i_XM > 0)
                email = getinfo.getEmail(getTxt.Substring(i_XM, getTxt.Length - i_XM));
            else
                email = getinfo.getEmail(getTxt);
            // Same lower-casing and label stripping as the other overload: 电子邮件, then email, then
            // e-mail.
            if (email != "")
            {
                email = email.ToLower();
                if (email.IndexOf("电子邮件") >= 0)
                {
                    int ix = email.IndexOf("电子邮件");
                    email = email.Substring(ix + 4, email.Length - ix - 4);
                }
                else if (email.IndexOf("email") >= 0)
                {
                    int ix = email.IndexOf("email");
                    email = email.Substring(ix + 5, email.Length - ix - 5);
                }
                else if (email.IndexOf("e-mail") >= 0)
                {
                    int ix = email.IndexOf("e-mail");
                    email = email.Substring(ix + 6, email.Length - ix - 6);
                }
            }

            #region 年限

            // 工作经验求出基本信息
            string gzjy = "";
            // The work-years value is called gzjy here and follows the same four steps: regex
            // helper, 工作年限 label, keyword list, 工作经验 section.
            gzjy = GetnianxianJob(getTxt);
            if (gzjy.Trim() == "")
            {
                if (i_Nx > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_Nx && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        gzjy = getTxt.Substring(i_Nx + labGZNX.Length, nextLabelIndex - i_Nx - labGZNX.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            // Same keyword list and order, so longer phrases such as 一年半 are found before their
            // prefix 一年.
            if (gzjy.Trim() == "")
            {
                string nx2 = "在读学生";
                string nx3 = "应届毕业生";
                string nx4 = "一年以上";
                string nx5 = "二年以上";
                string nx6 = "三年以上";
                string nx7 = "五年以上";
                string nx8 = "八年以上";
                string nx9 = "十年以上";

                string nx10 = "一年半";
                string nx11 = "一年";
                string nx12 = "二年半";
                string nx13 = "二年";
                string nx14 = "三年半";
                string nx15 = "三年";
                string nx16 = "四年半";
                string nx17 = "四年";
                string nx18 = "五年半";
                string nx19 = "五年";
                string nx20 = "半年";

                string nx21 = "1年以上";
                string nx22 = "2年以上";
                string nx23 = "3年以上";
                string[] nxstr = {nx2, nx3,
                                 nx4, nx5, nx6, nx7, nx8, nx9, 
                                 nx10, nx11, nx12, nx13, nx14, nx15,
                                 nx16, nx17, nx18, nx19, nx20, nx21,nx22,nx23
                                  };

                for (int i = 0; i < nxstr.Length; i++)
                {
                    if (getinfo.GetMatchIndex(nxstr[i].ToString(), getTxt) > 0)
                    {
                        gzjy = nxstr[i].Trim().ToString();
                        break;
                    }
                }
            }
            if (gzjy.Trim() == "")
            {
                // The section fallback requires the 自我评价 heading to lie after the work heading.
                if (Flag_GZJL_Index > 0 && FlagZwpj > Flag_GZJL_Index)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > Flag_GZJL_Index && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        gzjy = getTxt.Substring(Flag_GZJL_Index + lbSGYY4.Length, nextLabelIndex - Flag_GZJL_Index - lbSGYY4.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            #endregion

            // 目前年薪求出基本信息
            string mqnx = "";
            // Salary keeps the text-length guard in this overload too, so it stays empty when no
            // label follows it.
            if (i_MQNX > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_MQNX && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - i_MQNX - labMQNX.Length < getTxt.Length)
                {
                    mqnx = getTxt.Substring(i_MQNX + labMQNX.Length, nextLabelIndex - i_MQNX - labMQNX.Length).Replace("：", "").Replace(":", "");
                }
            }

            //求出学习经历
            string cursubject = "";
            // Education text labels here are 教育背景, 教育经历 and 教育培训; 专业 still cannot end the value.
            if (i_CSNY12 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY12 && fi.Index < nextLabelIndex && fi.Value != "专业")
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - i_CSNY12 - lbSQYY12.Length < getTxt.Length)
                {
                    cursubject = getTxt.Substring(i_CSNY12 + lbSQYY12.Length, nextLabelIndex - i_CSNY12 - lbSQYY12.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY13 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY13 && fi.Index < nextLabelIndex && fi.Value != "专业")
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - i_CSNY13 - lbSQYY13.Length < getTxt.Length)
                {
                    cursubject = getTxt.Substring(i_CSNY13 + lbSQYY13.Length, nextLabelIndex - i_CSNY13 - lbSQYY13.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY34 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY34 && fi.Index < nextLabelIndex && fi.Value != "专业")
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - i_CSNY34 - lbSQYY34.Length < getTxt.Length)
                {
                    cursubject = getTxt.Substring(i_CSNY34 + lbSQYY34.Length, nextLabelIndex - i_CSNY34 - lbSQYY34.Length).Replace("：", "").Replace(":", "");
                }
            }

            string dw = "";
            // dwsx stays empty and fills A0116.
            string dwsx = "";
            string resumesource = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            //电话求出基本信息
            if (i_YDDH > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_YDDH && fi.Index < nextLabelIndex && fi.Value != "电话")
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Unlike the other overload, a mobile number with no later label is left empty
                // instead of running to the end of the text.
                if (nextLabelIndex != 1000000)
                {
                    dw = getTxt.Substring(i_YDDH + labYDDH.Length, nextLabelIndex - i_YDDH - labYDDH.Length).Replace("：", "").Replace(":", "");
                }
            }
            // Same fallback order when no phone label was found at all: 联系电话, 电话, 手机 (each capped
            // at 11 characters without a usable later label), then the digit-run helper.
            if (i_YDDH == -1 && i_JTDH == -1 && i_GSDH == -1)
            {
                if (i_GzjlJ > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_GzjlJ && fi.Index < nextLabelIndex && fi.Value != labDzyxsx)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - i_GzjlJ - labYXK.Length > getTxt.Length)
                    {
                        // Example: 联系电话 at 50 in a 300-character text with no later label gives
                        // Substring(54, 11).
                        dw = getTxt.Substring(i_GzjlJ + labYXK.Length, Math.Min(11, getTxt.Length - i_GzjlJ - labYXK.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        dw = getTxt.Substring(i_GzjlJ + labYXK.Length, nextLabelIndex - i_GzjlJ - labYXK.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_DZYXW > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_DZYXW && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - i_DZYXW - labDzyxsx.Length > getTxt.Length)
                    {
                        dw = getTxt.Substring(i_DZYXW + labDzyxsx.Length, Math.Min(11, getTxt.Length - i_DZYXW - labDzyxsx.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        dw = getTxt.Substring(i_DZYXW + labDzyxsx.Length, nextLabelIndex - i_DZYXW - labDzyxsx.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY17 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY17 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - i_CSNY17 - lbSQYY17.Length > getTxt.Length)
                    {
                        dw = getTxt.Substring(i_CSNY17 + lbSQYY17.Length, Math.Min(11, getTxt.Length - i_CSNY17 - lbSQYY17.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        dw = getTxt.Substring(i_CSNY17 + lbSQYY17.Length, nextLabelIndex - i_CSNY17 - lbSQYY17.Length).Replace("：", "").Replace(":", "");
                    }
                }

                if (dw.Trim() == "")
                {
                    dw = Getphone51job(getTxt);
                }
            }
            // Same removal of non-Latin-1 characters and ASCII letters as in the other overload.
            dw = System.Text.RegularExpressions.Regex.Replace(dw, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");

            string hj = "";
            // Residence chain here: 户口所在地 (4-character cap without a later label), 户口, 原籍, 籍贯,
            // then 户籍.
            if (i_CSNY32 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY32 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex == 1000000 || nextLabelIndex - i_CSNY32 - lbSQYY32.Length > getTxt.Length)
                {
                    // Example: 户口所在地 at 100 in a 200-character text with no later label gives
                    // Substring(105, 4).
                    hj = getTxt.Substring(i_CSNY32 + lbSQYY32.Length, Math.Min(4, getTxt.Length - i_CSNY32 - lbSQYY32.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    hj = getTxt.Substring(i_CSNY32 + lbSQYY32.Length, nextLabelIndex - i_CSNY32 - lbSQYY32.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_H_k > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_H_k && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    hj = getTxt.Substring(i_H_k + labHJSZD.Length, nextLabelIndex - i_H_k - labHJSZD.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY7 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY7 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    hj = getTxt.Substring(i_CSNY7 + lbSQYY7.Length, nextLabelIndex - i_CSNY7 - lbSQYY7.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY22 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY22 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    hj = getTxt.Substring(i_CSNY22 + lbSQYY22.Length, nextLabelIndex - i_CSNY22 - lbSQYY22.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (i_CSNY40 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY40 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    hj = getTxt.Substring(i_CSNY40 + lbSQYY40.Length, nextLabelIndex - i_CSNY40 - lbSQYY40.Length).Replace("：", "").Replace(":", "");
                }
            }

            string xlgx = "";
            // Education level uses the text-wide helper first, then 学历以及专业 or 学历 when it returns
            // empty or 未填写.
            xlgx = getinfo.getXueLiWgx2(getTxt);
            if (xlgx == "" || xlgx == "未填写")
            {
                if (i_CSNY5 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY5 && fi.Index < nextLabelIndex && fi.Value != labZy)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    // This branch uses the text-length guard, so 学历以及专业 with no later label stays
                    // empty for ordinary texts.
                    if (nextLabelIndex - i_CSNY5 - lbSGYY5.Length < getTxt.Length)
                    {
                        xlgx = getTxt.Substring(i_CSNY5 + lbSGYY5.Length, nextLabelIndex - i_CSNY5 - lbSGYY5.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_XLG > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_XLG && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex - i_XLG - labXLK.Length < getTxt.Length)
                    {
                        xlgx = getTxt.Substring(i_XLG + labXLK.Length, nextLabelIndex - i_XLG - labXLK.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (xlgx == "" || xlgx == "未填写")
                {
                    xlgx = getinfo.getXueLiWgx2(getTxt);
                }
            }

            //简历存储
            string Cv = "'" + SqlText(xm) + "','" + zhXb_Value + "','" + SqlText(csny) + "','" + SqlText(gzdd) + "','" + SqlText(mqnx) + "'";
            Cv += ",'" + SqlText(cursubject) + "','" + SqlText(email) + "','" + dwsx + "','" + resumesource + "','" + SqlText(dw) + "'";
            // Same 14-value order as the other overload, with gzjy for A0104 and dwsx for A0116.
            No1insert = Cv + ",'" + SqlText(gzjy) + "','" + SqlText(hj) + "','" + jz + "','" + SqlText(xlgx) + "'";

            //QZYXJN位置
            int pdqz = getinfo.GetMatchIndex(labQzyxjn, getTxt);
            string gzcl = "全职";
            string qbz1 = "兼职";
            string qbz2 = "全/兼职";
            string qzzt = "";
            string[] qzztmat = { gzcl, qbz2, qbz1 };
            // 全职, then 全/兼职, then 兼职, each matching only past position 0.
            for (int i = 0; i < qzztmat.Length; i++)
            {
                if (getinfo.GetMatchIndex(qzztmat[i].ToString(), getTxt) > 0)
                {
                    qzzt = qzztmat[i].ToString();
                    break;
                }
            }

            if (i_CSNY26 < 0)
                i_CSNY26 = getinfo.GetMatchIndex("寻求职位", getTxt);
            //期望工作地区   
            string qwz = "";
            string qwdq = "";
            string yqgz = "";
            string szhy = "";
            // Primary labels here: 希望行业 for A0203, 目标地点 for A0202, 期望工资 for A0205 and 目标职能 for
            // A0204; the fallbacks below follow the same rules as in the other overload.
            if (i_CSNY23 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY23 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    qwz = getTxt.Substring(i_CSNY23 + lbSQYY23.Length, nextLabelIndex - i_CSNY23 - lbSQYY23.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (i_CSNY24 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY24 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    qwdq = getTxt.Substring(i_CSNY24 + lbSQYY24.Length, nextLabelIndex - i_CSNY24 - lbSQYY24.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (i_CSNY25 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY25 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    yqgz = getTxt.Substring(i_CSNY25 + lbSQYY25.Length, nextLabelIndex - i_CSNY25 - lbSQYY25.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (i_CSNY26 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_CSNY26 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // This block keeps the text-length guard, unlike its neighbours, so a position
                // label with no later label stays empty.
                if (nextLabelIndex - i_CSNY26 - lbSQYY26.Length < getTxt.Length)
                {
                    szhy = getTxt.Substring(i_CSNY26 + lbSQYY26.Length, nextLabelIndex - i_CSNY26 - lbSQYY26.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (i_CSNY23 < 0 && i_QWHY > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_QWHY && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    qwz = getTxt.Substring(i_QWHY + labQwhy.Length, nextLabelIndex - i_QWHY - labQwhy.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (i_CSNY24 < 0 && i_WGZDD > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_WGZDD && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    qwdq = getTxt.Substring(i_WGZDD + labQwgzdd.Length, nextLabelIndex - i_WGZDD - labQwgzdd.Length).Replace("：", "").Replace(":", "");
                }
            }
            // Salary falls back to 期望薪资, then 期望薪金, only when 期望工资 is missing.
            if (i_CSNY25 < 0)
            {
                if (i_WXZ > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_WXZ && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        yqgz = getTxt.Substring(i_WXZ + labQwxz.Length, nextLabelIndex - i_WXZ - labQwxz.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (i_CSNY27 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in jblst)
                    {
                        if (fi.Index > i_CSNY27 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        yqgz = getTxt.Substring(i_CSNY27 + lbSQYY27.Length, nextLabelIndex - i_CSNY27 - lbSQYY27.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            // Falls back to 期望职位 only when both 目标职能 and 寻求职位 are missing.
            if (i_CSNY26 < 0 && i_YX > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in jblst)
                {
                    if (fi.Index > i_YX && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    szhy = getTxt.Substring(i_YX + labQwgzdu.Length, nextLabelIndex - i_YX - labQwgzdu.Length).Replace("：", "").Replace(":", "");
                }
            }

            // Runs the insert and the full-text save; the parameterised UPDATE uses mydal.
            MyHRDAL.THRDAL mysqldal = new MyHRDAL.THRDAL();
            try
            {
                string sUID = "";
                sUID = getUser;
                No2insert = "";
                Cv = No2insert;
                Cv += "'" + qzzt + "','" + SqlText(qwdq) + "'";
                Cv += ",'" + SqlText(qwz) + "','" + SqlText(szhy) + "','" + SqlText(yqgz) + "'";
                // Only one copy of the user is appended here; MessageID, ResumeName, subject, date
                // and marital status follow in the INSERT string itself.
                No2insert = Cv + "," + No1insert + ",'" + SqlText(sUID) + "'";

                // Date is converted without an empty check; Convert.ToDateTime throws
                // FormatException on an empty or malformed string, which the catch below turns
                // into false with nothing inserted. Column and value counts are both 25.
                No2insert = "insert into ZPResumeInfo(A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103,A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105 )values(" + No2insert + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + hyzk + "'); select @@IDentity";
                // The scalar is the new row ID from select @@IDentity; null leads to false.
                object myTest = mysqldal.ExecuteScalar(No2insert);
                if (myTest != null)
                {
                    try
                    {
                        string str_3 = "";

                        //求职意向
                        int Flag_QZYX_Index = getinfo.GetMatchIndex(ZPYXBQ, getTxt);
                        // Post-insert stage, built the same way as in the other overload, with
                        // 语言能力 as the third section.
                        jblst.Add(new FlagItem(Flag_QZYX_Index, ZPYXBQ));

                        //自我评价
                        int Flag_ZWPJ_Index = -1;
                        int hblta_GZJL_Index = -1;
                        int hblta_XMJL_Index = -1;
                        int hblta_JYJL_Index = -1;
                        int hblta_ZS_Index = -1;
                        int hblta_YY_Index = -1;
                        int hblta_ItJn_Index = -1;
                        int hblta_PXJL_Index = -1;

                        string strhlta = "";
                        //用于获取本简历的内容文本结构
                        strhlta = getTxt;
                        Flag_ZWPJ_Index = getinfo.GetMatchIndex(ZWPJBQ, strhlta);
                        jblst.Add(new FlagItem(Flag_ZWPJ_Index, ZWPJBQ));

                        hblta_XMJL_Index = getinfo.GetMatchIndex(XMJLBQ, strhlta);
                        jblst.Add(new FlagItem(hblta_XMJL_Index, XMJLBQ));

                        // When 教育经历 is missing, 教育背景 replaces the heading string, and its length
                        // is used for the cut below.
                        hblta_JYJL_Index = getinfo.GetMatchIndex(JYJLBQ, strhlta);
                        if (hblta_JYJL_Index < 0)
                        {
                            JYJLBQ = "教育背景";
                            hblta_JYJL_Index = getinfo.GetMatchIndex(JYJLBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_JYJL_Index, JYJLBQ));
                        }
                        else
                        {
                            jblst.Add(new FlagItem(hblta_JYJL_Index, JYJLBQ));
                        }
                        hblta_ZS_Index = getinfo.GetMatchIndex(ZSBQ, strhlta);
                        jblst.Add(new FlagItem(hblta_ZS_Index, ZSBQ));

                        // The language heading is searched from the education heading onward when
                        // that heading exists, otherwise across the whole text.
                        if (hblta_JYJL_Index > 0)
                        {
                            hblta_YY_Index = strhlta.IndexOf(YYBQ, hblta_JYJL_Index);
                            jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                        }
                        else if (hblta_GZJL_Index > 0)
                        {
                            hblta_YY_Index = strhlta.IndexOf(YYBQ, hblta_GZJL_Index);
                            jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                        }
                        else
                        {
                            hblta_YY_Index = getinfo.GetMatchIndex(YYBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_YY_Index, YYBQ));
                        }
                        hblta_ItJn_Index = getinfo.GetMatchIndex(ITJNBQ, strhlta);
                        jblst.Add(new FlagItem(hblta_ItJn_Index, ITJNBQ));

                        hblta_PXJL_Index = getinfo.GetMatchIndex(PXJLBQ, strhlta);
                        jblst.Add(new FlagItem(hblta_PXJL_Index, PXJLBQ));

                        // The work heading is searched after 求职意向 when that lies past position 0,
                        // otherwise from the start.
                        if (Flag_QZYX_Index > 0)
                        {
                            hblta_GZJL_Index = strhlta.IndexOf(GZJLBQ, Flag_QZYX_Index);
                            jblst.Add(new FlagItem(hblta_GZJL_Index, GZJLBQ));
                        }
                        else
                        {
                            hblta_GZJL_Index = getinfo.GetMatchIndex(GZJLBQ, strhlta);
                            jblst.Add(new FlagItem(hblta_GZJL_Index, GZJLBQ));
                        }
                        string strzxsc = "";
                        string strYyps = "";
                        string strZxss = "";

                        // Each section ends at the nearest later jblst position other than 居住地;
                        // with no later position it stays empty.
                        if (hblta_JYJL_Index > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in jblst)
                            {
                                if (fi.Index > hblta_JYJL_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_JYJL_Index - JYJLBQ.Length < strhlta.Length)
                            {
                                strzxsc = strhlta.Substring(hblta_JYJL_Index + JYJLBQ.Length, nextLabelIndex - hblta_JYJL_Index - JYJLBQ.Length).Replace("'", "''");
                            }
                        }
                        if (hblta_GZJL_Index > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in jblst)
                            {
                                if (fi.Index > hblta_GZJL_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_GZJL_Index - GZJLBQ.Length < strhlta.Length)
                            {
                                strYyps = strhlta.Substring(hblta_GZJL_Index + GZJLBQ.Length, nextLabelIndex - hblta_GZJL_Index - GZJLBQ.Length).Replace("'", "''");
                            }
                        }
                        if (hblta_YY_Index > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in jblst)
                            {
                                if (fi.Index > hblta_YY_Index && fi.Index < nextLabelIndex && fi.Value != labJlWeb)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - hblta_YY_Index - YYBQ.Length < strhlta.Length)
                            {
                                strZxss = strhlta.Substring(hblta_YY_Index + YYBQ.Length, nextLabelIndex - hblta_YY_Index - YYBQ.Length).Replace("'", "''");
                            }
                        }

                        // Same UPDATE as the other overload: row ID into A0125, education into
                        // A0110, work text into F1 through a parameter, language text into F2.
                        SqlCommand ob = new SqlCommand("update ZPResumeInfo set A0125='" + myTest.ToString() + "',A0110='" + strzxsc + "',F1=@strF2,F2='" + strZxss + "' where ID=" + myTest.ToString());
                        // The work text already has doubled quotes, so each original ' becomes ’’
                        // here.
                        ob.Parameters.Add("@strF2", SqlDbType.Text).Value = strYyps.Replace("'", "’");
                        mydal.ExecuteNonQuery(ob);

                        // Replaces any earlier full text for this ID with the current one in a
                        // single batch.
                        str_3 = "delete from ZPResumeInfo_3 where ResumeID=" + myTest.ToString();
                        str_3 = str_3 + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + myTest.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        mysqldal.ExecuteNonQuery(str_3);
                    }
                    catch (Exception)
                    {
                    }

                    // Errors in the post-insert stage are swallowed by the empty catch; true is
                    // returned because the main row exists.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Covers the date conversion, the insert and the ID check.
                return false;
            }
        }


        /// <summary>
        /// Tries three patterns in turn and returns the first non-empty match, or an empty string
        /// when none matches.
        /// </summary>
        private string GetnianxianJob(String getTxt)
        {
            string s = "";
            ClearHtml getcleanhtml = new ClearHtml();
            // Step 1: one or two Chinese numerals or digits followed by 年工作经验, returned whole;
            // 3年工作经验 stays 3年工作经验.
            Regex getnx100 = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            s = getnx100.Match(getTxt).Groups[0].Value;
            if (s.Trim() != "")
            {
                return s;
            }
            // Step 2: the 工作年限 label, an optional colon, a one- or two-character number and an
            // optional 年; the label and colons are removed, so 工作年限：5年 returns 5年.
            Regex getnx = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            s = getnx.Match(getTxt).Groups[0].Value;
            if (s.Trim() != "")
            {
                return s.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }

            // Step 3: four digits, 年, one or two digits and 月毕业, returned whole; empty when
            // absent.
            Regex gradnx = new Regex("[0-9]{4}年[0-9]{1,2}月毕业");
            s = gradnx.Match(getTxt).Groups[0].Value;

            return s;
        }
        /// <summary>
        /// Phone fallback used when label-based phone extraction left nothing.
        /// </summary>
        private string Getphone51job(String getTxt)
        {
            ClearHtml getcleanhtml = new ClearHtml();
            // Returns the first run of 11 or 12 digits; the quantifier is greedy, so a longer run
            // of digits yields its first 12. No match gives an empty string.
            Regex getphone05 = new Regex(@"[0-9]{11,12}");
            return getphone05.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }


}
