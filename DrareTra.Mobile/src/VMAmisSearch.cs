/*
 * Searches for users by e-mail text through the web client and shows the matches, an error status
 * or an invite offer. SearchAction fills AmisSearch and sets the Show* flags the page binds to;
 * when nothing matches, it checks whether the text looks like an e-mail and whether that address
 * is already a friend, then picks one of three messages. InviteFriendAction mails an invitation to
 * whatever SearchText holds and reports the outcome in an alert. Both actions share the loader
 * flag and SearchText. The invite button appears only after a search that found no match for a
 * valid address that is not already a friend.
 */
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Friend search page: searches by e-mail text and, when nothing matches, offers to invite that
    /// address by mail.
    /// </summary>
    [PageViewModel]
    public class VMAmisSearch : BaseViewModel
    {
        #region attributes
        /// <summary>
        /// Backing fields for the bound properties below. Each setter raises OnPropertyChanged for
        /// its own property, even when the value has not changed.
        /// </summary>
        private bool _showLoader;
        private bool _showStatus;
        private string _status;
        private string _searchText;
        private string _inviteText;
        private bool _showInvite;
        private bool _showInviteButton;
        private bool _showList;
        #endregion

        #region properties
        public bool ShowLoader
        {
            get
            {
                return _showLoader;
            }
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public bool ShowStatus
        {
            get
            {
                return _showStatus;
            }
            set
            {
                _showStatus = value;
                OnPropertyChanged(nameof(ShowStatus));
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public string InviteText
        {
            get
            {
                return _inviteText;
            }
            set
            {
                _inviteText = value;
                OnPropertyChanged(nameof(InviteText));
            }
        }

        public bool ShowInvite
        {
            get
            {
                return _showInvite;
            }
            set
            {
                _showInvite = value;
                OnPropertyChanged(nameof(ShowInvite));
            }
        }

        public bool ShowInviteButton
        {
            get
            {
                return _showInviteButton;
            }
            set
            {
                _showInviteButton = value;
                OnPropertyChanged(nameof(ShowInviteButton));
            }
        }

        public bool ShowList
        {
            get
            {
                return _showList;
            }
            set
            {
                _showList = value;
                OnPropertyChanged(nameof(ShowList));
            }
        }

        public GarsatraWebClient WSClient { get; set; }
        public Action SearchAction { get; set; }
        public Action InviteFriendAction { get; set; }

        /// <summary>
        /// Rebuilt on each successful search; every row gets the same WSClient.
        /// </summary>
        public ObservableRangeCollection<VMAmiSearch> AmisSearch { get; set; }
        #endregion

        #region constructors
        public VMAmisSearch()
        {
            // One client is created per page model and shared by both actions and by every result
            // row.
            WSClient = WS.NewClient();
            AmisSearch = new ObservableRangeCollection<VMAmiSearch>();
            // InviteFriend
            InviteFriendAction = new Action(async (Control control, object context) =>
            {
                ShowLoader = true;
                // The invitation goes to SearchText as currently typed, not to a value captured
                // when the search ran.
                GarsatraWSResult result = await WSClient.InviteFriend(new InviteFriendParams() { AccessParams = AccountBusiness.AccessParams, FriendEmail = SearchText, Body = Strings.INVITE_FRIEND_MESSAGE_BODY, Subject = Strings.INVITE_FRIEND_MESSAGE_SUBJECT });
                // The loader is turned off before the alert is queued, so the alert never appears
                // over a spinning loader.
                ShowLoader = false;
                if (result.IsSuccess)
                {
                    // Alerts are shown through the main thread because this continuation may run
                    // on another thread.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.MainPage.DisplayAlert(Strings.INVITE_FRIEND_SEND_MAIL_SUCCESS_TITLE, Strings.INVITE_FRIEND_SEND_MAIL_SUCCESS_MESSAGE, Strings.OK);
                    });
                }
                else
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        TortezoMobile.MainPage.DisplayAlert(Strings.INVITE_FRIEND_SEND_MAIL_ERROR_TITLE, Strings.INVITE_FRIEND_SEND_MAIL_ERROR_MESSAGE, Strings.OK);
                    });
                }
            });
            // Search
            SearchAction = new Action(async (Control control, object context) =>
            {
                ShowLoader = true;
                // The loader stays on until the end of this action, including the extra friend
                // lookup below.
                var result = await WSClient.SearchFriends(new SearchFriendsParams() { AccessParams = AccountBusiness.AccessParams, Email = SearchText });
                if (result.IsSuccess)
                {
                    // Results replace the previous search; the old rows are cleared only when the
                    // new search succeeds.
                    ShowStatus = false;
                    AmisSearch.Clear();
                    // Each returned user is wrapped in a VMAmiSearch that shares WSClient, and all
                    // rows are added in one AddRange call.
                    AmisSearch.AddRange(result.Users.Select(f => new VMAmiSearch(f, WSClient)));
                    // With no match, the text decides the message: a valid e-mail gets an invite
                    // offer unless it is already a friend; anything else gets a "nothing found"
                    // message.
                    if (result.Users.Count == 0)
                    {
                        // The list was already emptied by the Clear above, so hiding it only
                        // removes an empty area from the page.
                        ShowList = false;
                        if (SearchIsEmail(SearchText))
                        {
                            // This second server call is made only for text that looks like an
                            // e-mail, and it runs while the loader is still visible.
                            var friends = await WSClient.GetFriends(new GarsatraWSParams() { AccessParams = AccountBusiness.AccessParams });
                            bool found = false;
                            // If the friend list cannot be fetched, found stays false and an
                            // invite is offered anyway.
                            if (friends.IsSuccess)
                            {
                                found = friends.Friends.Any(f => f.Email.ToLower() == SearchText.ToLower());
                            }
                            if (found)
                            {
                                ShowInvite = true;
                                ShowInviteButton = false;
                                InviteText = string.Format(Strings.ALREADY_YOUR_FRIEND, SearchText);
                            }
                            else
                            {
                                ShowInvite = true;
                                ShowInviteButton = true;
                                InviteText = string.Format(Strings.INVITE_FRIEND_WITH_MAIL, SearchText);
                            }
                        }
                        else
                        {
                            // The text is not e-mail-like, so no invite is possible and the
                            // message only says nothing was found for SearchText.
                            InviteText = string.Format(Strings.SEARCH_FRIEND_EMPTY, SearchText);
                            ShowInvite = true;
                            ShowInviteButton = false;
                        }
                    }
                    else
                    {
                        // With matches, any invite message or button left over from an earlier
                        // empty search is hidden.
                        ShowInviteButton = false;
                        ShowInvite = false;
                        ShowList = true;
                    }
                }
                else
                {
                    ShowStatus = true;
                    // When the failed result carries no Error, Status keeps whatever text it held
                    // before and is shown again.
                    if (result.Error != null)
                    {
                        Status = result.Error.Message;
                    }
                }
                ShowLoader = false;
            });
        } 
        #endregion

        #region methods
        private bool SearchIsEmail(string strIn)
        {
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        } 
        #endregion
    }
}
