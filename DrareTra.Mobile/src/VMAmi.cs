/*
 * Backs one row of the friends list. The UserInfos type decides which of the refuse, accept and
 * delete buttons and the pending image are visible. Each of the three actions sends its server
 * call through the shared client and awaits Succeeds. On success it posts its change to the main
 * thread: it either removes this row from the parent's Amis collection or switches the row's flags
 * in place.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    [PageViewModel]
    public class VMAmi : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the four visibility flags. Each setter raises a change notification,
        /// so bound views update when an action switches the layout after a server reply.
        /// </summary>
        private bool _showRefuserButton;
        private bool _showAccepterButton;
        private bool _showDeleteButton;
        private bool _showPendingImage;
        /// <summary>
        /// The client and the parent list come from whoever builds the row. The actions use the
        /// parent only to remove this row from its Amis collection, which matches by reference.
        /// </summary>
        private GarsatraWebClient _client;
        private VMAmis _vmParent;

        public UserInfos UserInfos { get; set; }
        public bool ShowRefuserButton
        {
            get
            {
                return _showRefuserButton;
            }
            set
            {
                _showRefuserButton = value;
                OnPropertyChanged(nameof(ShowRefuserButton));
            }
        }
        public bool ShowAccepterButton
        {
            get
            {
                return _showAccepterButton;
            }
            set
            {
                _showAccepterButton = value;
                OnPropertyChanged(nameof(ShowAccepterButton));
            }
        }
        public bool ShowDeleteButton
        {
            get
            {
                return _showDeleteButton;
            }
            set
            {
                _showDeleteButton = value;
                OnPropertyChanged(nameof(ShowDeleteButton));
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
        public Action AccepterAction { get; set; }
        public Action RefuserAction { get; set; }
        public Action DeleteAction { get; set; }

        public VMAmi(UserInfos userInfos, GarsatraWebClient client, VMAmis vmParent)
        {
            UserInfos = userInfos;
            _client = client;
            _vmParent = vmParent;

            // INVITE shows only the pending image, AMI only delete, AUCUN nothing, and INVITATION
            // accept and refuse. A type outside these four matches no case and leaves every flag
            // at its default, false.
            switch (userInfos.Type)
            {
                case UserInfosType.INVITE:
                    ShowRefuserButton = false;
                    ShowAccepterButton = false;
                    ShowDeleteButton = false;
                    ShowPendingImage = true;
                    break;
                case UserInfosType.AMI:
                    ShowRefuserButton = false;
                    ShowAccepterButton = false;
                    ShowDeleteButton = true;
                    ShowPendingImage = false;
                    break;
                case UserInfosType.AUCUN:
                    ShowRefuserButton = false;
                    ShowAccepterButton = false;
                    ShowDeleteButton = false;
                    ShowPendingImage = false;
                    break;
                case UserInfosType.INVITATION:
                    ShowRefuserButton = true;
                    ShowAccepterButton = true;
                    ShowDeleteButton = false;
                    ShowPendingImage = false;
                    break;
            }
            // The entry is removed from the parent list once the server has done the call; a
            // failed call leaves the row as it was.
            DeleteAction = new Action(async (Control control, object context) =>
            {
                if (await Succeeds(_client.DeleteFriend(new DeleteFriendParams() { AccessParams = AccountBusiness.AccessParams, AmiId = UserInfos.Id })))
                {
                    // The await may resume off the UI thread, so the change to the Amis collection
                    // is posted to the main thread, as Xamarin.Forms needs for bound collections.
                    Device.BeginInvokeOnMainThread(() => _vmParent.Amis.Remove(this));
                }
            });

            // Refusing sends the same call as accepting but with Accept false, and on success
            // drops the row as a delete does. InvitationId.Value needs a value; the accept and
            // refuse buttons are shown only for the INVITATION type.
            RefuserAction = new Action(async (Control control, object context) =>
            {
                if (await Succeeds(_client.RespondToFriendInvitation(new RespondToFriendInvitationParams() { AccessParams = AccountBusiness.AccessParams, InvitationId = UserInfos.InvitationId.Value, Accept = false })))
                {
                    Device.BeginInvokeOnMainThread(() => _vmParent.Amis.Remove(this));
                }
            });

            // Accepting keeps the row in place and, once the server has accepted, switches it to
            // the friend layout, with only the delete button shown.
            AccepterAction = new Action(async (Control control, object context) =>
            {
                if (await Succeeds(_client.RespondToFriendInvitation(new RespondToFriendInvitationParams() { AccessParams = AccountBusiness.AccessParams, InvitationId = UserInfos.InvitationId.Value, Accept = true })))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // These are the same four values as the AMI case in the constructor, so an
                        // accepted invitation looks like an existing friend.
                        ShowRefuserButton = false;
                        ShowAccepterButton = false;
                        ShowDeleteButton = true;
                        ShowPendingImage = false;
                    });
                }
            });
        }

        /// <summary>
        /// Whether the call reached the server and it did what was asked.
        /// </summary>
        private static async Task<bool> Succeeds(Task<GarsatraWSResult> call)
        {
            // An exception thrown while awaiting the call becomes false. Callers then treat it
            // like a refusal from the server and change nothing on screen.
            try
            {
                return (await call).IsSuccess;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
