/*
 * Tests VMSorties, the shared rides view model, against the test server. Rides are created through
 * the web client and then read back through LoadSorties, the tab selection and SearchText. Setup
 * builds Paul's two rides once and caches them, so both tests see the same rides whatever order
 * they run in. Each route name carries a fresh GUID, so it cannot match rides that other tests
 * create on the same server. VMSorties.Instance is one shared object whose search and selected tab
 * carry over, so every test goes through Show before asserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DrareTra.Mobile;
using DrareTra.Web.Client;
using Tortezo.Authentication;
using Xunit;

namespace DrareTra.Tests.App
{
    /// <summary>
    /// The rides list: the server's three lists become the three tabs, the search keeps the rides
    /// whose organiser or route matches, and an empty tab says so.
    /// </summary>
    [Collection("Framework")]
    public class SortiesTests
    {
        /// <summary>
        /// Guards the one-time creation in Setup, so the rides are created at most once even if
        /// Setup is called from several threads.
        /// </summary>
        static readonly object _lock = new object();
        /// <summary>
        /// Null until the first Setup call; after that every call returns this same instance.
        /// </summary>
        static Rides _rides;

        /// <summary>
        /// Paul organises an upcoming ride and a past one, both inviting Zoe.
        /// </summary>
        class Rides
        {
            public AccessParams Paul;
            public AccessParams Zoe;
            public string Upcoming;
            public string Past;
        }

        static Rides Setup()
        {
            lock (_lock)
            {
                if (_rides != null)
                    return _rides;

                var paul = AppTestServer.Register("Paul");
                var zoe = AppTestServer.Register("Zoe");
                var rides = new Rides
                {
                    Paul = paul.AccessParams,
                    Zoe = zoe.AccessParams,
                    Upcoming = "Col " + Guid.NewGuid().ToString("N"),
                    Past = "Boucle " + Guid.NewGuid().ToString("N")
                };
                // The rides start two days after now and two days before now. One is always
                // upcoming and the other always finished, whatever time the tests run. Zoe is
                // invited to both.
                Create(paul.AccessParams, rides.Upcoming, DateTime.UtcNow.AddDays(2), zoe.UserInfos.Id);
                Create(paul.AccessParams, rides.Past, DateTime.UtcNow.AddDays(-2), zoe.UserInfos.Id);
                _rides = rides;
                return rides;
            }
        }

        /// <summary>
        /// Creates one ride as the organiser, with a fixed start point and a two-hour estimated
        /// duration. The test fails at once if the server refuses it. Result blocks on the call,
        /// which lets Setup stay synchronous.
        /// </summary>
        static void Create(AccessParams organiser, string parcours, DateTime depart, Guid invite)
        {
            var result = WS.NewClient().CreateEditSortie(new CreateEditSortieParams
            {
                AccessParams = organiser,
                ParcoursNom = parcours,
                ParcoursDepartLatitude = 45.2,
                ParcoursDepartLongitude = 5.7,
                SortieDateDepart = depart,
                SortieDureeEstimee = "02:00",
                SortieInvitationsIds = new List<Guid> { invite }
            }).Result;
            Assert.True(result.IsSuccess);
        }

        /// <summary>
        /// Loads the rides of the given user and shows the given tab, with no search.
        /// </summary>
        static async Task<VMSorties> Show(AccessParams user, VMWSType.SortieOngletType onglet)
        {
            AccountBusiness.AccessParams = user;
            var vm = VMSorties.Instance;
            // Clears any search left by an earlier test, because the view model is shared.
            vm.SearchText = null;
            await vm.LoadSorties();
            // Onglets holds one entry per tab, whose Value is the int of the enum. Single throws
            // if that tab is missing or appears twice.
            vm.SelectedOnglet = vm.Onglets.Single(o => o.Value == (int)onglet);
            return vm;
        }

        /// <summary>
        /// Gives the route names in display order, so one assertion compares the whole visible
        /// list.
        /// </summary>
        static string[] Routes(VMSorties vm) => vm.Sorties.Select(s => s.ParcoursNom).ToArray();

        public SortiesTests()
        {
            AppTestServer.Start();
        }

        #region Tabs

        [Fact]
        public async Task TheOrganisersRidesAreSplitBetweenUpcomingAndFinishedAndAnEmptyTabShowsItsOwnMessage()
        {
            var rides = Setup();

            var vm = await Show(rides.Paul, VMWSType.SortieOngletType.AVenir);
            Assert.Equal(new[] { rides.Upcoming }, Routes(vm));
            // ShowStatus is false because the tab has rides, so no empty-list message is shown.
            Assert.False(vm.ShowStatus);

            // Changing the tab refilters the lists already loaded; LoadSorties is not called
            // again.
            vm.SelectedOnglet = vm.Onglets.Single(o => o.Value == (int)VMWSType.SortieOngletType.Terminees);
            Assert.Equal(new[] { rides.Past }, Routes(vm));

            vm.SelectedOnglet = vm.Onglets.Single(o => o.Value == (int)VMWSType.SortieOngletType.Invitations);
            Assert.Empty(vm.Sorties);
            Assert.True(vm.ShowStatus);
            // Paul organises both rides but is invited to none, so his invitations tab is empty
            // and shows its own message.
            Assert.Equal(Strings.SORTIES_NO_INVITATIONS, vm.Status);
        }

        #endregion

        #region Search

        [Fact]
        public async Task TheSearchKeepsTheRidesWhoseRouteOrOrganiserMatches()
        {
            var rides = Setup();
            // Zoe is invited to both of Paul's rides, so her invitations tab starts with two
            // entries.
            var vm = await Show(rides.Zoe, VMWSType.SortieOngletType.Invitations);

            // Trimmed and case-insensitive, on the route name...
            vm.SearchText = "  " + rides.Upcoming.ToUpperInvariant() + " ";
            Assert.Equal(new[] { rides.Upcoming }, Routes(vm));

            // ...or on the organiser's name.
            vm.SearchText = "paul";
            // Lower-case "paul" matches the organiser registered as Paul on both rides.
            Assert.Equal(2, vm.Sorties.Count);

            vm.SearchText = "nobody";
            Assert.Empty(vm.Sorties);
            // A search that finds nothing shows the same message as an empty tab.
            Assert.Equal(Strings.SORTIES_NO_INVITATIONS, vm.Status);

            // A blank search trims to nothing and brings both rides back.
            vm.SearchText = " ";
            Assert.Equal(2, vm.Sorties.Count);
        }

        #endregion
    }
}
