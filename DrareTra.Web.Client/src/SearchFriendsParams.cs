/*
 * Request payload carrying an Email to search with, plus inherited language and access data.
 */
using Tortezo.Authentication;

namespace DrareTra.Web.Client
{
    public class SearchFriendsParams : GarsatraWSParams
    {
        public string Email { get; set; }
    }
}
