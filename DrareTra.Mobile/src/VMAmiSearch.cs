/*
 * Backs one row of the user search results. The UserInfos type decides whether the row shows the
 * pending image, a check image for an existing friend, or an add button. Pressing add switches the
 * row to pending at once. It then sends the friend request on a background task and afterwards
 * reloads the friends list through the VMAmis singleton.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using System;
using System.Threading.Tasks;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMAmiSearch : BaseViewModel
    {
        private bool _showCheckImage;
        private bool _showPendingImage;
        private bool _showAddButton;
        private GarsatraWebClient _client;

        public UserInfos UserInfos { get; set; }
        public bool ShowCheckImage
        {
            get
            {
                return _showCheckImage;
            }
            set
            {
                _showCheckImage = value;
                OnPropertyChanged(nameof(ShowCheckImage));
            }
        }

        public bool ShowPendingImage
        {
            get
            {
                return _showPendingImage;
            }
            set
            {
                _showPendingImage = value;
                OnPropertyChanged(nameof(ShowPendingImage));
            }
        }

        public bool ShowAddButton
        {
            get
            {
                return _showAddButton;
            }
            set
            {
                _showAddButton = value;
                OnPropertyChanged(nameof(ShowAddButton));
            }
        }

        public Action AddButton { get; set; }
        public VMAmiSearch(UserInfos userInfos, GarsatraWebClient client)
        {
            UserInfos = userInfos;
            _client = client;
            // Only INVITE, AMI and AUCUN are handled. Any other type, INVITATION included, leaves
            // all three flags false, so the row shows none of them.
            switch (userInfos.Type)
            {
                case UserInfosType.INVITE:
                    ShowPendingImage = true;
                    ShowCheckImage = false;
                    ShowAddButton = false;
                    break;
                case UserInfosType.AMI:
                    ShowPendingImage = false;
                    ShowCheckImage = true;
                    ShowAddButton = false;
                    break;
                case UserInfosType.AUCUN:
                    ShowPendingImage = false;
                    ShowCheckImage = false;
                    ShowAddButton = true;
                    break;
            }
            AddButton = new Action((Control control, object context) =>
            {
                // The row turns to pending before the request is sent, so the add button is hidden
                // while the call runs.
                ShowPendingImage = true;
                ShowCheckImage = false;
                ShowAddButton = false;

                Task.Run(async () =>
                {
                    // LoadAmis is reached only when AddFriend completes without throwing. Any
                    // exception from either call is swallowed by the empty catch, so the row keeps
                    // showing pending and the list is not reloaded.
                    try
                    {
                        await _client.AddFriend(new AddFriendParams() { AccessParams = AccountBusiness.AccessParams, AmiId = UserInfos.Id });
                        VMAmis.Instance.LoadAmis();
                    }
                    catch (Exception)
                    {

                    }
                });
            });
        }
    }
}
