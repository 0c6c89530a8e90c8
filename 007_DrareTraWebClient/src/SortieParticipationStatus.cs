namespace DrareTra.Web.Client
{
    /// <summary>
    /// EnAttente is 0, so it is the default status.
    /// </summary>
    public enum SortieParticipationStatus
    {
        EnAttente,
        Accepte,
        Refuse
    }
}
