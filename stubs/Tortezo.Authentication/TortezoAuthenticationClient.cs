// Stand-in for the maker's sign-in client library (Tortezo.Authentication), which is not in the repo.
// Written from its callers in Tortezo.Mobile.Auth, DrareTra.Mobile and DrareTra.Web.Client. Every call is synchronous and POSTs its params as JSON
// to {scheme}://{hostname}{route}; the reply body is the result as JSON (stubs/Servers answers them):
//   /auth/login           LoginParams          -> LoginResult
//   /auth/register        RegisterParams       -> LoginResult
//   /auth/forgetpassword  ForgetPasswordParams -> AuthenticationResult
//   /auth/updateuser      UpdateUserParams     -> AuthenticationResult
//   /auth/userinfos       GetUserInfosParams   -> GetUserInfosResult
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace Tortezo.Authentication
{
    public class TortezoAuthenticationClient
    {
        private readonly string _scheme;
        private readonly string _hostname;

        public TortezoAuthenticationClient(string scheme, string hostname)
        {
            _scheme = scheme;
            _hostname = hostname;
        }

        public LoginResult Login(LoginParams p) => Post<LoginResult>("/auth/login", p);

        public LoginResult Register(RegisterParams p) => Post<LoginResult>("/auth/register", p);

        public AuthenticationResult ForgetPassword(ForgetPasswordParams p) => Post<AuthenticationResult>("/auth/forgetpassword", p);

        public AuthenticationResult UpdateUser(UpdateUserParams p) => Post<AuthenticationResult>("/auth/updateuser", p);

        public GetUserInfosResult GetUserInfos(GetUserInfosParams p) => Post<GetUserInfosResult>("/auth/userinfos", p);

        private T Post<T>(string route, object p)
        {
            using (var client = new HttpClient())
            {
                var content = new StringContent(JsonConvert.SerializeObject(p), Encoding.UTF8, "application/json");
                var response = client.PostAsync($"{_scheme}://{_hostname}{route}", content).GetAwaiter().GetResult();
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }
    }
}
