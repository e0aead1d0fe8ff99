/*
 * Tells frmConfigConectorSub whether it adds an engine or edits one.
 */
namespace ConfigConectorWebApi.Enums
{
    public enum EnumTypeAction
    {
        Insert,
        Edit
    }
}
