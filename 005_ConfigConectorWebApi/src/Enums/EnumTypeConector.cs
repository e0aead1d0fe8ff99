namespace ConfigConectorWebApi.Enums
{
    /// <summary>
    /// The connector kinds an engine's ConnectorName names.
    /// </summary>
    public enum EnumTypeConector
    {
        Erp,
        Apollo,
        Storex
    }
}
