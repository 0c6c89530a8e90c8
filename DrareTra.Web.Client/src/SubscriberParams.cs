/*
 * Request payload with Email, LastName and FirstName, and a Subscribe flag choosing the
 * subscription state.
 */
using Tortezo.Authentication;

namespace DrareTra.Web.Client
{
    public class SubscriberParams : GarsatraWSParams
    {
        public string Email { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public bool Subscribe { get; set; }
    }
}
