// Stand-in for the backend's catalogue content (tyres, practices, sub-practices, bike types, seed
// routes, guides, mounting guides, sensor firmware update, badge rule, aggregator items), read from
// catalogue.json (embedded; StandInServers.CatalogueFile overrides it).
using System.Collections.Generic;
using System.IO;
using DrareTra.Web.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DrareTra.Servers
{
    public class Catalogue
    {
        public List<VeloPratique> Pratiques { get; set; } = new List<VeloPratique>();
        public List<VeloSousPratique> SousPratiques { get; set; } = new List<VeloSousPratique>();
        public List<VeloType> Types { get; set; } = new List<VeloType>();
        public List<Pneu> Pneus { get; set; } = new List<Pneu>();

        /// <summary>
        /// Routes every user sees besides their own (UserId = Guid.Empty).
        /// </summary>
        public List<Parcours> Parcours { get; set; } = new List<Parcours>();

        /// <summary>
        /// Image, link and video fields starting with "/files/" are answered as absolute URLs.
        /// </summary>
        public List<GuideMontage> Guides { get; set; } = new List<GuideMontage>();
        public List<GuideMontage> GuideMontages { get; set; } = new List<GuideMontage>();

        /// <summary>
        /// Latest sensor firmware; BinPath as the guide fields.
        /// </summary>
        public MAJ MAJ { get; set; }

        public BadgesRegle Badges { get; set; } = new BadgesRegle();

        /// <summary>
        /// Per data source id: the list reply {"items":[...],"filters":[...]}.
        /// </summary>
        public Dictionary<string, JObject> Aggregator { get; set; } = new Dictionary<string, JObject>();

        public class BadgesRegle
        {
            /// <summary>
            /// Whether the friends badge shows when no friend request waits.
            /// </summary>
            public bool VisibleSiZero { get; set; }
        }

        public static Catalogue Load(string file)
        {
            string json;
            if (!string.IsNullOrEmpty(file))
            {
                json = File.ReadAllText(file);
            }
            else
            {
                using (var stream = typeof(Catalogue).Assembly.GetManifestResourceStream("DrareTra.Servers.catalogue.json"))
                using (var reader = new StreamReader(stream))
                {
                    json = reader.ReadToEnd();
                }
            }
            return JsonConvert.DeserializeObject<Catalogue>(json);
        }
    }
}
