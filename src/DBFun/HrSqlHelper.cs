using System;
using System.Data;
using TelleLia.DBFun;
using System.Data.Common;

namespace TelleLia.DBFun
{
	/// <summary>
	/// SqlHelper 的摘要说明。
	/// </summary>
	public class HrSqlHelper
	{
		/// <summary>
		/// 是否至少有一行记录
		/// </summary>
		/// <param name="SqlExp">Sql表达式</param>
		/// <returns></returns>
		public static bool HasRecord(string SqlExp)
		{
			bool Flag = false;

			MyHRDAL.THRDAL _objTHRDAL=new MyHRDAL.THRDAL();
            DbDataReader dr = _objTHRDAL.ExecuteReader(SqlExp);
			if(dr.Read())
				Flag= true;
			dr.Close();
			_objTHRDAL.Close();

			return Flag;
		}


		/// <summary>
		/// 检查标题在表中是否有冲突
		/// </summary>
		/// <param name="TableName">表名</param>
		/// <param name="CaptionField">检查字段</param>
		/// <param name="Caption">标题</param>
		/// <param name="Condition">条件子句</param>
		/// <returns></returns>
		public static bool CheckIsCaption(string TableName,string CaptionField,string Caption,string Condition)
		{	
            return HasRecord(" select " + CaptionField + " from " + TableName + " where " + Condition);
		}


		/// <summary>
		/// 执行Select语句返回一个DataSet
		/// </summary>
		/// <param name="SqlExp"></param>
		/// <returns></returns>
        public static DataSet ExecuteDataSet(string SqlExp)
        {
            MyHRDAL.THRDAL _objTHRDAL = new MyHRDAL.THRDAL();
            DataSet ds = _objTHRDAL.ExecuteWithQuery(SqlExp);
            _objTHRDAL.Close();
            return ds;
        }

        /// <summary>
        /// 立即执行指定的语句,如果成功则返回true
        /// </summary>
        public static bool ExecuteNonQuery(string Sql)
        {
            bool Flag = false;
            MyHRDAL.THRDAL _objTHRDAL = new MyHRDAL.THRDAL();
            Flag = _objTHRDAL.ExecuteNonQuery(Sql);
            _objTHRDAL.Close();
            return Flag;
        }

        /// <summary>
        /// 执行并返回影响记录集第一行第一列的结果
        /// </summary>
        /// <returns></returns>
        public static object ExecuteScalar(string SqlExp)
        {
            MyHRDAL.THRDAL _objTHRDAL = new MyHRDAL.THRDAL();
            object value = _objTHRDAL.ExecuteScalar(SqlExp);
            _objTHRDAL.Close();
            if (Convert.IsDBNull(value))
                value = null;
            return value;
        }


		/// <summary>
		/// 执行Insert,并返回所插入的记录的,自动生成的ID号
		/// </summary>
		/// <param name="Sql"></param>
		/// <returns></returns>
		public int InsertIdentify(string Sql)
		{
			return 0;
		}
		/// <summary>
		/// 执行Update
		/// </summary>
		/// <param name="Sql"></param>
		/// <returns></returns>
		public bool Update(string Sql)
		{
			return false;
		}
	}
}
