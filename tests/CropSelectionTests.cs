/*
 * Opens the crop screen through Engine.Load, which builds it and runs Awake and Start, then checks
 * what it shows against the saved PlayerPrefs before and after button calls, frames and waits.
 * Each test starts from the Screen constructor's empty prefs, timeScale 1 and unpaid Store. Timed
 * checks count frames of 1/64 s, and video rewards show up only after the next Frame, when queued
 * callbacks run.
 */
using UnityEngine;
using Xunit;

public class CropSelectionTests : Screen
{
    static cropSelection Open()
    {
        Engine.Load(Scenes.Crop);
        return cropSelection.instance;
    }

    /// <summary>
    /// Both an empty saved crop and an unknown one are expected to be replaced by Wheat, with the
    /// Wheat page shown.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("Pumpkin")]
    public void OpeningFallsBackToWheatForAMissingOrUnknownCrop(string saved)
    {
        PlayerPrefs.SetString("Crop", saved);
        var screen = Open();
        Assert.Equal("Wheat", PlayerPrefs.GetString("Crop"));
        Assert.True(screen.WheatGlow.activeSelf);
        Assert.True(screen.WheatCrop.activeSelf && screen.rightNBtn.activeSelf);
        Assert.False(screen.cottonCrop.activeSelf || screen.CottonGlow.activeSelf);
    }

    [Fact]
    public void OpeningRestoresTheCropItsLocksThePurchaseAndStartsTheAnimations()
    {
        PlayerPrefs.SetString("Crop", "rice");
        PlayerPrefs.SetString("unLockrice", "true");
        PlayerPrefs.SetString("unLockCorn", "true");
        PlayerPrefs.SetString("cropPurchased", "yes");
        var screen = Open();
        Assert.True(screen.riceGlow.activeSelf && screen.riceCrop.activeSelf && screen.LeftNBtn.activeSelf);
        Assert.False(screen.WheatGlow.activeSelf || screen.WheatCrop.activeSelf);
        Assert.False(screen.riceLock.activeSelf || screen.CornLock.activeSelf);
        Assert.True(screen.cottonLock.activeSelf);
        Assert.True(screen.afterPmtText.enabled);
        Assert.False(screen.unlockText.enabled || screen.inapBtn.activeSelf);

        // Wait(0.25f) runs 16 frames to reach 0.25 s, and 0.1 more runs 7 frames to about 0.36 s,
        // so the animators are expected to switch on between the two checks.
        Engine.Wait(0.25f);
        Assert.False(screen.uiAnims[0].enabled);
        Engine.Wait(0.1f);
        Assert.All(screen.uiAnims, animator => Assert.True(animator.enabled));
    }

    [Fact]
    public void ChoosingWheatSelectsAndSavesIt()
    {
        PlayerPrefs.SetString("Crop", "Corn");
        PlayerPrefs.SetString("unLockCorn", "true");
        var screen = Open();
        // Counted after opening, so only the click of the choice itself is checked.
        var clicks = ButtonClick.instance.clickSound.timesPlayed;
        screen.WheatCropSelected();
        Assert.Equal("Wheat", PlayerPrefs.GetString("Crop"));
        Assert.True(screen.WheatGlow.activeSelf);
        Assert.False(screen.CornGlow.activeSelf);
        Assert.Equal(clicks + 1, ButtonClick.instance.clickSound.timesPlayed);
    }

    [Theory]
    [InlineData("Corn", "unLockCorn", "Corn")]
    [InlineData("rice", "unLockrice", "rice")]
    [InlineData("Cotton", "unLockCotton", "cotton")]
    public void ALockedCropPlaysAVideoThatUnlocksItThenItIsSelected(string crop, string flag, string saved)
    {
        var screen = Open();
        // Builds the method name from the crop, e.g. CornCropSelected. The third row saves
        // "cotton" in lower case, though its method is CottonCropSelected.
        screen.GetType().GetMethod(crop + "CropSelected").Invoke(screen, null);
        Assert.Equal("", PlayerPrefs.GetString(flag));
        // The unlock flag is expected only after this frame, which runs the callback queued for
        // the video. The saved crop stays Wheat until the crop is chosen again.
        Engine.Frame();
        Assert.Equal("true", PlayerPrefs.GetString(flag));
        Assert.Equal("Wheat", PlayerPrefs.GetString("Crop"));

        screen.GetType().GetMethod(crop + "CropSelected").Invoke(screen, null);
        Assert.Equal(saved, PlayerPrefs.GetString("Crop"));
        Assert.False(screen.WheatGlow.activeSelf);
    }

