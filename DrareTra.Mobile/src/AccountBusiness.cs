using System;
using System.Linq;
using Tortezo.Authentication;
using Tortezo.Mobile;
using Tortezo.Mobile.Auth;
using static Tortezo.Mobile.Services;
using DrareTra.Web.Client;
using Newtonsoft.Json;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The signed-in session: the AccessParams every web call carries, kept in memory and saved in
    /// a file (as FirebaseBusiness saves its choice), and the user read from the sign-in service.
    /// </summary>
    public static class AccountBusiness
    {
        private const string FILE_ACCOUNT_CACHE = "account.conf";

        public static AccessParams AccessParams { get; set; }

        /// <summary>
        /// Null until LoadUserInfos succeeds; a failed load keeps the previous value.
        /// </summary>
        public static TortezoUserInfos UserInfos { get; set; }

        /// <summary>
        /// A saved session exists; whether the service still accepts it is only known by
        /// LoadUserInfos.
        /// </summary>
        public static bool IsLoggedIn()
        {
            return FileIOSync.FileExists(FILE_ACCOUNT_CACHE);
        }

        public static void SaveAccessToken(AccessParams accessParams)
        {
            FileIOSync.WriteAllText(FILE_ACCOUNT_CACHE, JsonConvert.SerializeObject(accessParams));
        }

        /// <summary>
        /// With no saved file, AccessParams keeps its current value.
        /// </summary>
        public static void LoadSavedAccessToken()
        {
            if (FileIOSync.FileExists(FILE_ACCOUNT_CACHE))
            {
                AccessParams = JsonConvert.DeserializeObject<AccessParams>(FileIOSync.ReadAllText(FILE_ACCOUNT_CACHE));
            }
        }

        /// <summary>
        /// Blocks until the sign-in service answers, so UserInfos can be read right after. Returns
        /// false when the service refuses the session or cannot be reached.
        /// </summary>
        public static bool LoadUserInfos()
        {
            try
            {
                var result = TortezoMobileAuth.Client.GetUserInfos(new GetUserInfosParams
                {
                    DirectoryId = TortezoMobileAuth.DirectoryId,
                    AccessParams = AccessParams
                });

                if (result != null && result.IsSuccess && result.UserInfos != null)
                {
                    UserInfos = result.UserInfos;
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            return false;
        }

        /// <summary>
        /// Absolute address of the user's picture, or null when none was set.
        /// </summary>
        public static string GetAvatarUrl()
        {
            return GetProperty(GarsatraWebClient.META_AVATAR);
        }

        /// <summary>
        /// Weight in kg; 0 when unknown.
        /// </summary>
        public static int GetWeight()
        {
            int weight;
            int.TryParse(GetProperty(GarsatraWebClient.META_WEIGHT), out weight);
            return weight;
        }

        private static string GetProperty(string name)
        {
            return UserInfos?.Properties?.FirstOrDefault(p => p.Name == name)?.Value;
        }
    }
}
