// Stand-in for the app backend that DrareTra.Web.Client GarsatraWebClient calls: the 24 POST /api/... routes
// (matched case-insensitively), each answering HTTP 200 with the result JSON of the DrareTra.Web.Client classes
// (Newtonsoft.Json default settings). The caller is the account whose session token is in the
// body's AccessParams.Token (unknown: IsSuccess false, Error 1 AccessDenied). Any exception gives
// Error 6 (UnhandledServerError). Bikes, friends, routes, rides, ride data, remarks, newsletter and
// mails are kept in the ServerStore; the catalogue comes from catalogue.json.
// Wire numbers: UserInfosType 0 request sent (INVITE), 1 friend (AMI), 2 request received
// (INVITATION, with InvitationId), 3 none (AUCUN); SortieParticipationStatus 0 pending,
// 1 accepted, 2 refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Text;
using DrareTra.Web.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace DrareTra.Servers
{
    internal class BackendRoutes
    {
        public const ExceptionCode UnhandledServerError = (ExceptionCode)6;

        public const UserInfosType INVITE = (UserInfosType)0;
        public const UserInfosType AMI = (UserInfosType)1;
        public const UserInfosType INVITATION = (UserInfosType)2;
        public const UserInfosType AUCUN = (UserInfosType)3;

        public const SortieParticipationStatus EN_ATTENTE = (SortieParticipationStatus)0;
        public const SortieParticipationStatus ACCEPTE = (SortieParticipationStatus)1;
        public const SortieParticipationStatus REFUSE = (SortieParticipationStatus)2;

        /// <summary>
        /// Weight accepted by SortieParticipationData, in kg; 0 means not given.
        /// </summary>
        public const int POIDS_MAX = 300;

        private readonly ServerStore _store;
        private Catalogue Catalogue => _store.Catalogue;

        /// <summary>
        /// The call being answered: its caller and the server's base URL.
        /// </summary>
        private Compte _appelant;
        private string _base;

        private BackendRoutes(ServerStore store)
        {
            _store = store;
        }

        public static void Map(WebApplication app, ServerStore store)
        {
            var b = new BackendRoutes(store);
            b.Post<GarsatraWSParams>(app, "/api/velos", b.GetVelos);
            b.Post<GetVeloParams>(app, "/api/velos/detail", b.GetVelo);
            b.Post<CreateVeloParams>(app, "/api/velos/create", b.CreateVelo);
            b.Post<EditVeloParams>(app, "/api/velos/edit", b.EditVelo);
            b.Post<DeleteVeloParams>(app, "/api/velos/delete", b.DeleteVelo);
            b.Post<SearchFriendsParams>(app, "/api/friends/search", b.SearchFriends);
            b.Post<AddFriendParams>(app, "/api/friends/add", b.AddFriend);
            b.Post<RespondToFriendInvitationParams>(app, "/api/friends/respond", b.RespondToFriendInvitation);
            b.Post<GarsatraWSParams>(app, "/api/friends", b.GetFriends);
            b.Post<DeleteFriendParams>(app, "/api/friends/delete", b.DeleteFriend);
            b.Post<GarsatraWSParams>(app, "/api/user", b.GetUserId);
            b.Post<InviteFriendParams>(app, "/api/invite", b.InviteFriend);
            b.Post<GarsatraWSParams>(app, "/api/guidemontages", b.GetGuideMontages);
            b.Post<GarsatraWSParams>(app, "/api/guides", b.GetGuides);
            b.Post<GarsatraWSParams>(app, "/api/badges", b.GetBadges);
            b.Post<GarsatraWSParams>(app, "/api/getsortieparticipations", b.GetSortieParticipations);
            b.Post<GarsatraWSParams>(app, "/api/pneus", b.GetPneus);
            b.Post<GarsatraWSParams>(app, "/api/parcours", b.GetParcours);
            b.Post<CreateEditSortieParams>(app, "/api/createeditsortie", b.CreateEditSortie);
            b.Post<SortieParticipationReponseParams>(app, "/api/SortieParticipationReponse", b.SortieParticipationReponse);
            b.Post<SortieParticipationDataParams>(app, "/api/SortieParticipationData", b.SortieParticipationData);
            b.Post<RemarqueParams>(app, "/api/remarque", b.PostRemarque);
            b.Post<GarsatraWSParams>(app, "/api/lastmaj", b.LastMAJ);
            b.Post<SubscriberParams>(app, "/api/subscribe", b.Subscribe);
        }

        private void Post<T>(WebApplication app, string route, Func<T, GarsatraWSResult> handler) where T : GarsatraWSParams
        {
            app.MapPost(route, async (HttpContext ctx) =>
            {
                GarsatraWSResult result;
                try
                {
                    var p = await Http.ReadJson<T>(ctx);
                    lock (_store.Lock)
                    {
                        _appelant = _store.CompteParToken(p?.AccessParams?.Token);
                        _base = Http.BaseUrl(ctx);
                        result = _appelant == null
                            ? Erreur(ExceptionCode.AccessDenied, "Accès refusé : session inconnue")
                            : handler(p);
                        _appelant = null;
                    }
                }
                catch (Exception e)
                {
                    result = Erreur(UnhandledServerError, e.Message);
                }
                await Http.WriteJson(ctx, result);
            });
        }

        private static GarsatraWSResult Erreur(ExceptionCode code, string message)
        {
            return new GarsatraWSResult { IsSuccess = false, Error = new GarsatraError { Code = code, Message = message } };
        }

        private static GarsatraWSResult Ok()
        {
            return new GarsatraWSResult { IsSuccess = true };
        }

        #region bikes
        private GarsatraWSResult GetVelos(GarsatraWSParams p)
        {
            return new GetVelosResult
            {
                IsSuccess = true,
                Velos = _store.Velos.Where(v => v.UserId == _appelant.Id).Select(VeloComplet).ToList()
            };
        }

        private GarsatraWSResult GetVelo(GetVeloParams p)
        {
            var velo = VeloDuAppelant(p.VeloId);
            if (velo == null)
                return Erreur(ExceptionCode.VeloDoesNotExist, "Ce vélo n'existe pas");
            return new GetVeloResult { IsSuccess = true, Velo = VeloComplet(velo) };
        }

        private GarsatraWSResult CreateVelo(CreateVeloParams p)
        {
            var velo = new Velo { Id = Guid.NewGuid(), UserId = _appelant.Id };
            RemplirVelo(velo, p.Name, p.PratiqueId, p.SousPratiqueId, p.VeloTypeId, p.PneuAvantId, p.PneuArriereId,
                p.CapteurAvant, p.CapteurArriere, p.PneuAvantAutreMarque, p.PneuArriereAutreMarque, p.Vignette);
            _store.Velos.Add(velo);
            return new CreateVeloResult { IsSuccess = true, VeloId = velo.Id };
        }

        private GarsatraWSResult EditVelo(EditVeloParams p)
        {
            var velo = VeloDuAppelant(p.VeloId);
            if (velo == null)
                return Erreur(ExceptionCode.VeloDoesNotExist, "Ce vélo n'existe pas");
            RemplirVelo(velo, p.Name, p.PratiqueId, p.SousPratiqueId, p.VeloTypeId, p.PneuAvantId, p.PneuArriereId,
                p.CapteurAvant, p.CapteurArriere, p.PneuAvantAutreMarque, p.PneuArriereAutreMarque, p.Vignette);
            return Ok();
        }

        private GarsatraWSResult DeleteVelo(DeleteVeloParams p)
        {
            var velo = VeloDuAppelant(p.VeloId);
            if (velo == null)
                return Erreur(ExceptionCode.VeloDoesNotExist, "Ce vélo n'existe pas");
            _store.Velos.Remove(velo);
            return Ok();
        }

        private Velo VeloDuAppelant(Guid id)
        {
            return _store.Velos.FirstOrDefault(v => v.Id == id && v.UserId == _appelant.Id);
        }

        /// <summary>
        /// A tyre id of Guid.Empty means "other brand": the AutreMarque tyre is kept as the user's
        /// own. A null photo keeps the current one.
        /// </summary>
        private void RemplirVelo(Velo velo, string name, Guid pratiqueId, Guid? sousPratiqueId, Guid typeId, Guid pneuAvantId, Guid pneuArriereId,
            string capteurAvant, string capteurArriere, Pneu autreAvant, Pneu autreArriere, byte[] vignette)
        {
            velo.Name = name;
            velo.PratiqueId = pratiqueId;
            velo.SousPratiqueId = sousPratiqueId;
            velo.TypeId = typeId;
            velo.PneuAvantId = PneuChoisi(pneuAvantId, autreAvant, pratiqueId);
            velo.PneuArriereId = PneuChoisi(pneuArriereId, autreArriere, pratiqueId);
            velo.CapteurAvant = capteurAvant;
            velo.CapteurArriere = capteurArriere;
            if (vignette != null && vignette.Length > 0)
                velo.VignetteUrl = _store.AjouterFichier("velos", vignette, null);
        }

        private Guid? PneuChoisi(Guid id, Pneu autreMarque, Guid pratiqueId)
        {
            if (id != Guid.Empty)
                return id;
            if (autreMarque == null)
                return null;
            var pneu = Http.Copie(autreMarque);
            pneu.Id = Guid.NewGuid();
            pneu.IsAutreMarque = true;
            pneu.Pratique = null;
            pneu.SousPratique = null;
            if (pneu.PratiqueId == Guid.Empty)
                pneu.PratiqueId = pratiqueId;
            _store.PneusAutreMarque.Add(pneu);
            return pneu.Id;
        }

        private Velo VeloComplet(Velo stored)
        {
            if (stored == null)
                return null;
            var velo = Http.Copie(stored);
            velo.Pratique = Pratique(velo.PratiqueId);
            velo.SousPratique = SousPratique(velo.SousPratiqueId);
            velo.Type = Http.Copie(Catalogue.Types.FirstOrDefault(t => t.Id == velo.TypeId));
            velo.PneuAvant = PneuComplet(velo.PneuAvantId);
            velo.PneuArriere = PneuComplet(velo.PneuArriereId);
            velo.VignetteUrl = Http.Absolu(_base, stored.VignetteUrl);
            return velo;
        }

        private VeloPratique Pratique(Guid id)
        {
            return Http.Copie(Catalogue.Pratiques.FirstOrDefault(pr => pr.Id == id));
        }

        private VeloSousPratique SousPratique(Guid? id)
        {
            var sp = Http.Copie(Catalogue.SousPratiques.FirstOrDefault(s => s.Id == id));
            if (sp != null)
                sp.VeloPratique = Pratique(sp.VeloPratiqueId);
            return sp;
        }

        private Pneu PneuComplet(Guid? id)
        {
            if (id == null)
                return null;
            var pneu = Http.Copie(Catalogue.Pneus.FirstOrDefault(pn => pn.Id == id) ?? _store.PneusAutreMarque.FirstOrDefault(pn => pn.Id == id));
            if (pneu != null)
            {
                pneu.Pratique = Pratique(pneu.PratiqueId);
                pneu.SousPratique = SousPratique(pneu.SousPratiqueId);
            }
            return pneu;
        }
        #endregion

        #region friends
        private GarsatraWSResult SearchFriends(SearchFriendsParams p)
        {
            var texte = (p.Email ?? "").Trim();
            var users = _store.Comptes
                .Where(c => c.DirectoryId == _appelant.DirectoryId && c.Id != _appelant.Id)
                .Where(c => (c.Email ?? "").IndexOf(texte, StringComparison.OrdinalIgnoreCase) >= 0
                    || c.NomComplet.IndexOf(texte, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(c => InfosUtilisateur(c, Relation(c.Id, out var invitationId), invitationId))
                .ToList();
            return new SearchFriendsResult { IsSuccess = true, Users = users };
        }

        private GarsatraWSResult AddFriend(AddFriendParams p)
        {
            var ami = _store.CompteParId(p.AmiId);
            if (ami == null || ami.Id == _appelant.Id)
                return Erreur(ExceptionCode.Unknown, "Utilisateur inconnu");
            if (Relation(ami.Id, out var invitationId) == AUCUN)
            {
                var invitation = new AmiInvitation { Id = Guid.NewGuid(), UserId = _appelant.Id, AmiUserId = ami.Id };
                _store.Invitations.Add(invitation);
                Notifier(ami.Id, "Nouvelle demande d'ami", _appelant.NomComplet + " souhaite vous ajouter à ses amis", "garsatra://invitation/" + invitation.Id);
            }
            return Ok();
        }

        private GarsatraWSResult RespondToFriendInvitation(RespondToFriendInvitationParams p)
        {
            var invitation = _store.Invitations.FirstOrDefault(i => i.Id == p.InvitationId && i.AmiUserId == _appelant.Id);
            if (invitation == null)
                return Erreur(ExceptionCode.Unknown, "Invitation inconnue");
            _store.Invitations.Remove(invitation);
            if (p.Accept)
                _store.Amis.Add(new AmiMapping { Id = Guid.NewGuid(), User1Id = invitation.UserId, User2Id = invitation.AmiUserId });
            return Ok();
        }

        private GarsatraWSResult GetFriends(GarsatraWSParams p)
        {
            var friends = _store.Comptes
                .Where(c => c.Id != _appelant.Id)
                .Select(c => new { Compte = c, Type = Relation(c.Id, out var invitationId), InvitationId = invitationId })
                .Where(x => x.Type != AUCUN)
                .Select(x => InfosUtilisateur(x.Compte, x.Type, x.InvitationId))
                .ToList();
            return new GetFriendsResult { IsSuccess = true, Friends = friends };
        }

        /// <summary>
        /// Ends the friendship with AmiId, and any request between the two.
        /// </summary>
        private GarsatraWSResult DeleteFriend(DeleteFriendParams p)
        {
            _store.Amis.RemoveAll(a => EstPaire(a.User1Id, a.User2Id, p.AmiId));
            _store.Invitations.RemoveAll(i => EstPaire(i.UserId, i.AmiUserId, p.AmiId));
            return Ok();
        }

        private GarsatraWSResult GetUserId(GarsatraWSParams p)
        {
            return new GetUserIdResult { IsSuccess = true, UserId = _appelant.Id };
        }

        private GarsatraWSResult InviteFriend(InviteFriendParams p)
        {
            try
            {
                var adresse = new MailAddress((p.FriendEmail ?? "").Trim());
                if (adresse.Address != (p.FriendEmail ?? "").Trim() || !adresse.Host.Contains("."))
                    throw new FormatException();
            }
            catch (FormatException)
            {
                return Erreur(ExceptionCode.AddressMailNotValid, "Adresse e-mail invalide");
            }
            _store.MailsInvitation.Add(new Mail { Date = DateTime.UtcNow, De = _appelant.Id, A = p.FriendEmail.Trim(), Sujet = p.Subject, Corps = p.Body });
            return Ok();
        }

        private GarsatraWSResult GetBadges(GarsatraWSParams p)
        {
            var count = _store.Invitations.Count(i => i.AmiUserId == _appelant.Id);
            return new GetBadgesResult
            {
                IsSuccess = true,
                FriendsBadges = count.ToString(CultureInfo.InvariantCulture),
                FriendsBadgesVisible = count > 0 || Catalogue.Badges.VisibleSiZero
            };
        }

        private bool EstPaire(Guid a, Guid b, Guid autre)
        {
            return (a == _appelant.Id && b == autre) || (a == autre && b == _appelant.Id);
        }

        /// <summary>
        /// How the user autre stands with the caller.
        /// </summary>
        private UserInfosType Relation(Guid autre, out Guid? invitationId)
        {
            invitationId = null;
            if (_store.Amis.Any(a => EstPaire(a.User1Id, a.User2Id, autre)))
                return AMI;
            var envoyee = _store.Invitations.FirstOrDefault(i => i.UserId == _appelant.Id && i.AmiUserId == autre);
            if (envoyee != null)
            {
                invitationId = envoyee.Id;
                return INVITE;
            }
            var recue = _store.Invitations.FirstOrDefault(i => i.UserId == autre && i.AmiUserId == _appelant.Id);
            if (recue != null)
            {
                invitationId = recue.Id;
                return INVITATION;
            }
            return AUCUN;
        }

        private UserInfos InfosUtilisateur(Compte c, UserInfosType type, Guid? invitationId)
        {
            return new UserInfos
            {
                Id = c.Id,
                Email = c.Email ?? "",
                Name = c.NomComplet,
                ThumbnailUrl = AuthRoutes.ValeurPropriete(c, "avatar", _base),
                InvitationId = invitationId,
                Type = type
            };
        }

        private void Notifier(Guid userId, string titre, string message, string action)
        {
            _store.Notifications.Add(new Notification { Date = DateTime.UtcNow, UserId = userId, Titre = titre, Message = message, Action = action });
        }
        #endregion

        #region catalogue
        private GarsatraWSResult GetGuideMontages(GarsatraWSParams p)
        {
            return new GetGuideMontagesResult { IsSuccess = true, GuideMontages = Catalogue.GuideMontages.Select(GuideComplet).ToList() };
        }

        private GarsatraWSResult GetGuides(GarsatraWSParams p)
        {
            return new GetGuideMontagesResult { IsSuccess = true, GuideMontages = Catalogue.Guides.Select(GuideComplet).ToList() };
        }

        private GuideMontage GuideComplet(GuideMontage stored)
        {
            var g = Http.Copie(stored);
            g.VignettePrincipale = Http.Absolu(_base, g.VignettePrincipale);
            g.ImageSupplementaire = Http.Absolu(_base, g.ImageSupplementaire);
            g.ImageSupplementaire2 = Http.Absolu(_base, g.ImageSupplementaire2);
            g.LienFR = Http.Absolu(_base, g.LienFR);
            g.LienEN = Http.Absolu(_base, g.LienEN);
            g.VideoFR = Http.Absolu(_base, g.VideoFR);
            g.VideoEN = Http.Absolu(_base, g.VideoEN);
            g.VideoThumbnailFR = Http.Absolu(_base, g.VideoThumbnailFR);
            g.VideoThumbnailEN = Http.Absolu(_base, g.VideoThumbnailEN);
            return g;
        }

        private GarsatraWSResult GetPneus(GarsatraWSParams p)
        {
            return new GetPneusResult
            {
                IsSuccess = true,
                Pneus = Catalogue.Pneus.Select(pn => PneuComplet(pn.Id)).ToList(),
                Pratiques = Catalogue.Pratiques.Select(Http.Copie).ToList(),
                SousPratiques = Catalogue.SousPratiques.Select(s => SousPratique(s.Id)).ToList(),
                Types = Catalogue.Types.Select(Http.Copie).ToList()
            };
        }

        private GarsatraWSResult LastMAJ(GarsatraWSParams p)
        {
            var maj = Http.Copie(Catalogue.MAJ);
            if (maj != null)
                maj.BinPath = Http.Absolu(_base, maj.BinPath);
            return new GetMAJResult { IsSuccess = true, MAJ = maj };
        }

        private GarsatraWSResult GetParcours(GarsatraWSParams p)
        {
            return new GetParcoursResult
            {
                IsSuccess = true,
                Parcours = Catalogue.Parcours.Concat(_store.Parcours.Where(pa => pa.UserId == _appelant.Id)).Select(Http.Copie).ToList()
            };
        }
        #endregion

        #region rides
        /// <summary>
        /// The caller's participations: invitations = pending on rides of others; à venir =
        /// accepted, start in the future, no ride data yet; terminées = accepted and started or
        /// with ride data.
        /// </summary>
        private GarsatraWSResult GetSortieParticipations(GarsatraWSParams p)
        {
            var result = new GetSortieParticipationsResult { IsSuccess = true };
            var maintenant = DateTime.UtcNow;
            foreach (var participation in _store.Participations.Where(pa => pa.UserId == _appelant.Id))
            {
                var sortie = _store.Sorties.FirstOrDefault(s => s.Id == participation.SortieId);
                if (sortie == null)
                    continue;
                if (participation.Status == EN_ATTENTE && sortie.UserId != _appelant.Id)
                    result.ParticipationsInvitations.Add(ParticipationComplete(participation));
                else if (participation.Status == ACCEPTE && sortie.DateDepart > maintenant && participation.Data == null)
                    result.ParticipationsAVenir.Add(ParticipationComplete(participation));
                else if (participation.Status == ACCEPTE)
                    result.ParticipationsTerminees.Add(ParticipationComplete(participation));
            }
            result.ParticipationsInvitations = result.ParticipationsInvitations.OrderBy(pa => pa.Sortie.DateDepart).ToList();
            result.ParticipationsAVenir = result.ParticipationsAVenir.OrderBy(pa => pa.Sortie.DateDepart).ToList();
            result.ParticipationsTerminees = result.ParticipationsTerminees.OrderByDescending(pa => pa.Sortie.DateDepart).ToList();
            return result;
        }

        private SortieParticipation ParticipationComplete(SortieParticipation stored)
        {
            var participation = Http.Copie(stored);
            var sortie = Http.Copie(_store.Sorties.First(s => s.Id == stored.SortieId));
            sortie.Parcours = Http.Copie(Catalogue.Parcours.Concat(_store.Parcours).FirstOrDefault(pa => pa.Id == sortie.ParcoursId));
            sortie.OrganisateurNom = _store.CompteParId(sortie.UserId)?.NomComplet ?? "";
            sortie.InvitedUsers = _store.Participations.Where(pa => pa.SortieId == sortie.Id).Select(pa =>
            {
                var compte = _store.CompteParId(pa.UserId);
                return new SortieInvitedUser
                {
                    UserId = pa.UserId,
                    Name = compte?.NomComplet ?? "",
                    AvatarUrl = compte == null ? null : AuthRoutes.ValeurPropriete(compte, "avatar", _base),
                    Status = pa.Status,
                    Notation = pa.Notation,
                    Commentaire = pa.Commentaire,
                    Meteo = pa.Meteo,
                    Terrain = pa.Terrain
                };
            }).ToList();
            participation.Sortie = sortie;
            participation.Velo = VeloComplet(_store.Velos.FirstOrDefault(v => v.Id == stored.VeloId));
            participation.PneuAvant = PneuComplet(stored.PneuAvantId);
            participation.PneuArriere = PneuComplet(stored.PneuArriereId);
            participation.KmlUrl = Http.Absolu(_base, stored.KmlUrl);
            participation.GraphUrl = null;
            return participation;
        }

        /// <summary>
        /// Create: the ride, a route of the caller's when ParcoursId is null, the organiser's
        /// accepted participation and a pending one per invitee. Edit (organiser only): the same
        /// fields, and the invitees made to match the list.
        /// </summary>
        private GarsatraWSResult CreateEditSortie(CreateEditSortieParams p)
        {
            Sortie sortie;
            if (p.SortieId.HasValue)
            {
                sortie = _store.Sorties.FirstOrDefault(s => s.Id == p.SortieId.Value);
                if (sortie == null)
                    return Erreur(ExceptionCode.Unknown, "Sortie inconnue");
                if (sortie.UserId != _appelant.Id)
                    return Erreur(ExceptionCode.AccessDenied, "Seul l'organisateur peut modifier la sortie");
            }
            else
            {
                sortie = new Sortie { Id = Guid.NewGuid(), UserId = _appelant.Id };
                _store.Sorties.Add(sortie);
            }

            if (p.ParcoursId.HasValue)
            {
                sortie.ParcoursId = p.ParcoursId.Value;
            }
            else
            {
                var parcours = new Parcours
                {
                    Id = Guid.NewGuid(),
                    UserId = _appelant.Id,
                    Nom = p.ParcoursNom,
                    DepartLatitude = p.ParcoursDepartLatitude,
                    DepartLongitude = p.ParcoursDepartLongitude,
                    ArriveeLatitude = p.ParcoursArriveeLatitude,
                    ArriveeLongitude = p.ParcoursArriveLongitude
                };
                _store.Parcours.Add(parcours);
                sortie.ParcoursId = parcours.Id;
            }
            sortie.DateDepart = Utc(p.SortieDateDepart);
            sortie.DureeEstimee = p.SortieDureeEstimee;
            sortie.MessageInvitation = p.SortieMessageInvitation;

            var organisateur = _store.Participations.FirstOrDefault(pa => pa.SortieId == sortie.Id && pa.UserId == _appelant.Id);
            if (organisateur == null)
            {
                organisateur = new SortieParticipation { Id = Guid.NewGuid(), SortieId = sortie.Id, UserId = _appelant.Id, Status = ACCEPTE };
                _store.Participations.Add(organisateur);
            }
            DefinirVelo(organisateur, p.AuteurVeloId);

            var invites = (p.SortieInvitationsIds ?? new List<Guid>()).Where(id => id != _appelant.Id && _store.CompteParId(id) != null).Distinct().ToList();
            _store.Participations.RemoveAll(pa => pa.SortieId == sortie.Id && pa.UserId != _appelant.Id && !invites.Contains(pa.UserId));
            foreach (var id in invites.Where(id => !_store.Participations.Any(pa => pa.SortieId == sortie.Id && pa.UserId == id)))
            {
                _store.Participations.Add(new SortieParticipation { Id = Guid.NewGuid(), SortieId = sortie.Id, UserId = id, Status = EN_ATTENTE });
                Notifier(id, "Invitation à une sortie", _appelant.NomComplet + " vous invite à une sortie", "garsatra://sortie_participation/" + sortie.Id);
            }
            return Ok();
        }

        private GarsatraWSResult SortieParticipationReponse(SortieParticipationReponseParams p)
        {
            var participation = _store.Participations.FirstOrDefault(pa => pa.SortieId == p.SortieId && pa.UserId == _appelant.Id);
            if (participation == null)
                return Erreur(ExceptionCode.AccessDenied, "Vous n'êtes pas invité à cette sortie");
            participation.Status = p.Status;
            if (p.VeloId.HasValue)
                DefinirVelo(participation, p.VeloId.Value);
            return Ok();
        }

        /// <summary>
        /// The caller's report after the ride. Data is kept as JSON text and drawn as a KML file;
        /// rating fields only when given; weight 0 = not given.
        /// </summary>
        private GarsatraWSResult SortieParticipationData(SortieParticipationDataParams p)
        {
            var participation = _store.Participations.FirstOrDefault(pa => pa.SortieId == p.SortieId && pa.UserId == _appelant.Id);
            if (participation == null)
                return Erreur(ExceptionCode.AccessDenied, "Vous n'êtes pas invité à cette sortie");
            if (p.Poids < 0 || p.Poids > POIDS_MAX)
                return Erreur(ExceptionCode.WeightNotValid, "Poids invalide");

            if (p.Data != null)
            {
                participation.Data = JsonConvert.SerializeObject(p.Data);
                var kml = Kml(p.Data, _store.Parcours.Concat(Catalogue.Parcours).FirstOrDefault(pa => pa.Id == _store.Sorties.First(s => s.Id == p.SortieId).ParcoursId)?.Nom);
                if (kml != null)
                    participation.KmlUrl = _store.AjouterFichier("kml", Encoding.UTF8.GetBytes(kml), ".kml");
            }
            if (p.Meteo.HasValue)
                participation.Meteo = p.Meteo.Value;
            if (p.Terrain.HasValue)
                participation.Terrain = p.Terrain.Value;
            if (p.Notation.HasValue)
                participation.Notation = p.Notation.Value;
            if (p.Commentaire != null)
                participation.Commentaire = p.Commentaire;
            if (p.Poids > 0)
                participation.Poids = p.Poids;
            if (p.PneuAvant.HasValue)
                participation.PneuAvantId = p.PneuAvant.Value == Guid.Empty ? (Guid?)null : p.PneuAvant.Value;
            if (p.PneuArriere.HasValue)
                participation.PneuArriereId = p.PneuArriere.Value == Guid.Empty ? (Guid?)null : p.PneuArriere.Value;
            if (p.VeloPratiqueId != Guid.Empty)
                participation.VeloPratiqueId = p.VeloPratiqueId;
            return Ok();
        }

        /// <summary>
        /// The participant's bike (none for Guid.Empty); its practice becomes VeloPratiqueId.
        /// </summary>
        private void DefinirVelo(SortieParticipation participation, Guid veloId)
        {
            if (veloId == Guid.Empty)
                return;
            participation.VeloId = veloId;
            var velo = _store.Velos.FirstOrDefault(v => v.Id == veloId);
            if (velo != null)
                participation.VeloPratiqueId = velo.PratiqueId;
        }

        private static DateTime Utc(DateTime date)
        {
            if (date.Kind == DateTimeKind.Local)
                return date.ToUniversalTime();
            return DateTime.SpecifyKind(date, DateTimeKind.Utc);
        }

        /// <summary>
        /// The track of the ride's points as KML: a Document with a line Style and one Placemark
        /// LineString. Null when no point has a position.
        /// </summary>
        private static string Kml(SortieData data, string nom)
        {
            var points = (data.Points ?? new List<SortieData.Point>()).Where(pt => pt.Latitude.HasValue && pt.Longitude.HasValue).ToList();
            if (points.Count == 0)
                return null;
            var coordonnees = string.Join(" ", points.Select(pt => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}",
                pt.Longitude.Value, pt.Latitude.Value, pt.Altitude ?? 0)));
            var titre = System.Security.SecurityElement.Escape(nom ?? "Sortie");
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
                + "<kml xmlns=\"http://www.opengis.net/kml/2.2\">\n"
                + "<Document>\n"
                + "<name>" + titre + "</name>\n"
                + "<Style id=\"trace\"><LineStyle><color>ff0000ff</color><width>5</width></LineStyle></Style>\n"
                + "<Placemark>\n<name>" + titre + "</name>\n<styleUrl>#trace</styleUrl>\n"
                + "<LineString><tessellate>1</tessellate><coordinates>" + coordonnees + "</coordinates></LineString>\n"
                + "</Placemark>\n"
                + "</Document>\n"
                + "</kml>\n";
        }
        #endregion

        #region other
        private GarsatraWSResult PostRemarque(RemarqueParams p)
        {
            _store.Remarques.Add(new Remarque { Date = DateTime.UtcNow, UserId = _appelant.Id, Texte = p.Remarque });
            return Ok();
        }

        private GarsatraWSResult Subscribe(SubscriberParams p)
        {
            var email = (p.Email ?? _appelant.Email ?? "").Trim();
            _store.Newsletter[email.ToLowerInvariant()] = new Abonnement
            {
                Date = DateTime.UtcNow,
                Email = email,
                FirstName = p.FirstName,
                LastName = p.LastName,
                Abonne = p.Subscribe
            };
            return Ok();
        }
        #endregion
    }
}
