// Stand-in for Google's sign-in (Google.Apis.Auth: GoogleWebAuthorizationBroker, UserCredential,
// ClientSecrets, FileDataStore) and the Gmail API scope names (Google.Apis.Gmail.v1), which cannot
// be used here: Google's sign-in server is out of reach and there is no browser. Only the types and
// members the project calls exist. Authorising opens no browser and makes no network call: it
// yields a credential whose access token is made locally (a random GUID string, issued now,
// expiring in an hour). Sending over Gmail's SMTP server is the project's own code, not this file.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Google.Apis.Util
{
    public interface IClock
    {
        DateTime UtcNow { get; }
    }

    public class SystemClock : IClock
    {
        public static readonly IClock Default = new SystemClock();

        protected SystemClock()
        {
        }

        public DateTime UtcNow => DateTime.UtcNow;
    }
}

namespace Google.Apis.Util.Store
{
    public interface IDataStore
    {
    }

    /// <summary>The token folder of the real library; the stand-in keeps and writes nothing.</summary>
    public class FileDataStore : IDataStore
    {
        public FileDataStore(string folder, bool fullPath = false)
        {
        }
    }
}

namespace Google.Apis.Services
{
    public abstract class BaseClientService
    {
    }
}

namespace Google.Apis.Auth.OAuth2.Responses
{
    using Google.Apis.Util;

    public class TokenResponse
    {
        public string AccessToken { get; set; }
        public long? ExpiresInSeconds { get; set; }
        public string RefreshToken { get; set; }
        public string Scope { get; set; }
        public DateTime IssuedUtc { get; set; }

        /// <summary>True when there is no access token or it expires within five minutes, as in the real library.</summary>
        public bool IsExpired(IClock clock)
        {
            if (AccessToken == null || !ExpiresInSeconds.HasValue) return true;
            return IssuedUtc.AddSeconds(ExpiresInSeconds.Value - 300) <= clock.UtcNow;
        }
    }
}

namespace Google.Apis.Auth.OAuth2
{
    using Google.Apis.Auth.OAuth2.Responses;
    using Google.Apis.Util.Store;

    public class ClientSecrets
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }

    public class UserCredential
    {
        internal UserCredential(string userId, string scope)
        {
            Token = NewToken(scope);
        }

        public TokenResponse Token { get; private set; }

        /// <summary>Replaces the access token with a new locally made one.</summary>
        public Task<bool> RefreshTokenAsync(CancellationToken taskCancellationToken)
        {
            taskCancellationToken.ThrowIfCancellationRequested();
            var token = NewToken(Token.Scope);
            token.RefreshToken = Token.RefreshToken;
            Token = token;
            return Task.FromResult(true);
        }

        private static TokenResponse NewToken(string scope)
        {
            return new TokenResponse
            {
                AccessToken = Guid.NewGuid().ToString("N"),
                RefreshToken = Guid.NewGuid().ToString("N"),
                ExpiresInSeconds = 3600,
                Scope = scope,
                IssuedUtc = DateTime.UtcNow
            };
        }
    }

    public static class GoogleWebAuthorizationBroker
    {
        /// <summary>
        /// No browser and no network: a client id and secret must be given, and the credential
        /// carries a locally made, unexpired access token.
        /// </summary>
        public static Task<UserCredential> AuthorizeAsync(ClientSecrets clientSecrets, IEnumerable<string> scopes, string user,
            CancellationToken taskCancellationToken, IDataStore dataStore = null)
        {
            if (clientSecrets == null) throw new ArgumentNullException(nameof(clientSecrets));
            if (scopes == null) throw new ArgumentNullException(nameof(scopes));
            if (string.IsNullOrEmpty(user)) throw new ArgumentException("user must not be empty", nameof(user));
            if (string.IsNullOrWhiteSpace(clientSecrets.ClientId) || string.IsNullOrWhiteSpace(clientSecrets.ClientSecret))
                throw new InvalidOperationException("invalid_client: a client id and a client secret are required");
            taskCancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(new UserCredential(user, string.Join(" ", scopes)));
        }
    }
}

namespace Google.Apis.Gmail.v1
{
    using Google.Apis.Services;

    public class GmailService : BaseClientService
    {
        public class Scope
        {
            /// <summary>Read, compose, send and delete all mail (needed for SMTP with OAuth2).</summary>
            public const string MailGoogleCom = "https://mail.google.com/";
        }
    }
}
