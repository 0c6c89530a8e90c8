using System;
using Tortezo.Mobile;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;

namespace DrareTra.Mobile
{
    /// <summary>
    /// Recommended front and rear pressure for a bike (pressure guide page) or for the tyres and
    /// weight of a finished ride.
    ///
    /// The rule: config.json gives, per practice, the lowest and highest pressure in bar
    /// (PressionMin/Max Route, VTT, CXGravel). The rider's weight places the pressure between the
    /// two: POIDS_MIN kg or less gives the lowest, POIDS_MAX kg or more the highest, linearly in
    /// between, and an unknown weight (0) the middle. From that share of the range, a tubeless tyre
    /// takes 10 points off and a reinforced one 5 (both run lower without pinching); the rear tyre
    /// gets 10 points more than the front, as it carries more of the weight. The share is kept
    /// between 0 and 100 %, so the result never leaves the practice's range. It is rounded to
    /// 0.1 bar and shown with its psi value (bar × BarConversion, rounded). The tyre's dimension and
    /// section are not used: the practice's range already stands for its usual tyre sizes. An
    /// unknown practice gives no recommendation ("-").
    /// </summary>
    [PageViewModel]
    public class VMGuidePression : BaseViewModel
    {
        /// <summary>
        /// Ids of the server's practices (VeloPratique.Id).
        /// </summary>
        public static readonly Guid PRATIQUE_ROUTE = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01");
        public static readonly Guid PRATIQUE_VTT = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b02");
        public static readonly Guid PRATIQUE_CX_GRAVEL = new Guid("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b03");

        /// <summary>
        /// Rider weights in kg that give the practice's lowest and highest pressure.
        /// </summary>
        public const int POIDS_MIN = 50;
        public const int POIDS_MAX = 110;

        public string Name { get; set; }
        public string PneuAvantName { get; set; }
        public string PneuArriereName { get; set; }
        public int Poids { get; set; }

        /// <summary>
        /// Recommended pressures in bar; 0 when the practice is unknown.
        /// </summary>
        public double PressionRecAvant { get; set; }
        public double PressionRecArriere { get; set; }

        public string PressionRecAvantDisplay { get; set; }
        public string PressionRecArriereDisplay { get; set; }

        /// <summary>
        /// Guide for one of the user's bikes, with the weight of the signed-in user.
        /// </summary>
        public VMGuidePression(Velo velo) : this(velo.PratiqueId, velo.PneuAvant, velo.PneuArriere, AccountBusiness.GetWeight())
        {
            Name = velo.Name;
        }

        public VMGuidePression(Guid pratiqueId, Pneu avant, Pneu arriere, int poids)
        {
            Poids = poids;
            PneuAvantName = avant?.Name;
            PneuArriereName = arriere?.Name;

            double min, max;
            var config = Configuration.Instance;
            if (pratiqueId == PRATIQUE_ROUTE)
            {
                min = config.PressionMinRoute;
                max = config.PressionMaxRoute;
            }
            else if (pratiqueId == PRATIQUE_VTT)
            {
                min = config.PressionMinVTT;
                max = config.PressionMaxVTT;
            }
            else if (pratiqueId == PRATIQUE_CX_GRAVEL)
            {
                min = config.PressionMinCXGravel;
                max = config.PressionMaxCXGravel;
            }
            else
            {
                PressionRecAvantDisplay = "-";
                PressionRecArriereDisplay = "-";
                return;
            }

            double part = 0.5;
            if (poids > 0)
            {
                part = Math.Max(0, Math.Min(1, (double)(poids - POIDS_MIN) / (POIDS_MAX - POIDS_MIN)));
            }

            PressionRecAvant = Pression(min, max, part, avant);
            PressionRecArriere = Pression(min, max, part + 0.1, arriere);
            PressionRecAvantDisplay = Display(PressionRecAvant, config.BarConversion);
            PressionRecArriereDisplay = Display(PressionRecArriere, config.BarConversion);
        }

        /// <summary>
        /// The pressure at the given share of the range, after the tyre's corrections.
        /// </summary>
        private static double Pression(double min, double max, double part, Pneu pneu)
        {
            if (pneu != null)
            {
                if (pneu.Technologie == TechnologieEnum.Tubeless)
                    part -= 0.1;
                if (pneu.Renfort)
                    part -= 0.05;
            }
            part = Math.Max(0, Math.Min(1, part));
            return Math.Round(min + (max - min) * part, 1);
        }

        /// <summary>
        /// The translated format gets the pressure in bar as {0} and in psi as {1}.
        /// </summary>
        private static string Display(double bar, double barConversion)
        {
            return string.Format(Strings.PRESSION_RECOMMANDEE_FORMAT, bar, Math.Round(bar * barConversion));
        }
    }
}
