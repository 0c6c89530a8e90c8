/*
 * Result bundling four lists in one response: Pneu, VeloPratique, VeloSousPratique and VeloType
 * entries; each list stays null until it is set.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetPneusResult : GarsatraWSResult
    {
        public List<Pneu> Pneus { get; set; }

        public List<VeloPratique> Pratiques { get; set; }

        public List<VeloSousPratique> SousPratiques { get; set; }

        public List<VeloType> Types { get; set; }
    }
}
