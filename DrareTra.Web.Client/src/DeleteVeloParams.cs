/*
 * Request body for DeleteVelo: the base parameters plus the VeloId Guid.
 */
using System;

namespace DrareTra.Web.Client
{
    public class DeleteVeloParams : GarsatraWSParams
    {
        public Guid VeloId { get; set; }
    }
}
