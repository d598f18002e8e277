using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Net;
using MyHRDAL;

namespace ADHelper
{
    /// <summary>
    /// WebLastUpdateLog 中 ADName 为 BELBELIX 的目录同步，由 ADHelper.UpdateDA(int) 整行转交。
    /// What a BELBELIX directory is can't be told from the code: the only caller hands over the row's ID before it
    /// changes any of ADHelper's static settings, and returns this method's string as the run's message. Written from
    /// that caller and ADHelper.UpdateDA: the same row settings (ADPath, Username, Password, UpdateTime, A01Condition,
    /// OffLineA0191, HrADNameField), the same messages, UpdateTime moved on only after a run without error. Assumed,
    /// as the code can't tell: the directory is a plain LDAP server reached through System.DirectoryServices.Protocols
    /// at the ADPath (LDAP[S]://host[:port]/DN), not through DirectoryEntry; each person changed since UpdateTime is
    /// one entry "CN=ADAccountName,DN" (inetOrgPerson + extensibleObject: cn/sn from the HrADNameField column,
    /// sAMAccountName, mail, title, userPassword from ADPassword), added or replaced; Deleted rows and leavers
    /// (A0191 = OffLineA0191) are removed; departments are not written.
    /// </summary>
    public class ADHelperBelbelix
    {
        public static string UpdateDA(int id)
        {
            THRDAL dal = new THRDAL();
            THRCommand cmd = new THRCommand();
            string password = new TelleLia.DBObject.HrDBField("WEBLASTUPDATELOG_PASSWORD").IsEncrypt ? "dbo.d(Password) Password" : "Password";
            cmd.CommandText = "select UpdateTime,ADPath,Username," + password + ",A01Condition,OffLineA0191,HrADNameField from WebLastUpdateLog where ID=@ID";
            cmd.Parameters.AddWithValue("@ID", id);
            DataSet ds = dal.ExecuteWithQuery(cmd);
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                return "ID不存在！";
            }
            DataRow main = ds.Tables[0].Rows[0];
            string nameField = main["HrADNameField"].ToString();
            string offLineA0191 = main["OffLineA0191"].ToString().Trim();

            cmd.CommandText = "select A0188," + nameField + ",A0191,Deleted,Email,ADAccountName,ADTitle,ADPassword from a01 where OPDate>=@LastTime";
            if (!string.IsNullOrEmpty(main["A01Condition"].ToString()))
            {
                cmd.CommandText += " and (" + main["A01Condition"] + ")";
            }
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@LastTime", main["UpdateTime"]);
            ds = dal.ExecuteWithQuery(cmd);
            if (ds == null)
            {
                return dal.LastException.Message.Replace("\r\n", "");
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                return "没有数据需要更新！";
            }

            DateTime opDate = DateTime.Now;
            try
            {
                Uri uri = new Uri(main["ADPath"].ToString());
                bool ssl = uri.Scheme.Equals("LDAPS", StringComparison.OrdinalIgnoreCase);
                string baseDn = Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
                using (LdapConnection conn = new LdapConnection(new LdapDirectoryIdentifier(uri.Host, uri.Port > 0 ? uri.Port : (ssl ? 636 : 389))))
                {
                    conn.SessionOptions.ProtocolVersion = 3;
                    conn.SessionOptions.SecureSocketLayer = ssl;
                    conn.AuthType = AuthType.Basic;
                    conn.Bind(new NetworkCredential(main["Username"].ToString(), main["Password"].ToString()));
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string dn = "CN=" + row["ADAccountName"] + "," + baseDn;
                        bool exists = Exists(conn, dn);
                        if (row["Deleted"].ToString() == "1" || row["A0191"].ToString().Trim() == offLineA0191)
                        {
                            if (exists)
                            {
                                conn.SendRequest(new DeleteRequest(dn));
                            }
                            continue;
                        }
                        string name = row[nameField].ToString();
                        Dictionary<string, string> values = new Dictionary<string, string>
                        {
                            { "cn", row["ADAccountName"].ToString() }, { "sn", name }, { "displayName", name },
                            { "sAMAccountName", row["ADAccountName"].ToString() }, { "employeeNumber", row["A0188"].ToString() },
                            { "mail", row["Email"].ToString() }, { "title", row["ADTitle"].ToString() }, { "userPassword", row["ADPassword"].ToString() }
                        };
                        if (!exists)
                        {
                            AddRequest add = new AddRequest(dn, new DirectoryAttribute("objectClass", "top", "inetOrgPerson", "extensibleObject"));
                            foreach (KeyValuePair<string, string> value in values)
                            {
                                if (!string.IsNullOrEmpty(value.Value)) add.Attributes.Add(new DirectoryAttribute(value.Key, value.Value));
                            }
                            conn.SendRequest(add);
                            continue;
                        }
                        ModifyRequest modify = new ModifyRequest(dn);
                        foreach (KeyValuePair<string, string> value in values)
                        {
                            // cn 是 RDN，不改；空值删去该属性
                            if (value.Key == "cn") continue;
                            DirectoryAttributeModification mod = new DirectoryAttributeModification { Name = value.Key, Operation = DirectoryAttributeOperation.Replace };
                            if (!string.IsNullOrEmpty(value.Value)) mod.Add(value.Value);
                            modify.Modifications.Add(mod);
                        }
                        conn.SendRequest(modify);
                    }
                }
                cmd.CommandText = "update WebLastUpdateLog set UpdateTime=@UpdateTime where ID=@ID";
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@ID", id);
                cmd.Parameters.AddWithValue("@UpdateTime", opDate);
                dal.ExecuteNonQuery(cmd);
                return "更新成功！";
            }
            catch (Exception ex)
            {
                return ex.Message.Replace("\r\n", "");
            }
        }

        private static bool Exists(LdapConnection conn, string dn)
        {
            try
            {
                return ((SearchResponse)conn.SendRequest(new SearchRequest(dn, "(objectClass=*)", SearchScope.Base, "cn"))).Entries.Count > 0;
            }
            catch (DirectoryOperationException ex) when (ex.Response.ResultCode == ResultCode.NoSuchObject)
            {
                return false;
            }
        }
    }
}
