/*
 * Tests the dormitory code read, the cached grid page size and the THRDAL data layer: parameters,
 * empty results, transactions, errors and reopening after Close. Each test rebuilds the database.
 * The DAL tests run SQL Server-style statements (top, dbo., N'' literals, isnull) and check that
 * they succeed against the test database.
 */
using MyHRDAL;
using TelleLia.Dorm;
using TelleLia.HrControl;
using Xunit;

namespace HrBLL.Tests
{
    public class FoundationTests
    {
        public FoundationTests()
        {
            TestDb.Create();
        }

        [Fact]
        public void E24_DormClass_FindsADormByCode()
        {
            TestDb.Exec("insert into DormCode (BM0000, MC0000, EndMark) values ('01', '一号楼', '1')");
            DormClass dorm = new DormClass("01");
            Assert.Equal("一号楼", dorm.MC0000);
            Assert.Equal("1", dorm.EndMark);
            // An unknown code leaves the name as an empty string, not null.
            Assert.Equal("", new DormClass("02").MC0000);
        }

        [Fact]
        public void P25_GridPageSize_IsReadThenCached()
        {
            TestDb.Exec("insert into WebGridPageSize (Func_Code, A0188, Size) values ('F01', 7, 30)");
            // The first read loads 30 and caches it.
            Assert.Equal(30, GridClass.GetPageSize("F01", "7"));
            TestDb.Exec("update WebGridPageSize set Size = 50");
            // The update is not seen, because the cached 30 is returned.
            Assert.Equal(30, GridClass.GetPageSize("F01", "7"));
            // No row for F02, so the result is null.
            Assert.Null(GridClass.GetPageSize("F02", "7"));
        }

        [Fact]
        public void Dal_HandsOnParametersAndAnswersNullWhenNoRow()
        {
            // The parameter is added by name and value; the N'' literal is plain SQL Server
            // syntax.
            THRCommand insert = new THRCommand("insert into WebParams (ParamName, ParamValue) values (@Name, N'值')");
            insert.Parameters.AddWithValue("@Name", "A");
            THRDAL dal = new THRDAL();
            Assert.True(dal.ExecuteNonQuery(insert));
            // Uses top 1 and a dbo. prefix, with a typed, sized parameter.
            THRCommand select = new THRCommand("select top 1 ParamValue from dbo.WebParams where ParamName=@Name");
            select.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar, 100).Value = "A";
            Assert.Equal("值", dal.ExecuteScalar(select));
            // A query that finds no row gives null.
            Assert.Null(dal.ExecuteScalar("select ParamValue from WebParams where ParamName='B'"));
        }

        [Fact]
        public void Dal_RolledBackTransactionLeavesNoRow()
        {
            THRDAL dal = new THRDAL();
            dal.BeginTransaction();
            dal.ExecuteNonQuery("insert into WebParams (ParamName) values ('T')");
            // The row 'T' is undone, so only 'U' is counted below.
            dal.RollBack();
            dal.BeginTransaction();
            dal.ExecuteNonQuery("insert into WebParams (ParamName) values ('U')");
            dal.Commit();
            Assert.Equal(1, dal.ExecuteScalar("select count(*) from WebParams"));
        }

        [Fact]
        public void Dal_BadStatementSetsLastExceptionAndClosedDalOpensAgain()
        {
            THRDAL dal = new THRDAL();
            // A failing statement returns false and keeps the error in LastException.
            Assert.False(dal.ExecuteNonQuery("insert into NoSuchTable values (1)"));
            Assert.NotNull(dal.LastException);
            // A failing query returns null instead of a data set.
            Assert.Null(dal.ExecuteWithQuery("select * from NoSuchTable"));
            // After Close the next call opens the connection again.
            dal.Close();
            Assert.Equal(1, dal.ExecuteWithQuery("select isnull(null, 1) as One").Tables[0].Rows[0]["One"]);
            // A successful call clears the earlier error.
            Assert.Null(dal.LastException);
        }
    }
}
