/*
 * Holds three double arrays: VTTArray of rank five, RouteArray and CXGravelArray of rank three.
 */
namespace DrareTra.Web.Client
{
    public class PressionArrays
    {   
        public double[,,,,] VTTArray { get; set; }
        public double[,,] RouteArray { get; set; }
        public double[,,] CXGravelArray { get; set; }
    }
}
