using System;
using System.IO;
using DrareTra.Mobile;
using DrareTra.Tests.Framework;
using DrareTra.Web.Client;
using Tortezo.Mobile;
using Xunit;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// The recommended pressure: the rider's weight places it between the practice's lowest and
    /// highest pressure of config.json, tubeless and reinforced tyres take it lower, the rear
    /// wheel gets a bit more, and it never leaves the practice's range.
    /// </summary>
    [Collection("Framework")]
    public class GuidePressionTests
    {
        public GuidePressionTests()
        {
            var fileIO = TestServices.Register();
            fileIO.WriteAllText(Path.Combine(Files.AppResourcesDirectory, "config", "config.json"),
                "{ \"BarConversion\": 14.5, " +
                "\"PressionMinRoute\": 6.0, \"PressionMaxRoute\": 8.0, " +
                "\"PressionMinVTT\": 1.6, \"PressionMaxVTT\": 2.4, " +
                "\"PressionMinCXGravel\": 2.4, \"PressionMaxCXGravel\": 4.0 }");
            Configuration.Load();
        }

        static Pneu Pneu(TechnologieEnum technologie = TechnologieEnum.Tubetype, bool renfort = false)
        {
            return new Pneu { Name = "Pneu", Technologie = technologie, Renfort = renfort, Dimension = 700, Section = 28 };
        }

        #region Weight and practice

        [Theory]
        // 80 kg is halfway from 50 to 110 kg; the rear gets a tenth of the range more.
        [InlineData("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01", 80, 7.0, 7.2)]
        // Light riders get the lowest pressure, heavy ones the highest (never more).
        [InlineData("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01", 45, 6.0, 6.2)]
        [InlineData("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b01", 120, 8.0, 8.0)]
        // An unknown weight (0) counts as halfway.
        [InlineData("a1b5f3c2-0d4e-4f6a-9b8c-7d1e2f3a4b03", 0, 3.2, 3.4)]
        public void TheWeightPlacesThePressureInThePracticesRange(string pratique, int poids, double avant, double arriere)
        {
            var vm = new VMGuidePression(new Guid(pratique), Pneu(), Pneu(), poids);

            Assert.Equal(avant, vm.PressionRecAvant);
            Assert.Equal(arriere, vm.PressionRecArriere);
        }

        [Fact]
        public void AnUnknownPracticeGivesNoRecommendation()
        {
            var vm = new VMGuidePression(Guid.Empty, Pneu(), Pneu(), 80);

            Assert.Equal(0, vm.PressionRecAvant);
            Assert.Equal("-", vm.PressionRecAvantDisplay);
            Assert.Equal("-", vm.PressionRecArriereDisplay);
        }

        #endregion

        #region Tyres

        [Fact]
        public void TubelessAndReinforcedTyresRunLower()
        {
            var route = VMGuidePression.PRATIQUE_ROUTE;

            Assert.Equal(6.8, new VMGuidePression(route, Pneu(TechnologieEnum.Tubeless), null, 80).PressionRecAvant);
            Assert.Equal(6.9, new VMGuidePression(route, Pneu(renfort: true), null, 80).PressionRecAvant);
            Assert.Equal(6.9, new VMGuidePression(route, null, Pneu(TechnologieEnum.Tubeless, true), 80).PressionRecArriere);
        }

        [Fact]
        public void TheCorrectionsNeverGoBelowThePracticesLowest()
        {
            var vm = new VMGuidePression(VMGuidePression.PRATIQUE_ROUTE, Pneu(TechnologieEnum.Tubeless, true), Pneu(TechnologieEnum.Tubeless, true), 50);

            Assert.Equal(6.0, vm.PressionRecAvant);
            Assert.Equal(6.0, vm.PressionRecArriere);
        }

        #endregion
    }
}
