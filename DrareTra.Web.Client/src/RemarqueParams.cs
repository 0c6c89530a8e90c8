/*
 * Request payload carrying one Remarque string plus inherited language and access data.
 */
using Tortezo.Authentication;

namespace DrareTra.Web.Client
{
    public class RemarqueParams : GarsatraWSParams
    {
        public string Remarque { get; set; }
    }
}
