// Stand-in for the servers' databases: everything the stand-in servers keep, in memory. Public so
// that an in-process host or a test can check what the servers kept; lock Lock while reading.
using System;
using System.Collections.Generic;
using System.Linq;
using DrareTra.Web.Client;
using Tortezo.Authentication;

namespace DrareTra.Servers
{
    public class ServerStore
    {
        public ServerStore(Catalogue catalogue)
        {
            Catalogue = catalogue;
        }

        /// <summary>
        /// Every request runs under this lock.
        /// </summary>
        public readonly object Lock = new object();

        public Catalogue Catalogue { get; }

        #region sign-in
        /// <summary>
        /// Accounts of every directory.
        /// </summary>
        public List<Compte> Comptes { get; } = new List<Compte>();

        /// <summary>
        /// Session token (AccessParams.Token) -> account id.
        /// </summary>
        public Dictionary<string, Guid> Sessions { get; } = new Dictionary<string, Guid>();

        /// <summary>
        /// Password reset mails sent by ForgetPassword.
        /// </summary>
        public List<Mail> MailsMotDePasse { get; } = new List<Mail>();
        #endregion

        #region backend
        /// <summary>
        /// Bikes; VignetteUrl holds the photo's path ("/files/velos/..."), made absolute in replies.
        /// </summary>
        public List<Velo> Velos { get; } = new List<Velo>();

        /// <summary>
        /// Tyres entered by users (IsAutreMarque), referenced by their bikes.
        /// </summary>
        public List<Pneu> PneusAutreMarque { get; } = new List<Pneu>();

        public List<AmiInvitation> Invitations { get; } = new List<AmiInvitation>();
        public List<AmiMapping> Amis { get; } = new List<AmiMapping>();
        public List<Parcours> Parcours { get; } = new List<Parcours>();

        /// <summary>
        /// Rides as stored (no Parcours, OrganisateurNom or InvitedUsers; replies fill them).
        /// </summary>
        public List<Sortie> Sorties { get; } = new List<Sortie>();

        /// <summary>
        /// One per user and ride; Data is the ride data JSON, KmlUrl the KML path ("/files/kml/...").
        /// </summary>
        public List<SortieParticipation> Participations { get; } = new List<SortieParticipation>();

        public List<Remarque> Remarques { get; } = new List<Remarque>();

        /// <summary>
        /// Newsletter state by lower-case e-mail (the last Subscribe call for it).
        /// </summary>
        public Dictionary<string, Abonnement> Newsletter { get; } = new Dictionary<string, Abonnement>();

        /// <summary>
        /// Invitation mails sent by InviteFriend.
        /// </summary>
        public List<Mail> MailsInvitation { get; } = new List<Mail>();

        /// <summary>
        /// Push notifications the backend would send (friend request, ride invitation); nothing
        /// delivers them, a host may hand them to the phone.
        /// </summary>
        public List<Notification> Notifications { get; } = new List<Notification>();
        #endregion

        #region push (EPNS)
        /// <summary>
        /// Registrations by user_id.
        /// </summary>
        public Dictionary<int, PushUser> PushUsers { get; } = new Dictionary<int, PushUser>();
        public int NextPushUserId { get; set; } = 1;
        #endregion

        #region files
        /// <summary>
        /// Files served under /files/, by path after "/files/" (e.g. "avatars/&lt;guid&gt;.png").
        /// </summary>
        public Dictionary<string, Fichier> Fichiers { get; } = new Dictionary<string, Fichier>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Keeps bytes under a new name in folder and returns its path ("/files/folder/name.ext").
        /// </summary>
        public string AjouterFichier(string dossier, byte[] bytes, string ext)
        {
            if (string.IsNullOrEmpty(ext))
                ext = Fichier.ExtensionDe(bytes);
            if (!ext.StartsWith("."))
                ext = "." + ext;
            var path = dossier + "/" + Guid.NewGuid().ToString("N") + ext.ToLowerInvariant();
            Fichiers[path] = new Fichier { Bytes = bytes, ContentType = Fichier.ContentTypeDe(path) };
            return "/files/" + path;
        }
        #endregion

        public Compte CompteParToken(string token)
        {
            if (string.IsNullOrEmpty(token) || !Sessions.TryGetValue(token, out var id))
                return null;
            return Comptes.FirstOrDefault(c => c.Id == id);
        }

        public Compte CompteParId(Guid id)
        {
            return Comptes.FirstOrDefault(c => c.Id == id);
        }
    }

    /// <summary>
    /// An account of the sign-in service. Social accounts have Service/IdentiteFournisseur and no
    /// password.
    /// </summary>
    public class Compte
    {
        public Guid Id { get; set; }
        public Guid DirectoryId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public byte[] Sel { get; set; }
        public byte[] HashMotDePasse { get; set; }
        public OAuth2Service Service { get; set; }
        public string IdentiteFournisseur { get; set; }

        /// <summary>
        /// Provider profile JSON of a social account (TortezoUserInfos.Data).
        /// </summary>
        public string Data { get; set; }

        public List<Propriete> Proprietes { get; } = new List<Propriete>();

        /// <summary>
        /// "First Last", else the e-mail, else "".
        /// </summary>
        public string NomComplet
        {
            get
            {
                var nom = ((FirstName ?? "") + " " + (LastName ?? "")).Trim();
                return nom.Length > 0 ? nom : (Email ?? "");
            }
        }
    }

    /// <summary>
    /// A user property; a file property keeps its path in Fichier and answers its absolute URL.
    /// </summary>
    public class Propriete
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Fichier { get; set; }
    }

    public class Mail
    {
        public DateTime Date { get; set; }
        public Guid? De { get; set; }
        public string A { get; set; }
        public string Sujet { get; set; }
        public string Corps { get; set; }
    }

    public class Remarque
    {
        public DateTime Date { get; set; }
        public Guid UserId { get; set; }
        public string Texte { get; set; }
    }

    public class Abonnement
    {
        public DateTime Date { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool Abonne { get; set; }
    }

    /// <summary>
    /// A push for a user (alias = user id): title, text and the action URI (payload "ec_action").
    /// </summary>
    public class Notification
    {
        public DateTime Date { get; set; }
        public Guid UserId { get; set; }
        public string Titre { get; set; }
        public string Message { get; set; }
        public string Action { get; set; }
    }

    public class Fichier
    {
        public byte[] Bytes { get; set; }
        public string ContentType { get; set; }

        /// <summary>
        /// Blank 64x64 light grey PNG, answered for any missing image.
        /// </summary>
        public static readonly byte[] Placeholder = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAIAAAAlC+aJAAAATElEQVR42u3PMQ0AAAwDoPpXWSmVsHsJOCB9LgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIClwGSdQJ3xLKCBAAAAABJRU5ErkJggg==");

        public static string ExtensionDe(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 4 && bytes[0] == 0x89 && bytes[1] == 0x50 && bytes[2] == 0x4E && bytes[3] == 0x47)
                return ".png";
            if (bytes != null && bytes.Length > 3 && bytes[0] == 0x47 && bytes[1] == 0x49 && bytes[2] == 0x46)
                return ".gif";
            return ".jpg";
        }

        public static string ContentTypeDe(string path)
        {
            switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                case ".kml": return "application/vnd.google-earth.kml+xml";
                case ".zip": return "application/zip";
                case ".json": return "application/json";
                default: return "application/octet-stream";
            }
        }

        public static bool EstImage(string path)
        {
            return ContentTypeDe(path).StartsWith("image/");
        }
    }
}
