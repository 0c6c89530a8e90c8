/*
 * Request payload answering one invitation by Guid, with Accept saying whether it is accepted.
 */
using System;

namespace DrareTra.Web.Client
{
    public class RespondToFriendInvitationParams : GarsatraWSParams
    {
        public Guid InvitationId { get; set; }

        public bool Accept { get; set; }
    }
}
