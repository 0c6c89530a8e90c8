/*
 * Sortie record tied to one Parcours, both by ParcoursId and through a navigation property.
 * OrganisateurNom and InvitedUsers carry NotMapped, so Entity Framework gives them no columns.
 * They stay null unless set by code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DrareTra.Web.Client
{
    public class Sortie
    {   
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid ParcoursId { get; set; }
        public Parcours Parcours { get; set; }
        public DateTime DateDepart { get; set; }
        public string MessageInvitation { get; set; }
        public string DureeEstimee { get; set; }

        [NotMapped]
        public string OrganisateurNom { get; set; }

        [NotMapped]
        public List<SortieInvitedUser> InvitedUsers { get; set; }
    }
}
