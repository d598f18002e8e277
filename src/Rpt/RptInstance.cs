/*
 * Keeps a process-wide map from an instance key to a string value, with add, delete and lookup
 * each done under one shared lock so concurrent callers see a consistent dictionary.
 */
namespace TelleLia.Rpt
{
    public class RptInstance
    {
        public static System.Collections.Generic.Dictionary<string, string> RunInstance = new System.Collections.Generic.Dictionary<string, string>();

        private static readonly object RunInstanceLock = new object();

        /// <summary>
        /// 添加instance
        /// </summary>
        /// <param name="insGuid"></param>
        /// <param name="insValue"></param>
        public static void AddIntance(string insGuid, string insValue)
        {
            lock (RunInstanceLock)
            {
                if (RptInstance.RunInstance == null)
                    RptInstance.RunInstance = new System.Collections.Generic.Dictionary<string, string>();
                // Dictionary.Add throws ArgumentException if insGuid is already present and
                // ArgumentNullException if it is null, so a key can be added once until it is
                // deleted.
                RptInstance.RunInstance.Add(insGuid, insValue);
            }
        }
        /// <summary>
        /// 删除指定的Instance
        /// </summary>
        /// <param name="insGuid"></param>
        public static void DeleteIntance(string insGuid)
        {
            lock (RunInstanceLock)
            {
                // Removing an absent key does nothing.
                if (RptInstance.RunInstance.ContainsKey(insGuid))
                {
                    RptInstance.RunInstance.Remove(insGuid);
                }
            }
        }
        /// <summary>
        /// 获取指定Instance
        /// </summary>
        /// <param name="insGuid"></param>
        /// <returns></returns>
        public static string GetIntance(string insGuid)
        {
            lock (RunInstanceLock)
            {
                if (RptInstance.RunInstance.ContainsKey(insGuid))
                {
                    return RptInstance.RunInstance[insGuid];
                }
                else
                {
                    // A missing key yields an empty string rather than null, so callers cannot
                    // tell a missing entry from one stored as empty.
                    return "";
                }
            }
        }
    }
}
