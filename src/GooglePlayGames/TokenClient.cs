using System;

namespace GooglePlayGames
{
    /**
     *  This interface defines operations for accessing an auth token.
     *  Since the operations involved in Android are different from the ones
     *  for iOS, this allows us to abstract the work done in, for example,
     *  PlayGamesManager.
     */
    internal interface TokenClient
    {
        /// Get email from the native client.
        string GetEmail();

        /// Get auth code from the native client.
        string GetAuthCode();

        /// Get id token from the native client
        string GetIdToken();

        /// Get another auth code.
        void GetAnotherServerAuthCode(
            bool reAuthenticateIfNeeded,
            Action<string> callback);

        /// Signout of the account currently signed in in the native client.
        void Signout();

        /// Set the option to request auth code.
        void SetRequestAuthCode(bool flag, bool forceRefresh);

        /// Set the option to request email.
        void SetRequestEmail(bool flag);

        /// Set the option to request Id Token.
        void SetRequestIdToken(bool flag);

        /// Set the web client id.
        void SetWebClientId(string webClientId);

        /// Set the account name.
        void SetAccountName(string accountName);

        /// Add oauth scopes.
        void AddOauthScopes(params string[] scopes);

        /// Set the flag controlling the visibility of any
        /// popup UIs shown as part of token acquistion.
        /// @param flag If <code>true</code>, allow any popup views
        ///        that are shown as part of the token acquisition
        ///        process.  If <code>false</code>, the operation
        ///        must be capable of completing silently (i.e. without
        ///        any UI being shown).
        void SetHidePopups(bool flag);

        /// Get auth tokens async.
        void FetchTokens(bool silent, Action<int> callback);
    }
}
