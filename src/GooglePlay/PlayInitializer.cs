/*
 * Activates the Google Play Games platform at start, logs in through GameServices, and shows one
 * of two menus depending on whether the login succeeded. ShowLeaderboard opens the overall-score
 * leaderboard.
 */
using GooglePlayGames;
using UnityEngine;

namespace Assets.CarChase.Core.GooglePlay
{
    public class PlayInitializer : MonoBehaviour
    {
        public GameObject ConnectedMenu;
        public GameObject DisconnectedMenu;

        void Start()
        {
            // Activation comes before the login call, so the login goes through the Play Games
            // platform.
            PlayGamesPlatform.Activate();

            ConnectToGoogleServices();
        }

        /// <summary>
        /// Can be called again after Start, and every response sets both menus again.
        /// </summary>
        public void ConnectToGoogleServices()
        {
            GameServices.Instance.LogIn(OnConnectionResponse);
        }

        private void OnConnectionResponse(bool success)
        {
            if (success)
            {
                ConnectedMenu.SetActive(true);
                DisconnectedMenu.SetActive(false);
            }
            else
            {
                ConnectedMenu.SetActive(false);
                DisconnectedMenu.SetActive(true);
            }
        }

        public void ShowLeaderboard()
        {
            GameServices.Instance.ShowSpecificLeaderboard(LeaderboardNames.OverallScore);
        }
    }
}
