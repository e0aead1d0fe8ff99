namespace ConfigConectorWebApi.Enums
{
    /// <summary>
    /// The connector kind handed from the engine list to frmConfigConectorSub.
    /// </summary>
    public enum EnumTypeConector
    {
        Apollo
    }
}
