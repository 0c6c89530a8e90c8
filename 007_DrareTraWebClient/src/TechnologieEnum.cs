namespace DrareTra.Web.Client
{
    /// <summary>
    /// Tubeless is 0 and is therefore the default value.
    /// </summary>
    public enum TechnologieEnum
    {
        Tubeless, Tubetype
    }
}
