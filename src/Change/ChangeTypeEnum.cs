/*
 * Kinds of change, addition or update; there is no zero member, so default(ChangeTypeEnum) matches
 * neither.
 */
namespace TelleLia.Change
{
    public enum ChangeTypeEnum
    {
        AdditionType = 1,
        UpdatingType = 2,
    }
}
