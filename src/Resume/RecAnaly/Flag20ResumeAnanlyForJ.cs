namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 日文履歴書（来源 26）：wwwpelvavelcom 就是按 氏名/性別/現住所〒/学歴/自己ＰＲ 等标签分析履歴書的类，这里是它的另一个名字
    /// </summary>
    public class Flag20ResumeAnanlyForJ : wwwpelvavelcom
    {
    }
}
