/*
 * Edits a node of the H17 indicator tree and its standards in H18 and H20: it adds codes, deletes
 * subtrees and copies a template tree. The constructor loads the anchor node and its H1705 value.
 * AddNewMode (ADDSAME, ADDNEXT or ADDDETAIL, compared after trimming and upper-casing) then drives
 * the GetInsert methods. CopyIndex copies the rows under the SaleChild prefix, tags them '复制中',
 * moves them under the new code and clears the tags; if any step fails it deletes all tagged rows.
 * The first four characters of a code name its h12Dept/H15Dept root.
 */
using System;

using MyHRDAL;

namespace TelleLia.PerformDept
{
	public class PerIndex
	{
		private string addNewWay;
		private string endmark;
		private int grade;
		private string treeId;

		private string _parentId;
		/// <summary>
		/// Template code prefix to copy from. Insert, UpdateHome and Update read it, so SaleChild
		/// must be set before CopyIndex.
		/// </summary>
		private string _saleChild;
		/// <summary>
		/// H1705 of the loaded node. A non-empty value makes CheckCopy true, and GetDetail uses it
		/// as the H03 code.
		/// </summary>
		private string isBuy;

		public PerIndex()
		{
			treeId = "";
			_parentId = "";
			endmark = "";
			addNewWay = "";
			isBuy = "";
		}

		public PerIndex(string tid)
		{
			treeId = "";
			_parentId = "";
			endmark = "";
			addNewWay = "";
			isBuy = "";

			string strSql = "select BM0000,PARENTBM,GRADE,ENDMARK,H1705 from H17 where bm0000='" + SqlValue(tid) + "'";
			THRDAL hrdal = new THRDAL();
			System.Data.Common.DbDataReader objReader = hrdal.ExecuteReader(strSql);
			if (objReader.Read())
			{
				this.treeId = objReader.GetValue(0).ToString();
				this._parentId = objReader.GetValue(1).ToString();
				this.grade = objReader.IsDBNull(2) ? 0 : System.Int32.Parse(objReader.GetValue(2).ToString());
				this.endmark = objReader.GetValue(3).ToString();
				// A NULL H1705 comes back as DBNull, whose ToString() is empty.
				this.isBuy = objReader.GetValue(4) == null ? "" : objReader.GetValue(4).ToString();
			}
			else
			{
				this.treeId = tid;
				this._parentId = "";
				this.grade = 0;
				this.endmark = "";
				this.isBuy = "";
			}

			objReader.Close();
			hrdal.Close();
		}

		/// <summary>
		/// 转义SQL字符串值中的单引号
		/// </summary>
		private static string SqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public void Delete()
		{
			string sqlChar = "";
			if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				// ADDNEXT removes this node's standards and then recomputes every H17 grade from
				// code length as (len-4)/2, e.g. an 8-character code gets grade 2.
				sqlChar = "delete from H18 where BM0000='" + SqlValue(treeId) + "' \r\n "
						 + "update H17 set grade=(len(bm0000)-4)/2";
			}
			else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
			{
				// ADDDETAIL removes what lies below the node: H17 rows whose parent starts with
				// the code, and H18 rows under the code other than the node's own.
				string D18 = "delete from H17 where parentbm like '" + SqlValue(treeId) + "%'";
				sqlChar = D18 + " \r\n "
						 + "delete from H18 where bm0000 like '" + SqlValue(treeId) + "%' and bm0000<>'" + SqlValue(treeId) + "'";
			}
			ExecuteSql(sqlChar);
		}

