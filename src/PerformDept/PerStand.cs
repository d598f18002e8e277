/*
 * Represents one grade standard read from h15Dept by its BM0000 code. It looks up the same code's
 * GradeType in H12Dept to tell text standards from graded ones. The string constructor fills the
 * fields with one query, while GetGradeType and OnGrade run a new query on every access.
 * ExecuteSql runs any statement and reports failure through the data layer's LastException.
 */
using System;
using System.Text;
using System.Data;

namespace TelleLia.PerformDept
{
    public enum PerStandEnum
    { 
        text, grade, error
    };
 
    public  class PerStand
    {
        private int _gradeId;
        private string _gradeCode;
        private string _gradeName;
        private float _gradeMax;
        private float _gradeMin;

        public PerStand()
        {
            this._gradeCode = "";
            this._gradeName = "";
            this._gradeId = 0;
            this._gradeCode = "";
            this._gradeName = "";
            this._gradeMax = 0;
            this._gradeMin = 0;
        }

        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据标准编码返回一个标准类
        /// </summary>
        /// <param name="gradeCode">标准编码</param>
        public PerStand(string gradeCode)
        {
            this._gradeCode = "";
            this._gradeName = "";
            string sql = " select id,BM0000,GradeName,GradeMax,GradeMin from h15Dept where bm0000='" + SqlText(gradeCode) + "'";
            MyHRDAL.THRDAL dal=new MyHRDAL.THRDAL();
            System.Data.Common.DbDataReader reader=dal.ExecuteReader(sql);
            // When no row is found or the data layer holds an exception, the code is kept and the
            // id, name and limits are set to zero or empty.
            if(reader.Read())
            {
                if (dal.LastException  ==null)
                {
                    // The id column must hold an int for this cast; a null GradeMax or GradeMin
                    // reads as an empty string and makes float.Parse throw.
                    this._gradeId = (int)reader["id"];
                    this._gradeCode = gradeCode;
                    this._gradeName = reader["GradeName"].ToString();
                    this._gradeMax = float.Parse(reader["GradeMax"].ToString());
                    this._gradeMin = float.Parse(reader["GradeMin"].ToString());
                }
                else
                {
                    this._gradeId = 0;
                    this._gradeCode = gradeCode;
                    this._gradeName = "";
                    this._gradeMax = 0;
                    this._gradeMin = 0;
                }
            }//初始化参数
            else
            {
                this._gradeId = 0;
                this._gradeCode = gradeCode;
                this._gradeName = "";
                this._gradeMax = 0;
                this._gradeMin = 0;
            }
            reader.Close();
            dal.Close();
        }
 
        /// <summary>
        /// 枚举量和整形数字之间的转换
        /// </summary>
        /// <param name="gm"></param>
        /// <returns></returns>
        public int EnumToInt( PerStandEnum gm)
        {
            // text gives 1, grade 2 and error 3; a value outside the enum also gives 3.
            switch (gm)
            {
                case PerStandEnum.text:
                    return 1;
                case PerStandEnum.grade:
                    return 2;
                case PerStandEnum.error:
                    return 3;
            }
            return 3;//默认返回错误
        }

        /// <summary>
        /// 执行单条Sql语句
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns>是否正确执行</returns>
        public bool ExecuteSql(string strSql)
        {
            MyHRDAL.THRDAL dal = new MyHRDAL.THRDAL();
            // Success is judged by LastException, not by the value ExecuteNonQuery returns.
            dal.ExecuteNonQuery(strSql);
            if (dal.LastException  != null)
            { dal.Close();  return  false ; }
            dal.Close();
            return true;
        }

        public PerStandEnum GetGradeType
        {
            get
            {
                // Defaults to grade: no H12Dept row gives error, a trimmed GradeType of "01" gives
                // text, and any other value stays grade.
                PerStandEnum myGradeType = PerStandEnum.grade;
                string strSql = "select GradeType from H12Dept where BM0000='" + SqlText(_gradeCode) + "'";
                MyHRDAL.THRDAL dal = new MyHRDAL.THRDAL();
                System.Data.Common.DbDataReader reader= dal.ExecuteReader(strSql);
                if (!reader.Read())
                {
                    myGradeType = PerStandEnum.error;//读取标准类型失败
                }
                else if (reader.GetString(0).Trim () == "01") { myGradeType = PerStandEnum.text; }
                reader.Close();
                dal.Close(); 
                return myGradeType;   
            }
        }

        /// <summary>
        /// 如果该标准为等级标准则返回真
        /// </summary>
        public bool OnGrade
        {
            get
            {
                // Each read calls GetGradeType and so runs a fresh query; an unknown code gives
                // error and therefore false.
                return (GetGradeType ==PerStandEnum.grade);
            }           
        }
    }
}
