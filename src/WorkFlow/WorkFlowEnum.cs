namespace TelleLia.WorkFlow
{
    /// <summary>
    /// 流程记录(FlowExeMain/FlowOnApprove/FlowWaitSelDealer)的DataState
    /// </summary>
    public enum DataStateEnum
    {
        /// <summary>做了更改，需保存</summary>
        Changed = 0,
        /// <summary>数据库已经反映状态,未做更改</summary>
        Real = 1,
        NotChange = 1,
        /// <summary>需从数据库删除(已处理过的待选审批人)</summary>
        NeedDelete = 2
    }

    /// <summary>
    /// 新建记录的DataState
    /// </summary>
    public enum DataStateType
    {
        /// <summary>新建，尚未保存</summary>
        Initial = 0
    }

    /// <summary>
    /// 节点的是/否整数开关(如MApprove会签)
    /// </summary>
    public enum YesOrNo
    {
        Yes = 1
    }

    /// <summary>
    /// FlowAction.ConditionType：0为对主表的SQL条件，其它为整句SQL
    /// </summary>
    public enum ConditionType
    {
        SQL = 0
    }

    /// <summary>
    /// 流程操作的结果
    /// </summary>
    public enum WorkFlowResult
    {
        /// <summary>程序异常</summary>
        OpError = -2,
        /// <summary>流程结束</summary>
        FlowOver = 1
    }
}
