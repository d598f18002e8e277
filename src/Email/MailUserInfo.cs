/*
 * Holds mail account settings as plain get/set properties with no validation: POP3 and SMTP
 * servers, ports and credentials, local paths for new messages and attachments, and title filter
 * words. Only three fields start with a value: the delete flag is the string "0", and the ports
 * are 110 and 25. Every other string, and the filter array, start as null, and UseSsl starts
 * false.
 */
using MyHRDAL;

namespace TelleLia.Email
{
    public class MailUserInfo
    {
        private string _userID;
        private string _passWord;
        private string _pop3Server;
        private string _smtpServer;
        private string _email;
        /// <summary>
        /// Kept as a string rather than a bool; callers see "0" until it is set.
        /// </summary>
        private string _delFromServer = "0";
        private string _newMessagePath ;
        private string _attachmentFilePath ;
        private string _smtpUserEmail;
        private string _userName;
        private string _smtpUserName;
        private string _smtpPassword;
        private string _dept_Code;
        /// <summary>
        /// 110 and 25 are the standard plain POP3 and SMTP ports, and they stay as set even when
        /// UseSsl is true.
        /// </summary>
        private int _pop3Port = 110;
        private int _smtpPort = 25;
        private string _messageIDInServerList;
        private string _creUser;
        /// <summary>
        /// Null until assigned, so readers must handle a missing list.
        /// </summary>
        private string[] _mailTitleFilterWords ;
        private bool _useSsl;

        public string AttachmentFilePath
        {
            get { return _attachmentFilePath; }
            set { _attachmentFilePath = value; }
        }

        public string CreUser
        {
            get { return _creUser; }
            set { _creUser = value; }
        }

        public string DelFromServer
        {
            get { return _delFromServer; }
            set { _delFromServer = value; }
        }
     
        public string Dept_Code
        {
            get { return _dept_Code; }
            set { _dept_Code = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        public string MessageIDInServerList
        {
            get { return _messageIDInServerList; }
            set { _messageIDInServerList = value; }
        }
        public string NewMessagePath
        {
            get { return _newMessagePath; }
            set { _newMessagePath = value; }
        }

        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        public string POP3Server
        {
            get { return _pop3Server; }
            set { _pop3Server = value; }
        }

        public int POP3Port
        {
            get { return _pop3Port; }
            set { _pop3Port = value; }
        }

        public string SMTPPassword
        {
            get { return _smtpPassword; }
            set { _smtpPassword = value; }
        }

        public int SMTPPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }

        public string SMTPServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }

        public string SMTPUserEmail
        {
            get { return _smtpUserEmail; }
            set { _smtpUserEmail = value; }
        }

        public string SMTPUserName
        {
            get { return _smtpUserName; }
            set { _smtpUserName = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public bool UseSsl
        {
            get { return _useSsl; }
            set { _useSsl = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a change to an element is seen by
        /// everyone holding this object.
        /// </summary>
        public string[] MailTitleFilterWords
        {
            get { return _mailTitleFilterWords; }
            set { _mailTitleFilterWords = value; }
        }



    }
}
