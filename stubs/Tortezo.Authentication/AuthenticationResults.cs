// Stand-in for the maker's sign-in client library (Tortezo.Authentication): the results its callers read.
using System;
using System.Collections.Generic;

namespace Tortezo.Authentication
{
    public class AuthenticationError
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class AuthenticationResult
    {
        public bool IsSuccess { get; set; }
        public AuthenticationError Error { get; set; }
    }

    /// <summary>
    /// The signed-in user. Data holds the provider's raw profile JSON after a social sign-in.
    /// </summary>
    public class TortezoUserInfos
    {
        public Guid Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Data { get; set; }
        public List<WSUserProperty> Properties { get; set; }
    }

    public class LoginResult : AuthenticationResult
    {
        public AccessParams AccessParams { get; set; }
        public TortezoUserInfos UserInfos { get; set; }
    }

    public class GetUserInfosResult : AuthenticationResult
    {
        public TortezoUserInfos UserInfos { get; set; }
    }
}
