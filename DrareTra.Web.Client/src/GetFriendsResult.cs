/*
 * Result holding a list of UserInfos named Friends, with success flag and error.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetFriendsResult : GarsatraWSResult
    {
        public List<UserInfos> Friends { get; set; }
    }
}
