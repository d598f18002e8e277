/*
 * Field-only record of one module's metadata, as filled by WebModuleList.GetWebModule from a
 * WebModuleInfo row.
 */
namespace TelleLia.Pub
{
    public class WebModule
    {
        public string ModuleId;
        public string ModuleName;
        public string MainTable;
        public string KeyFields;
        public string AnnexFields;
        public string Enus;
        public string Zhtw;
        public string OtherLanguage;
        public string Moder;
        public string ClassId;
    }
}
