/*
 * Works out the code and parent code for a new H12Dept node placed relative to an existing anchor
 * node, which the constructor loads. AddNewMode is compared after trimming and upper-casing:
 * ADDSAME places a sibling and ADDNEXT a child, and GetInsertId and GetInsertParentId return the
 * result. Codes grow by two digits per level, and HasChild advances the last two digits of the
 * newest existing code. A live leaf anchor (endmark 1) overrides the mode and places the new node
 * at the top level.
 */
using System;

using MyHRDAL;

namespace TelleLia.PerformDept
{
	public class PerCaseGradeFuncId
	{
		private string addNewWay;
		private string endmark;
		private int grade;

		private string treeId;

		private string _parentId;
		private string _saleChildParent;

		public PerCaseGradeFuncId()
		{
			treeId = "";
			_parentId = "";
			endmark = "";
			addNewWay = "";
		}

		/// <summary>
		/// Loads the anchor with no endmark filter; a NULL grade reads as 0. If the code is absent,
		/// treeId keeps the given code and the parent stays empty, so the node behaves as a root.
		/// </summary>
		public PerCaseGradeFuncId(string tid)
		{
			treeId = "";
			_parentId = "";
			endmark = "";
			addNewWay = "";

			string strSql = "select BM0000,PARENTBM,GRADE,ENDMARK from H12Dept where bm0000='" + SqlValue(tid) + "'";
			THRDAL hrdal = new THRDAL();
			System.Data.Common.DbDataReader objReader = hrdal.ExecuteReader(strSql);

			if (objReader.Read())
			{
				this.treeId = objReader.GetValue(0).ToString();
				this._parentId = objReader.GetValue(1).ToString();
				this.grade = objReader.IsDBNull(2) ? 0 : System.Int32.Parse(objReader.GetValue(2).ToString());
				this.endmark = objReader.GetValue(3).ToString();
			}
			else
			{
				this.treeId = tid;
				this._parentId = "";
				this.grade = 0;
				this.endmark = "";
			}

			hrdal.Close();
			objReader.Close();
		}

		/// <summary>
		/// 转义SQL字符串值中的单引号
		/// </summary>
		private static string SqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public bool ExecuteSql(string tSql)
		{
			THRDAL hrDal = new THRDAL();
			bool res = hrDal.ExecuteNonQuery(tSql);
			hrDal.Close();
			return res;
		}

		/// <summary>
		/// A leaf anchor gets the next top-level code. Otherwise ADDSAME gives the next sibling
		/// code, ADDNEXT the next child code, and any other mode an empty string.
		/// </summary>
		public string GetInsertId()
		{
			String id = "";

			PerCaseGradeFunc pI = new PerCaseGradeFunc();
			pI.KhSortBM0000 = treeId;

			if (pI.IsEndMark)
			{
				return GetMaxBrotherCodeBySort();
			}
			else
			{
				if (addNewWay.ToUpper().Trim() == "ADDSAME")
				{
					return GetMaxBrotherCode();
				}
				else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
				{
					id = GetMaxChildCode();
				}

				return id;
			}
		}

		/// <summary>
		/// Mirrors GetInsertId. A leaf anchor gets an empty parent, ADDSAME takes the anchor's
		/// parent and ADDNEXT the anchor itself; other modes return empty.
		/// </summary>
		public string GetInsertParentId()
		{
			String pId = "";

			if (addNewWay.ToUpper().Trim() == "ADDSAME")
			{
				PerCaseGradeFunc pS = new PerCaseGradeFunc();
				pS.KhSortBM0000 = treeId;
				if (pS.IsEndMark)
				{
					return "";
				}
				return _parentId;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				PerCaseGradeFunc pI = new PerCaseGradeFunc();
				pI.KhSortBM0000 = treeId;
				if (pI.IsEndMark)
				{
					return "";
				}
				else
				{
					return treeId;
				}
			}
			return pId;
		}

