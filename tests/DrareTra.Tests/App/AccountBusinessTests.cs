using System.Collections.Generic;
using DrareTra.Mobile;
using DrareTra.Tests.Framework;
using Tortezo.Authentication;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// The session: saved to a file and read back at the next start, and the user loaded from the
    /// sign-in service with it.
    /// </summary>
    [Collection("Framework")]
    public class AccountBusinessTests
    {
        const string AccountFile = "account.conf";

        public AccountBusinessTests()
        {
            AppTestServer.Start();
        }

        #region Saved session

        [Fact]
        public void NoSavedSessionMeansNotLoggedIn()
        {
            if (Services.FileIOSync.FileExists(AccountFile))
                Services.FileIOSync.DeleteFile(AccountFile);

            Assert.False(AccountBusiness.IsLoggedIn());
        }

        [Fact]
        public void ASavedSessionIsRestoredAtTheNextStart()
        {
            var saved = new AccessParams
            {
                OAuth2Service = OAuth2Service.Tortezo,
                TortezoParams = new TortezoParams { Email = "rider@test.example" },
                Token = "token-123"
            };
            AccountBusiness.SaveAccessToken(saved);
            AccountBusiness.AccessParams = null;

            Assert.True(AccountBusiness.IsLoggedIn());
            AccountBusiness.LoadSavedAccessToken();

            Assert.Equal("token-123", AccountBusiness.AccessParams.Token);
            Assert.Equal("rider@test.example", AccountBusiness.AccessParams.TortezoParams.Email);
            Assert.Equal(OAuth2Service.Tortezo, AccountBusiness.AccessParams.OAuth2Service);
        }

        #endregion

        #region User from the sign-in service

        [Fact]
        public void TheUserOfTheSessionIsLoadedWithWeightAndPicture()
        {
            var registered = AppTestServer.Register("Lucie", new List<WSUserProperty>
            {
                new WSUserProperty { Name = "weight", Value = "64" },
                new WSUserProperty { Name = "avatar", ValueFile = new WSUserPropertyFile { Bytes = new byte[] { 1, 2, 3 }, Ext = ".png" } }
            });
            AccountBusiness.AccessParams = registered.AccessParams;

            Assert.True(AccountBusiness.LoadUserInfos());

            Assert.Equal(registered.UserInfos.Id, AccountBusiness.UserInfos.Id);
            Assert.Equal(registered.UserInfos.Email, AccountBusiness.UserInfos.Email);
            Assert.Equal("Lucie", AccountBusiness.UserInfos.FirstName);
            Assert.Equal(64, AccountBusiness.GetWeight());
            Assert.StartsWith(AppTestServer.Start().BaseUrl + "/", AccountBusiness.GetAvatarUrl());
        }

        [Fact]
        public void AnUnknownSessionFailsAndKeepsTheLastUser()
        {
            var registered = AppTestServer.Register("Marc");
            AccountBusiness.AccessParams = registered.AccessParams;
            Assert.True(AccountBusiness.LoadUserInfos());

            AccountBusiness.AccessParams = new AccessParams { OAuth2Service = OAuth2Service.Tortezo, Token = "expired" };

            Assert.False(AccountBusiness.LoadUserInfos());
            Assert.Equal(registered.UserInfos.Id, AccountBusiness.UserInfos.Id);
        }

        [Fact]
        public void AUserWithoutWeightOrPictureGivesZeroAndNull()
        {
            AccountBusiness.AccessParams = AppTestServer.Register("Nina").AccessParams;
            Assert.True(AccountBusiness.LoadUserInfos());

            Assert.Equal(0, AccountBusiness.GetWeight());
            Assert.Null(AccountBusiness.GetAvatarUrl());
        }

        #endregion
    }
}
