/*
 * Data holders with only properties: a characteristic id paired with a byte payload, and a
 * beacon's UUID, major, minor, transmit power and MAC address.
 */
using Xamarin.Forms;



namespace Tortezo.Mobile
{
    public class CharacteristicChangedEventArgs
    {
        public string CharacteristicId { get; set; }
        public byte[] Data { get; set; }
    }

    public class Beacon
    {
        public string UUID { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int TxPower { get; set; }
        public string MacAddress { get; set; }
    }
}
