/*
 * Record nested under a VeloPratique, through both VeloPratiqueId and a navigation property.
 */
using System;

namespace DrareTra.Web.Client
{
    public class VeloSousPratique
    {   
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid VeloPratiqueId { get; set; }
        public VeloPratique VeloPratique { get; set; }
    }
}
