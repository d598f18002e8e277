/*
 * Builds SQL WHERE fragments that limit a query to the departments or organisation units a user
 * may see, and maps module codes to table type ids. FnGetDeptRightSql2 reads actor and department
 * assignments straight from the database, while FnGetDeptRightSql and FnGetMulOrgRightSql take
 * grouped assignments from WebRightAssign and resolve each code through Dept or MulOrg. Within a
 * group, grants are ORed and denials are ANDed, and each group's clauses are joined onto one
 * running string. Both department methods then append extra " Or Dept_Code Like" terms for
 * departments the user heads, leads, belongs to, or reaches through actor department kinds.
 */
using System;
using System.Data;
using TelleLia.HRPublic;
using TelleLia.Pub;
using MyHRDAL;
using System.Collections.Generic;

namespace TelleLia.Emp
{
	public class EmpPublic
	{
		/// <summary>
		/// Maps a module code to a table type id by exact match. For example, "RY" gives 6, while
		/// null or any unlisted code takes the default 81. The values 6, 79, 80 and 81 are the same
		/// TableTypeID values that EmpTable.GetAllSubTables filters on.
		/// </summary>
		public static int GetAnnexTableTypeId(string moduleCode)
		{
			int result;
			switch (moduleCode)
			{
				case "SS":
					result = -1;
					break;
				case "RY":
					result = 6;
					break;
				case "GZ":
					result = 79;
					break;
				case "BX":
					result = 80;
					break;
				case "DA":
					result = 85;
					break;
				case "JX":
					result = 91;
					break;
				case "ST":
					result = 109;
					break;
				case "DAY":
					result = 116;
					break;
				case "GB":
					result = 148;
					break;
				case "JF":
					result = 151;
					break;
				case "RC":
					result = 165;
					break;
				default:
					result = 81;
					break;
			}
			return result;
		}
		/// <summary>
		/// 获得登录用户有权依照功能限制查询的部门权限SQL
		/// </summary>
		/// <param name="A0188">登录用户</param>
		/// <param name="Func_code">功能编号</param>
		public static string FnGetDeptRightSql2(int A0188, string Func_code)
		{
			// Holds the whole filter. It stays empty until some actor yields a grant or deny
			// clause.
			string addSQL = string.Empty;
			THRDAL myHRDAL = new THRDAL();
			THRCommand myHRCmd;

			// The join keeps only this user's actors that have at least one department assignment
			// and whose ValidLife is null or still in the future.
			string str = "Select Distinct b.ActorID From WebActorAssign b,WebDeptAssign c " +
						"Where b.ActorId = c.ActorId  And b.A0188=@UserID And (b.ValidLife is NULL or b.ValidLife > getdate())";
			myHRCmd = new THRCommand();
            myHRCmd.CommandText = str;
			myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;

			DataSet myDataSet = myHRDAL.ExecuteWithQuery(myHRCmd);
			// When the data layer returns no DataSet, the caller gets the never-true "(1=2)", so
			// nothing is visible.
			if (myDataSet == null)
				return "(1=2)";
			else
			{
				// For each actor, grants (RightType 1) are ORed together into grantFilter and denials
				// into denyFilter. Each group is then folded into addSQL.
				foreach (DataRowView rv in myDataSet.Tables[0].DefaultView)
				{
					myHRCmd = new THRCommand();
					// The join with B01 supplies each assigned department's ENDMARK, which decides
					// exact versus prefix matching below. Assignments whose department is not in
					// B01 drop out of the inner join.
					myHRCmd.CommandText = "select distinct a.Dept_Code,a.RightType,b.ENDMARK " + 
                        " from WebDeptAssign a, B01 b " +
                        " where a.Dept_Code = b.Dept_Code and  a.Actorid = @ActorID " +
						" order by a.Dept_Code";
					myHRCmd.Parameters.Add("@ActorID", SqlDbType.Int).Value = rv["ActorID"];
					DataSet ds = myHRDAL.ExecuteWithQuery(myHRCmd);
					if (ds != null)
					{
						// 所有有效授权组合查询条件，将每个部门权限限制Sql字段段合并添加到AuthorizationSql属性 
						string grantFilter = string.Empty, denyFilter = string.Empty;
						foreach (DataRowView assignRow in ds.Tables[0].DefaultView)
						{
							string strRightType = Convert.ToString(assignRow["RightType"]);
							string strEndmark = Convert.ToString(assignRow["ENDMARK"]);
							// Single quotes are doubled because the code is spliced into a literal
							// instead of being passed as a parameter.
							string Dept_Code = Convert.ToString(assignRow["Dept_Code"]).Replace("'", "''");

							// RightType 1 is a grant; every other value is treated as a denial.
							if (Convert.ToInt32(assignRow["RightType"]) == 1)
							{
								// ENDMARK 1 means an exact Dept_Code match. Any other value
								// matches the code and every code that starts with it. The first
								// term opens an extra parenthesis, which is closed after the loop.
								if (grantFilter.Equals("") && Convert.ToInt32(assignRow["ENDMARK"]) == 1)
								{
									grantFilter = "((Dept_Code='" + Dept_Code + "')";
								}
								else if (grantFilter.Equals("") && Convert.ToInt32(assignRow["ENDMARK"]) != 1)
								{
									grantFilter = "((Dept_Code like '" + Dept_Code + "%')";
								}
								else if (grantFilter.Equals("") == false && Convert.ToInt32(assignRow["ENDMARK"]) == 1)
								{
									grantFilter = grantFilter + " or (Dept_Code='" + Dept_Code + "')";
								}
								else if (grantFilter.Equals("") == false && Convert.ToInt32(assignRow["ENDMARK"]) != 1)
								{
									grantFilter = grantFilter + " or (Dept_Code like '" + Dept_Code + "%')";
								}
							}
							else
							{
								// Denials use <> and not like and are joined with and, so a row
								// must escape every denied department in this actor's list.
								if (denyFilter.Equals("") && Convert.ToInt32(assignRow["ENDMARK"]) == 1)
								{
									denyFilter = "((Dept_Code<>'" + Dept_Code + "')";
								}
								else if (denyFilter.Equals("") && Convert.ToInt32(assignRow["ENDMARK"]) != 1)
								{
									denyFilter = "((Dept_Code not like '" + Dept_Code + "%')";
								}
								else if (denyFilter.Equals("") == false && Convert.ToInt32(assignRow["ENDMARK"]) == 1)
								{
									denyFilter = denyFilter + " and (Dept_Code<>'" + Dept_Code + "')";
								}
								else if (denyFilter.Equals("") == false && Convert.ToInt32(assignRow["ENDMARK"]) != 1)
								{
									denyFilter = denyFilter + " and (Dept_Code not like '" + Dept_Code + "%')";
								}
							}
						}
						// For example, grants on 01 (ENDMARK 0) and 0203 (ENDMARK 1) give
						// ((Dept_Code like '01%') or (Dept_Code='0203')). The first actor's clause
						// becomes addSQL and a later actor's clause is ORed on.
						if (string.IsNullOrEmpty(grantFilter) == false)
						{
							grantFilter = grantFilter + ")";
							addSQL = addSQL == "" ? grantFilter : addSQL + " or " + grantFilter;
						}
						if (string.IsNullOrEmpty(denyFilter) == false)
						{
							denyFilter = denyFilter + ")";
							// The deny clause is ANDed onto everything built so far, including
							// earlier actors' grants. For example, a denial of 0102 with ENDMARK 0
							// appends " and ((Dept_Code not like '0102%'))".
							addSQL = addSQL == "" ? denyFilter : addSQL + " and " + denyFilter;
						}
					}
				}
				// With no usable assignments the filter starts from the never-true (1=2), so the
				// Or terms appended below can still widen it.
				if (addSQL == "")
					addSQL = "(1=2)";


				string deptcode = string.Empty;
				myHRCmd = new THRCommand();
				// Each row is a ready-made term such as " Or Dept_Code Like '0301%'" for a B01
				// department whose boss matches the user by E0101 or A0188. All the rows are
				// concatenated in order.
				myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , B01.Dept_Code , '%''') DeptInfo " + 
                    "From A01,B01 Where (A01.E0101=B01.BossE0101 Or A01.A0188=B01.BossA0188) And A01.A0188=@UserID";
				myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;

				DataSet dsDeptbossDept = myHRDAL.ExecuteWithQuery(myHRCmd);
				if (dsDeptbossDept != null)
				{
					for (int i=0; i<dsDeptbossDept.Tables[0].Rows.Count; i++)
					{
						deptcode += dsDeptbossDept.Tables[0].Rows[i][0].ToString();
					}
				}
				if (deptcode != string.Empty)
				{
					addSQL += deptcode;
				}

				string deptleadercode = string.Empty;
				myHRCmd = new THRCommand();
				// Same pattern for departments the user leads through WebDeptLeader.
				myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , WebDeptLeader.Dept_Code , '%''') DeptInfo " + 
                    "From A01,WebDeptLeader Where (A01.E0101=WebDeptLeader.BossE0101 Or A01.A0188=WebDeptLeader.BossA0188) " + 
                    "And A01.A0188=@UserID";
				myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
				DataSet dsLeaderbossDept = myHRDAL.ExecuteWithQuery(myHRCmd);
				if (dsLeaderbossDept != null)
				{
					for (int i=0; i<dsLeaderbossDept.Tables[0].Rows.Count; i++)
					{
						deptleadercode += dsLeaderbossDept.Tables[0].Rows[i][0].ToString();
					}
				}
				if (deptleadercode != string.Empty)
				{
					addSQL += deptleadercode;
				}

