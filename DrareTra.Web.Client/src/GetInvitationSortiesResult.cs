/*
 * Result holding AmiInvitation entries, with success flag and error inherited from
 * GarsatraWSResult.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetInvitationSortiesResult : GarsatraWSResult
    {
        public List<AmiInvitation> Invitations { get; set; }
    }
}
