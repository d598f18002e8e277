/*
 * Holds one grouping field's name, its display depth and a department-display flag.
 */
using System;

namespace TelleLia.Rpt
{
  [Serializable]
    public class GroupStruct
    {
        public string FieldName = string.Empty;//FieldName的名称，如[年龄][性别]

        public int Grade = 0;//显示层数
        public bool IsDept = false;//IsDept公式的属性(层级数,是否只是部门显示模式)
    }
}
