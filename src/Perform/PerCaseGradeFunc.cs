/*
 * Answers yes/no questions about the H12 row whose code is set in KhSortBM0000, and builds a
 * padded code from the next free id. The code must be assigned before the properties are read.
 * While it is still null, IsEndMark and IsStandard return false, and HasChild searches for "" and
 * finds nothing. Each property runs one query through ExecuteSql and only checks whether a first
 * value came back.
 */
using System;
using System.Data.SqlClient;
using MyHRDAL;
namespace TelleLia.Perform
{
	public class PerCaseGradeFunc
	{
		private string _bm0000;
		public PerCaseGradeFunc()
		{
		}
        /// <summary>
        /// True only when the query returns a non-null first value; any exception also gives false.
        /// The DAL is closed before returning.
        /// </summary>
        private bool ExecuteSql(THRCommand cmd) 
		{
			THRDAL myDal = null;
			try
			{
		        myDal = new MyHRDAL.THRDAL();
                if (myDal.ExecuteScalar(cmd) == null) return false;
			}
            catch(System.Exception)
            {
                return false;
            }
			finally
			{
				if (myDal != null) myDal.Close();
			}
			return true;
		}
		/// <summary>
		/// Returns 1 for an empty table, otherwise the current maximum id plus one.
		/// </summary>
		private int GetMaxId()
		{
			int retVal;
			THRDAL myDal = new THRDAL();
			try
			{
				string strSql="select max(id)+1 from H12";
				Object retValObj = null;
				retValObj = myDal.ExecuteScalar(strSql);
				// max over an empty table is NULL, which arrives as DBNull.
				if (System.Convert.IsDBNull(retValObj))
				{
					return 1;
				}
				retVal = System.Convert.ToInt32(retValObj);
			}
			finally
			{
				myDal.Close();
			}
			return retVal;
		}
		public string GetNextCode(int Length, char FillChar)
		{
			// E.g. a largest id of 41 with Length 5 and '0' gives "00042".
			return System.Convert.ToString(this.GetMaxId()).PadLeft(Length, FillChar);
		}

		public bool HasChild
		{
			get
			{
				// Rows with an empty parentbm never count as children, so an empty code has none.
				THRCommand cmd = new THRCommand("select bm0000 from H12 where parentbm<>'' and parentbm=@parentbm");
				cmd.Parameters.AddWithValue("@parentbm", this.KhSortBM0000 ?? "");
                return this.ExecuteSql(cmd);
			}
		}
		
		public bool IsEndMark
		{
			get
			{
                if (this.KhSortBM0000 != null) 
				{
					THRCommand cmd = new THRCommand("select BM0000 from H12 where BM0000=@bm0000 and Endmark=1");
					cmd.Parameters.AddWithValue("@bm0000", this.KhSortBM0000);
					return this.ExecuteSql(cmd);
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsStandard
		{
			get
			{
				if (this.KhSortBM0000 != null) 
				{
					// No endmark filter here: IsStandard is true only when no row at all has this
					// code.
					THRCommand cmd = new THRCommand("select bm0000 from H12 where BM0000=@bm0000");
					cmd.Parameters.AddWithValue("@bm0000", this.KhSortBM0000);
					return !this.ExecuteSql(cmd);
				}
				else
				{
					return false;
				}
			}
		}
		public string KhSortBM0000
		{
			set{ _bm0000=value; }
			get
			{
				return _bm0000;
			}
        }
    }
}
