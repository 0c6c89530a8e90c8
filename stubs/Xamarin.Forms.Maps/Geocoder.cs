// Stand-in for Xamarin.Forms.Maps.Geocoder (package not served here): no outside call; addresses
// are answered from the settable Addresses table, empty by default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public class Geocoder
    {
        /// <summary>
        /// Known addresses (case-insensitive, trimmed) and their positions; the host fills it.
        /// </summary>
        public static Dictionary<string, IEnumerable<Position>> Addresses = new Dictionary<string, IEnumerable<Position>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// An unknown address gives an empty list.
        /// </summary>
        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            IEnumerable<Position> positions;
            if (address == null || !Addresses.TryGetValue(address.Trim(), out positions) || positions == null)
            {
                positions = Enumerable.Empty<Position>();
            }
            return Task.FromResult(positions);
        }
    }
}
