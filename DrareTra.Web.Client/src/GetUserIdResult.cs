/*
 * Result carrying a user's Guid, left at Guid.Empty if never set.
 */
using System;

namespace DrareTra.Web.Client
{
    public class GetUserIdResult : GarsatraWSResult
    {
        public Guid UserId { get; set; }
    }
}
