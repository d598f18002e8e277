/*
 * Plain fields for one K_Paras row, filled by AttParaList.GetAttPara, where the mode and flag
 * fields become 0 when their column is null.
 */
namespace TelleLia.Att
{
    public class AttPara
    {
        public int ParaId;
        public string ParaName;
        public int DateStart;
        public int StartAtLastMonth;
        public int LeaveMode;
        public int OutMode;
        public int CardMode;
        public int OverMode;
        public int LeaveApproveFlag;
        public int LeaveOnOffFlag;
    }
}
