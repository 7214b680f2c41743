/*
 * Loads the level scene and fires OnTriggerEnter on its finish object with colliders tagged by
 * Collider. Only a Player tag is expected to show the complete panel, pause time and raise the
 * crop's level count, here from 2 to 3 when the current level is 2.
 */
using UnityEngine;
using Xunit;

public class FinishTests : Screen
{
    [Fact]
    public void OnlyThePlayerFinishesTheLevel()
    {
        PlayerPrefs.SetString("Crop", "rice");
        PlayerPrefs.SetInt("UnlockLevelsrice", 2);
        PlayerPrefs.SetInt("currentLevel", 2);
        Engine.Load(Scenes.Level);
        var finish = Find("finish");

        Engine.Trigger(finish, Collider("Enemy"));
        Assert.False(GamePlayUI.instance.levelCompletePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevelsrice"));

        Engine.Trigger(finish, Collider("Player"));
        Assert.True(GamePlayUI.instance.levelCompletePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevelsrice"));

        // Entering again, or finishing a level already completed, unlocks nothing more.
        Engine.Trigger(finish, Collider("Player"));
        PlayerPrefs.SetInt("currentLevel", 0);
        Engine.Load(Scenes.Level);
        Engine.Trigger(Find("finish"), Collider("Player"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevelsrice"));
    }

    /// <summary>
    /// Each collider is a new scene object, because the GameObject constructor registers it.
    /// </summary>
    static Collider Collider(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider>();
}