				string createusercode = string.Empty;
				// Counts the user's valid actors that enable current-department rights without a
				// DeptRightKind. Any match adds the user's own A01 department and every code that
				// starts with it.
				myHRCmd = new THRCommand("SELECT COUNT(1) FROM WebActor, WebActorAssign " +
                    "WHERE WebActor.ActorID = WebActorAssign.ActorID " + 
                    "AND WebActorAssign.A0188 = @UserID " + 
                    "AND (WebActorAssign.ValidLife IS NULL OR WebActorAssign.ValidLife > getdate()) " + 
                    "AND WebActor.EnableCurDeptRight = 1 " + 
                    "AND WebActor.DeptRightKind IS NULL");
				myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
				if (Convert.ToInt32(myHRDAL.ExecuteScalar(myHRCmd)) > 0)
				{
					myHRCmd = new THRCommand();
					myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , Dept_Code , '%''') DeptInfo " +
                        "From A01 Where A0188=@UserID ";
					myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
					DataSet dsdeptcode = myHRDAL.ExecuteWithQuery(myHRCmd);
					if (dsdeptcode != null)
					{
						for (int i=0; i<dsdeptcode.Tables[0].Rows.Count; i++)
						{
							createusercode += dsdeptcode.Tables[0].Rows[i][0].ToString();
						}
					}
				}
				if (createusercode != string.Empty)
				{
					addSQL += createusercode;
				}

