/*
 * Velo record with a required Pratique and Type and an optional SousPratique, each held as a Guid
 * key plus a navigation object. The front and rear Pneu keys are nullable here, whereas
 * CreateVeloParams holds them as plain Guids. VignetteUrl is NotMapped, so Entity Framework gives
 * it no column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DrareTra.Web.Client
{
    public class Velo
    {   
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public string Name { get; set; }
        public Guid PratiqueId { get; set; }
        public VeloPratique Pratique { get; set; }
        public Guid? SousPratiqueId { get; set; }
        public VeloSousPratique SousPratique { get; set; }
        public Guid TypeId { get; set; }
        public VeloType Type { get; set; }
        public Guid? PneuAvantId { get; set; }
        public Guid? PneuArriereId { get; set; }
        public Pneu PneuAvant { get; set; }
        public Pneu PneuArriere { get; set; }
        public string CapteurAvant { get; set; }
        public string CapteurArriere { get; set; }
        [NotMapped]
        public string VignetteUrl { get; set; }   
    }
}