    [Fact]
    public void OnCropUnlockedUnlocksAndSelectsTheCropLastAskedFor()
    {
        var screen = Open();
        screen.CottonCropSelected();
        // Called straight after the choice, with no frame between, the unlock goes to the crop
        // asked for last.
        screen.onCropUnlocked();
        Assert.Equal("true", PlayerPrefs.GetString("unLockCotton"));
        Assert.Equal("cotton", PlayerPrefs.GetString("Crop"));
        Assert.True(screen.CottonGlow.activeSelf);
        Assert.False(screen.cottonLock.activeSelf);
    }

    [Fact]
    public void TheArrowsTurnTheCropPage()
    {
        var screen = Open();
        screen.riceCottonCrop();
        Assert.True(screen.riceCrop.activeSelf && screen.cottonCrop.activeSelf && screen.LeftNBtn.activeSelf);
        Assert.False(screen.WheatCrop.activeSelf || screen.CornCrop.activeSelf || screen.rightNBtn.activeSelf);
        screen.WheatCornCrop();
        Assert.True(screen.WheatCrop.activeSelf && screen.CornCrop.activeSelf && screen.rightNBtn.activeSelf);
        Assert.False(screen.riceCrop.activeSelf || screen.LeftNBtn.activeSelf);
    }

    [Fact]
    public void TheInAppDialogOpensAndCloses()
    {
        var screen = Open();
        screen.openInappsDlg();
        Assert.True(screen.inappDlg.activeSelf);
        Assert.False(screen.backBottom.activeSelf);
        screen.closeInappsDlg();
        Assert.False(screen.inappDlg.activeSelf);
        Assert.True(screen.backBottom.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheCropUnlockPurchaseChangesTheScreenOnlyWhenPaid(bool paid)
    {
        var screen = Open();
        screen.videoDlg.SetActive(true);
        // Set after opening, so Start ran with an unpaid store. The dialog is opened first so that
        // its closing on payment can be seen.
        Store.paid = paid;
        screen.PlayVideo();
        Assert.Equal(paid ? "yes" : "", PlayerPrefs.GetString("cropPurchased"));
        Assert.Equal(paid, screen.afterPmtText.enabled);
        Assert.Equal(!paid, screen.unlockText.enabled);
        Assert.Equal(!paid, screen.inapBtn.activeSelf);
        Assert.Equal(!paid, screen.videoDlg.activeSelf);
    }

    [Fact]
    public void TheNoVideoMessageHidesAfterTwoSecondsAndTheVideoDialogCloses()
    {
        var screen = Open();
        screen.noVideoDlg();
        // 1.9 s runs 122 frames to 1.906 s, and 0.2 s adds 13 more to reach 2.109 s, so the two
        // checks fall on either side of the two-second hide.
        Engine.Wait(1.9f);
        Assert.True(screen.novideoText.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(screen.novideoText.activeSelf);

        screen.videoDlg.SetActive(true);
        screen.watchVideoClose();
        Assert.False(screen.videoDlg.activeSelf);
    }

    [Fact]
    public void EscapeClosesTheVideoDialogThenTheInAppDialogThenGoesToTheGarage()
    {
        var screen = Open();
        screen.videoDlg.SetActive(true);
        screen.inappDlg.SetActive(true);
        // Press holds the key for one Frame only, since Frame clears keys after Update. Each
        // Escape closes one layer, and the third asks for a load that Frame applies at its end.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(screen.videoDlg.activeSelf);
        Assert.True(screen.inappDlg.activeSelf);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(screen.inappDlg.activeSelf);
        Assert.Equal(Scenes.Crop, Engine.scene);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("2Garage", Engine.scene);
    }

    [Fact]
    public void TheCashLabelFollowsTheSavedCashEveryFrame()
    {
        var screen = Open();
        PlayerPrefs.SetInt("v_Cash", 250);
        Engine.Frame();
        Assert.Equal("250", screen.myCash.text);
    }

    [Theory]
    [InlineData("nextBtnFtn", Scenes.Levels)]
    [InlineData("backBtnFtn", "2Garage")]
    public void NextAndBackLeaveAtTheEndOfTheFrame(string button, string scene)
    {
        var screen = Open();
        // LoadScene only sets the pending scene, so the scene name changes at the end of the next
        // Frame.
        screen.GetType().GetMethod(button).Invoke(screen, null);
        Assert.Equal(Scenes.Crop, Engine.scene);
        Engine.Frame();
        Assert.Equal(scene, Engine.scene);
    }
}
