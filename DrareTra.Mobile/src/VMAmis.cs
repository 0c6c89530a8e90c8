/*
 * Keeps the user's friend list as one shared view model. The first read of Instance builds it and
 * starts a load. LoadAmis, which LoadAmisAction also calls, asks the web service for the friends,
 * sorts them by name and replaces the VMAmi rows on the main thread. ShowLoader serves as the busy
 * flag that drops an overlapping load. ShowStatus and Status put a message in place of the list
 * when it is empty or the call fails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The friend list: friends, requests sent and requests received, one VMAmi row each. The
    /// single instance loads itself when first created; LoadAmis reloads it.
    /// </summary>
    [PageViewModel]
    public class VMAmis : BaseViewModel
    {
        /// <summary>
        /// Created on the first read of Instance. The private constructor makes that the only way
        /// to get a VMAmis, so every page shares the same rows.
        /// </summary>
        private static VMAmis _instance;
        public static VMAmis Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new VMAmis();
                return _instance;
            }
        }

        private bool _showLoader;
        private bool _showStatus;
        private string _status;

        public bool ShowLoader
        {
            get => _showLoader;
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public bool ShowStatus
        {
            get => _showStatus;
            set
            {
                _showStatus = value;
                OnPropertyChanged(nameof(ShowStatus));
            }
        }

        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public ObservableRangeCollection<VMAmi> Amis { get; set; }
        public Action LoadAmisAction { get; set; }

        private readonly GarsatraWebClient _wsClient;

        private VMAmis()
        {
            _wsClient = WS.NewClient();
            Amis = new ObservableRangeCollection<VMAmi>();
            // The action discards the returned Task, so a tap starts a load without waiting for
            // it; a tap during a load returns at once.
            LoadAmisAction = new Action((control, context) => { LoadAmis(); });
            // Not awaited, so construction returns before the friends arrive. LoadAmis sets
            // ShowLoader before its first await, so the loader already shows when Instance hands
            // the object out.
            LoadAmis();
        }

        /// <summary>
        /// A call made while a load is running returns at once. The rows are replaced on the main
        /// thread; a failure keeps them and shows the error as the status.
        /// </summary>
        public async Task LoadAmis()
        {
            if (ShowLoader)
                return;

            ShowLoader = true;
            ShowStatus = false;

            // Stays null when GetFriends throws; the main-thread block then treats it as a
            // connection error.
            GetFriendsResult res = null;
            try
            {
                res = await _wsClient.GetFriends(new GarsatraWSParams
                {
                    AccessParams = AccountBusiness.AccessParams
                });
            }
            catch (Exception)
            {
            }

            // The collection and the status properties change on the main thread, because the
            // await may resume on another one.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (res != null && res.IsSuccess)
                {
                    Amis.Clear();
                    // Each row gets the shared client and this list. Names sort in ascending
                    // string order, so friends named Zoe, Anne and Marc come out as Anne, Marc,
                    // Zoe.
                    Amis.AddRange(res.Friends.OrderBy(f => f.Name).Select(f => new VMAmi(f, _wsClient, this)));
                    if (Amis.Count == 0)
                    {
                        ShowStatus = true;
                        Status = Strings.NO_FRIEND;
                    }
                }
                else
                {
                    ShowStatus = true;
                    // The service's own error message wins. With no result, or a result without an
                    // error message, the generic connection message is shown.
                    Status = res?.Error?.Message ?? Strings.CONNECTION_ERROR_MESSAGE;
                }

                // Cleared only after the rows and status are set, so a second LoadAmis stays
                // blocked until the first has been applied.
                ShowLoader = false;
            });
        }
    }
}
