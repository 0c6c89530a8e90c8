/*
 * Result holding a list of Parcours with the inherited success flag and error.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetParcoursResult : GarsatraWSResult
    {
        public List<Parcours> Parcours { get; set; }
    }
}
