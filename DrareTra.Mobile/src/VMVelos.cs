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
    /// The user's bikes, shared by the bike list, the pressure list and the ride pages. A row is a
    /// VMVelo, which the detail page takes as its context.
    /// </summary>
    [PageViewModel]
    public class VMVelos : BaseViewModel
    {
        private static VMVelos _instance;
        public static VMVelos Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new VMVelos();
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

        public ObservableRangeCollection<VMVelo> Velos { get; set; }
        public Action LoadVelosAction { get; set; }

        private readonly GarsatraWebClient _wsClient;

        private VMVelos()
        {
            _wsClient = WS.NewClient();
            Velos = new ObservableRangeCollection<VMVelo>();
            LoadVelosAction = new Action((control, context) => { Task.Run(() => LoadVelos()); });
        }

        /// <summary>
        /// Blocks until the web call has answered; the call runs on the thread pool and is waited
        /// for, which is safe on the main thread too. The rows are replaced on the main thread: at
        /// once when called there, otherwise queued before anything the caller queues next (such
        /// as the navigation to Home). A failure keeps the previous rows and shows the error as
        /// the status.
        /// </summary>
        public void LoadVelos()
        {
            ShowLoader = true;
            ShowStatus = false;

            GetVelosResult res = null;
            try
            {
                res = Task.Run(() => _wsClient.GetVelos(new GarsatraWSParams
                {
                    AccessParams = AccountBusiness.AccessParams
                })).Result;
            }
            catch (Exception)
            {
            }

            System.Action update = () =>
            {
                if (res != null && res.IsSuccess)
                {
                    Velos.Clear();
                    Velos.AddRange(res.Velos.OrderBy(v => v.Name).Select(v => new VMVelo(v)));
                    if (Velos.Count == 0)
                    {
                        ShowStatus = true;
                        Status = Strings.VELOS_NO_VELO;
                    }
                }
                else
                {
                    ShowStatus = true;
                    Status = res?.Error?.Message ?? Strings.CONNECTION_ERROR_MESSAGE;
                }

                ShowLoader = false;
            };

            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(update);
            else
                update();
        }
    }
}
