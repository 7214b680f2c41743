/*
 * Build is called by Engine.Load after the old objects are cleared and before any Awake or Start,
 * so every field a script reads is already set when it wakes. Script<T> adds the script's own
 * object, then makes a GameObject for each space-separated name, switches it off when the name is
 * in closed, and stores it by reflection in the public field of that name. Each known scene ends
 * with a ButtonClick object holding an AudioSource. An unknown name returns first and builds
 * nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scenes hold, built as Unity loads them: one GameObject per GameObject field that a
/// script reads, named after the field, with the components the scripts look for. Dialogs start
/// closed.
/// </summary>
public static class Scenes
{
    public const string Crop = "3.0CropSel", Levels = "3.1LevelsSelection", Level = "level";
    static readonly string[] closed = { "videoDlg", "inappDlg", "noVideoDlg", "novideoText", "levelCompletePanel" };

    public static void Build(string scene)
    {
        if (scene == Crop)
        {
            var screen = Script<cropSelection>("CottonGlow CornGlow riceGlow WheatGlow CornCrop WheatCrop riceCrop cottonCrop CornLock riceLock cottonLock rightNBtn LeftNBtn videoDlg novideoText inappDlg backBottom inapBtn");
            screen.uiAnims = Animators();
            screen.myCash = Add<Text>("myCash");
            screen.unlockText = Add<Text>("unlockText");
            screen.afterPmtText = Add<Text>("afterPmtText");
            screen.afterPmtText.enabled = false;
            Add<PurchaseHandler>("PurchaseHandler");
        }
        else if (scene == Levels)
        {
            var screen = Script<LevelSelection>("videoDlg levelsDlg prevBtn nextBtn Level1 Level2 Level3 Level4 Level5 Level6 Level7 Level8 Level9 Level_Drive unLockLevelsBtn noVideoDlg");
            screen.uiAnims = Animators();
            // Index 0 is Level1 and index 9 is Level_Drive, the order in which the level tests
            // read interactable states.
            screen.levels = new[] { screen.Level1, screen.Level2, screen.Level3, screen.Level4, screen.Level5, screen.Level6, screen.Level7, screen.Level8, screen.Level9, screen.Level_Drive };
            foreach (var button in screen.levels.Append(screen.unLockLevelsBtn))
            {
                button.AddComponent<Button>();
                button.AddComponent<Text>();
            }
            Add<PurchaseHandler>("PurchaseHandler");
        }
        else if (scene == Level)
        {
            Script<GamePlayUI>("levelCompletePanel");
            var finish = new GameObject("finish");
            finish.AddComponent<OnFinish>();
            finish.AddComponent<Collider>();
        }
        else
        {
            // This leaves the scene empty, which the example reports.
            return;
        }
        // It is added last, yet it wakes before any Start, because Load runs every Awake before
        // the first Start.
        var click = Add<ButtonClick>("ButtonClick");
        click.clickSound = click.gameObject.AddComponent<AudioSource>();
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static T Script<T>(string fields) where T : MonoBehaviour, new()
    {
        var script = Add<T>(typeof(T).Name);
        foreach (var name in fields.Split(' '))
        {
            var field = new GameObject(name);
            field.SetActive(!closed.Contains(name));
            // The name must match a public instance field of T exactly, because GetField is
            // case-sensitive.
            typeof(T).GetField(name).SetValue(script, field);
        }
        return script;
    }

    static Animator[] Animators()
    {
        var animators = new[] { Add<Animator>("anim1"), Add<Animator>("anim2") };
        foreach (var animator in animators) animator.enabled = false;
        return animators;
    }
}
