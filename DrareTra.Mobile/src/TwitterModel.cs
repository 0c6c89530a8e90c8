namespace DrareTra.Mobile
{
    /// <summary>
    /// The Twitter profile JSON a social sign-in gives (LoginResult.UserInfos.Data).
    /// </summary>
    public class TwitterModel
    {
        public string email { get; set; }

        /// <summary>
        /// "_normal" in the address asks for the small picture.
        /// </summary>
        public string ProfileImageUrl { get; set; }
    }
}
