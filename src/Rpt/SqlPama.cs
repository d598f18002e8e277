/*
 * Describes one report query parameter and converts it to and from a single semicolon-separated
 * string. ParamToString and StringToParam use the same field order, so a string written by one
 * reads back through the other.
 */
namespace TelleLia.Rpt
{
    /* Summay description for SqlPama.
     * 用于动态构造报表查询界面时对sql语句中的参数进行描述，与链接表一起使用
     * 定义的参数顺序必须为 参数名 描述 类型 链接表 固定值依次定义
     */
    /// <summary>
    /// SqlPama 
    /// </summary>
    [System.Serializable()]
    public class SqlPama
    {
        private string _ParamName = string.Empty;   //变量名称
        public string ParamName
        {
            get { return _ParamName; }
            set { _ParamName = value; }
        }
        public string ParamDesc = string.Empty;     //变量名称的中文描述
        public string ParamLookUp = string.Empty;   //参数的LookUp字段名
        public string ParamType = string.Empty;     //变量类型
        public string ParamValue = string.Empty;    //变量默认值
        public string EditFormat = string.Empty;
        public string MultiSel = "0";             //多选
        public int ColNull = 1;                   //参数是否可为空，默认可为null
        public string PopupWindow = "0";            //参数在下钻报表时是否以新界面打开， 0表示当前窗体 1 表示新窗体
        public string ParamEnName = string.Empty;   //英文描述
        public string DisplayFormat = string.Empty; //参数显示格式(datetime)

        public string ParamToString()
        {
            // Eleven fields in fixed positions; a value that contains ';' splits into extra parts
            // on reading and shifts every later field.
            return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}", _ParamName, this.ParamDesc, this.ParamType, this.ParamLookUp,
                this.ParamValue, this.EditFormat, this.MultiSel, this.ColNull, this.PopupWindow, this.ParamEnName, this.DisplayFormat);
        }
        public static SqlPama StringToParam(string strParam)
        {
            SqlPama pama = new SqlPama();
            // Positions 0 to 4 are read unconditionally, so input with fewer than five parts
            // throws IndexOutOfRangeException, and later positions keep their defaults when
            // absent: "Amt;Amount;int;;0" splits into five parts, leaving EditFormat empty,
            // MultiSel "0" and ColNull 1.
            string[] p = strParam.Split(char.Parse(";"));
            int res;
            int count = p.Length;
            pama._ParamName = p[0]; pama.ParamDesc = p[1]; pama.ParamType = p[2]; pama.ParamLookUp = p[3];
            pama.ParamValue = p[4];
            if (count > 5) pama.EditFormat = p[5];
            if (count > 6) pama.MultiSel = p[6];
            // A non-numeric ColNull falls back to 1, the same as the default.
            if (count > 7) pama.ColNull = int.TryParse(p[7], out res) ? res : 1;
            if (count > 8) pama.PopupWindow = p[8];
            if (count > 9) pama.ParamEnName = p[9];
            if (count > 10) pama.DisplayFormat = p[10];
            return pama;
        }
    }
}
