/*
 * Answers yes/no questions about one H12Dept code, which is set through KhSortBM0000, and hands
 * out the next numeric id. Each property builds a query and passes it to ExecuteSql, which here
 * only tests whether the query returned a value.
 */
using System;

using MyHRDAL;

namespace TelleLia.PerformDept
{
	public class PerCaseGradeFunc
	{
		private string _bm0000;

		public PerCaseGradeFunc()
		{
		}

		/// <summary>
		/// 转义SQL字符串值中的单引号
		/// </summary>
		private static string SqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// True when the first column of the first row is non-null. A missing row or any exception
		/// gives false, and the connection is closed before the result is checked.
		/// </summary>
		private bool ExecuteSql(string tSql)
		{
			try
			{
				THRDAL hrDal = new THRDAL();
				object o;
				try
				{
					o = hrDal.ExecuteScalar(tSql);
				}
				finally
				{
					hrDal.Close();
				}
				if (o == null)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns 1 for an empty table. Otherwise it is the current maximum plus one.
		/// </summary>
		private int GetMaxId()
		{
			int res;
			THRDAL tmpDAL = new THRDAL();
			try
			{
				object o = tmpDAL.ExecuteScalar("select max(id)+1 from H12Dept");
				if (Convert.IsDBNull(o))
				{
					return 1;
				}
				res = Convert.ToInt32(o);
			}
			finally
			{
				tmpDAL.Close();
			}
			return res;
		}

		/// <summary>
		/// Example: max id 42, length 5, fill '0' gives "00043".
		/// </summary>
		public string GetNextCode(int Length, char FillChar)
		{
			return Convert.ToString(this.GetMaxId()).PadLeft(Length, FillChar);
		}

		public bool HasChild
		{
			get
			{
				string strSql = "select bm0000 from H12Dept where parentbm<>'' and parentbm='" + SqlValue(KhSortBM0000) + "'";
				return ExecuteSql(strSql);
			}
		}

		public bool IsEndMark
		{
			get
			{
				if (KhSortBM0000 != null)
				{
					string strSql = "select BM0000 from H12Dept where BM0000='" + SqlValue(KhSortBM0000) + "' and Endmark=1";
					return ExecuteSql(strSql);
				}
				return false;
			}
		}

		public bool IsStandard
		{
			get
			{
				if (KhSortBM0000 != null)
				{
					string strSql = "select bm0000 from H12Dept where BM0000='" + SqlValue(KhSortBM0000) + "'";
					// Negated existence test: true when the code is absent from H12Dept, and false
					// when KhSortBM0000 is null.
					return !ExecuteSql(strSql);
				}
				return false;
			}
		}

		public string KhSortBM0000 { get { return this._bm0000; } set { this._bm0000 = value; } }
	}
}
