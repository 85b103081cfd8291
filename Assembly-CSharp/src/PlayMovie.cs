/*
 * Applies the stored volume, configures and activates Google Play Games, then starts sign-in. On
 * success the callback links the signed-in user id to the account. Either way it then sets
 * DoneAuth, which LeaderBoard polls before loading its data.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class PlayMovie : MonoBehaviour {

    public static bool DoneAuth = false;

	// Use this for initialization
	void Start () {

        var client = new HQClient.HQRequest(Application.persistentDataPath + "/");

        AudioListener.volume = client.GetVolume();

        PlayGamesClientConfiguration config = new
     PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {           
                client.UpdateAccount(Social.localUser.id);
            }
            // This is set even when sign-in fails, so screens waiting on it still go on.
            DoneAuth = true;
        });

    }

    // Update is called once per frame
    void Update () {
		
	}
}
