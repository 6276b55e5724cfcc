using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using Authentication.Common;

namespace Authentication.Services
{
    /// <summary>
    /// The sessions opened by sign-ins, shared by the authentication, user-management and profile
    /// services: a token names the user it was issued to until it is logged out; it expires a
    /// fixed time after the sign-in.
    /// </summary>
    public class Sessions
    {
        private readonly TimeSpan _timeout;
        private readonly ConcurrentDictionary<string, Session> _sessions = new ConcurrentDictionary<string, Session>();

        public Sessions(TimeSpan timeout)
        {
            _timeout = timeout;
        }

        /// <summary>
        /// Opens a session for the user and returns its token.
        /// </summary>
        public string Open(string userName)
        {
            var token = Guid.NewGuid().ToString("N");
            _sessions[token] = new Session { UserName = userName, Expires = DateTime.UtcNow + _timeout };
            return token;
        }

        public void Close(string token)
        {
            Session session;
            if (token == null || !_sessions.TryRemove(token, out session))
            {
                throw InvalidToken();
            }
        }

        /// <summary>
        /// The user of the token's session; InvalidTokenFault or SessionExpiredFault otherwise.
        /// </summary>
        public string UserName(string token)
        {
            return Get(token).UserName;
        }

        public TimeSpan Remaining(string token)
        {
            return Get(token).Expires - DateTime.UtcNow;
        }

        /// <summary>
        /// The token of the incoming call's header "Token", or null when it carries none.
        /// </summary>
        public static string HeaderToken()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            var index = headers.FindHeader("Token", Fault.Namespace);
            return index < 0 ? null : headers.GetHeader<string>(index);
        }

        /// <summary>
        /// The user of the incoming call's token, or null when the call carries no token.
        /// </summary>
        public string Caller()
        {
            var token = HeaderToken();
            return token == null ? null : UserName(token);
        }

        private Session Get(string token)
        {
            Session session;
            if (token == null || !_sessions.TryGetValue(token, out session))
            {
                throw InvalidToken();
            }
            if (session.Expires <= DateTime.UtcNow)
            {
                throw new FaultException<SessionExpiredFault>(new SessionExpiredFault("The session has expired."), "The session has expired.");
            }
            return session;
        }

        private static FaultException<InvalidTokenFault> InvalidToken()
        {
            return new FaultException<InvalidTokenFault>(new InvalidTokenFault("The token names no session."), "The token names no session.");
        }

        private class Session
        {
            public string UserName;
            public DateTime Expires;
        }
    }
}
