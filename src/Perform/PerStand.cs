/*
 * Loads one grade row from h15 by its BM0000 code in the constructor, keeping its id, name,
 * maximum and minimum. GetGradeType queries H12 by the same code each time it is read, and OnGrade
 * and EnumToInt both derive from that lookup. ExecuteSql judges success by the DAL's LastException
 * instead of the value it returns.
 */
using System;
using System.Data.Common;
using MyHRDAL;


namespace TelleLia.Perform
{
	/// <summary>
	/// PerStand 描述标准管理业务的业务逻辑处理类
	/// </summary>
	public class PerStand
	{
		//描述标准编码
		private string _gradeCode;

		//描述标准ID
		private int _gradeId;

		//描述标准上限
		private float _gradeMax;

		//描述标准下限
		private float _gradeMin;

		//描述标准名称
		private string _gradeName;

		public PerStand()
		{
			_gradeCode="";
			_gradeName="";
			_gradeId=0;
			_gradeCode="";
			_gradeName="";
			_gradeMax=0;
			_gradeMin=0;
		}

		public PerStand(string gradeCode)
		{
			_gradeCode="";
			_gradeName="";

		    // When no row is found or the DAL reports an exception, the id, name and bounds are
		    // zeroed but the requested code is kept. The (int) cast requires the id column to come
		    // back as an int.
		    string sql=" select id,BM0000,GradeName,GradeMax,GradeMin from h15 where bm0000='"+SqlText(gradeCode)+"'";
            THRDAL thdal=new THRDAL();

			DbDataReader dataReader = thdal.ExecuteReader(sql);
			if(dataReader.Read())
			{
				if(thdal.LastException == null)
				{
					this._gradeId = (int)dataReader["id"];
					this._gradeCode=gradeCode;
					this._gradeName=dataReader["GradeName"].ToString();
					this._gradeMax=float.Parse(dataReader["GradeMax"].ToString());
					this._gradeMin=float.Parse(dataReader["GradeMin"].ToString());
				}
				else
				{
					// 加载出错
					this._gradeId=0;
					this._gradeCode=gradeCode;
					this._gradeName="";
					this._gradeMax=0;
					this._gradeMin=0;
				}
			}
			else
			{
				this._gradeId=0;
				this._gradeCode=gradeCode;
				this._gradeName="";
				this._gradeMax=0;
				this._gradeMin=0;
			}
			dataReader.Close();
			
			thdal.Close();
			
		}

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		public PerStandEnum GetGradeType
		{
			get
			{
				// A trimmed GradeType of "01" gives text, any other value gives grade, and no H12
				// row gives error. Each read queries the database again.
				PerStandEnum result = PerStandEnum.grade;
				string strSql="select GradeType from H12 where BM0000='"+SqlText(this._gradeCode)+"'";
				THRDAL tDAL=new THRDAL();
				DbDataReader dr=tDAL.ExecuteReader(strSql);
				if(dr.Read())
				{
					string ss=dr.GetString(0);
					ss=ss.Trim();
					if(ss=="01")
						result=PerStandEnum.text;
					else
						result=PerStandEnum.grade;
				}
				else
				{
					result=PerStandEnum.error;
				}
				dr.Close();
				tDAL.Close();
				return result;
			}
		}

		public bool OnGrade
		{
			get{return this.GetGradeType==PerStandEnum.grade;}
		}

		public int EnumToInt(PerStandEnum gm)
		{
		
			// text maps to 1, grade to 2, error to 3, and any other value also to 3.
			switch(gm)
			{
			case PerStandEnum.text:
				return 1;
			case PerStandEnum.grade:
				return 2;
			case PerStandEnum.error:
				return 3;
			}
			return 3;
		}

		public bool ExecuteSql(string strSql)
		{
			// Returns false when the DAL recorded an exception during the statement, and true
			// otherwise.
			THRDAL tDAL=new THRDAL();
			tDAL.ExecuteNonQuery(strSql);			
			if(tDAL.LastException!=null)
			{
				tDAL.Close();
				return false;
			}
			tDAL.Close();
			return true;


		}

	}
}
