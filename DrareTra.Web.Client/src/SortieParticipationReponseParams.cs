/*
 * Request payload giving a SortieParticipationStatus for the sortie named by SortieId, with an
 * optional VeloId.
 */
using Tortezo.Authentication;
using System;

namespace DrareTra.Web.Client
{
    public class SortieParticipationReponseParams : GarsatraWSParams
    {
        public System.Guid SortieId { get; set; }

        public SortieParticipationStatus Status { get; set; }

        public System.Guid? VeloId { get; set; }
    }
}
