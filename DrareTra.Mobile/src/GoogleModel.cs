using System.Collections.Generic;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The Google profile JSON a social sign-in gives (LoginResult.UserInfos.Data); the names are
    /// the provider's.
    /// </summary>
    public class GoogleModel
    {
        public GoogleImage image { get; set; }

        public List<GoogleEmail> emails { get; set; }
    }

    public class GoogleImage
    {
        /// <summary>
        /// Ends in "?sz=50" for the small picture.
        /// </summary>
        public string url { get; set; }
    }

    public class GoogleEmail
    {
        public string value { get; set; }
    }
}
