/*
 * Request payload sending SortieData and participation details for the sortie named by SortieId.
 */
using Tortezo.Authentication;
using System;

namespace DrareTra.Web.Client
{
    public class SortieParticipationDataParams : GarsatraWSParams
    {
        public System.Guid SortieId { get; set; }

        public SortieData Data { get; set; }
        
        /// <summary>
        /// Meteo, Terrain, Notation and both tyre Guids are nullable and may be omitted; Poids and
        /// VeloPratiqueId are not nullable and always carry a value.
        /// </summary>
        public SortieParticipationMeteo? Meteo { get; set; }

        public SortieParticipationTerrain? Terrain { get; set; }

        public int? Notation { get; set; }

        public string Commentaire { get; set; }

        public int Poids { get; set; }

        public System.Guid? PneuAvant { get; set; }

        public System.Guid? PneuArriere { get; set; }

        public System.Guid VeloPratiqueId { get; set; }
    }
}
