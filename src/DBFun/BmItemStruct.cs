/*
 * A code entry with its ID, caption, and EnUs, ZhTw and OtherLanguage text fields; as a struct it
 * is copied by value.
 */
namespace TelleLia.DBFun
{
    public struct  BmItemStruct
    {

        public string CodeID;
        public string CodeCaption;
        public string EnUs;
        public string ZhTw;
        public string OtherLanguage;
    }

}
