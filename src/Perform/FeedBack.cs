/*
 * Reads and builds keys and id lists for feedback records. GetMaxId makes the next four-digit key
 * for a given table and column, and GetMinId finds the smallest visible H2101 for an A0188 value.
 * GetListBySql fills a dictionary the caller passes in, and GetStatus collects pids from h22. Each
 * query opens its own THRDAL and closes it before returning, so no connection is shared between
 * calls. GetListBySql and GetStatus store caught errors in FException instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using MyHRDAL;

namespace TelleLia.Perform
{
    public class FeedBack
    {
        /// <summary>
        /// Holds the last exception caught by GetListBySql or GetStatus; a later failure overwrites
        /// it, and a success does not clear it.
        /// </summary>
        private Exception FException;

        public FeedBack()
        {
        }

        public string GetMaxId(string TableName_ColumnName)
        {
            //生成反馈单主键id函数
            string tableName = "";
            string columnName = "";
            string MaxId = "";

            if (TableName_ColumnName == "")
            {
                return "";
            }

            // Only the first two parts are used, so "H21_H2101" gives table H21 and column H2101;
            // an input with no '_' fails at st[1].
            string[] st = TableName_ColumnName.Split('_');
            tableName = st[0].Trim();
            columnName = st[1].Trim();
            string strSql = "select max(" + columnName + ") from " + tableName;
            THRDAL dal = new THRDAL();
            DbDataReader reader = dal.ExecuteReader(strSql);

            if (reader.Read())
            {
                // A null max, as from an empty table, reads as "", which falls through to "0001".
                if (reader.GetValue(0).ToString() != "")
                {
                    int nextId = int.Parse(reader.GetValue(0).ToString()) + 1;
                    // Pads the number to four digits: max 41 gives 42 and "0042". Max 9999 gives
                    // 10000, which no case matches, so MaxId stays "".
                    switch (nextId.ToString().Length)
                    {
                        case 1:
                            MaxId = "000" + nextId.ToString();
                            break;
                        case 2:
                            MaxId = "00" + nextId.ToString();
                            break;
                        case 3:
                            MaxId = "0" + nextId.ToString();
                            break;
                        case 4:
                            MaxId = "" + nextId.ToString();
                            break;
                    }
                }
                else
                {
                    MaxId = "0001";
                }
            }
            else
            {
                MaxId = "0001";
            }
            dal.Close();
            return MaxId;
        }

        public string GetMinId(string A0188)
        {
            //生成反馈单主键id函数
            string minId = "";
            // Only a plain integer reaches the SQL text; " 0042 " becomes 42, and anything else
            // throws ArgumentException.
            if (!long.TryParse(A0188?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long staffId))
            {
                throw new ArgumentException("Value must be an integer.", nameof(A0188));
            }
            // A row counts when it belongs to this A0188 or when shared is null or '1'; if nothing
            // matches, the null minimum comes back as "".
            string sql = "select min(H2101) from H21 where A0188=" + staffId.ToString(CultureInfo.InvariantCulture) + " or isnull(shared,1)='1'";
            THRDAL dal = new THRDAL();
            DbDataReader reader = dal.ExecuteReader(sql);

            if (reader.Read())
            {
                minId = reader.GetValue(0).ToString();
            }
            reader.Close();
            dal.Close();
            return minId;
        }

        /// <summary>
        /// Reads each row's first two columns as key and value. A duplicate key makes
        /// Dictionary.Add throw; the catch stores the exception and stops reading, and the entries
        /// added so far stay in ATarget.
        /// </summary>
        public void GetListBySql(string ASql, Dictionary<string, string> ATarget)
        {
            THRDAL _Connection = new THRDAL();
            DbDataReader reader = _Connection.ExecuteReader(ASql);

            try
            {
                while (reader.Read())
                {
                    ATarget.Add(reader[0].ToString(), reader[1].ToString());
                }
            }
            catch (Exception E)
            {
                FException = E;
            }
            finally
            {
                if (reader != null) reader.Close();
                _Connection.Close();
            }
        }

        //获取选中项
        public string GetSelectedString(string[] sId)
        {
            // Joins the ids with commas: {"3","7"} gives "3,7", exactly as GetUnSelectedString
            // does.
            return ArrayToString(sId);
        }

        /// <summary>
        /// Only tState "01" produces output; any other value returns "".
        /// </summary>
        public string GetStatus(string tState, string tPlan)
        {
            string strZeroSql;
            string sResult = "";

            // Grouping leaves one row per pid and state, so a pid that has both states appears on
            // two adjacent rows.
            strZeroSql = "select pid,state from h22 where state in (0,1) group by pid,state order by pid";
            THRDAL myConnection = new THRDAL();
            try
            {
                DbDataReader myReader = myConnection.ExecuteReader(strZeroSql);
                // Call Read before accessing data.
                if (myReader.Read())
                {
                    string sPidList = myReader.GetString(0);
                    string sStateList = myReader.GetString(1);
                    while (myReader.Read())
                    {
                        sPidList += "," + myReader.GetString(0);
                        sStateList += "," + myReader.GetString(1);
                    }
                    string[] sPid = sPidList.Split(',');
                    string[] sH2201State = sStateList.Split(',');
                    if (tState == "01")
                    {
                        for (int i = 0; i < sPid.Length; i++)
                        {
                            if (i + 1 < sPid.Length)
                            {
                                // A pid is added when its state is 0 and the next row has a
                                // different pid. Rows (5,0),(7,0),(7,1),(9,0) give "5,", then both
                                // 7 rows are skipped, and the last row adds 9, for "5,9".
                                if (sPid[i] != sPid[i + 1] && sH2201State[i].Trim() == "0")
                                {
                                    sResult = sResult + sPid[i] + ",";
                                }
                            }
                            else
                            {
                                // The last row is compared with the row before it instead. It is
                                // added without a comma, so when it doesn't qualify, the result
                                // ends in a comma.
                                if ((i == 0 || sPid[i] != sPid[i - 1]) && sH2201State[i].Trim() == "0")
                                {
                                    sResult = sResult + sPid[i];
                                }
                            }
                        }
                        return sResult;
                    }
                }
                return sResult;
            }
            catch (Exception E)
            {
                FException = E;
            }
            finally
            {
                myConnection.Close();
            }

            return sResult;
        }

        private string ArrayToString(string[] tId)
        {
            //数组组合成字符串
            string rId = "";
            // Puts a comma after each item, then cuts the final one: {"a","b"} gives "a,b", and an
            // empty array gives "".
            if (tId.Length >= 1)
            {
                int i = 0;
                for (i = 0; i < tId.Length; i++)
                {
                    rId = rId + tId[i].ToString() + ",";
                }
                if (rId != "")
                {
                    rId = rId.Substring(0, rId.Length - 1);
                }
            }
            return rId;
        }
        //获取未选中项
        public string GetUnSelectedString(string[] sId)
        {
            return ArrayToString(sId);
        }
    }
}
