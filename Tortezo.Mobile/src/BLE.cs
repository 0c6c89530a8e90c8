using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Tortezo.Mobile
{
    public static class BLE
    {
		private static TaskCompletionSource<bool> _tcsTurnOnBLE = null;

        //Verify that the user has BLE on and ask it to turn it on if needed. Return true if it's turned on. Returns false if the user don't want to.
        public static Task<bool> TurnOnBluetoothIfNeeded()
        {
            // Each call replaces the shared source; the callback below completes the call's own
            // source, so two overlapping calls each get their answer.
            var tcs = _tcsTurnOnBLE = new TaskCompletionSource<bool>();
            // The check and the alert run on the UI thread; the returned task completes once the
            // user has answered.
            Device.BeginInvokeOnMainThread(async () => {
                var scanner = Services.Get<IBLEScannerBuilder>().Create();
                if (!await scanner.IsBluetoothEnabled()) {
                    if (await TortezoMobile.MainPage.DisplayAlert(i18n.Translate("ble_turn_on_title"), i18n.Translate("ble_turn_on_message"), i18n.Translate("ble_turn_on"), i18n.Translate("cancel"))) {

                        // The result is true once the enable request returns, whether or not
                        // Bluetooth actually came on.
                        await scanner.EnableBluetoothAsync();

                        tcs.SetResult(true);
                    }
                    else {
                        tcs.SetResult(false);
                    }
                }
                else {
                    tcs.SetResult(true);
                }
                
            });


            return tcs.Task;
        }
    }
}
