namespace Main_App
{
    /// <summary>
    /// A property set with a default-document choice (panel test and register properties).
    /// </summary>
    public interface ICustomDefaultDocSelectFunc
    {
    }
}
