/*
 * Result that splits SortieParticipation entries across three lists: ParticipationsAVenir,
 * ParticipationsTerminees and ParticipationsInvitations.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetSortieParticipationsResult : GarsatraWSResult
    {
        /// <summary>
        /// Starts all three lists empty rather than null, so callers can add to them or iterate
        /// without null checks, unless a setter later assigns null.
        /// </summary>
        public GetSortieParticipationsResult()
        {
            this.ParticipationsAVenir = new List<SortieParticipation>();
            this.ParticipationsTerminees = new List<SortieParticipation>();
            this.ParticipationsInvitations = new List<SortieParticipation>();
        }
        public List<SortieParticipation> ParticipationsAVenir { get; set; }

        public List<SortieParticipation> ParticipationsTerminees { get; set; }

        public List<SortieParticipation> ParticipationsInvitations { get; set; }
    }
}
