/*
 * Tests dormitory move-in, room change and the fee-month list. Each test rebuilds the database and
 * seeds employee 5 with A0191 '1'; most then add a dormparas row, because the SQL builders read
 * their rules from it. DormPublic returns SQL text, which the test runs with TestDb.Exec before
 * checking DormA01 (the current bed) and DormChgA01 (the history) with raw queries.
 */
using System;
using System.Collections.Generic;
using MyHRDAL;
using TelleLia.Dorm;
using Xunit;

namespace HrBLL.Tests
{
    public class DormTests
    {
        public DormTests()
        {
            TestDb.Create();
            // DormClass keeps one static THRDAL for the dormparas look-ups: point it at this test's database.
            DormClass.access = new THRDAL();
            TestDb.Exec("insert into A01 (A0188, A0101, A0191) values (5, '张三', '1')");
        }

        [Fact]
        public void E25_MoveIn_NewOccupantIsSignedAndGetsAHistoryRow_UnlessTheConditionFails()
        {
            // The move-in condition Rztj is A0191='1', which employee 5 meets at first.
            TestDb.Exec("insert into dormparas (InNeedCheck, chgNeedCheck, CheckWay, Rztj) values ('0', '0', '1', 'A0191=''1''')");
            // The builder only returns SQL; nothing changes until it is executed.
            TestDb.Exec(DormPublic.GetMoveInSql("5", "0101", "2", "2024-03-01", "0", "", "", "入住", "1", "admin"));
            Assert.Equal(1, TestDb.Scalar("select Signed from DormA01 where A0188 = 5 and BM0000 = '0101' and BedID = 2"));
            Assert.Equal("admin", TestDb.Scalar("select OPName from DormChgA01 where A0188 = 5 and EndDate is null"));

            // After this update employee 5 no longer meets Rztj, so the builder returns an empty
            // string instead of SQL.
            TestDb.Exec("update A01 set A0191 = '2'");
            Assert.Equal("", DormPublic.GetMoveInSql("5", "0102", "1", "2024-03-01", "0", "", "", "", "1", "admin"));
        }

        [Fact]
        public void E25_MoveDorm_ClosesTheOldPeriodAndStartsTheNextDayInTheNewRoom()
        {
            TestDb.Exec("insert into dormparas (InNeedCheck, chgNeedCheck, CheckWay, Rztj) values ('0', '0', '1', '')");
            TestDb.Exec(DormPublic.GetMoveInSql("5", "0101", "2", "2024-03-01", "0", "", "", "", "1", "admin"));
            // Current stay's id, needed to look up the old room and bed for the move.
            string id = TestDb.Scalar("select ID from DormA01 where A0188 = 5").ToString();

            // The old room and bed are read before the move SQL runs, while DormA01 still holds
            // them.
            TestDb.Exec(DormPublic.GetMoveDormSql("5", "0202", "1", "2024-03-31", "换房", DormClass.GetOldBM0000(id), DormClass.GetOldBedID(id), id, "2", "admin"));

            // The old period ends on the move date, 2024-03-31.
            Assert.Equal(new DateTime(2024, 3, 31), TestDb.Scalar("select EndDate from DormChgA01 where BM0000 = '0101'"));
            // The new stay starts the day after the move date, 2024-04-01.
            Assert.Equal(new DateTime(2024, 4, 1), TestDb.Scalar("select BegDate from DormA01 where ID = " + id));
            Assert.Equal("0101", DormClass.GetOldBM0000(id) == "0202" ? TestDb.Scalar("select OldBM0000 from DormA01") : null);
            // The new history row is the open one, with no EndDate.
            Assert.Equal(new DateTime(2024, 4, 1), TestDb.Scalar("select BegDate from DormChgA01 where BM0000 = '0202' and EndDate is null"));
        }

        [Fact]
        public void E25_MoveInSql_RefusesANonNumberWhereANumberGoes()
        {
            // An employee id that is not a number throws ArgumentException instead of producing
            // SQL.
            Assert.Throws<ArgumentException>(() => DormPublic.GetMoveInSql("5;drop table A01", "0101", "2", "2024-03-01"));
        }

        [Fact]
        public void E26_GetFeeMonth_ListsEachMonthOnceNewestFirst()
        {
            // 202402 appears twice for FEE1, and 202403 belongs to FEE2 only.
            TestDb.Exec("insert into DormFeeStat (TableName, gz_ym) values ('FEE1', '202401'), ('FEE1', '202402'), ('FEE1', '202402'), ('FEE2', '202403')");
            var months = new Dictionary<string, string>();
            new DormPublic().GetFeeMonth("FEE1", months, "");
            // Each month of FEE1 appears once, newest first, and FEE2's month is left out.
            Assert.Equal(new[] { "202402", "202401" }, months.Keys);
        }
    }
}