		/// <summary>
		/// 复制指标方法
		/// </summary>
		/// <returns>成功失败</returns>
		public bool CopyIndex()
		{
			// An empty new code, as when the last sibling suffix is 99, stops the copy before
			// anything is inserted.
			string tNewP = GetInsertId();
			if (tNewP == "")
			{
				return false;
			}

			// UpdateHome adds the anchor's grade to each copied row's grade, e.g. anchor grade 2
			// and template grade 1 give 3.
			string tNewGrade = this.grade.ToString();
			string tOldBM0000 = _saleChild;
			// Only the leading code is swapped, e.g. old "B01" and new "A0103" turn "B0102" into
			// "A010302".
			string tOwhere = "stuff(BM0000,1,len('" + SqlValue(tOldBM0000.Trim()) + "'),'" + SqlValue(tNewP.Trim()) + "')";
			string tPwhere = "stuff(parentbm,1,len('" + SqlValue(tOldBM0000.Trim()) + "'),'" + SqlValue(tNewP.Trim()) + "')";

			// Order matters. Insert creates the tagged copies, SeeSameLevel links the tagged H18
			// rows to grades, UpdateHome moves the H17 and H20 codes, and Update moves the H18
			// codes and clears the tags. Each step runs only if the previous one succeeded.
			bool result = Insert();
			if (result)
			{
				result = SeeSameLevel();
			}
			if (result)
			{
				result = UpdateHome(tNewGrade, tOwhere, tPwhere);
			}
			if (result)
			{
				result = Update(tNewP, tOwhere);
			}
			// On failure, every row still carrying the tag is deleted from H17, H18 and H20.
			if (!result)
			{
				ExecuteSql(
					"delete from H17 where H1704='复制中' "
					+ "\ndelete from H18 where H1804='复制中' "
					+ "\ndelete from H20 where H2010='复制中'"
					);
			}
			return result;
		}

		private bool Update(string tNewP, string tOwhere)
		{
			// H1704 of the copied H17 rows is looked up in H02 through H1705. Insert set H1705 to
			// the template code, so the link survives the code change made in UpdateHome.
			var tmpNew = tNewP;
			// Runs after UpdateHome, so the new code already exists in H17. Clearing the H17, H18
			// and H20 tags here ends the copy.
			string strSql = "update H17 set parentbm='" + SqlValue(treeId.Trim()) + "' where bm0000='" + SqlValue(tmpNew.Trim()) + "'"
							 + " \n update H18 set BM0000=" + tOwhere + ",h1804='' where h1804='复制中'"
							 + " \n update H17 set H1704=(select H0204 from H02 where H17.H1705=H02.BM0000 and H02.BM0000 like '" + SqlValue(_saleChild) + "%') where h1704='复制中'"
							 + " \n update H20 set H2010='' where H2010='复制中'";
			return ExecuteSql(strSql);
		}

		/// <summary>
		/// 删除指标方法
		/// </summary>
		///<return>成功或失败</return>
		public bool DeleteIndex()
		{
			// Removes the node and all descendants by code prefix from H17, H18 and H20. The H17
			// delete runs first, so the parent's child count already excludes them, and a parent
			// left without children becomes a leaf (endmark 1). h13_h17 is touched only when that
			// table exists, and its pattern has no wildcard, so it matches only the exact code.
			string strSql = "delete from H17 where bm0000 like '" + SqlValue(treeId) + "%'"
							 + " \r\n update H17 set endmark=1 where bm0000='" + SqlValue(_parentId) + "' and (select count(bm0000) from h17 where ParentBM='" + SqlValue(_parentId) + "')=0"
							 + " \r\n delete from H18 where bm0000 like '" + SqlValue(treeId) + "%'"
							 + " \r\n delete from H20 where bm0000 like '" + SqlValue(treeId) + "%'"
							 + " \r\n if exists(select 1 from sysobjects where name='h13_h17' and xtype='u')"
							 + " \r\n delete from h13_h17 where bm0000 like '" + SqlValue(treeId) + "'";
			return ExecuteSql(strSql);

		}

		/// <summary>
		/// 删除指标的标准
		/// </summary>
		public bool DeleteDetail(string DetailId)
		{
			string strSql = "delete from H18 where H1801='" + SqlValue(DetailId) + "'";
			return ExecuteSql(strSql);
		}

