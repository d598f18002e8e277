/*
 * Holds a user's department, ids and name, and writes role assignments for that user to
 * WebActorAssign. Each assignment row is keyed by UserIdentity in the A0188 column together with
 * an ActorID, so UserIdentity must be set before AddRoleAssign or DeleteRoleAssign is called. In
 * those methods the literal text "null" for origin or life stands for a database NULL, while any
 * other value, including a null reference, is bound as a parameter.
 */
using System.Collections;
using MyHRDAL;

namespace TelleLia.Authorize
{
    /// <summary>
    /// 用户
    /// </summary>
    public class HrUserClass
    {
        private string pDept_Code;

        private int pUserID;

        /// <summary>
        /// Written into A0188 as a quoted string value; the role methods use this field, not
        /// pUserID.
        /// </summary>
        private int pUserIdentity;

        private string pUserName;

        /// <summary>
        /// 创建新用户
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {
            return true;
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return true;
        }
        /// <summary>
        /// 获得用户列表
        /// </summary>
        /// <returns>返回用户列表动态数组</returns>
        public ArrayList GetUserList()
        {
            ArrayList userList = new ArrayList();
            return userList;
        }
        /// <summary>
        /// 获得用户的权限
        /// </summary>
        /// <returns>返回权限列表动态数组</returns>
        public ArrayList GetUserRight()
        {
            ArrayList userRight = new ArrayList();
            return userRight;
        }

        /// <summary>
        /// 获得用户的角色
        /// </summary>
        /// <returns>返回角色列表动态数组</returns>
        public ArrayList GetUserRoles(int id)
        {
            ArrayList userRoles = new ArrayList();
            return userRoles;
        }

        /// <summary>
        /// 权限的转移
        /// </summary>
        /// <returns></returns>
        public bool RightTransfer()
        {
            return true;
        }
        /// <summary>
        /// 用户所属的部门
        /// </summary>
        public string Dept_Code
        {
            get { return pDept_Code; }
            set { pDept_Code = value; }
        }
        /// <summary>
        /// 用户的加密ID
        /// </summary>
        public int UserID
        {
            get { return pUserID; }
            set { pUserID = value; }
        }
        /// <summary>
        /// 用户身份ID
        /// </summary>
        public int UserIdentity
        {
            get { return pUserIdentity; }
            set { pUserIdentity = value; }
        }
        /// <summary>
        /// 用户的名字
        /// </summary>
        public string UserName
        {
            get { return pUserName; }
            set { pUserName = value; }
        }
        /// <summary>
        /// 赋予角色
        /// </summary>
        /// <param name="actorid"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        public bool AddRoleAssign(int actorid, string origin)
        {
            // For origin "null" the statement ends with a literal null, e.g. UserIdentity 5 and
            // actorid 3 give "values('5',3,null)". Otherwise it ends with @Origin, which is added
            // only in that case so the parameters match the text.
            string strSql = "insert into WebActorAssign(A0188,ActorID,Origin) values('";
            if (origin == "null")
            {
                strSql += this.pUserIdentity + "'," + actorid + ",null)";
            }
            else
            {
                strSql += this.pUserIdentity + "'," + actorid + ",@Origin)";
            }
            THRCommand cmd = new THRCommand(strSql);
            if (origin != "null")
            {
                // A null origin reference is not the text "null", so it reaches here and is stored
                // as an empty string.
                cmd.Parameters.AddWithValue("@Origin", origin ?? string.Empty);
            }
            THRDAL mydb = new THRDAL();
            // The result of ExecuteNonQuery is returned to the caller as is.
            return mydb.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// 赋予角色
        /// </summary>
        /// <param name="actorid"></param>
        /// <param name="origin"></param>
        /// <param name="life">赋予角色的生命周长</param>
        /// <returns></returns>
        public bool AddRoleAssign(int actorid, string origin, string life)
        {
            // Chooses one of four endings from the two "null" tests, e.g. origin "HR" with life
            // "null" gives ",@Origin,null)". Each placeholder that appears gets a matching
            // parameter below, and a null life reference is stored as an empty ValidLife.
            string strSql = "insert into WebActorAssign(A0188,ActorID,Origin,ValidLife) values('";
            if (origin == "null")
            {
                if (life == "null")
                {
                    strSql += this.pUserIdentity + "'," + actorid + ",null,null)";
                }
                else
                {
                    strSql += this.pUserIdentity + "'," + actorid + ",null,@ValidLife)";
                }
            }
            else
            {
                if (life == "null")
                {
                    strSql += this.pUserIdentity + "'," + actorid + ",@Origin,null)";
                }
                else
                {
                    strSql += this.pUserIdentity + "'," + actorid + ",@Origin,@ValidLife)";
                }
            }
            THRCommand cmd = new THRCommand(strSql);
            if (origin != "null")
            {
                cmd.Parameters.AddWithValue("@Origin", origin ?? string.Empty);
            }
            if (life != "null")
            {
                cmd.Parameters.AddWithValue("@ValidLife", life ?? string.Empty);
            }
            THRDAL mydb = new THRDAL();
            return mydb.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// 删除角色赋予
        /// </summary>
        /// <param name="actorid"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        public bool DeleteRoleAssign(int actorid, string origin)
        {
            // Origin "null" matches rows with "origin is null", since an equality test against
            // NULL would match nothing. Otherwise only rows whose origin equals @Origin are
            // deleted, and every such row for this user and actor goes at once.
            string strSql = "delete from WebActorAssign where A0188='" + this.pUserIdentity.ToString() + "'";
            if (origin == "null")
            {
                strSql += " and ActorID=" + actorid + " and origin is null";
            }
            else
            {
                strSql += " and ActorID=" + actorid + " and origin=@Origin";
            }
            THRCommand cmd = new THRCommand(strSql);
            if (origin != "null")
            {
                cmd.Parameters.AddWithValue("@Origin", origin ?? string.Empty);
            }
            THRDAL mydb = new THRDAL();
            return mydb.ExecuteNonQuery(cmd);
        }

    }
}
