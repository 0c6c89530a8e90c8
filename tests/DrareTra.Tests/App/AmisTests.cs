using System;
using DrareTra.Mobile;
using DrareTra.Web.Client;
using Xunit;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// A friend row and a search row show what the relation with that user allows: a request
    /// sent is pending, a friend can be removed (or is ticked in a search), a request received
    /// can be accepted or refused, and a stranger can be added.
    /// </summary>
    [Collection("Framework")]
    public class AmisTests
    {
        readonly GarsatraWebClient _client;

        public AmisTests()
        {
            AppTestServer.Start();
            _client = WS.NewClient();
        }

        static UserInfos User(UserInfosType type)
        {
            return new UserInfos
            {
                Id = Guid.NewGuid(),
                Name = "Ami",
                Email = "ami@test.example",
                Type = type,
                InvitationId = type == UserInfosType.INVITATION ? Guid.NewGuid() : (Guid?)null
            };
        }

        #region Friend list row

        [Theory]
        //                                  accept refuse delete pending
        [InlineData(UserInfosType.INVITE, false, false, false, true)]
        [InlineData(UserInfosType.AMI, false, false, true, false)]
        [InlineData(UserInfosType.INVITATION, true, true, false, false)]
        [InlineData(UserInfosType.AUCUN, false, false, false, false)]
        public void AFriendRowShowsWhatTheRelationAllows(UserInfosType type, bool accept, bool refuse, bool delete, bool pending)
        {
            var vm = new VMAmi(User(type), _client, null);

            Assert.Equal(accept, vm.ShowAccepterButton);
            Assert.Equal(refuse, vm.ShowRefuserButton);
            Assert.Equal(delete, vm.ShowDeleteButton);
            Assert.Equal(pending, vm.ShowPendingImage);
        }

        #endregion

        #region Search row

        [Theory]
        //                                  pending check  add
        [InlineData(UserInfosType.INVITE, true, false, false)]
        [InlineData(UserInfosType.AMI, false, true, false)]
        [InlineData(UserInfosType.AUCUN, false, false, true)]
        public void ASearchRowShowsTheRelation(UserInfosType type, bool pending, bool check, bool add)
        {
            var vm = new VMAmiSearch(User(type), _client);

            Assert.Equal(pending, vm.ShowPendingImage);
            Assert.Equal(check, vm.ShowCheckImage);
            Assert.Equal(add, vm.ShowAddButton);
        }

        #endregion
    }
}
