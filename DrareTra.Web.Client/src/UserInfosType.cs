namespace DrareTra.Web.Client
{
    /// <summary>
    /// InProgress is 0, so it is the default type.
    /// </summary>
    public enum UserInfosType
    {
        InProgress,
        IsFriend,
        IsPending,
        No,

        // Names the app reads: INVITE = a request the caller sent, AMI = a friend, INVITATION = a
        // request the caller received (it carries InvitationId), AUCUN = no relation.
        INVITE = InProgress,
        AMI = IsFriend,
        INVITATION = IsPending,
        AUCUN = No
    }
}
