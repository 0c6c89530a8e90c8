/*
 * Request payload for inviting a friend by email, with subject and body text supplied by the
 * caller.
 */
using Tortezo.Authentication;

namespace DrareTra.Web.Client
{
    public class InviteFriendParams : GarsatraWSParams
    {
        public string FriendEmail { get; set; }

        public string Body { get; set; }
        
        public string Subject { get; set; }
    }
}
