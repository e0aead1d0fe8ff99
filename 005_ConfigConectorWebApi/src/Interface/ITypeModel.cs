namespace ConfigConectorWebApi.Interface
{
    /// <summary>
    /// Marks the models written to the connector's settings files.
    /// </summary>
    public interface ITypeModel
    {
    }
}
