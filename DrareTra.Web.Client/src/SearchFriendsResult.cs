/*
 * Result listing the users found as UserInfos, each with its relation Type.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class SearchFriendsResult : GarsatraWSResult
    {
        public List<UserInfos> Users { get; set; }
    }
}
