// Stand-in for the maker's sign-in service, on the routes that stubs/Tortezo.Authentication calls
// (POST, JSON body, the result as JSON): /auth/login, /auth/register, /auth/forgetpassword,
// /auth/updateuser, /auth/userinfos. Accounts per DirectoryId, passwords hashed with PBKDF2 and a
// salt, random session tokens (AccessParams.Token). Social sign-ins (Facebook, Google, Twitter)
// take the provider's token as the provider identity, without calling any provider; the first one
// creates an account with no e-mail. Also the providers' own stand-in: GET /plus/v1/people/me.
// Error codes: 1 unknown session, 2 e-mail already used, 3 wrong e-mail or password,
// 4 missing field, 5 unknown e-mail, 6 server error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Tortezo.Authentication;

namespace DrareTra.Servers
{
    internal static class AuthRoutes
    {
        public const int ERREUR_SESSION = 1;
        public const int ERREUR_EMAIL_EXISTE = 2;
        public const int ERREUR_IDENTIFIANTS = 3;
        public const int ERREUR_CHAMP_MANQUANT = 4;
        public const int ERREUR_EMAIL_INCONNU = 5;
        public const int ERREUR_SERVEUR = 6;

        private const int ITERATIONS = 10000;

        public static void Map(WebApplication app, ServerStore store)
        {
            Post<LoginParams>(app, store, "/auth/login", (p, b) => Login(store, p, b));
            Post<RegisterParams>(app, store, "/auth/register", (p, b) => Register(store, p, b));
            Post<ForgetPasswordParams>(app, store, "/auth/forgetpassword", (p, b) => ForgetPassword(store, p));
            Post<UpdateUserParams>(app, store, "/auth/updateuser", (p, b) => UpdateUser(store, p));
            Post<GetUserInfosParams>(app, store, "/auth/userinfos", (p, b) => GetUserInfos(store, p, b));

            app.MapGet("/plus/v1/people/me", async (HttpContext ctx) =>
            {
                string token = ctx.Request.Query["access_token"];
                // Only the access_token query parameter is read here, so a token sent in an
                // Authorization Bearer header gets 401 in this stub, while Google's API accepts
                // the token either way.
                if (string.IsNullOrEmpty(token))
                {
                    await Http.WriteJson(ctx, new { error = new { code = 401, message = "access_token manquant" } }, 401);
                    return;
                }
                // Any non-empty token gets a profile built from the token string itself, with no
                // check. Google's endpoint checks the token instead and answers 401 for one it did
                // not issue.
                await Http.WriteJson(ctx, ProfilFournisseur(OAuth2Service.Google, token, Http.BaseUrl(ctx)));
            });
        }

        private static void Post<T>(WebApplication app, ServerStore store, string route, Func<T, string, AuthenticationResult> handler)
        {
            app.MapPost(route, async (HttpContext ctx) =>
            {
                AuthenticationResult result;
                try
                {
                    var p = await Http.ReadJson<T>(ctx);
                    lock (store.Lock)
                    {
                        result = p == null ? Echec(new AuthenticationResult(), ERREUR_CHAMP_MANQUANT, "Requête vide") : handler(p, Http.BaseUrl(ctx));
                    }
                }
                catch (Exception e)
                {
                    result = Echec(new AuthenticationResult(), ERREUR_SERVEUR, e.Message);
                }
                await Http.WriteJson(ctx, result);
            });
        }

        private static T Echec<T>(T result, int code, string message) where T : AuthenticationResult
        {
            result.IsSuccess = false;
            result.Error = new AuthenticationError { Code = code, Message = message };
            return result;
        }

