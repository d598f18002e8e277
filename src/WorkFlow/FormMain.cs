/*
 * Reads the AfterApprove and AfterCancle values of one form code from FormMain. If no row matches,
 * both stay null.
 */
using MyHRDAL;
namespace TelleLia.WorkFlow
{
  public class FormMain
  {
    public string AfterApprove { get; set; }
    public string AfterCancle { get; set; }
    public string FormCode { get; set; }

    public FormMain(string formCode)
    {
      THRCommand cmd = new THRCommand("Select AfterApprove,AfterCancle From FormMain Where FormCode=@FormCode");
      cmd.Parameters.Add("@FormCode", System.Data.SqlDbType.VarChar, 20).Value = formCode;
      THRDAL da = new THRDAL();
      System.Data.Common.DbDataReader reader = da.ExecuteReader(cmd);
      if (reader.Read())
      {
        SetFormMainInfo(reader);
      }
      reader.Close();
      da.Close();
    }

    private void SetFormMainInfo(System.Data.Common.DbDataReader reader)
    {
      // ToString turns NULL columns into empty strings, so after loading, a NULL setting and an
      // empty one look the same.
      this.AfterApprove = reader["AfterApprove"].ToString();
      this.AfterCancle = reader["AfterCancle"].ToString();
    }

  }
}