		public bool ExecuteSql(string tSql)
		{
			THRDAL hrDal = new THRDAL();
			return hrDal.ExecuteNonQuery(tSql);
		}

		/// <summary>
		/// 检查下级数是否大于1（自己）
		/// </summary>
		public bool HasChild()
		{
			// Counts H17 codes that contain the first four characters anywhere, e.g. A0010102
			// gives '%A001%'. More than one match means something besides the node itself; a null
			// count gives false.
			string strSql = "select count(BM0000) from H17 where BM0000 like '%'+substring('" + SqlValue(treeId) + "',1,4)+'%'";
			bool flag = false;

			THRDAL hrdal = new THRDAL();
			var count = hrdal.ExecuteScalar(strSql);
			if (count != null)
			{
				if (int.Parse(count.ToString()) > 1)
				{
					flag = true;
				}
			}
			hrdal.Close();

			return flag;
		}

		public string GetInsertEndMark()
		{
			// ADDNEXT always creates a leaf ("1"). ADDSAME and ADDDETAIL reuse the anchor's
			// endmark, and any other mode gives empty.
			string endmark = "";
			if (addNewWay.ToUpper().Trim() == "ADDSAME")
			{
				return this.endmark;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				return "1";
			}
			else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
			{
				endmark = this.endmark;
			}
			return endmark;
		}

