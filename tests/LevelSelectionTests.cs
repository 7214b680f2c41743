/*
 * Opens the level screen for Corn with a given unlocked count and reads its state through two
 * helpers. Interactable lists the Button state of the ten levels. Page infers the page from the
 * arrows: next and previous both on means page 2, only next on means page 1, and next off means
 * page 3. Videos are rewarded on the Frame after the dialog call, and purchases depend on
 * Store.paid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Screen
{
    static LevelSelection Open(int count)
    {
        PlayerPrefs.SetString("Crop", "Corn");
        PlayerPrefs.SetInt("UnlockLevelsCorn", count);
        Engine.Load(Scenes.Levels);
        return LevelSelection.instance;
    }

    static bool[] Interactable(LevelSelection screen) => screen.levels.Select(level => level.GetComponent<Button>().interactable).ToArray();

    static int Page(LevelSelection screen) => screen.nextBtn.activeSelf ? (screen.prevBtn.activeSelf ? 2 : 1) : 3;

    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(9, 3)]
    public void OpeningShowsThePageAndTheLevelsOfTheCropsCount(int count, int page)
    {
        // Set to 0 first so that the reset to 1 on opening can be seen.
        Time.timeScale = 0;
        var screen = Open(count);
        Assert.Equal(page, Page(screen));
        // Level i is open when i <= count, so a count of 3 opens Level1 to Level4. Each level's
        // Text is expected to follow its button.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i <= count), Interactable(screen));
        Assert.Equal(Interactable(screen), screen.levels.Select(level => level.GetComponent<Text>().enabled));
        Assert.Equal(count < 9, screen.unLockLevelsBtn.GetComponent<Button>().interactable);
        Assert.Equal(1, Time.timeScale);
        // 0.3 s runs 20 frames, reaching 0.3125 s.
        Engine.Wait(0.3f);
        Assert.All(screen.uiAnims, animator => Assert.True(animator.enabled));
    }

    [Fact]
    public void TheArrowsTurnPagesOneToThree()
    {
        var screen = Open(0);
        screen.prevBtnFtn();
        Assert.Equal(1, Page(screen));
        screen.nextBtnFtn();
        Assert.Equal(2, Page(screen));
        screen.nextBtnFtn();
        screen.nextBtnFtn();
        Assert.Equal(3, Page(screen));
        screen.prevBtnFtn();
        Assert.Equal(2, Page(screen));
        // Five arrow calls give five clicks, including the ones made at page 1 and page 3.
        Assert.Equal(5, ButtonClick.instance.clickSound.timesPlayed);
    }

    [Theory]
    [InlineData("loadLevel1", 0)]
    [InlineData("loadLevel9", 8)]
    [InlineData("LoadLevel_Drive", 9)]
    public void PickingALevelSavesItAndGoesToControlSelection(string button, int level)
    {
        var screen = Open(9);
        // loadLevel1 saves 0 and LoadLevel_Drive saves 9. The scene changes at the end of the
        // Frame.
        screen.GetType().GetMethod(button).Invoke(screen, null);
        Engine.Frame();
        Assert.Equal(level, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal("3.2controlSelection", Engine.scene);
    }

    /// <summary>
    /// The video dialog is opened by hand, then the dialog call is expected to hide the levels
    /// until the video's callback runs on the Frame.
    /// </summary>
    static void WatchVideo(LevelSelection screen)
    {
        screen.unlockNextLevel();
        screen.videoDlg.SetActive(true);
        screen.openWatchVideoDlg();
        Assert.False(screen.levelsDlg.activeSelf);
        Engine.Frame();
    }

    [Fact]
    public void AVideoUnlocksTheNextLevelAndClosesBackToTheLevels()
    {
        var screen = Open(0);
        WatchVideo(screen);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevelsCorn"));
        Assert.Equal(new[] { true, true, false }, Interactable(screen).Take(3));
        Assert.True(screen.levelsDlg.activeSelf);
        Assert.False(screen.videoDlg.activeSelf);
        Assert.Equal(Scenes.Levels, Engine.scene);
    }

    [Fact]
    public void VideosStopAtNineAndTheNinthUnlocksCorn()
    {
        // From 8, one video makes 9 and unlocks Corn, and a second video leaves the count at 9.
        var screen = Open(8);
        WatchVideo(screen);
        Assert.Equal("true", PlayerPrefs.GetString("unLockCorn"));
        Assert.True(Interactable(screen).All(open => open));
        WatchVideo(screen);
        Assert.Equal(9, PlayerPrefs.GetInt("UnlockLevelsCorn"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BuyingAllLevelsUnlocksThemOnlyWhenPaid(bool paid)
    {
        var screen = Open(2);
        Store.paid = paid;
        // Paid opens every level through Level_Drive at index 9 and disables the buy button.
        // Unpaid leaves the count at 2.
        screen.unlockAllLevels();
        Assert.Equal(paid ? 9 : 2, PlayerPrefs.GetInt("UnlockLevelsCorn"));
        Assert.Equal(paid, Interactable(screen)[9]);
        Assert.Equal(!paid, screen.unLockLevelsBtn.GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheNoVideoMessageHidesAfterTwoSecondsAndTheVideoDialogCloses()
    {
        var screen = Open(0);
        screen.noVideoFtn();
        Engine.Wait(1.9f);
        Assert.True(screen.noVideoDlg.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(screen.noVideoDlg.activeSelf);

        screen.videoDlg.SetActive(true);
        screen.videoBack();
        Assert.False(screen.videoDlg.activeSelf);
        screen.videoDlg.SetActive(true);
        screen.levelsDlg.SetActive(false);
        screen.watchVideoClose();
        Assert.True(screen.levelsDlg.activeSelf && !screen.videoDlg.activeSelf);
    }

    [Fact]
    public void EscapeClosesTheVideoDialogThenGoesBackAndUResetsTheCount()
    {
        var screen = Open(5);
        // U sets the count from 5 to 0 in one frame. Escape then closes the video dialog before it
        // leaves for the crop screen.
        Engine.Press(KeyCode.U);
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevelsCorn"));

        screen.videoDlg.SetActive(true);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(screen.videoDlg.activeSelf);
        Assert.Equal(Scenes.Levels, Engine.scene);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(Scenes.Crop, Engine.scene);
    }
}
