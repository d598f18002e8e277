/*
 * Holds the settings row that GetDdAttCardBasic reads. Date fields are strings in yyyy-MM-dd
 * HH:mm:ss or empty, and the initial SyncTimeType "1" and AutoSyncType "0" match the fallbacks
 * that method uses for empty columns.
 */
namespace TelleLia.ALDD.Dto
{
    public class DdAttCardBasicDto
    {
        public string AppKey { get; set; }
        public string AppSecret { get; set; }
        public string UserCondition { get; set; }
        public string CheckDateFrom { get; set; }
        public string CheckDateTo { get; set; }
        public string SyncTimeType { get; set; } = "1";
        public string AutoSyncUserCondition { get; set; }
        public string AutoSyncTime { get; set; }
        public int EnableAytoSync { get; set; }
        public string AutoSyncType { get; set; } = "0";
        public string DefaultDate { get; set; }
        public string LastAutoSyncTime { get; set; }
        public int AutoAsyncErrCount { get; set; }
    }
}
