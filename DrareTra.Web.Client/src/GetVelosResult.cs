/*
 * Result carrying a list of Velo objects plus success flag and error.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetVelosResult : GarsatraWSResult
    {
        public List<Velo> Velos { get; set; }
    }
}
