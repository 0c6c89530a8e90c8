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
        No
    }
}
