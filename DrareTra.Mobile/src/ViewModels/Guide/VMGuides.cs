using System;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Xamarin.Forms;

namespace DrareTra.Mobile.ViewModels.Guide
{
    /// <summary>
    /// The guide list (GetGuides), one VMGuide row each; a row opens the guide's detail. The list
    /// loads itself when the page is opened.
    /// </summary>
    [PageViewModel]
    public class VMGuides : BaseViewModel
    {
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

        public ObservableRangeCollection<VMGuide> Guides { get; set; }

        protected readonly GarsatraWebClient _wsClient;

        public VMGuides()
        {
            _wsClient = WS.NewClient();
            Guides = new ObservableRangeCollection<VMGuide>();
            LoadGuides();
        }

        /// <summary>
        /// The web call of the list.
        /// </summary>
        protected virtual Task<GetGuideMontagesResult> GetGuides()
        {
            return _wsClient.GetGuides(new GarsatraWSParams
            {
                AccessParams = AccountBusiness.AccessParams
            });
        }

        /// <summary>
        /// The rows are replaced on the main thread; a failure shows the error as the status.
        /// </summary>
        public async Task LoadGuides()
        {
            ShowLoader = true;
            ShowStatus = false;

            GetGuideMontagesResult res = null;
            try
            {
                res = await GetGuides();
            }
            catch (Exception)
            {
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                if (res != null && res.IsSuccess)
                {
                    Guides.Clear();
                    Guides.AddRange(res.GuideMontages.Select(g => new VMGuide(g)));
                }
                else
                {
                    ShowStatus = true;
                    Status = res?.Error?.Message ?? Strings.CONNECTION_ERROR_MESSAGE;
                }

                ShowLoader = false;
            });
        }
    }
}
