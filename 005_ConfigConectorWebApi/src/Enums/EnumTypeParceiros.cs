namespace ConfigConectorWebApi.Enums
{
    /// <summary>
    /// Numbered from 1 in the order of the Integration Type combo, so a member's value minus one is
    /// its combo index.
    /// </summary>
    public enum EnumTypeParceiros
    {
        None,
        ALEPH = 1,
        E_PECAS = 2,
        LINXECOMMERCE = 3,
        LINXECOMMERCEOMNI = 4
    }
}
