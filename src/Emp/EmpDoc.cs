/*
 * Stores and fetches employee attachments in a table whose table, key column and owner column
 * names can be configured; they default to RYDocuments, RecordID and A0188. Every statement is
 * built by concatenating those names with the values. Save inserts or updates a row and, for a new
 * row, reads the key back. GetFileById loads the file bytes from DFile or, for HDocuments rows
 * with a Url1 and a matching project tag, downloads the file into a local folder through Download
 * and GetHttpLength and then reads it from disk.
 */
using TelleLia.DBFun;
using System;
using System.Data.SqlClient;
using System.Net;
using MyHRDAL;
using System.Data.Common;
using TelleLia.Pub;

namespace TelleLia.Emp 
{
    /// <summary>
    /// 人员附件
    /// </summary>
    public class EmpDoc
    {
        /// <summary>
        /// 文件流
        /// </summary>
        private byte[] _fileStream;
        /// <summary>
        /// 文件ID
        /// </summary>
        private int _iDocumentID;
        /// <summary>
        /// 个人ID
        /// </summary>
        private int _iEmployeeID;
        /// <summary>
        /// 标题
        /// </summary>
        private string _sCaption;
        /// <summary>
        /// 文件名
        /// </summary>
        private string _sFileName;
        /// <summary>
        /// 关键字段名
        /// </summary>
        private string _sKeyFieldName;
        /// <summary>
        /// 所有者字段名
        /// </summary>
        private string _sOwnerFieldName;
        /// <summary>
        /// 表名
        /// </summary>
        private string _sTableName;

        /// <summary>
        /// 构造函数，使用缺省参数值初始化一个对象
        /// </summary>
        public EmpDoc()
        {
            this._sTableName = "RYDocuments";
            this._sKeyFieldName = "RecordID";
            this._sOwnerFieldName = "A0188";
        }

        /// <summary>
        /// 构造函数，使用指定的名称初始化一个对象
        /// </summary>
        /// <param name="TableName">数据库表名</param>
        /// <param name="KeyFieldName">关键字段名</param>
        /// <param name="OwnerFieldName">所有者字段名</param>
        public EmpDoc(string TableName, string KeyFieldName, string OwnerFieldName)
        {
            // The defaults are assigned first and then overwritten through the properties, so
            // every argument replaces its default, null included.
            this._sTableName = "RYDocuments";
            this._sKeyFieldName = "RecordID";
            this._sOwnerFieldName = "A0188";
            this.TableName = TableName;
            this.KeyFieldName = KeyFieldName;
            this.OwnerFieldName = OwnerFieldName;
        }

        /// <summary>
        /// 判断标题是否重复
        /// </summary>
        /// <param name="Caption">标题</param>
        /// <param name="EmployeeID">个人ID</param>
        /// <param name="DocumentID">被修改的相应附件ID</param>
        /// <returns>标题重复返回真，否则返回假</returns>
        public bool IsSameCaption(string Caption, int EmployeeID, int DocumentID)
        {
            bool bOk = false;
            string sSql;
            //构造sql语句检查同一个人的附属材料中是否有相同标题,如果是修改的话，要除掉自己
            sSql = " select top 1 " + this.OwnerFieldName + " from " + this.TableName + " where DName like '" + CommonFun.Soften4Sql(Caption) + "' and " + this.OwnerFieldName + " = " + EmployeeID + " and " + this.KeyFieldName + " <> " + DocumentID;
            THRDAL dataLayer = new THRDAL();
            DbDataReader dataReader = dataLayer.ExecuteReader(sSql);
            if (dataReader.Read())
            {
                bOk = true;
            }
            dataReader.Close();
            dataLayer.Close();
            return bOk;
        }

