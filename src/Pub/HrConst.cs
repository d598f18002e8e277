namespace TelleLia.Pub
{
	public class HrConst
	{
		#region -- Const	
		public const string ConSystemAdmin = "SystemAdmin";
		public const string SystemAdminPsdName = "NewPsd4Admin";
		#endregion

		#region -- CheckErrMsg --
		/// <summary>
		/// LblNone="";
		/// </summary>
		public const string LblNone = "";
		/// <summary>
		/// MsgChangePassWordError = "口令更改失败，详细情况请查看系统日志！"; 
		/// </summary>
		public const string MsgChangePassWordError = "口令更改失败，详细情况请查看系统日志！";
		/// <summary>
		/// MsgNotUnified = "密码和校验密码不一致！"; 
		/// </summary>
		public const string MsgNotUnified = "密码和校验密码不一致！";
		/// <summary>
		/// MsgPassWordError = "用户名或密码不正确！";
		/// </summary>
		public const string MsgPassWordError =  "用户名或密码不正确！";
		/// <summary>
		/// MsgSQLERROR = "SQL语句非法！";
		/// </summary>
		public const string MsgSQLERROR =  "SQL语句非法！";
		#endregion

		#region -- CheckDataType --
		/// <summary>
		/// VldDateType = "不是合法的日期格式，正确格式：YYYY-MM-DD";
		/// </summary>
		public const string VldDateType ="不是合法的日期格式，正确格式：YYYY-MM-DD";
		/// <summary>
		/// VldDoubleType = "不是一个合法的数值";
		/// </summary>
		public const string	VldDoubleType = "不是一个合法的数值";
		/// <summary>
		/// VldIntType = "不是一个合法的整数！";
		/// </summary>
        public const string VldIntType = "不是一个合法的整数！";
		/// <summary>
		/// VldStringType = "不是一个合法的字符串！";
		/// </summary>
		public const string VldStringType = "不是一个合法的字符串！";
		#endregion

		#region -- CheckFormat --
		/// <summary>
		/// 加解密密钥
		/// </summary>
		public const string EncryKey = "<ENCRYPTION_KEY>";
		#endregion

        /// <summary>
        /// StrSystemAdminCode = "-99"	 // 超级用户
        /// </summary>
        public const string StrSystemAdminCode = "-99";
        /// <summary>
        /// IntSystemAdminCode = -99	 // 超级用户
        /// </summary>
        public const int IntSystemAdminCode = -99;
        /// <summary>
        /// StrNoUserCode = "-1"	 // 匿名用户
        /// </summary>
        public const string StrNoUserCode = "-1";
        /// <summary>
        /// IntNoUserCode = -1	 // 匿名用户
        /// </summary>
        public const int IntNoUserCode = -1;
        /// <summary>
        /// 1=1
        /// </summary>
        public const string OneEqualOne = "1=1";
        /// <summary>
        /// 1=0
        /// </summary>
        public const string OneEqualZero = "1=0";
        /// <summary>
        /// 下划线
        /// </summary>
        public const string XiaHuaXian = "_";
        /// <summary>
        /// 逗号
        /// </summary>
        public const string DouHao = ",";
        /// <summary>
        /// 英文点
        /// </summary>
        public const string Dian = ".";
    }
}
