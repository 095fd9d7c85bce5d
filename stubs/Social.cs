// Stands in for the Android social plugin (Facebook and Twitter sign-in and posting) and its ResultLogger.
using System;
using System.Collections;
using UnityEngine;

#pragma warning disable CS0067 // events the plugin raises only in cases this stand-in never meets
public static class FacebookManager
{
    public static event Action loginSucceededEvent;
    public static event Action<string> loginFailedEvent;
    public static event Action sessionInvalidatedEvent;
    public static event Action dialogCompletedEvent;
    public static event Action<string> dialogCompletedWithUrlEvent;
    public static event Action dialogDidNotCompleteEvent;
    public static event Action<string> dialogFailedEvent;
    public static event Action<object> customRequestReceivedEvent;
    public static event Action<string> customRequestFailedEvent;

    internal static void loginSucceeded() { loginSucceededEvent?.Invoke(); }
    internal static void loginFailed(string error) { loginFailedEvent?.Invoke(error); }
    internal static void dialogCompleted() { dialogCompletedEvent?.Invoke(); }
    internal static void dialogFailed(string error) { dialogFailedEvent?.Invoke(error); }
}

public static class FacebookAndroid
{
    static bool account, session;

    // Whether an account can sign in; nobody can unless a test says so. Setting it ends any session.
    public static bool signedIn { get { return account; } set { account = value; session = false; } }

    public static bool isSessionValid() { return session; }

    public static void init(string appId) { }

    public static void loginWithRequestedPermissions(string[] permissions)
    {
        // No sign-in screen appears in this stub: the result comes at once from signedIn, unlike
        // the plugin, which asks the user through Facebook.
        session = account;
        if (session) FacebookManager.loginSucceeded();
        else FacebookManager.loginFailed("no account signed in");
    }

    public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
    {
        if (session) FacebookManager.dialogCompleted();
        else FacebookManager.dialogFailed("no session");
    }
}

public static class TwitterAndroidManager
{
    public static event Action<string> loginDidSucceedEvent;
    public static event Action<string> loginDidFailEvent;
    public static event Action<object> requestSucceededEvent;
    public static event Action<string> requestFailedEvent;
    public static event Action twitterInitializedEvent;

    internal static void loginDidSucceed(string username) { loginDidSucceedEvent?.Invoke(username); }
    internal static void loginDidFail(string error) { loginDidFailEvent?.Invoke(error); }
    internal static void requestSucceeded(object response) { requestSucceededEvent?.Invoke(response); }
    internal static void requestFailed(string error) { requestFailedEvent?.Invoke(error); }
    internal static void twitterInitialized() { twitterInitializedEvent?.Invoke(); }
}

public static class TwitterAndroid
{
    static bool account, loggedIn;

    // Whether an account can sign in; nobody can unless a test says so. Setting it logs out.
    public static bool signedIn { get { return account; } set { account = value; loggedIn = false; } }

    public static bool isLoggedIn() { return loggedIn; }

    public static void init(string consumerKey, string consumerSecret) { TwitterAndroidManager.twitterInitialized(); }

    public static void showLoginDialog()
    {
        loggedIn = account;
        if (loggedIn) TwitterAndroidManager.loginDidSucceed("user");
        else TwitterAndroidManager.loginDidFail("no account signed in");
    }

    public static void postUpdateWithImage(string status, byte[] image)
    {
        if (loggedIn) TwitterAndroidManager.requestSucceeded(new Hashtable { { "text", status }, { "image bytes", image.Length } });
        else TwitterAndroidManager.requestFailed("not logged in");
    }
}

public static class ResultLogger
{
    public static void logObject(object result)
    {
        IDictionary table = result as IDictionary;
        if (table == null)
        {
            Debug.Log(result);
            return;
        }
        foreach (DictionaryEntry entry in table) Debug.Log(entry.Key + ": " + entry.Value);
    }
}