        #region calls
        private static LoginResult Login(ServerStore store, LoginParams p, string baseUrl)
        {
            var access = p.AccessParams;
            if (access == null)
                return Echec(new LoginResult(), ERREUR_CHAMP_MANQUANT, "AccessParams manquant");

            Compte compte;
            if (access.OAuth2Service == OAuth2Service.Tortezo)
            {
                var email = access.TortezoParams?.Email?.Trim();
                compte = ParEmail(store, p.DirectoryId, email);
                if (compte == null || compte.HashMotDePasse == null || !Verifier(compte, access.TortezoParams.Password))
                    return Echec(new LoginResult(), ERREUR_IDENTIFIANTS, "E-mail ou mot de passe incorrect");
            }
            else
            {
                var identite = IdentiteFournisseur(access);
                if (string.IsNullOrEmpty(identite))
                    return Echec(new LoginResult(), ERREUR_CHAMP_MANQUANT, "Jeton du fournisseur manquant");

                compte = store.Comptes.FirstOrDefault(c => c.DirectoryId == p.DirectoryId && c.Service == access.OAuth2Service && c.IdentiteFournisseur == identite);
                if (compte == null)
                {
                    // First social sign-in: an account with no e-mail; the app copies the
                    // provider's e-mail and picture into it (UpdateUser).
                    compte = new Compte
                    {
                        Id = Guid.NewGuid(),
                        DirectoryId = p.DirectoryId,
                        Service = access.OAuth2Service,
                        IdentiteFournisseur = identite,
                        FirstName = identite.Split(':').Last(),
                        LastName = access.OAuth2Service.ToString()
                    };
                    store.Comptes.Add(compte);
                }
                compte.Data = JsonConvert.SerializeObject(ProfilFournisseur(access.OAuth2Service, identite, baseUrl));
            }

            // The session the app saves holds the token, never the password.
            if (access.TortezoParams != null)
                access.TortezoParams.Password = null;
            access.Token = NouveauToken(store, compte);
            return new LoginResult { IsSuccess = true, AccessParams = access, UserInfos = Infos(compte, baseUrl) };
        }

        private static LoginResult Register(ServerStore store, RegisterParams p, string baseUrl)
        {
            var email = p.Email?.Trim();
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(p.Password))
                return Echec(new LoginResult(), ERREUR_CHAMP_MANQUANT, "E-mail et mot de passe obligatoires");
            if (ParEmail(store, p.DirectoryId, email) != null)
                return Echec(new LoginResult(), ERREUR_EMAIL_EXISTE, "Un compte existe déjà avec cette adresse e-mail");

            var compte = new Compte
            {
                Id = Guid.NewGuid(),
                DirectoryId = p.DirectoryId,
                Email = email,
                FirstName = p.FirstName,
                LastName = p.LastName,
                Service = OAuth2Service.Tortezo
            };
            DefinirMotDePasse(compte, p.Password);
            DefinirProprietes(store, compte, p.Properties);
            store.Comptes.Add(compte);

            var access = new AccessParams
            {
                OAuth2Service = OAuth2Service.Tortezo,
                TortezoParams = new TortezoParams { Email = email }
            };
            access.Token = NouveauToken(store, compte);
            return new LoginResult { IsSuccess = true, AccessParams = access, UserInfos = Infos(compte, baseUrl) };
        }

        private static AuthenticationResult ForgetPassword(ServerStore store, ForgetPasswordParams p)
        {
            var compte = ParEmail(store, p.DirectoryId, p.Email?.Trim());
            if (compte == null)
                return Echec(new AuthenticationResult(), ERREUR_EMAIL_INCONNU, "Adresse e-mail inconnue");

            store.MailsMotDePasse.Add(new Mail
            {
                Date = DateTime.UtcNow,
                De = null,
                A = compte.Email,
                Sujet = "Réinitialisation de votre mot de passe",
                Corps = "Bonjour " + compte.NomComplet + ",\nsuivez ce lien pour choisir un nouveau mot de passe."
            });
            return new AuthenticationResult { IsSuccess = true };
        }

        private static AuthenticationResult UpdateUser(ServerStore store, UpdateUserParams p)
        {
            var compte = store.CompteParToken(p.AccessParams?.Token);
            if (compte == null)
                return Echec(new AuthenticationResult(), ERREUR_SESSION, "Session inconnue");

            if (!string.IsNullOrWhiteSpace(p.NewEmail))
            {
                var email = p.NewEmail.Trim();
                var autre = ParEmail(store, compte.DirectoryId, email);
                if (autre != null && autre != compte)
                    return Echec(new AuthenticationResult(), ERREUR_EMAIL_EXISTE, "Un compte existe déjà avec cette adresse e-mail");
                compte.Email = email;
            }
            if (!string.IsNullOrEmpty(p.NewPassword))
                DefinirMotDePasse(compte, p.NewPassword);
            if (p.FirstName != null)
                compte.FirstName = p.FirstName;
            if (p.LastName != null)
                compte.LastName = p.LastName;
            DefinirProprietes(store, compte, p.Properties);

            return new AuthenticationResult { IsSuccess = true };
        }

        private static GetUserInfosResult GetUserInfos(ServerStore store, GetUserInfosParams p, string baseUrl)
        {
            var compte = store.CompteParToken(p.AccessParams?.Token);
            if (compte == null)
                return Echec(new GetUserInfosResult(), ERREUR_SESSION, "Session inconnue");
            return new GetUserInfosResult { IsSuccess = true, UserInfos = Infos(compte, baseUrl) };
        }
        #endregion

