/*
 * Keeps the user's analytics choice as JSON in a local file and applies it. LoadFirebase restores
 * the choice at startup, and SetFirebase replaces and saves it. Both mirror Activate into
 * TortezoSettings.Firebase.NotSend and start analytics when it is on.
 */
using Tortezo.Mobile;
using static Tortezo.Mobile.Services;
using Newtonsoft.Json;

namespace DrareTra.Mobile
{
    public static class FirebaseBusiness
    {
        private const string FILE_FIREBASE_CACHE = "firebase.conf";

        public static HutFirebase CurrentFirebase { get; set; }

        public static void LoadFirebase()
        {
            // With no saved file, CurrentFirebase keeps its current value, which stays null if
            // nothing was set.
            if (FileIOSync.FileExists(FILE_FIREBASE_CACHE))
            {
                CurrentFirebase = JsonConvert.DeserializeObject<HutFirebase>(FileIOSync.ReadAllText(FILE_FIREBASE_CACHE));
                TortezoSettings.Firebase.NotSend = !CurrentFirebase.Activate;
                if(CurrentFirebase.Activate)
                {
                    // The null-conditional call skips the init when no analytics service is
                    // registered.
                    Services.Analytics?.Init("");
                }
            }
        }

        public static void SetFirebase(HutFirebase Firebase)
        {
            CurrentFirebase = Firebase;
            SaveFirebase();
        }

        /// <summary>
        /// CurrentFirebase must be non-null here; after DeleteFirebase, a direct call throws a
        /// NullReferenceException.
        /// </summary>
        public static void SaveFirebase()
        {
            TortezoSettings.Firebase.NotSend = !CurrentFirebase.Activate;
            if (CurrentFirebase.Activate)
            {
                Services.Analytics?.Init("");
            }
            // The file is written after the settings are applied, so a failed write still leaves
            // the in-memory choice in effect.
            FileIOSync.WriteAllText(FILE_FIREBASE_CACHE, JsonConvert.SerializeObject(CurrentFirebase));
        }

        /// <summary>
        /// This clears only the saved choice. TortezoSettings.Firebase.NotSend keeps whatever
        /// value it last had.
        /// </summary>
        public static void DeleteFirebase()
        {
            if (FileIOSync.FileExists(FILE_FIREBASE_CACHE))
            {
                FileIOSync.DeleteFile(FILE_FIREBASE_CACHE);
            }
            CurrentFirebase = null;
        }
    }

    /// <summary>
    /// Serialized as {"Activate":true} or {"Activate":false}.
    /// </summary>
    public class HutFirebase
    {
        public bool Activate { get; set; }
    }
}
