/*
 * Holds one WebFuncFrame row as settable properties, including per-language names, descriptions
 * and group labels, plus a static Delete for removing entries by Func_Code. Delete does not create
 * its own data access object; it runs on the THRDAL the caller passes in and hands back that
 * object's ExecuteNonQuery result.
 */
using MyHRDAL;
using System.Data;

namespace TelleLia.Pub
{
    public class WebFuncFrame
    {
        public string Func_Code { get; set; }
        public string ModuleID { get; set; }
        public string Func_Name { get; set; }
        public string Func_Des { get; set; }
        public string Func_Url { get; set; }
        public string Func_Parent { get; set; }
        public string enus { get; set; }
        public string zhtw { get; set; }
        public string OtherLanguage { get; set; }
        public string Func_Desenus { get; set; }
        public string Func_Deszhtw { get; set; }
        public string Func_DesOtherLanguage { get; set; }
        public int Disable { get; set; }
        public string FOrder { get; set; }
        public int HideDept { get; set; }
        public int NeedPassword { get; set; }
        public string fa { get; set; }
        public int FunTag { get; set; }
        public string PageNote { get; set; }
        public string MGroup { get; set; }
        public string MGroupzhtw { get; set; }
        public string MGroupenus { get; set; }

        /// <summary>
        /// Deletes every row whose Func_Code equals the given code, binding it as a parameter, and
        /// returns the bool from the caller's THRDAL. The caller therefore chooses which THRDAL
        /// instance, and so which connection, the delete runs on.
        /// </summary>
        public static bool Delete(THRDAL access, string funcCode)
        {
            var cmd = new THRCommand("Delete From WebFuncFrame Where Func_Code=@Func_Code");
            cmd.Parameters.Add("@Func_Code", SqlDbType.VarChar, 30).Value = funcCode;
            return access.ExecuteNonQuery(cmd);
        }
    }
}
