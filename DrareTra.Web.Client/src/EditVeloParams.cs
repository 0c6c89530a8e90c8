/*
 * Request payload for editing an existing Velo: the inherited language and AccessParams plus the
 * Velo's name, pratique, type, tyres, sensors and Vignette image.
 */
using Tortezo.Authentication;

namespace DrareTra.Web.Client
{
    public class EditVeloParams : GarsatraWSParams
    {
        public System.Guid VeloId { get; set; }

        public string Name { get; set; }

        public System.Guid PratiqueId { get; set; }

        /// <summary>
        /// Nullable, unlike PratiqueId, so a request may leave the sous-pratique unset.
        /// </summary>
        public System.Guid? SousPratiqueId { get; set; }

        public System.Guid VeloTypeId { get; set; }

        public System.Guid PneuAvantId { get; set; }

        public System.Guid PneuArriereId { get; set; }

        public string CapteurAvant { get; set; }

        public string CapteurArriere { get; set; }

        public Pneu PneuAvantAutreMarque { get; set; }

        public Pneu PneuArriereAutreMarque { get; set; }

        public byte[] Vignette { get; set; }
    }
}
