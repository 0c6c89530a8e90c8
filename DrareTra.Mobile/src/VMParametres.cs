/*
 * Backs the settings page. It builds the language choices, preselects the one matching i18n's
 * current language, and exposes two actions. ValiderAction stores the chosen language code and
 * restarts the app. SendRemarqueAction posts the typed remark with the user's access parameters on
 * a background task, then reports the outcome in an alert on the main thread.
 */
using System;
using System.Collections.Generic;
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
    /// Settings: the language of the app (validated with a restart, so every page is drawn again
    /// in it) and a remark sent to the backend.
    /// </summary>
    [PageViewModel]
    public class VMParametres : BaseViewModel
    {
        /// <summary>
        /// Language codes of the choices, by VMComboBoxItem.Value.
        /// </summary>
        private static readonly string[] LANGUES = { "fr", "en" };

        private bool _showLoader;
        private string _remarque;

        public bool ShowLoader
        {
            get => _showLoader;
            set
            {
                _showLoader = value;
                OnPropertyChanged(nameof(ShowLoader));
            }
        }

        public List<VMComboBoxItem> Langues { get; set; }
        public VMComboBoxItem SelectedLangue { get; set; }

        public string Remarque
        {
            get => _remarque;
            set
            {
                _remarque = value;
                OnPropertyChanged(nameof(Remarque));
            }
        }

        public Action ValiderAction { get; set; }
        public Action SendRemarqueAction { get; set; }

        private readonly GarsatraWebClient _wsClient;

        public VMParametres()
        {
            _wsClient = WS.NewClient();

            // Each Value must be a valid index into LANGUES, since both the preselection below and
            // ValiderAction read LANGUES[Value].
            Langues = new List<VMComboBoxItem>
            {
                new VMComboBoxItem { Title = Strings.I18N_LANGUE_FR, Value = 0 },
                new VMComboBoxItem { Title = Strings.I18N_LANGUE_EN, Value = 1 }
            };
            // Matches by code through LANGUES[l.Value]; for example, a current language of "en"
            // selects the item with Value 1. Any other current language leaves SelectedLangue
            // null.
            SelectedLangue = Langues.FirstOrDefault(l => LANGUES[l.Value] == i18n.GetCurrentLanguage());

            ValiderAction = new Action((control, context) =>
            {
                // With nothing chosen, nothing is saved and the app is not restarted.
                if (SelectedLangue != null)
                {
                    i18n.SetCurrentLanguage(LANGUES[SelectedLangue.Value]);
                    // The restart comes after the save, so the restarted app reads the new
                    // language.
                    TortezoMobile.RestartApp();
                }
            });

            SendRemarqueAction = new Action((control, context) =>
            {
                // Set before the background task so the loader shows at once. It is reset on the
                // main thread once the call has ended, whatever the outcome.
                ShowLoader = true;
                Task.Run(async () =>
                {
                    // Stays null if PostRemarque throws, which is then reported the same way as an
                    // unsuccessful result.
                    GarsatraWSResult res = null;
                    try
                    {
                        res = await _wsClient.PostRemarque(new RemarqueParams
                        {
                            AccessParams = AccountBusiness.AccessParams,
                            Remarque = Remarque
                        });
                    }
                    catch (Exception)
                    {
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowLoader = false;
                        if (res != null && res.IsSuccess)
                        {
                            // Cleared only on success, so after a failure the typed text is still
                            // there for another try.
                            Remarque = "";
                            TortezoMobile.MainPage.DisplayAlert(Strings.REMARQUE_SUCCES_SEND_TITLE, Strings.REMARQUE_SUCCES_SEND_MESSAGE, Strings.OK);
                        }
                        else
                        {
                            TortezoMobile.MainPage.DisplayAlert(Strings.REMARQUE_ERROR_SEND_TITLE, Strings.REMARQUE_ERROR_SEND_MESSAGE, Strings.OK);
                        }
                    });
                });
            });
        }
    }
}