				string EnableRightCode = string.Empty;
				myHRCmd = new THRCommand();
				// For valid actors that enable current-department rights with a DeptRightKind,
				// adds each B01 department whose code is a prefix of the user's own Dept_Code and
				// whose Kind is one of those kinds.
				myHRCmd.CommandText = 
					"SELECT CONCAT(' Or Dept_Code Like ''' , B01.Dept_Code , '%''') DeptInfo " +
					"FROM A01, B01 " +
					"WHERE A01.A0188 = @UserID " +
                    "AND A01.Dept_Code LIKE CONCAT(B01.DEPT_CODE,'%') " +
					"AND B01.Kind IN ( SELECT WebActor.DeptRightKind FROM WebActor, WebActorAssign WHERE WebActor.ActorID = WebActorAssign.ActorID " +
					"AND WebActorAssign.A0188 = @UserID AND (WebActorAssign.ValidLife IS NULL OR WebActorAssign.ValidLife > getdate()) " +
					"AND WebActor.EnableCurDeptRight = 1 AND WebActor.DeptRightKind IS NOT NULL )";
				myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
				DataSet dsEnableRightCode = myHRDAL.ExecuteWithQuery(myHRCmd);
				if (dsEnableRightCode != null)
				{
					for (int i=0; i<dsEnableRightCode.Tables[0].Rows.Count; i++)
					{
						EnableRightCode += dsEnableRightCode.Tables[0].Rows[i][0].ToString();
					}
				}
				if (EnableRightCode != string.Empty)
				{
					addSQL += EnableRightCode;
				}

