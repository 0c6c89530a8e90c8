using System.Threading.Tasks;
using Tortezo.Mobile.Attributes;
using DrareTra.Web.Client;

namespace DrareTra.Mobile.ViewModels.Guide
{
    /// <summary>
    /// The mounting guide list: the guide list fed by GetGuideMontages.
    /// </summary>
    [PageViewModel]
    public class VMGuideMontages : VMGuides
    {
        protected override Task<GetGuideMontagesResult> GetGuides()
        {
            return _wsClient.GetGuideMontages(new GarsatraWSParams
            {
                AccessParams = AccountBusiness.AccessParams
            });
        }
    }
}
