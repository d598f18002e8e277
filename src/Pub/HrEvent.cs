/*
 * Holds the details of one user event and writes a line for it through HrLogClass. Separately, a
 * static method appends text to a dated log file, and ERW_Read is a native import from
 * EleRWDll.dll that takes a buffer, a start address and a length.
 */
using System;
using System.IO;

using MyHRDAL;
using TelleLia.HrLog;
using TelleLia.DBObject;

namespace TelleLia.Pub
{
	/// <summary>
	/// 记录系统按键动作、系统错误等事件
	/// </summary>
	public class HrEvent
	{
		#region 系统与动态链接库的通讯信道EleRWDll.dll
		/// <summary>
		/// 读指文件的相关牛成的信息
		/// </summary>
		/// <param name="ReadData">数据存储地</param>
		/// <param name="ReadAddr">数据读取的起始地</param>
		/// <param name="ReadLen">数据读取的长度</param>
		/// <returns>成功返回TRUE，失败返回falue．</returns>
		[System.Runtime.InteropServices.DllImport("EleRWDll.dll")]
		public static extern bool ERW_Read(byte[] ReadData, int ReadAddr, int ReadLen);

		#endregion

		#region 日志信息相关属性
		private readonly int FUserID;
		private readonly string strConnectString;

		/// <summary>
		/// 事件的类型：登录、退出、按键等
		/// </summary>
		public int EventType { get; set; }

		/// <summary>
		/// 客户的IP
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// 日志信息
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// 模块编号
		/// </summary>
		public string ModuleId { get; set; }

		/// <summary>
		/// 发生的对象的范围
		/// </summary>
		public string ObjectRange { get; set; }

		/// <summary>
		/// 对象的类型
		/// </summary>
		public int ObjectType { get; set; }

		/// <summary>
		/// 进程长(操作路线21->31)
		/// </summary>
		public string Process { get; set; }

		/// <summary>
		/// GET/POST
		/// </summary>
		public string Sender { get; set; }

		/// <summary>
		/// 会话ID
		/// </summary> 
        public string SessionId { get; set; }

        /// <summary>
        /// 请求来自哪里，FFromUrl
        /// </summary>
        public string FFromUrl { get; set; }

        /// <summary>
        /// 浏览器类型
        /// </summary>
        public string FBrowser { get; set; }

        /// <summary>
        /// 浏览器的主版本号
        /// </summary>
        public string FBrowserMajorVersion { get; set; }

        /// <summary>
        /// 手机系统还是Windows
        /// </summary>
        public string FPlatform { get; set; }

        public string UserHostName{get;set;}
		#endregion

		#region 创建和销毁
		/// <summary>
		/// 构造之
		/// </summary>
		public HrEvent(int UserID) {
			// String properties default to empty and ObjectType to -1; SessionId and the request
			// and browser properties stay null until set.
			FUserID = UserID;
			ObjectType = -1;
			EventType = 0;
			Message = "";
			ModuleId = "";
			IP = "";
			Sender = "";
			Process = "";
			ObjectRange = "";
		}
		#endregion

		#region //-- 系统日志--
		/// <summary>
		/// 写入文件
		/// </summary>
		/// <returns></returns>
		public void LogHrEvent() {
            // Nothing is written when Message is null or only whitespace; only EventType, ModuleId
            // and Message reach the log line.
            if(Message == null || Message.Trim() == "")
                return;
			HrLogClass.WriteLog("EventType：" + EventType.ToString() + " ModuleId：" + ModuleId + " LogMessage：" + Message, "HrEvent");
		}

        /// <summary>
        /// 记录攻击日志
        /// </summary>
        /// <param name="logInfo">logInfo</param>
        public static void LogAttack2File(string logInfo)
        {
            // Every exception is swallowed, so a failure to write the file never reaches the
            // caller.
            try
            {
                string ip = string.Empty;
                string userName = string.Empty;
                // One file per day, named from the date in yyyyMMdd form.
                string filename = DateTime.Now.ToString("yyyyMMdd") + "_Attacklog.txt";
                string time = DateTime.Now.ToString();
                // The relative folder is resolved against the process's current directory and is
                // created when missing.
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine("..", "HRLOG", "Attack"));
                FileInfo fileInfo = new FileInfo(Path.Combine(dirInfo.FullName, filename));
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                FileStream fs;
                if (!fileInfo.Exists)
                {
                    // A new file is created, an existing one is appended to; FileShare.Read lets
                    // others read it while it is open for writing.
                    fs = new FileStream(fileInfo.FullName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fs = new FileStream(fileInfo.FullName, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(time);
                sw.WriteLine("---------------------------------");
                // ip and userName are still empty strings here, so these write blank lines.
                sw.WriteLine(ip);
                sw.WriteLine(userName);
                sw.WriteLine(logInfo);
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		private static string getIp()
		{
			string strHostName = string.Empty;
			return strHostName;
		}
		#endregion
	}
}
