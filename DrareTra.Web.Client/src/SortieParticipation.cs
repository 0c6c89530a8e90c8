/*
 * Links a UserId to a Sortie with a status, an optional Velo, optional front and rear Pneu
 * references, ratings, and a free-form Data string. Data holds JSON that ParseData turns into
 * SortieData on demand. No parsed copy is kept, so each call deserializes again. GraphUrl and
 * KmlUrl are NotMapped, which keeps them out of the Entity Framework mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DrareTra.Web.Client
{
    public class SortieParticipation
    {   
        public Guid Id { get; set; }
        public Guid SortieId { get; set; }
        public Sortie Sortie { get; set; }
        public Guid UserId { get; set; }
        public SortieParticipationStatus Status { get; set; }
        public Guid? VeloId { get; set; }
        public Velo Velo { get; set; }
        public SortieParticipationMeteo Meteo { get; set; }
        public SortieParticipationTerrain Terrain { get; set; }
        public int Notation { get; set; } 
        public Guid? PneuAvantId { get; set; }
        public Pneu PneuAvant { get; set; }
        public Guid? PneuArriereId { get; set; }
        public Pneu PneuArriere { get; set; }
        public Guid VeloPratiqueId { get; set; }
        public int Poids { get; set; }
        public string Commentaire { get; set; }
        public string Data { get; set; }

        /// <summary>
        /// Returns null both when Data is null and when parsing throws. For example, Data = "{"
        /// gives null rather than an exception, so a null result does not tell the two cases apart.
        /// </summary>
        public SortieData ParseData()
        {
            SortieData sd = null;

            if (this.Data != null)
            {
                try
                {
                    sd = Newtonsoft.Json.JsonConvert.DeserializeObject<SortieData>(this.Data);
                }
                catch (Exception)
                {

                }
            }

            return sd;
        }

        [NotMapped]
        public string GraphUrl { get; set; }

        [NotMapped]
        public string KmlUrl { get; set; }
    }
}
