/*
 * Contract for Apple sign-in: async sign-in yielding Apple parameters, plus a URL callback.
 */
using System.Threading.Tasks;
using Tortezo.Authentication;

namespace Tortezo.Mobile.Auth
{
    public interface IAppleSignInService
    {
        Task<AppleParams> SignInAsync();

        bool Callback(string url);
    }
}
