/*
 * Result reporting success or error plus the created Velo's Guid.
 */
using System;

namespace DrareTra.Web.Client
{
    public class CreateVeloResult : GarsatraWSResult
    {
        public Guid VeloId { get; set; }
    }
}
