/*
 * Result holding a list of GuideMontage items with the inherited success flag and error.
 */
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class GetGuideMontagesResult : GarsatraWSResult
    {
        public List<GuideMontage> GuideMontages { get; set; }
    }
}
