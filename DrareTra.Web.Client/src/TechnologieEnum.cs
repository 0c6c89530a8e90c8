namespace DrareTra.Web.Client
{
    /// <summary>
    /// Tubeless is 0 and is therefore the default value.
    /// </summary>
    public enum TechnologieEnum
    {
        Tubeless, Tubetype,

        // The name the finished-ride page compares with. Declared last, so ToString() of 0 stays
        // "Tubeless", the translation key VMVelo sends.
        TubelessReady = Tubeless
    }
}
