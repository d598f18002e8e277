namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 其他途径得到的智联招聘简历（来源 22）：版式与 zhilianResumeAnanly 相同，按它的 GetBaseInfo 分析
    /// </summary>
    public class zhilianResumeAnanlyForOther : zhilianResumeAnanly
    {
    }
}
