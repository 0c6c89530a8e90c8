/*
 * Holds the paths and protocol constants for a Bluetooth LE firmware update, asks the user to turn
 * Bluetooth on, and loads an update package. LoadManifest calls UnzipDFUArchive, which wipes the
 * cache DFU directory and extracts the archive there. It then reads manifest.json from that
 * directory, takes the application bin and dat file names from it, and returns both files as byte
 * arrays. Everything sits in static members, so the extraction directory and the manifest path are
 * shared by every caller.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Files = Tortezo.Mobile.Files;

namespace DrareTra.Mobile
{
    public static class BLE
    {
        public static string DFU_ARCHIVE_TEST_PATH = Path.Combine(Files.AppResourcesDirectory, "DFU", "archive_test.zip");
        public static string DFU_ARCHIVE_RAW_PATH = Path.Combine(Files.AppResourcesDirectory, "DFU", "archive_raw.zip");
        /// <summary>
        /// Extracted files go to the cache directory, while the packaged archives stay under app
        /// resources.
        /// </summary>
        public static string DFU_DIR = Path.Combine(Files.CacheDirectory, "DFU");
        /// <summary>
        /// Static field initializers run in textual order, so DFU_DIR must stay above this line;
        /// otherwise Path.Combine would receive null and throw.
        /// </summary>
        public static string DFU_MANIFEST_PATH = Path.Combine(DFU_DIR, "manifest.json");

        // BLE CONSTANT
        public const string SERVICE_CAPTEUR = "34120001-b5a3-f393-e0a9-e50e24dcca9e";
        public const string SERVICE_CONFIG = "34120011-b5a3-f393-e0a9-e50e24dcca9e";
        public const string CHARAC_PRESSION_AND_BATTERIE = "34120002-b5a3-f393-e0a9-e50e24dcca9e";
        /// <summary>
        /// The pressure and battery descriptor and the buttonless descriptor have the same UUID
        /// value.
        /// </summary>
        public const string DESCRIPTOR_PRESSION_AND_BATTERIE = "00002902-0000-1000-8000-00805f9b34fb";

        public const string SERVICE_DFU = "0000fe59-0000-1000-8000-00805f9b34fb";
        /// <summary>
        /// The iOS variant is the short form found at the start of SERVICE_DFU, "0000fe59-...".
        /// </summary>
        public const string SERVICE_DFU_IOS = "fe59";
        public const string CHARAC_DFU_CONTROL_POINT = "8ec90001-f315-4f60-9fb8-838830daea50";
        public const string CHARAC_DFU_PACKET = "8ec90002-f315-4f60-9fb8-838830daea50";

        public const string CHARAC_DFU_BUTTONLESS = "8ec90003-f315-4f60-9fb8-838830daea50";
        public const string DESCRIPTOR_BUTTONLESS_DFU = "00002902-0000-1000-8000-00805f9b34fb";
        /// <summary>
        /// Short form of DESCRIPTOR_BUTTONLESS_DFU, as used on iOS.
        /// </summary>
        public const string DESCRIPTOR_BUTTONLESS_DFU_IOS = "2902";

        // BLE DFU
        public static int DFU_STATUS_SUCCESS = 1;
        /// <summary>
        /// Object type bytes that appear as the second byte of the create templates below.
        /// </summary>
        public static byte OBJECT_COMMAND = (byte)0x1;
        public static byte OBJECT_DATA = (byte)0x2;

        public static byte OP_CODE_CREATE_KEY = (byte)0x01;
        public static byte OP_CODE_PACKET_RECEIPT_NOTIF_REQ_KEY = (byte)0x02;
        public static byte OP_CODE_CALCULATE_CHECKSUM_KEY = (byte)0x03;
        public static byte OP_CODE_EXECUTE_KEY = (byte)0x04;
        public static byte OP_CODE_SELECT_OBJECT_KEY = (byte)0x06;
        /// <summary>
        /// Response key kept alongside the request op codes.
        /// </summary>
        public static byte OP_CODE_RESPONSE_CODE_KEY = (byte)0x60;

        /// <summary>
        /// Each template starts with its op code key; the create templates follow it with an object
        /// type. These static arrays are shared and mutable, so any code that fills the trailing
        /// zero bytes must work on a copy, or every later user sees the change.
        /// </summary>
        public static byte[] OP_CODE_CREATE_COMMAND = { OP_CODE_CREATE_KEY, OBJECT_COMMAND, 0x00, 0x00, 0x00, 0x00 };
        public static byte[] OP_CODE_CREATE_DATA = { OP_CODE_CREATE_KEY, OBJECT_DATA, 0x00, 0x00, 0x00, 0x00 };
        public static byte[] OP_CODE_PACKET_RECEIPT_NOTIF_REQ = { OP_CODE_PACKET_RECEIPT_NOTIF_REQ_KEY, 0x00, 0x00 };
        public static byte[] OP_CODE_CALCULATE_CHECKSUM = { OP_CODE_CALCULATE_CHECKSUM_KEY };
        public static byte[] OP_CODE_EXECUTE = { OP_CODE_EXECUTE_KEY };
        public static byte[] OP_CODE_SELECT_OBJECT = { OP_CODE_SELECT_OBJECT_KEY, 0x00 };

        public const string DFU_STATUS_ENTER_DFU_MODE = "DFU : Enter mode";
        public const string DFU_STATUS_RECONNECTING = "DFU : reconnecting";
        public const string DFU_STATUS_RECONNECTED = "DFU : reconnected";
        public const string DFU_STATUS_NOT_RECONNECTED = "DFU : not reconnected";
        public const string DFU_STATUS_SEND_INIT_PACKET = "DFU : send init packet";
        public const string DFU_STATUS_SEND_FIRMWARE = "DFU : send firmware";
        public const string DFU_STATUS_RESTARTING = "DFU : restarting";
        public const string DFU_STATUS_FINISH = "DFU : finish";

        /// <summary>
        /// Response status values kept as ints, separate from the byte op codes above.
        /// </summary>
        public static int OP_CODE_NOT_SUPPORTED = 0x2;
        public static int INVALID_PARAM = 0x3;
        public static int INSUFFICIENT_RESOURCES = 0x4;
        public static int INVALID_OBJECT = 0x5;
        public static int UNSUPPORTED_TYPE = 0x7;
        public static int OPERATION_NOT_PERMITTED = 0x8;
        public static int OPERATION_FAILED = 0xA;
        public static int EXTENDED_ERROR = 0xB;

        /// <summary>
        /// Holds the most recent prompt's completion source; each call overwrites it.
        /// </summary>
        static TaskCompletionSource<bool> _tcsTurnOnBLE;
        /// <summary>
        /// The prompt runs on the main thread because it shows an alert. The returned task
        /// completes only after that callback has run. A second call replaces the shared completion
        /// source, and the first task still completes through its own lambda, which keeps its own
        /// source.
        /// </summary>
        public static Task<bool> TurnOnBluetoothIfNeeded()
        {
            // The local copy is captured by the lambda, so each call completes the source it
            // returned even after the field is replaced.
            var tcs = _tcsTurnOnBLE = new TaskCompletionSource<bool>();

            Device.BeginInvokeOnMainThread(async () => {
                var scanner = Services.Get<IBLEScannerBuilder>().Create();
                // When Bluetooth is already on, the task completes with true and no alert is
                // shown.
                if (!await scanner.IsBluetoothEnabled())
                {
                    var turnOn = await TortezoMobile.MainPage.DisplayAlert(Strings.BLE_TURN_ON_TITLE, Strings.BLE_TURN_ON_MESSAGE, Strings.BLE_TURN_ON, Strings.CANCEL);
                    if (turnOn)
                    {
                        // After enabling finishes, the result is true because of the user's
                        // choice; the adapter state is not checked again.
                        await scanner.EnableBluetoothAsync();
                        tcs.SetResult(true);
                    }
                    else
                    {
                        tcs.SetResult(false);
                    }
                }
                else
                {
                    tcs.SetResult(true);
                }
            });
            return tcs.Task;
        }

        /// <summary>
        /// Traced example: if the manifest names bin_file "app.bin" and dat_file "app.dat", the
        /// result holds the full bytes of DFU_DIR/app.bin and DFU_DIR/app.dat. Each call
        /// re-extracts the archive first.
        /// </summary>
        public static DFUManifest LoadManifest(string archivePath)
        {
            UnzipDFUArchive(archivePath);
            // The manifest is read from a fixed name, so the archive must have manifest.json at
            // its top level.
            DFUManifestRoot manifest = JsonConvert.DeserializeObject<DFUManifestRoot>(FileIOSync.ReadAllText(BLE.DFU_MANIFEST_PATH));

            // The file names are combined with DFU_DIR exactly as given, so a name containing a
            // folder resolves inside the extracted tree.
            string pathApp = Path.Combine(BLE.DFU_DIR, manifest.manifest.application.bin_file);
            string pathInitPacket = Path.Combine(BLE.DFU_DIR, manifest.manifest.application.dat_file);

            byte[] applicationBytes = FileIOSync.ReadAllBytes(pathApp);
            byte[] applicationInitBytes = FileIOSync.ReadAllBytes(pathInitPacket);
            return new DFUManifest()
            {
                ApplicationBytes = applicationBytes,
                ApplicationInitBytes = applicationInitBytes,
            };
        }

        /// <summary>
        /// Deleting the directory recursively before recreating it keeps files from an earlier
        /// archive from mixing with the new ones.
        /// </summary>
        static void UnzipDFUArchive(string archivePath)
        {
            if (FileIOSync.DirectoryExists(BLE.DFU_DIR))
            {
                FileIOSync.DeleteDirectory(BLE.DFU_DIR, true);
            }
            FileIOSync.CreateDirectory(BLE.DFU_DIR);
            FileIOSync.ExtractZip(archivePath, BLE.DFU_DIR);
        }

        public class DFUManifest
        {
            public byte[] ApplicationBytes { get; set; }
            public byte[] ApplicationInitBytes { get; set; }
        }

        /// <summary>
        /// The lowercase property names match the manifest's JSON keys, which Newtonsoft maps by
        /// name.
        /// </summary>
        public class DFUManifestRoot
        {
            public DFUManifestManifest manifest { get; set; }
        }

        public class DFUManifestManifest
        {
            public DFUManifestApplication application { get; set; }
        }

        public class DFUManifestApplication
        {
            public string bin_file { get; set; }
            public string dat_file { get; set; }
        }

        /// <summary>
        /// Plain holder for an object's size limit, offset and CRC32, all stored as int.
        /// </summary>
        public class ObjectInfo
        {
            public int MaxSize { get; set; }
            public int Offset { get; set; }
            public int CRC32 { get; set; }
        }
    }
}
