/*
 * Models one comparison operator for building query conditions. Setting OperatorType fills a
 * Chinese caption and the SQL signal text, and the list methods return cumulative operator sets
 * chosen by group or by column data type. Caption and Signal are read-only views of the state that
 * setter writes.
 */
using System;

namespace TelleLia.DBFun
{
	[Serializable]
	public class Operator
	{
		public Operator()
		{
        }

		public Operator(OperationType OperatorType)
		{
			this.OperatorType = OperatorType;
		}
		
		/// <summary>
		/// Builds the list cumulatively. Equal always comes first, LogicalGroup stops there, and
		/// BasicGroup adds NotEqual. NumericGroup further adds the four ordering operators, and any
		/// other group, such as CharGroup, also adds the three like matches, nine in all. Between
		/// and SelectIn are never returned.
		/// </summary>
		public OperatorList GetOperatorsByType(OperationTypeEnum OperatorGroup)
		{
			OperatorList retList = new OperatorList();
			retList.Add(new Operator(OperationType.Equal));
			if(OperatorGroup!=OperationTypeEnum.LogicalGroup)
			{
				retList.Add(new Operator(OperationType.NotEqual));
				if(OperatorGroup==OperationTypeEnum.BasicGroup)
					return retList;

				retList.Add(new Operator(OperationType.LessThan));
				retList.Add(new Operator(OperationType.MoreThan));
				retList.Add(new Operator(OperationType.NotLessThan));
				retList.Add(new Operator(OperationType.NotMoreThan));
				if(OperatorGroup==OperationTypeEnum.NumericGroup)
					return retList;

				retList.Add(new Operator(OperationType.AllMatch));
				retList.Add(new Operator(OperationType.LeftMatch));
				retList.Add(new Operator(OperationType.RightMatch));
			}

			return retList;
		}

		public OperatorList GetOperatorsByDataType(String DataType, String EditFormat)
		{
			OperationTypeEnum oprGroup = OperationTypeEnum.BasicGroup;

			// Character types get the like operators through CharGroup; every other type gets
			// NumericGroup.
			if(TelleLia.DBFun.DataType.IsChar(DataType))
				oprGroup = OperationTypeEnum.CharGroup;
			else
				oprGroup = OperationTypeEnum.NumericGroup;

			return GetOperatorsByType(oprGroup);
		}

		private OperationType _operatorType;
		public OperationType OperatorType 
		{ 
			get{ return _operatorType; }
			set
			{
				// Each listed type sets both Caption and Signal. The three match types all map to
				// " like ", so the wildcard placement must be built into the compared value. A
				// type not listed keeps the previous caption and signal.
				_operatorType = value;
				switch(_operatorType)
				{
					case OperationType.Equal:
						_sCaption = "等于";
						_sSignal = " = ";
						break;

					case OperationType.NotEqual:
						_sCaption = "不等于";
						_sSignal = " != ";
						break;

					case OperationType.MoreThan:
						_sCaption = "大于";
						_sSignal = " > ";
						break;

					case OperationType.LessThan:
						_sCaption = "小于";
						_sSignal = " < ";
						break;

					case OperationType.NotMoreThan:
						_sCaption = "小于等于";
						_sSignal = " <= ";
						break;

					case OperationType.NotLessThan:
						_sCaption = "大于等于";
						_sSignal = " >= ";
						break;

					case OperationType.LeftMatch:
						_sCaption = "左匹配";
						_sSignal = " like ";
						break;

					case OperationType.RightMatch:
						_sCaption = "右匹配";
						_sSignal = " like ";
						break;

					case OperationType.AllMatch:
						_sCaption = "匹配";
						_sSignal = " like ";
						break;

					case OperationType.Between:
						_sCaption = "介于";
						_sSignal = " between ";
						break;

					case OperationType.SelectIn:
						_sCaption = "属于";
						_sSignal = " in ";
						break;

				}
			}
        }

		/// <summary>
		/// Written only by the OperatorType setter; it stays null until a listed type is assigned.
		/// </summary>
		private String _sCaption;
		public String Caption
		{
			get{ return _sCaption; }
        }

		private String _sSignal;
		public String Signal
		{
			get{ return _sSignal; }
        }

    }
}
