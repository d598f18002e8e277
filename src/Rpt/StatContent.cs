/*
 * Holds a statistic's name, source field, calculation type and condition; the constructor sets
 * each string to empty and CalType to ctNone, so nothing starts null.
 */
namespace TelleLia.Rpt
{
    public class StatContent
    {
        //统计名称
        public string StaName { get; set; }
        //字段内容
        public string FieldName;
        //统计条件
        public StatTypeEnum CalType;

        public StatContent()
        {            
            this.StaName = string.Empty;
            this.FieldName = string.Empty;
            this.CalType = StatTypeEnum.ctNone;
            this.StaCon = string.Empty;
        }

        public string StaCon;
    }
}
