/*
 * Turns resume HTML text into rows inserted into ZPResumeInfo. ResumeParseMain downloads the text
 * and picks an encoding, then ResumeParseMainSource stores the upload metadata in fields and calls
 * GetResumeSource, which picks a source-set row whose Flag markers occur in order in the text.
 * ParseResume splits the text by that row's ResumeSplitFlag and hands each piece to an extractor:
 * ParseResumeInFormat applies per-item marker, begin/end and length rules in ItemNo order, while
 * ParseResumeInNoFormat orders items by where their Flag1 appears. Save adds the metadata columns
 * from GetOtherColumn, and exceptions end up in LastException with a false result.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Data;

namespace TelleLia.Resume
{
	/// <summary>
	/// ResumeAnaly 的摘要说明
	/// </summary>
	public class ResumeAnaly
	{
		/// <summary>
		/// 返回最后一次执行的异常值
		/// </summary>
		public Exception LastException { get; set; }
        /// <summary>
        /// 获取简历来源的匹配
        /// </summary>
        /// <param name="SourceHtml"></param>
        /// <returns></returns>
		private DataRowView GetResumeSource(string SourceHtml)
		{
			// The result stays null only when no row matches and no generic row exists; the caller
			// then returns false.
			DataRowView dr = null;
			MyHRDAL.THRDAL ThrDal = new MyHRDAL.THRDAL();
			string sql = "select * from ZPResumeSourceSet where IsUsed=1";

			DataView dv = ThrDal.ExecuteWithQuery(sql).Tables[0].DefaultView;
			for (int i = 0; i < dv.Count; i++)
			{
				// The first row named 通用模板 becomes the fallback, but the scan goes on so a later
				// specific match replaces it; a second row with that name is tested like any
				// other.
				if (dv[i]["Name"].ToString() == "通用模板" && dr == null)
				{//默认通用模板
					dr = dv[i];
				}
				else
				{
					// Flag is a comma-separated list of markers that must all appear in this
					// order; e.g. "A,B" matches "xAyB" (A at 1, search resumes at 2, B at 3) but
					// not "BxA". An empty Flag gives one empty marker, which IndexOf finds at 0,
					// so such a row matches any text.
					string[] MatchKey = DeleteHtmlInFlag(dv[i]["Flag"].ToString()).Split(',');
					string NewHtml = SourceHtml;
					int idx = 0;
					int j = 0;
					for (; j < MatchKey.Length; j++)
					{
						if ((idx = NewHtml.IndexOf(MatchKey[j], idx)) < 0)
						{
							break;//退出
						}
						idx += MatchKey[j].Length;
					}
					// j reaches the marker count only if no marker failed; the first such row in
					// view order wins.
					if (j == MatchKey.Length)
					{//则为当前匹配
						dr = dv[i];
						break;
					}
				}
			}
			return dr;
		}

        /// <summary>
        /// 简历分析
        /// </summary>
        /// <returns></returns>
		private void ParseResume(DataRowView row, string SourceHtml)
		{
			MyHRDAL.THRDAL ThrDal = new MyHRDAL.THRDAL();
			// Item rows of the chosen source set, ordered by ItemNo; ParseResumeInFormat consumes
			// them in exactly this order.
			DataView dv = ThrDal.ExecuteWithQuery("select * from ZPReSrcSetItem where ZPResumeSourceSetID=" + row["ID"].ToString() + " order by ItemNo").Tables[0].DefaultView;
			string[] MutiResume = null;
			// The split marker is unescaped like the other flags and empty pieces are dropped, so
			// each non-empty piece is parsed and saved as its own resume.
			if (row["ResumeSplitFlag"] != null && row["ResumeSplitFlag"].ToString() != "")
			{
				//对多简历分隔
				MutiResume = SourceHtml.Split(new string[] { DeleteHtmlInFlag(row["ResumeSplitFlag"].ToString()) }, StringSplitOptions.RemoveEmptyEntries);
			}
			else
			{
				MutiResume = new string[] { SourceHtml };
			}
			// The generic source uses the marker-ordering extractor, every other source the
			// rule-based one; each piece leads to at most one insert.
			if (row["Name"].ToString() == "通用模板")
			{
				for (int i = 0; i < MutiResume.Length; i++)
				{
					//分析字段
					ParseResumeInNoFormat(dv, MutiResume[i]);
				}
			}
			else
			{
				for (int i = 0; i < MutiResume.Length; i++)
				{
					//分析字段
					ParseResumeInFormat(dv, MutiResume[i]);
				}
			}
		}
        /// <summary>
        /// 通用简历分析并保存
        /// </summary>
        /// <param name="dv"></param>
        /// <param name="SourceHtml"></param>
		private void ParseResumeInNoFormat(DataView dv, string SourceHtml)
		{
			// Tabs, line breaks and spaces are removed before searching, so Flag1 markers are
			// matched against the compacted text; here the markers are not passed through
			// DeleteHtmlInFlag.
			SourceHtml = DeleteSpecialCharInContent(SourceHtml);
			StringBuilder Fields = new StringBuilder();
			StringBuilder Values = new StringBuilder();
			bool HasError = false;
			int idx = 0;
			// UsedRow marks items already placed, so each column is emitted at most once.
			bool[] UsedRow = new bool[dv.Count];
			for (int i = 0; i < UsedRow.Length; i++) UsedRow[i] = false;
			int colIdx = -1;
			// Each pass picks, among unused items, the Flag1 found earliest at or after idx; the
			// text between the previous marker's end and this marker becomes the previous item's
			// value.
			for (int i = 0; i < dv.Count && !HasError; i++)
			{
				int MinIdx = -1;
				int MinCol = -1;
				for (int j = 0; j < dv.Count; j++)
				{
					if (!UsedRow[j])
					{
						// An unused item with an empty Flag1 sets HasError: the outer loop stops
						// after this pass, and what was collected so far is still saved.
						if (dv[j]["Flag1"] == null || dv[j]["Flag1"].ToString() == "")
						{
							HasError = true;
							break;
						}
						string Match1 = dv[j]["Flag1"].ToString();
						int MatchIdx = SourceHtml.IndexOf(Match1, idx);
						// The test is > 0, so a marker at the very start of the text counts as not
						// found.
						if (MatchIdx > 0)
						{
							//找到
							if (MinIdx == -1 || MinIdx > MatchIdx)
							{
                                MinIdx = MatchIdx;
                                MinCol = j;
                            }
                        }
                    }
                }
                // When no unused marker is found, the pass changes nothing and the loop just runs
                // out its remaining passes.
                if (MinCol >= 0)
                {
                    string Match1 = dv[MinCol]["Flag1"].ToString();

                    // idx is 0 only before the first marker is accepted, so text before the first
                    // marker is discarded and only later passes emit the previous column (colIdx).
                    if (idx > 0)
                    {
                        Fields.Append(dv[colIdx]["ColName"].ToString()).Append(",");
                        string Value = SourceHtml.Substring(idx, (MinIdx - idx));
                        Value = DeleteSpecialCharInValue(Value);
                        if (Value.Length == 0) Values.Append("NULL,");
                        else Values.Append("'").Append(DeleteHtmlInValues(Value).Replace("'", "''")).Append("',");
                    }
                    UsedRow[MinCol] = true;
                    // idx moves past the accepted marker so later searches only look forward; e.g.
                    // a 5-character marker found at 10 puts idx at 15.
                    idx = MinIdx + Match1.Length;
                    colIdx = MinCol;
                }
            }
            // The last accepted column has no following marker, so its value is capped at the next
            // 50 characters of the compacted text.
            if (colIdx >= 0)
            {
                Fields.Append(dv[colIdx]["ColName"].ToString()).Append(",");
                string Value = SourceHtml.Substring(idx, SourceHtml.Length - idx > 50 ? 50 : SourceHtml.Length - idx);
                Value = DeleteSpecialCharInValue(Value);
                if (Value.Length == 0) Values.Append("NULL,");
                else Values.Append("'").Append(DeleteHtmlInValues(Value).Replace("'", "''")).Append("',");
            }
            // Nothing is saved when no marker was found.
            if (Fields.Length > 0)
            {
                Save(Fields.ToString(), Values.ToString());
            }
        }
        /// <summary>
        /// 按规则处理
        /// </summary>
        /// <param name="SourceHtml"></param>
		private void ParseResumeInFormat(DataView dv, string SourceHtml)
		{
			// Each item row describes up to three segments. Segment 1 starts after Flag1 and then
			// FlagBegin1, and ends at FlagEnd1, after Length1 characters, at Flag2, or at the next
			// row's Flag1. idx carries the read position from row to row.
			string NewHtml = SourceHtml;
			StringBuilder Fields = new StringBuilder();
			StringBuilder Values = new StringBuilder();
			bool HasError = false;
			int idx = 0;
			// Set when a segment ended at the next row's Flag1, which idx has already passed, so
			// that row skips its own Flag1 search.
			bool SearchNextFlag = false;
			// Parsing stops on a configuration error or once idx reaches the end of the text.
			for (int i = 0; i < dv.Count && !HasError && NewHtml.Length > idx; i++)
			{
				DataRowView row = dv[i];
				int idx1 = idx;
				int MatchLen1 = -1;
				string Match1 = "";
				int MatchIdx2 = -1, MatchLen2 = -1;
				string Match2 = "";
				int MatchIdx3 = -1, MatchLen3 = -1;
				string Match3 = "";
				// Only when all four segment-1 columns are DBNull does the row count as an error;
				// parsing then stops, and columns gathered so far are still saved.
				if (row["Flag1"] == System.DBNull.Value && row["Flag1"].ToString().Length == 0
					&& row["FlagBegin1"] == System.DBNull.Value && row["FlagBegin1"].ToString().Length == 0
					&& row["FlagEnd1"] == System.DBNull.Value && row["FlagEnd1"].ToString().Length == 0
					&& row["Length1"] == System.DBNull.Value && row["Length1"].ToString().Length == 0)
				{
					HasError = true;
					break;
				}
				if (!SearchNextFlag && row["Flag1"] != System.DBNull.Value && row["Flag1"].ToString().Length != 0)
				{
					string Match = DeleteHtmlInFlag(row["Flag1"].ToString());
					int MatchIdx = NewHtml.IndexOf(Match, idx1);
					if (MatchIdx < 0)
					{
						// continue skips this row without touching idx, Fields or Values, so a
						// missing marker just drops that item.
						continue;
					}
					// idx1 is this row's start; idx moves only once the segment end is known.
					idx1 = MatchIdx + Match.Length;
				}
				SearchNextFlag = false;
				if (row["FlagBegin1"] != null && row["FlagBegin1"].ToString() != "")
				{
					string Match = DeleteHtmlInFlag(row["FlagBegin1"].ToString());
					int MatchIdx = NewHtml.IndexOf(Match, idx1);
					if (MatchIdx < 0)
					{
						continue;
					}
					idx1 = MatchIdx + Match.Length;
				}
				if (row["FlagEnd1"] != null && row["FlagEnd1"].ToString() != "")
				{
					string Match = DeleteHtmlInFlag(row["FlagEnd1"].ToString());
					int MatchIdx = NewHtml.IndexOf(Match, idx1);
					// A result of 0 is also treated as missing, which can only happen when idx1 is
					// 0.
					if (MatchIdx <= 0)
					{
						continue;
					}
					// Length is the gap between start and end marker, and idx jumps past the end
					// marker; e.g. start 20 and a 2-character FlagEnd1 at 27 give a 7-character
					// value and idx 29.
					MatchLen1 = MatchIdx - idx1;
					idx = MatchIdx + Match.Length;
				}
				else if (row["Length1"] != null && row["Length1"].ToString() != "")
				{
					try
					{
						// Length1 is clipped to the remaining text; an unparsable or negative
						// value ends parsing as a configuration error.
						MatchLen1 = Math.Min(int.Parse(row["Length1"].ToString()), NewHtml.Length - idx1);
					}
					catch
					{
						MatchLen1 = -1;
					}
					if (MatchLen1 < 0)
					{
						HasError = true;
						break;
					}
					idx = idx1 + MatchLen1;
				}
				else if (row["Flag2"] != null && row["Flag2"].ToString() != "")
				{
					// Flag2 both ends segment 1 and sets where segment 2 starts (MatchIdx2, past
					// the marker), so the segment 2 block does not search for it again.
					string Match = DeleteHtmlInFlag(row["Flag2"].ToString());
					int MatchIdx = NewHtml.IndexOf(Match, idx1);
					if (MatchIdx < 0)
					{
						continue;
					}
					MatchLen1 = MatchIdx - idx1;
					MatchIdx2 = MatchIdx + Match.Length;
					idx = MatchIdx2;
				}
				else if (row["FlagBegin2"] != null && row["FlagBegin2"].ToString() != "" ||
						row["Length2"] != null && row["Length2"].ToString() != "" ||
						row["Flag3"] != null && row["Flag3"].ToString() != "" ||
						row["FlagBegin3"] != null && row["FlagBegin3"].ToString() != "" ||
						row["Length3"] != null && row["Length3"].ToString() != "")
				{
					//字段1没有结束标记，后续字段的设置无效
					HasError = true;
					break;
				}
				else
				{
					// With no end rule, segment 1 runs to the next row's Flag1, or to the end of
					// the text for the last row; a next row without Flag1 is an error.
					if (i + 1 < dv.Count)
					{
						if (dv[i + 1]["Flag1"] != System.DBNull.Value && dv[i + 1]["Flag1"].ToString().Length != 0)
						{
							string Match = DeleteHtmlInFlag(dv[i + 1]["Flag1"].ToString());
							int MatchIdx = NewHtml.IndexOf(Match, idx1);
							if (MatchIdx < 0)
							{
								continue;
							}
							MatchLen1 = MatchIdx - idx1;
							SearchNextFlag = true;
							idx = MatchIdx + Match.Length;
						}
						else
						{
							HasError = true;
							break;
						}
					}
					else
					{
						MatchLen1 = NewHtml.Length - idx1;
						idx = idx1 + MatchLen1;
					}
                }
                // Every branch above either set MatchLen1 or left the row, so the segment can be
                // cut here.
                Match1 = NewHtml.Substring(idx1, MatchLen1);

                //字段2处理
                if (row["Flag2"] != null && row["Flag2"].ToString() != "" ||
					row["FlagBegin2"] != null && row["FlagBegin2"].ToString() != "" ||
					row["FlagEnd2"] != null && row["FlagEnd2"].ToString() != "" ||
					row["Length2"] != null && row["Length2"].ToString() != "")
				{
					// Segment 2 starts at idx, after segment 1 and its end marker, unless Flag2
					// already placed it; Flag2 is then searched from there.
					if (MatchIdx2 < 0)
					{
						MatchIdx2 = idx;
						if (row["Flag2"] != null && row["Flag2"].ToString() != "")
						{
							string Match = DeleteHtmlInFlag(row["Flag2"].ToString());
							int MatchIdx = NewHtml.IndexOf(Match, MatchIdx2);
							if (MatchIdx < 0)
							{
								continue;
							}
							MatchIdx2 = MatchIdx + Match.Length;
						}
					}
					if (row["FlagBegin2"] != null && row["FlagBegin2"].ToString() != "")
					{
						string Match = DeleteHtmlInFlag(row["FlagBegin2"].ToString());
						int MatchIdx = NewHtml.IndexOf(Match, MatchIdx2);
						if (MatchIdx < 0)
						{
							continue;
						}
						MatchIdx2 = MatchIdx + Match.Length;
					}
					if (row["FlagEnd2"] != null && row["FlagEnd2"].ToString() != "")
					{
						string Match = DeleteHtmlInFlag(row["FlagEnd2"].ToString());
						int MatchIdx = NewHtml.IndexOf(Match, MatchIdx2);
						if (MatchIdx <= 0)
						{
							continue;
						}
						MatchLen2 = MatchIdx - MatchIdx2;
						idx = MatchIdx + Match.Length;
					}
					else if (row["Length2"] != null && row["Length2"].ToString() != "")
					{
						try
						{
							// An unparsable Length2 becomes -2, which stops parsing like any
							// negative length.
							MatchLen2 = Math.Min(int.Parse(row["Length2"].ToString()), NewHtml.Length - MatchIdx2);
						}
						catch
						{
							MatchLen2 = -2;
						}
						if (MatchLen2 < 0)
						{
							HasError = true;
							break;
						}
						idx = MatchIdx2 + MatchLen2;
					}
					else if (row["Flag3"] != null && row["Flag3"].ToString() != "")
					{
						// Flag3 ends segment 2 and fixes where segment 3 starts, as Flag2 does for
						// segment 1.
						string Match = DeleteHtmlInFlag(row["Flag3"].ToString());
						int MatchIdx = NewHtml.IndexOf(Match, MatchIdx2);
						if (MatchIdx < 0)
						{
							continue;
						}
						MatchLen2 = MatchIdx - MatchIdx2;
						MatchIdx3 = MatchIdx + Match.Length;
						idx = MatchIdx3;
					}
					else if (row["FlagBegin3"] != null && row["FlagBegin3"].ToString() != "" ||
							row["Length3"] != null && row["Length3"].ToString() != "")
					{
						// FlagBegin3 or Length3 with no way to end segment 2 is an error.
						HasError = true;
						break;
					}
					else
					{
						if (i + 1 < dv.Count)
						{
							if (dv[i + 1]["Flag1"] != null && dv[i + 1]["Flag1"].ToString() != "")
							{
								string Match = DeleteHtmlInFlag(dv[i + 1]["Flag1"].ToString());
								int MatchIdx = NewHtml.IndexOf(Match, MatchIdx2);
								if (MatchIdx < 0)
								{
									continue;
								}
								MatchLen2 = MatchIdx - MatchIdx2;
								SearchNextFlag = true;
								idx = MatchIdx + Match.Length;
							}
							else
							{
								HasError = true;
								break;
							}
						}
						else
						{
							MatchLen2 = NewHtml.Length - MatchIdx2;
							idx = MatchIdx2 + MatchLen2;
						}
                    }
                    Match2 = NewHtml.Substring(MatchIdx2, MatchLen2);
                }
                //字段3处理
                if (row["Flag3"] != null && row["Flag3"].ToString() != "" ||
					row["FlagBegin3"] != null && row["FlagBegin3"].ToString() != "" ||
					row["FlagEnd3"] != null && row["FlagEnd3"].ToString() != "" ||
					row["Length3"] != null && row["Length3"].ToString() != "")
				{
					// Segment 3 follows the segment 2 rules, but there is no fourth marker to end
					// it.
					if (MatchIdx3 < 0)
					{
						MatchIdx3 = idx;
						if (row["Flag3"] != null && row["Flag3"].ToString() != "")
						{
							string Match = DeleteHtmlInFlag(row["Flag3"].ToString());
							int MatchIdx = NewHtml.IndexOf(Match, MatchIdx3);
							if (MatchIdx < 0)
							{
								continue;
							}
							MatchIdx3 = MatchIdx + Match.Length;
						}
					}
					if (row["FlagBegin3"] != null && row["FlagBegin3"].ToString() != "")
					{
						string Match = DeleteHtmlInFlag(row["FlagBegin3"].ToString());
						int MatchIdx = NewHtml.IndexOf(Match, MatchIdx3);
						if (MatchIdx < 0)
						{
							continue;
						}
						MatchIdx3 = MatchIdx + Match.Length;
					}
					if (row["FlagEnd3"] != null && row["FlagEnd3"].ToString() != "")
					{
						string Match = DeleteHtmlInFlag(row["FlagEnd3"].ToString());
						int MatchIdx = NewHtml.IndexOf(Match, MatchIdx3);
						if (MatchIdx <= 0)
						{
							continue;
						}
						MatchLen3 = MatchIdx - MatchIdx3;
						idx = MatchIdx + Match.Length;
					}
					else if (row["Length3"] != null && row["Length3"].ToString() != "")
					{
						try
						{
							MatchLen3 = Math.Min(int.Parse(row["Length3"].ToString()), NewHtml.Length - MatchIdx3);
						}
						catch
						{
							MatchLen3 = -3;
						}
						if (MatchLen3 < 0)
						{
							HasError = true;
							break;
						}
						idx = MatchIdx3 + MatchLen3;
					}
					else
					{
						if (i + 1 < dv.Count)
						{
							if (dv[i + 1]["Flag1"] != null && dv[i + 1]["Flag1"].ToString() != "")
							{
								string Match = DeleteHtmlInFlag(dv[i + 1]["Flag1"].ToString());
								int MatchIdx = NewHtml.IndexOf(Match, MatchIdx3);
								if (MatchIdx < 0)
								{
									continue;
								}
								MatchLen3 = MatchIdx - MatchIdx3;
								SearchNextFlag = true;
								idx = MatchIdx + Match.Length;
							}
							else
							{
								HasError = true;
								break;
							}
						}
						else
						{
							MatchLen3 = NewHtml.Length - MatchIdx3;
							idx = MatchIdx3 + MatchLen3;
						}
                    }
                    Match3 = NewHtml.Substring(MatchIdx3, MatchLen3);
                }

                // Each row that gets this far adds one column; a row left by continue adds none,
                // so Fields and Values stay in step.
                Fields.Append(row["ColName"].ToString()).Append(',');
                string value = null;
                string Format = row["Format"].ToString();
                if (Format.Length == 0)
                {
                    value = Match1 + Match2 + Match3;
                }
                else
                {
                    // Format is a template with {1}, {2} and {3} placeholders; e.g. "{1}-{2}" with
                    // segments "ab" and "cd" gives "ab-cd". Without a Format the segments are
                    // joined directly.
                    value = Format.Replace("{1}", Match1).Replace("{2}", Match2).Replace("{3}", Match3);
                }

                // Emptiness is tested before cleaning, so a value that is empty only after
                // DeleteHtmlInValues is stored as an empty string, not NULL.
                if (value.Length == 0) Values.Append("NULL,");
                else Values.Append("'").Append(DeleteHtmlInValues(value).Replace("'", "''")).Append("',");
            }
            // Nothing is inserted when no row produced a column.
            if (Fields.Length > 0)
            {
                Save(Fields.ToString(), Values.ToString());
            }
        }
        /// <summary>
        /// 还原标记中转义的< >符号
        /// </summary>
        /// <param name="Flag"></param>
        /// <returns></returns>
        private string DeleteHtmlInFlag(string Flag)
        {
            // Only &lt; and &gt; are unescaped; any other entity in a flag is matched literally.
            return Flag.Replace("&lt;", "<").Replace("&gt;", ">");
        }

        /// <summary>
        /// 删除值中特殊的字符
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        private string DeleteHtmlInValues(string Values)
        {
            // Applied innermost first: tags, then carriage returns, line feeds, tabs, &nbsp;, any
            // {...} block, and finally every space; e.g. "<b>Java  Dev</b>" becomes "JavaDev".
            return System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(
                System.Text.RegularExpressions.Regex.Replace(Values, "<[^>]*>", ""), "\\r", ""), "\\n", ""), "\\t", ""), "&nbsp;", ""), "{[^}]*}", ""), " ", "");
        }
        /// <summary>
        /// 删除简历值中特别的字符
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        private string DeleteSpecialCharInValue(string Values)
        {
            // Returns its input as is; values are cleaned only by DeleteHtmlInValues.
            return Values;
        }
        /// <summary>
        /// 删除简历内容中，分析中有可能造成影响的字符，如制表符，回车符，空格符等
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        private string DeleteSpecialCharInContent(string Content)
        {
            // Removes only tab, CR, LF and the plain space; other whitespace such as non-breaking
            // spaces stays.
            return Content.Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace(" ", "");
        }

        /// <summary>
        /// Metadata for the current call, set by SetOtherColumn and read by GetOtherColumn for
        /// every insert; values stay in place until the next call overwrites them.
        /// </summary>
        private string UpUser, MessageID, ResumeName, Subject;

        private void SetOtherColumn(string AUpUser, string AMessageID, string AResumeName, string ASubject)
        {
            UpUser = AUpUser;
            MessageID = AMessageID;
            ResumeName = AResumeName;
            Subject = ASubject;
        }

        //额外需要存入的字段：OPName,OpDate,MessageID,A0123,Subject
        private string[] GetOtherColumn()
        {
	        // Others[0] holds the column list and Others[1] the matching values; Save appends them
	        // right after the parsed lists, whose trailing comma separates the two.
	        string[] Others = new string[] { "OPName,OPDate,MessageID,A0123,Subject", null };
            
            StringBuilder Value = new StringBuilder();
            // Missing values become NULL; others are quoted with single quotes doubled.
            if (string.IsNullOrEmpty(UpUser)) Value.Append("NULL");
            else
            {
                Value.Append("'").Append(UpUser.Replace("'", "''")).Append("'");
            }
			Value.Append(",");
			// OPDate is the current local time to the minute, stored as text.
			Value.Append("'").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm")).Append("',");

            if (string.IsNullOrEmpty(MessageID)) Value.Append("NULL");
            else
            {
                Value.Append("'").Append(MessageID.Replace("'", "''")).Append("'");
            }
            Value.Append(",");
            if (string.IsNullOrEmpty(ResumeName)) Value.Append("NULL");
            else
            {
                Value.Append("'").Append(ResumeName.Replace("'", "''")).Append("'");
            }
            Value.Append(",");
            if (string.IsNullOrEmpty(Subject)) Value.Append("NULL");
            else
            {
                Value.Append("'").Append(Subject.Replace("'", "''")).Append("'");
            }
            Others[1] = Value.ToString();
            return Others;
        }
        /// <summary>
        /// 按规则分析简历并保存
        /// </summary>
        /// <param name="Fields"></param>
        /// <param name="Values"></param>
		private void Save(string Fields, string Values)
		{
			string[] Others = GetOtherColumn();
			MyHRDAL.THRDAL ThrDal = new MyHRDAL.THRDAL();
			// The parsed Fields and Values both end in a comma, so appending the metadata lists
			// yields complete column and value lists for one row.
			string sql = string.Format("insert into ZPResumeInfo({0}) values({1})", Fields + Others[0], Values + Others[1]);
			ThrDal.ExecuteNonQuery(sql);
			// An error recorded on THRDAL is rethrown so the caller's catch sees it and the parse
			// returns false.
			if (ThrDal.LastException != null) throw ThrDal.LastException;
		}

        /// <summary>
        /// 根据路径获取并分析指定html,返回bool
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="upuser"></param>
        /// <returns></returns>
		public bool ResumeParseMain(string FilePath, string upuser)
		{
			// Same as the three-argument overload with no attachment name.
			return ResumeParseMain(FilePath, upuser, null);
		}
        /// <summary>
        /// 根据指定路径和附件名称获取并分析简历
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="upuser"></param>
        /// <param name="ResumeName"></param>
        /// <returns>True：解析成功; FALSE：解析失败</returns>
		public bool ResumeParseMain(string FilePath, string upuser, string ResumeName)
		{
			string fileStr = null;
			try
			{
				string url = FilePath;
				// The data is fetched through WebClient with the current process credentials.
				using (WebClient Client = new WebClient())
				{
					Client.Credentials = CredentialCache.DefaultCredentials;//获取或设置用于对向 Internet 资源的请求进行身份验证的网络凭据。
					byte[] buf = Client.DownloadData(url);//从指定的 URI 下载数据并返回一个字节数组。

					// Encoding order: valid UTF-8 or a UTF-8 BOM first, then UTF-16 little-endian
					// and big-endian BOMs, else the system default code page; data of two bytes or
					// fewer skips the UTF-8 test.
					if (buf.Length > 2 && (CheckUTF8Bytes(buf) || buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF))
					{
						fileStr = Encoding.UTF8.GetString(buf);
					}
					else if (buf.Length > 1 && buf[0] == 0xFF && buf[1] == 0xFE)
					{
						fileStr = Encoding.Unicode.GetString(buf);
					}
					else if (buf.Length > 1 && buf[0] == 0xFE && buf[1] == 0xFF)
					{
						fileStr = Encoding.BigEndianUnicode.GetString(buf);
					}
					else
					{
						fileStr = Encoding.Default.GetString(buf);
					}
				}
			}
			catch (Exception ex)
			{
				// On a download or decoding error fileStr stays null but is still passed on;
				// LastException keeps this error unless the later parse records another.
				LastException = ex;
			}

			// MessageID and subject are passed as null, so those columns are stored as NULL.
			return ResumeParseMainSource(fileStr, upuser, null, ResumeName, null);
		}
        /// <summary>
        /// 判断字节数据是否为不带BOM的UTF8编码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
		private static bool CheckUTF8Bytes(byte[] data)
		{
			// Bytes still expected in the current sequence, counting the current one; 1 means the
			// next byte must start a new character.
			int charByteCounter = 1;
			byte curByte;
			for (int i = 0; i < data.Length; i++)
			{
				curByte = data[i];
				if (charByteCounter == 1)
				{
					if (curByte >= 0x80)
					{
						// Counts the leading 1 bits of a lead byte: 0xC3 gives 2, 0xE4 gives 3,
						// while a stray continuation byte 0x80 gives 1 and fails.
						while (((curByte <<= 1) & 0x80) != 0)
						{
							charByteCounter++;
						}
						if (charByteCounter == 1 || charByteCounter > 6)
						{
							return false;
						}
					}
				}
				else
				{
					// Each following byte must have the form 10xxxxxx; the counter drops back to 1
					// as they arrive.
					if ((curByte & 0xC0) != 0x80)
					{
						return false;
					}
					charByteCounter--;
				}
			}
			// A sequence cut off at the end of the data throws instead of returning false;
			// ResumeParseMain's catch records it. Pure ASCII passes and is decoded as UTF-8.
			if (charByteCounter > 1)
			{
				throw new Exception("非预期的byte格式");
			}
			return true;
		}
        /// <summary>
        /// 分析指定的htmlSource并保存到系统中
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <param name="upuser"></param>
        /// <returns></returns>
		public bool ResumeParseMainSource(string sourceHtml, string upuser)
		{
			return ResumeParseMainSource(sourceHtml, upuser, null, null, null);
		}
        /// <summary>
        /// 分析指定的htmlSource并保存到系统中
        /// </summary>
        /// <param name="sourceHtml">html字符串</param>
        /// <param name="upuser"></param>
        /// <param name="ResumeName"></param>
        /// <returns>True：解析成功; FALSE：解析失败</returns>
		public bool ResumeParseMainSource(string sourceHtml, string upuser, string ResumeName)
		{
			return ResumeParseMainSource(sourceHtml, upuser, null, ResumeName, null);
		}
        /// <summary>
        /// 解析简历正文
        /// </summary>
        /// <param name="sourceHtml">原始正文</param>
        /// <param name="upuser"></param>
        /// <param name="MessageID"></param>
        /// <param name="ResumeName">附件名称</param>
        /// <param name="subject">邮箱主题</param>
        /// <returns>True：解析成功; FALSE：解析失败</returns>
		public bool ResumeParseMainSource(string sourceHtml, string upuser, string MessageID, string ResumeName, string subject)
		{
			bool re = false;
			try
			{
	            // Metadata is stored first because every Save during this call reads it.
	            SetOtherColumn(upuser, MessageID, ResumeName, subject);
	            DataRowView row = GetResumeSource(sourceHtml);
	            // No matching source set and no generic row: returns false without setting
	            // LastException.
	            if (row == null)
	            {
	                return false;
	            }
	            ParseResume(row, sourceHtml);
	            // true means parsing ran without an exception, even if no row was inserted.
	            re = true;
			}
			catch (Exception ex)
			{
				LastException = ex;
			}
			return re;
		}
	}
}
