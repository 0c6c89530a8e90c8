namespace DrareTra.Mobile
{
    /// <summary>
    /// The Facebook profile JSON a social sign-in gives (LoginResult.UserInfos.Data); the names
    /// are the provider's.
    /// </summary>
    public class FacebookModel
    {
        public string email { get; set; }

        public FacebookPicture picture { get; set; }
    }

    public class FacebookPicture
    {
        public FacebookPictureData data { get; set; }
    }

    public class FacebookPictureData
    {
        public string url { get; set; }
    }
}
