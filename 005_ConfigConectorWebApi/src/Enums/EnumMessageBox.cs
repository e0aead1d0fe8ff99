/*
 * The kinds of dialog MessageBoxUtil turns into buttons and an icon.
 */
namespace ConfigConectorWebApi.Enums
{
    public enum EnumMessageBox
    {
        Information,
        Warning,
        Question
    }
}
