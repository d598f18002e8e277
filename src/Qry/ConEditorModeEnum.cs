/*
 * Editor modes; ConditionEdit at 0 is the default and FieldUpdate is 1.
 */
namespace TelleLia.Qry
{
    public enum ConEditorModeEnum
    {
        ConditionEdit = 0,
        FieldUpdate = 1
    }
}
