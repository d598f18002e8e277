/*
 * Parses plain resume text laid out under fixed labels into candidate fields and saves it as a new
 * ZPResumeInfo row, unless a matching row already exists. Each Flag20Info overload first records
 * where each known label sits as a FlagItem in one list. It then reads every field as the text
 * between its own label and the nearest later label in that list. Before inserting, it looks for
 * an existing row by email, by mobile (first overload), by name, sex and birthday, or (second
 * overload) by subject, and stops with SameResume set on a hit. Otherwise it inserts the row,
 * reads the new ID back, writes the work-experience and language text into it, and replaces the
 * ZPResumeInfo_3 row that holds the full text.
 */
using System;
using System.Data;
using MyHRDAL;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections;
using System.Data.SqlClient;
namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Instances carry the duplicate result from a Flag20Info call back to the caller through
    /// SameResume and SameResumeID. The class assigns these fields only on a duplicate hit, and
    /// then only ever sets SameResume to true, so a caller that reuses one instance must reset them
    /// itself.
    /// </summary>
    public class Flag20ResumeAnanlyForEnglish
    {
        /// <summary>
        /// 解析'Objective	Career Summary'格式英文简历
        /// </summary>
        /// <param name="getTxt">原始文本</param>
        /// <param name="getUser">上传人</param>
        /// <param name="getSubject">题目</param>
        /// <returns>True or False</returns>
        public bool SameResume;
        /// <summary>
        /// Holds the ID of the existing ZPResumeInfo row that a duplicate lookup found, parsed with
        /// int.Parse from the scalar result. It is meaningful only when SameResume is true, because
        /// an inserting call leaves both fields as they were.
        /// </summary>
        public int SameResumeID;
        /// <summary>
        /// Returns true both when a duplicate is found (no insert) and when the insert yields an
        /// ID. It returns false when the insert yields null or when anything throws. getSubject
        /// serves as the fallback name and as the subject column. An empty getDate means the
        /// current time.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser,string getSubject,string getDate)
        {
            // Outer guard: an exception in parsing, in a Substring whose range overruns the text,
            // in a duplicate query or in int.Parse ends the call with false.
            try
            {
                // Label positions are found in the normalised getTxt, but the values are cut from
                // getOldTxt so they keep the caller's original characters.
                string getOldTxt = getTxt;
                //处理全角字符
                getTxt = getTxt.Replace("：", ":");

                // Both replacements swap one character for one character, so positions found in
                // getTxt still point at the same characters in getOldTxt. Any replacement that
                // changes length would shift every extracted value.
                getTxt = getTxt.Replace("–", "-");

                // The lowercase copy is used only for the raw "email" search below. The other
                // labels go through GetMatchIndex on getTxt.
                string getTxtLow = getTxt.ToLower();
                GetBaseInfo baseInfo = new GetBaseInfo();
                ClearHtml ch = new ClearHtml();
                // Later receives the fourteen basic values (name through major) in the column
                // order that the INSERT field list expects.
                string sqlSelect2 = "";

                //中英文匹配字段
                string sqlSelect = "";
                string pagePersonalFlag = "personalinformation";
                //中英文匹配字段

                string pageJobFlag = "careerobjective";

                // This Chinese label and the three below are registered only after a successful
                // insert. They therefore bound the work-experience and language sections, but not
                // the personal fields read earlier.
                string projectFlag = "项目经验";
                string certificatesFlag = "certificates";
                string languageskillsFlag = "language";
                string trainingFlag = "training";
                //中英文匹配字段
                if (baseInfo.GetMatchIndex(pagePersonalFlag, getTxt) < 0)
                {
                    baseInfo.GetMatchIndex("个人信息", getTxt);
                }
                // Shared boundary list of FlagItem(position, label). Every value scan looks for
                // the smallest Index in this list that is greater than its own label's position.
                // Items added after the insert act as boundaries only for the section reads that
                // follow them.
                System.Collections.ArrayList arrlist = new System.Collections.ArrayList();


                //A0101
                string nameFlag = "Name";
                //A0102
                string sexFlag = "Gender:";
                //匹配fbk_46.docx
                string zhuzhichusuoFlag = "Residency";
                //英文固定词用全大写
                string workResumeFlag = "WorkExperience";
                //英文固定词用全大写
                string salaryFlag = "CurrentSalary";
                // Labels that include the colon make the value start right after it. For labels
                // without a colon, the value starts at the colon, which the later Replace(":", "")
                // strips.
                string addressFlag = "Address:";
                string zipcodeFlag = "zipcode";
                string hometelFlag = "Phone:";
                string mobileFlag = "Mobile:";
                string worktelFlag = "worktel";
                string mpFlag = "MP";
                string wjhFlag = "positionobjective";
                string wantmoneyFlag = "wageobjective";
                string wantpalceFlag = "placeobjective";
                string wantindustryFlag = "industryobjective";

                // The flags below are only registered as boundaries. Apart from careeragoalFlag,
                // wjhFlag, desiredpositionFlag and the date labels, no field value is read after
                // them.
                string gzJingYanHangYeFlag = "professionalexperience";

                string careeragoalFlag = "careerobjective";

                //A0141
                string birthdayFlag = "DateofBirth";
                string addressFlag2 = "address";
                string bornFlag = "Born:";
                string birthdayFlag2 = "Birthday:";

                string ageFlag = "Age:";
                // Kept in upper case because it is searched with plain, case-sensitive
                // string.IndexOf rather than GetMatchIndex.
                string projectResumeFlag = "WORKINGEXPERIENCE";

                string NationalityFlag = "Nationality:";

                //A0165

                string xueliFlag = "EDUCATION";
                string xueli2Flag = "Education";

                string exprienceFlag = "careeraccomplishments";

                string languageFlag = "languageskills";


                string resideFlag = "resident";
                string hpFlag = "hp:";

                string emailFlag = "email";

                string ITExprience = "itskills";

                string emailFlag2 = "E-Mail:";

                string originFlag = "origin";
                string desiredlocationFlag = "desiredlocation";
                string desiredsalaryFlag = "desiredsalary";
                string desiredpositionFlag = "desiredposition";


                string englishSpeakLevelFlag = "englishskills";

                // Same text as workResumeFlag, so the list gets a second item at the same
                // position. Equal positions yield the same boundary, so the duplicate does not
                // change any extracted span.
                string technicalskillsFlag = "WorkExperience";
                //国籍
                string nationalityFlag = "nationality";
                //婚姻状况
                string maritalstateFlag = "Maritalstatus:";
                string maritalstateFlag2 = "Married";

                


                // Every label is added even when it is not found. A negative Index can never win a
                // boundary scan, because each scan requires an Index greater than a found label's
                // non-negative position.
                int nameIndex = baseInfo.GetMatchIndex(nameFlag, getTxt);
                arrlist.Add(new FlagItem(nameIndex, nameFlag));

                int sexIndex = baseInfo.GetMatchIndex(sexFlag, getTxt);
                arrlist.Add(new FlagItem(sexIndex, sexFlag));

                int disIndex = baseInfo.GetMatchIndex(zhuzhichusuoFlag, getTxt);
                arrlist.Add(new FlagItem(disIndex, zhuzhichusuoFlag));

                int zhuantiIndex = baseInfo.GetMatchIndex(workResumeFlag, getTxt);
                arrlist.Add(new FlagItem(zhuantiIndex, workResumeFlag));

                int salaryIndex = baseInfo.GetMatchIndex(salaryFlag, getTxt);
                arrlist.Add(new FlagItem(salaryIndex, salaryFlag));


                int addressIndex = baseInfo.GetMatchIndex(addressFlag, getTxt);
                arrlist.Add(new FlagItem(addressIndex, addressFlag));

                int zipCodeIndex = baseInfo.GetMatchIndex(zipcodeFlag, getTxt);
                arrlist.Add(new FlagItem(zipCodeIndex, zipcodeFlag));

                int hometelIndex = baseInfo.GetMatchIndex(hometelFlag, getTxt);
                arrlist.Add(new FlagItem(hometelIndex, hometelFlag));

                int moblieIndex = baseInfo.GetMatchIndex(mobileFlag, getTxt);
                arrlist.Add(new FlagItem(moblieIndex, mobileFlag));

                int worktelIndex = baseInfo.GetMatchIndex(worktelFlag, getTxt);
                arrlist.Add(new FlagItem(worktelIndex, worktelFlag));

                int mpFlagIndex = baseInfo.GetMatchIndex(mpFlag, getTxt);
                arrlist.Add(new FlagItem(mpFlagIndex, mpFlag));

                int ageIndex = baseInfo.GetMatchIndex(ageFlag, getTxt);
                arrlist.Add(new FlagItem(ageIndex, ageFlag));

                int wjhIndex = baseInfo.GetMatchIndex(wjhFlag, getTxt);
                arrlist.Add(new FlagItem(wjhIndex, wjhFlag));

                int wantmoneyIndex = baseInfo.GetMatchIndex(wantmoneyFlag, getTxt);
                arrlist.Add(new FlagItem(wantmoneyIndex, wantmoneyFlag));

                int wantpalceIndex = baseInfo.GetMatchIndex(wantpalceFlag, getTxt);
                arrlist.Add(new FlagItem(wantpalceIndex, wantpalceFlag));

                int wantindustryIndex = baseInfo.GetMatchIndex(wantindustryFlag, getTxt);
                arrlist.Add(new FlagItem(wantindustryIndex, wantindustryFlag));

                int gzJingYanHangYeIndex = baseInfo.GetMatchIndex(gzJingYanHangYeFlag, getTxt);
                arrlist.Add(new FlagItem(gzJingYanHangYeIndex, gzJingYanHangYeFlag));

                int winjiayouIndex = baseInfo.GetMatchIndex(careeragoalFlag, getTxt);
                arrlist.Add(new FlagItem(winjiayouIndex, careeragoalFlag));

                int birthdayIndex = baseInfo.GetMatchIndex(birthdayFlag, getTxt);
                arrlist.Add(new FlagItem(birthdayIndex, birthdayFlag));

                int dizhiIndex = baseInfo.GetMatchIndex(addressFlag2, getTxt);
                arrlist.Add(new FlagItem(dizhiIndex, addressFlag2));

                int bornIndex = baseInfo.GetMatchIndex(bornFlag, getTxt);
                arrlist.Add(new FlagItem(bornIndex, bornFlag));

                int birthday2Index = baseInfo.GetMatchIndex(birthdayFlag2, getTxt);
                arrlist.Add(new FlagItem(birthday2Index, birthdayFlag2));

                int NationalityIndex = baseInfo.GetMatchIndex(NationalityFlag, getTxt);
                arrlist.Add(new FlagItem(NationalityIndex, NationalityFlag));

                int education1Index = baseInfo.GetMatchIndex(xueliFlag, getTxt);
                arrlist.Add(new FlagItem(education1Index, xueliFlag));


                int education2Index = baseInfo.GetMatchIndex(xueli2Flag, getTxt);
                arrlist.Add(new FlagItem(education2Index, xueli2Flag));

                int exprienceIndex = baseInfo.GetMatchIndex(exprienceFlag, getTxt);
                arrlist.Add(new FlagItem(exprienceIndex, exprienceFlag));

                int languageFlagIndex = baseInfo.GetMatchIndex(languageFlag, getTxt);
                arrlist.Add(new FlagItem(languageFlagIndex, languageFlag));

                int resideIndex = baseInfo.GetMatchIndex(resideFlag, getTxt);
                arrlist.Add(new FlagItem(resideIndex, resideFlag));

                int hpIndex = baseInfo.GetMatchIndex(hpFlag, getTxt);
                arrlist.Add(new FlagItem(hpIndex, hpFlag));

                // A raw lowercase search that finds the first "email" anywhere in the text.
                // "e-mail" does not contain "email", so that spelling is covered by emailFlag2
                // instead.
                int emailIndex = getTxtLow.IndexOf("email");
                arrlist.Add(new FlagItem(emailIndex, emailFlag));


                // Fixed at -1, so the "itskills" entry sits in the list but can never act as a
                // boundary.
                int ITExprienceIndex = -1;
                arrlist.Add(new FlagItem(ITExprienceIndex, ITExprience));

                int emailIndex2 = baseInfo.GetMatchIndex(emailFlag2, getTxt);
                arrlist.Add(new FlagItem(emailIndex2, emailFlag2));

                int originIndex = baseInfo.GetMatchIndex(originFlag, getTxt);
                arrlist.Add(new FlagItem(originIndex, originFlag));

                int desiredlocationIndex = baseInfo.GetMatchIndex(desiredlocationFlag, getTxt);
                arrlist.Add(new FlagItem(desiredlocationIndex, desiredlocationFlag));

                int desiredsalaryIndex = baseInfo.GetMatchIndex(desiredsalaryFlag, getTxt);
                arrlist.Add(new FlagItem(desiredsalaryIndex, desiredsalaryFlag));

                int desiredpositionIndex = baseInfo.GetMatchIndex(desiredpositionFlag, getTxt);
                arrlist.Add(new FlagItem(desiredpositionIndex, desiredpositionFlag));

                int englishSpeakLevelIndex = baseInfo.GetMatchIndex(englishSpeakLevelFlag, getTxt);
                arrlist.Add(new FlagItem(englishSpeakLevelIndex, englishSpeakLevelFlag));


                int technicalskillsFlagIndex = baseInfo.GetMatchIndex(technicalskillsFlag, getTxt);
                arrlist.Add(new FlagItem(technicalskillsFlagIndex, technicalskillsFlag));

                int nationalityFlagIndex = baseInfo.GetMatchIndex(nationalityFlag, getTxt);
                arrlist.Add(new FlagItem(nationalityFlagIndex, nationalityFlag));

                int maritalstateFlagIndex = baseInfo.GetMatchIndex(maritalstateFlag, getTxt);
                arrlist.Add(new FlagItem(maritalstateFlagIndex, maritalstateFlag));

                int maritalstateFlag2Index = baseInfo.GetMatchIndex(maritalstateFlag2, getTxt);
                arrlist.Add(new FlagItem(maritalstateFlag2Index, maritalstateFlag2));




                // The upper-case heading is searched after the career-objective label when that
                // label sits past position 0. Otherwise the last occurrence in the text is used.
                // Either way the position becomes a boundary, even when it is -1.
                int yujiyouIndex = -1;
                if (winjiayouIndex > 0)
                {
                    yujiyouIndex = getTxt.IndexOf(projectResumeFlag, winjiayouIndex);
                    arrlist.Add(new FlagItem(yujiyouIndex, projectResumeFlag));
                }
                else
                {
                    yujiyouIndex = getTxt.LastIndexOf(projectResumeFlag);
                    arrlist.Add(new FlagItem(yujiyouIndex, projectResumeFlag));

                }
                

                // Female is tested first and wins when both words appear. A position of 0 counts
                // as not found because of the > 0 tests. sex3 stays empty when neither word
                // appears, and an empty sex3 disables the name-sex-birthday lookup.
                string sex = "Male";
                string sex2 = "Female";
                int sexIndex2 = baseInfo.GetMatchIndex(sex, getTxt);
                int sexIndex3 = baseInfo.GetMatchIndex(sex2, getTxt);

                string sex3 = "";
                if (sexIndex3 > 0)
                {
                    sex3 = sex2;
                    sexIndex = sexIndex3 - sexFlag.Length;
                }
                else if (sexIndex2 > 0)
                {
                    sex3 = sex;
                    sexIndex = sexIndex2 - sexFlag.Length;
                }


                //姓名
                string fullName = "";
                // Worked example: "Name" at position 10, with the nearest later label at 30. The
                // span is 30 - 10 - 4 = 16 characters, taken from position 14 (chars 14 to 29),
                // with both kinds of colon then removed.
                if (nameIndex >= 0)
                {
                    int nextLabelIndex = 1000000;
                    string valFlag = "";
                    foreach (FlagItem item in arrlist)
                    {
                        if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            valFlag = item.Value;
                        }
                    }
                    // Compares the text length with the span length, not with its end. When no
                    // later label exists, the span is based on the 1000000 sentinel and the else
                    // branch normally runs instead.
                    if (getOldTxt.Length > nextLabelIndex - nameIndex - nameFlag.Length)
                    {
                        fullName = getOldTxt.Substring(nameIndex + nameFlag.Length, nextLabelIndex - nameIndex - nameFlag.Length).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        // With no usable boundary, the name is at most 20 characters from after
                        // the label, or fewer if the text ends sooner.
                        fullName = getOldTxt.Substring(nameIndex + nameFlag.Length, Math.Min(20, getOldTxt.Length - nameIndex - nameFlag.Length)).Replace("：", "").Replace(":", "");
                    }

                    // The cap applies to the bounded span too, after colons are removed.
                    if (fullName.Length > 20)
                    {
                        fullName = fullName.Substring(0, 20);
                    }
                }


                // Fallback to the attachment subject. ".docx" is removed before ".doc" because the
                // reverse order would turn "cv.docx" into "cvx".
                if (fullName.Trim() == "")
                {
                    fullName = getSubject.Replace(".docx", "").Replace(".doc", "");
                }
                
                // Single quotes are stripped because fullName is placed unescaped between quotes
                // in both the lookup and the INSERT text.
                fullName = fullName.Replace("'", "");
                //婚否
                string marriage = "";
                //出生年月
                string birthday = "";
                //人才类型
                string candidateCategory = "";

                // Only the first date label found (in this order) is used; the age regex and
                // getBirthForOther are fallbacks. Unlike the name, no tail fallback is taken when
                // no later label bounds the span, so birthday can stay empty.
                if (birthdayIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    string valFlag = "";
                    foreach (FlagItem item in arrlist)
                    {
                        if ((item.Index > birthdayIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            valFlag = item.Value;
                        }
                    }
                    // Same boundary scan and span rule as the name: the value starts after the
                    // full label, which for "DateofBirth" is 11 characters.
                    if (getOldTxt.Length > nextLabelIndex - birthdayIndex - birthdayFlag.Length)
                    {
                        birthday = getOldTxt.Substring(birthdayIndex + birthdayFlag.Length, nextLabelIndex - birthdayIndex - birthdayFlag.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (bornIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    string valFlag = "";
                    foreach (FlagItem item in arrlist)
                    {
                        if ((item.Index > bornIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            valFlag = item.Value;
                        }
                    }
                    if (getOldTxt.Length > nextLabelIndex - bornIndex - bornFlag.Length)
                    {
                        birthday = getOldTxt.Substring(bornIndex + bornFlag.Length, nextLabelIndex - bornIndex - bornFlag.Length).Replace("：", "").Replace(":", "");
                    }

                }
                else if (birthday2Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    string valFlag = "";
                    foreach (FlagItem item in arrlist)
                    {
                        if ((item.Index > birthday2Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            valFlag = item.Value;
                        }
                    }
                    if (getOldTxt.Length > nextLabelIndex - birthday2Index - birthdayFlag2.Length)
                    {
                        birthday = getOldTxt.Substring(birthday2Index + birthdayFlag2.Length, nextLabelIndex - birthday2Index - birthdayFlag2.Length).Replace("：", "").Replace(":", "");
                    }

                }
                else if (ageIndex > 0)
                {
                    // Case-sensitive lowercase "age" with an optional colon and two digits. For
                    // example "age:28" matches, and its last two characters, "28", are kept. A0103
                    // can therefore hold an age rather than a date.
                    Regex objPattern = new Regex(@"age[：:]{0,1}[0-9]{2}");
                    birthday = objPattern.Match(getOldTxt).Groups[0].Value;
                    if (birthday.Trim() != "")
                    {
                        birthday = birthday.Substring(birthday.Length - 2, 2);
                    }
                }
                else
                {
                    // Used only when no date label and no age label was found in getTxt.
                    birthday = baseInfo.getBirthForOther(getOldTxt);
                }
                // Any birthday result is cut to 12 characters before it is stored in A0103 and
                // compared in the lookup.
                if (birthday.Length > 12)
                {
                    birthday = birthday.Substring(0, 12);
                }
                //Email
                string objEmail = "";
                // When the name label sits past position 0, the email search starts at that label,
                // so an address earlier in the text is ignored.
                if (nameIndex > 0)
                {
                    objEmail = baseInfo.getEmail(getOldTxt.Substring(nameIndex, getOldTxt.Length - nameIndex));
                }
                else
                {
                    objEmail = baseInfo.getEmail(getOldTxt);
                }
                // Cleanup runs on the lowercased result. It drops any label text before the
                // address and cuts trailing text after the first recognised domain ending.
                if (objEmail != "")
                {
                    objEmail = objEmail.ToLower();
                    // Everything up to and including the first "email" is dropped. "e-mail" needs
                    // its own branch since it does not contain "email".
                    if (objEmail.IndexOf("email") >= 0)
                    {
                        int index1 = objEmail.IndexOf("email");

                        objEmail = objEmail.Substring(index1 + "email".Length, objEmail.Length - index1 - "email".Length);
                    }
                    else if (objEmail.IndexOf("e-mail") >= 0)
                    {
                        int index1 = objEmail.IndexOf("e-mail");

                        objEmail = objEmail.Substring(index1 + "e-mail".Length, objEmail.Length - index1 - "e-mail".Length);
                    }
                    // No "@", or an "@" at position 0, empties the address. An emptied address
                    // later skips the email duplicate lookup and stores an empty A0122.
                    int index = objEmail.IndexOf("@");
                    if (index > 0)
                    {
                        // ".com.cn" is tested before ".com" because ".com" would also match and
                        // cut the value 3 characters early. For example, with ".com.cn" at offset
                        // 9, the result keeps 9 + 7 = 16 characters. The endings are searched only
                        // from the "@" onward.
                        int outindex = objEmail.IndexOf(".com.cn", index);
                        if (outindex > 0)
                        {
                            objEmail = objEmail.Substring(0, outindex + 7);
                        }
                        else
                        {
                            outindex = objEmail.IndexOf(".com", index);
                            if (outindex > 0)
                            {
                                objEmail = objEmail.Substring(0, outindex + 4);
                            }
                            else
                            {
                                outindex = objEmail.IndexOf(".cn", index);
                                if (outindex > 0)
                                {
                                    objEmail = objEmail.Substring(0, outindex + 3);
                                }
                                else
                                {
                                    outindex = objEmail.IndexOf(".net", index);
                                    if (outindex > 0)
                                    {
                                        objEmail = objEmail.Substring(0, outindex + 4);
                                    }
                                }

                            }
                        }

                    }
                    else
                    {
                        objEmail = "";
                    }
                    // Anything left longer than 80 characters is discarded rather than truncated.
                    if (objEmail.Length > 80)
                    {
                        objEmail = "";
                    }

                }

                // Quotes are removed for the same reason as in fullName: birthday goes unescaped
                // into both SQL texts.
                birthday = birthday.Replace("'", "");

                /************************取得手机号码，家里电话号码，邮箱地址***********************/
                /************************取得手机号码，家里电话号码，邮箱地址***********************/
                string mobil = "";
                string worktel = "";
                string RKDate = "";
                // dalTest runs the duplicate lookups and, after the insert, the update and the
                // ZPResumeInfo_3 write.
                THRDAL dalTest = new THRDAL();
                {
                    DateTime time = DateTime.Now;
                    // This timestamp of the parse, not getDate, is the value that lands in A0117
                    // through sqlValues.
                    RKDate = time.ToString("yyyy-MM-dd HH:mm:ss");

                    // The mobile search starts at the "Mobile:" label when it sits past position
                    // 0. Otherwise it takes the first matching number anywhere in the text.
                    if (moblieIndex > 0)
                    {
                        mobil = Getphone51job(getOldTxt.Substring(moblieIndex, getOldTxt.Length - moblieIndex));
                    }
                    else
                    {
                        mobil = Getphone51job(getOldTxt);
                    }
                    // Lookup keys are tried in order email, then mobile, then name+sex+birthday.
                    // Because these are else-if branches, only the first key that is present is
                    // queried. A non-empty email that matches nothing means phone and name are
                    // never checked.
                    if ((objEmail.Trim() != ""))
                    {
                        string sqlEmail = "";

                        sqlEmail = "select ID from ZPResumeInfo where A0122='"
                            + objEmail.Replace("'", "''") + "'";


                        // A null scalar (no row) means no duplicate, and parsing continues to the
                        // insert.
                        object FullID = dalTest.ExecuteScalar(sqlEmail);

                        if (FullID != null)
                        {
                            SameResume = true;
                            // The first column of the first row returned is used as the duplicate
                            // ID. A non-numeric value makes int.Parse throw, which the outer catch
                            // turns into false.
                            SameResumeID = int.Parse(FullID.ToString());
                            return true;
                        }
                    }

                    else if (mobil.Trim() != "" && mobil.Length == 11)
                    {
                        // Getphone51job returns either an empty string or exactly 11 digits, so
                        // the length test matches whenever a number was found. The value is
                        // compared with A0118, the column that the INSERT fills from mobil.
                        string sqlEmail = "";

                        sqlEmail = "select ID from ZPResumeInfo where A0118='"
                            + mobil.Replace("'", "''") + "'";


                        object FullID = dalTest.ExecuteScalar(sqlEmail);

                        if (FullID != null)
                        {
                            SameResume = true;
                            SameResumeID = int.Parse(FullID.ToString());
                            return true;
                        }
                    }


                    else if ((fullName.Trim() != "") && (sex3.Trim() != "") && (birthday.Trim() != ""))
                    {
                        // All three values must be non-empty after trimming. They are compared
                        // with A0101, A0102 and A0103, the same columns that the INSERT fills.
                        string sqlEmail = "";

                        sqlEmail = "select ID from ZPResumeInfo where A0101='" + fullName + "' and A0102='" + sex3 + "' and A0103='" + birthday + "'";



                        object FullID = dalTest.ExecuteScalar(sqlEmail);

                        if (FullID != null)
                        {
                            SameResume = true;
                            SameResumeID = int.Parse(FullID.ToString());
                            return true;
                        }
                    }

                }
                /************************取得手机号码，家里电话号码，邮箱地址***********************/
                /************************取得手机号码，家里电话号码，邮箱地址***********************/


                //工作简历
                string workResume = "";

                //年限
                string workyear = "";
                // Reads the years figure from the original, unlowered text, so "years" must appear
                // in lower case and directly after the digits.
                workyear = GetnianxianJob(getOldTxt);
                //工作经验
                //(精确到具体年月)
                string work_YT = "";

                //当前/希望从事行业
                string postClassWant = "";
                //A0134所学专业
                string xueKaoZhuan = "";
                // A null result becomes an empty string, and quotes are doubled because the value
                // is concatenated into the INSERT.
                xueKaoZhuan = (baseInfo.getXueLiWgx2ForEnglish(getTxt) ?? "").Replace("'", "''");

                string updateDate = "";


                //基本数据
                string sqlValues = "";

                // The first five values go to A0101, A0102, A0103, A0112 and A0109.
                // candidateCategory and work_YT stay empty.
                sqlValues = "'" + fullName + "','" + sex3 + "','" + birthday + "','" + candidateCategory + "','" + work_YT + "'";
                sqlValues = sqlValues + ",'" + postClassWant + "','" + objEmail.Replace("'", "''") + "','" + worktel + "','" + RKDate + "','" + mobil + "'";

                // Appends A0104 (years), A0111, A0125 (marriage, later overwritten by the row ID)
                // and A0124 (major) after the email, tel, timestamp and mobile values.
                sqlSelect2 = sqlValues + ",'" + workyear + "','" + updateDate + "','" + marriage + "','" + xueKaoZhuan + "'";


                /***********开始获取工作简历*************/
                //求职意向
                int qiuzhiyixiangIndex = baseInfo.GetMatchIndex(careeragoalFlag, getOldTxt);


                // "全/兼职" is tested before "兼职" because the latter is contained in it. The loop
                // stops at the first entry found past position 0.
                string wmJob = "Full job";
                string wjJob = "兼职";
                string zqwjJob = "全/兼职";
                string jobType1 = "";
                string[] strArrayWm = new string[] { wmJob, zqwjJob, wjJob };
                for (int i = 0; i < strArrayWm.Length; i++)
                {
                    if (baseInfo.GetMatchIndex(strArrayWm[i].ToString(), getOldTxt) > 0)
                    {
                        jobType1 = strArrayWm[i].ToString();
                        break;
                    }
                }
                //现任行业
                string dangqianhangye = "";
                string gangweizhiwei = "";
                string dangqianRZSJ = "";
                string dangqianzhiwei = "";

                // The position text is read from "positionobjective" only when no
                // "desiredposition" label exists. It stays empty when no later label bounds the
                // span.
                if (desiredpositionIndex < 0 && wjhIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    string valFlag = "";
                    foreach (FlagItem item in arrlist)
                    {
                        if ((item.Index > wjhIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            valFlag = item.Value;
                        }
                    }
                    // An unbounded span is skipped entirely, rather than read to the end of the
                    // text as the name is.
                    if (nextLabelIndex != 1000000)
                    {
                        dangqianzhiwei = getOldTxt.Substring(wjhIndex + wjhFlag.Length, nextLabelIndex - wjhIndex - wjhFlag.Length).Replace("：", "").Replace(":", "");
                    }
                }


                // This instance runs only the INSERT. The follow-up writes go through dalTest.
                THRDAL thrdal = new THRDAL();
                
                // Inner guard for the insert: a failure here returns false, and nothing has been
                // written for the duplicate path by this point.
                try
                {
                    string strUserID = "";


                    // The uploader name goes into both OPName and RKName, with quotes doubled.
                    strUserID = (getUser ?? "").Replace("'", "''");
                    //新增加字段（上传人和入库时间）


                    DateTime time;
                    // An empty getDate becomes the current time. Any other value is parsed and
                    // reformatted as "yyyy-MM-dd HH:mm:ss". An unparseable value throws and
                    // returns false before any insert.
                    if (getDate == "")
                    {
                        time = DateTime.Now;
                        getDate = time.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        time = Convert.ToDateTime(getDate);
                        getDate = time.ToString("yyyy-MM-dd HH:mm:ss");
                    }

                    string strValues = "";


                    strValues = strValues + sqlSelect;


                    // These five values fill A0201 to A0205: job type, two empty fields, the
                    // position text (quotes doubled) and another empty field.
                    strValues = strValues + "'" + jobType1 + "','" + gangweizhiwei + "'";
                    strValues = strValues + ",'" + dangqianhangye + "','" + dangqianzhiwei.Replace("'", "''") + "','" + dangqianRZSJ + "'";




                    // Order after sqlSelect2: OPName, RKName, subject, OPDate, RKDate (both
                    // getDate) and A0105, which gets the empty workResume.
                    strValues = strValues + "," + sqlSelect2 + ",'" + strUserID + "','" + strUserID + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + getDate + "','" + workResume + "' ";

                    string strFields = "";
                    // 25 columns, matched by position to the 5 + 14 + 6 values built above. Any
                    // column added here needs its value inserted at the same position in
                    // strValues.
                    strFields = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFields += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105";






                    // The trailing select returns the identity value generated in the same batch,
                    // which becomes the new row's ID for the writes below.
                    string strInsert2 = "insert into ZPResumeInfo(" + strFields + ")values(" + strValues + "); select @@IDentity";



                    object objVal2 = thrdal.ExecuteScalar(strInsert2);


                    // A null scalar is treated as a failed insert and returns false without the
                    // follow-up writes.
                    if (objVal2 != null)
                    {
                        // Registered only now, so the career-objective heading bounds the sections
                        // read below but did not bound the personal fields.
                        int index1 = baseInfo.GetMatchIndex(pageJobFlag, getOldTxt);
                        arrlist.Add(new FlagItem(index1, pageJobFlag));


                        int selfIndex = -1;
                        int projectIndex = -1;
                        int educationIndex = -1;
                        int CertificatesIndex = -1;
                        int languageIndex = -1;
                        int trainingIndex = -1;
                        string value2 = "";
                        value2 = getOldTxt;

                        // Project and certificate headings are searched in the original text and
                        // serve only as boundaries for the sections below.
                        projectIndex = baseInfo.GetMatchIndex(projectFlag, value2);
                        arrlist.Add(new FlagItem(projectIndex, projectFlag));


                        CertificatesIndex = baseInfo.GetMatchIndex(certificatesFlag, value2);
                        arrlist.Add(new FlagItem(CertificatesIndex, certificatesFlag));

                        // With educationIndex and selfIndex still at -1 as set above, the
                        // GetMatchIndex branch supplies languageIndex.
                        if (educationIndex > 0)
                        {
                            languageIndex = value2.IndexOf(languageskillsFlag, educationIndex);
                            arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                        }
                        else if (selfIndex > 0)
                        {
                            languageIndex = value2.IndexOf(languageskillsFlag, selfIndex);
                            arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                        }
                        else
                        {
                            languageIndex = baseInfo.GetMatchIndex(languageskillsFlag, value2);
                            arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                        }

                        trainingIndex = baseInfo.GetMatchIndex(trainingFlag, value2);
                        arrlist.Add(new FlagItem(trainingIndex, trainingFlag));


                        //获取工作经历
                        string prostr = "";
                        string prostr1 = "";


                        // Failures while cutting sections or writing them are swallowed. The row
                        // from the INSERT stays, and the method still returns true.
                        try
                        {
                            #region //获取工作简历

                            // The "Residency" item is excluded as a boundary, so work experience
                            // runs past it to the next other label.
                            if (zhuantiIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                string valFlag = "";
                                foreach (FlagItem item in arrlist)
                                {
                                    if ((item.Index > zhuantiIndex) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                    {
                                        nextLabelIndex = item.Index;
                                        valFlag = item.Value;
                                    }
                                }
                                // A bounded span is taken whole, with no length cap. A span that
                                // overruns the text throws and lands in the swallowed catch.
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - zhuantiIndex - workResumeFlag.Length) < value2.Length)
                                {
                                    prostr = value2.Substring(zhuantiIndex + workResumeFlag.Length, nextLabelIndex - zhuantiIndex - workResumeFlag.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    // With no later label, the rest of the text is taken and cut
                                    // to 800 characters.
                                    prostr = value2.Substring(zhuantiIndex + workResumeFlag.Length, value2.Length - zhuantiIndex - workResumeFlag.Length).Replace("'", "''");
                                    if (prostr.Length > 800)
                                    {
                                        prostr = prostr.Substring(0, 800);
                                    }
                                }
                            }
                            else if (selfIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                string valFlag = "";
                                foreach (FlagItem item in arrlist)
                                {
                                    if ((item.Index > selfIndex) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                    {
                                        nextLabelIndex = item.Index;
                                        valFlag = item.Value;
                                    }
                                }
                            }



                            // Same scan for the language section. The tail case is capped at 100
                            // characters instead of 800.
                            if (languageIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                string valFlag = "";
                                foreach (FlagItem item in arrlist)
                                {
                                    if ((item.Index > languageIndex) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                    {
                                        nextLabelIndex = item.Index;
                                        valFlag = item.Value;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - languageIndex - languageskillsFlag.Length) < value2.Length)
                                {
                                    prostr1 = value2.Substring(languageIndex + languageskillsFlag.Length, nextLabelIndex - languageIndex - languageskillsFlag.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    prostr1 = value2.Substring(languageIndex + languageskillsFlag.Length, value2.Length - languageIndex - languageskillsFlag.Length).Replace("'", "''");
                                    if (prostr1.Length > 100)
                                    {
                                        prostr1 = prostr1.Substring(0, 100);
                                    }
                                }
                            }

                            


                            #endregion


                            // Sets A0125 to the new ID, replacing the marriage value inserted
                            // there. F2 is concatenated with its quotes already doubled, while F1
                            // is passed as a Text parameter.
                            SqlCommand cmdEdu = new SqlCommand("update ZPResumeInfo set A0125='" + objVal2.ToString() + "',F1=@strF2,F2='" + prostr1 + "' where ID=" + objVal2.ToString());
                            // prostr had its quotes doubled, and each of those is now turned into
                            // ’, so one apostrophe in the source becomes two ’ characters in F1.
                            cmdEdu.Parameters.Add("@strF2", SqlDbType.Text).Value = prostr.Replace("'", "’");
                            dalTest.ExecuteNonQuery(cmdEdu);


                            // Delete then insert in one batch, so each ResumeID keeps a single
                            // ZPResumeInfo_3 row. The content is the original text with
                            // apostrophes turned into ’.
                            cmdEdu = new SqlCommand("delete from ZPResumeInfo_3 where ResumeID=" + objVal2.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + objVal2.ToString() + ",@Content)");
                            cmdEdu.Parameters.Add("@Content", SqlDbType.Text).Value = getOldTxt.Replace("'", "’");
                            dalTest.ExecuteNonQuery(cmdEdu);


                        }
                        catch (Exception ex1)
                        {}
                        // Reached even when the section writes failed, since the row exists.
                        return true;
                    }
                    else
                    {
                        // Only the insert's null scalar leads here.
                        return false;
                    }
                }
                catch 
                {
                    // Catches insert and date-parsing failures. The outer catch covers the parsing
                    // before it.
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 解析'Objective	Career Summary'格式英文简历
        /// </summary>
        /// <param name="getTxt">原始文本</param>
        /// <param name="getUser">上传人</param>
        /// <param name="MessageID">邮件ID</param>
        /// <param name="ResumeName">附件名</param>
        /// <param name="subject">题目</param>
        /// <returns>True or False</returns>


        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject,string Date)
        {
            // The whole text is lowercased first, so every English label below is lowercase.
            // Values are cut from this same lowered string, so names, emails and the stored
            // content come out in lower case.
            getTxt = getTxt.ToLower();
            // Unlike the first overload, this overload has no outer try. An exception before the
            // insert's try (a bad Substring, a failing lookup, int.Parse) reaches the caller.
            GetBaseInfo baseInfo = new GetBaseInfo();
            ClearHtml ch = new ClearHtml();
            string sqlSelect2 = "";

            //中英文匹配字段
            string sqlSelect = "";
            string pagePersonalFlag = "基本信息";

            string pageJobFlag = "careerobjective";
            // These headings are looked up only after a successful insert, to bound the
            // work-experience and language sections.
            string selfFlag = "selfassessment";
            string expFlag = "workexperience";
            string projectFlag = "项目经验";
            string educationFlag = "education";
            string certificatesFlag = "certificates";
            string languageskillsFlag = "languageskills";
            // Searched with GetMatchIndex after the insert. It is also registered earlier, through
            // a raw IndexOf for "it技能".
            string ITExperience = "IT技能";
            string trainingFlag = "training";
            //中英文匹配字段
            if (baseInfo.GetMatchIndex(pagePersonalFlag, getTxt) < 0)
            {
                baseInfo.GetMatchIndex("个人信息", getTxt);
            }
            // Same boundary list as in the first overload. This overload registers many Chinese
            // labels as well, so sections end at either language's headings.
            System.Collections.ArrayList arrlist = new System.Collections.ArrayList();


            //A0101
            string nameFlag = "name";
            //A0102
            string sexFlag = "sex";
            // Registered only as a boundary. The sex value is found through the words "male" and
            // "female", not through this label.
            string genderFlag = "gender";
            //匹配fbk_46.docx
            string zhuzhichusuoFlag = "residency";
            string workResumeFlag = "workexperience";
            string hukouEnFlag = "hukou";
            string salaryFlag = "currentsalary";
            string addressFlag = "地址";
            string zipcodeFlag = "zipcode";
            string hometelFlag = "hometel";
            string mobileFlag = "mobile";
            string gerenzhuyeFlag = "个人主页";
            string worktelFlag = "worktel";
            string passportTypeFlag = "证件类型";
            string certificatesCodeFlag = "证件号";
            string schoolFlag = "毕业学校";
            string xueliFlag = "学历";
            //A0141
            string cellphoneFlag = "cellphone";
            string jobTypeFlag = "工作类型";
            string educationLevelFlag = "教育程度";

            string wjhFlag = "positionobjective";
            string wantmoneyFlag = "wageobjective";
            string wantpalceFlag = "placeobjective";
            string wantindustryFlag = "industryobjective";
            string careerSpecialtyFlag = "职业专长";
            string emailFlag = "电子邮箱";
            string telFlag = "电话";
            string expectPositionFlag = "求职意向";
            string daodanshijianFlag = "到岗所需时间";
            string birthdayFlag = "dateofbirth";
            string dizhiIndex = "address";
            string majorFlag = "专业";
            string birthday2Flag = "birthdate";
            string dateofbornFlag = "dateofborn";
            string ageFlag = "age";
            
            //A0165

            string exprienceFlag = "workingexperience";
            string schoolingLevelFlag = "学历以及专业";
            string emailFlag2 = "e-mail";
            string placeofbornFlag = "placeofborn";
            string hujiinFlag = "政治面貌";
            string nationFlag = "民族";
            string school2Flag = "毕业院校";
            string selfappraisalFlag = "自我评价";
            string educationExpFlag = "教育背景";
            string educationExp2Flag = "教育经历";
            string projectExperienceFlag = "项目经验";
            string languageAbilityFlag = "语言能力";
            string residFlag = "resident";
            string mobil1Flag = "手机";
            string emailAdrFlag = "email";
            string ITFlage = "IT技能";
            string emailFlag3 = "email";
            string abilityFlag = "特长技能";
            string originFlag = "籍贯";
            string wantindustryFlag2 = "希望行业";
            string desiredlocationFlag = "desiredlocation";
            string desiredsalaryFlag = "desiredsalary";
            string desiredpositionFlag = "desiredposition";
            string wishSalaryFlag = "期望薪金";
            string englishSpeakLevelFlag = "英语水平";
            string technicalskillsFlag = "技术特长";
            string workResumeFlag2 = "工作经历";
            string nationalFlag = "国籍";
            string hukouFlag = "户口所在地";
            string maritalstateFlag = "婚姻状况";
            string trainingFlag2 = "教育培训";
            string maritalstateFlag2 = "married";
            string heightFlag = "身高";
            string hukouFlag2 = "户籍";
            string wantfunctionFlag = "希望职能";
            string telephone1Flag = "联系方式";
            string placeFlag = "所在地区";
            string healthFlag = "健康状况";
            



            // As before, every label is added whether or not it was found, and negative positions
            // never act as boundaries.
            int nameIndex = baseInfo.GetMatchIndex(nameFlag, getTxt);
            arrlist.Add(new FlagItem(nameIndex, nameFlag));

            int sexIndex = baseInfo.GetMatchIndex(sexFlag, getTxt);
            arrlist.Add(new FlagItem(sexIndex, sexFlag));

            int disIndex = baseInfo.GetMatchIndex(zhuzhichusuoFlag, getTxt);
            arrlist.Add(new FlagItem(disIndex, zhuzhichusuoFlag));

            int zhuantiIndex = baseInfo.GetMatchIndex(workResumeFlag, getTxt);
            arrlist.Add(new FlagItem(zhuantiIndex, workResumeFlag));

            int hukouEnIndex = baseInfo.GetMatchIndex(hukouEnFlag, getTxt);
            arrlist.Add(new FlagItem(hukouEnIndex, hukouEnFlag));

            int salaryIndex = baseInfo.GetMatchIndex(salaryFlag, getTxt);
            arrlist.Add(new FlagItem(salaryIndex, salaryFlag));


            int addressIndex = baseInfo.GetMatchIndex(addressFlag, getTxt);
            arrlist.Add(new FlagItem(addressIndex, addressFlag));

            int zipCodeIndex = baseInfo.GetMatchIndex(zipcodeFlag, getTxt);
            arrlist.Add(new FlagItem(zipCodeIndex, zipcodeFlag));

            int hometelIndex = baseInfo.GetMatchIndex(hometelFlag, getTxt);
            arrlist.Add(new FlagItem(hometelIndex, hometelFlag));

            int moblieIndex = baseInfo.GetMatchIndex(mobileFlag, getTxt);
            arrlist.Add(new FlagItem(moblieIndex, mobileFlag));

            int gerenzhuyeIndex = baseInfo.GetMatchIndex(gerenzhuyeFlag, getTxt);
            arrlist.Add(new FlagItem(gerenzhuyeIndex, gerenzhuyeFlag));

            int worktelIndex = baseInfo.GetMatchIndex(worktelFlag, getTxt);
            arrlist.Add(new FlagItem(worktelIndex, worktelFlag));

            int genderIndex = baseInfo.GetMatchIndex(genderFlag, getTxt);
            arrlist.Add(new FlagItem(genderIndex, genderFlag));

            int passportTypeIndex = baseInfo.GetMatchIndex(passportTypeFlag, getTxt);
            arrlist.Add(new FlagItem(passportTypeIndex, passportTypeFlag));

            int certificatesCodeIndex = baseInfo.GetMatchIndex(certificatesCodeFlag, getTxt);
            arrlist.Add(new FlagItem(certificatesCodeIndex, certificatesCodeFlag));

            int schoolIndex = baseInfo.GetMatchIndex(schoolFlag, getTxt);
            arrlist.Add(new FlagItem(schoolIndex, schoolFlag));

            int xueliIndex = baseInfo.GetMatchIndex(xueliFlag, getTxt);
            arrlist.Add(new FlagItem(xueliIndex, xueliFlag));

            int cellphoneIndex = baseInfo.GetMatchIndex(cellphoneFlag, getTxt);
            arrlist.Add(new FlagItem(cellphoneIndex, cellphoneFlag));

            int ageIndex = baseInfo.GetMatchIndex(ageFlag, getTxt);
            arrlist.Add(new FlagItem(ageIndex, ageFlag));

            int jobTypeIndex = baseInfo.GetMatchIndex(jobTypeFlag, getTxt);
            arrlist.Add(new FlagItem(jobTypeIndex, jobTypeFlag));

            int educationLevelIndex = baseInfo.GetMatchIndex(educationLevelFlag, getTxt);
            arrlist.Add(new FlagItem(educationLevelIndex, educationLevelFlag));

            int wjhIndex = baseInfo.GetMatchIndex(wjhFlag, getTxt);
            arrlist.Add(new FlagItem(wjhIndex, wjhFlag));

            int wantmoneyIndex = baseInfo.GetMatchIndex(wantmoneyFlag, getTxt);
            arrlist.Add(new FlagItem(wantmoneyIndex, wantmoneyFlag));

            int wantpalceIndex = baseInfo.GetMatchIndex(wantpalceFlag, getTxt);
            arrlist.Add(new FlagItem(wantpalceIndex, wantpalceFlag));

            int wantindustryIndex = baseInfo.GetMatchIndex(wantindustryFlag, getTxt);
            arrlist.Add(new FlagItem(wantindustryIndex, wantindustryFlag));

            int careerspecialtyIndex = baseInfo.GetMatchIndex(careerSpecialtyFlag, getTxt);
            arrlist.Add(new FlagItem(careerspecialtyIndex, careerSpecialtyFlag));

            int emailIndex = baseInfo.GetMatchIndex(emailFlag, getTxt);
            arrlist.Add(new FlagItem(emailIndex, emailFlag));

            int telIndex = baseInfo.GetMatchIndex(telFlag, getTxt);
            arrlist.Add(new FlagItem(telIndex, telFlag));

            int expectpositionIndex = baseInfo.GetMatchIndex(expectPositionFlag, getTxt);
            arrlist.Add(new FlagItem(expectpositionIndex, expectPositionFlag));

            int daodanshijianIndex = baseInfo.GetMatchIndex(daodanshijianFlag, getTxt);
            arrlist.Add(new FlagItem(daodanshijianIndex, daodanshijianFlag));

            int birthday1Index = baseInfo.GetMatchIndex(birthdayFlag, getTxt);
            arrlist.Add(new FlagItem(birthday1Index, birthdayFlag));

            int dizhiIndex2 = baseInfo.GetMatchIndex(dizhiIndex, getTxt);
            arrlist.Add(new FlagItem(dizhiIndex2, dizhiIndex));


            int majorIndex = baseInfo.GetMatchIndex(majorFlag, getTxt);
            arrlist.Add(new FlagItem(majorIndex, majorFlag));

            int birthday2Index = baseInfo.GetMatchIndex(birthday2Flag, getTxt);
            arrlist.Add(new FlagItem(birthday2Index, birthday2Flag));

            int dateofbornIndex = baseInfo.GetMatchIndex(dateofbornFlag, getTxt);
            arrlist.Add(new FlagItem(dateofbornIndex, dateofbornFlag));

            int schoolingLevelIndex = baseInfo.GetMatchIndex(schoolingLevelFlag, getTxt);
            arrlist.Add(new FlagItem(schoolingLevelIndex, schoolingLevelFlag));

            int emailIndex2 = baseInfo.GetMatchIndex(emailFlag2, getTxt);
            arrlist.Add(new FlagItem(emailIndex2, emailFlag2));

            int placeofbornIndex = baseInfo.GetMatchIndex(placeofbornFlag, getTxt);
            arrlist.Add(new FlagItem(placeofbornIndex, placeofbornFlag));

            int hujiinIndex = baseInfo.GetMatchIndex(hujiinFlag, getTxt);
            arrlist.Add(new FlagItem(hujiinIndex, hujiinFlag));

            int nationIndex = baseInfo.GetMatchIndex(nationFlag, getTxt);
            arrlist.Add(new FlagItem(nationIndex, nationFlag));

            int school2Index = baseInfo.GetMatchIndex(school2Flag, getTxt);
            arrlist.Add(new FlagItem(school2Index, school2Flag));

            int selfappraisalIndex = baseInfo.GetMatchIndex(selfappraisalFlag, getTxt);
            arrlist.Add(new FlagItem(selfappraisalIndex, selfappraisalFlag));

            int educationExpIndex = baseInfo.GetMatchIndex(educationExpFlag, getTxt);
            arrlist.Add(new FlagItem(educationExpIndex, educationExpFlag));

            int educationExp2Index = baseInfo.GetMatchIndex(educationExp2Flag, getTxt);
            arrlist.Add(new FlagItem(educationExp2Index, educationExp2Flag));

            int projectExperIndex = baseInfo.GetMatchIndex(projectExperienceFlag, getTxt);
            arrlist.Add(new FlagItem(projectExperIndex, projectExperienceFlag));

            int languageAbilityIndex = baseInfo.GetMatchIndex(languageAbilityFlag, getTxt);
            arrlist.Add(new FlagItem(languageAbilityIndex, languageAbilityFlag));

            int resideIndex = baseInfo.GetMatchIndex(residFlag, getTxt);
            arrlist.Add(new FlagItem(resideIndex, residFlag));

            int mobil1Index = baseInfo.GetMatchIndex(mobil1Flag, getTxt);
            arrlist.Add(new FlagItem(mobil1Index, mobil1Flag));

            // Raw IndexOf on text that is already lowercase. Together with emailIndex3, this puts
            // "email" in the list twice, usually at the same position.
            int emailAdrIndex = getTxt.ToLower().IndexOf("email");
            arrlist.Add(new FlagItem(emailAdrIndex, emailAdrFlag));

            // Adds the IT label by raw search. A second entry for the same text can follow after
            // the insert through GetMatchIndex.
            int ItIndex = getTxt.ToLower().IndexOf("it技能");
            arrlist.Add(new FlagItem(ItIndex, ITFlage));

            int emailIndex3 = baseInfo.GetMatchIndex(emailFlag3, getTxt);
            arrlist.Add(new FlagItem(emailIndex3, emailFlag3));

            int abilityIndex = baseInfo.GetMatchIndex(abilityFlag, getTxt);
            arrlist.Add(new FlagItem(abilityIndex, abilityFlag));


            int originIndex = baseInfo.GetMatchIndex(originFlag, getTxt);
            arrlist.Add(new FlagItem(originIndex, originFlag));

            int wantindustryIndex2 = baseInfo.GetMatchIndex(wantindustryFlag2, getTxt);
            arrlist.Add(new FlagItem(wantindustryIndex2, wantindustryFlag2));

            int desiredlocationIndex = baseInfo.GetMatchIndex(desiredlocationFlag, getTxt);
            arrlist.Add(new FlagItem(desiredlocationIndex, desiredlocationFlag));

            int desiredsalaryIndex = baseInfo.GetMatchIndex(desiredsalaryFlag, getTxt);
            arrlist.Add(new FlagItem(desiredsalaryIndex, desiredsalaryFlag));

            int desiredpositionIndex = baseInfo.GetMatchIndex(desiredpositionFlag, getTxt);
            arrlist.Add(new FlagItem(desiredpositionIndex, desiredpositionFlag));

            int wishSalaryIndex = baseInfo.GetMatchIndex(wishSalaryFlag, getTxt);
            arrlist.Add(new FlagItem(wishSalaryIndex, wishSalaryFlag));

            int englishSpeakLevelIndex = baseInfo.GetMatchIndex(englishSpeakLevelFlag, getTxt);
            arrlist.Add(new FlagItem(englishSpeakLevelIndex, englishSpeakLevelFlag));

            int technicalskillsIndex = baseInfo.GetMatchIndex(technicalskillsFlag, getTxt);
            arrlist.Add(new FlagItem(technicalskillsIndex, technicalskillsFlag));

            int workResumeIndex2 = baseInfo.GetMatchIndex(workResumeFlag2, getTxt);
            arrlist.Add(new FlagItem(workResumeIndex2, workResumeFlag2));

            int nationalIndex = baseInfo.GetMatchIndex(nationalFlag, getTxt);
            arrlist.Add(new FlagItem(nationalIndex, nationalFlag));

            int hukouIndex = baseInfo.GetMatchIndex(hukouFlag, getTxt);
            arrlist.Add(new FlagItem(hukouIndex, hukouFlag));

            int maritalstateIndex = baseInfo.GetMatchIndex(maritalstateFlag, getTxt);
            arrlist.Add(new FlagItem(maritalstateIndex, maritalstateFlag));

            int trainingIndex2 = baseInfo.GetMatchIndex(trainingFlag2, getTxt);
            arrlist.Add(new FlagItem(trainingIndex2, trainingFlag2));

            int maritalstate2Index = baseInfo.GetMatchIndex(maritalstateFlag2, getTxt);
            arrlist.Add(new FlagItem(maritalstate2Index, maritalstateFlag2));

            int heightIndex = baseInfo.GetMatchIndex(heightFlag, getTxt);
            arrlist.Add(new FlagItem(heightIndex, heightFlag));

            int hukou2Index = baseInfo.GetMatchIndex(hukouFlag2, getTxt);
            arrlist.Add(new FlagItem(hukou2Index, hukouFlag2));

            int wantfunctionIndex = baseInfo.GetMatchIndex(wantfunctionFlag, getTxt);
            arrlist.Add(new FlagItem(wantfunctionIndex, wantfunctionFlag));

            int telephone1Index = baseInfo.GetMatchIndex(telephone1Flag, getTxt);
            arrlist.Add(new FlagItem(telephone1Index, telephone1Flag));

            int placeIndex = baseInfo.GetMatchIndex(placeFlag, getTxt);
            arrlist.Add(new FlagItem(placeIndex, placeFlag));

            int healthIndex = baseInfo.GetMatchIndex(healthFlag, getTxt);
            arrlist.Add(new FlagItem(healthIndex, healthFlag));



            // Looks for "workingexperience" after the Chinese job-intention label when that label
            // sits past position 0, otherwise for its last occurrence.
            int yujiyouIndex = -1;
            if (expectpositionIndex > 0)
            {
                yujiyouIndex = getTxt.IndexOf(exprienceFlag, expectpositionIndex);
                arrlist.Add(new FlagItem(yujiyouIndex, exprienceFlag));
            }
            else
            {
                yujiyouIndex = getTxt.LastIndexOf(exprienceFlag);
                arrlist.Add(new FlagItem(yujiyouIndex, exprienceFlag));

            }


            // "female" contains "male", and the text is lowercased, so testing female first keeps
            // a female resume from being read as male.
            string sex = "male";
            string sex2 = "female";
            int sexIndex2 = baseInfo.GetMatchIndex(sex, getTxt);
            int sexIndex3 = baseInfo.GetMatchIndex(sex2, getTxt);

            string sex3 = "";
            if (sexIndex3 > 0)
            {
                sex3 = sex2;
                sexIndex = sexIndex3 - sexFlag.Length;
            }
            else if (sexIndex2 > 0)
            {
                sex3 = sex;
                sexIndex = sexIndex2 - sexFlag.Length;
            }


            //姓名
            string fullName = "";
            // No subject fallback here, so fullName can stay empty and then switch the lookup
            // below to the subject branch.
            if (nameIndex >= 0)
            {
                int nextLabelIndex = 1000000;
                string valFlag = "";
                foreach (FlagItem item in arrlist)
                {
                    if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                    {
                        nextLabelIndex = item.Index;
                        valFlag = item.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - nameIndex - nameFlag.Length)
                {
                    fullName = getTxt.Substring(nameIndex + nameFlag.Length, nextLabelIndex - nameIndex - nameFlag.Length).Replace("：", "").Replace(":", "");
                }
                else
                {
                    fullName = getTxt.Substring(nameIndex + nameFlag.Length, Math.Min(20, getTxt.Length - nameIndex - nameFlag.Length)).Replace("：", "").Replace(":", "");
                }

                if (fullName.Length > 20)
                {
                    fullName = fullName.Substring(0, 20);
                }
            }
            // Quotes are removed because fullName is placed unescaped between quotes in the
            // lookups and the INSERT.
            fullName = fullName.Replace("'","");
            //婚否
            string marriage = "";
            //出生年月
            string birthday = "";
            //人才类型
            string candidateCategory = "";

            // Only the first date label found in this order is read, using the same span rule as
            // the name. No tail fallback is taken when nothing bounds the span.
            if (birthday1Index > 0)
            {
                int nextLabelIndex = 1000000;
                string valFlag = "";
                foreach (FlagItem item in arrlist)
                {
                    if ((item.Index > birthday1Index) && (item.Index < nextLabelIndex))
                    {
                        nextLabelIndex = item.Index;
                        valFlag = item.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - birthday1Index - birthdayFlag.Length)
                {
                    birthday = getTxt.Substring(birthday1Index + birthdayFlag.Length, nextLabelIndex - birthday1Index - birthdayFlag.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (birthday2Index > 0)
            {
                int nextLabelIndex = 1000000;
                string valFlag = "";
                foreach (FlagItem item in arrlist)
                {
                    if ((item.Index > birthday2Index) && (item.Index < nextLabelIndex))
                    {
                        nextLabelIndex = item.Index;
                        valFlag = item.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - birthday2Index - birthday2Flag.Length)
                {
                    birthday = getTxt.Substring(birthday2Index + birthday2Flag.Length, nextLabelIndex - birthday2Index - birthday2Flag.Length).Replace("：", "").Replace(":", "");
                }

            }
            else if (dateofbornIndex > 0)
            {
                int nextLabelIndex = 1000000;
                string valFlag = "";
                foreach (FlagItem item in arrlist)
                {
                    if ((item.Index > dateofbornIndex) && (item.Index < nextLabelIndex))
                    {
                        nextLabelIndex = item.Index;
                        valFlag = item.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - dateofbornIndex - dateofbornFlag.Length)
                {
                    birthday = getTxt.Substring(dateofbornIndex + dateofbornFlag.Length, nextLabelIndex - dateofbornIndex - dateofbornFlag.Length).Replace("：", "").Replace(":", "");
                }

            }
            else if (ageIndex > 0)
            {
                // Matches the Chinese age label, an optional colon and two digits, and keeps the
                // last two characters, so A0103 may hold an age.
                Regex objPattern = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                birthday = objPattern.Match(getTxt).Groups[0].Value;
                if (birthday.Trim() != "")
                {
                    birthday = birthday.Substring(birthday.Length - 2, 2);
                }
            }
            else
            {
                // Fallback when none of the date or age labels sits past position 0.
                birthday = baseInfo.getBirthForOther(getTxt);
            }
            if (birthday.Length > 12)
            {
                birthday = birthday.Substring(0, 12);
            }
            //Email
            string objEmail = "";
            // Same source choice and cleanup as the first overload, with ".com.cn" tested before
            // ".com" so the longer ending is kept whole.
            if (nameIndex > 0)
            {
                objEmail = baseInfo.getEmail(getTxt.Substring(nameIndex, getTxt.Length - nameIndex));
            }
            else
            {
                objEmail = baseInfo.getEmail(getTxt);
            }
            if (objEmail != "")
            {
                objEmail = objEmail.ToLower();
                if (objEmail.IndexOf("email") >= 0)
                {
                    int index1 = objEmail.IndexOf("email");

                    objEmail = objEmail.Substring(index1 + "email".Length, objEmail.Length - index1 - "email".Length);
                }
                else if (objEmail.IndexOf("e-mail") >= 0)
                {
                    int index1 = objEmail.IndexOf("e-mail");

                    objEmail = objEmail.Substring(index1 + "e-mail".Length, objEmail.Length - index1 - "e-mail".Length);
                }
                int index = objEmail.IndexOf("@");
                if (index > 0)
                {
                    int outindex = objEmail.IndexOf(".com.cn", index);
                    if (outindex > 0)
                    {
                        objEmail = objEmail.Substring(0, outindex + 7);
                    }
                    else
                    {
                        outindex = objEmail.IndexOf(".com", index);
                        if (outindex > 0)
                        {
                            objEmail = objEmail.Substring(0, outindex + 4);
                        }
                        else
                        {
                            outindex = objEmail.IndexOf(".cn", index);
                            if (outindex > 0)
                            {
                                objEmail = objEmail.Substring(0, outindex + 3);
                            }
                            else
                            {
                                outindex = objEmail.IndexOf(".net", index);
                                if (outindex > 0)
                                {
                                    objEmail = objEmail.Substring(0, outindex + 4);
                                }
                            }

                        }
                    }

                }
                else
                {
                    objEmail = "";
                }
                if (objEmail.Length > 80)
                {
                    objEmail = "";
                }

            }

            birthday = birthday.Replace("'", "");

            /************************取得手机号码，家里电话号码，邮箱地址***********************/
            /************************取得手机号码，家里电话号码，邮箱地址***********************/
            string mobil = "";
            string worktel = "";
            string RKDate = "";
            THRDAL dalTest = new THRDAL();
            {
                // ToUpper does not change emptiness. The test is simply whether a cleaned email
                // remains. There is no mobile lookup in this overload.
                if ((objEmail.Trim().ToUpper()  != ""))
                {
                    string sqlEmail = "";

                    sqlEmail = "select ID from ZPResumeInfo where A0122='"
                        + objEmail.Replace("'", "''") + "'";


                    object FullID = dalTest.ExecuteScalar(sqlEmail);

                    if (FullID != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(FullID.ToString());
                        return true;
                    }
                }

                else if ((fullName.Trim().ToUpper() != "") && (sex3.Trim().ToUpper() != "") && (birthday.Trim().ToUpper() != ""))
                {
                    // Reached only when the email is empty and all three of name, sex and birthday
                    // are non-empty after trimming.
                    string sqlEmail = "";

                    sqlEmail = "select ID from ZPResumeInfo where A0101='" + fullName + "' and A0102='" + sex3 + "' and A0103='" + birthday + "'";



                    object FullID = dalTest.ExecuteScalar(sqlEmail);

                    if (FullID != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(FullID.ToString());
                        return true;
                    }
                }
                else
                {
                    
                    // Reached when the email is empty and at least one of name, sex or birthday is
                    // empty. Matching falls back to the subject, narrowed by whichever of the
                    // three are non-empty.
                    MyHRDAL.THRDAL dalResumeExists = new MyHRDAL.THRDAL();
                    string strSql = "";
                    // Only subject has its quotes doubled here. The other values had quotes
                    // stripped earlier or are fixed words.
                    strSql = "select ID from ZPResumeInfo where subject='" + (subject ?? "").Replace("'", "''") + "' ";
                    
                    // The tests compare the untrimmed value with "", so a value of only spaces is
                    // still added as a condition.
                    if (fullName  != "")
                    {
                        strSql = strSql + " and A0101='" + fullName + "'";
                    }
                    if (sex3 != "")
                    {
                        strSql = strSql + " and A0102='" + sex3 + "'";
                    }
                    if (birthday      != "")
                    {
                        strSql = strSql + " and A0103='" + birthday + "'";
                    }

                    // Any returned ID counts as a duplicate. A null scalar lets parsing continue.
                    object objVal = dalResumeExists.ExecuteScalar(strSql);
                    if (objVal != null)
                    {
                        SameResumeID = int.Parse(objVal.ToString());
                        SameResume = true;
                        return true;
                    }
                }
            }
            /************************取得手机号码，家里电话号码，邮箱地址***********************/
            /************************取得手机号码，家里电话号码，邮箱地址***********************/


            //年限
            string workyear = "";
            // The text is lowercased here, so "Years" in the source also matches
            // "[0-9]{1,2}years".
            workyear = GetnianxianJob(getTxt);
            //工作经验
            //(精确到具体年月)
            string work_YT = "";

            //当前/希望从事行业
            string postClassWant = "";
            //A0134所学专业
            string xueKaoZhuan = "";
            xueKaoZhuan = (baseInfo.getXueLiWgx2ForEnglish(getTxt) ?? "").Replace("'", "''");

            // Computed only after the duplicate checks, and stored in A0117 as in the first
            // overload.
            RKDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The mobile number is found here only for storing in A0118. This overload does not
            // use it for duplicate matching.
            if (moblieIndex > 0)
            {
                mobil = Getphone51job(getTxt.Substring(moblieIndex, getTxt.Length - moblieIndex));
            }
            else
            {
                mobil = Getphone51job(getTxt);
            }

            string updateDate = "";


            //基本数据
            string sqlValues = "";

            // Same fourteen basic values, in the same order, as in the first overload, so the
            // column mapping is shared.
            sqlValues = "'" + fullName + "','" + sex3 + "','" + birthday + "','" + candidateCategory + "','" + work_YT + "'";
            sqlValues = sqlValues + ",'" + postClassWant + "','" + objEmail.Replace("'", "''") + "','" + worktel + "','" + RKDate + "','" + mobil + "'";

            sqlSelect2 = sqlValues + ",'" + workyear + "','" + updateDate + "','" + marriage + "','" + xueKaoZhuan + "'";


            /***********开始获取工作简历*************/
            baseInfo.GetMatchIndex(pageJobFlag, getTxt);

            string wmJob = "Full job";
            string wjJob = "兼职";
            string zqwjJob = "全/兼职";
            string jobType = "";
            string[] strArrayWm = new string[] { wmJob, zqwjJob, wjJob };
            for (int i = 0; i < strArrayWm.Length; i++)
            {
                if (baseInfo.GetMatchIndex(strArrayWm[i].ToString(), getTxt) > 0)
                {
                    jobType = strArrayWm[i].ToString();
                    break;
                }
            }

            //现任行业
            string dangqianhangye = "";
            string gangweizhiwei = "";
            string dangqianRZSJ = "";
            string dangqianzhiwei = "";
            // Same rule as in the first overload: the value is read only when "desiredposition" is
            // absent and a later label bounds the span.
            if (desiredpositionIndex < 0 && wjhIndex > 0)
            {
                int nextLabelIndex = 1000000;
                string valFlag = "";
                foreach (FlagItem item in arrlist)
                {
                    if ((item.Index > wjhIndex) && (item.Index < nextLabelIndex))
                    {
                        nextLabelIndex = item.Index;
                        valFlag = item.Value;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    dangqianzhiwei = getTxt.Substring(wjhIndex + wjhFlag.Length, nextLabelIndex - wjhIndex - wjhFlag.Length).Replace("：", "").Replace(":", "");
                }
            }


            // Runs the INSERT and, in this overload, also the ZPResumeInfo_3 batch.
            THRDAL thrdal = new THRDAL();

            // The only guard in this overload: the insert and the section writes fail into false
            // or into the swallowed inner catch.
            try
            {
                string screeningResume = "";


                // The uploader goes into both OPName and RKName, with quotes doubled.
                screeningResume = (getUser ?? "").Replace("'", "''");

                string prostr = "";

                // sqlSelect is reset and reused to build the first five values plus sqlSelect2 and
                // the two uploader values.
                sqlSelect = "";
                sqlValues = sqlSelect;
                sqlValues = sqlValues + "'" + jobType + "','" + gangweizhiwei + "'";
                sqlValues = sqlValues + ",'" + dangqianhangye + "','" + dangqianzhiwei.Replace("'", "''") + "','" + dangqianRZSJ + "'";

                sqlSelect = sqlValues + "," + sqlSelect2 + ",'" + screeningResume + "','" + screeningResume + "'";

                string strFields = "";
                strFields = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // 27 columns. MessageID and A0123 (ResumeName) come from parameters, and OPDate
                // and RKDate both come from Date.
                strFields += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105 ";


                // Date is parsed twice. A value that Convert.ToDateTime cannot parse throws and
                // returns false. A0105 gets prostr, which is still empty at this point.
                string strInsert2 = "insert into ZPResumeInfo(" + strFields + ")values(" + sqlSelect + ",'" + (MessageID ?? "").Replace("'", "''") + "','" + (ResumeName ?? "").Replace("'", "''") + "','" + (subject ?? "").Replace("'", "''") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + prostr + "'); select @@IDentity";
                object objVal2 = thrdal.ExecuteScalar(strInsert2);


                // A null identity result is treated as a failed insert.
                if (objVal2 != null)
                {
                    // The career-objective heading is registered now, so it bounds the sections
                    // below and anchors the work-experience search.
                    int index1 = baseInfo.GetMatchIndex(pageJobFlag, getTxt);
                    arrlist.Add(new FlagItem(index1, pageJobFlag));


                    int selfIndex = -1;
                    int expIndex = -1;
                    int projectIndex = -1;
                    int educationIndex = -1;
                    int CertificatesIndex = -1;
                    int languageIndex = -1;
                    int ITIndex = -1;
                    int trainingIndex = -1;
                    string value2 = "";
                    value2 = getTxt;
                    // Registered as a boundary for the section reads below.
                    selfIndex = baseInfo.GetMatchIndex(selfFlag, value2);
                    arrlist.Add(new FlagItem(selfIndex, selfFlag));
                    
                    projectIndex = baseInfo.GetMatchIndex(projectFlag, value2);
                    arrlist.Add(new FlagItem(projectIndex, projectFlag));

                    // Falls back to the Chinese education heading when "education" is missing.
                    // Only one of the two positions is added here, though the Chinese one is
                    // already in the list.
                    educationIndex = baseInfo.GetMatchIndex(educationFlag, value2);
                    if (educationIndex < 0)
                    {
                        educationFlag = "教育背景";
                        educationIndex = baseInfo.GetMatchIndex(educationFlag, value2);
                        arrlist.Add(new FlagItem(educationIndex, educationFlag));
                    }
                    else
                    {
                        arrlist.Add(new FlagItem(educationIndex, educationFlag));
                    }



                    CertificatesIndex = baseInfo.GetMatchIndex(certificatesFlag, value2);
                    arrlist.Add(new FlagItem(CertificatesIndex, certificatesFlag));

                    // expIndex is still -1 at this point, so the language search starts after the
                    // education heading or falls back to GetMatchIndex.
                    if (educationIndex > 0)
                    {
                        languageIndex = value2.IndexOf(languageskillsFlag, educationIndex);
                        arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                    }
                    else if (expIndex > 0)
                    {
                        languageIndex = value2.IndexOf(languageskillsFlag, expIndex);
                        arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                    }
                    else
                    {
                        languageIndex = baseInfo.GetMatchIndex(languageskillsFlag, value2);
                        arrlist.Add(new FlagItem(languageIndex, languageskillsFlag));
                    }

                    ITIndex = baseInfo.GetMatchIndex(ITExperience, value2);
                    arrlist.Add(new FlagItem(ITIndex, ITExperience));

                    trainingIndex = baseInfo.GetMatchIndex(trainingFlag, value2);
                    arrlist.Add(new FlagItem(trainingIndex, trainingFlag));


                    // "workexperience" is searched after the career-objective heading when that
                    // heading sits past position 0, otherwise by GetMatchIndex.
                    if (index1 > 0)
                    {
                        expIndex = value2.IndexOf(expFlag, index1);
                        arrlist.Add(new FlagItem(expIndex, expFlag));
                    }
                    else
                    {
                        expIndex = baseInfo.GetMatchIndex(expFlag, value2);
                        arrlist.Add(new FlagItem(expIndex, expFlag));
                    }
                    //获取工作经历
                    prostr = "";
                    string prostr1 = "";


                    try
                    {
                        #region //获取工作简历

                        // The Chinese work-experience heading takes priority, and the English
                        // heading is used only when it is missing. "residency" is not allowed to
                        // end the section.
                        if (workResumeIndex2 > 0)
                        {
                            int nextLabelIndex = 1000000;
                            string valFlag = "";
                            foreach (FlagItem item in arrlist)
                            {
                                if ((item.Index > workResumeIndex2) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                {
                                    nextLabelIndex = item.Index;
                                    valFlag = item.Value;
                                }
                            }
                            // A bounded span is taken whole, while the open-ended tail is cut to
                            // 800 characters.
                            if (nextLabelIndex != 1000000 && (nextLabelIndex - workResumeIndex2 - workResumeFlag2.Length) < value2.Length)
                            {
                                prostr = value2.Substring(workResumeIndex2 + workResumeFlag2.Length, nextLabelIndex - workResumeIndex2 - workResumeFlag2.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                prostr = value2.Substring(workResumeIndex2 + workResumeFlag2.Length, value2.Length - workResumeIndex2 - workResumeFlag2.Length).Replace("'", "''");
                                if (prostr.Length > 800)
                                {
                                    prostr = prostr.Substring(0, 800);
                                }
                            }
                        }
                        else if (expIndex > 0)
                        {
                            int nextLabelIndex = 1000000;
                            string valFlag = "";
                            foreach (FlagItem item in arrlist)
                            {
                                if ((item.Index > expIndex) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                {
                                    nextLabelIndex = item.Index;
                                    valFlag = item.Value;
                                }
                            }
                            if (nextLabelIndex != 1000000 && (nextLabelIndex - expIndex - expFlag.Length) < value2.Length)
                            {
                                prostr = value2.Substring(expIndex + expFlag.Length, nextLabelIndex - expIndex - expFlag.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                prostr = value2.Substring(expIndex + expFlag.Length, value2.Length - expIndex - expFlag.Length).Replace("'", "''");
                                if (prostr.Length > 800)
                                {
                                    prostr = prostr.Substring(0, 800);
                                }
                            }
                        }


                        // Language section: the same boundary scan, with the tail case capped at
                        // 100 characters.
                        if (languageIndex > 0)
                        {
                            int nextLabelIndex = 1000000;
                            string valFlag = "";
                            foreach (FlagItem item in arrlist)
                            {
                                if ((item.Index > languageIndex) && (item.Index < nextLabelIndex) && (item.Value != zhuzhichusuoFlag))
                                {
                                    nextLabelIndex = item.Index;
                                    valFlag = item.Value;
                                }
                            }
                            if (nextLabelIndex != 1000000 && (nextLabelIndex - languageIndex - languageskillsFlag.Length) < value2.Length)
                            {
                                prostr1 = value2.Substring(languageIndex + languageskillsFlag.Length, nextLabelIndex - languageIndex - languageskillsFlag.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                prostr1 = value2.Substring(languageIndex + languageskillsFlag.Length, value2.Length - languageIndex - languageskillsFlag.Length).Replace("'", "''");
                                if (prostr1.Length > 100)
                                {
                                    prostr1 = prostr1.Substring(0, 100);
                                }
                            }
                        }




                        #endregion


                        // Replaces A0125 with the new ID and writes the work text as a parameter
                        // and the language text inline, as in the first overload.
                        SqlCommand cmd1 = new SqlCommand("update ZPResumeInfo set A0125='" + objVal2.ToString() + "',F1=@strF2,F2='" + prostr1 + "' where ID=" + objVal2.ToString());
                        cmd1.Parameters.Add("@strF2", SqlDbType.Text).Value = prostr.Replace("'", "’");
                        dalTest.ExecuteNonQuery(cmd1);



                        string sql = "";
                        // Delete then insert in one batch, keeping one ZPResumeInfo_3 row per
                        // resume. Unlike the first overload, the content is inline SQL, with
                        // quotes doubled and in lowercase form.
                        sql = "delete from ZPResumeInfo_3 where ResumeID=" + objVal2.ToString();
                        sql = sql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + objVal2.ToString() + ",'" + getTxt.Replace("'","''") + "')";



                        // Runs on thrdal, the instance that did the INSERT, while the update above
                        // ran on dalTest.
                        thrdal.ExecuteNonQuery(sql);
                    }
                    catch (Exception ex1)
                    {}
                    // Returned even when the section writes failed, since the row was inserted.
                    return true;
                }
                else
                {
                    // The INSERT's scalar came back null.
                    return false;
                }
            }
            catch
            {
                // Covers insert failures, including an unparseable Date.
                return false;
            }
        }
        /// <summary>
        /// 年限
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string GetnianxianJob(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            // Digits must touch "years" directly. For example "10years" matches, while "10 years"
            // does not.
            Regex objPattern = new Regex("[0-9]{1,2}years");
            // Returns the first match, or an empty string when there is none, because a failed
            // Match has an empty Value.
            return objPattern.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// 获取手机号码
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string Getphone51job(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            // Matches 11 digits that start with 1 followed by one of 3, 5, 6, 7 or 8. The digits
            // must be unbroken, so spaced or dashed numbers are not found.
            Regex objPattern = new Regex("1[35678]{1}[0-9]{9}");
            // Returns the first such run, or an empty string, which the callers treat as having no
            // mobile number.
            return objPattern.Match(getTxt).Groups[0].Value;
        }
    }
}
