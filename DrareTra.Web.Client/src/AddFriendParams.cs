/*
 * Request body for AddFriend: the base parameters plus the AmiId Guid.
 */
using System;

namespace DrareTra.Web.Client
{
    public class AddFriendParams : GarsatraWSParams
    {
         public Guid AmiId { get; set; }
    }
}
