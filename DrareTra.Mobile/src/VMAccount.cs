/*
 * Exposes the signed-in user's display name and avatar image as bindable properties, read from
 * AccountBusiness. One shared instance is created lazily and fills itself in from its constructor.
 * ReloadUserInfos reloads the account data first and then refreshes the properties. On Android the
 * avatar is downloaded as bytes and served from memory, while other platforms convert the address
 * to an image source directly. Each setter raises a property change notification so bound views
 * update.
 */
using System;

using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;

using Xamarin.Forms;
using System.IO;

namespace DrareTra.Mobile
{
	[PageViewModel]
    public class VMAccount : BaseViewModel
    {
        private static VMAccount _instance;
        /// <summary>
        /// Created on first access; after RemoveInstance, the next access builds and fills in a new
        /// instance.
        /// </summary>
        public static VMAccount Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VMAccount();
                }
                return _instance;
            }
        }

        public void RemoveInstance()
        {
            _instance = null;
        }

        private ImageSource _avatarImageSource;
        public ImageSource AvatarImageSource
        {
            get { return _avatarImageSource; }
            set
            {
                _avatarImageSource = value;
                OnPropertyChanged("AvatarImageSource");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public VMAccount()
        {
            UpdateUserInfos();
        }

        string _lastUri;
        /// <summary>
        /// This is async void, so the constructor and other callers return before the avatar
        /// download finishes; AvatarImageSource is assigned later and raises its change
        /// notification then.
        /// </summary>
        public async void UpdateUserInfos()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                if (AccountBusiness.UserInfos != null)
                {
                    string avatarUrl = AccountBusiness.GetAvatarUrl();
                    // The address is recorded before the download, so a repeated update with the
                    // same address does not fetch it again, unless the download failed.
                    if (avatarUrl != _lastUri)
                    {
                        _lastUri = avatarUrl;
                        byte[] bytes = null;
                        try
                        {
                            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                            {
                                bytes = await client.GetByteArrayAsync(_lastUri);
                            }
                            // The factory builds a new stream over the same bytes on each call, so
                            // the image can be read more than once.
                            AvatarImageSource = ImageSource.FromStream(
                                () => {
                                    MemoryStream ms = new MemoryStream(bytes);
                                    ms.Seek(0, SeekOrigin.Begin);
                                    return ms;
                                });
                        }
                        catch (Exception)
                        {
                            // The next update downloads it again.
                            _lastUri = null;
                        }
                    }
                    // This is set whether or not the avatar download succeeded.
                    this.Name = AccountBusiness.UserInfos.FirstName + " " + AccountBusiness.UserInfos.LastName;
                }
                else
                {
                    _lastUri = "";
                }
            }
            else if (AccountBusiness.UserInfos != null)
            {
                // The address string is converted implicitly to an ImageSource here, without a
                // download in this method.
                AvatarImageSource = AccountBusiness.GetAvatarUrl();
                this.Name = AccountBusiness.UserInfos.FirstName + " " + AccountBusiness.UserInfos.LastName;
            }
        }


        public void ReloadUserInfos()
        {
            // Loading comes first because UpdateUserInfos reads AccountBusiness.UserInfos and
            // changes nothing when it is null.
            AccountBusiness.LoadUserInfos();
            UpdateUserInfos();
        }
    }
}
