using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;
using Xamarin.Forms;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Firmware updates of the pressure sensors (update list): the last update the server offers
    /// (LastMAJ) beside each sensor of the user's bikes that a Bluetooth LE scan finds. A row is a
    /// VMMAJCapteur, which the detail page takes as its context. Sending the update to a sensor is
    /// not done here.
    /// </summary>
    [PageViewModel]
    public class VMMAJ : BaseViewModel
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

        public ObservableRangeCollection<VMMAJCapteur> Capteurs { get; set; }

        /// <summary>
        /// The sensors of the user's bikes not found yet, with the bike and wheel they are on.
        /// </summary>
        private readonly List<(string Velo, string Id)> _capteursRecherches;
        private readonly GarsatraWebClient _wsClient;
        private IBLEScanner _scanner;
        private MAJ _maj;

        /// <summary>
        /// Built when the page opens: the search starts at once.
        /// </summary>
        public VMMAJ()
        {
            _wsClient = WS.NewClient();
            Capteurs = new ObservableRangeCollection<VMMAJCapteur>();
            _capteursRecherches = VMVelos.Instance.Velos
                .SelectMany(v => new[] { (v.Name + " - " + Strings.PNEU_AVANT, v.Model.CapteurAvant), (v.Name + " - " + Strings.PNEU_ARRIERE, v.Model.CapteurArriere) })
                .Where(c => !string.IsNullOrEmpty(c.Item2))
                .ToList();

            ShowLoader = true;
            ShowStatus = true;
            Status = Strings.MAJ_SEARCHING;
            Task.Run(() => SearchAsync());
        }

        /// <summary>
        /// Gets the last update, then scans for the sensors once Bluetooth is on. The status tells
        /// why nothing is listed: no update, no sensor, Bluetooth left off, no sensor found.
        /// </summary>
        private async Task SearchAsync()
        {
            GetMAJResult res = null;
            try
            {
                res = await _wsClient.LastMAJ(new GarsatraWSParams
                {
                    AccessParams = AccountBusiness.AccessParams
                });
            }
            catch (Exception)
            {
            }

            if (res == null || !res.IsSuccess || res.MAJ == null)
            {
                Device.BeginInvokeOnMainThread(() => EndSearch(Strings.MAJ_ERROR));
                return;
            }
            _maj = res.MAJ;

            if (_capteursRecherches.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() => EndSearch(Strings.CAPTEUR_NOT_SET));
                return;
            }

            if (!await BLE.TurnOnBluetoothIfNeeded())
            {
                Device.BeginInvokeOnMainThread(() => EndSearch(Strings.BLE_TURN_ON_MESSAGE));
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                _scanner = Services.Get<IBLEScannerBuilder>().Create();
                _scanner.BLEDeviceScanned += Scanner_BLEDeviceScanned;
                _scanner.ScanFinished += Scanner_ScanFinished;
                _scanner.StartScan();
            });
        }

        /// <summary>
        /// A sensor of the user's bikes gets its row the first time it is heard; the scan stops
        /// once every sensor is found.
        /// </summary>
        private void Scanner_BLEDeviceScanned(object sender, IBLEDevice device)
        {
            var id = device.GetId();
            Device.BeginInvokeOnMainThread(() =>
            {
                var trouves = _capteursRecherches.Where(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase)).ToList();
                if (trouves.Count == 0)
                    return;

                foreach (var capteur in trouves)
                    _capteursRecherches.Remove(capteur);
                Capteurs.AddRange(trouves.Select(c => new VMMAJCapteur(c.Velo, c.Id, _maj)));
                ShowStatus = false;

                if (_capteursRecherches.Count == 0)
                    _scanner.StopScan();
            });
        }

        private void Scanner_ScanFinished(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => EndSearch(Capteurs.Count == 0 ? Strings.CAPTEUR_DETECTION_FAILED : null));
        }

        /// <summary>
        /// Hides the loader, and shows status unless it is null.
        /// </summary>
        private void EndSearch(string status)
        {
            ShowLoader = false;
            ShowStatus = status != null;
            Status = status;
        }
    }
}
