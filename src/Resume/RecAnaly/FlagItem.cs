/*
 * Pairs a position in resume text with the label found there; both public fields are set by the
 * constructor.
 */
namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 简历文本中的一个标签及其位置；分析类收集这些标签，取某字段时截到其后最近的标签为止
    /// </summary>
    public class FlagItem
    {
        public int Index;

        public string Value;

        public FlagItem(int index, string value)
        {
            Index = index;
            Value = value;
        }
    }
}
