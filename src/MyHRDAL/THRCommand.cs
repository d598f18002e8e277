/*
 * Holds one SqlCommand, created with the object, and exposes its text and parameter collection.
 * THRDAL either runs that SqlCommand on SQL Server or builds a SQLite command from its text and
 * parameters.
 */
using System.Data.SqlClient;

namespace MyHRDAL
{
    /// <summary>
    /// 一条待执行的 SQL 及其参数，由 THRDAL 执行。
    /// </summary>
    public class THRCommand
    {
        public THRCommand()
        {
            SqlCommand = new SqlCommand();
        }

        public THRCommand(string commandText)
        {
            SqlCommand = new SqlCommand(commandText);
        }

        /// <summary>
        /// The setter is private, so CommandText and Parameters always act on the instance created
        /// by the constructor.
        /// </summary>
        public SqlCommand SqlCommand { get; private set; }

        public string CommandText
        {
            get { return SqlCommand.CommandText; }
            set { SqlCommand.CommandText = value; }
        }

        public SqlParameterCollection Parameters
        {
            get { return SqlCommand.Parameters; }
        }
    }
}
