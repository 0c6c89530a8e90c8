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
        Mixte,

        // The name the rating page filters out. Declared last, so ToString() of 0 stays "None"
        // (the icon file name).
        Erreur = None
    }
}