		public int GetInsertGrade()
		{
			// ADDNEXT adds one level, e.g. grade 2 gives 3. ADDSAME and ADDDETAIL keep the
			// anchor's grade, and other modes give 0.
			var tGreade = 0;
			if (addNewWay.ToUpper().Trim() == "ADDSAME")
			{
				return this.grade;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				return int.Parse(this.grade.ToString()) + 1;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
			{
				tGreade = this.grade;
			}
			return tGreade;
		}

		public string GetInsertId()
		{
			var tId = "";

			// A node with a parent can get a sibling, but a root only a child, so ADDSAME on a
			// root returns empty. ADDDETAIL reuses the node's own code in both cases.
			if (_parentId != "")
			{
				if (addNewWay.ToUpper().Trim() == "ADDSAME")
				{
					return MaxSameLevel();
				}
				else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
				{
					return MaxNextLevel();
				}
				else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
				{
					tId = this.treeId;
				}
			}
			else
			{
				if (addNewWay.ToUpper().Trim() == "ADDNEXT")
				{
					return MaxNextLevel();
				}
				else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
				{
					tId = this.treeId;
				}
			}

			return tId;
		}

		public string GetInsertParentId()
		{
			var pId = "";
			// ADDSAME and ADDDETAIL attach to the anchor's parent and ADDNEXT to the anchor; other
			// modes give empty.
			if (addNewWay.ToUpper().Trim() == "ADDSAME")
			{
				return this._parentId;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				return this.treeId;
			}
			else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
			{
				pId = this._parentId;
			}
			return pId;
		}

		public string GetDetail()
		{
			if (CheckCopy())
			{
				// Returns SQL text, not data: the template's H03 standards not yet present in H18
				// for this node. CheckHasFound runs it. The result is empty when the node has no
				// H1705.
				return "select * from H03 where bm0000='" + SqlValue(isBuy) + "' and H0301 not in (select H1805 from H18 where bm0000='" + SqlValue(treeId) + "')";
			}

			return "";
		}

		private string GetNumericString(string nod)
		{
			// Suffix 07 gives 08, and 99 gives "" because 100 has three characters.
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

		/// <summary>
		/// 根据treeid获取h15Dept的id所用bm0000.
		/// </summary>
		/// <returns>String bm0000</returns>
		public string GetH15Code()
		{
			var tId = "";
			// Codes shorter than four characters give empty.
			if (treeId.Length < 4)
			{
				return tId;
			}
			tId = this.treeId.Substring(0, 4);

			return tId;
		}

		/// <summary>
		/// 插入方法
		/// </summary>
		private bool Insert()
		{
			string care_Id = this._saleChild;

			// Copies the template rows under their original codes and tags them '复制中'. H02's
			// BM0000 is also stored in H1705, so Update can still find the source row after the
			// code changes.
			String sqlChar = "insert into H17(BM0000,MC0000,parentbm,grade,proportion,endmark,h1704,h1705,h1702) \n  " +
			  "select BM0000,MC0000,parentbm,grade,proportion,endmark,'复制中',BM0000,H0202 from H02 where BM0000 like '" + SqlValue(care_Id) + "%'  \r\n" +
			  "insert into H18(BM0000,h1803,maxvalue,minvalue,h1804,h1805) \n  " +
			  "select BM0000,H0305,maxvalue,minvalue,'复制中',H0301 from H03 where BM0000 like '" + SqlValue(care_Id) + "%'  \r\n" +
			  "insert into H20(BM0000,H2002,MC0000,H2005,H2007,H2008,H2009,H2010,BaseDataDescribe)\n  " +
			  "select BM0000,H1002,MC0000,H1005,H1007,H1008,H1009,'复制中',BaseDataDescribe from H10 where BM0000 like '" + SqlValue(care_Id) + "%'";
			return ExecuteSql(sqlChar);
		}

		private string HasChild(string pId)
		{
			var newnext = GetNumericString(pId);
			return newnext == "" ? "" : pId.Substring(0, pId.Length - 2) + newnext;
		}

		/// <summary>
		/// 检查是否是定性类型的方案,是否能插入标准
		/// </summary>
		/// <returns>能|不能</returns>
		public bool CheckAddDetail()
		{
			// True when H15Dept holds any grade for the node's four-character root.
			string strSql = "select id from H15Dept where bm0000='" + SqlValue(treeId.Substring(0, 4)) + "'";

			THRDAL hrdal = new THRDAL();
			return hrdal.ExecuteScalar(strSql) != null;
		}

		//检查是否标准节点
		public bool CheckCopy()
		{
			if (isBuy == "")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 检查是否有变更版本
		/// </summary>
		public bool CheckGradeChange()
		{
			// Only when the root has standards: true if some H15Dept grade of the root is not
			// linked through H15id by any H18 row under this node.
			if (CheckSortHaveDetail())
			{
				var tStr = "select gradename from H15Dept where id not in ( ";
				tStr = tStr + "select distinct(H15id) from H18 where bm0000 like '" + SqlValue(treeId) + "%') and bm0000='" + SqlValue(treeId.Substring(0, 4)) + "'";

				THRDAL hrdal = new THRDAL();
				return hrdal.ExecuteScalar(tStr) != null;
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// 检查是否有下级
		/// </summary>
		public bool CheckHasChild()
		{
			string strSql = "select BM0000 from H17 where parentbm='" + SqlValue(treeId) + "'";
			return CheckHasNext(strSql);
		}

		/// <summary>
		/// 检查是否有标准
		/// </summary>
		public bool CheckHasDetail()
		{
			string strSql = "select BM0000 from H18 where bm0000='" + SqlValue(treeId) + "'";
			return CheckHasNext(strSql);
		}

		/// <summary>
		/// 检查是否能加载标准
		/// </summary>
		public bool CheckHasFound()
		{
			if (!CheckCopy())
			{
				return false;
			}
			THRDAL hrdal = new THRDAL();
			return hrdal.ExecuteScalar(GetDetail()) != null;
		}

		/// <summary>
		/// 检查节点存在 数据库选出的列是否不为空
		/// </summary>
		/// <param name="tSql">sql语句</param>
		private bool CheckHasNext(string tSql)
		{
			var ret = false;
			THRDAL hrdal = new THRDAL();
			System.Data.Common.DbDataReader objReader = hrdal.ExecuteReader(tSql);
			// True only when a row is read and its first column is non-empty; NULL reads as DBNull
			// and counts as empty.
			if (objReader.Read() && objReader.GetValue(0).ToString() != "")
			{
				ret = true;
			}
			else
			{
				ret = false;
			}
			hrdal.Close();
			objReader.Close();

			return ret;
		}

		/// <summary>
		/// 检查插入节点是否为空
		/// </summary>
		public bool CheckNull()
		{
			string strSql = "select BM0000 from H17 where BM0000='" + SqlValue(treeId) + "'";
			THRDAL hrdal = new THRDAL();
			return hrdal.ExecuteScalar(strSql) == null;
		}

		/// <summary>
		/// 检查是否有未完成版本
		/// </summary>
		public bool CheckNullGrade()
		{
			// A zbtype 2 root skips the grade check and reports true. Otherwise the result is true
			// when some root grade is not linked by this node's own H18 rows.
			if (CheckSortZBType())
			{
				return true;
			}
			string tStr = "select id from H15Dept where bm0000='" + SqlValue(treeId.Substring(0, 4)) + "' and id not in (select H15id from H18 where bm0000='" + SqlValue(treeId) + "')";
			THRDAL hrdal = new THRDAL();
			return hrdal.ExecuteScalar(tStr) != null;
		}

		/// <summary>
		/// 检查是否有标准
		/// </summary>
		public bool CheckSortHaveDetail()
		{
			string strSql = "select bm0000 from H18 where bm0000 like '" + SqlValue(treeId.Substring(0, 4)) + "%'";

			THRDAL hrdal = new THRDAL();
			return hrdal.ExecuteScalar(strSql) != null;
		}

		/// <summary>
		/// 检查zbType
		/// </summary>
		private bool CheckSortZBType()
		{
			var flag = false;
			// isnull turns a NULL zbtype into empty, so only a stored 2 counts.
			string strSql = "select isnull(zbtype,'') from h12Dept where bm0000='" + SqlValue(treeId.Substring(0, 4)) + "'";

			THRDAL hrdal = new THRDAL();
			if (hrdal.ExecuteScalar(strSql).ToString() == "2")
			{
				flag = true;
			}
			return flag;
		}

		/// <summary>
		/// 获取最大同级
		/// </summary>
		private string MaxSameLevel()
		{
			var res = "";
			// Advances the largest sibling code in string order, e.g. siblings A0101 and A0103
			// give A0104. With no sibling, max() gives SQL NULL, which reads as empty, and the
			// result is empty.
			string strSql = "select max(BM0000) from H17 where parentbm='" + SqlValue(this._parentId) + "'";
			THRDAL hrdal = new THRDAL();
			string o = hrdal.ExecuteScalar(strSql).ToString();
			if (o != "" && o != null)
			{
				res = HasChild(o);
			}
			hrdal.Close();
			return res;
		}

		/// <summary>
		/// 获取最大下级
		/// </summary>
		private string MaxNextLevel()
		{
			var res = "";
			string strSql = "select max(BM0000) from H17 where parentbm='" + SqlValue(treeId) + "'";
			THRDAL hrdal = new THRDAL();
			string o = hrdal.ExecuteScalar(strSql).ToString();

			// Same as MaxSameLevel but over the node's children; with no child the result is the
			// node code plus 01, e.g. A01 gives A0101.
			if (o != "" && o != null)
			{
				res = HasChild(o);
			}
			else
			{
				res = treeId + "01";
			}
			hrdal.Close();

			return res;
		}

		/// <summary>
		/// 修改 目标程度,角色,指标比重
		/// </summary>
		/// <param name="tNewGrade">层级grid</param>
		/// <param name="tOwhere">bm0000的形状改变</param>
		/// <param name="tPwhere">parentbm0000的形状改变</param>
		private bool UpdateHome(string tNewGrade, string tOwhere, string tPwhere)
		{
			var grade = tNewGrade;
			var tOcode = this._saleChild;
			var tOgrade = tOwhere;
			var tOparenid = tPwhere;
			// First sets every NULL grade in H17 to 1, so the addition below has a number to work
			// with. Tagged H17 rows then get the new prefix on code and parent and the anchor
			// grade added, and tagged H20 rows get the new code prefix. H18 codes are left for
			// Update.
			string strSql = "update H17 set grade=isnull(grade,1)"
				 + " \n update H17 set BM0000=" + tOgrade + ",parentbm=" + tOparenid + ",grade=grade+" + grade + " where h1704='复制中'"
				 + " \n update H20 set BM0000=" + tOgrade + " where H2010='复制中' ";
			return ExecuteSql(strSql);
		}

		/// <summary>
		/// 查看指标是否指定等级
		/// </summary>
		private bool SeeSameLevel()
		{
			var tmpPid = treeId;
			// A zbtype 2 root leaves the copied H18 rows unlinked. Otherwise each tagged H18 row
			// is linked to the root's H15Dept grade with the same bounds, e.g. max 90 and min 70
			// link to the grade with GradeMax 90 and GradeMin 70.
			if (tmpPid.Length > 4)
			{
				tmpPid = treeId.Substring(0, 4);
			}

			string strSql = "select bm0000 from H12Dept where bm0000='" + SqlValue(tmpPid) + "' and isnull(zbtype,'0')='2'";
			THRDAL hrdal = new THRDAL();
			object o = hrdal.ExecuteScalar(strSql);
			if (o != null && o.ToString().Trim() != "")
			{
				return true;
			}
			else
			{
				strSql = "update H18 set H15id="
					+ "( select H15Dept.id from H15Dept  "
					+ "where H15Dept.GradeMax=H18.maxvalue and H15Dept.GradeMin=H18.minvalue and H15Dept.bm0000='" + SqlValue(GetH15Code()) + "' ) "
					+ "where H1804='复制中' \n ";
				return this.ExecuteSql(strSql);
			}
		}

		public bool UpdateBedfellow()
		{
			// zbtype 2 roots are skipped and report success.
			if (CheckSortZBType())
			{
				return true;
			}
			// Copies the bounds back from the linked grade, for every H18 row linked to a grade.
			return ExecuteSql("update H18 set maxvalue=( select grademax from H15Dept where H15Dept.id=h18.H15id),minvalue=( select grademin from H15Dept where H15Dept.id=h18.H15id) where H15id is not null");
		}

		/// <summary>
		/// 根据添加模式更新endmark
		/// </summary>
		public bool UpdateEndMark()
		{
			var tmpSql = "";
			// ADDNEXT turns the anchor into a parent (endmark 0), and ADDDETAIL marks it a leaf
			// (endmark 1).
			if (addNewWay.ToUpper().Trim() == "ADDNEXT")
			{
				tmpSql = "update H17 set endmark=0 where bm0000='" + SqlValue(treeId) + "'";
			}
			else if (addNewWay.ToUpper().Trim() == "ADDDETAIL")
			{
				tmpSql = "update H17 set endmark=1 where bm0000='" + SqlValue(treeId) + "'";
			}

			return ExecuteSql(tmpSql);
		}

		public bool UpdateNameAlias()
		{
			// For roots with gradetype '01', each grade takes its name as alias and the midpoint
			// as standard, e.g. max 90 and min 70 give 80.
			string strSql = "update h15Dept set gradeAlias=gradename,GradeStandard=(GradeMax+GradeMin)/2 ";
			strSql += "where bm0000 in (select bm0000 from h12Dept where gradetype='01')";
			return ExecuteSql(strSql);
		}

		public void UpdateSortBedfellow(string treeid)
		{
			new PerIndexClass("H17").CheckByParentCode(treeid);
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
				return _saleChild;
			}
			set
			{
				_saleChild = value;
			}
		}
	}
}