		/// <summary>
		/// Adds 1 to the last two digits, e.g. "A0107" gives "08". 99 becomes 100, three
		/// characters, so "" is returned: the level is full and no new code is given.
		/// </summary>
		private string GetTwoBitChar(string nod)
		{
			int i = int.Parse(nod.Substring(nod.Length - 2, 2));
			i = i + 1;

			switch (i.ToString().Length)
			{
				case 1:
					return "0" + i.ToString();
				case 2:
					return i.ToString();
				default:
					return "";
			}
		}

		private string HasChild(string pId)
		{
			string res = GetTwoBitChar(pId);
			// Example: A0107 becomes A0108, while A0199 returns "" because the two-digit suffix is
			// exhausted.
			return res == "" ? "" : pId.Substring(0, pId.Length - 2) + res;
		}

		/// <summary>
		/// 是否是根节点
		/// </summary>
		public bool IsRoot()
		{
			return String.IsNullOrEmpty(_parentId);
		}

		private string GetMaxBrotherCode()
		{
			string tRes = "";
			string strSql = "";

			// Top-level siblings are rows whose parentbm is empty or NULL. The newest sibling is
			// the non-leaf row with the largest id, not the largest code, and AAAAAAAA is never
			// chosen.
			if (this._parentId == "")
			{
				strSql = "select bm0000 from H12Dept where id=(";
				strSql += "select max(id) from H12Dept where (parentbm='' or isnull(parentbm,'-100')='-100') and bm0000<>'AAAAAAAA' and endmark=0)";
			}
			else
			{
				strSql = "select bm0000 from H12Dept where id=(select max(id) from H12Dept where parentbm='" + SqlValue(this._parentId) + "' and bm0000<>'AAAAAAAA' and endmark=0)";
			}

			THRDAL hrdal = new THRDAL();
			object o = hrdal.ExecuteScalar(strSql);

			// With no sibling, the first code is A01 at the top level or the parent code plus 01,
			// e.g. parent A01 gives A0101.
			if (o != null)
			{
				tRes = HasChild(o.ToString());
			}
			else if (this._parentId == "")
			{
				tRes = "A01";
			}
			else
			{
				tRes = this._parentId + "01";
			}
			hrdal.Close();
			return tRes;
		}

		private string GetMaxBrotherCodeBySort()
		{
			THRDAL hrdal = new THRDAL();
			// Same query as the top-level branch of GetMaxBrotherCode.
			object o = hrdal.ExecuteScalar("select bm0000 from H12Dept where id=(select max(id) from H12Dept where (parentbm='' or isnull(parentbm,'-100')='-100') and bm0000<>'AAAAAAAA' and endmark=0)");
			string result = o != null ? this.HasChild(o.ToString()) : "A01";
			hrdal.Close();
			return result;
		}

		private string GetMaxChildCode()
		{
			string tRes = "";

			// Looks only at the anchor's non-leaf children; with none, the result is the anchor
			// code plus 01, or A01 for an empty anchor.
			string strSql = "select bm0000 from H12Dept where id=(select max(id) from H12Dept where parentbm='" + SqlValue(treeId) + "' and bm0000<>'AAAAAAAA' and endmark=0)";
			THRDAL hrdal = new THRDAL();
			object o = hrdal.ExecuteScalar(strSql);
			if (o != null)
			{
				tRes = this.HasChild(o.ToString());
			}
			else if (treeId != "")
			{
				tRes = treeId + "01";
			}
			else
			{
				tRes = "A01";
			}
			hrdal.Close();

			return tRes;
		}

		public string AddNewMode
		{
			get
			{
				return addNewWay;
			}
			set
			{
				addNewWay = value;
			}
		}

		public string currTreeId
		{
			get
			{
				return treeId;
			}
		}

		public string parendId
		{
			get
			{
				return _parentId;
			}
		}

		public string SaleChild
		{
			get
			{
				return _saleChildParent;
			}
			set
			{
				_saleChildParent = value;
			}
		}

	}
}