        /// <summary>
        /// 删除一个或多个附件
        /// </summary>
        /// <param name="idList">要删除的附件的ID列表</param>
        public bool DropDoc(string idList)
        {
            THRDAL thrdal = new THRDAL();

            // idList is a comma-separated key list; for example "3, 7" becomes "3,7" through
            // ToIdList. A part that is not an integer throws before any SQL runs, and the result
            // is whatever ExecuteNonQuery reports.
            string strSql = " delete from " + this.TableName + " where " + this.KeyFieldName + " in (" + ToIdList(idList) + ")";

            return thrdal.ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// Parses each trimmed comma-separated part as an int and joins them again, so " 12,05 "
        /// gives "12,5". An empty input, an empty part such as a trailing comma, or a value beyond
        /// the int range throws.
        /// </summary>
        private static string ToIdList(string idList)
        {
            string[] parts = idList.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// 根据指定的个人ID获取该人的附件列表
        /// </summary>
        /// <param name="EmployeeID">个人ID</param>
        /// <returns>返回指定ID的个人的附件信息组成的附件列表</returns>
        public EmpDocList GetDocList(int EmployeeID)
        {
            EmpDocList rcList = new EmpDocList();
            THRDAL thrdal = new THRDAL();
            string sqlstr = "select " + this.KeyFieldName + ", " + this.OwnerFieldName + ",DName from " + this.TableName + " where " + this.OwnerFieldName + "=" + EmployeeID;
            DbDataReader dataReader = thrdal.ExecuteReader(sqlstr);
            while (dataReader.Read())
            {
                // Each row becomes an EmpDoc built by the default constructor, so the items carry
                // the default table and field names rather than this instance's. Only EmployeeID,
                // DocumentID and Caption are filled, and the casts expect int key and owner
                // columns and a non-null DName.
                var rcItem = new EmpDoc()
                { 
                    EmployeeID = (int)dataReader[this.OwnerFieldName],
                    DocumentID = (int)dataReader[this.KeyFieldName], 
                    Caption = (string)dataReader["DName"]
                };
                rcList.Add(rcItem);
            }
            dataReader.Close();
            thrdal.Close();
            return rcList;
        }

        /// <summary>
        /// 根据指定的附件ID获取相应的附件,如果该附件存在，属性FileStream被赋值
        /// </summary>
        public bool GetFileById(int RecordID, string AttachDirectory, string SpecialProjectTag)
        {
            // Returns false when no row matches, when DFile is null in the plain branch, or when
            // the download fails; on success FileStream and FileName are set.
            bool bResult = false;
            string sqlstr = "";
            THRDAL thrdal = new THRDAL();
            // Only HDocuments rows can point to an external file through Url1; every other table
            // is read from DFile alone.
            if (this.TableName == "HDocuments")//任免表
            {
                sqlstr = "select DFile,DFileName,isnull(Url1,'') Url1 from " + this.TableName + " where " + this.KeyFieldName + " =" + RecordID + "";
                DbDataReader dataReader = thrdal.ExecuteReader(sqlstr);
                if (dataReader.Read())
                {
                    // Stored bytes are used only when Url1 is empty. A row with both DFile and a
                    // non-empty Url1 falls through to the URL branch, and if SpecialProjectTag
                    // does not match there, the result stays false.
                    if (!(dataReader["DFile"] is DBNull) && dataReader["Url1"].ToString() == "")
                    {
                        bResult = true;
                        FileStream = (byte[])dataReader["DFile"];
                        FileName = (string)dataReader["DFileName"];
                    }
                    else if (dataReader["Url1"].ToString() != "" && SpecialProjectTag == "QUARANEX")
                    {
                        bResult = true;
                        // FileName is set before the download, so it changes even if the download
                        // then fails.
                        FileName = (string)dataReader["DFileName"];
                        // Downloads go into a per-month folder under AttachDirectory, which needs
                        // its trailing separator: C:\Att\ gives C:\Att\Url\<yyyyMM>\ followed by
                        // the DFileName value.
                        string Filepath = AttachDirectory + "Url\\" + DateTime.Now.ToString("yyyyMM") + "\\";
                        if (!System.IO.Directory.Exists(Filepath))
                        {
                            System.IO.Directory.CreateDirectory(Filepath);
                        }
                        Filepath = Filepath + dataReader["DFileName"];
                        //下载
                        bResult = Download(dataReader["Url1"].ToString(), Filepath);
                        if (bResult)
                        {
                            //读文件
                            System.IO.FileStream ioFStream = new System.IO.FileStream(Filepath,
                            System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                            // The whole local file is read back into FileStream, including any
                            // part kept from an earlier interrupted download that Download
                            // resumed.
                            FileStream = new byte[ioFStream.Length];
                            ioFStream.Read(FileStream, 0, FileStream.Length);
                            ioFStream.Close();
                        }
                    }
                }
                dataReader.Close();
                thrdal.Close();
            }
            else
            {
                sqlstr = "select DFile,DFileName from " + this.TableName + " where " + this.KeyFieldName + " =" + RecordID;
                DbDataReader dataReader = thrdal.ExecuteReader(sqlstr);
                if (dataReader.Read() && !(dataReader["DFile"] is DBNull))
                {
                    bResult = true;
                    FileStream = (byte[])dataReader["DFile"];
                    FileName = (string)dataReader["DFileName"];
                }
                dataReader.Close();
                thrdal.Close();
            }
            return bResult;
        }

        /// <summary>
        /// 保存一个附件
        /// </summary>
        /// <returns>保存成功返回true,否则返回false</returns>
        public bool Save()
        {
            THRDAL thrdal = new THRDAL();

            // DocumentID 0 means a new row, and the insert writes owner, caption, bytes and file
            // name. Any other DocumentID updates the caption, file name and bytes of that key but
            // never the owner column.
            string strSql = (this.DocumentID == 0) ? ("insert into " + this.TableName + " (" + this.OwnerFieldName + ", DName, DFile, DFileName) values("
                + this.EmployeeID + ",'" + CommonFun.Soften4Sql(this.Caption) + "', @file, '" + CommonFun.Soften4Sql(this.FileName) + "')") :
            (" update " + this.TableName + " set DName='" + CommonFun.Soften4Sql(this.Caption) + "', DFileName ='" + CommonFun.Soften4Sql(FileName) + "',DFile = @file where " + this.KeyFieldName + "= " + this.DocumentID);
            SqlCommand objCmd = new SqlCommand(strSql);

            // The file bytes always go through the @file Image parameter, while the other values
            // are concatenated after CommonFun.Soften4Sql.
            objCmd.Parameters.Add("@file", System.Data.SqlDbType.Image).Value = this.FileStream;
            bool result = thrdal.ExecuteNonQuery(objCmd);
            //如果没有附件ID，说明上面执行的是添加操作，那么得到最新纪录的ID重新赋值给附件ID
            if (this.DocumentID == 0 && result)
            {
                //取RecordID为最大的
                strSql = " select max(" + this.KeyFieldName + ") from " + this.TableName + " where " + this.OwnerFieldName + " = " + this.EmployeeID + " and DName = '" + CommonFun.Soften4Sql(this.Caption) + "' ";
                // The new key is the largest key among this owner's rows with the same caption.
                // The lookup runs only after a successful insert, and the scalar is cast to int.
                this.DocumentID = (int)thrdal.ExecuteScalar(strSql);
            }
            thrdal.Close();
            return result;
        }

        /// <summary>
        /// Copies url into localfile, resuming from the length of an existing local file with an
        /// HTTP Range request. It returns false for the not-found size or for any exception during
        /// the transfer. When the local file is already at least as long as the remote length, it
        /// returns true only if the two lengths are equal and positive.
        /// </summary>
        private bool Download(string url, string localfile)
        {
            bool flag = false;
            //设置起点的字节
            long startPosition = 0;

            //创建一个文件流(文件流指向本地文件localfile)
            System.IO.FileStream writeStream;

            //得到将要下载的文件的总大小
            long newLength = GetHttpLength(url);
            if (newLength == 745)   /*该文件在服务器不存在时返回的大小*/
            {
                return false;
            }
            //判断要下载的文件是否存在
            if (System.IO.File.Exists(localfile))
            {
                //文件存在则打开要下载的文件
                writeStream = new System.IO.FileStream(localfile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                //获取已经下载的文件大小
                startPosition = writeStream.Length;
                // Example: with a remote length of 1000, a local file of 1000 bytes gives true
                // without a request and one of 1200 gives false. A remote length of 0 or -1 with
                // an existing file also ends here and returns false.
                if (startPosition >= newLength)
                {
                    writeStream.Close();
                    return newLength > 0 && startPosition == newLength;
                }
                else
                {
                    //把流的指针指向文件末尾
                    writeStream.Seek(startPosition, System.IO.SeekOrigin.Current);
                }
            }
            else//文件不存在则创建一个新文件
            {
                // A missing local file starts a full download even when the remote length is
                // unknown (0 or -1), since that check applies only to an existing file.
                writeStream = new System.IO.FileStream(localfile, System.IO.FileMode.Create);
                startPosition = 0;
            }

            try
            {
                //打开网络连接
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
                if (startPosition > 0)
                {

                    // The offset is narrowed to int for AddRange, which asks the server for the
                    // bytes from that offset to the end.
                    myRequest.AddRange((int)startPosition);	//设置Range值,断点续传
                }
                //向服务器请求,获得服务器的回应数据流
                System.IO.Stream readStream = myRequest.GetResponse().GetResponseStream();

                // Copies the response in 512-byte chunks, appended after any existing bytes, until
                // Read returns 0.
                byte[] btArray = new byte[512];
                int contentSize = readStream.Read(btArray, 0, btArray.Length);
                long currPostion = startPosition;

                while (contentSize > 0)
                {
                    currPostion += contentSize;


                    writeStream.Write(btArray, 0, contentSize);
                    contentSize = readStream.Read(btArray, 0, btArray.Length);

                }
                //关闭流
                writeStream.Close();
                readStream.Close();
                flag = true;
            }
            catch (System.Exception)
            {
                // On any failure, such as a request or network error, the local file is closed but
                // kept, so a later call resumes from its length.
                writeStream.Close();
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Sends a GET only to read ContentLength. It returns 0 for a non-OK status or any
        /// exception, and ContentLength may itself be -1 when the server sends no length.
        /// </summary>
        private static long GetHttpLength(string url)
        {
            long length = 0;
            try
            {
                HttpWebRequest myrq = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse myrp = (HttpWebResponse)myrq.GetResponse();
                if (myrp.StatusCode == HttpStatusCode.OK)
                {
                    length = myrp.ContentLength;
                }
                myrp.Close();
                return length;
            }
            catch (System.Exception)
            {
                return length;
            }
        }

        /// <summary>
        /// 附件标题
        /// </summary>
        public string Caption
        {
            set { this._sCaption = value; }
            get { return this._sCaption; }
        }
        /// <summary>
        /// 附件Id
        /// </summary>
        public int DocumentID
        {
            set { this._iDocumentID = value; }
            get { return this._iDocumentID; }
        }
        /// <summary>
        /// 个人ＩＤ
        /// </summary>
        public int EmployeeID
        {
            set { this._iEmployeeID = value; }
            get { return this._iEmployeeID; }
        }
        /// <summary>
        /// 附件文件的文件名
        /// </summary>
        public string FileName
        {
            set { this._sFileName = value; }
            get { return this._sFileName; }
        }
        /// <summary>
        /// 附件文件的文件流
        /// </summary>
        public byte[] FileStream
        {
            set { this._fileStream = value; }
            get { return this._fileStream; }
        }
        /// <summary>
        /// 关键字段名
        /// </summary>
        public string KeyFieldName
        {
            // KeyFieldName, OwnerFieldName and TableName are spliced into every statement of this
            // class, so changing them redirects all reads and writes.
            set { this._sKeyFieldName = value; }
            get { return this._sKeyFieldName; }
        }
        /// <summary>
        /// 所有者字段名
        /// </summary>
        public string OwnerFieldName
        {
            set { this._sOwnerFieldName = value; }
            get { return this._sOwnerFieldName; }
        }
        /// <summary>
        /// 附件对应的数据库表名
        /// </summary>
        public string TableName
        {
            set { this._sTableName = value; }
            get { return this._sTableName; }
        }
    }
}
