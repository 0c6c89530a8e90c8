/*
 * Per-invitee view of a Sortie: user, name, avatar URL and Status, plus the rating fields that
 * SortieParticipation also holds.
 */
using System;

namespace DrareTra.Web.Client
{
    public class SortieInvitedUser
    {
        public Guid UserId { get; set; }
        public string Name { get; set; }
        public string AvatarUrl { get; set; }
        public SortieParticipationStatus Status { get; set; }

        /// <summary>
        /// A plain int: it reads 0 when the JSON leaves it out.
        /// </summary>
        public int Notation { get; set; }
        public string Commentaire { get; set; }
        public SortieParticipationMeteo Meteo { get; set; }
        public SortieParticipationTerrain Terrain { get; set; }
    }
}