				// When the base was (1=2) and an Or term followed, the leading "(1=2) Or" is cut
				// off. For example, "(1=2) Or Dept_Code Like '05%'" becomes " Dept_Code Like
				// '05%'". The result on this path is then wrapped in one more pair of parentheses.
				if (addSQL.Length > 5 && addSQL.Substring(0, 8).Equals("(1=2) Or"))
				{
					addSQL = addSQL.Remove(0, 8);
				}
				return "(" + addSQL + ")";
			}
		}
		
		/// <summary>
		/// Builds the same kind of department filter as FnGetDeptRightSql2, but from assignment
		/// groups returned by WebRightAssign.GetWebDeptAssigns and department data from Dept, with
		/// special handling for the tree root.
		/// </summary>
		public static string FnGetDeptRightSql(int A0188, string Func_code)
		{
			//获取登录用户机构树的根
			string rootDeptCode = Dept.GetRoot().Dept_Code;

			string addSQL = string.Empty;
			THRDAL myHRDAL = new THRDAL();
			THRCommand myHRCmd;

			// 通过登录用户取得所有有效授权列表
			List<List<WebDeptAssign>> webDeptAssigns = WebRightAssign.GetWebDeptAssigns(A0188);
			// Shortcut: if any group grants the tree root and holds no RightType 0 entry, the bare
			// 1=1 is returned, without the outer parentheses the other paths add.
			foreach (List<WebDeptAssign> webDeptAssign in webDeptAssigns)
			{
				//授权机构树的根，而且为授权
				if (webDeptAssign.Exists(t => t.Dept_Code == rootDeptCode && t.RightType == 1))
				{
					//也不具有禁止授权，结束。
					if (webDeptAssign.Exists(t => t.RightType == 0) == false)
					{
						return "1=1";
					}
				}
			}

			// Each group is turned into one grant clause ORed onto addSQL and one deny clause
			// ANDed onto it.
			foreach (List<WebDeptAssign> webDeptAssign in webDeptAssigns)
			{ 
				//所有有效授权组合查询条件，将每个部门权限限制Sql字段段合并添加到AuthorizationSql属性
				string grantFilter = string.Empty, denyFilter = string.Empty;
				foreach (WebDeptAssign deptAssign in webDeptAssign)
				{
                    List<Dept> listTemp = new List<Dept>();
					if (listTemp.Exists(t => t.Dept_Code == deptAssign.Dept_Code))
					{
						continue;
					}
					// Assignments whose department Dept.GetDept cannot resolve are skipped and add
					// no term.
					Dept dept = Dept.GetDept(deptAssign.Dept_Code);
					if (dept == null) continue;

					listTemp.Add(dept);

					int RightType = deptAssign.RightType;
					string strEndmark = dept.EndMark;
					// A null code becomes empty, and single quotes are doubled before the code is
					// spliced into the literal.
					string Dept_Code = (deptAssign.Dept_Code ?? string.Empty).Replace("'", "''");

					if(RightType==1)
					{
						// The first term of a group opens the parenthesis and later terms are
						// joined by or. The closing parenthesis is added after the loop.
						grantFilter += (grantFilter.Length == 0) ? "(" : " or ";

                        // A grant on the root becomes 1=1 even when the group also has denials,
                        // which is the case the shortcut above does not return early for.
                        if (Dept_Code == rootDeptCode)
                        {
                            grantFilter += "1=1";
                        }
						else if (strEndmark == "1")
						{
							grantFilter += "Dept_Code='" + Dept_Code + "'"; 
						}
						else
						{
							grantFilter += "Dept_Code like '" + Dept_Code + "%'"; 
						}
					}
					else
					{
						denyFilter += (denyFilter.Length == 0) ? "(" : " and ";

						if (denyFilter.Equals("") && strEndmark == "1")
						{
							denyFilter = denyFilter + "Dept_Code<>'" + Dept_Code + "'";
						}
						else
						{
							denyFilter = denyFilter + "Dept_Code not like '" + Dept_Code + "%'";
						}
					}
				}

				// For example, a group granting 01 with EndMark "0" and 0203 with EndMark "1"
				// gives (Dept_Code like '01%' or Dept_Code='0203').
				if (string.IsNullOrEmpty(grantFilter) == false)
				{
					grantFilter = grantFilter + ")";
					addSQL = addSQL == "" ? grantFilter : addSQL + " or " + grantFilter;
				}
				if (string.IsNullOrEmpty(denyFilter) == false)
				{
					denyFilter = denyFilter + ")";
					addSQL = addSQL == "" ? denyFilter : addSQL + " and " + denyFilter;
				}
			}

			// If no assignment produced a clause, the filter is the never-true (1=2). The Or terms
			// below may extend it, and the prefix cut at the end then removes it.
			if (addSQL == "")
			{
				addSQL = "(1=2)";
			}

			// From here on, the boss, leader, own-department and department-kind terms are
			// appended by the same queries as in FnGetDeptRightSql2.
			string deptcode = string.Empty;
			myHRCmd = new THRCommand();
			myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , B01.Dept_Code , '%''') DeptInfo " +
				"From A01,B01 Where (A01.E0101=B01.BossE0101 Or A01.A0188=B01.BossA0188) And A01.A0188=@UserID";
			myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
			DataSet dsDeptbossDept = myHRDAL.ExecuteWithQuery(myHRCmd);
			if (dsDeptbossDept != null)
			{
				for (int i = 0; i < dsDeptbossDept.Tables[0].Rows.Count; i++)
				{
					deptcode += dsDeptbossDept.Tables[0].Rows[i][0].ToString();
				}
			}
			if (deptcode != string.Empty)
			{
				addSQL += deptcode;
			}

			string deptleadercode = string.Empty;
			myHRCmd = new THRCommand();
			myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , WebDeptLeader.Dept_Code , '%''') DeptInfo " +
				"From A01,WebDeptLeader Where (A01.E0101=WebDeptLeader.BossE0101 Or A01.A0188=WebDeptLeader.BossA0188) " +
				"And A01.A0188=@UserID";
			myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
			DataSet dsLeaderbossDept = myHRDAL.ExecuteWithQuery(myHRCmd);
			if (dsLeaderbossDept != null)
			{
				for (int i = 0; i < dsLeaderbossDept.Tables[0].Rows.Count; i++)
				{
					deptleadercode += dsLeaderbossDept.Tables[0].Rows[i][0].ToString();
				}
			}
			if (deptleadercode != string.Empty)
			{
				addSQL += deptleadercode;
			}

			string createusercode = string.Empty;
			myHRCmd = new THRCommand("SELECT COUNT(1) FROM WebActor, WebActorAssign " +
				"WHERE WebActor.ActorID = WebActorAssign.ActorID " +
				"AND WebActorAssign.A0188 = @UserID " +
				"AND (WebActorAssign.ValidLife IS NULL OR WebActorAssign.ValidLife > getdate()) " +
				"AND WebActor.EnableCurDeptRight = 1 " +
				"AND WebActor.DeptRightKind IS NULL");
			myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
			if (Convert.ToInt32(myHRDAL.ExecuteScalar(myHRCmd)) > 0)
			{
				myHRCmd = new THRCommand();
				myHRCmd.CommandText = "Select CONCAT(' Or Dept_Code Like ''' , Dept_Code , '%''') DeptInfo " +
					"From A01 Where A0188=@UserID ";
				myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
				DataSet dsdeptcode = myHRDAL.ExecuteWithQuery(myHRCmd);
				if (dsdeptcode != null)
				{
					for (int i = 0; i < dsdeptcode.Tables[0].Rows.Count; i++)
					{
						createusercode += dsdeptcode.Tables[0].Rows[i][0].ToString();
					}
				}
			}
			if (createusercode != string.Empty)
			{
				addSQL += createusercode;
			}

			string EnableRightCode = string.Empty;
			myHRCmd = new THRCommand();
			myHRCmd.CommandText =
				"SELECT CONCAT(' Or Dept_Code Like ''' , B01.Dept_Code , '%''') DeptInfo " +
				"FROM A01, B01 " +
				"WHERE A01.A0188 = @UserID " +
                "AND A01.Dept_Code LIKE CONCAT(B01.DEPT_CODE,'%') " +
                "AND B01.Kind IN ( SELECT WebActor.DeptRightKind FROM WebActor, WebActorAssign WHERE WebActor.ActorID = WebActorAssign.ActorID " +
				"AND WebActorAssign.A0188 = @UserID AND (WebActorAssign.ValidLife IS NULL OR WebActorAssign.ValidLife > getdate()) " +
				"AND WebActor.EnableCurDeptRight = 1 AND WebActor.DeptRightKind IS NOT NULL )";
			myHRCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = A0188;
			DataSet dsEnableRightCode = myHRDAL.ExecuteWithQuery(myHRCmd);
			if (dsEnableRightCode != null)
			{
				for (int i = 0; i < dsEnableRightCode.Tables[0].Rows.Count; i++)
				{
					EnableRightCode += dsEnableRightCode.Tables[0].Rows[i][0].ToString();
				}
			}
			if (EnableRightCode != string.Empty)
			{
				addSQL+=EnableRightCode;
			}

			// Same trim of a leading "(1=2) Or" as in FnGetDeptRightSql2, followed by the outer
			// parentheses.
			if (addSQL.Length > 5 && addSQL.Substring(0, 8).Equals("(1=2) Or"))
			{
				addSQL = addSQL.Remove(0, 8);
			}
			return "(" + addSQL + ")";
		}

		/// <summary>
		/// Applies the same grant and deny construction as FnGetDeptRightSql to OrgCode in the
		/// organisation tree of TableName, through MulOrg and WebRightAssign.GetWebMulOrgAssigns.
		/// No boss, leader or own-unit terms are added, so an empty result stays "((1=2))".
		/// </summary>
		public static string FnGetMulOrgRightSql(int A0188, string TableName, string Func_code)
		{
			//获取登录用户组织树的根
			string rootOrgCode = MulOrg.GetRoot(TableName).OrgCode;

			string addSQL = string.Empty;
			THRDAL myHRDAL = new THRDAL();
			THRCommand myHRCmd;

			// 通过登录用户取得所有有效授权列表
			List<List<WebMulOrgAssign>> webMulOrgAssigns = WebRightAssign.GetWebMulOrgAssigns(A0188, TableName);
			// Returns the bare 1=1 when some group grants the root of this table's tree and holds
			// no RightType 0 entry.
			foreach (List<WebMulOrgAssign> webMulOrgAssign in webMulOrgAssigns)
			{
				//授权机构树的根，而且为授权
				if (webMulOrgAssign.Exists(t => t.OrgCode == rootOrgCode && t.RightType == 1))
				{
					//也不具有禁止授权，结束。
					if (webMulOrgAssign.Exists(t => t.RightType == 0) == false)
					{
						return "1=1";
					}
				}
			}

			foreach (List<WebMulOrgAssign> webMulOrgAssign in webMulOrgAssigns)
			{ 
				//所有有效授权组合查询条件，将每个部门权限限制Sql字段段合并添加到AuthorizationSql属性
				string grantFilter = string.Empty, denyFilter = string.Empty;
				foreach (WebMulOrgAssign mulOrgAssign in webMulOrgAssign)
				{
					List<MulOrg> listTemp = new List<MulOrg>();
					if (listTemp.Exists(t => t.OrgCode == mulOrgAssign.OrgCode))
					{
						continue;
					}
					// Codes that MulOrg.GetMulOrg cannot resolve in TableName are skipped.
					MulOrg mulOrg = MulOrg.GetMulOrg(mulOrgAssign.OrgCode, TableName);
					if (mulOrg == null) continue;

					listTemp.Add(mulOrg);

					int RightType = mulOrgAssign.RightType;
					string EndMark = mulOrg.EndMark;
					// A null OrgCode becomes empty and quotes are doubled, since the code is
					// spliced into a literal.
					string orgCode = (mulOrgAssign.OrgCode ?? string.Empty).Replace("'", "''");

					if (RightType == 1)
					{
						grantFilter += (grantFilter.Length == 0) ? "(" : " or ";

						if (orgCode == rootOrgCode)
						{
							grantFilter += "1=1";
						}
						else if (EndMark == "1")
						{
							grantFilter += "OrgCode='" + orgCode + "'"; 
						}
						else
						{
							grantFilter += "OrgCode like '" + orgCode + "%'"; 
						}
					}
					else
					{
						denyFilter += (denyFilter.Length == 0) ? "(" : " and ";

						if (denyFilter.Equals("") && EndMark == "1")
						{
							denyFilter = denyFilter + "OrgCode<>'" + orgCode + "'";
						}
						else
						{
							denyFilter = denyFilter + "OrgCode not like '" + orgCode + "%'";
						}
					}
				}

				if (string.IsNullOrEmpty(grantFilter) == false)
				{
					grantFilter = grantFilter + ")";
					addSQL = addSQL == "" ? grantFilter : addSQL + " or " + grantFilter;
				}
				if (string.IsNullOrEmpty(denyFilter) == false)
				{
					denyFilter = denyFilter + ")";
					addSQL = addSQL == "" ? denyFilter : addSQL + " and " + denyFilter;
				}
			}

			if (addSQL == "")
			{
				addSQL = "(1=2)";
			}
			// For example, a single group granting org 0101 with EndMark "1" returns
			// ((OrgCode='0101')).
			return "(" + addSQL + ")";
		}
	}
}
