using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;

namespace DrareTra.Mobile
{
    /// <summary>
    /// One sensor found by the update list's scan, with the update the server offers for it (a
    /// row of the update list, and the context of its detail page).
    /// </summary>
    [PageViewModel]
    public class VMMAJCapteur : BaseViewModel
    {
        public string Id { get; set; }
        public string VeloName { get; set; }
        public string Version { get; set; }
        public string UpdateMessage { get; set; }
        public string Status { get; set; }

        public VMMAJCapteur(string veloName, string id, MAJ maj)
        {
            Id = id;
            VeloName = veloName;
            Version = string.Format(Strings.MAJ_VERSION, maj.Version);
            UpdateMessage = string.Format(Strings.MAJ_UPDATE_MESSAGE, maj.Version, id);
            Status = Strings.CAPTEUR_DETECTED;
        }
    }
}
