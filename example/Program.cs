using System;
using System.IO;
using System.Linq;
using MyHRDAL;
using TelleLia.Dorm;
using TelleLia.HrControl;

// The host's part: point the data-access layer at a SQLite database made from db/, then run jobs.
string root = AppContext.BaseDirectory;
while (!Directory.Exists(Path.Combine(root, "db"))) root = Path.GetDirectoryName(root);
string path = Path.Combine(Path.GetTempPath(), "hrbll-example.db");
File.Delete(path);
THRDAL.DBType = DBType.SQLite;
THRDAL.ConnectString = "Data Source=" + path;
THRDAL dal = new THRDAL();
foreach (string file in Directory.GetFiles(Path.Combine(root, "db"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
{
    if (!dal.ExecuteNonQuery(File.ReadAllText(file))) throw dal.LastException;
}
dal.ExecuteNonQuery("insert into DormCode (BM0000, MC0000, EndMark) values ('0101', 'A栋101', '1')");
dal.ExecuteNonQuery("insert into WebGridPageSize (Func_Code, A0188, Size) values ('EmpList', 1, 25)");
dal.Close();

// look a dormitory up by its code
DormClass dorm = new DormClass("0101");
Console.WriteLine("Dorm " + dorm.BM0000 + ": " + dorm.MC0000);
// a user's grid page size (read through the cache)
Console.WriteLine("Page size of EmpList for user 1: " + GridClass.GetPageSize("EmpList", "1"));
