/*
 * Drives the static AccountBusiness against the test server that each constructor starts through
 * AppTestServer.Start. The tests set AccountBusiness.AccessParams directly, either from a session
 * registered on that server or from a hand-built one, and then call the save and load methods.
 * AccountBusiness keeps its session and user in static members, so every test in the Framework
 * collection shares that state.
 */
using DrareTra.Mobile;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// The session: saved to a file and read back at the next start, and the user loaded from the
    /// sign-in service with it (refused when it expired), whose weight and picture may be missing.
    /// </summary>
    [Collection("Framework")]
    public class AccountBusinessTests
    {
        public AccountBusinessTests()
        {
            AppTestServer.Start();
        }

        #region Saved session

        [Fact]
        public void ASavedSessionIsRestoredAtTheNextStart()
        {
            var saved = new AccessParams
            {
                OAuth2Service = OAuth2Service.Tortezo,
                TortezoParams = new TortezoParams { Email = "rider@test.example" },
                Token = "token-123"
            };
            // Clearing AccessParams after the save means the next checks can get the session only
            // from what was saved. IsLoggedIn is expected to answer true while AccessParams is
            // null, so it must read the saved session.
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
        public void AnUnknownSessionFailsAndKeepsTheLastUser()
        {
            var registered = AppTestServer.Register("Marc");
            AccountBusiness.AccessParams = registered.AccessParams;
            // A first successful load sets UserInfos to Marc, and the failing load below must
            // leave that user in place.
            Assert.True(AccountBusiness.LoadUserInfos());

            // A token the server never issued, which stands for an expired session.
            AccountBusiness.AccessParams = new AccessParams { OAuth2Service = OAuth2Service.Tortezo, Token = "expired" };

            Assert.False(AccountBusiness.LoadUserInfos());
            Assert.Equal(registered.UserInfos.Id, AccountBusiness.UserInfos.Id);
        }

        [Fact]
        public void AUserWithoutWeightOrPictureGivesZeroAndNull()
        {
            AccountBusiness.AccessParams = AppTestServer.Register("Nina").AccessParams;
            Assert.True(AccountBusiness.LoadUserInfos());

            // Nina was registered without a weight or a picture, so these calls are expected to
            // give 0 and null rather than throw.
            Assert.Equal(0, AccountBusiness.GetWeight());
            Assert.Null(AccountBusiness.GetAvatarUrl());
        }

        #endregion
    }
}
