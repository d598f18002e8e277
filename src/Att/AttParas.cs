/*
 * Holds one enabled KQParas row as AttParasList.GetAttPara builds it. Text fields are empty when
 * their column is null, except DaiQingCond ("1=1") and the approve fields ("0"), and the limit
 * counts are 0.
 */
namespace TelleLia.Att
{
    public class AttParas
    {
        public int ParaId;
        public string ParaName;
        public string Issue;
        public string DayProc;
        public string DayFmu;
        public string OverIsWork;
        public string ErrorCollect;
        public string OverFmu;

        public string CardIsShift;

        public string MonthProc;
        public string MonthFmu;

        public bool IsDaiQing;
        public string DaiQingCond;

        public string MonthApprove;

        public int ShiftRecordLimits;

        public int CardRecordLimits;

        public int DayRecordLimits;

        public string FindOver;

        public string LeaveApprove;

        public string OutApprove;

        public int WeekAttJoinA01B;

       
    }
}
