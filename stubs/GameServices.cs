// Plain stand-in for the Play Games sign-in and leaderboard service: no account, no network.
// Sign-in succeeds only once the platform was activated; a shown leaderboard is printed and kept.
using System;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool Activated;

        public static void Activate() => Activated = true;
    }
}

public enum LeaderboardNames { OverallScore }

public class GameServices
{
    public static readonly GameServices Instance = new GameServices();

    private bool _signedIn;

    public LeaderboardNames? ShownLeaderboard;

    public void LogIn(Action<bool> onComplete)
    {
        _signedIn = GooglePlayGames.PlayGamesPlatform.Activated;
        Console.WriteLine(_signedIn ? "Play Games: signed in" : "Play Games: sign-in failed, the platform is not active");
        onComplete(_signedIn);
    }

    public void ShowSpecificLeaderboard(LeaderboardNames leaderboard)
    {
        if (!_signedIn)
        {
            Console.WriteLine("Play Games: not signed in, no leaderboard shown");
            return;
        }
        ShownLeaderboard = leaderboard;
        Console.WriteLine($"Play Games: showing leaderboard {leaderboard}");
    }
}
