using System;
using System.Diagnostics;
using MyHRDAL;
using Xunit;
using Xunit.Abstractions;

namespace HrBLL.Tests
{
    public class EmpScratchTests
    {
        private readonly ITestOutputHelper _out;
        public EmpScratchTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Scratch()
        {
            var c = new ChangeTests();
            var sw = Stopwatch.StartNew();
            var appender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(System.Reflection.Assembly.GetEntryAssembly() ?? typeof(THRDAL).Assembly), appender);
            var m = typeof(ChangeTests).GetMethod("SaveTransferTemplate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var t = (TelleLia.Change.ChangeTemplateClass)m.Invoke(null, new object[] { 2 });
            _out.WriteLine("save " + sw.ElapsedMilliseconds + " " + t.TransTableName + " " + t.InsertSql);
            _out.WriteLine("fd " + (TelleLia.DBObject.HrWebColumns.GetFeild("A40", "A401") == null));
            foreach (System.Data.DataRow r in new THRDAL().ExecuteWithQuery("select c.ColumnId, c.TableName, c.ColName, c.ColType, c.ColNull, t.TableName from WebColumns c left join WebTables t on c.TableName=t.TableName").Tables[0].Rows) _out.WriteLine(string.Join("|", r.ItemArray));
            string ids = new TelleLia.Change.ChangeInstanceClass { UserID = 9 }.InsertTrans(t.TemplateID, "1,2");
            TestDb.Exec("update A40 set A402 = '02'");
            var ci = new TelleLia.Change.ChangeInstanceClass();
            _out.WriteLine("submit " + ci.SubmitTrans(int.Parse(ids.Split(',')[0]), 9) + " " + ci.LastException);
            _out.WriteLine("ap " + ci.ApproveTrans(1, 7, false) + ci.LastException);
            var tc = new TelleLia.Change.ChangeTemplateClass(); tc.GetTemplateByTransaction(1);
            var ci2 = new TelleLia.Change.ChangeInstanceClass();
            _out.WriteLine("upd " + ci2.UpdateTransAndInsLog(new THRDAL(), new TelleLia.Change.ChangeInstanceClass(1), tc) + ci2.LastException);
            TestDb.Exec("insert into WebColumns (TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth) values ('A15', 'A1503', '调动原因', 'NVARCHAR', 50, 0, 0, 3, 0, 1, 10)");
            TelleLia.DBObject.HrWebColumns.ClearDictionary();
            _out.WriteLine("submit2 " + ci.SubmitTrans(2, 9) + " " + ci.LastException);
            _out.WriteLine("result " + TestDb.Scalar("select Result from RYTransInstances where TransactionID=1"));
            _out.WriteLine("ins " + sw.ElapsedMilliseconds);
            foreach (var e in appender.GetEvents()) _out.WriteLine(e.TimeStamp.ToString("ss.fff") + " " + e.RenderedMessage + " " + e.ExceptionObject?.Message);
        }
    }
}
