// Stand-in for the ad service the game reports to: it shows no ad and only logs the call.
using UnityEngine;

public static class GameAdsManager
{
    public static void GameStart() => Debug.Log("GameAdsManager.GameStart: no ad shown");

    public static void LoadGame() => Debug.Log("GameAdsManager.LoadGame: no ad shown");
}
