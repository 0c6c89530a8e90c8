/*
 * Request body that CreateEditSortie posts to /api/createeditsortie. It flattens a Parcours and a
 * Sortie into one object on top of the base parameters. SortieId and ParcoursId are nullable
 * Guids. The arrival coordinates are nullable, while the departure ones are plain doubles that
 * serialize as 0 when left unset.
 */
using System;
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class CreateEditSortieParams : GarsatraWSParams
    {
        public Guid? SortieId { get; set; }
        public Guid? ParcoursId { get; set; }

        public string ParcoursNom { get; set; }
        public double ParcoursDepartLatitude { get; set; }
        public double ParcoursDepartLongitude { get; set; }
        public double? ParcoursArriveeLatitude { get; set; }
        public double? ParcoursArriveLongitude { get; set; }
        public DateTime SortieDateDepart { get; set; }
        public string SortieDureeEstimee { get; set; }
        public string SortieMessageInvitation { get; set; }
        public Guid AuteurVeloId { get; set; }
        /// <summary>
        /// Serialized as a JSON array of Guids, or as null if the list is never assigned.
        /// </summary>
        public List<Guid> SortieInvitationsIds { get; set; }
    }
}
