/*
 * Manages query case classes stored in RYQuerySuiteClass. It checks caption clashes, checks
 * whether any suite in RYQuerySuites still uses a class, deletes classes by id list, and loads the
 * classes of one module and group. Each loaded row becomes a QryProjectType through ChangeObject,
 * which reads columns by position, and the results collect in the untyped QryProjectTypeList.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using System.Globalization;
using MyHRDAL;
using TelleLia.DBFun;

namespace TelleLia.Qry
{
    /// <summary>
    /// 查询方案类别
    /// </summary>
    public class QryProjectType
    {
    
        #region 构造函数
        public QryProjectType()
        {
        }
        #endregion

        #region 属性
        public string Caption {get;set;}

        public int ClassID {get;set;}

        public string Description {get;set;}

         public string ModuleId {get;set;}
        #endregion

        #region 方法
        public bool IsExistCaption(string Caption, int ClassID, string ModuleId,string GroupCode)
        {
            // The where text limits the CheckIsCaption search to other classes (a different
            // ClassID) with the same caption, module and group, so a class being renamed does not
            // clash with itself.
            return TelleLia.DBFun.HrSqlHelper.CheckIsCaption("RYQuerySuiteClass", "Caption", Caption, " ClassID <>" + ClassID + " and Caption like '" + CommonFun.Soften4Sql(Caption) + "' and ModuleId like'" + CommonFun.Soften4Sql(ModuleId) + "' and GroupCode like '" + CommonFun.Soften4Sql(GroupCode) + "'");
        }

        /// <summary>
        /// 判断一个Class中至少存在一个QuerySuit。根据这个判断就可以知道，是否可以删除这个Class了。
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public bool IsExistSuites(int ClassID)
        {
            bool bRet = false;
            // Returns true only when some suite has this ClassID and a class row with that id
            // exists. As a side effect, the class caption is copied into Caption.
            System.Text.StringBuilder sbuilder = new StringBuilder(" select Caption from RYQuerySuiteClass where ClassID in (select top 1 ClassID from RYQuerySuites where ");
            sbuilder.AppendFormat(" ClassID = {0} ) ", ClassID);

            MyHRDAL.THRDAL objDAL = new THRDAL();
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(sbuilder.ToString());
            if (dr.Read())
            {
                bRet = true;
                this.Caption = dr.GetString(0);
            }
            dr.Close();
            objDAL.Close();

            return bRet;
        }
        /// <summary>
		/// 删除
		/// </summary>
		/// <param name="sIDList"></param>
		/// <returns></returns>
        public bool Delete(string sIDList)
        {
               // Rejects the whole list with false if any id fails to parse. Only class rows are
               // deleted; suites keep their ClassID, which IsExistSuites can check beforehand.
               string idList = ToIdList(sIDList);
               if (idList == null)
                   return false;
               System.Text.StringBuilder sbuilder = new StringBuilder("delete from RYQuerySuiteClass where ClassID in ");
               sbuilder.AppendFormat(" ({0}) ", idList);
               return TelleLia.DBFun.HrSqlHelper.ExecuteNonQuery(sbuilder.ToString());
        }

        /// <summary>
        /// Returns the ids re-rendered as invariant integers, so ' 3, 7' gives '3,7', or null when
        /// the input is null or any part is empty or not an integer.
        /// </summary>
        private static string ToIdList(string idList)
        {
            if (idList == null)
                return null;
            string[] parts = idList.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                int id;
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    return null;
                parts[i] = id.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Loads every class whose ModuleId and GroupCode match the given values, each mapped
        /// through ChangeObject.
        /// </summary>
        public QryProjectTypeList GetQryProjectList(string ModuleId,string GroupCode)
        {
            QryProjectTypeList QueryClassList = new QryProjectTypeList();
            MyHRDAL.THRDAL objDAL = new THRDAL();
            System.Text.StringBuilder sqlExp = new StringBuilder(" select ClassID, Caption, Description, ModuleId from ryquerysuiteclass ");
            sqlExp.AppendFormat(" where ModuleId like '{0}'", CommonFun.Soften4Sql(ModuleId));
            sqlExp.AppendFormat(" and GroupCode like '{0}'", CommonFun.Soften4Sql(GroupCode));
            System.Data.Common.DbDataReader dr = objDAL.ExecuteReader(sqlExp.ToString());

            while (dr.Read())
            {
                QryProjectType QuerySuitType = new QryProjectType();
                ChangeObject(dr, QuerySuitType);
                QueryClassList.Add(QuerySuitType);
            }
            dr.Close();
            objDAL.Close();

            return QueryClassList;
        }
        #endregion
        #region
        private void ChangeObject(System.Data.Common.DbDataReader dr,QryProjectType obj)
        {
           // Columns are read by position, so the ordinals must follow the select order ClassID,
           // Caption, Description, ModuleId. Description goes through ToString, so a NULL becomes
           // an empty string, while Caption and ModuleId are read with GetString.
           obj.ClassID = dr.GetInt32(0);
           obj.Caption = dr.GetString(1);
           obj.Description = dr[2].ToString();
           obj.ModuleId = dr.GetString(3);
       }
        #endregion
    }
    /// <summary>
    /// QryProjectType列表
    /// </summary>
    public class QryProjectTypeList : ArrayList
    { 
    }
}
