/*
 * Pneu record linked to a required VeloPratique and an optional VeloSousPratique, each held as a
 * Guid key plus a navigation object. IsAutreMarque is a plain flag that this record carries.
 */
using System;

namespace DrareTra.Web.Client
{
    public class Pneu
    {   
        public Guid Id { get; set; }
        public string Name { get; set; }
        public TechnologieEnum Technologie { get; set; }
        public bool Renfort { get; set; }
        public double Dimension { get; set; }
        public double Section { get; set; }     
        public Guid PratiqueId { get; set; }
        public VeloPratique Pratique { get; set; }
        public Guid? SousPratiqueId { get; set; }
        public VeloSousPratique SousPratique { get; set; }
        public bool IsAutreMarque { get; set; }
    }
}
