// Stand-in for the Play Games sign-in plugin, not the plugin: it asks no network. The player is the
// one that the environment variable PLAY_GAMES_PLAYER_ID names; with it unset, sign-in fails.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        /// <summary>Makes this the platform behind Social.localUser and Social.ReportProgress.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("achievement " + achievementID + " " + progress);
            callback(true);
        }
    }

    class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            id = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER_ID");
            callback(!string.IsNullOrEmpty(id));
        }
    }
}
