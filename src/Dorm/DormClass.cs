/*
 * Loads one dorm record from the DormCode table into public fields, found either by numeric ID or
 * by BM0000 code, and offers static helpers that read single values. Each instance constructor
 * opens its own THRDAL, passes the reader to initDorm and then closes the connection. The setting
 * getters read one column of dormparas through the shared static access. The DormA01 getters go
 * through GetValueById, which opens and closes a connection for each call.
 */
using System;
using System.Data.Common;
using MyHRDAL;

namespace TelleLia.Dorm
{
    public class DormClass
    {

        public static THRDAL access = new THRDAL();
        public int ID;
        /// <summary>
        /// These defaults stay in place when no DormCode row matches, so a missing dorm looks like
        /// BM0000 "", MC0000 "" and EndMark "0".
        /// </summary>
        public string BM0000 = "";
        public string MC0000 = "";
        public string EndMark = "0";



        public DormClass(int DormID)
        {
            ID = DormID;
            THRDAL access = new THRDAL();
            string strSql = "select * from DormCode where ID="+ DormID.ToString();
            DbDataReader dr = access.ExecuteReader(strSql);
            initDorm(dr);
            access.Close();

        }
        public DormClass(string strBM0000)
        {
            // BM0000 is set before the lookup, so when no row matches it keeps the code that was
            // passed in.
            BM0000 = strBM0000;
            THRDAL access = new THRDAL();
            THRCommand command = new THRCommand("select * from DormCode where bm0000=@bm0000");
            command.Parameters.AddWithValue("@bm0000", strBM0000);
            DbDataReader dr = access.ExecuteReader(command);
            initDorm(dr);
            access.Close();
        }

        private void initDorm(DbDataReader reader)
        {
            // Only the first matching row is copied into the fields; any further rows are ignored.
            if (reader.Read())
            {
                BM0000 = reader["BM0000"].ToString();
                MC0000 = reader["MC0000"].ToString();
                EndMark = reader["EndMark"].ToString();
                reader.Close();
            }
        }

        private static object GetValueById(string strSql, string ID)
        {
            THRDAL dal = new THRDAL();
            THRCommand command = new THRCommand(strSql);
            command.Parameters.AddWithValue("@ID", ID);
            DbDataReader reader = dal.ExecuteReader(command);
            // Returns the first column of the first row, or null when the query returns no row.
            object value = reader.Read() ? reader[0] : null;
            reader.Close();
            dal.Close();
            return value;
        }

        public static String GetMoveInIsCheck()
        {
            // Uses the shared static THRDAL instead of opening one per call.
            return access.ExecuteScalar("select InNeedCheck from dormparas").ToString();
        }

        public static String GetMoveChgIsCheck()
        {
            return access.ExecuteScalar("select chgNeedCheck from dormparas").ToString();
        }

        /// <summary>
        /// 获取审核方式---「已入住」和「申请入住」通用
        /// </summary>
        public static String GetCheckWay()
        {
            return access.ExecuteScalar("select CheckWay from dormparas").ToString(); 
        }

        public static String GetMoveCond()
        {
            return access.ExecuteScalar("select Rztj from dormparas").ToString();
        }

        /// <summary>
        /// All four DormA01 getters share GetValueById and differ only in the column they select
        /// for the given ID.
        /// </summary>
        public static String GetA0188(string ID)
        {
            return GetValueById("Select A0188 from DormA01 Where ID=@ID", ID).ToString();
        }

        public static String GetOldBM0000(string ID)
        {
            return GetValueById("Select BM0000 from DormA01 Where ID=@ID", ID).ToString();
        }

        public static String GetOldBedID(string ID)
        {
            return GetValueById("Select BedID from DormA01 Where ID=@ID", ID).ToString();
        }

        public static String GetChangType(string ID)
        {
            return GetValueById("select ChangType from DormA01 where ID=@ID", ID).ToString();
        }
    }
}
