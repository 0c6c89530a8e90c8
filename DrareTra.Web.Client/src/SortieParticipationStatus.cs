namespace DrareTra.Web.Client
{
    /// <summary>
    /// EnAttente is 0, so it is the default status.
    /// </summary>
    public enum SortieParticipationStatus
    {
        EnAttente,
        Accepte,
        Refuse,

        // Names the app reads. Declared after the originals, so ToString() keeps the first names.
        WaitingForResponse = EnAttente,
        PENDING = EnAttente,
        Accepted = Accepte,
        ACCEPTED = Accepte,
        Confirmed = Accepte,
        Refused = Refuse,
        REFUSED = Refuse
    }
}
