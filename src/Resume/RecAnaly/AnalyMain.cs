/*
 * Works out which resume source a text belongs to and hands it to the parser class for that
 * source. Each CheckFromWhere variant first gets the text, either by decoding bytes or by taking a
 * string. It then runs marker lookups through GetBaseInfo.GetMatchIndex, domain substring tests,
 * and keyword rules on ClearHtml.parsehtml output, and yields a numeric code where 0 means no
 * source was recognised. The ResumeAnalyMain methods call one of these detectors, decode and parse
 * the content again, build a display name and date, and switch on the code to a parser whose
 * SameResume and SameResumeID they copy when it reports success. The CheckSameResumeBy methods are
 * a separate duplicate lookup on ZPResumeInfo that first reads the repeat setting in ZPParas.
 * EncodingType, asciiFlag, SaveAnnexExcel and the SameResume pair are public instance fields that
 * detectors and dispatchers write, so one instance carries values from one call into the next.
 */
using MyHRDAL;
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// No dispatcher clears SameResume or SameResumeID before it switches to a parser, so after a
    /// call that returns false these fields still show what an earlier successful call on the same
    /// instance left there. Creating a new instance per resume avoids reading stale values.
    /// </summary>
    public class AnalyMain
    {
        #region 获取简历来源
        /// <summary>
        /// 首先通过标志性的关键字区分简历的来源网站分类；然后通过简历的文本内容中的关键字识别来源网站
        /// </summary>
        /// <param name="FilePath"></param>
        /// 
        /// <returns></returns>
        public int CheckFromWhere(string FilePath, string content = null)
        {
            // The result stays 0 until a rule matches, and each later stage is guarded by a test
            // for 0. The first stage that assigns a code therefore decides the result, and
            // CheckFromWhereUTF8 is consulted only when every stage here failed.
            int intFindResult = 0;

            string tmpStr = string.Empty;

            // Text supplied by the caller takes priority: a non-empty content string is used as it
            // stands, and the file is not opened here. Null or empty content makes the method load
            // FilePath from disk and choose its encoding from the raw bytes.
            if (!string.IsNullOrEmpty(content))
            {
                tmpStr = content;
            }
            else
            {
                byte[] redByte = File.ReadAllBytes(FilePath);

                // GetEncoding(byte[]) returns UTF-8 for a valid UTF-8 scan or an EF BB BF prefix,
                // UTF-16 for the two byte-order prefixes, and GB2312 otherwise. The keyword tests
                // below therefore see text decoded by that choice.
                tmpStr = GetEncoding(redByte).GetString(redByte);
            }

            // Every detector in this class builds its own GetBaseInfo and ClearHtml objects, and
            // no state from them is kept between calls.
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            // All three marker lookups run before any branch is taken. Only a strictly positive
            // index counts as a hit below, so the value GetMatchIndex uses for 'not found' never
            // selects a source.
            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, tmpStr);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, tmpStr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, tmpStr);

            // Precedence is strHR51 → 1, then str51job → 2, then strChinaHR → 3, and the
            // resume-library phrase also maps to 3. A page that contains both the first and second
            // markers is therefore code 1, because the first branch wins.
            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", tmpStr) > 0)
            {
                intFindResult = 3;
            }
            // Second stage: plain substring tests for site domains in a fixed order, giving codes
            // 2, 1, 23 and 27. The first three use Contains, so a hit at the very start also
            // counts. The fourth uses IndexOf greater than 0.
            if (intFindResult == 0)
            {
                if (tmpStr.Contains("51jobcdn.com"))
                {
                    intFindResult = 2;
                }
                else if (tmpStr.Contains(".zhaopin.com"))
                {
                    intFindResult = 1;
                }
                else if (tmpStr.Contains("www.shjob.cn"))
                {
                    intFindResult = 23;
                }
                else if (tmpStr.IndexOf("http://www.jobcn.com") > 0)
                {
                    intFindResult = 27;
                }
                else
                {
                    // The third stage runs on ClearHtml.parsehtml output instead of tmpStr. The
                    // final domain check further down goes back to tmpStr, because it looks for
                    // text the parsed form may not keep.
                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(tmpStr);


                    // IndexOf with a string argument is a literal search, not a regular
                    // expression. This test looks for 生, a pipe character and 户口 in a row, and a
                    // hit gives code 1 before any generic rule is tried.
                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        intFindResult = 1;
                    }
                    else
                    {
                        // Lower-casing happens after the pipe test and before the English rules,
                        // so experience, work, gender, resume and education match in any letter
                        // case. The CJK keywords are unaffected by it.
                        strhtml1 = strhtml1.ToLower();
                        // Generic Chinese resume: 姓名 (name) anywhere, or 性别 (gender) or 简历
                        // (resume) past the first character, or 工作 (work) together with 教育
                        // (education) or 大学 (university), gives 20. Example: parsed text that
                        // begins with 姓名 has it at index 0, which the >= 0 test accepts, so the
                        // result is 20.
                        if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("简历") > 0 || (strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("大学") > 0)))
                        {
                            intFindResult = 20;
                        }
                        else if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                        {
                            if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                            {
                                intFindResult = 28;
                            }
                        }
                        // Japanese resume: a form title (履歴書 or 履暦表) anywhere, together with a
                        // name label (氏名 or 名前) past position 0, gives 26. A title without a name
                        // label leaves the result at 0.
                        if (intFindResult == 0 && (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0))
                        {
                            if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                            {
                                intFindResult = 26;
                            }
                        }
                        // Extension fallback: when FilePath contains .doc, .txt or .htm past its
                        // first character, any single one of 工作, 教育 or 经历 (experience) is enough
                        // for 20. The same text from a file with another extension can therefore
                        // still end at 0 here.
                        if (intFindResult == 0 && (FilePath.IndexOf(".doc") > 0 || FilePath.IndexOf(".txt") > 0 || FilePath.IndexOf(".htm") > 0))
                        {
                            if (strhtml1.IndexOf("工作") >= 0 || strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("经历") > 0)
                            {
                                intFindResult = 20;
                            }
                        }

                        // The last keyword step returns to the raw tmpStr and looks for the domain
                        // string without the http prefix. This catches pages where only the bare
                        // domain appears, which the full-URL test in the second stage misses.
                        if (intFindResult == 0)
                        {
                            if (tmpStr.IndexOf("jobcn.com") > 0)
                            {
                                intFindResult = 27;
                            }
                        }
                    }
                }

            }

            // When every rule above failed, CheckFromWhereUTF8 runs its own marker and keyword
            // chain on the same tmpStr. It can still return 0, and callers treat 0 as an unknown
            // source and stop.
            if (intFindResult == 0)
            {
                intFindResult = CheckFromWhereUTF8(tmpStr);
            }


            return intFindResult;
        }

        /// <summary>
        /// 从字节数组判断 字符是否为UTF-8编码格式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool CheckUTF8Bytes(byte[] data)
        {
            // charByteCounter holds how many bytes the current character is expected to span while
            // it is being read. A value of 1 means the scan is between characters and the next
            // byte must be ASCII or a lead byte.
            int charByteCounter = 1;    //计算当前正分析的字符应还有的字节数   
                                        //C#中 byte的范围是(0000 0000)-(1111 1111) ：0-255  其等于Ascll码的扩展  128-255 (1000 0000)-(1111 1111) 为ASCLL码的扩展
                                        //              ASCLL码 范围是  (0000 0000)-(1111 1111)  :0-127  后128的(1000 0000)-(1111 1111)）是变异符，代表各种文字均等于ASCLL码的扩展
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                // At a character boundary an ASCII byte (below 0x80) needs no work. A lead byte is
                // shifted left one bit at a time, and each 1 that reaches the top bit adds one
                // expected byte. Example: 0xE4 (1110 0100) shifts to 0xC8 and then 0x90, both with
                // the top bit set, and then to 0x20, so the counter ends at 3: the lead byte plus
                // two continuation bytes.
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前 
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            // The compound shift keeps curByte a byte, so bits pushed past bit 7
                            // are lost and the loop stops at the first 0 among the remaining high
                            // bits.
                            charByteCounter++;
                        }
                        //标识位不能为6.
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // A counter of 1 here means the byte has the form 10xxxxxx, a
                            // continuation byte with no lead, such as a lone 0x80. A counter above
                            // 6 happens for 0xFE (7) and 0xFF (8). Either case means the data is
                            // not UTF-8.
                            return false;
                        }
                    }
                }
                else
                {
                    //中途发现标识位，而无法构成UTF-8字符串
                    //10颗头的字符出现截断了，（如果1110 那么应该有三个为一组）
                    if ((curByte & 0xC0) != 0x80)
                    {
                        // Inside a character, every byte must have 10 as its top two bits, which
                        // is 0x80 after masking with 0xC0. Any other byte ends the scan with
                        // false, and each good continuation byte lowers the counter until it is
                        // back at 1.
                        return false;
                    }
                    charByteCounter--;
                }
            }
            //出现了截断字符
            if (charByteCounter > 1)
            {
                // A counter still above 1 after the last byte means the data stops in the middle
                // of a character, for example data ending in E4 B8. An empty array, or pure ASCII,
                // leaves the counter at 1 and returns true.
                return false;
            }
            return true;
        }


        /// <summary>
        /// 获取简历的实际编码格式
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Encoding GetEncoding(byte[] bytes)
        {
            //开头【EF BB BF】表示：UTF-8
            if (bytes.Length > 2 && (CheckUTF8Bytes(bytes) || (bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF)))
            {
                // This branch needs more than two bytes and then passes on either a valid UTF-8
                // scan or the EF BB BF prefix. Plain ASCII is valid UTF-8, so an ASCII-only file
                // of three or more bytes is decoded as UTF-8 here.
                return Encoding.UTF8;
            }
            else if (bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                // FF FE is reached only after the UTF-8 branch fails. A leading 0xFF always fails
                // CheckUTF8Bytes, because its shift count reaches 8, so data with this prefix does
                // arrive here and is read as little-endian UTF-16.
                return Encoding.Unicode;
            }
            else if (bytes.Length > 1 && bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                // FE FF also fails the UTF-8 scan, because 0xFE counts to 7, and such data is read
                // as big-endian UTF-16.
                return Encoding.BigEndianUnicode;
            }
            else
            {
                // Everything else falls back to the GB2312 code page: invalid UTF-8 without a
                // prefix, and arrays of one or two bytes without a matching two-byte prefix.
                return Encoding.GetEncoding("GB2312");
            }
        }

        /*
         BOM(byte-order mark),UTF-8、Unicode等编码里面根据2个字节判断出编码类型

        码位分布                             编码方式                                 Hex   Dec

        U+00000000 – U+0000007F   0xxxxxxx 

        U+00000080 – U+000007FF   110xxxxx 10xxxxxx 

        U+00000800 – U+0000FFFF   1110xxxx 10xxxxxx 10xxxxxx

        U+00010000 – U+001FFFFF   11110xxx 10xxxxxx 10xxxxxx 10xxxxxx
        再看BOM表示。

        BOM（Byte Order Mark），在Unicode 标准中微软使用 BOM 指代字节次序标记（Byte Order Mark）。 简单的讲就是在文档开始处添加了几个字节用来表示字符编码类型。

        字符编码类型	十六进制前缀值	对应的字符表现形式
        UTF-8	    EF BB BF	        ï»¿
        UTF-16LE	FF FE	            ÿþ
        UTF-16BE	FE FF	            þÿ
        UTF-32LE	FF FE 00 00	        ÿþ
        UTF-32BE	FE FF 00 00	        þÿ

         */
        #endregion


        public AnalyMain() { }

        //GB2312 等代码页在 .NET 上要先注册代码页编码
        static AnalyMain() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        #region 来源参数配置
        /// <summary>
        /// Reads ResumeAllowRepeat from the ZPParas row whose ParaName is 默认 (default). A missing
        /// row, a NULL column or a zero gives false, which lets the CheckSameResumeBy lookups run.
        /// Any other value gives true, which makes every lookup return 0 at once. Each call runs a
        /// fresh query, so a setting changed in the table takes effect on the next lookup.
        /// </summary>
        public static bool GetResumeAllowRepeat()
        {
            THRCommand cmd = new THRCommand("select ResumeAllowRepeat from ZPParas where ParaName='默认'");
            THRDAL dal = new THRDAL();

            object obj1 = dal.ExecuteScalar(cmd);
            if (obj1 == null || obj1 == DBNull.Value || (Int32)obj1 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
        #region 查重
        /// <summary>
        /// 调用这个方法之前都需要判断是不是允许简历重复导入
        /// </summary>
        /// <param name="a0122"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        public static int CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(string a0122, string a0101, string a0102, string a0103, string subject)
        {
            // Precedence: a non-blank a0122 decides alone, even when A0101–A0103 are also filled.
            // Otherwise all three A0101–A0103 values filled use the exact three-column match, and
            // any other mix goes to the Complex query, which always filters on subject. Example:
            // a0122 blank, a0101 x, a0102 blank, a0103 y goes to Complex. Arguments must be
            // non-null because each tested value is trimmed.
            if (a0122.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0122(a0122, subject);
            }
            else if (a0101.Trim().Length > 0 && a0102.Trim().Length > 0 && a0103.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0101_A0102_A0103(a0101, a0102, a0103, subject);
            }
            else
            {
                return CheckSameResumeBy_A0101_A0102_A0103_Complex(a0101, a0102, a0103, subject);
            }
        }
        /// <summary>
        /// 调用这个方法之前都需要判断是不是允许简历重复导入
        /// </summary>
        /// <param name="a0101"></param>
        /// <param name="a0102"></param>
        /// <param name="a0103"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        public static int CheckSameResumeBy_A0101_A0102_A0103_Condition(string a0101, string a0102, string a0103, string subject)
        {
            // Same as the method above without the a0122 step. Three filled values use the exact
            // match, and one or more blank values send the call to the Complex query, which also
            // compares the subject.
            if (a0101.Trim().Length > 0 && a0102.Trim().Length > 0 && a0103.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0101_A0102_A0103(a0101, a0102, a0103, subject);
            }
            else
            {
                return CheckSameResumeBy_A0101_A0102_A0103_Complex(a0101, a0102, a0103, subject);
            }
        }

        /// <summary>
        /// 调用这个方法之前都需要判断是不是允许简历重复导入
        /// </summary>
        /// <param name="a0122"></param>
        /// <param name="a0118"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        public static int CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(string a0122, string a0118, string a0101, string a0102, string a0103, string subject)
        {
            // Precedence is a0122, then a0118, then all three of A0101–A0103. When none of these
            // can be used, the method returns 0 ('no duplicate') without touching the database,
            // and the subject is never used in a query.
            if (a0122.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0122(a0122, subject);
            }
            else if (a0118.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0118(a0118, subject);
            }
            else if (a0101.Trim().Length > 0 && a0102.Trim().Length > 0 && a0103.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0101_A0102_A0103(a0101, a0102, a0103, subject);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 调用这个方法之前都需要判断是不是允许简历重复导入
        /// </summary>
        /// <param name="a0122"></param>
        /// <param name="a0118"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        public static int CheckSameResumeBy_A0122AndA0118_A0101_A0102_A0103_Condition(string a0122, string a0118, string a0101, string a0102, string a0103, string subject)
        {
            // The paired lookup needs both a0122 and a0118. If either is blank, the pair is
            // skipped entirely and the call falls back to the three-column match or returns 0.
            if (a0122.Trim().Length > 0 && a0118.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0122_A0118(a0122, a0118, subject);
            }
            else if (a0101.Trim().Length > 0 && a0102.Trim().Length > 0 && a0103.Trim().Length > 0)
            {
                return CheckSameResumeBy_A0101_A0102_A0103(a0101, a0102, a0103, subject);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the ID of a ZPResumeInfo row whose A0122 equals the argument, or 0. The 0 covers
        /// three cases: no match, a blank argument, or a repeat setting that allows duplicates. The
        /// value is bound as a parameter, so it is compared as given, without trimming.
        /// </summary>
        public static int CheckSameResumeBy_A0122(string a0122, string subject)
        {
            // The repeat setting is checked first. When repeats are allowed no lookup runs, and
            // callers receive 0, the same value as 'no duplicate found'.
            if (GetResumeAllowRepeat())
            {
                return 0;
            }
            if (a0122.Trim().Length == 0)
            {
                return 0;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("select ID from ZPResumeInfo where A0122=@A0122");
            cmd.Parameters.AddWithValue("@A0122", a0122);
            object obj = dal.ExecuteScalar(cmd);
            // Only a null result maps to 0. Any other value goes through Convert.ToInt32, so the
            // caller receives the ID column as an int.
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same lookup as CheckSameResumeBy_A0122 but keyed on A0118. A blank argument or a
        /// repeat-allowing setting returns 0 before any query runs.
        /// </summary>
        public static int CheckSameResumeBy_A0118(string a0118, string subject)
        {
            if (GetResumeAllowRepeat())
            {
                return 0;
            }
            if (a0118.Trim().Length == 0)
            {
                return 0;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("select ID from ZPResumeInfo where A0118=@A0118");
            cmd.Parameters.AddWithValue("@A0118", a0118);
            object obj = dal.ExecuteScalar(cmd);
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Both columns must match within one row. If either argument is blank the method returns
        /// 0; it never falls back to matching on the other column alone.
        /// </summary>
        public static int CheckSameResumeBy_A0122_A0118(string a0122, string a0118, string subject)
        {
            if (GetResumeAllowRepeat())
            {
                return 0;
            }
            if (a0122.Trim().Length == 0 || a0118.Trim().Length == 0)
            {
                return 0;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("select ID from ZPResumeInfo where A0122=@A0122 and A0118=@A0118");
            cmd.Parameters.AddWithValue("@A0122", a0122);
            cmd.Parameters.AddWithValue("@A0118", a0118);
            object obj = dal.ExecuteScalar(cmd);
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Exact match on all three columns. Any blank value returns 0, which is why the public
        /// condition methods send incomplete triples to the Complex variant instead.
        /// </summary>
        private static int CheckSameResumeBy_A0101_A0102_A0103(string a0101, string a0102, string a0103, string subject)
        {
            if (GetResumeAllowRepeat())
            {
                return 0;
            }
            if (a0101.Trim().Length == 0 || a0102.Trim().Length == 0 || a0103.Trim().Length == 0)
            {
                return 0;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("select ID from ZPResumeInfo where A0101=@A0101 and A0102=@A0102 and A0103=@A0103");
            cmd.Parameters.AddWithValue("@A0101", a0101);
            cmd.Parameters.AddWithValue("@A0102", a0102);
            cmd.Parameters.AddWithValue("@A0103", a0103);
            object obj = dal.ExecuteScalar(cmd);
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds the WHERE clause step by step. Subject is always required, and each non-blank
        /// A0101–A0103 value adds one more equality with its own parameter. Example: a0101 x, a0102
        /// blank, a0103 y produces a query on Subject, A0101 and A0103. With all three blank, only
        /// the subject is compared, so two resumes with the same subject count as duplicates.
        /// </summary>
        private static int CheckSameResumeBy_A0101_A0102_A0103_Complex(string a0101, string a0102, string a0103, string subject)
        {
            if (GetResumeAllowRepeat())
            {
                return 0;
            }

            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand("select ID from ZPResumeInfo where Subject=@Subject");
            cmd.Parameters.AddWithValue("@Subject", subject);
            // The condition text and its parameter are added together, so every placeholder in
            // CommandText always has a bound value.
            if (a0101.Trim().Length > 0)
            {
                cmd.CommandText += " and A0101=@A0101";
                cmd.Parameters.AddWithValue("@A0101", a0101);
            }
            if (a0102.Trim().Length > 0)
            {
                cmd.CommandText += " and A0102=@A0102";
                cmd.Parameters.AddWithValue("@A0102", a0102);
            }
            if (a0103.Trim().Length > 0)
            {
                cmd.CommandText += " and A0103=@A0103";
                cmd.Parameters.AddWithValue("@A0103", a0103);
            }
            object obj = dal.ExecuteScalar(cmd);
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Source detection for a downloaded file. FilePath goes to WebClient.DownloadData, the
        /// bytes are decoded with Encoding.Default, and they may be decoded again as UTF-8 or
        /// UTF-16 (recorded in EncodingType). The rule chain resembles CheckFromWhere, but it adds
        /// a second lookup for code 1, a code-29 rule and an English rule with a different shape.
        /// It ends with a charset post-pass that can turn a result into 0 and set asciiFlag.
        /// </summary>
        public int CheckFromWhereForDoc(string FilePath)
        {
            int intFindResult = 0;
            string strUrl = "";
            strUrl = FilePath;
            // The client uses the process's default credentials, so a path or URL that needs the
            // current user's access can be fetched. It is disposed once decoding is done.
            WebClient MyWebClient = new WebClient();
            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string tmpStr = Encoding.Default.GetString(redByte);
            MyWebClient.Dispose();
            // Re-decoding rules. An .htm name whose text declares charset=utf-8 is decoded again
            // as UTF-8. Otherwise, an .htm or .txt name is decoded as little-endian UTF-16 when
            // the first decode shows a run of NUL-space pairs, or starts with a fixed character
            // sequence. A NUL-space run is what spaces in UTF-16 text look like when each byte is
            // read as its own character.
            if (FilePath.ToLower().IndexOf(".htm") > 0 && tmpStr.ToLower().IndexOf("text/html; charset=utf-8") > 0)
            {
                EncodingType = "UTF8";
                tmpStr = Encoding.UTF8.GetString(redByte);
            }
            else if (FilePath.ToLower().IndexOf(".htm") > 0 || FilePath.ToLower().IndexOf(".txt") > 0)
            {
                if (tmpStr.ToLower().IndexOf("\0 \0 \0 \0 \0 \0") > 0 || tmpStr.ToLower().IndexOf("\uF8F5?\0") == 0)
                {
                    EncodingType = "Unicode";
                    tmpStr = Encoding.Unicode.GetString(redByte);
                }
            }
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            // When GetMatchIndex returns -1 for strHR51, an image-host domain string is looked up
            // instead. Its index replaces intIndexHR51, so either string past position 0 gives
            // code 1.
            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, tmpStr);
            if (intIndexHR51 == -1)
            {
                intIndexHR51 = getbaseinfo.GetMatchIndex("images.zhaopin.com", tmpStr);
            }
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, tmpStr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, tmpStr);

            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0 && tmpStr.ToLower().IndexOf("text/html; charset=us-ascii") < 1)
            {
                // In this detector strChinaHR alone is not enough. If charset=us-ascii appears at
                // index 1 or later, the code-3 branch is skipped and the chain moves on, where the
                // post-pass at the end can apply to the page.
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", tmpStr) > 0)
            {
                intFindResult = 3;
            }
            if (intFindResult == 0)
            {
                // Code 1 needs the domain string plus either strHR51 past position 0 or the
                // profile-host string anywhere, so a bare mention of the domain is not enough.
                // Codes 23 and 27 are tested after it, in order.
                if (tmpStr.IndexOf("zhaopin.com") > 0 && (tmpStr.IndexOf("智联招聘") > 0 || tmpStr.IndexOf("my.zhaopin.com") >= 0))
                {
                    intFindResult = 1;
                }
                else if (tmpStr.IndexOf("www.shjob.cn") > 0)
                {
                    intFindResult = 23;
                }
                else if (tmpStr.IndexOf("http://www.jobcn.com") > 0)
                {
                    intFindResult = 27;
                }
                else
                {

                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(tmpStr);


                    // This is the same literal pipe test as in CheckFromWhere, and it gives code 1
                    // before the page-specific and generic rules are tried.
                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        intFindResult = 1;
                    }
                    else
                    {
                        strhtml1 = strhtml1.ToLower();
                        // Code 29 needs all three page phrases past position 0: 查看联系方式 (view
                        // contact details), 免费发私信 (send a free private message) and 目前职业概况：
                        // (current career summary). It is tested before the generic Chinese rule,
                        // so a page with all three does not end as 20.
                        if (strhtml1.IndexOf("查看联系方式") > 0 && strhtml1.IndexOf("免费发私信") > 0 && strhtml1.IndexOf("目前职业概况：") > 0)
                        {
                            intFindResult = 29;
                        }
                        else if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("男") > 0 || strhtml1.IndexOf("简历") > 0 || (strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("本科") > 0)))
                        {
                            // This generic rule differs from CheckFromWhere's: 男 (male) past
                            // position 0 takes the place of 性别, and 本科 (bachelor's degree) takes
                            // the place of 大学 in the work-plus-education pairing.
                            intFindResult = 20;
                        }
                        else if (strhtml1.IndexOf("name") > 0 || strhtml1.IndexOf("with") >= 0 && (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0 || strhtml1.IndexOf("work") >= 0))
                        {
                            // && binds tighter than ||, so the rule reads: name past position 0,
                            // or 'with' anywhere together with resume, education or work. Example:
                            // text containing 'work with us' gives 28, because 'with' is present
                            // and 'work' satisfies the bracket. 'name' alone, past the first
                            // character, is also enough.
                            intFindResult = 28;
                        }
                        else if (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0 || strhtml1.IndexOf("学歴") >= 0)
                        {
                            // The Japanese rule here also accepts 学歴 (education history) as a
                            // title, but it still needs 氏名 or 名前 past position 0. Without a name
                            // label the result stays 0.
                            if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                            {
                                intFindResult = 26;
                            }
                        }
                    }
                }
            }
            // Post-pass for .htm files whose text declares charset=us-ascii. An undetected page,
            // or a page detected as code 2, ends with result 0 and asciiFlag set. A code-28 page
            // that declares charset=windows-1252 gets the same treatment. Example: an .htm
            // containing str51job and charset=us-ascii returns 0 with asciiFlag true, not 2, and
            // ResumeAnalyMain with a date then returns false for it.
            if (intFindResult == 0 && FilePath.ToLower().IndexOf(".htm") > 0 && tmpStr.ToLower().IndexOf("text/html; charset=us-ascii") > 0)
            {
                asciiFlag = true;  //英文简历文本,进英文简历分析类
            }
            else if (intFindResult == 2 && FilePath.ToLower().IndexOf(".htm") > 0 && tmpStr.ToLower().IndexOf("text/html; charset=us-ascii") > 0)
            {
                intFindResult = 0;
                asciiFlag = true;  //英文简历文本,进英文简历分析类
            }
            else if (intFindResult == 28 && FilePath.ToLower().IndexOf(".htm") > 0 && tmpStr.ToLower().IndexOf("text/html; charset=windows-1252") > 0)
            {
                intFindResult = 0;
                asciiFlag = true;  //英文简历文本,进英文简历分析类
            }
            return intFindResult;
        }

        /// <summary>
        /// Runs the CheckFromWhere rule chain on HTML already in memory, with no file or encoding
        /// step, and acts only on code 1: the HTML and ResumeID go to
        /// zhilianResumeAnanlyForTJ.GetBaseInfo. Every other outcome ends the method without
        /// further effect, and the code-23 domain test returns at once.
        /// </summary>
        public void CheckFromWhereForTJReport(string sourceHtml, string ResumeID)
        {
            int intFindResult = 0;

            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, sourceHtml);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, sourceHtml);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, sourceHtml);

            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", sourceHtml) > 0)
            {
                intFindResult = 3;
            }
            if (intFindResult == 0)
            {
                // Order differs from the file-based chain: the CDN domain test for code 2 comes
                // first. The code-1 domain test also needs strHR51 or the profile-host string, as
                // in CheckFromWhereForDoc.
                if (sourceHtml.IndexOf("51jobcdn.com") > 0)
                {
                    intFindResult = 2;
                }
                else if (sourceHtml.IndexOf("zhaopin.com") > 0 && (sourceHtml.IndexOf("智联招聘") > 0 || sourceHtml.IndexOf("my.zhaopin.com") >= 0))
                {
                    intFindResult = 1;
                }
                else if (sourceHtml.IndexOf("www.shjob.cn") > 0)
                {
                    return;
                }
                else if (sourceHtml.IndexOf("http://www.jobcn.com") > 0)
                {
                    intFindResult = 27;
                }
                else
                {
                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(sourceHtml);


                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        intFindResult = 1;
                    }
                    else
                    {
                        strhtml1 = strhtml1.ToLower();
                        if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("简历") > 0 || (strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("大学") > 0)))
                        {
                            intFindResult = 20;
                        }
                        else if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                        {
                            if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                            {
                                intFindResult = 28;
                            }
                        }
                        if (intFindResult == 0 && (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0))
                        {
                            if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                            {
                                intFindResult = 26;
                            }
                        }
                        if (intFindResult == 0)
                        {
                            if (sourceHtml.IndexOf("jobcn.com") > 0)
                            {
                                intFindResult = 27;
                            }

                        }
                    }
                }
            }
            // Only code 1 reaches the report parser. It receives the untouched sourceHtml rather
            // than the parsed text, and the caller's ResumeID identifies the record the report
            // belongs to.
            if (intFindResult == 1)
            {
                zhilianResumeAnanlyForTJ ana = new zhilianResumeAnanlyForTJ();
                ana.GetBaseInfo(sourceHtml, ResumeID);

            }
        }
        #region --来源主体 
        /// <summary>
        /// Records which re-decoding was chosen: "UTF8", "Unicode", or the empty string after a
        /// reset. CheckFromWhereForDoc, CheckFromWhereForXls and several dispatchers write it.
        /// Several dispatchers clear it at their start, and ResumeAnalyMainOnefromFlag reads it
        /// before choosing a decode.
        /// </summary>
        public string EncodingType = "";

        /// <summary>
        /// Set to true by CheckFromWhereForDoc's charset post-pass. Nothing in this class sets it
        /// back to false, so once set it stays true for every later call on the same instance.
        /// </summary>
        public bool asciiFlag;

        /// <summary>
        /// 获取Excel文本的具体简历来源
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public int CheckFromWhereForXls(string FilePath)
        {
            // Unlike the other detectors, the domain and pipe rules here return directly. The
            // keyword rules store their result and share the single return at the end, which is
            // what lets the lantelor steps run before and after the generic rules.
            int intFindResult = 0;
            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();
            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            // The Default decode is trimmed before the tests, so leading whitespace does not move
            // the positions that the > 0 checks depend on. The UTF-8 and UTF-16 re-decodes below
            // are not trimmed.
            string tmpStr = Encoding.Default.GetString(redByte).Trim();
            // Four re-decoding rules are tried in order, and the first that matches sets
            // EncodingType. First, .htm with charset=utf-8 becomes UTF-8. Second, .txt where a
            // question mark sits just before a CR-LF or LF-CR pair once spaces are removed also
            // becomes UTF-8. Third, .htm or .txt with a NUL-space run or the fixed leading
            // sequence becomes UTF-16. Fourth, .txt with NULs interleaved in a line break becomes
            // UTF-16 as well.
            if (FilePath.ToLower().IndexOf(".htm") > 0 && tmpStr.ToLower().IndexOf("text/html; charset=utf-8") > 0)
            {
                EncodingType = "UTF8";
                tmpStr = Encoding.UTF8.GetString(redByte);
            }
            else if (FilePath.ToLower().IndexOf(".txt") > 0 && (tmpStr.Replace(" ", "").IndexOf("?" + "\r\n") > 0 || tmpStr.Replace(" ", "").IndexOf("?" + "\n\r") > 0))
            {
                EncodingType = "UTF8";
                tmpStr = Encoding.UTF8.GetString(redByte);
            }
            else if ((FilePath.ToLower().IndexOf(".htm") > 0 || FilePath.ToLower().IndexOf(".txt") > 0) && (tmpStr.ToLower().IndexOf("\0 \0 \0 \0 \0 \0") > 0 || tmpStr.ToLower().IndexOf("\uF8F5?\0") == 0))
            {
                EncodingType = "Unicode";
                tmpStr = Encoding.Unicode.GetString(redByte);
            }
            else if (FilePath.ToLower().IndexOf(".txt") > 0 && tmpStr.ToLower().IndexOf("\0" + "\n" + "\0" + "\r" + "\0" + "\n") > 0)
            {
                // The NUL-interleaved line break is checked only for .txt names, and only after
                // the UTF-8 and NUL-space rules have failed.
                EncodingType = "Unicode";
                tmpStr = Encoding.Unicode.GetString(redByte);
            }

            // Disposal comes after every decode has used redByte. From here on the method works
            // only on tmpStr.
            MyWebClient.Dispose();
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, tmpStr);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, tmpStr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, tmpStr);

            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", tmpStr) > 0)
            {
                intFindResult = 3;
            }
            if (intFindResult == 0)
            {
                // Code 1 needs the domain string plus strHR51 or the profile-host string. Codes 1,
                // 23 and 27 return at once, so the lantelor steps further down never see these
                // pages.
                if (tmpStr.IndexOf("zhaopin.com") > 0 && (tmpStr.IndexOf("智联招聘") > 0 || tmpStr.IndexOf("my.zhaopin.com") >= 0))
                {
                    return 1;
                }
                else if (tmpStr.IndexOf("www.shjob.cn") > 0)
                {
                    return 23;
                }
                else if (tmpStr.IndexOf("http://www.jobcn.com") > 0)
                {
                    return 27;
                }
                else
                {
                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(tmpStr);


                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        // The literal pipe test returns code 1 directly, before any lantelor or
                        // generic rule is tried.
                        return 1;
                    }
                    else
                    {
                        strhtml1 = strhtml1.ToLower();
                        // lantelor together with a Japanese name label settles code 26 before the
                        // general keyword tests run, and marks the Excel file to be kept.
                        if (strhtml1.IndexOf("lantelor") > 0)   //针对这个的情况，直接有来源，而且是第26种来源。
                        {
                            if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                            {
                                intFindResult = 26;
                                SaveAnnexExcel = true;
                            }
                        }
                        if (intFindResult == 0)
                        {
                            // Generic Chinese rule, here with 本科 in place of 大学. It comes before
                            // the English and Japanese rules, so a bilingual sheet that contains
                            // 姓名 ends as 20.
                            if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("简历") > 0 || (strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("本科") > 0)))
                            {
                                intFindResult = 20;
                            }
                            else if ((strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("gender") >= 0) && (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0 || strhtml1.IndexOf("work") >= 0))
                            {
                                // Both groups must hold here: experience or gender, and one of
                                // resume, education or work. Unlike CheckFromWhere, 'work' alone
                                // does not open the English branch, although it can complete it.
                                intFindResult = 28;
                            }
                            else if (strhtml1.IndexOf("履歴書") >= 0)
                            {
                                // 履歴書 alone is enough for 26 here, with no name label needed.
                                // Because this branch catches it first, the broader rule below
                                // only fires for 履暦表, 履历书, or lantelor.
                                intFindResult = 26;
                            }
                            else if ((strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0 || strhtml1.IndexOf("履历书") >= 0) && (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0) || strhtml1.IndexOf("lantelor") > 0)
                            {
                                // && binds tighter than ||, so the rule reads: a form title
                                // together with a name label, or lantelor anywhere past position
                                // 0. This branch does not set SaveAnnexExcel.
                                intFindResult = 26;
                            }
                            else if (strhtml1.IndexOf("工作") >= 0 || strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("经历") > 0)
                            {
                                // The loosest Chinese rule: any one of 工作, 教育 or 经历 gives 20, with
                                // no file-extension condition as in CheckFromWhere.
                                intFindResult = 20;
                            }
                        }
                        // Last fallback: lantelor alone, with no name label, still gives 26 and
                        // keeps the Excel annex.
                        if (intFindResult == 0)
                        {
                            if (strhtml1.IndexOf("lantelor") > 0)
                            {
                                intFindResult = 26;  //针对这个的情况，直接有来源，而且是第26种来源。   
                                SaveAnnexExcel = true;
                            }
                        }
                    }
                }
            }
            return intFindResult;
        }
        /// <summary>
        /// Source detection for HTML already in memory. It adds a pipe-table pattern for code 3 and
        /// the renbelia marker for code 24, and it returns as soon as a rule matches, so rule order
        /// sets precedence.
        /// </summary>
        public int CheckFromWhereSource(string getsourceHtml)
        {
            string strtmpstr = getsourceHtml;
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            // Marker precedence matches CheckFromWhere. From here on, each rule in the no-marker
            // path returns on its first hit, except the last one.
            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, strtmpstr);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, strtmpstr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, strtmpstr);
            int intFindResult = 0;
            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", strtmpstr) > 0)
            {
                intFindResult = 3;
            }
            if (intFindResult == 0)
            {
                // Code 1 needs the domain string together with strHR51 past position 0. The
                // profile-host alternative that other detectors accept is not used here.
                if (strtmpstr.IndexOf("zhaopin.com") > 0 && strtmpstr.IndexOf("智联招聘") > 0)
                {
                    return 1;
                }
                else if (strtmpstr.IndexOf("www.shjob.cn") > 0)
                {
                    return 23;
                }
                else if (strtmpstr.IndexOf("http://www.jobcn.com") > 0)
                {
                    return 27;
                }
                else
                {
                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(getsourceHtml);
                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        return 1;
                    }
                    strhtml1 = strhtml1.ToLower();
                    // Pipe-table pattern: four pipe-led runs, the last of exactly two characters.
                    // The first run may hold CJK, ·, colons, periods, full-width brackets,
                    // hyphens, digits or letters; the second CJK, ·, digits or letters; the third
                    // also slashes; the fourth CJK, · or digits. The commas inside each class are
                    // literal members too. Example: |销售|男|本科|25 matches, and the page is returned
                    // as code 3.
                    Regex rx = new Regex(@"\|[\u4e00-\u9fa5,·,:,：,.,（,）,\-,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,/,a-zA-Z,0-9]+\|[\u4e00-\u9fa5,·,0-9]{2}");
                    // Groups[0] of a failed match has an empty value, so this test is true only
                    // when a stretch of that shape was found somewhere in the lowercased parsed
                    // text.
                    if (rx.Match(strhtml1).Groups[0].Value.Trim() != "")
                    {
                        return 3;
                    }
                    // && binds tighter than ||: 姓名 anywhere, or 性别 past position 0, or 工作 together
                    // with 教育 or 本科. Unlike CheckFromWhere, 简历 alone is not a trigger here.
                    if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("本科") > 0))
                    {
                        return 20;
                    }
                    else if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                    {
                        if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                        {
                            return 28;
                        }
                    }
                    // The Japanese rule is reached even after the English group matched without
                    // resume or education, because that branch returns only on a full match.
                    if (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0)
                    {
                        if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                        {
                            return 26;
                        }
                    }
                    // renbelia is the only rule that does not return at once: it sets 24 and falls
                    // through to the final return. It also searches strtmpstr, the raw input,
                    // rather than the lowercased parsed text.
                    if (getbaseinfo.GetMatchIndex("renbelia", strtmpstr) > 0)
                    {
                        intFindResult = 24;
                    }
                }
            }

            return intFindResult;
        }
        /// <summary>
        /// Copied from the parser object after a successful dispatch. A failed or skipped dispatch
        /// leaves whatever an earlier call stored.
        /// </summary>
        public bool SameResume;
        /// <summary>
        /// Paired with SameResume and copied at the same time, from the same parser's SameResumeID.
        /// </summary>
        public int SameResumeID;

        /// <summary>
        /// Set only by CheckFromWhereForXls when the lantelor rule decides code 26, and never
        /// cleared here.
        /// </summary>
        public bool SaveAnnexExcel;//收集Excel附件到服务器
        /// <summary>
        /// Source detection for mail bodies. The marker stage matches CheckFromWhereSource, but the
        /// later rules run only when the parsed body is longer than 280 characters, and the subject
        /// line can decide code 20 on its own. Most rules return directly; only the marker stage
        /// and the renbelia rule reach the final return.
        /// </summary>
        public int CheckFromWhereSourceForEml(string getsourceHtml, string strSubject)
        {
            string strtmpstr = getsourceHtml;
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, strtmpstr);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, strtmpstr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, strtmpstr);
            int intFindResult = 0;
            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", strtmpstr) > 0)
            {
                intFindResult = 3;
            }
            ClearHtml cl = new ClearHtml();

            // The body is parsed before the gate so that its length can be measured. A body of 280
            // characters or fewer skips every rule below and keeps whatever the marker stage
            // found, which is 0 when no marker matched.
            string strhtml1 = cl.parsehtml(getsourceHtml);
            if (intFindResult == 0 && strhtml1.Length > 280)//去掉.NET、JAVA开发工程师、W3CSCHOOL联盟顾问等垃圾简历
            {
                // As in CheckFromWhereSource, code 1 needs both the domain string and strHR51 past
                // position 0.
                if (strtmpstr.IndexOf("zhaopin.com") > 0 && strtmpstr.IndexOf("智联招聘") > 0)
                {
                    return 1;
                }
                else if (strtmpstr.IndexOf("www.shjob.cn") > 0)
                {
                    return 23;
                }
                else if (strtmpstr.IndexOf("http://www.jobcn.com") > 0)
                {
                    return 27;
                }
                else
                {


                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        return 1;
                    }
                    strhtml1 = strhtml1.ToLower();
                    // Same pipe-table pattern as in CheckFromWhereSource. A match returns 3 before
                    // any subject or keyword test is tried.
                    Regex rx = new Regex(@"\|[\u4e00-\u9fa5,·,:,：,.,（,）,\-,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,/,a-zA-Z,0-9]+\|[\u4e00-\u9fa5,·,0-9]{2}");
                    if (rx.Match(strhtml1).Groups[0].Value.Trim() != "")
                    {
                        return 3;
                    }
                    // && binds tighter than ||. Code 20 comes from a subject with 简历 and no "Fw:",
                    // a subject with 应聘 (apply for a job), a subject with 申请 (apply) and no "Fw:",
                    // a subject with 求职 (job hunting), or a body with 姓名, 性别, 简历 or 本科. Example:
                    // subject "Fw: 应聘销售" still gives 20, since the 应聘 test has no forward check,
                    // while "Fw: 简历" needs a body keyword. strSubject must not be null.
                    if (strSubject.IndexOf("简历") >= 0 && strSubject.IndexOf("Fw:") < 0 || strSubject.IndexOf("应聘") >= 0 || strSubject.IndexOf("申请") >= 0 && strSubject.IndexOf("Fw:") < 0 || strSubject.IndexOf("求职") >= 0 || strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("简历") > 0 || strhtml1.IndexOf("本科") > 0)
                    {
                        return 20;
                    }
                    else if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                    {
                        if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                        {
                            return 28;
                        }
                    }
                    if (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0)
                    {
                        if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                        {
                            return 26;
                        }
                    }
                    // Same renbelia rule as in CheckFromWhereSource: it is tested on the raw body
                    // and is the only rule that does not return at once.
                    if (getbaseinfo.GetMatchIndex("renbelia", strtmpstr) > 0)
                    {
                        intFindResult = 24;
                    }
                }
            }
            return intFindResult;
        }

        /// <summary>
        /// 这个函数源于CheckFromWhereSourceForEml
        /// </summary>
        /// <param name="getsourceHtml"></param>
        /// <returns></returns>
        public int CheckFromWhereSourceForReceive(string getsourceHtml)
        {
            string strtmpstr = getsourceHtml;
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, strtmpstr);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, strtmpstr);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, strtmpstr);
            int intFindResult = 0;
            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", strtmpstr) > 0)
            {
                intFindResult = 3;
            }
            // Unlike CheckFromWhereSourceForEml, there is no body-length gate and no subject
            // parameter, so short bodies still reach every rule below.
            if (intFindResult == 0)
            {
                if (strtmpstr.IndexOf("zhaopin.com") > 0 && strtmpstr.IndexOf("智联招聘") > 0)
                {
                    return 1;
                }
                else if (strtmpstr.IndexOf("www.shjob.cn") > 0)
                {
                    return 23;
                }
                else if (strtmpstr.IndexOf("http://www.jobcn.com") > 0)
                {
                    return 27;
                }
                else
                {
                    ClearHtml cl = new ClearHtml();

                    string strhtml1 = cl.parsehtml(getsourceHtml);
                    if (strhtml1.IndexOf("生|户口") > 0)
                    {
                        return 1;
                    }
                    strhtml1 = strhtml1.ToLower();
                    Regex rx = new Regex(@"\|[\u4e00-\u9fa5,·,:,：,.,（,）,\-,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,0-9,a-zA-Z]+\|[\u4e00-\u9fa5,·,/,a-zA-Z,0-9]+\|[\u4e00-\u9fa5,·,0-9]{2}");
                    if (rx.Match(strhtml1).Groups[0].Value.Trim() != "")
                    {
                        return 3;
                    }
                    // This copy has no 姓名, 性别 or 简历 trigger. Code 20 needs 工作 past position 0
                    // together with 教育 or 本科, so a body with only a name field falls through to
                    // the English, Japanese and renbelia rules.
                    if (strhtml1.IndexOf("工作") > 0)
                    {
                        if (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("本科") > 0)
                        {
                            return 20;
                        }
                    }
                    // Because the generic rule above has no else, this English rule is tested
                    // whenever it did not return, including when 工作 matched but neither 教育 nor 本科
                    // did.
                    if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                    {
                        if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                        {
                            return 28;
                        }
                    }
                    if (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0)
                    {
                        if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                        {
                            return 26;
                        }
                    }
                    if (getbaseinfo.GetMatchIndex("renbelia", strtmpstr) > 0)
                    {
                        intFindResult = 24;
                    }
                }
            }
            return intFindResult;
        }
        /// <summary>
        /// Final fallback used by CheckFromWhere on text that is already decoded; it works on
        /// getTxt exactly as passed and does no decoding. Its domain rules are separate if
        /// statements that each return, so a code-1 domain hit without strHR51 or the profile-host
        /// string falls through to the later tests instead of ending the chain.
        /// </summary>
        public int CheckFromWhereUTF8(string getTxt)
        {
            GetBaseInfo getbaseinfo = new GetBaseInfo();
            string strHR51 = "智联招聘";
            string str51job = "51job";
            string strChinaHR = "chinahr.com";

            int intIndexHR51 = getbaseinfo.GetMatchIndex(strHR51, getTxt);
            int intIndex51job = getbaseinfo.GetMatchIndex(str51job, getTxt);
            int intIndexChinaHR = getbaseinfo.GetMatchIndex(strChinaHR, getTxt);
            int intFindResult = 0;
            if (intIndexHR51 > 0)
            {
                intFindResult = 1;
            }
            else if (intIndex51job > 0)
            {
                intFindResult = 2;
            }
            else if (intIndexChinaHR > 0)
            {
                intFindResult = 3;
            }
            else if (getbaseinfo.GetMatchIndex("英才简历库简历", getTxt) > 0)
            {
                intFindResult = 3;
            }
            if (intFindResult == 0)
            {
                // The code-1 domain test needs strHR51 past position 0 or the profile-host string
                // anywhere. Without either, the check simply moves on to the code-23 domain.
                if (getTxt.IndexOf("zhaopin.com") > 0)
                {
                    if (getTxt.IndexOf("智联招聘") > 0 || getTxt.IndexOf("my.zhaopin.com") >= 0)
                    {
                        return 1;
                    }

                }
                if (getTxt.IndexOf("www.shjob.cn") > 0)
                {
                    return 23;
                }
                if (getTxt.IndexOf("http://www.jobcn.com") > 0)
                {
                    return 27;
                }
                ClearHtml cl = new ClearHtml();

                string strhtml1 = cl.parsehtml(getTxt);
                if (strhtml1.IndexOf("生|户口") > 0)
                {
                    return 1;
                }
                strhtml1 = strhtml1.ToLower();

                // Same generic test as CheckFromWhere's third stage, including 简历 and 大学. Here it
                // returns 20 directly instead of storing it.
                if (strhtml1.IndexOf("姓名") >= 0 || strhtml1.IndexOf("性别") > 0 || strhtml1.IndexOf("简历") > 0 || strhtml1.IndexOf("工作") > 0 && (strhtml1.IndexOf("教育") > 0 || strhtml1.IndexOf("大学") > 0))
                {
                    return 20;
                }
                else if (strhtml1.IndexOf("experience") >= 0 || strhtml1.IndexOf("work") >= 0 || strhtml1.IndexOf("gender") >= 0)
                {
                    if (strhtml1.IndexOf("resume") >= 0 || strhtml1.IndexOf("education") >= 0)
                    {
                        return 28;
                    }
                }
                if (strhtml1.IndexOf("履歴書") >= 0 || strhtml1.IndexOf("履暦表") >= 0)
                {
                    if (strhtml1.IndexOf("氏名") > 0 || strhtml1.IndexOf("名前") > 0)
                    {
                        return 26;
                    }
                }


            }
            // Reaching this return means either a marker set intFindResult in the first stage, or
            // no later rule matched and the value is still 0.
            return intFindResult;
        }

        /// <summary>
        /// Overload taking the decoded text. It takes the first charset=NAME from the text,
        /// ignoring case, and asks Encoding.GetEncoding for it; an unknown name yields null instead
        /// of an exception. Callers compare the result with Encoding.UTF8 to decide whether to
        /// decode the bytes again. Example: a page that declares charset=gb2312 resolves to the
        /// GB2312 code page, which is not Encoding.UTF8, so the text stays as it was.
        /// </summary>
        private static Encoding GetEncoding(string html)
        {
            string pattern = @"(?i)\bcharset=(?<charset>[-a-zA-Z_0-9]+)";

            string charset = Regex.Match(html, pattern).Groups["charset"].Value;

            try { return Encoding.GetEncoding(charset); }
            catch (ArgumentException) { return null; }
        }

        #endregion

        #region --解析方法
        /// <summary>
        /// Local-file pipeline. CheckFromWhere picks the source code; the file is then read and
        /// decoded again with GetEncoding(byte[]) and parsed once with parsehtml. The switch hands
        /// both texts, the upload user, the bare file name and the file's last-write time to the
        /// matching parser. The method returns true only when that parser reports success, and code
        /// 0 returns false before the file is read again.
        /// </summary>
        public bool ResumeAnalyMain(string FilePath, string upuser)
        {
            EncodingType = "";
            // FilePath must be a readable local path here, because CheckFromWhere, FileInfo and
            // File.ReadAllBytes all open it directly.
            int intBaseInfo = CheckFromWhere(FilePath, null);
            if (intBaseInfo == 0)
            {
                return false;
            }
            FileInfo tf = new FileInfo(FilePath);
            // The last-write time becomes the date string that parsers receive, in the format
            // DateTime.ToString() gives under the current culture.
            string tdate = tf.LastWriteTime.ToString();

            string getUpUser = upuser;
            byte[] redByte = File.ReadAllBytes(FilePath);
            string m_strsource = GetEncoding(redByte).GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);


            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    // For code 1, a charset declared in the decoded text can override the
                    // byte-based choice. When it resolves to Encoding.UTF8, the bytes are decoded
                    // again as UTF-8, the text is re-parsed, and EncodingType records the switch.
                    if (GetEncoding(m_strsource) == Encoding.UTF8)
                    {
                        EncodingType = "UTF8";
                        m_strsource = Encoding.UTF8.GetString(redByte);
                        m_parse = cl.parsehtml(m_strsource);
                    }
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    string m_str = "";
                    // The display name is the part after the last backslash. Example: for
                    // C:\in\a.htm, LastIndexOf gives 5 and Substring(6, 11 - 5 - 1) gives a.htm. A
                    // path with no backslash past position 0 leaves the name empty.
                    int intleft = FilePath.LastIndexOf("\\");
                    if (intleft > 0)
                    {

                        m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                    }
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str, tdate))
                    {
                        // The duplicate state is copied only on success. On failure both fields
                        // keep the values from an earlier call.
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    string m_str2 = "";
                    int intleft2 = FilePath.LastIndexOf("\\");
                    if (intleft2 > 0)
                    {

                        m_str2 = FilePath.Substring(intleft2 + 1, FilePath.Length - intleft2 - 1);
                    }

                    // Three parsers are chosen by pattern. Two or three CJK characters followed by
                    // (ID:digits), for example 销售员(ID:12345), sends the whole match to
                    // www51jobcomNew. Failing that, a 简历匹配：NN%word| line (resume match percentage)
                    // sends the captured word to the same parser. Otherwise the older www51jobcom
                    // parser reads the text.
                    Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                    GroupCollection rxCollection = rex.Match(m_parse).Groups;
                    if (rxCollection[0].Value.Trim() != "")
                    {
                        www51jobcomNew p51AnalyNew = new www51jobcomNew();
                        if (p51AnalyNew.Flag20Info(m_parse, getUpUser, m_str2, tdate, rxCollection[0].Value.Trim(), m_strsource))
                        {
                            SameResume = p51AnalyNew.SameResume;
                            SameResumeID = p51AnalyNew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        Regex rex2 = new Regex(@"简历匹配：\d*%(\w+)\|");
                        rxCollection = rex2.Match(m_parse).Groups;
                        // Group 1 of the second pattern is the word after the percentage, up to
                        // the next pipe, and that word is what the new parser receives.
                        if (rxCollection.Count > 1)
                        {
                            www51jobcomNew p51AnalyNew = new www51jobcomNew();
                            if (p51AnalyNew.Flag20Info(m_parse, getUpUser, m_str2, tdate, rxCollection[1].Value.Trim(), m_strsource))
                            {
                                SameResume = p51AnalyNew.SameResume;
                                SameResumeID = p51AnalyNew.SameResumeID;
                                resumeflag = true;
                            }
                        }
                        else
                        {
                            www51jobcom p51Anaty = new www51jobcom();
                            if (p51Anaty.Flag20Info(m_parse, getUpUser, m_str2, tdate, m_strsource))
                            {
                                SameResume = p51Anaty.SameResume;
                                SameResumeID = p51Anaty.SameResumeID;
                                resumeflag = true;
                            }
                        }
                    }


                    break;
                case 3:
                    // Both 基本概况 (basic profile) and 教育概况 (education profile) past position 0 mark
                    // the newer layout for chinaHrResumeAnalyNew, which receives only the parsed
                    // text. The older parser also receives the raw source.
                    if (m_parse.IndexOf("基本概况") > 0 && m_parse.IndexOf("教育概况") > 0)
                    {
                        chinaHrResumeAnalyNew chnaNew = new chinaHrResumeAnalyNew();
                        string m_str4 = "";
                        int intleft4 = FilePath.LastIndexOf("\\");
                        if (intleft4 > 0)
                        {
                            m_str4 = FilePath.Substring(intleft4 + 1, FilePath.Length - intleft4 - 1);
                        }
                        if (chnaNew.Flag20Info(m_parse, getUpUser, m_str4, tdate))
                        {
                            SameResume = chnaNew.SameResume;
                            SameResumeID = chnaNew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                        string m_str4 = "";
                        int intleft4 = FilePath.LastIndexOf("\\");
                        if (intleft4 > 0)
                        {
                            m_str4 = FilePath.Substring(intleft4 + 1, FilePath.Length - intleft4 - 1);
                        }
                        if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str4, tdate))
                        {
                            SameResume = chnaty.SameResume;
                            SameResumeID = chnaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
                case 20:
                    // The generic parser receives the parsed text first and the raw source last,
                    // the reverse of the argument order used by the code-1 parser.
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly(); string m_str3 = "";
                    int intleft3 = FilePath.LastIndexOf("\\");
                    if (intleft3 > 0)
                    {
                        m_str3 = FilePath.Substring(intleft3 + 1, FilePath.Length - intleft3 - 1);
                    }
                    if (ana.Flag20Info(m_parse, getUpUser, m_str3, tdate, m_strsource))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom(); string m_str321 = "";
                    int intleft321 = FilePath.LastIndexOf("\\");
                    if (intleft321 > 0)
                    {
                        m_str321 = FilePath.Substring(intleft321 + 1, FilePath.Length - intleft321 - 1);
                    }
                    if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, m_str321, tdate))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    zhilianResumeAnanlyForOther zlanaly2 = new zhilianResumeAnanlyForOther();
                    string strother = "";
                    int intleftother = FilePath.LastIndexOf("\\");
                    if (intleftother > 0)
                    {
                        strother = FilePath.Substring(intleftother + 1, FilePath.Length - intleftother - 1);
                    }
                    if (zlanaly2.GetBaseInfo(m_strsource, m_parse, getUpUser, strother, tdate))
                    {
                        SameResume = zlanaly2.SameResume;
                        SameResumeID = zlanaly2.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    // Code 23 discards the generic parse and uses parsehtmlForSHJob on the raw
                    // source; only that special parse reaches the parser.
                    m_parse = cl.parsehtmlForSHJob(m_strsource);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    string m_strshjob = "";
                    int intleftshjob = FilePath.LastIndexOf("\\");
                    if (intleftshjob > 0)
                    {
                        m_strshjob = FilePath.Substring(intleftshjob + 1, FilePath.Length - intleftshjob - 1);
                    }
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, m_strshjob, tdate))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 26:
                    Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                    string strflag20J = "";
                    int intleftflag20J = FilePath.LastIndexOf("\\");
                    if (intleftflag20J > 0)
                    {
                        strflag20J = FilePath.Substring(intleftflag20J + 1, FilePath.Length - intleftflag20J - 1);
                    }
                    if (flag20J.Flag20Info(m_parse, getUpUser, strflag20J, tdate))
                    {
                        SameResume = flag20J.SameResume;
                        SameResumeID = flag20J.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    string strwwwjobcnanaly = "";
                    int intleftwwwjobcnanaly = FilePath.LastIndexOf("\\");
                    if (intleftwwwjobcnanaly > 0)
                    {
                        strwwwjobcnanaly = FilePath.Substring(intleftwwwjobcnanaly + 1, FilePath.Length - intleftwwwjobcnanaly - 1);
                    }
                    // A generic parse shorter than 200 characters is replaced by parsehtmlForJobcn
                    // output; a longer one is kept as it is. Example: a 150-character parse is
                    // redone with the special parser, and a 250-character parse is used unchanged.
                    if (m_parse.Length < 200)
                    {
                        m_parse = cl.parsehtmlForJobcn(m_strsource);
                    }
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, strwwwjobcnanaly, tdate))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    string strflag20English = "";
                    int intleftflag20English = FilePath.LastIndexOf("\\");
                    if (intleftflag20English > 0)
                    {
                        strflag20English = FilePath.Substring(intleftflag20English + 1, FilePath.Length - intleftflag20English - 1);
                    }
                    if (flag20English.Flag20Info(m_parse, getUpUser, strflag20English, tdate))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                // Codes 24 and 25 have no parser in this method, so they end with resumeflag
                // false, as does any code that has no case at all.
                case 24:
                    break;
                case 25:
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }

        /// <summary>
        /// Variant of the local pipeline that appends the subject to the display name, always uses
        /// the older parsers for codes 2 and 3, and does not reset EncodingType. Detection still
        /// reads FilePath with File.ReadAllBytes, while the content for parsing is fetched through
        /// WebClient, so the path must work for both.
        /// </summary>
        public bool ResumeAnalyMain(string FilePath, string upuser, string subject)
        {
            int intBaseInfo = CheckFromWhere(FilePath, null);
            if (intBaseInfo == 0)
            {
                return false;
            }
            FileInfo tf = new FileInfo(FilePath);
            string tdate = tf.LastWriteTime.ToString();

            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            // The bytes are downloaded and decoded a second time here, independently of
            // CheckFromWhere's own read, using the same byte-based encoding choice.
            string m_strsource = GetEncoding(redByte).GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);

            MyWebClient.Dispose();


            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    string m_str = "";
                    int intleft = FilePath.LastIndexOf("\\");
                    if (intleft > 0)
                    {

                        // The name becomes the file name, a space and the subject. Example:
                        // C:\in\a.htm with subject 应聘 gives "a.htm 应聘". When FilePath has no
                        // backslash past position 0, the name stays empty and the subject is
                        // dropped as well.
                        m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1) + " " + subject;
                    }
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str, tdate))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();
                    string m_str2 = "";
                    int intleft2 = FilePath.LastIndexOf("\\");
                    if (intleft2 > 0)
                    {

                        m_str2 = FilePath.Substring(intleft2 + 1, FilePath.Length - intleft2 - 1) + " " + subject;
                    }
                    if (p51Anaty.Flag20Info(m_parse, getUpUser, m_str2, tdate, m_strsource))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    string m_str4 = "";
                    int intleft4 = FilePath.LastIndexOf("\\");
                    if (intleft4 > 0)
                    {
                        m_str4 = FilePath.Substring(intleft4 + 1, FilePath.Length - intleft4 - 1) + " " + subject;
                    }
                    if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str4, tdate))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    string m_str3 = "";
                    int intleft3 = FilePath.LastIndexOf("\\");
                    if (intleft3 > 0)
                    {
                        m_str3 = FilePath.Substring(intleft3 + 1, FilePath.Length - intleft3 - 1) + " " + subject;
                    }
                    if (ana.Flag20Info(m_parse, getUpUser, m_str3, tdate, m_strsource))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    string m_str321 = "";
                    int intleft321 = FilePath.LastIndexOf("\\");
                    if (intleft321 > 0)
                    {
                        m_str321 = FilePath.Substring(intleft321 + 1, FilePath.Length - intleft321 - 1) + " " + subject;
                    }
                    if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, m_str321, tdate))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    zhilianResumeAnanlyForOther zlanaly2 = new zhilianResumeAnanlyForOther();
                    string strother = "";
                    int intleftother = FilePath.LastIndexOf("\\");
                    if (intleftother > 0)
                    {
                        strother = FilePath.Substring(intleftother + 1, FilePath.Length - intleftother - 1) + " " + subject;
                    }
                    if (zlanaly2.GetBaseInfo(m_strsource, m_parse, getUpUser, strother, tdate))
                    {
                        SameResume = zlanaly2.SameResume;
                        SameResumeID = zlanaly2.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(m_strsource);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    string m_strshjob = "";
                    int intleftshjob = FilePath.LastIndexOf("\\");
                    if (intleftshjob > 0)
                    {
                        m_strshjob = FilePath.Substring(intleftshjob + 1, FilePath.Length - intleftshjob - 1) + " " + subject;
                    }
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, m_strshjob, tdate))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 26:
                    Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                    string strflag20J = "";
                    int intleftflag20J = FilePath.LastIndexOf("\\");
                    if (intleftflag20J > 0)
                    {
                        strflag20J = FilePath.Substring(intleftflag20J + 1, FilePath.Length - intleftflag20J - 1) + " " + subject;
                    }
                    if (flag20J.Flag20Info(m_parse, getUpUser, strflag20J, tdate))
                    {
                        SameResume = flag20J.SameResume;
                        SameResumeID = flag20J.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    string strwwwjobcnanaly = "";
                    int intleftwwwjobcnanaly = FilePath.LastIndexOf("\\");
                    if (intleftwwwjobcnanaly > 0)
                    {
                        strwwwjobcnanaly = FilePath.Substring(intleftwwwjobcnanaly + 1, FilePath.Length - intleftwwwjobcnanaly - 1) + " " + subject;
                    }
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, strwwwjobcnanaly, tdate))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    string strflag20English = "";
                    int intleftflag20English = FilePath.LastIndexOf("\\");
                    if (intleftflag20English > 0)
                    {
                        strflag20English = FilePath.Substring(intleftflag20English + 1, FilePath.Length - intleftflag20English - 1) + " " + subject;
                    }
                    if (flag20English.Flag20Info(m_parse, getUpUser, strflag20English, tdate))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 24:
                    break;
                case 25:
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }


        /// <summary>
        /// Dispatcher where subject carries a name whose extension picks the detector: .doc or .rtf
        /// goes to CheckFromWhereForDoc, .xls to CheckFromWhereForXls, anything else to
        /// CheckFromWhere. subject and Date then take the place of the file name and write time in
        /// every parser call, and code 0 returns false before the content is fetched again.
        /// </summary>
        public bool ResumeAnalyMain(string FilePath, string upuser, string subject, string Date)
        {
            EncodingType = "";
            int intBaseInfo = 0;
            // IndexOf greater than 0 means the extension text must appear after the first
            // character. The test looks at subject, not FilePath, so the detector chosen can
            // differ from the file's own extension.
            if (subject.ToLower().IndexOf(".doc") > 0 || subject.ToLower().IndexOf(".rtf") > 0)
            {
                intBaseInfo = CheckFromWhereForDoc(FilePath);
            }
            else if (subject.ToLower().IndexOf(".xls") > 0)
            {
                intBaseInfo = CheckFromWhereForXls(FilePath);
            }
            else
            {
                intBaseInfo = CheckFromWhere(FilePath, null);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            // The content is downloaded again after detection and decoded with
            // GetEncoding(byte[]). This happens regardless of any EncodingType that
            // CheckFromWhereForDoc or CheckFromWhereForXls set, and the parsers see only this
            // decode.
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string m_strsource = GetEncoding(redByte).GetString(redByte);
            ClearHtml cl = new ClearHtml();
            if (subject.ToLower().IndexOf(".doc") > 0)
            {
                // For .doc subjects the exact text <title>姓名 is removed before parsing. Both the
                // parsed text and the raw m_strsource handed to parsers are the edited version.
                m_strsource = m_strsource.Replace("<title>姓名", "");
            }
            string m_parse = cl.parsehtml(m_strsource);



            MyWebClient.Dispose();





            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    // Only two options for code 2 here: the ID pattern selects www51jobcomNew, and
                    // anything else goes to www51jobcom with the raw source. The 简历匹配 step is not
                    // tried.
                    Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                    GroupCollection rxCollection = rex.Match(m_parse).Groups;
                    if (rxCollection[0].Value.Trim() != "")
                    {
                        www51jobcomNew p51Anaty = new www51jobcomNew();
                        if (p51Anaty.Flag20Info(m_parse, getUpUser, subject, Date, rxCollection[0].Value.Trim(), m_strsource))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        www51jobcom p51Anaty = new www51jobcom();
                        if (p51Anaty.Flag20Info(m_parse, getUpUser, subject, Date, m_strsource))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }

                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, subject, Date, m_strsource))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 29:
                    // Code 29, which only CheckFromWhereForDoc produces, has its own parser here,
                    // called through the same Flag20Info signature as the generic one.
                    Flag29ResumeAnanly ana29 = new Flag29ResumeAnanly();
                    if (ana29.Flag20Info(m_parse, getUpUser, subject, Date, m_strsource))
                    {
                        SameResume = ana29.SameResume;
                        SameResumeID = ana29.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    zhilianResumeAnanlyForOther zlanaly2 = new zhilianResumeAnanlyForOther();
                    if (zlanaly2.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly2.SameResume;
                        SameResumeID = zlanaly2.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(m_strsource);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 24:
                    // Code 24 uses wwwpelvavelcom with the parsed text only. In this method
                    // CheckFromWhere and the Doc and Xls detectors are the only sources of the
                    // code.
                    wwwpelvavelcom wwwten = new wwwpelvavelcom();
                    if (wwwten.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwten.SameResume;
                        SameResumeID = wwwten.SameResumeID;

                        resumeflag = true;
                    }
                    break;
                case 25:
                    Flag20ResumeAnanlyForDoc flag20doc = new Flag20ResumeAnanlyForDoc();
                    if (flag20doc.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20doc.SameResume;
                        SameResumeID = flag20doc.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 26:
                    Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                    if (flag20J.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20J.SameResume;
                        SameResumeID = flag20J.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }

        /// <summary>
        /// 版本根据字符编码对数据处理
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="upuser"></param>
        /// <param name="subject"></param>
        /// <param name="Date"></param>
        /// <returns></returns>
        public bool ResumeAnalyMain1(string FilePath, string upuser, string subject, string Date)
        {
            EncodingType = "";
            int intBaseInfo = 0;
            // .mht joins .doc and .rtf on the Doc detector route, unlike ResumeAnalyMain with a
            // date.
            if (subject.ToLower().IndexOf(".doc") > 0 || subject.ToLower().IndexOf(".rtf") > 0 || subject.ToLower().IndexOf(".mht") > 0)
            {
                intBaseInfo = CheckFromWhereForDoc(FilePath);
            }
            else if (subject.ToLower().IndexOf(".xls") > 0)
            {
                intBaseInfo = CheckFromWhereForXls(FilePath);
            }
            else
            {
                intBaseInfo = CheckFromWhere(FilePath, null);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string m_strsource = GetEncoding(redByte).GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);




            MyWebClient.Dispose();





            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                    GroupCollection rxCollection = rex.Match(m_parse).Groups;
                    if (rxCollection[0].Value.Trim() != "")
                    {
                        www51jobcomNew p51Anaty = new www51jobcomNew();
                        if (p51Anaty.Flag20Info(m_parse, getUpUser, subject, Date, rxCollection[0].Value.Trim(), m_strsource))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        www51jobcom p51Anaty = new www51jobcom();
                        // The older parser is called through Flag20Info1, which takes no raw
                        // source, while the new parser still receives it.
                        if (p51Anaty.Flag20Info1(m_parse, getUpUser, subject, Date))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }

                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                // Codes 20 and 29 share Flag20Info1 of the generic parser here, instead of the
                // separate code-29 parser used by ResumeAnalyMain with a date.
                case 29:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info1(m_parse, getUpUser, subject, Date, m_strsource))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    zhilianResumeAnanlyForOther zlanaly2 = new zhilianResumeAnanlyForOther();
                    if (zlanaly2.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly2.SameResume;
                        SameResumeID = zlanaly2.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(m_strsource);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 24:
                    wwwpelvavelcom wwwten = new wwwpelvavelcom();
                    if (wwwten.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwten.SameResume;
                        SameResumeID = wwwten.SameResumeID;

                        resumeflag = true;
                    }
                    break;
                case 25:
                    Flag20ResumeAnanlyForDoc flag20doc = new Flag20ResumeAnanlyForDoc();
                    if (flag20doc.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20doc.SameResume;
                        SameResumeID = flag20doc.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 26:
                    Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                    if (flag20J.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20J.SameResume;
                        SameResumeID = flag20J.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }

        /// <summary>
        /// 从excel中再分析一下
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="upuser"></param>
        /// <param name="subject"></param>
        /// <param name="Date"></param>
        /// <returns></returns>
        public bool ResumeAnalyMainForExcel(string FilePath, string upuser, string subject, string Date)
        {
            EncodingType = "";
            int intBaseInfo = 0;
            if (subject.ToLower().IndexOf(".doc") > 0 || subject.ToLower().IndexOf(".rtf") > 0)
            {
                intBaseInfo = CheckFromWhereForDoc(FilePath);
            }
            else if (subject.ToLower().IndexOf(".xls") > 0)
            {
                intBaseInfo = CheckFromWhereForXls(FilePath);
            }
            else
            {
                intBaseInfo = CheckFromWhere(FilePath, null);
            }
            // An undetected file is not rejected: code 0 becomes 20, so the generic parser always
            // gets a try. The method returns false only when the chosen parser reports failure.
            if (intBaseInfo == 0)
            {
                intBaseInfo = 20;
            }


            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string m_strsource = GetEncoding(redByte).GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);

            MyWebClient.Dispose();





            bool resumeflag;
            resumeflag = false;


            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                    GroupCollection rxCollection = rex.Match(m_parse).Groups;
                    if (rxCollection[0].Value.Trim() != "")
                    {
                        www51jobcomNew p51Anaty = new www51jobcomNew();
                        if (p51Anaty.Flag20Info(m_parse, getUpUser, subject, Date, rxCollection[0].Value.Trim(), m_strsource))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        www51jobcom p51Anaty = new www51jobcom();
                        if (p51Anaty.Flag20Info(m_parse, getUpUser, subject, Date, m_strsource))
                        {
                            SameResume = p51Anaty.SameResume;
                            SameResumeID = p51Anaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                case 29:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();

                    if (ana.Flag20Info(m_parse, getUpUser, subject, Date, m_strsource))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();

                    if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    zhilianResumeAnanlyForOther zlanaly2 = new zhilianResumeAnanlyForOther();
                    if (zlanaly2.GetBaseInfo(m_strsource, m_parse, getUpUser, subject, Date))
                    {
                        SameResume = zlanaly2.SameResume;
                        SameResumeID = zlanaly2.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(m_strsource);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 24:
                    wwwpelvavelcom wwwten = new wwwpelvavelcom();
                    if (wwwten.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwten.SameResume;
                        SameResumeID = wwwten.SameResumeID;

                        resumeflag = true;
                    }
                    break;
                case 25:
                    Flag20ResumeAnanlyForDoc flag20doc = new Flag20ResumeAnanlyForDoc();
                    if (flag20doc.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20doc.SameResume;
                        SameResumeID = flag20doc.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 26:
                    Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                    if (flag20J.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20J.SameResume;
                        SameResumeID = flag20J.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;

                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }

        /// <summary>
        /// from=19  Import.aspx  from=20   Import1.aspx  功能一样
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="upuser"></param>
        /// <param name="fromFlag">from=19  Import.aspx  from=20   Import1.aspx</param>
        /// <returns></returns>
        public bool ResumeAnalyMainForImportAccessDB(string FilePath, string upuser, int fromFlag)
        {
            // fromFlag picks the parser directly, with no detection: 19 goes to Flag20ResumeAnanly
            // with the raw source, and 20 goes to Flag20ResumeAnanlyForImportAccessDB without it.
            // 0 returns false at once, and any other value returns false after the download.
            if (fromFlag == 0)
            {
                return false;
            }
            FileInfo tf = new FileInfo(FilePath);
            string tdate = tf.LastWriteTime.ToString();


            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            // The content is decoded with Encoding.Default only, with no prefix, byte-scan or
            // charset check, so the text the parsers see depends on the platform's default
            // encoding.
            string m_strsource = Encoding.Default.GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);

            MyWebClient.Dispose();





            bool resumeflag;
            resumeflag = false;
            if (fromFlag == 19)  //Import.aspx专用
            {
                Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                string m_str = "";
                int intleft = FilePath.LastIndexOf("\\");
                if (intleft > 0)
                {
                    m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                }
                if (ana.Flag20Info(m_parse, getUpUser, m_str, tdate, m_strsource))
                {
                    SameResume = ana.SameResume;
                    SameResumeID = ana.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 20)  //Import1.aspx专用
            {

                Flag20ResumeAnanlyForImportAccessDB ana = new Flag20ResumeAnanlyForImportAccessDB();
                string m_str = "";
                int intleft = FilePath.LastIndexOf("\\");
                if (intleft > 0)
                {
                    m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                }
                if (ana.Flag20Info(m_parse, getUpUser, m_str, tdate))
                {
                    SameResume = ana.SameResume;
                    SameResumeID = ana.SameResumeID;
                    resumeflag = true;
                }
            }
            if (fromFlag == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }

        public bool ResumeAnalyMainForOutlook(string FilePath, string upuser, int fromFlag)
        {

            // CheckFromWhere runs before the fromFlag check and needs FilePath to be readable as a
            // local file. A zero fromFlag then ends the method with false.
            int intBaseInfo = CheckFromWhere(FilePath, null);
            if (fromFlag == 0)
            {
                return false;
            }
            FileInfo tf = new FileInfo(FilePath);
            string tdate = tf.LastWriteTime.ToString();


            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string m_strsource = Encoding.Default.GetString(redByte);
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);

            MyWebClient.Dispose();





            bool resumeflag;
            resumeflag = false;

            // Codes 1 to 3 ignore fromFlag. In the default branch, code 20 needs fromFlag 19 or 20
            // to pick a parser, and code 28 goes to the English parser for any non-zero fromFlag.
            // Every other code, including 0, ends as false.
            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    string m_str = "";
                    int intleft = FilePath.LastIndexOf("\\");
                    if (intleft > 0)
                    {

                        m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                    }
                    if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str, tdate))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();
                    string m_str2 = "";
                    int intleft2 = FilePath.LastIndexOf("\\");
                    if (intleft2 > 0)
                    {

                        m_str2 = FilePath.Substring(intleft2 + 1, FilePath.Length - intleft2 - 1);
                    }
                    if (p51Anaty.Flag20Info(m_parse, getUpUser, m_str2, tdate, m_strsource))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    string m_str4 = "";
                    int intleft4 = FilePath.LastIndexOf("\\");
                    if (intleft4 > 0)
                    {
                        m_str4 = FilePath.Substring(intleft4 + 1, FilePath.Length - intleft4 - 1);
                    }
                    if (chnaty.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str4, tdate))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                default:
                    if (intBaseInfo == 20 && fromFlag == 19)//导入Outlook里的 Import.aspx
                    {
                        Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                        string m_str3 = "";
                        int intleft3 = FilePath.LastIndexOf("\\");
                        if (intleft3 > 0)
                        {
                            m_str3 = FilePath.Substring(intleft3 + 1, FilePath.Length - intleft3 - 1);
                        }
                        if (ana.Flag20Info(m_parse, getUpUser, m_str3, tdate, m_strsource))
                        {
                            SameResume = ana.SameResume;
                            SameResumeID = ana.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else if (intBaseInfo == 20 && fromFlag == 20)//导入Outlook里的 Import1.aspx
                    {
                        Flag20ResumeAnanlyForImportAccessDB ana = new Flag20ResumeAnanlyForImportAccessDB();
                        // This branch reuses m_str and intleft, which are declared in the code-1
                        // section. Locals in a C# switch block share one scope, and assigning them
                        // here before use is what makes the reuse compile.
                        m_str = "";
                        intleft = FilePath.LastIndexOf("\\");
                        if (intleft > 0)
                        {
                            m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                        }
                        if (ana.Flag20Info(m_parse, getUpUser, m_str, tdate))
                        {
                            SameResume = ana.SameResume;
                            SameResumeID = ana.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else if (intBaseInfo == 28)//导入Outlook里的 EnglishResume.aspx
                    {
                        Flag20ResumeAnanlyForEnglish ana = new Flag20ResumeAnanlyForEnglish();
                        string m_str3 = "";
                        int intleft3 = FilePath.LastIndexOf("\\");
                        if (intleft3 > 0)
                        {
                            m_str3 = FilePath.Substring(intleft3 + 1, FilePath.Length - intleft3 - 1);
                        }
                        if (ana.Flag20Info(m_parse, getUpUser, m_str3, tdate))
                        {
                            SameResume = ana.SameResume;
                            SameResumeID = ana.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
            }
            if (fromFlag == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }

        /// <summary>
        /// fromFlag is the source code itself, chosen by the caller, and no detector runs. The
        /// download is decoded with Encoding.Default and may be decoded again as UTF-8 by the rules
        /// below. Each non-zero fromFlag that has a branch passes the texts, the bare file name and
        /// the last-write time to that source's parser.
        /// </summary>
        public bool ResumeAnalyMainOnefromFlag(string FilePath, string upuser, int fromFlag)
        {

            EncodingType = "";
            if (fromFlag == 0)
            {
                return false;
            }
            FileInfo tf = new FileInfo(FilePath);
            string tdate = tf.LastWriteTime.ToString();

            string getUpUser = "";
            getUpUser = upuser;

            string strUrl = "";
            strUrl = FilePath;
            WebClient MyWebClient = new WebClient();

            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            byte[] redByte = MyWebClient.DownloadData(strUrl);
            string m_strsource = Encoding.Default.GetString(redByte);
            if (EncodingType == "UTF8")
            {
                m_strsource = Encoding.UTF8.GetString(redByte);

            }
            else if (EncodingType == "Unicode")
            {

                m_strsource = Encoding.Unicode.GetString(redByte);
            }
            else if (FilePath.ToLower().IndexOf(".htm") > 0 && fromFlag == 1)
            {
                if (m_strsource.IndexOf("生") < 0 && m_strsource.IndexOf("工作") < 0)
                {
                    EncodingType = "UTF8";
                    m_strsource = Encoding.UTF8.GetString(redByte);
                }
            }
            else if (fromFlag == 3 && m_strsource.IndexOf("工") <= 0 && m_strsource.IndexOf("教") <= 0)
            {
                EncodingType = "UTF8";
                m_strsource = Encoding.UTF8.GetString(redByte);
            }
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(m_strsource);

            MyWebClient.Dispose();

            bool resumeflag;
            resumeflag = false;



            if (fromFlag == 1)
            {
                // fromFlag 1 then also checks the declared charset, as ResumeAnalyMain does, and
                // decodes again and re-parses when it resolves to Encoding.UTF8.
                if (GetEncoding(m_strsource) == Encoding.UTF8)
                {
                    EncodingType = "UTF8";
                    m_strsource = Encoding.UTF8.GetString(redByte);
                    m_parse = cl.parsehtml(m_strsource);
                }
                zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                string m_str = "";
                int intleft = FilePath.LastIndexOf("\\");
                if (intleft > 0)
                {

                    m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                }
                if (zlanaly.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str, tdate))
                {
                    SameResume = zlanaly.SameResume;
                    SameResumeID = zlanaly.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 2)
            {
                string m_str2 = "";
                int intleft2 = FilePath.LastIndexOf("\\");
                if (intleft2 > 0)
                {

                    m_str2 = FilePath.Substring(intleft2 + 1, FilePath.Length - intleft2 - 1);
                }

                // Code 2 chooses between two parsers by the ID pattern, without the 简历匹配 step that
                // ResumeAnalyMain has.
                Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                GroupCollection rxCollection = rex.Match(m_parse).Groups;
                if (rxCollection[0].Value.Trim() != "")
                {
                    www51jobcomNew p51AnalyNew = new www51jobcomNew();
                    if (p51AnalyNew.Flag20Info(m_parse, getUpUser, m_str2, tdate, rxCollection[0].Value.Trim(), m_strsource))
                    {

                        SameResume = p51AnalyNew.SameResume;
                        SameResumeID = p51AnalyNew.SameResumeID;
                        resumeflag = true;
                    }
                }
                else
                {
                    www51jobcom p51AnaNew = new www51jobcom();
                    if (p51AnaNew.Flag20Info(m_parse, getUpUser, m_str2, tdate, m_strsource))
                    {
                        SameResume = p51AnaNew.SameResume;
                        SameResumeID = p51AnaNew.SameResumeID;
                        resumeflag = true;
                    }
                }


            }
            else if (fromFlag == 3)
            {
                // The same two profile headings pick the newer parser as in ResumeAnalyMain;
                // otherwise the older one receives the raw source as well.
                if (m_parse.IndexOf("基本概况") > 0 && m_parse.IndexOf("教育概况") > 0)
                {
                    chinaHrResumeAnalyNew chnaNew = new chinaHrResumeAnalyNew();
                    string m_str = "";
                    int intleft = FilePath.LastIndexOf("\\");
                    if (intleft > 0)
                    {
                        m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                    }
                    if (chnaNew.Flag20Info(m_parse, getUpUser, m_str, tdate))
                    {
                        SameResume = chnaNew.SameResume;
                        SameResumeID = chnaNew.SameResumeID;
                        resumeflag = true;
                    }
                }
                else
                {
                    chinaHrResumeAnaly chna = new chinaHrResumeAnaly();
                    string m_str = "";
                    int intleft = FilePath.LastIndexOf("\\");
                    if (intleft > 0)
                    {
                        m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                    }
                    if (chna.GetBaseInfo(m_strsource, m_parse, getUpUser, m_str, tdate))
                    {
                        SameResume = chna.SameResume;
                        SameResumeID = chna.SameResumeID;
                        resumeflag = true;
                    }
                }
            }
            else if (fromFlag == 20)// from=19  Import.aspx  from=20   Import1.aspx  功能一样
            {
                Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                string m_str = "";
                int intleft = FilePath.LastIndexOf("\\");
                if (intleft > 0)
                {
                    m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                }
                if (ana.Flag20Info(m_parse, getUpUser, m_str, tdate, m_strsource))
                {
                    SameResume = ana.SameResume;
                    SameResumeID = ana.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 30)
            {
                // fromFlag 30 has its own parser, called with the same arguments as the generic
                // one.
                Flag30ResumeAnanly ana = new Flag30ResumeAnanly();
                string m_str = "";
                int intleft = FilePath.LastIndexOf("\\");
                if (intleft > 0)
                {
                    m_str = FilePath.Substring(intleft + 1, FilePath.Length - intleft - 1);
                }
                if (ana.Flag20Info(m_parse, getUpUser, m_str, tdate, m_strsource))
                {
                    SameResume = ana.SameResume;
                    SameResumeID = ana.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 21)
            {
                Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                string m_str21 = "";
                int intleft321 = FilePath.LastIndexOf("\\");
                if (intleft321 > 0)
                {
                    m_str21 = FilePath.Substring(intleft321 + 1, FilePath.Length - intleft321 - 1);
                }

                if (ana21.Flag20Info(m_strsource, m_parse, getUpUser, m_str21, tdate))
                {
                    SameResume = ana21.SameResume;
                    SameResumeID = ana21.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 22)
            {
                zhilianResumeAnanlyForOther zlany22 = new zhilianResumeAnanlyForOther();
                string str22 = "";
                int intleft322 = FilePath.LastIndexOf("\\");
                if (intleft322 > 0)
                {

                    str22 = FilePath.Substring(intleft322 + 1, FilePath.Length - intleft322 - 1);
                }

                if (zlany22.GetBaseInfo(m_strsource, m_parse, getUpUser, str22, tdate))
                {
                    SameResume = zlany22.SameResume;
                    SameResumeID = zlany22.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 23)
            {
                m_parse = cl.parsehtmlForSHJob(m_strsource);
                wwwshjobcn wwwshjob = new wwwshjobcn();
                string str23 = "";
                int intleftshjob = FilePath.LastIndexOf("\\");
                if (intleftshjob > 0)
                {
                    str23 = FilePath.Substring(intleftshjob + 1, FilePath.Length - intleftshjob - 1);
                }
                if (wwwshjob.Flag20Info(m_parse, getUpUser, str23, tdate))
                {
                    SameResume = wwwshjob.SameResume;
                    SameResumeID = wwwshjob.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 26)
            {
                Flag20ResumeAnanlyForJ flag20J = new Flag20ResumeAnanlyForJ();
                string strflag20J = "";
                int intleftflag20J = FilePath.LastIndexOf("\\");
                if (intleftflag20J > 0)
                {
                    strflag20J = FilePath.Substring(intleftflag20J + 1, FilePath.Length - intleftflag20J - 1);
                }
                if (flag20J.Flag20Info(m_parse, getUpUser, strflag20J, tdate))
                {
                    SameResume = flag20J.SameResume;
                    SameResumeID = flag20J.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 27)
            {
                wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                string strwwwjobcnanaly = "";
                int intleftwwwjobcnanaly = FilePath.LastIndexOf("\\");
                if (intleftwwwjobcnanaly > 0)
                {
                    strwwwjobcnanaly = FilePath.Substring(intleftwwwjobcnanaly + 1, FilePath.Length - intleftwwwjobcnanaly - 1);
                }
                // As in ResumeAnalyMain, a generic parse shorter than 200 characters is replaced
                // by parsehtmlForJobcn output before the parser sees it.
                if (m_parse.Length < 200)
                {
                    m_parse = cl.parsehtmlForJobcn(m_strsource);
                }
                if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, strwwwjobcnanaly, tdate))
                {
                    SameResume = wwwjobcnanaly.SameResume;
                    SameResumeID = wwwjobcnanaly.SameResumeID;
                    resumeflag = true;
                }
            }
            else if (fromFlag == 28)
            {
                Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                string strflag20English = "";
                int intleftflag20English = FilePath.LastIndexOf("\\");
                if (intleftflag20English > 0)
                {
                    strflag20English = FilePath.Substring(intleftflag20English + 1, FilePath.Length - intleftflag20English - 1);
                }
                if (flag20English.Flag20Info(m_parse, getUpUser, strflag20English, tdate))
                {
                    SameResume = flag20English.SameResume;
                    SameResumeID = flag20English.SameResumeID;
                    resumeflag = true;
                }
            }
            if (fromFlag == 0)
            {
                resumeflag = false;
            }
            return resumeflag;
        }
        /// <summary>
        /// 分析源资料、来源简历
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <param name="upuser"></param>
        /// <returns></returns>
        public bool ResumeAnalyMainSource(string sourceHtml, string upuser)
        {

            // In-memory pipeline with no file: CheckFromWhereSource picks the code, and parsers
            // receive empty strings as name and date. Only codes 1, 2, 3, 20, 21 and 23 lead to a
            // parser; every other code ends as false.
            int intBaseInfo = CheckFromWhereSource(sourceHtml);
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, getUpUser, "", ""))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();

                    if (p51Anaty.Flag20Info(m_parse, getUpUser, "", "", sourceHtml))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(sourceHtml, m_parse, getUpUser, "", ""))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, "", "", sourceHtml))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(sourceHtml, m_parse, getUpUser, "", ""))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(sourceHtml);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, "", ""))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    break;

            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }
        public bool ResumeAnalyMainSource(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject, string Date)
        {
            int intBaseInfo = 0;
            // Subject routing comes before any body test. A subject that starts with the first
            // marker gives 3; a subject containing the second or third marker anywhere gives 2 or
            // 1. Only when none applies does CheckFromWhereSourceForEml read the body, and then a
            // body of 280 characters or fewer with no marker returns false.
            if (subject.IndexOf("ChinaHR") == 0)
            {
                intBaseInfo = 3;
            }
            else if (subject.IndexOf("51job.com") >= 0)
            {
                intBaseInfo = 2;
            }
            else if (subject.IndexOf("Zhaopin.com") >= 0)
            {
                intBaseInfo = 1;
            }
            else
            {
                intBaseInfo = CheckFromWhereSourceForEml(sourceHtml, subject);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            ClearHtml cl = new ClearHtml();
            // MessageID, ResumeName, subject and Date are passed through to the parsers below in
            // place of a file name and write time.
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    // The code-1 parser receives both the raw HTML and the parsed text, plus all
                    // four mail values.
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();

                    if (p51Anaty.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, sourceHtml))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    if (m_parse.IndexOf("基本概况") > 0 && m_parse.IndexOf("教育概况") > 0)
                    {
                        chinaHrResumeAnalyNew chnanew = new chinaHrResumeAnalyNew();
                        // The newer layout parser receives an empty string as its last argument,
                        // while the older one receives the raw sourceHtml instead.
                        if (chnanew.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, ""))
                        {
                            SameResume = chnanew.SameResume;
                            SameResumeID = chnanew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                        if (chnaty.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                        {
                            SameResume = chnaty.SameResume;
                            SameResumeID = chnaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(sourceHtml);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 26:
                    break;
                case 27:
                    wwwjobcncom wwwtxcncom = new wwwjobcncom();
                    if (wwwtxcncom.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwtxcncom.SameResume;
                        SameResumeID = wwwtxcncom.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }
        /// <summary>
        /// Same routing as ResumeAnalyMainSource with mail values, but the parser choice is fixed:
        /// code 2 always uses www51jobcom without the raw source, and code 3 always uses
        /// chinaHrResumeAnaly, with no layout check.
        /// </summary>
        public bool ResumeAnalyMainSourceForAnnex(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject, string Date)
        {
            int intBaseInfo = 0;
            if (subject.IndexOf("ChinaHR") == 0)
            {
                intBaseInfo = 3;
            }
            else if (subject.IndexOf("51job.com") >= 0)
            {
                intBaseInfo = 2;
            }
            else if (subject.IndexOf("Zhaopin.com") >= 0)
            {
                intBaseInfo = 1;
            }
            else
            {
                intBaseInfo = CheckFromWhereSourceForEml(sourceHtml, subject);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();

                    if (p51Anaty.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(sourceHtml);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 26:
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }
        public bool ResumeAnalyMainSourceForEmail(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject, string Date)
        {
            int intBaseInfo = 0;
            // Adds a forward guard to the subject routing: a subject containing "Fw:" skips all
            // three shortcuts and goes to body detection. Example: subject "Fw: X" is classified
            // by CheckFromWhereSourceForEml from the body.
            if (subject.IndexOf("ChinaHR") == 0 && subject.IndexOf("Fw:") < 0)
            {
                intBaseInfo = 3;
            }
            else if (subject.IndexOf("51job.com") >= 0 && subject.IndexOf("Fw:") < 0)
            {
                intBaseInfo = 2;
            }
            else if (subject.IndexOf("Zhaopin.com") >= 0 && subject.IndexOf("Fw:") < 0)
            {
                intBaseInfo = 1;
            }
            else
            {
                intBaseInfo = CheckFromWhereSourceForEml(sourceHtml, subject);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    // Code 2 picks among three parsers with the same two patterns as
                    // ResumeAnalyMain, and here each of them also receives the raw sourceHtml.
                    Regex rex = new Regex(@"[\u4e00-\u9fa5]{2,3}\(ID:[0-9]+\)");
                    GroupCollection rxCollection = rex.Match(m_parse).Groups;
                    if (rxCollection[0].Value.Trim() != "")
                    {
                        www51jobcomNew p51AnalyNew = new www51jobcomNew();
                        if (p51AnalyNew.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, rxCollection[0].Value.Trim(), sourceHtml))
                        {
                            SameResume = p51AnalyNew.SameResume;
                            SameResumeID = p51AnalyNew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        // The fallback pattern captures the word after 简历匹配：NN% up to the next
                        // pipe, and group 1, not the whole match, is handed on. Example:
                        // 简历匹配：85%销售| passes 销售.
                        Regex rex2 = new Regex(@"简历匹配：\d*%(\w+)\|");
                        rxCollection = rex2.Match(m_parse).Groups;
                        if (rxCollection.Count > 1)
                        {
                            www51jobcomNew p51AnalyNew = new www51jobcomNew();
                            if (p51AnalyNew.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, rxCollection[1].Value.Trim(), sourceHtml))
                            {
                                SameResume = p51AnalyNew.SameResume;
                                SameResumeID = p51AnalyNew.SameResumeID;
                                resumeflag = true;
                            }
                        }
                        else
                        {
                            www51jobcom p51Anaty = new www51jobcom();
                            if (p51Anaty.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, sourceHtml))
                            {
                                SameResume = p51Anaty.SameResume;
                                SameResumeID = p51Anaty.SameResumeID;
                                resumeflag = true;
                            }
                        }
                    }
                    break;
                case 3:
                    if (m_parse.IndexOf("基本概况") > 0 && m_parse.IndexOf("教育概况") > 0)
                    {
                        chinaHrResumeAnalyNew chnanew = new chinaHrResumeAnalyNew();
                        if (chnanew.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, ""))
                        {
                            SameResume = chnanew.SameResume;
                            SameResumeID = chnanew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                        if (chnaty.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                        {
                            SameResume = chnaty.SameResume;
                            SameResumeID = chnaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(sourceHtml);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 26:
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }
        /// <summary>
        /// Outlook variant: detection always reads the body through CheckFromWhereSourceForEml,
        /// with no subject shortcuts. When Windows7 is 1 and no source is found, a bare
        /// ZPResumeInfo row is inserted and true is returned if the insert succeeds. Otherwise the
        /// switch runs, and a fromFlag of 0 forces false at the end.
        /// </summary>
        public bool ResumeAnalyMainSourceForOutlook(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject, string Date, int fromFlag, int Windows7)
        {


            int intBaseInfo = CheckFromWhereSourceForEml(sourceHtml, subject);

            if (Windows7 == 1 && intBaseInfo == 0)
            {
                THRDAL tdal = new THRDAL();
                string strSQL = "";
                // Column values: Active 1, Status 0, OPName -99, OPDate the given Date (null
                // becomes an empty string), and A0117 the current local time as yyyy-MM-dd
                // HH:mm:ss. Single quotes inside subject and Date are doubled before the values
                // are placed in the statement text.
                strSQL = "insert into ZPResumeInfo (Active,Status,Subject,OPName,OPDate,A0117) values (1,0,'" + subject.Replace("'", "''") + "',-99,'" + (Date ?? "").Replace("'", "''") + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                if (tdal.ExecuteNonQuery(strSQL))
                {
                    return true;
                }
            }
            // If the insert reports failure, control continues with code 0, which the switch's
            // default branch ignores, so the method returns false.
            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    // Codes 1 to 3 use the older parsers with all four mail values and do not
                    // depend on fromFlag, apart from the final forced false when fromFlag is 0.
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, upuser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();

                    if (p51Anaty.Flag20Info(m_parse, upuser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                    if (chnaty.GetBaseInfo(sourceHtml, m_parse, upuser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = chnaty.SameResume;
                        SameResumeID = chnaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                default:
                    // Default branch: code 20 with fromFlag 19 or 20 picks a parser, and these
                    // calls use the short signature with subject and Date, without MessageID or
                    // ResumeName. Any other code ends as false.
                    if (intBaseInfo == 20 && fromFlag == 19)
                    {
                        Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                        if (ana.Flag20Info(m_parse, upuser, subject, Date, sourceHtml))
                        {
                            SameResume = ana.SameResume;
                            SameResumeID = ana.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else if (intBaseInfo == 20 && fromFlag == 20)
                    {
                        Flag20ResumeAnanlyForImportAccessDB ana = new Flag20ResumeAnanlyForImportAccessDB();
                        if (ana.Flag20Info(m_parse, upuser, subject, Date))
                        {
                            SameResume = ana.SameResume;
                            SameResumeID = ana.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
            }
            if (fromFlag == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }

        /// <summary>
        /// Same subject routing as ResumeAnalyMainSource with mail values, with body detection
        /// through CheckFromWhereSourceForEml. Code 2 always uses the older www51jobcom parser
        /// without the raw source, while code 3 still chooses between the newer and older layouts.
        /// </summary>
        public bool ResumeAnalyMainSourceForReceive(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject, string Date)
        {
            int intBaseInfo = 0;
            if (subject.IndexOf("ChinaHR") == 0)
            {
                intBaseInfo = 3;
            }
            else if (subject.IndexOf("51job.com") >= 0)
            {
                intBaseInfo = 2;
            }
            else if (subject.IndexOf("Zhaopin.com") >= 0)
            {
                intBaseInfo = 1;
            }
            else
            {
                intBaseInfo = CheckFromWhereSourceForEml(sourceHtml, subject);
            }
            if (intBaseInfo == 0)
            {
                return false;
            }



            string getUpUser = "";
            getUpUser = upuser;

            ClearHtml cl = new ClearHtml();
            string m_parse = cl.parsehtml(sourceHtml);




            bool resumeflag;
            resumeflag = false;

            switch (intBaseInfo)
            {
                case 1:
                    zhilianResumeAnanly zlanaly = new zhilianResumeAnanly();
                    if (zlanaly.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = zlanaly.SameResume;
                        SameResumeID = zlanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 2:
                    www51jobcom p51Anaty = new www51jobcom();

                    if (p51Anaty.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = p51Anaty.SameResume;
                        SameResumeID = p51Anaty.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 3:
                    if (m_parse.IndexOf("基本概况") > 0 && m_parse.IndexOf("教育概况") > 0)
                    {
                        chinaHrResumeAnalyNew chnanew = new chinaHrResumeAnalyNew();
                        if (chnanew.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date, ""))
                        {
                            SameResume = chnanew.SameResume;
                            SameResumeID = chnanew.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    else
                    {
                        chinaHrResumeAnaly chnaty = new chinaHrResumeAnaly();
                        if (chnaty.GetBaseInfo(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                        {
                            SameResume = chnaty.SameResume;
                            SameResumeID = chnaty.SameResumeID;
                            resumeflag = true;
                        }
                    }
                    break;
                case 20:
                    Flag20ResumeAnanly ana = new Flag20ResumeAnanly();
                    if (ana.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana.SameResume;
                        SameResumeID = ana.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 21:
                    Flag20ResumeAnanlyMyChinaHrCom ana21 = new Flag20ResumeAnanlyMyChinaHrCom();
                    if (ana21.Flag20Info(sourceHtml, m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = ana21.SameResume;
                        SameResumeID = ana21.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 23:
                    m_parse = cl.parsehtmlForSHJob(sourceHtml);
                    wwwshjobcn wwwshjob = new wwwshjobcn();
                    if (wwwshjob.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwshjob.SameResume;
                        SameResumeID = wwwshjob.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 27:
                    wwwjobcncom wwwjobcnanaly = new wwwjobcncom();
                    if (wwwjobcnanaly.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = wwwjobcnanaly.SameResume;
                        SameResumeID = wwwjobcnanaly.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 28:
                    Flag20ResumeAnanlyForEnglish flag20English = new Flag20ResumeAnanlyForEnglish();
                    if (flag20English.Flag20Info(m_parse, getUpUser, MessageID, ResumeName, subject, Date))
                    {
                        SameResume = flag20English.SameResume;
                        SameResumeID = flag20English.SameResumeID;
                        resumeflag = true;
                    }
                    break;
                case 22:
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 26:
                    break;
            }
            if (intBaseInfo == 0)
            {
                resumeflag = false;
            }
            return resumeflag;

        }
        #endregion
    }
}
