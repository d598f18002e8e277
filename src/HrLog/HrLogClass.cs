/*
 * Writes info-level log lines through one logger made once in the static constructor, prefixing
 * each message with the given file name, as in "Emp.aspx:saved".
 */
using MyHRDAL;
using log4net;

namespace TelleLia.HrLog
{
    public class HrLogClass
    {
        private static readonly ILog _logger;
 
        static HrLogClass()
        {
            _logger = LogRecord.CreateLogger(typeof(HrLogClass));
        }

        public static void WriteLog(string logInfo, string fileName)
        {
            _logger.Info(fileName + ":" + logInfo);
        }
    }
}
