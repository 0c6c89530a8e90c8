/*
 * User entry returned by the friend-list and search results, with Id, Email, Name, thumbnail URL
 * and relation Type.
 */
using System;

namespace DrareTra.Web.Client
{
    public class UserInfos
    {
        public Guid Id { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        public string ThumbnailUrl { get; set; }

        public Guid? InvitationId { get; set; }

        public UserInfosType Type { get; set; }
    }
}
