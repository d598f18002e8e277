/*
 * Assembles the data for one e-learning course, identified by e3801, from stored procedures.
 * CourseInfo loads its own fields through ElnGetCourseInfo and its ware list through ElnGetWares.
 * It also builds a CourseCommentTitle with the grade figures for person a0188, and GetComments
 * loads the comment list on request. Each query opens its own THRDAL, reads all rows, then closes
 * the reader and the connection. CourseWare and CourseComment are plain field holders filled from
 * those readers.
 */
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace TelleLia.Eln
{
    public class CourseInfo
    {
        public string ClassName;
        public string PictureUrl;
        public string Credit;
        public string Experience;
        public string Lottery;
        public string Score;
        public List<CourseWare> Wares;
        public CourseCommentTitle CourseCommentTitle;
        public CourseInfo(int e3801, int a0188)
        {
            // The grade summary and the wares are loaded first, each on its own connection, before
            // the course fields are read.
            this.CourseCommentTitle = new CourseCommentTitle(e3801, a0188);
            Wares = GetWares(e3801);
            THRDAL thrdal = new THRDAL();
            THRCommand thrCommand = new THRCommand("EXEC ElnGetCourseInfo @e3801");
            thrCommand.Parameters.AddWithValue("@e3801", e3801);
            DbDataReader reader = thrdal.ExecuteReader(thrCommand);
            // If the procedure returns several rows, the fields end up with the last row's values;
            // if it returns none, they stay null.
            while (reader.Read())
            {
                ClassName = reader["ClassName"].ToString();
                PictureUrl = reader["PictureUrl"].ToString();
                Credit = reader["Credit"].ToString();
                Lottery = reader["Lottery"].ToString();
                Experience = reader["Experience"].ToString();
                Score = reader["Score"].ToString();
            }
            reader.Close();
            thrdal.Close();
        }
        /// <summary>
        /// Each row maps wName, wType and wPath to Name, Type and Url, in the order the procedure
        /// returns them. When there are no rows, the result is an empty list rather than null.
        /// </summary>
        private List<CourseWare> GetWares(int e3801)
        {
            List<CourseWare> wares = new List<CourseWare>();
            THRDAL thrdal = new THRDAL();
            THRCommand thrCommand = new THRCommand("EXEC ElnGetWares @e3801");
            thrCommand.Parameters.AddWithValue("@e3801", e3801);
            DbDataReader reader = thrdal.ExecuteReader(thrCommand);
            while (reader.Read())
            {
                CourseWare ware = new CourseWare();
                ware.Name = reader["wName"].ToString();
                ware.Type = reader["wType"].ToString();
                ware.Url = reader["wPath"].ToString();
                wares.Add(ware);
            }
            reader.Close();
            thrdal.Close();
            return wares;
        }
        /// <summary>
        /// The constructor does not call this, so comments are loaded only when a caller asks with
        /// a course id.
        /// </summary>
        public List<CourseComment> GetComments(int e3801)
        {
            List<CourseComment> comments = new List<CourseComment>();
            THRDAL thrdal = new THRDAL();
            THRCommand thrCommand = new THRCommand("EXEC ElnGetComments @e3801");
            thrCommand.Parameters.AddWithValue("@e3801", e3801);
            DbDataReader reader = thrdal.ExecuteReader(thrCommand);
            while (reader.Read())
            {
                CourseComment comment = new CourseComment();
                comment.A0101 = reader["A0101"].ToString();
                comment.Comment = reader["Comment"].ToString();
                // Grade and Optime must not be null in the result, because Convert.ToInt32 and
                // Convert.ToDateTime throw on DBNull.
                comment.Grade = Convert.ToInt32(reader["Grade"]);
                comment.Optime = Convert.ToDateTime(reader["Optime"]);
                comments.Add(comment);
            }
            reader.Close();
            thrdal.Close();
            return comments;
        }
    }

    public class CourseWare
    {
        public string Name;
        public string Type;
        public string Url;

        public CourseWare()
        {
        }

        public CourseWare(int e3801)
        {
        }
    }

    public class CourseCommentTitle
    {
        /// <summary>
        /// MyGrade keeps its default of 0 when the person has no grade row for the course.
        /// </summary>
        public int MyGrade;
        public int AverageGrade;
        public int CountGrade;

        public CourseCommentTitle(int e3801)
        {
        }

        // 根据课程编号和人员编号获取课程评分
        public CourseCommentTitle(int e3801, int a0188)
        {
            // Both counters start at 0, so a course with no grades, or with a null average,
            // reports 0.
            AverageGrade = 0;
            CountGrade = 0;
            // 取自己的分数
            THRDAL thrdal = new THRDAL();
            THRCommand thrCommand = new THRCommand("EXEC ElnGetMygrade @e3801,@a0188");
            thrCommand.Parameters.AddWithValue("@e3801", e3801);
            thrCommand.Parameters.AddWithValue("@a0188", a0188);
            DbDataReader reader = thrdal.ExecuteReader(thrCommand);
            // If several rows come back, MyGrade holds the grade from the last row.
            while (reader.Read())
            {
                MyGrade = Convert.ToInt32(reader["grade"]);
            }
            reader.Close();
            thrdal.Close();

            // 获取平均分和评分次数
            THRDAL thrdal1 = new THRDAL();
            THRCommand thrCommand1 = new THRCommand("EXEC ElnGetGrades @e3801");
            thrCommand1.Parameters.AddWithValue("@e3801", e3801);
            DbDataReader reader1 = thrdal1.ExecuteReader(thrCommand1);
            while (reader1.Read())
            {
                if (reader1["CommentAverage"] != DBNull.Value)
                {
                    // If the average comes back as a fraction, Convert.ToInt32 rounds it to the
                    // nearest integer, with halves going to the even value: 3.5 becomes 4 and 2.5
                    // becomes 2.
                    AverageGrade = Convert.ToInt32(reader1["CommentAverage"]);
                }
                if (reader1["CommentAverage"] != DBNull.Value)
                {
                    CountGrade = Convert.ToInt32(reader1["CommentCount"]);
                }
            }
            reader1.Close();
            thrdal1.Close();
        }
    }

    public class CourseComment
    {
        /// <summary>
        /// Filled by GetComments from the A0101, Grade, Comment and Optime columns of
        /// ElnGetComments.
        /// </summary>
        public string A0101;
        public int Grade;
        public string Comment;
        public DateTime Optime;

        public CourseComment()
        {
        }

        public CourseComment(int e3801)
        {
        }
    }
}
