/*
 * Request body that CreateVelo posts to /api/velos/create. The two Pneu objects are nested whole
 * inside the JSON.
 */
using DrareTra.Web.Client;
using System;

namespace DrareTra.Web.Client
{
    public class CreateVeloParams : GarsatraWSParams
    {   
        public string Name { get; set; }
        public Guid PratiqueId { get; set; }
        public Guid? SousPratiqueId { get; set; }
        public Guid VeloTypeId { get; set; }
        public Guid PneuAvantId { get; set; }
        public Guid PneuArriereId { get; set; }
        public string CapteurAvant { get; set; }
        public string CapteurArriere { get; set; }
        public Pneu PneuAvantAutreMarque { get; set; }
        public Pneu PneuArriereAutreMarque { get; set; }
        /// <summary>
        /// Newtonsoft.Json writes a byte array as a base64 string, so the image grows by about a
        /// third on the wire.
        /// </summary>
        public byte[] Vignette { get; set; }        
    }
}
