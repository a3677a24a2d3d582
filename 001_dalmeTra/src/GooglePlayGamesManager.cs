/*
 * Wraps the Play Games platform for sign-in and sign-out. UserId is empty while not authenticated,
 * and SignIn passes Authenticate's success flag and message on to the callback.
 */
using GooglePlayGames;
using UnityEngine.Events;
using UnityHelper;

[Persistent(true)]
public class GooglePlayGamesManager : MonoSingleton<GooglePlayGamesManager>
{
    public bool IsAuthenticated => PlayGamesPlatform.Instance.IsAuthenticated();

    public string UserId => IsAuthenticated ? PlayGamesPlatform.Instance.GetUserId() : string.Empty;

    public void SignIn(UnityAction<bool, string> callback)
    {
        PlayGamesPlatform.Instance.Authenticate((bool success, string message) => callback(success, message));
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }
}
