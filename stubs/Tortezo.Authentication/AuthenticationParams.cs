// Stand-in for the maker's sign-in client library (Tortezo.Authentication): the DTOs its callers use.
using System;
using System.Collections.Generic;

namespace Tortezo.Authentication
{
    public enum OAuth2Service
    {
        Tortezo,
        Facebook,
        Google,
        Twitter,
        Apple
    }

    public class TortezoParams
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class FacebookParams
    {
        public string AccessToken { get; set; }
        public string Fields { get; set; }
    }

    public class GoogleParams
    {
        public string AccessToken { get; set; }
    }

    public class TwitterParams
    {
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }

    public class AppleParams
    {
    }

    /// <summary>
    /// What the user signed in with, plus the session token the service issued; the app sends the
    /// whole object back with every backend call.
    /// </summary>
    public class AccessParams
    {
        public OAuth2Service OAuth2Service { get; set; }
        public TortezoParams TortezoParams { get; set; }
        public FacebookParams FacebookParams { get; set; }
        public GoogleParams GoogleParams { get; set; }
        public TwitterParams TwitterParams { get; set; }
        public AppleParams AppleParams { get; set; }
        public string Token { get; set; }
    }

    public class LoginParams
    {
        public Guid DirectoryId { get; set; }
        public AccessParams AccessParams { get; set; }
    }

    public class RegisterParams
    {
        public Guid DirectoryId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<WSUserProperty> Properties { get; set; }
    }

    public class ForgetPasswordParams
    {
        public Guid DirectoryId { get; set; }
        public string Email { get; set; }
    }

    public class UpdateUserParams
    {
        public AccessParams AccessParams { get; set; }
        public Guid DirectoryId { get; set; }
        public Guid UserId { get; set; }
        public string NewEmail { get; set; }
        public string NewPassword { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<WSUserProperty> Properties { get; set; }
    }

    public class GetUserInfosParams
    {
        public Guid DirectoryId { get; set; }
        public AccessParams AccessParams { get; set; }
    }

    /// <summary>
    /// A user property: a plain value, or a file the service stores and then gives back as a URL in
    /// Value.
    /// </summary>
    public class WSUserProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public WSUserPropertyFile ValueFile { get; set; }
    }

    public class WSUserPropertyFile
    {
        public byte[] Bytes { get; set; }
        public string Ext { get; set; }
    }
}
