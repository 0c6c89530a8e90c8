/*
 * Request body for DeleteFriend: the base parameters plus the AmiId Guid.
 */
using System;

namespace DrareTra.Web.Client
{
    public class DeleteFriendParams : GarsatraWSParams
    {
         public Guid AmiId { get; set; }
    }
}
