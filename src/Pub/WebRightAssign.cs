/*
 * Works out what a user may do by loading the function, actor, department, organisation, worker,
 * report, code, table and column assignment tables and filtering them per user. Each table is read
 * once into a list of row objects and kept in the shared BLL-Rgt cache. Per-user results are also
 * cached there. Those results first turn a user id into the user's unexpired actor links with
 * GetWebActorAssigns, then keep the rows of another table whose ActorId matches one of those
 * actors. Rows with ActorId -1 form a set shared by every user, used by the self-service views.
 * ClearDictionary empties the cache, and it is the only call in this class that makes later
 * lookups read the tables again.
 */
using System;
using System.Data;
using System.Collections.Generic; 
using System.Text.RegularExpressions;
using TelleLia.Caching; 
using MyHRDAL;
using System.Linq;
using TelleLia.HRPublic;
using TelleLia.DBObject;

namespace TelleLia.Pub
{
    /// <summary>
    /// All members are static and share the one cache named BLL-Rgt. Each entry key begins with its
    /// own number prefix, such as "3-" followed by a user id, so a new cached method needs a prefix
    /// that no other method here uses.
    /// </summary>
    public class WebRightAssign
    {
        public static void ClearDictionary()
        {
            // Drops every table snapshot and every derived per-user entry at once, because the
            // derived entries were built from the snapshots and would otherwise stay stale.
            CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Clear();
        }
        /// <summary>
        /// Returns the WebFunAssign table as a cached list under key "1". Every function check and
        /// function view starts from this list.
        /// </summary>
        static List<WebFunAssign> GetWebFunAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("1", () =>
            {
                List<WebFunAssign> webFunAssigns = new List<WebFunAssign>();
                THRDAL thrDal = new THRDAL();
                // The DAL reports failure through LastException rather than by throwing, so the
                // check below is what turns a failed query into an exception for the caller.
                var dr = thrDal.ExecuteReader("select * from WebFunAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }
                while (dr.Read())
                {
                    // Rows with a null ActorId are skipped, so they can never match an actor,
                    // including the shared actor -1.
                    if (dr["ActorId"] != DBNull.Value)
                    {
                        var funAssign = new WebFunAssign
                        {
                            FunAssignID = Convert.ToInt32(dr["FunAssignID"]),
                            ActorId = Convert.ToInt32(dr["ActorId"]),
                            Func_Code = dr["Func_Code"].ToString(),
                            Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                        };

                        webFunAssigns.Add(funAssign);
                    }
                }
                return webFunAssigns;
            });
        }

        /// <summary>
        /// Returns the WebActorAssign table, which links a user (A0188) to actors, as a cached list
        /// under key "2". It keeps rows of every validity, and GetWebActorAssigns filters out
        /// expired ones.
        /// </summary>
        static List<WebActorAssign> GetWebActorAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("2", () =>
            {
                List<WebActorAssign> webActorAssigns = new List<WebActorAssign>();
                THRDAL thrDal = new THRDAL();
                var ds = thrDal.ExecuteWithQuery("select * from WebActorAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    var actorAssign = new WebActorAssign
                    {
                        ActorAssignID = Convert.ToInt32(dr["ActorAssignID"]),
                        A0188 = Convert.ToInt32(dr["A0188"]),
                        ActorId = Convert.ToInt32(dr["ActorId"]),
                        ActorOrder = dr["ActorOrder"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ActorOrder"]),
                        Origin = dr["Origin"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Origin"])
                    };
                    // ValidLife is assigned only when the column holds a value, so a null column
                    // leaves it unset. GetWebActorAssigns treats that as a link that never
                    // expires.
                    if (dr["ValidLife"] != DBNull.Value)
                    {
                        actorAssign.ValidLife = Convert.ToDateTime(dr["ValidLife"]);
                    }
                    webActorAssigns.Add(actorAssign);
                }
                return webActorAssigns;
            });
        }

        /// <summary>
        /// Returns the user's function assignments: every WebFunAssign row whose ActorId belongs to
        /// one of the user's active actor links. The rows keep their table order.
        /// </summary>
        static List<WebFunAssign> GetFunAssigns(int userId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"3-{userId}", () =>
            {
                var actorAssigns = GetWebActorAssigns(userId);
                // Exists tests membership, so a function row appears once even when the user holds
                // two links to the same actor.
                return GetWebFunAssign().FindAll(t => actorAssigns.Exists(s => s.ActorId == t.ActorId));
            });
        }

