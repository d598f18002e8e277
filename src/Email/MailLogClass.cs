/*
 * Passes each mail log message to HrLogClass.WriteLog under the fixed log name "HrMailLog".
 */
using TelleLia.HrLog;


namespace TelleLia.Email
{
    public class MailLogClass
    {
        public static void WriteLog(string strLog)
        {
            HrLogClass.WriteLog(strLog, "HrMailLog");
        }
    }
}
