namespace DrareTra.Web.Client
{
    /// <summary>
    /// None is 0, so it is the default when no terrain is set.
    /// </summary>
    public enum SortieParticipationTerrain
    {
        None,
        Boue,
        Sec,
        Rocailleux,
        Humide,
        Mixte
    }
}
