/*
 * Signs a user in by e-mail and password, or through Apple, Facebook, Twitter or Google, and sends
 * password-reset requests. Each sign-in action that succeeds stores the returned access params on
 * AccountBusiness, saves the token, then calls LoadUserInfosAsync. LoadUserInfosAsync reloads the
 * user, loads the velos and navigates to the Home page on the main thread. For Facebook, Twitter
 * and Google, when the loaded user has a null e-mail, the provider's profile data is read and its
 * e-mail and avatar are written back through UpdateUser. The ShowLoader flag is shared by every
 * action and by LoadUserInfosAsync. It is written from thread-pool tasks and from main-thread
 * callbacks, so the last writer decides its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Tortezo.Authentication;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using Tortezo.Mobile.Auth;
using static Tortezo.Mobile.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Action = Tortezo.Mobile.Action;

namespace DrareTra.Mobile
{
    /// <summary>
    /// All actions are built once in the constructor; the view model keeps no other state than the
    /// five backing fields and the action properties.
    /// </summary>
    [PageViewModel]
    public class VMLogin : BaseViewModel
    {
        /// <summary>
        /// Google profile address; the access token is appended.
        /// </summary>
        public static string GoogleProfileUrl = "https://www.googleapis.com/plus/v1/people/me?access_token=";

        /// <summary>
        /// Each setter below raises a change notification with a literal property name, so renaming
        /// a property also means updating that string.
        /// </summary>
        private string _email;
        private string _password;
        /// <summary>
        /// Turned on and off by every action and again inside LoadUserInfosAsync, so a sign-in can
        /// switch it off and back on before navigation.
        /// </summary>
        private bool _showLoader;
        private bool _showLoginApple;
        private string _status;

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                OnPropertyChanged("Email");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public bool ShowLoader
        {
            get
            {
                return _showLoader;
            }
            set
            {
                _showLoader = value;
                OnPropertyChanged("ShowLoader");
            }
        }

        /// <summary>
        /// Set only in the constructor: true when the runtime platform is iOS, false on every other
        /// platform.
        /// </summary>
        public bool ShowLoginApple
        {
            get
            {
                return _showLoginApple;
            }
            set
            {
                _showLoginApple = value;
                OnPropertyChanged("ShowLoginApple");
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// The lambdas assigned to these actions ignore both their control and context arguments.
        /// </summary>
        public Action GoogleLoginAction { get; set; }

        public Action FacebookLoginAction { get; set; }

        public Action TwitterLoginAction { get; set; }

        public Action LoginAction { get; set; }

        public Action ForgetPasswordAction { get; set; }

        public Action AppleLoginAction { get; set; }

        /// <summary>
        /// Instanciation des actions.
        /// </summary>
        public VMLogin()
        {
            ShowLoginApple = Device.RuntimePlatform == Device.iOS;

            // The whole flow runs inside Task.Run, so the blocking Login call stays off the
            // calling thread; alerts are posted back to the main thread because they touch the
            // page.
            LoginAction = new Action(
                (control, context) =>
                {
                    Task.Run(() =>
                    {
                        try
                        {
                            // An empty or whitespace-only e-mail or password shows an alert and
                            // makes no network call; the loader is never switched on in that case.
                            if (string.IsNullOrWhiteSpace(Email)
                                || string.IsNullOrWhiteSpace(Password))
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    TortezoMobile.MainPage.DisplayAlert(Strings.LOGIN,
                                        Strings.LOGIN_EMPTY_LOGIN_OR_PASSWORD, Strings.OK);
                                });
                            }
                            else
                            {
                                ShowLoader = true;

                                // Login is called synchronously; the e-mail is trimmed but the
                                // password is sent exactly as typed, so surrounding spaces in it
                                // count.
                                var result = TortezoMobileAuth.Client.Login(new LoginParams
                                {
                                    DirectoryId = TortezoMobileAuth.DirectoryId,
                                    AccessParams = new AccessParams
                                    {
                                        OAuth2Service = OAuth2Service.Tortezo,
                                        TortezoParams = new TortezoParams
                                        {
                                            Email = Email.Trim(),
                                            Password = Password
                                        }
                                    }
                                });

                                // On success the params are kept in memory and persisted before
                                // LoadUserInfosAsync needs them. On failure the server message is
                                // thrown into the catch, which logs it and shows only the generic
                                // login error.
                                if (result.IsSuccess)
                                {
                                    AccountBusiness.AccessParams = result.AccessParams;
                                    AccountBusiness.SaveAccessToken(result.AccessParams);
                                    LoadUserInfosAsync();
                                }
                                else
                                {
                                    throw new Exception(result.Error.Message);
                                }

                                // LoadUserInfosAsync only queues its work and returns, so this
                                // runs first; the queued work then turns the loader on again on
                                // the main thread.
                                ShowLoader = false;
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Debug(e.Message + "\n" + e.StackTrace);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                TortezoMobile.MainPage.DisplayAlert(Strings.LOGIN_ERROR_TITLE,
                                    Strings.LOGIN_ERROR_MESSAGE, Strings.OK);
                            });
                            ShowLoader = false;
                        }
                    });
                });

            // The e-mail check runs on the calling thread and returns before the loader is shown.
            // The e-mail is sent untrimmed, unlike in LoginAction.
            ForgetPasswordAction = new Action(
                (control, context) =>
                {
                    if (string.IsNullOrWhiteSpace(Email))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            TortezoMobile.MainPage.DisplayAlert(Strings.FORGET_PASSWORD_NO_EMAIL_TITLE,
                                Strings.FORGET_PASSWORD_NO_EMAIL_MESSAGE, Strings.OK);
                        });
                        return;
                    }

                    ShowLoader = true;

                    Task.Run(() =>
                    {
                        try
                        {
                            var result = TortezoMobileAuth.Client.ForgetPassword(new ForgetPasswordParams()
                            {
                                DirectoryId = TortezoMobileAuth.DirectoryId,
                                Email = Email
                            });

                            // A non-success result is turned into an exception so that it ends in
                            // the same error alert as a network failure; the result's error
                            // details are not shown.
                            if (result.IsSuccess)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    TortezoMobile.MainPage.DisplayAlert(Strings.FORGET_PASSWORD_OK_TITLE,
                                        Strings.FORGET_PASSWORD_OK_MESSAGE, Strings.OK);
                                });
                            }
                            else
                            {
                                throw new Exception();
                            }
                        }
                        catch (Exception)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                TortezoMobile.MainPage.DisplayAlert(Strings.FORGET_PASSWORD_ERROR_TITLE,
                                    Strings.FORGET_PASSWORD_ERROR_MESSAGE, Strings.OK);
                            });
                        }

                        // Placed after the try/catch so the loader is reset whether the request
                        // succeeded or failed.
                        ShowLoader = false;
                    });
                });

            // The whole flow is posted to the main thread with an async lambda, so the code after
            // the await resumes there.
            AppleLoginAction = new Action(
                (control, context) =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        ShowLoader = true;
                        try
                        {
                            var result = (await TortezoMobileAuth.LoginApple());
                            // A result that is not a success shows no alert and simply falls
                            // through to the loader reset; exceptions are written only to the
                            // debug log.
                            if (result.IsSuccess)
                            {
                                AccountBusiness.AccessParams = result.AccessParams;
                                AccountBusiness.SaveAccessToken(result.AccessParams);
                                AccountBusiness.LoadUserInfos();
                                LoadUserInfosAsync();

                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Debug($"Login apple error : {e.Message} { e.StackTrace}");
                        }

                        ShowLoader = false;
                    });
                });

            // Unlike the e-mail login, this async lambda runs on the caller's thread, and any
            // exception thrown by LoginFacebook itself is not caught here.
            FacebookLoginAction = new Action(async (control, context) =>
            {
                ShowLoader = true;

                LoginResult result = await TortezoMobileAuth.LoginFacebook();
                // A null or failed result skips everything up to the loader reset, with no alert.
                if (result != null && result.IsSuccess)
                {
                    AccountBusiness.AccessParams = result.AccessParams;
                    AccountBusiness.SaveAccessToken(result.AccessParams);

                    // The e-mail check below reads AccountBusiness.UserInfos, so this load comes
                    // before it.
                    AccountBusiness.LoadUserInfos();

                    try
                    {
                        // The provider profile is copied only when the stored e-mail is null; an
                        // empty string counts as present and skips the copy.
                        if (AccountBusiness.UserInfos.Email == null)
                        {
                            FacebookModel json = JsonConvert.DeserializeObject<FacebookModel>(result.UserInfos.Data);

                            // The extension is whatever Path.GetExtension finds after the last dot
                            // of the URL's last segment, so a URL whose last segment has no dot
                            // gives an empty extension.
                            string avatarUrl = json.picture.data.url;
                            string ext = System.IO.Path.GetExtension(avatarUrl);

                            // download image
                            byte[] imgBytes = null;
                            // A new client is created for this single download and disposed after
                            // it; the whole image is held in memory as one byte array.
                            using (HttpClient client = new HttpClient())
                            {
                                imgBytes = await client.GetByteArrayAsync(avatarUrl);
                            }

                            // Update user informations
                            TortezoMobileAuth.Client.UpdateUser(new UpdateUserParams
                            {
                                AccessParams = result.AccessParams,
                                DirectoryId = TortezoMobileAuth.DirectoryId,
                                NewEmail = json.email,
                                Properties = new List<WSUserProperty> {
                                    new WSUserProperty {
                                        // The avatar is sent as a file property together with the
                                        // new e-mail. UpdateUser's return value is not read, so
                                        // only a thrown exception reaches the catch.
                                        Name = "avatar",
                                        ValueFile = new WSUserPropertyFile {
                                            Bytes = imgBytes,
                                            Ext = ext
                                        }
                                    }
                                },
                                UserId = AccountBusiness.UserInfos.Id
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        // With no network or no picture the profile is not copied; the next sign-in
                        // copies it, since the e-mail is still empty.
                        Logger.Log(e);
                    }

                    // Runs whether or not the profile copy worked, because the catch above absorbs
                    // every failure in it.
                    LoadUserInfosAsync();
                }

                // Also reached on a null or failed result. On success, the queued
                // LoadUserInfosAsync work sets the loader on again.
                ShowLoader = false;
            });

            TwitterLoginAction = new Action(async (control, context) =>
            {
                ShowLoader = true;

                // Same flow as Facebook, except that the avatar is resized and its extension is
                // fixed.
                LoginResult result = await TortezoMobileAuth.LoginTwitter();
                if (result != null && result.IsSuccess)
                {
                    AccountBusiness.AccessParams = result.AccessParams;
                    AccountBusiness.SaveAccessToken(result.AccessParams);

                    AccountBusiness.LoadUserInfos();

                    try
                    {
                        if (AccountBusiness.UserInfos.Email == null)
                        {
                            TwitterModel json = JsonConvert.DeserializeObject<TwitterModel>(result.UserInfos.Data);

                            // Every occurrence of "_normal" in the URL is removed, not only a
                            // suffix; for example, "…/abc_normal.jpg" becomes "…/abc.jpg".
                            string avatarUrl = json.ProfileImageUrl.Replace("_normal", ""); // Bigger HTTP
                            // Fixed to ".jpg" whatever the actual image format is, since the
                            // resized bytes are uploaded under this extension.
                            string ext = ".jpg";

                            // download image
                            byte[] imgBytes = null;
                            using (HttpClient client = new HttpClient())
                            {
                                imgBytes = await client.GetByteArrayAsync(avatarUrl);
                                // The downloaded bytes are replaced with a 250 by 250 version from
                                // the registered IImageService before upload.
                                imgBytes = Services.Get<IImageService>().ResizeImage(imgBytes, 250, 250);
                            }

                            // Update user informations
                            TortezoMobileAuth.Client.UpdateUser(new UpdateUserParams
                            {
                                AccessParams = result.AccessParams,
                                DirectoryId = TortezoMobileAuth.DirectoryId,
                                NewEmail = json.email,
                                Properties = new List<WSUserProperty> {
                                    new WSUserProperty {
                                        Name = "avatar",
                                        ValueFile = new WSUserPropertyFile {
                                            Bytes = imgBytes,
                                            Ext = ext
                                        }
                                    }
                                },
                                UserId = AccountBusiness.UserInfos.Id
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        // With no network or no picture the profile is not copied; the next sign-in
                        // copies it, since the e-mail is still empty.
                        Logger.Log(e);
                    }

                    LoadUserInfosAsync();
                }

                ShowLoader = false;
            });
            
            GoogleLoginAction = new Action(async (control, context) =>
            {
                ShowLoader = true;

                // Same flow as Facebook, but with one more profile request made before the e-mail
                // check.
                LoginResult result = await TortezoMobileAuth.LoginGoogle();
                if (result != null && result.IsSuccess)
                {
                    AccountBusiness.AccessParams = result.AccessParams;
                    AccountBusiness.SaveAccessToken(result.AccessParams);

                    AccountBusiness.LoadUserInfos();

                    try
                    {
                        // The access token is appended directly to the profile URL. Any failure of
                        // this download jumps to the catch and skips the profile copy for this
                        // sign-in.
                        string url =
                            GoogleProfileUrl +
                            result.AccessParams.GoogleParams.AccessToken;

                        using (WebClient w = new WebClient())
                        {
                            GoogleModel json = JsonConvert.DeserializeObject<GoogleModel>(w.DownloadString(url));
                        }

                        if (AccountBusiness.UserInfos.Email == null)
                        {
                            // The e-mail comes from the first entry of emails; when emails is null
                            // or empty, NewEmail is null.
                            GoogleModel json = JsonConvert.DeserializeObject<GoogleModel>(result.UserInfos.Data);

                            // Removing "?sz=50" lets the extension be read from the path; for
                            // example, "…/photo.jpg?sz=50" becomes "…/photo.jpg", giving ".jpg".
                            string avatarUrl = json.image.url.Replace("?sz=50", "");
                            string ext = System.IO.Path.GetExtension(avatarUrl);

                            // download image
                            byte[] imgBytes = null;
                            using (HttpClient client = new HttpClient())
                            {
                                imgBytes = await client.GetByteArrayAsync(avatarUrl);
                            }

                            // Update user informations
                            TortezoMobileAuth.Client.UpdateUser(new UpdateUserParams
                            {
                                AccessParams = result.AccessParams,
                                DirectoryId = TortezoMobileAuth.DirectoryId,
                                NewEmail = json.emails?.FirstOrDefault()?.value,
                                Properties = new List<WSUserProperty> {
                                    new WSUserProperty {
                                        Name = "avatar",
                                        ValueFile = new WSUserPropertyFile {
                                            Bytes = imgBytes,
                                            Ext = ext
                                        }
                                    }
                                },
                                UserId = AccountBusiness.UserInfos.Id
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        // With no network or no picture the profile is not copied; the next sign-in
                        // copies it, since the e-mail is still empty.
                        Logger.Log(e);
                    }

                    // Navigation follows even when the profile request or the copy failed.
                    LoadUserInfosAsync();
                }

                ShowLoader = false;
            });
        }

        /// <summary>
        /// Returns at once. Task.Run only serves to post the work to the main thread, where loading
        /// the user, loading the velos and navigating all run in that order.
        /// </summary>
        private void LoadUserInfosAsync()
        {
            Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        ShowLoader = true;

                        // If either load throws, navigation is skipped, the error is logged and
                        // the loader is turned off, leaving the user on this page.
                        AccountBusiness.LoadUserInfos();
                        VMVelos.Instance.LoadVelos();

                        // Reached only after both loads have completed without an exception.
                        TortezoMobile.Navigate(Ids.phoneandroidios320568.Home.Id, null, true);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(e);
                    }
                    ShowLoader = false;
                });
            });
        }
    }
}
