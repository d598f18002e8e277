/*
 * Holds one text in zh_cn, en_us and zh_tw fields; as a struct it is copied by value.
 */
namespace TelleLia.Pub
{
    public struct WebLangStruct
    {
        public string zh_cn;
        public string en_us;
        public string zh_tw;
    }
}
