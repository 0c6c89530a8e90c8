/*
 * Result carrying friends' badges as one string and a flag for whether they are visible.
 */
namespace DrareTra.Web.Client
{
    public class GetBadgesResult : GarsatraWSResult
    {
        public string FriendsBadges { get; set; }

        public bool FriendsBadgesVisible { get; set; }
    }
}