        /// <summary>
        /// 获得人员授权表中ActorId与A0188的关系
        /// </summary>
        /// <param name="userId">授权对象</param>
        /// <returns>人授权表记录集</returns> 
        public static List<WebActorAssign> GetWebActorAssigns(int userId)
        {
            // Cached under "15-" plus the user id. Every per-user method here reaches the user's
            // actors through this entry.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"15-{userId}", () =>
            {
                var a0188 = userId;
                // DateTime.Now is read when the entry is built. A link that expires after that
                // time stays in the cached list until the cache is cleared and the entry is
                // rebuilt.
                return GetWebActorAssign().FindAll(t => t.A0188 == a0188 && (t.ValidLife == null || t.ValidLife.Value > DateTime.Now));
            });
        }

        /// <summary>
        /// 检测某个员工是否有指定功能的权限
        /// </summary>
        /// <param name="userId">员工ID</param>
        /// <param name="funcCode">功能编号</param>
        /// <returns>true表示有权限</returns>
        public static bool ChkFuncRight(int userId, string funcCode)
        {
            // Each user and function code pair gets its own entry, so a repeated check costs one
            // cache lookup.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"4-{userId}-{funcCode}", () =>
             {
                 var funcAssigns = GetFunAssigns(userId);
                 // The match is by prefix. An assignment of "230601" passes a check for "2306" but
                 // not one for "23060103". An empty funcCode passes for any user with at least one
                 // assignment.
                 return funcAssigns.Exists(t => t.Func_Code.StartsWith(funcCode));
             });
        }

        /// <summary>
        /// True when the user holds at least one assigned function code that starts with none of
        /// the nine listed prefixes. A user whose codes all fall under those prefixes gets false.
        /// </summary>
        public static bool ChkFuncRightMgr(int userId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"5-{userId}", () =>
            {
                var funcAssigns = GetFunAssigns(userId);
                return funcAssigns.Exists(t => !t.Func_Code.StartsWith("22") && !t.Func_Code.StartsWith("18") && !t.Func_Code.StartsWith("31") &&
                 !t.Func_Code.StartsWith("010501") && !t.Func_Code.StartsWith("030201") && !t.Func_Code.StartsWith("01032001")
                    && !t.Func_Code.StartsWith("29") && !t.Func_Code.StartsWith("000309") && !t.Func_Code.StartsWith("26"));
            });
        }
        /// <summary>
        /// Returns the WebFuncFrame menu table under key "6", keeping only rows with Disable equal
        /// to 0. It is sorted by FOrder and then by Func_Code.
        /// </summary>
        static List<WebFuncFrame> GetWebFuncFrame()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("6", () =>
            {
                var webFuncFrames = new List<WebFuncFrame>();
                var thrDal = new THRDAL();
                var dataSet = thrDal.ExecuteWithQuery("select * from WebFuncFrame");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }
                // String columns are read with ToString. A DBNull column becomes an empty string,
                // not null, so later StartsWith and equality tests on these fields do not throw
                // for null columns.
                foreach (DataRowView dataRowView in dataSet.Tables[0].DefaultView)
                {
                    var webFuncFrame = new WebFuncFrame()
                    {
                        Func_Code = dataRowView["Func_Code"].ToString(),
                        ModuleID = dataRowView["ModuleID"].ToString(),
                        Func_Name = dataRowView["Func_Name"].ToString(),
                        Func_Des = dataRowView["Func_Des"].ToString(),
                        Func_Url = dataRowView["Func_Url"].ToString(),
                        Func_Parent = dataRowView["Func_Parent"].ToString(),
                        enus = dataRowView["enus"].ToString(),
                        zhtw = dataRowView["zhtw"].ToString(),
                        OtherLanguage = dataRowView["OtherLanguage"].ToString(),
                        Func_Desenus = dataRowView["Func_Desenus"].ToString(),
                        Func_Deszhtw = dataRowView["Func_Deszhtw"].ToString(),
                        Func_DesOtherLanguage = dataRowView["Func_DesOtherLanguage"].ToString(),
                        Disable = dataRowView["Disable"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["Disable"]),
                        FOrder = dataRowView["FOrder"].ToString(),
                        HideDept = dataRowView["HideDept"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["HideDept"]),
                        NeedPassword = dataRowView["NeedPassword"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["NeedPassword"]),
                        fa = dataRowView["fa"].ToString(),
                        FunTag = dataRowView["FunTag"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["FunTag"]),
                        PageNote = dataRowView["PageNote"].ToString(),
                        MGroup = dataRowView["MGroup"].ToString(),
                        MGroupzhtw = dataRowView["MGroupzhtw"].ToString(),
                        MGroupenus = dataRowView["MGroupenus"].ToString(),
                    };

                    webFuncFrames.Add(webFuncFrame);
                }
                // FOrder is a string, so it sorts as text. For example, "10" comes before "9".
                // Rows with equal FOrder fall back to Func_Code order.
                return webFuncFrames.Where(t => t.Disable == 0).OrderBy(t => t.FOrder).ThenBy(t => t.Func_Code).ToList();
            });
        }
        /// <summary>
        /// Works like GetFunAssigns, but also takes every shared (ActorId -1) assignment whose code
        /// starts with "21", whatever actors the user holds. It is cached under "7-" plus the user
        /// id.
        /// </summary>
        private static List<WebFunAssign> GetFunAssignsWithEss(int userId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"7-{userId}", () =>
            {
                var actorAssigns = GetWebActorAssigns(userId);
                return GetWebFunAssign().FindAll(t => (t.ActorId == -1 && t.Func_Code.StartsWith("21")) || actorAssigns.Exists(s => s.ActorId == t.ActorId));
            });
        }
        /// <summary>
        /// 获取系统管理员的功能视图--且无参数
        /// </summary>
        /// <returns>功能视图</returns>
        public static List<WebFuncFrame> GetFuncViewForSystemAdmin0()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("8", () =>
            {
                const string funcCode1 = "0004";
                const string funcCode2 = "000421";

                // Exact equality, not a prefix test, so this returns at most the frames whose code
                // is exactly "0004" or "000421", in menu order.
                return GetWebFuncFrame().FindAll(t => t.Func_Code == funcCode1 || t.Func_Code == funcCode2);
            });
        }
        /// <summary>
        /// 获取系统管理员的功能视图
        /// </summary>
        /// <returns>功能视图</returns>
        public static List<WebFuncFrame> GetFuncViewForSystemAdmin()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("9", () =>
            {
                List<string> moduleIds = new List<string> { "19", "00" };
                const string funcCode = "2905";
                // A frame is kept if its module is "19" or "00", or if its code begins with
                // "2905". This view ignores the assignment tables entirely.
                return GetWebFuncFrame().FindAll(t => moduleIds.Contains(t.ModuleID) || t.Func_Code.StartsWith(funcCode));
            });
        }

        /// <summary>
        /// 获取管理员的功能视图
        /// </summary>
        /// <param name="strType">视图类型，MSS表示是MSS的视图， 否则是全部视图</param>
        /// <param name="A0188">授权对象</param>
        /// <returns>功能视图</returns>
        public static List<WebFuncFrame> GetFuncViewForMgr(string strType, int A0188)
        {
            // The key includes strType, so the MSS and non-MSS views of the same user are cached
            // separately.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"10-{strType}-{A0188}", () =>
            {
                // This uses the assignment set that includes shared "21" codes, so a self-service
                // frame with such a code shows in the manager view even when none of the user's
                // actors holds it.
                var funcAssigns = GetFunAssignsWithEss(A0188);
                var webFuncFrames = GetWebFuncFrame();
                // Only the exact string "MSS" narrows the list to modules 29, 22, 21, 23 and 18.
                // Any other value, including null, keeps every enabled frame.
                if (strType == "MSS")
                {
                    webFuncFrames = webFuncFrames.FindAll(t => t.ModuleID == "29" || t.ModuleID == "22" || t.ModuleID == "21" || t.ModuleID == "23" || t.ModuleID == "18");
                }

                //找到在funcFrames 和 funcAssigns中都存在的权限
                return webFuncFrames.FindAll(t => funcAssigns.Exists(s => s.Func_Code == t.Func_Code));
            });
        }
        /// <summary>
        /// 获取管理员的模块中的功能视图
        /// </summary>
        /// <param name="strType">视图类型，MSS表示是MSS的视图， 否则是全部视图</param>
        /// <param name="moduleId">模块编号</param>
        /// <param name="A0188">授权对象</param>
        /// <returns>功能视图</returns>
        public static List<WebFuncFrame> GetFuncViewForMgr(string strType, string moduleId, int A0188)
        {
            // The same intersection as the two-argument overload, limited to one module, with its
            // own entry per type, module and user.
            return  CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"11-{strType}-{moduleId}-{A0188}", () =>
            {
                // For MSS, a module outside 29, 22, 21, 23 and 18 gives an empty list without
                // reading any assignments. That empty list is still cached under the key.
                if (strType == "MSS" && moduleId != "29" && moduleId != "22" && moduleId != "21" && moduleId != "23" && moduleId != "18")
                {
                    return new List<WebFuncFrame>();
                }

                var funcAssigns = GetFunAssignsWithEss(A0188);
                // Unlike ChkFuncRight, a frame needs an assignment whose code equals its own
                // exactly. An assignment to a parent code such as "2306" does not unlock frame
                // "230601".
                return GetWebFuncFrame().FindAll(t => t.ModuleID == moduleId && funcAssigns.Exists(s => s.Func_Code == t.Func_Code));
            });
        }

        /// <summary>
        /// 获得自助功能视图
        /// </summary>
        /// <returns>FuncFrame集合</returns>
        public static List<WebFuncFrame> GetFuncViewForEss()
        {
            // Self-service menu shared by all users: frames whose code begins with "2902" or "21"
            // and that are assigned, by exact code, to actor -1.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("12", () =>
            {
                const string funcCode1 = "2902", funcCode2 = "21";
                var funcAssigns = GetWebFunAssign();
                // Only the shared actor -1 counts here. The user's own actors play no part, which
                // is why the key carries no user id.
                var funcAssgins = funcAssigns.FindAll(t => t.ActorId == -1);
                return GetWebFuncFrame().FindAll(t => (t.Func_Code.StartsWith(funcCode1) || t.Func_Code.StartsWith(funcCode2)) && funcAssgins.Exists(s => s.Func_Code == t.Func_Code));
            });
        }
        /// <summary>
        /// 获得自助功能视图
        /// </summary>
        /// <param name="funcCode">功能编号</param>
        /// <returns>FuncFrame集合</returns>
        public static List<WebFuncFrame> GetFuncViewForEss(string funcCode)
        {
            // Same shared-actor filter as the overload above, but the prefix comes from the
            // caller. An empty funcCode returns every enabled frame assigned to actor -1.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("13-" + funcCode, () =>
            {
                var funcAssigns = GetWebFunAssign();
                var funcAssgins = funcAssigns.FindAll(t => t.ActorId == -1);
                return GetWebFuncFrame().FindAll(t => t.Func_Code.StartsWith(funcCode) && funcAssgins.Exists(s => s.Func_Code == t.Func_Code));
            });
        }


        /// <summary>
        /// 获得非子系统模块的功能视图
        /// </summary>
        /// <param name="A0188">授权对象</param>
        /// <param name="funcCode">功能编号</param>
        /// <returns>FuncFrame集合</returns>
        public static List<WebFuncFrame> GetFuncViewForMgr(int A0188, string funcCode)
        {
            // Frames under the given code prefix that the user's own actors hold by exact code.
            // Shared "21" codes are not added here, unlike the strType overloads.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"14-{A0188}-{funcCode}", () =>
            {
                var funcAssigns = GetFunAssigns(A0188);
                return GetWebFuncFrame().FindAll(t => t.Func_Code.StartsWith(funcCode) && funcAssigns.Exists(s => s.Func_Code == t.Func_Code));
            });
        }


        /// <summary>
        /// 获得管理视图(包括后台的+前台的)
        /// </summary>
        /// <param name="A0188">授权对象编码(可能是员工ID或者)</param>
        /// <param name="funcCode">功能编码</param>
        /// <returns>FuncFrame记录集</returns>
        public static List<WebFuncFrame> GetFuncViewWithEss(int A0188, string funcCode)
        {
            // This union is rebuilt on each call and only its two inputs are cached. Manager
            // frames come first, then any self-service frames not already present by code.
            var funcViewWithEss = GetFuncViewForEss(funcCode);
            // Wrapping the manager result in a new List means the Add calls below grow only this
            // copy, not the list GetFuncViewForMgr returned.
            var funcViews = new List<WebFuncFrame>(GetFuncViewForMgr(A0188, funcCode));
            var funcCodes = new List<string>();
            funcViews.ForEach(t => funcCodes.Add(t.Func_Code));
            // For example, manager codes {"2101","2102"} and self-service codes {"2102","2103"}
            // give 2101, 2102, 2103. The duplicate 2102 is taken from the manager side.
            funcViewWithEss.ForEach(t =>
            {
                if (!funcCodes.Contains(t.Func_Code))
                {
                    funcViews.Add(t);
                }
            });
            return funcViews;
        }

        /// <summary>
        /// Returns the WebDeptAssign table under key "16". Unlike the other loaders, it disposes
        /// the DAL and reader through using blocks and does not consult LastException.
        /// </summary>
        static List<WebDeptAssign> GetWebDeptAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("16", () =>
            {
                var webDeptAssigns = new List<WebDeptAssign>();
                using (var thrDal = new THRDAL())
                {
                    using (var dr = thrDal.ExecuteReader("select * from WebDeptAssign"))
                    {
                        while (dr.Read())
                        {
                            // Rows with a null ActorId are skipped. RightType has no null guard,
                            // so a null RightType makes Convert.ToInt32 throw and the load fails.
                            if (dr["ActorId"] != DBNull.Value)
                            {
                                var deptAssign = new WebDeptAssign
                                {
                                    DeptAssignID = Convert.ToInt32(dr["DeptAssignID"]),
                                    ActorId = Convert.ToInt32(dr["ActorId"]),
                                    Dept_Code = dr["Dept_Code"].ToString(),
                                    RightType = Convert.ToInt32(dr["RightType"]),
                                    Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                                };

                                webDeptAssigns.Add(deptAssign);
                            }
                        }
                    }
                }
                return webDeptAssigns;
            });
        }
        /// <summary>
        /// 获得部门授权单 
        /// </summary>
        /// <param name="userId">授权的员工ID</param>
        /// <returns>webDeptAssign记录集合</returns>
        public static List<List<WebDeptAssign>> GetWebDeptAssigns(int userId)
        {
            // Returns one inner list per active actor link of the user, in link order, each sorted
            // by Dept_Code. An actor with no department rows still adds an empty inner list.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"17-{userId}", () =>
            {
                var webDeptAssigns = new List<List<WebDeptAssign>>(); 

                var actorAssigns = GetWebActorAssigns(userId);
                var deptAssigns = GetWebDeptAssign();

                // Looping over links rather than distinct actors means two links to the same actor
                // produce two identical inner lists.
                foreach (var actorAssign in actorAssigns)
                {
                    var deptAssignLists = deptAssigns.FindAll(t => t.ActorId == actorAssign.ActorId).OrderBy(t => t.Dept_Code).ToList();
                    webDeptAssigns.Add(deptAssignLists);
                }
                return webDeptAssigns;
            });
        }
 
        /// <summary>
        /// Loads the organisation assignment table whose name is derived from TableName, caching
        /// each derived name under "21-".
        /// </summary>
        static List<WebMulOrgAssign> GetWebMulOrgAssign(string TableName)
        {
            // Upper-casing first lets the case-sensitive Replace find "MULORG" in any casing. For
            // example, "mulorg_a" becomes "MULORG_A" and then "WebMulOrgAssign_A".
            TableName = TableName.ToUpper().Replace("MULORG", "WebMulOrgAssign");
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"21-{TableName}", () =>
            {
                var webBusAssigns = new List<WebMulOrgAssign>();
                // The name is placed straight into the SQL text, so only names made of letters,
                // digits, underscores and dots are queried. Any other name yields an empty list,
                // which is then cached.
                if (!Regex.IsMatch(TableName, @"^[A-Za-z0-9_.]+$"))
                {
                    return webBusAssigns;
                }
                var thrDal = new THRDAL();
                var sql = $"select * from {TableName}";
                var ds = thrDal.ExecuteWithQuery(sql);
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    if (dr["ActorId"] != DBNull.Value)
                    {
                        var webBusAssign = new WebMulOrgAssign
                        {
                            AssignID = Convert.ToInt32(dr["AssignID"]),
                            ActorId = Convert.ToInt32(dr["ActorId"]),
                            OrgCode = dr["OrgCode"].ToString(),
                            RightType = Convert.ToInt32(dr["RightType"]),
                            Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                        };

                        webBusAssigns.Add(webBusAssign);
                    }
                }
                return webBusAssigns;
            });
        }
        /// <summary>
        /// 获得某个员工对应的组织机构授权记录集合
        /// </summary>
        /// <param name="userId">授权的员工ID</param>
        /// <returns>webBusAssign记录集合</returns>
        public static List<List<WebMulOrgAssign>> GetWebMulOrgAssigns(int userId, string TableName)
        {
            // The outer key uses TableName as passed, so "mulorg" and "MULORG" get separate outer
            // entries while sharing one table snapshot.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"20-{userId}-{TableName}", () =>
            {
                var webDeptAssigns = new List<List<WebMulOrgAssign>>(); 
                var actorAssigns = GetWebActorAssigns(userId);
                var mulOrgAssigns = GetWebMulOrgAssign(TableName);
                // Same shape as GetWebDeptAssigns: one inner list per actor link, ordered by
                // OrgCode, possibly empty.
                foreach (var actorAssign in actorAssigns)
                {
                    var webDeptAssignLists = mulOrgAssigns.FindAll(t => t.ActorId == actorAssign.ActorId).OrderBy(t => t.OrgCode).ToList();                   
                    webDeptAssigns.Add(webDeptAssignLists);
                }
                return webDeptAssigns;
            });
        }
        /// <summary>
        /// Returns the WebWorkerAssign table under key "18", skipping rows with a null ActorId. As
        /// with departments, a null RightType throws.
        /// </summary>
        static List<WebWorkerAssign> GetWebWorkerAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("18", () =>
            {
                var webWorkerAssigns = new List<WebWorkerAssign>();
                var thrDal = new THRDAL();
                var ds = thrDal.ExecuteWithQuery("select * from WebWorkerAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }
                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    if (dr["ActorId"] != DBNull.Value)
                    {
                        var workerAssign = new WebWorkerAssign
                        {
                            WorkerAssignID = Convert.ToInt32(dr["WorkerAssignID"]),
                            ActorId = Convert.ToInt32(dr["ActorId"]),
                            BM = dr["BM"].ToString(),
                            RightType = Convert.ToInt32(dr["RightType"]),
                            Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                        };

                        webWorkerAssigns.Add(workerAssign);
                    }
                }
                return webWorkerAssigns;
            });
        }

        /// <summary>
        /// 获得某个员工对应的人员授权记录集合
        /// </summary>
        /// <param name="userId">授权的员工ID</param>
        /// <returns>webDeptAssign记录集合</returns>
        public static List<WebWorkerAssign> GetWebWorkerAssigns(int userId)
        {

            // The actor lookup runs before the cache call, so it happens on every call even when
            // the "19-" entry already exists.
            var actorAssigns = GetWebActorAssigns(userId);
            // Shared actor -1 rows are given to every user, along with rows of the user's own
            // actors. The trailing ToList copies the FindAll result.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"19-{userId}", () => GetWebWorkerAssign().FindAll(t => t.ActorId == -1 || actorAssigns.Exists(s => s.ActorId == t.ActorId)).ToList());
        }

        /// <summary>
        /// 获得某授权对象在tableName表中拥有的某功能代码（funcCode)的全部记录（角色具有的权限制）
        /// </summary>
        /// <param name="tableName">所涉及的编码表</param>
        /// <param name="funcCode">功能代码</param>
        /// <param name="userId">员工ID</param>
        /// <param name="withParentAndChild">1--包含父级编码 2--包含子级编码 其他--不包括 </param>
        /// <returns>代码列表</returns> 
        public static List<Code> GetCodesInRight(string tableName, string funcCode, int userId, int withParentAndChild)
        {
            // Upper-casing makes the table name match regardless of the caller's casing. The
            // result itself is never cached here, only the function assignments it reads.
            tableName = tableName.ToUpper();
            var rightCodes = RightCode.GetRightCodes(tableName);
            // User id -99 skips all assignment checks and receives every code RightCode returns
            // for the table.
            if (userId == -99)//超级管理员--所有权限
            {
                return rightCodes.ToList<Code>();
            }

            //拥有的权限
            var funcAssigns = GetFunAssigns(userId);
            // A code counts as assigned when it is marked Independent and some function code is
            // funcCode followed by the code's Id. For funcCode "2306", assignment "230615" grants
            // the code with Id 15, but "2306015" does not, because "015" is not "15".
            var rightCodesAssigns = rightCodes.FindAll(t => t.Independent == 1 && funcAssigns.Exists(s => s.Func_Code.StartsWith(funcCode) &&
            s.Func_Code.Substring(funcCode.Length) == t.Id.ToString()));

            switch (withParentAndChild)
            {
                // Expands by BM0000 prefix, returning codes that start with an assigned code's
                // BM0000. Assigned "01" brings in "01", "0101" and "010203", regardless of
                // Independent.
                case 1:
                    return rightCodes.FindAll(t => rightCodesAssigns.Exists(s => t.BM0000.StartsWith(s.BM0000))).ToList<Code>();
                // The reverse test returns codes whose BM0000 is a prefix of an assigned one.
                // Assigned "0101" brings in "01" and "0101".
                case 2:
                    return rightCodes.FindAll(t => rightCodesAssigns.Exists(s => s.BM0000.StartsWith(t.BM0000))).ToList<Code>();
                // Any other value returns only the directly assigned Independent codes.
                default:
                    return rightCodesAssigns.ToList<Code>();
            }
        }

       /// <summary>
       /// Returns the WebRptAssign table under key "22". Here Inherited is converted without a
       /// DBNull check, so a null Inherited makes Convert.ToInt32 throw.
       /// </summary>
       static  List<WebRptAssign> GetWebRptAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("22", () =>
            {
                var webRptAssigns = new List<WebRptAssign>();
                var thrDal = new THRDAL();
                var ds = thrDal.ExecuteWithQuery("select * from WebRptAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    if (dr["ActorId"] != DBNull.Value)
                    {
                        var rptAssign = new WebRptAssign
                        {
                            RptAssignID = Convert.ToInt32(dr["RptAssignID"]),
                            Rpt_ID = Convert.ToInt32(dr["Rpt_ID"]),
                            ActorId = Convert.ToInt32(dr["ActorId"]),
                            RightType = Convert.ToInt32(dr["RightType"]),
                            Inherited = Convert.ToInt32(dr["Inherited"]),
                            ReadOnlyType = dr["ReadOnlyType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ReadOnlyType"])
                        };

                        webRptAssigns.Add(rptAssign);
                    }
                }
                return webRptAssigns;
            });
        }
        /// <summary>
        /// 获得某角色ID的权限记录集
        /// </summary>
        /// <param name="userId">员工ID</param>
        /// <returns>webRptAssign记录集合</returns>
        public static List<WebRptAssign> GetWebRptAssigns(int userId)
        {
            // Flattens the report rows of every actor link into one list. A user with two links to
            // the same actor gets that actor's rows twice.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"23-{userId}", () =>
            {
                var webRptAssigns = new List<WebRptAssign>();  
                var actorAssigns = GetWebActorAssigns(userId);
                var rptAssigns = GetWebRptAssign();
                foreach (var actorAssign in actorAssigns)
                {
                    var assigns = rptAssigns.FindAll(t => t.ActorId == actorAssign.ActorId); 
                    webRptAssigns.AddRange(assigns);
                }
                return webRptAssigns;
            });
        }




        /// <summary>
        /// 判断一个应聘类型 是否具有查询或增加的权限
        /// </summary>
        /// <param name="BM0000">应聘类型</param>
        /// <param name="userId">用户ID</param>
        /// <returns>bool</returns>
        public static bool GetMailTypeHaveRight(string BM0000, int userId)
        {
            // Requires an exact code of "23060103" followed by BM0000. For BM0000 "05", only the
            // assignment "2306010305" passes. Nothing is cached at this level.
            var funcAssigns = GetFunAssigns(userId);
            return funcAssigns.Exists(s => s.Func_Code.StartsWith("23060103") && s.Func_Code.Substring("23060103".Length) == BM0000);
        }

        /// <summary>
        /// Returns the WebBM rows the user may use for a code table. A row qualifies when it is
        /// Independent and assigned through funcCode followed by its ID, the same rule as
        /// GetCodesInRight.
        /// </summary>
        public static List<WebBM> GetBMRight(int userId, string funcCode, string tableName)
        {
            tableName = tableName.ToUpper();
            // tableName is upper-cased before it goes into the key, so differently cased names
            // share one entry.
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"25-{userId}-{tableName}-{funcCode}", () =>
            {
                var funcAssigns = GetFunAssigns(userId);
                var webBMs = GetWebBM(tableName);
                // For BM_RESUMEFOLDER, every row with Independent 0 is also returned without any
                // assignment. For other tables, such rows are left out.
                if (tableName == "BM_RESUMEFOLDER")
                {
                    return webBMs.FindAll(t => funcAssigns.Exists(s =>
                        s.Func_Code.StartsWith(funcCode) && s.Func_Code.Substring(funcCode.Length).Equals(t.ID.ToString()) && t.Independent == 1) || t.Independent == 0);
                }
                return webBMs.FindAll(t => funcAssigns.Exists(s =>
                    s.Func_Code.StartsWith(funcCode) && s.Func_Code.Substring(funcCode.Length).Equals(t.ID.ToString()) && t.Independent == 1));
            });
        }
        /// <summary>
        /// Loads ID, BM0000 and, when the table has it, Independent from the named table, caching
        /// each name under "24-".
        /// </summary>
        static List<WebBM> GetWebBM(string tableName)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"24-{tableName}", () =>
            {
                var thrDal = new THRDAL();
                // Independent is selected only if HrWebColumns reports the column. Otherwise the
                // SQL omits it and reading it below would fail.
                var indColName = HrWebColumns.Exists(tableName, "Independent") ? ",Independent" : "";

                // The name is interpolated into the SQL, so only letters, digits, underscores and
                // dots are accepted. Anything else returns an empty list that is then cached.
                if (!Regex.IsMatch(tableName, @"^[A-Za-z0-9_.]+$"))
                {
                    return new List<WebBM>();
                }
                var sql = $"select ID,BM0000{indColName} from {tableName}";
                var ds = thrDal.ExecuteWithQuery(sql);
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                var webBMs = new List<WebBM>();
                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    var webBM = new WebBM
                    {
                        ID = Convert.ToInt32(dr["ID"]),
                        BM0000 = dr["BM0000"].ToString()
                    };
                    // Rows from a table without the Independent column keep whatever Independent
                    // value a new WebBM starts with.
                    if (indColName != "")
                    {
                        webBM.Independent = Convert.ToInt32(dr["Independent"]);
                    }
                    webBMs.Add(webBM);
                }

                return webBMs;
            });
        }

        #region 字段赋权 200914
        /// <summary>
        /// Returns the WebTableAssign table under key "26-". Unlike the other loaders, it does not
        /// skip null ActorId rows, so such a row makes Convert.ToInt32 throw.
        /// </summary>
        public static List<WebTableAssign> GetWebTableAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("26-", () =>
            {
                List<WebTableAssign> webTableAssigns = new List<WebTableAssign>();
                THRDAL thrDal = new THRDAL();
                var ds = thrDal.ExecuteWithQuery("select * from WebTableAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    var tableAssign = new WebTableAssign
                    {
                        TableAssignID = Convert.ToInt32(dr["TableAssignID"]),
                        TableName = dr["TableName"].ToString().ToUpper(),
                        ActorId = Convert.ToInt32(dr["ActorId"]),
                        AllowInsert = dr["AllowInsert"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AllowInsert"]),
                        AllowEdit = dr["AllowEdit"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AllowEdit"]),
                        AllowDelete = dr["AllowDelete"] == DBNull.Value ? 0 : Convert.ToInt32(dr["AllowDelete"]),
                        SelectLimit = dr["SelectLimit"].ToString(),
                        Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                    };

                    webTableAssigns.Add(tableAssign);
                }
                return webTableAssigns;
            });
        }
        /// <summary>
        /// Returns the WebColumnAssign table under key "27-". ActorId, ColumnId and AllowEdit are
        /// converted without null guards, and only Inherited defaults to 0.
        /// </summary>
        public static List<WebColumnAssign> GetWebColumnAssign()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get("27-", () =>
            {
                List<WebColumnAssign> webColumnAssigns = new List<WebColumnAssign>();
                THRDAL thrDal = new THRDAL();
                var ds = thrDal.ExecuteWithQuery("select * from WebColumnAssign");
                if (thrDal.LastException != null)
                {
                    throw thrDal.LastException;
                }

                foreach (DataRowView dr in ds.Tables[0].DefaultView)
                {
                    var columnAssign = new WebColumnAssign
                    {
                        ColumnAssignID = Convert.ToInt32(dr["ColumnAssignID"]),
                        ActorId = Convert.ToInt32(dr["ActorId"]),
                        ColumnId = Convert.ToInt32(dr["ColumnId"]),
                        AllowEdit = Convert.ToInt32(dr["AllowEdit"]),
                        Inherited = dr["Inherited"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Inherited"])
                    };

                    webColumnAssigns.Add(columnAssign);
                }
                return webColumnAssigns;
            });
        }
        /// <summary>
        /// Concatenates, in link order, the table assignments of each of the user's actor links.
        /// Repeated links repeat their rows.
        /// </summary>
        public static List<WebTableAssign> GetWebTableAssignForMgr(int userId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"28-{userId}", () =>
            {
                List<WebTableAssign> webTableAssigns = new List<WebTableAssign>();

                var actorAssigns = GetWebActorAssigns(userId);
                var tableAssigns = GetWebTableAssign();
                actorAssigns.ForEach(t =>
                {
                    webTableAssigns.AddRange(tableAssigns.FindAll(s => s.ActorId == t.ActorId));
                });
                return webTableAssigns;
            });
        }
        /// <summary>
        /// Table assignments of the shared actor -1 only, cached under "29-" for all users.
        /// </summary>
        public static List<WebTableAssign> GetWebTableAssignForEss()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"29-", () =>
            {
                var tableAssigns = GetWebTableAssign();
                return tableAssigns.FindAll(t => t.ActorId == -1);
            });
        }
        /// <summary>
        /// Column assignments of the user's actor links, built in the same per-link way as
        /// GetWebTableAssignForMgr.
        /// </summary>
        public static List<WebColumnAssign> GetWebColumnAssignForMgr(int userId)
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"30-{userId}", () =>
            {
                List<WebColumnAssign> webColumnAssigns = new List<WebColumnAssign>();

                var actorAssigns = GetWebActorAssigns(userId);
                var columnAssigns = GetWebColumnAssign();
                actorAssigns.ForEach(t =>
                {
                    webColumnAssigns.AddRange(columnAssigns.FindAll(s => s.ActorId == t.ActorId));
                });
                return webColumnAssigns;
            });
        }
        /// <summary>
        /// Column assignments of the shared actor -1 only, cached under "31-" for all users.
        /// </summary>
        public static List<WebColumnAssign> GetWebColumnAssignForEss()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-Rgt").Get($"31-", () =>
            {
                var columnAssigns = GetWebColumnAssign();
                return columnAssigns.FindAll(s => s.ActorId == -1);
            });
        }
        #endregion
    }
}
