/*
 * Holds one FlowWaitSelDealer row. The first constructor reads it by ID; the second builds it in
 * memory so SaveAdd can insert it.
 */
namespace TelleLia.WorkFlow
{
    using System.Data;

    public class WaitSelDealer
    {
        public int ID;
        public string SessionId;
        public int A0188;
        public string ExeId;
        public string FlowId;
        public string PreNodeCode;
        public string NextNodeCode;
        public string Memo;
        public string A0101List;
        public string A0188List;

        public WaitSelDealer(int ID)
        {
            string strSql = $"select * from FlowWaitSelDealer where ID={ID}";
            var thrdal = new MyHRDAL.THRDAL();
            var reader = thrdal.ExecuteReader(strSql);
            // Only the first row is read; when none matches, every field keeps its default. ID,
            // A0101List and A0188List are never filled here.
            while (reader.Read())
            {
                this.SessionId = reader["SessionId"].ToString();
                this.A0188 = int.Parse(reader["A0188"].ToString());
                this.ExeId = reader["ExeId"].ToString();
                this.FlowId = reader["FlowId"].ToString();
                this.PreNodeCode = reader["PreNodeCode"].ToString();
                this.NextNodeCode = reader["NextNodeCode"].ToString();
                this.Memo = reader["Memo"].ToString();
                break;
            }
            reader.Close();
            thrdal.Close();
        }

        public WaitSelDealer(string sessionId, int a0188, string exeId, string flowId, string preNodeCode, string nextNodeCode, string memo)
        {
            this.SessionId = sessionId;
            this.A0188 = a0188;
            this.ExeId = exeId;
            this.FlowId = flowId;
            this.PreNodeCode = preNodeCode;
            this.NextNodeCode = nextNodeCode;
            this.Memo = memo;
        }

        public int SaveAdd()
        {
            var cmd = new MyHRDAL.THRCommand("insert FlowWaitSelDealer (SessionId,A0188,ExeId,FlowId,PreNodeCode,NextNodeCode,Memo) values (@SessionId,@A0188,@ExeId,@FlowId,@PreNodeCode,@NextNodeCode,@Memo ) SELECT @@IDENTITY");
            // Null strings are stored as empty strings, so reading the row back gives "" rather
            // than null.
            cmd.Parameters.Add("@SessionId", SqlDbType.VarChar, 100).Value = this.SessionId ?? string.Empty;
            cmd.Parameters.Add("@A0188", SqlDbType.Int, 4).Value = this.A0188;
            cmd.Parameters.Add("@ExeId", SqlDbType.VarChar, 100).Value = this.ExeId ?? string.Empty;
            cmd.Parameters.Add("@FlowId", SqlDbType.VarChar, 100).Value = this.FlowId ?? string.Empty;
            cmd.Parameters.Add("@PreNodeCode", SqlDbType.VarChar, 100).Value = this.PreNodeCode ?? string.Empty;
            cmd.Parameters.Add("@NextNodeCode", SqlDbType.VarChar, 100).Value = this.NextNodeCode ?? string.Empty;
            // Size -1 makes Memo a varchar(max) parameter.
            cmd.Parameters.Add("@Memo", SqlDbType.VarChar, -1).Value = this.Memo ?? string.Empty;
            var thrdal = new MyHRDAL.THRDAL();
            // SELECT @@IDENTITY returns the new identity as a decimal, such as 57, whose text "57"
            // is parsed to 57; a null result gives -1. The id is returned but not stored in ID.
            var newId = thrdal.ExecuteScalar(cmd);
            if (newId != null)
            {
                return int.Parse(newId.ToString());
            }
            return -1;
        }
    }
}
