// Achievements of Google Play Games

using UnityEngine;
using GooglePlayGames;

[System.Serializable]
public class Achievements : MonoBehaviour
{
    /// <summary>
    /// The ids go to PlayGamesPlatform as they stand: the five above through Unlock, the five below
    /// through Increment.
    /// </summary>
    public const string WarmingUpId = "achievement_warming_up";
    public const string GettingStartedId = "achievement_getting_started";
    public const string GettingSeriousId = "achievement_getting_serious";
    public const string WereTalkingId = "achievement_were_talking";
    public const string SomethingElseId = "achievement_something_else";
    // Incremental achievements
    public const string SpaceDusterId = "achievement_space_duster";
    public const string SpaceSweeperId = "achievement_space_sweeper";
    public const string SpaceJanitorId = "achievement_space_janitor";
    public const string SpaceShieldId = "achievement_space_shield";
    public const string SpaceGuardianId = "achievement_space_guardian";

    /// <summary>
    /// Opens the games service's achievements screen; nothing here checks sign-in first.
    /// </summary>
    public void ShowAchievements()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// The second argument is the PlayerPrefs key that Unlock sets to 1 once the report succeeds.
    /// </summary>
    public void UnlockWarmingUp() { Unlock(WarmingUpId, "Warming up"); }
    public void UnlockGettingStarted() { Unlock(GettingStartedId, "Getting started"); }
    public void UnlockGettingSerious() { Unlock(GettingSeriousId, "Getting serious"); }
    public void UnlockWereTalking() { Unlock(WereTalkingId, "We're talking"); }
    public void UnlockSomethingElse() { Unlock(SomethingElseId, "Something else"); }

    public void IncrementSpaceDuster(int steps) { Increment(SpaceDusterId, steps); }
    public void IncrementSpaceSweeper(int steps) { Increment(SpaceSweeperId, steps); }
    public void IncrementSpaceJanitor(int steps) { Increment(SpaceJanitorId, steps); }
    public void IncrementSpaceShield(int steps) { Increment(SpaceShieldId, steps); }
    public void IncrementSpaceGuardian(int steps) { Increment(SpaceGuardianId, steps); }

    void Unlock(string id, string key)
    {
        // Progress 100.0 asks for the achievement to be fully unlocked; when the report fails, the
        // key is left unset.
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) =>
        {
            // GameController skips a tier once its key is stored.
            if (success)
                PlayerPrefs.SetInt(key, 1);
        });
    }

    void Increment(string id, int steps)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) =>
        {
            // A failed increment is only logged: its steps are not kept or sent again.
            if (!success)
                Debug.Log("Cannot increment " + id);
        });
    }
}
