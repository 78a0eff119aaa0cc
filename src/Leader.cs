using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

#if UNITY_ANDROID || UNITY_EDITOR
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
public class Leader : MonoBehaviour {
    public bool logined;
    public string[] userIDs;

    void Start() {
        DontDestroyOnLoad(gameObject);
#if UNITY_ANDROID || UNITY_EDITOR
        PlayGamesPlatform.Activate ();
#endif
        Social.localUser.Authenticate((bool success) => {
            logined = success;
        });
    }
    public void SignIn() {
        if (logined) {
#if UNITY_ANDROID || UNITY_EDITOR
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
#endif
        } else {
#if UNITY_ANDROID || UNITY_EDITOR
            PlayGamesPlatform.Activate();
#endif
            Social.localUser.Authenticate((bool success) => {
                logined = success;
#if UNITY_ANDROID || UNITY_EDITOR
                if (logined) {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
                }
#endif
            });
        }
    }

    public void SaveMyScore() {
        if (logined) {
            Social.ReportScore(PlayerPrefs.GetInt ("myScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {

            });
        } else {
#if UNITY_ANDROID || UNITY_EDITOR
            PlayGamesPlatform.Activate();
#endif
            Social.localUser.Authenticate((bool success) => {
                logined = success;
                if (logined) {
                    Social.ReportScore(PlayerPrefs.GetInt("myScore"), "LEADERBOARD_ID_PLACEHOLDER", (bool successs) => {

                    });
                }
            });
        }
    }
}
