/*
 * Request payload naming one Velo by Guid, plus inherited language and access data.
 */
using System;

namespace DrareTra.Web.Client
{
    public class GetVeloParams : GarsatraWSParams
    {
        public System.Guid VeloId { get; set; }
    }
}
