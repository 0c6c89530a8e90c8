/*
 * Drives the account page in one of two modes, chosen once at construction: a new registration, or
 * an update of the signed-in user with the form filled from that user. ValidateAsync checks the
 * fields in a fixed order, then runs Register or Update on a worker thread. Both send the
 * properties built by GetProperties, save the consent choice, call Subscribe when the newsletter
 * needs it, and post alerts and navigation back to the main thread. A picked picture is kept as
 * bytes until the next validation sends it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Tortezo.Authentication;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Auth;
using static Tortezo.Mobile.Services;
using DrareTra.Web.Client;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Account form: registers a new account and signs it in, or, when a user is signed in at
    /// creation, edits that account. Weight, birth date, newsletter choice and picture are kept as
    /// user properties of the sign-in service.
    /// </summary>
    [PageViewModel]
    public class VMRegister : BaseViewModel
    {
        /// <summary>
        /// The sign-in service's error code for an e-mail already used by another account.
        /// </summary>
        private const int ERROR_EMAIL_ALREADY_EXISTS = 2;

        /// <summary>
        /// Size in pixels of the picture sent, as for the social sign-ins.
        /// </summary>
        private const int AVATAR_SIZE = 250;

        #region attributes
        private bool _showLoader;
        private string _lastName;
        private string _firstName;
        private string _email;
        private string _password;
        private string _passwordConfirmation;
        private string _poids;
        private DateTime _birthDate;
        private bool _newsletter;
        private bool _cgu;
        private bool _firebase;
        private ImageSource _avatarImageSource;

        /// <summary>
        /// The newsletter choice when the form opened, or after the last successful update. Update
        /// subscribes or unsubscribes only when Newsletter differs from it.
        /// </summary>
        private bool _newsletterInitial;
        /// <summary>
        /// Bytes from the last successful pick. Null until then, and GetProperties adds a picture
        /// property only when it is set.
        /// </summary>
        private byte[] _avatar;
        /// <summary>
        /// Null until SetCustomizer runs, so opening and closing the picker do nothing before that.
        /// </summary>
        private RegisterPageCustomizer _customizer;
        #endregion

        #region properties
        /// <summary>
        /// Decides the titles, whether the terms box shows, whether the passwords are required, and
        /// whether Register or Update runs.
        /// </summary>
        public bool IsEditMode { get; private set; }

        /// <summary>
        /// The terms are accepted once, when registering.
        /// </summary>
        public bool ShowCgu { get { return !IsEditMode; } }

        public string Title { get { return IsEditMode ? Strings.UPDATE_ACCOUNT_TITLE : Strings.REGISTER_TITLE; } }

        public string ButtonText { get { return IsEditMode ? Strings.UPDATE_ACCOUNT : Strings.REGISTER; } }

        public bool ShowLoader
        {
            get { return _showLoader; }
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                OnPropertyChanged(nameof(LastName));
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// In edit mode an empty password keeps the current one.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public string PasswordConfirmation
        {
            get { return _passwordConfirmation; }
            set
            {
                _passwordConfirmation = value;
                OnPropertyChanged(nameof(PasswordConfirmation));
            }
        }

        /// <summary>
        /// Weight in kg as typed.
        /// </summary>
        public string Poids
        {
            get { return _poids; }
            set
            {
                _poids = value;
                OnPropertyChanged(nameof(Poids));
            }
        }

        public DateTime BirthDate
        {
            get { return _birthDate; }
            set
            {
                _birthDate = value;
                OnPropertyChanged(nameof(BirthDate));
            }
        }

        /// <summary>
        /// The three toggles; each No... flag shows the "off" picture (NoCgu only while the terms
        /// are shown).
        /// </summary>
        public bool Newsletter
        {
            get { return _newsletter; }
            set
            {
                _newsletter = value;
                OnPropertyChanged(nameof(Newsletter));
                OnPropertyChanged(nameof(NoNewsletter));
            }
        }

        public bool Cgu
        {
            get { return _cgu; }
            set
            {
                _cgu = value;
                OnPropertyChanged(nameof(Cgu));
                OnPropertyChanged(nameof(NoCgu));
            }
        }

        public bool Firebase
        {
            get { return _firebase; }
            set
            {
                _firebase = value;
                OnPropertyChanged(nameof(Firebase));
                OnPropertyChanged(nameof(NoFirebase));
            }
        }

        public bool NoNewsletter { get { return !Newsletter; } }
        /// <summary>
        /// Always false in edit mode, even when Cgu is false, so the unticked terms picture is
        /// hidden there. ShowCgu never changes after construction, so the Cgu setter's notification
        /// is enough.
        /// </summary>
        public bool NoCgu { get { return !Cgu && ShowCgu; } }
        public bool NoFirebase { get { return !Firebase; } }

        /// <summary>
        /// The account's picture when editing, then the one picked.
        /// </summary>
        public ImageSource AvatarImageSource
        {
            get { return _avatarImageSource; }
            set
            {
                _avatarImageSource = value;
                OnPropertyChanged(nameof(AvatarImageSource));
            }
        }

        public Action ValidateAction { get; set; }
        public Action NewsletterToggleAction { get; set; }
        public Action CguToggleAction { get; set; }
        public Action FirebaseToggleAction { get; set; }
        public Action WeightInfoAction { get; set; }
        public Action OpenMediaPickerAction { get; set; }
        public Action CloseMediaPickerAction { get; set; }
        public Action TakePhotoAction { get; set; }
        public Action PickPhotoAction { get; set; }
        #endregion

        #region constructors
        public VMRegister()
        {
            // Read once; signing in or out later does not switch the mode of this instance.
            IsEditMode = AccountBusiness.UserInfos != null;
            // The default shown when registering, or when the stored birth date is missing or not
            // in yyyy-MM-dd form.
            BirthDate = DateTime.Today;
            // Starts from the stored consent; with none stored the toggle starts off.
            Firebase = FirebaseBusiness.CurrentFirebase != null && FirebaseBusiness.CurrentFirebase.Activate;

            if (IsEditMode)
            {
                var user = AccountBusiness.UserInfos;
                LastName = user.LastName;
                FirstName = user.FirstName;
                Email = user.Email;

                int weight = AccountBusiness.GetWeight();
                // A stored weight of 0 or less shows as an empty field rather than 0, so
                // validation will ask for it.
                Poids = weight > 0 ? weight.ToString() : null;

                DateTime birthDate;
                // Exact invariant parsing matches the text GetProperties writes. A value in any
                // other layout, such as day/month/year, fails and today's date stays.
                if (DateTime.TryParseExact(GetProperty(GarsatraWebClient.META_BIRTHDATE), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate))
                {
                    BirthDate = birthDate;
                }

                // Only the exact text "true", as GetProperties writes it, counts as subscribed. A
                // missing property or any other text leaves the box off.
                Newsletter = GetProperty(GarsatraWebClient.META_NEWSLETTER) == "true";

                string avatarUrl = AccountBusiness.GetAvatarUrl();
                if (!string.IsNullOrEmpty(avatarUrl))
                {
                    AvatarImageSource = ImageSource.FromUri(new Uri(avatarUrl));
                }
            }
            // Taken after the stored choice is loaded. In edit mode it records the current
            // subscription; when registering it is false.
            _newsletterInitial = Newsletter;

            // The Task is not awaited; the busy check at the top of ValidateAsync drops repeated
            // taps.
            ValidateAction = new Action((control, context) => { ValidateAsync(); });
            // Each toggle only flips its flag; the setter also announces the matching No... flag.
            NewsletterToggleAction = new Action((control, context) => Newsletter = !Newsletter);
            CguToggleAction = new Action((control, context) => Cgu = !Cgu);
            FirebaseToggleAction = new Action((control, context) => Firebase = !Firebase);
            WeightInfoAction = new Action((control, context) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // DisplayAlert runs inside the main-thread post, where page alerts are shown.
                    TortezoMobile.MainPage.DisplayAlert(Strings.REGISTER_WEIGHT_INFO_TITLE, Strings.REGISTER_WEIGHT_INFO_MESSAGE, Strings.OK);
                });
            });
            OpenMediaPickerAction = new Action((control, context) => OpenMediaPicker());
            CloseMediaPickerAction = new Action((control, context) => CloseMediaPicker());
            TakePhotoAction = new Action((control, context) => PickPhoto(true));
            PickPhotoAction = new Action((control, context) => PickPhoto(false));
        }
        #endregion

        #region methods
        /// <summary>
        /// Called by the page customizer, which slides the photo picker in and out.
        /// </summary>
        public void SetCustomizer(RegisterPageCustomizer customizer)
        {
            _customizer = customizer;
        }

        public void OpenMediaPicker()
        {
            _customizer?.OpenMediaPicker();
        }

        public void CloseMediaPicker()
        {
            _customizer?.CloseMediaPicker();
        }

        /// <summary>
        /// Checks the form, then registers (and signs in) or updates the account. The first
        /// problem found is shown in an alert and nothing is sent. ShowLoader doubles as a busy
        /// flag.
        /// </summary>
        public async Task ValidateAsync()
        {
            // ShowLoader is true while a validation runs, so a second tap returns here without
            // showing anything.
            if (ShowLoader)
                return;

            // The default alert title; only the weight check below replaces it.
            string title = IsEditMode ? Strings.UPDATE_ACCOUNT_TITLE : Strings.REGISTER_TITLE;
            string message = null;
            int poids = 0;

            // Names and e-mail must contain non-blank text in both modes. The two password fields
            // are required only when registering.
            if (string.IsNullOrWhiteSpace(LastName) || string.IsNullOrWhiteSpace(FirstName) || string.IsNullOrWhiteSpace(Email)
                || (!IsEditMode && (string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(PasswordConfirmation))))
            {
                message = IsEditMode ? Strings.UPDATE_ACCOUNT_EMPTY_FIELDS : Strings.REGISTER_EMPTY_FIELDS;
            }
            else if (!IsEmail(Email.Trim()))
            {
                // The address is trimmed before the check, matching the trimmed value that
                // Register and Update send.
                message = Strings.YOUR_EMAIL_NOT_VALID;
            }
            else if ((Password ?? "") != (PasswordConfirmation ?? ""))
            {
                // Null and empty compare equal here, so in edit mode leaving both password fields
                // blank passes. One blank field and one filled field fail.
                message = IsEditMode ? Strings.UPDATE_ACCOUNT_PASSWORD_CONFIRMATION : Strings.REGISTER_PASSWORD_CONFIRMATION;
            }
            else if (!int.TryParse(Poids, out poids) || poids <= 0)
            {
                // Poids must parse as a whole number above zero. For example, "72" gives 72, while
                // "72.5", "0", "-3" or an empty field all end here. int.TryParse accepts leading
                // and trailing spaces.
                title = Strings.EMPTY_WEIGHT_TITLE;
                message = Strings.EMPTY_WEIGHT_MESSAGE;
            }
            else if (!IsEditMode && !Cgu)
            {
                // Checked last, so an unticked terms box is reported only once every other field
                // is valid.
                message = Strings.REGISTER_ACCEPT_CGU;
            }

            if (message != null)
            {
                // The else-if chain stops at the first failing check, so only that problem is
                // shown and nothing is sent.
                await TortezoMobile.MainPage.DisplayAlert(title, message, Strings.OK);
                return;
            }

            // Set only after validation passes, so a failed check leaves the form usable at once.
            ShowLoader = true;
            // The sign-in calls block, so they run off the UI thread.
            await Task.Run(() =>
            {
                // Register and Update show service errors themselves. Only thrown exceptions reach
                // the catch, which logs them and shows the generic popup.
                try
                {
                    if (IsEditMode)
                        Update(poids);
                    else
                        Register(poids);
                }
                catch (Exception e)
                {
                    Logger.Log(e);
                    WS.ShowErrorPopup();
                }
            });
            // Runs once the worker ends, whether it succeeded or threw, because the catch swallows
            // the exception. The success alert and navigation are posted, so they can appear after
            // this.
            ShowLoader = false;
        }

        /// <summary>
        /// Registers, keeps the new session, saves the consent and newsletter choices, loads the
        /// user and the bikes, and opens Home in place of the sign-in pages.
        /// </summary>
        private void Register(int poids)
        {
            // The names and e-mail are trimmed, but the password is sent exactly as typed, spaces
            // included.
            var result = TortezoMobileAuth.Client.Register(new RegisterParams
            {
                DirectoryId = TortezoMobileAuth.DirectoryId,
                Email = Email.Trim(),
                Password = Password,
                FirstName = FirstName.Trim(),
                LastName = LastName.Trim(),
                Properties = GetProperties(poids)
            });

            if (!result.IsSuccess)
            {
                // Only the error code ERROR_EMAIL_ALREADY_EXISTS gets the specific message; any
                // other or missing error gets the generic registration message.
                ShowError(Strings.REGISTER_TITLE, result.Error != null && result.Error.Code == ERROR_EMAIL_ALREADY_EXISTS
                    ? Strings.REGISTER_ERROR_EMAIL_ALREADY_EXISTS_MESSAGE
                    : Strings.REGISTER_ERROR_MESSAGE);
                return;
            }

            // The new session is stored before anything else, because the Subscribe call below
            // sends AccountBusiness.AccessParams.
            AccountBusiness.AccessParams = result.AccessParams;
            AccountBusiness.SaveAccessToken(result.AccessParams);
            FirebaseBusiness.SetFirebase(new HutFirebase { Activate = Firebase });
            // On registering, only a ticked box calls the service; an unticked one needs no
            // unsubscribe.
            if (Newsletter)
            {
                Subscribe(true);
            }

            AccountBusiness.LoadUserInfos();
            VMVelos.Instance.LoadVelos();

            Device.BeginInvokeOnMainThread(async () =>
            {
                await TortezoMobile.MainPage.DisplayAlert(Strings.REGISTER_SUCCESS_TITLE, Strings.REGISTER_SUCCESS_MESSAGE, Strings.OK);
                // Awaited, so Home is opened only after the alert is dismissed and the stack is
                // back at its root.
                await TortezoMobile.MainPage.PopToRootAsync();
                TortezoMobile.Navigate(Ids.phoneandroidios320568.Home.Id, null, true);
            });
        }

        /// <summary>
        /// Updates the signed-in account, the consent choice and, when it changed, the newsletter
        /// subscription; then reloads the user for the menu and closes the page.
        /// </summary>
        private void Update(int poids)
        {
            // An empty password is sent as null. UserId and the access parameters are those of the
            // signed-in user at this moment.
            var result = TortezoMobileAuth.Client.UpdateUser(new UpdateUserParams
            {
                AccessParams = AccountBusiness.AccessParams,
                DirectoryId = TortezoMobileAuth.DirectoryId,
                UserId = AccountBusiness.UserInfos.Id,
                NewEmail = Email.Trim(),
                NewPassword = string.IsNullOrEmpty(Password) ? null : Password,
                FirstName = FirstName.Trim(),
                LastName = LastName.Trim(),
                Properties = GetProperties(poids)
            });

            if (!result.IsSuccess)
            {
                ShowError(Strings.UPDATE_ACCOUNT_TITLE, result.Error != null && result.Error.Code == ERROR_EMAIL_ALREADY_EXISTS
                    ? Strings.REGISTER_ERROR_EMAIL_ALREADY_EXISTS_MESSAGE
                    : Strings.UPDATE_ACCOUNT_ERROR_MESSAGE);
                return;
            }

            FirebaseBusiness.SetFirebase(new HutFirebase { Activate = Firebase });
            // Compared with the choice at opening or after the last update, so an unchanged box
            // makes no call. A form opened subscribed and then unticked sends an unsubscribe.
            if (Newsletter != _newsletterInitial)
            {
                Subscribe(Newsletter);
                // Recorded whether or not the call succeeded, since Subscribe reports a failure
                // without throwing.
                _newsletterInitial = Newsletter;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // Runs on the main thread before the alert, so the user data is reloaded by the
                // time the page closes.
                VMAccount.Instance.ReloadUserInfos();
                await TortezoMobile.MainPage.DisplayAlert(Strings.UPDATE_ACCOUNT_SUCCESS_TITLE, Strings.UPDATE_ACCOUNT_SUCCESS_MESSAGE, Strings.OK);
                await TortezoMobile.MainPage.PopAsync();
            });
        }

        /// <summary>
        /// A failure is only shown; the account is kept either way.
        /// </summary>
        private void Subscribe(bool subscribe)
        {
            GarsatraWSResult result = null;
            try
            {
                // .Result blocks until the call ends. This is reached only from Register and
                // Update, which run inside the Task.Run of ValidateAsync, so the UI thread is not
                // held. A thrown exception is caught below.
                result = WS.NewClient().Subscribe(new SubscriberParams
                {
                    AccessParams = AccountBusiness.AccessParams,
                    Email = Email.Trim(),
                    LastName = LastName.Trim(),
                    FirstName = FirstName.Trim(),
                    Subscribe = subscribe
                }).Result;
            }
            catch (Exception)
            {
            }

            // A thrown call and an unsuccessful result are handled alike; the message depends on
            // whether it was subscribing or unsubscribing.
            if (result == null || !result.IsSuccess)
            {
                if (subscribe)
                    ShowError(Strings.NEWSLETTER_SUBSCRIBE_ERROR_TITLE, Strings.NEWSLETTER_SUBSCRIBE_ERROR_MESSAGE);
                else
                    ShowError(Strings.NEWSLETTER_UNSUBSCRIBE_ERROR_TITLE, Strings.NEWSLETTER_UNSUBSCRIBE_ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// Birth date (yyyy-MM-dd), weight and newsletter choice, plus the picture when one was
        /// picked.
        /// </summary>
        private List<WSUserProperty> GetProperties(int poids)
        {
            // Invariant culture keeps the stored text independent of the device language. A weight
            // of 72 becomes "72", and the birth date is written in the same yyyy-MM-dd form the
            // constructor parses back.
            var properties = new List<WSUserProperty>
            {
                new WSUserProperty { Name = GarsatraWebClient.META_BIRTHDATE, Value = BirthDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
                new WSUserProperty { Name = GarsatraWebClient.META_WEIGHT, Value = poids.ToString(CultureInfo.InvariantCulture) },
                new WSUserProperty { Name = GarsatraWebClient.META_NEWSLETTER, Value = Newsletter ? "true" : "false" }
            };
            // With no new pick, no picture property is added to either request.
            if (_avatar != null)
            {
                properties.Add(new WSUserProperty
                {
                    Name = GarsatraWebClient.META_AVATAR,
                    ValueFile = new WSUserPropertyFile { Bytes = _avatar, Ext = ".jpg" }
                });
            }
            return properties;
        }

        /// <summary>
        /// Reads one property of the signed-in user, so it is called only in edit mode, where
        /// UserInfos is set. Returns null when the user has no properties or none with that name.
        /// </summary>
        private static string GetProperty(string name)
        {
            var properties = AccountBusiness.UserInfos.Properties;
            var property = properties == null ? null : properties.Find(p => p.Name == name);
            return property?.Value;
        }

        /// <summary>
        /// Closes the picker, asks for the camera when taking a photo, and keeps the picture
        /// resized. A cancelled pick changes nothing.
        /// </summary>
        private void PickPhoto(bool takePhoto)
        {
            // Runs on the main thread, since it closes the picker and opens the photo interface.
            // AVATAR_SIZE is passed as the size to pick at.
            Device.BeginInvokeOnMainThread(async () =>
            {
                CloseMediaPicker();
                var bytes = await PhotoBusiness.PickPhotoAsync(takePhoto, AVATAR_SIZE);
                // Null bytes leave both the stored picture and the one shown unchanged.
                if (bytes != null)
                {
                    _avatar = bytes;
                    // The factory makes a new MemoryStream over the same bytes each time the image
                    // source is read.
                    AvatarImageSource = ImageSource.FromStream(() => new MemoryStream(bytes));
                }
            });
        }

        /// <summary>
        /// Called from the worker thread of Register, Update and Subscribe. It posts the alert and
        /// returns without waiting for it to close.
        /// </summary>
        private static void ShowError(string title, string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                TortezoMobile.MainPage.DisplayAlert(title, message, Strings.OK);
            });
        }

        /// <summary>
        /// Accepts word characters, hyphens and dots before the @, then either dotted labels or a
        /// bracketed numeric prefix, and finally 2 to 4 letters or 1 to 3 digits. For example, a
        /// domain with no dot fails, and so does one whose last label has five letters.
        /// </summary>
        private static bool IsEmail(string strIn)
        {
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion
    }
}
