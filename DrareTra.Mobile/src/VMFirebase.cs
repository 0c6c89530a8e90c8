using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// The data-consent banner shown on the first start: the user accepts or refuses sending
    /// usage data, then validates. The choice is saved and the start goes on as usual.
    /// </summary>
    [PageViewModel]
    public class VMFirebase : BaseViewModel
    {
        private bool _isAccepted;
        private bool _isRefused;

        /// <summary>
        /// Both stay false until the user chooses; the plain and the "selected" buttons show the
        /// choice.
        /// </summary>
        public bool IsAccepted
        {
            get { return _isAccepted; }
            set
            {
                _isAccepted = value;
                OnPropertyChanged(nameof(IsAccepted));
                OnPropertyChanged(nameof(IsNotAccepted));
            }
        }

        public bool IsRefused
        {
            get { return _isRefused; }
            set
            {
                _isRefused = value;
                OnPropertyChanged(nameof(IsRefused));
                OnPropertyChanged(nameof(IsNotRefused));
            }
        }

        public bool IsNotAccepted { get { return !_isAccepted; } }
        public bool IsNotRefused { get { return !_isRefused; } }

        public Action AcceptAction { get; set; }
        public Action RefuseAction { get; set; }
        public Action ValidateAction { get; set; }

        public VMFirebase()
        {
            AcceptAction = new Action((control, context) =>
            {
                IsAccepted = true;
                IsRefused = false;
            });

            RefuseAction = new Action((control, context) =>
            {
                IsAccepted = false;
                IsRefused = true;
            });

            ValidateAction = new Action((control, context) => Validate());
        }

        /// <summary>
        /// Without a choice the question is asked again. Otherwise the choice is saved, and the
        /// startup service, which now finds it, opens Home for a saved session or the login page.
        /// </summary>
        public void Validate()
        {
            if (!IsAccepted && !IsRefused)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    TortezoMobile.MainPage.DisplayAlert(Strings.ASK_FIREBASE_POPUP_TITLE, Strings.ASK_FIREBASE_POPUP_MESSAGE, Strings.OK);
                });
                return;
            }

            FirebaseBusiness.SetFirebase(new HutFirebase { Activate = IsAccepted });
            Services.StartupService.NavigateToHome();
        }
    }
}