        #region helpers
        private static Compte ParEmail(ServerStore store, Guid directoryId, string email)
        {
            if (string.IsNullOrEmpty(email))
                return null;
            return store.Comptes.FirstOrDefault(c => c.DirectoryId == directoryId && string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        private static string NouveauToken(ServerStore store, Compte compte)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
            store.Sessions[token] = compte.Id;
            return token;
        }

        private static void DefinirMotDePasse(Compte compte, string password)
        {
            compte.Sel = RandomNumberGenerator.GetBytes(16);
            compte.HashMotDePasse = Rfc2898DeriveBytes.Pbkdf2(password, compte.Sel, ITERATIONS, HashAlgorithmName.SHA256, 32);
        }

        private static bool Verifier(Compte compte, string password)
        {
            if (password == null)
                return false;
            var hash = Rfc2898DeriveBytes.Pbkdf2(password, compte.Sel, ITERATIONS, HashAlgorithmName.SHA256, 32);
            return CryptographicOperations.FixedTimeEquals(hash, compte.HashMotDePasse);
        }

        /// <summary>
        /// A property with file bytes is kept under /files/avatars|proprietes and its Value becomes
        /// the file's URL; a plain property keeps its Value.
        /// </summary>
        private static void DefinirProprietes(ServerStore store, Compte compte, List<WSUserProperty> properties)
        {
            if (properties == null)
                return;
            foreach (var prop in properties.Where(pr => pr != null && pr.Name != null))
            {
                var propriete = compte.Proprietes.FirstOrDefault(pr => pr.Name == prop.Name);
                if (propriete == null)
                {
                    propriete = new Propriete { Name = prop.Name };
                    compte.Proprietes.Add(propriete);
                }
                if (prop.ValueFile != null && prop.ValueFile.Bytes != null)
                {
                    propriete.Fichier = store.AjouterFichier(prop.Name == "avatar" ? "avatars" : "proprietes", prop.ValueFile.Bytes, prop.ValueFile.Ext);
                    propriete.Value = null;
                }
                else
                {
                    propriete.Fichier = null;
                    propriete.Value = prop.Value;
                }
            }
        }

        public static string ValeurPropriete(Compte compte, string name, string baseUrl)
        {
            var propriete = compte.Proprietes.FirstOrDefault(pr => pr.Name == name);
            if (propriete == null)
                return null;
            return propriete.Fichier != null ? baseUrl + propriete.Fichier : propriete.Value;
        }

        private static TortezoUserInfos Infos(Compte compte, string baseUrl)
        {
            return new TortezoUserInfos
            {
                Id = compte.Id,
                Email = compte.Email,
                FirstName = compte.FirstName,
                LastName = compte.LastName,
                Data = compte.Data,
                Properties = compte.Proprietes.Select(pr => new WSUserProperty { Name = pr.Name, Value = ValeurPropriete(compte, pr.Name, baseUrl) }).ToList()
            };
        }

        private static string IdentiteFournisseur(AccessParams access)
        {
            switch (access.OAuth2Service)
            {
                case OAuth2Service.Facebook: return access.FacebookParams?.AccessToken;
                case OAuth2Service.Google: return access.GoogleParams?.AccessToken;
                case OAuth2Service.Twitter: return access.TwitterParams?.Token;
                default: return null;
            }
        }

        /// <summary>
        /// The profile JSON a provider would give for this identity, as VMLogin reads it: an
        /// e-mail made from the token and a picture on this server (a blank placeholder).
        /// </summary>
        public static object ProfilFournisseur(OAuth2Service service, string identite, string baseUrl)
        {
            var nom = Regex.Replace(identite.ToLowerInvariant(), "[^a-z0-9._-]", "-");
            var fournisseur = service.ToString().ToLowerInvariant();
            var email = nom + "@" + fournisseur + ".test";
            var image = baseUrl + "/files/social/" + fournisseur + "/" + nom;
            switch (service)
            {
                case OAuth2Service.Facebook:
                    return new { email, picture = new { data = new { url = image + ".png" } } };
                case OAuth2Service.Google:
                    return new { image = new { url = image + ".png?sz=50" }, emails = new[] { new { value = email } } };
                default:
                    return new { email, ProfileImageUrl = image + "_normal.png" };
            }
        }
        #endregion
    }
}
