// The start. It does the host's part and no more: it builds the game's four scenes in code, with
// the objects and references that their scripts' fields need, opens Menu, and reads typed commands
// that stand in for the player's taps, swipes and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Objects made by Make in the current scene, by name; a later object with the same name
    /// replaces an earlier one. show falls back on it because GameObject.Find skips inactive
    /// objects.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public static void Main()
    {
        // Scenes must be registered before the first load; a name not registered is only logged
        // and nothing is built.
        Register();
        // The load runs one frame, so Menu is built and its scripts started before the first
        // command is read.
        Execute("load Menu");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Register()
    {
        Scene("Menu", BuildMenu);
        Scene("LevelSelection", BuildLevelSelection);
        Scene("LoadScene", () => Add<LoadingManager>("LoadingManager"));
        Scene("Game_Theme_1", BuildGame);
    }

    /// <summary>
    /// The host runs this action after dropping the old scene's objects, so clearing named here
    /// keeps it to the new scene.
    /// </summary>
    static void Scene(string name, Action build) => Host.RegisterScene(name, () => { named.Clear(); build(); });

    static GameObject Make(string name, Transform parent = null, bool ui = false)
    {
        // Slide casts the transform to RectTransform, so UI objects must be made with one.
        var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.transform.parent = parent;
        named[name] = g;
        return g;
    }

    /// <summary>
    /// During a scene build the host holds back Awake and OnEnable until the build returns, so
    /// fields set after Add are in place before the scripts wake.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static GameObject Hidden(GameObject g, bool inactive = false)
    {
        // Scale zero leaves the object active, so Find and Update still reach it; only inactive
        // set true deactivates it.
        g.transform.localScale = Vector3.zero;
        if (inactive) g.SetActive(false);
        return g;
    }

    static SlideUI Slide(string name, float x, float y, Transform parent = null)
    {
        var g = Make(name, parent, true);
        ((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
        return g.AddComponent<SlideUI>();
    }

    static void BuildMenu()
    {
        var manager = Add<MenuManager_New>("MenuManager");
        manager.MenuPage = Make("MenuPage");
        // MenuPage starts inactive, and the PopUp objects made under it are inactive with it, so
        // only show can reach them until it is turned on.
        manager.MenuPage.SetActive(false);
        manager.StorePage = Make("StorePage");
        manager.salePage = Make("SalePage");
        manager.salePage.SetActive(false);

        var menuUI = Add<MenuPopUpEffects>("MenuUI");
        manager.script_menuUI = menuUI;
        menuUI.BG_Panel = Add<Image>("BG_Panel", menuUI.transform).gameObject;
        menuUI.PopUpObjects = Enumerable.Range(1, 3).Select(i => Make("PopUp" + i, manager.MenuPage.transform)).ToArray();
        menuUI.MenuButtons = Enumerable.Range(1, 3).Select(i => Make("MenuButton" + i, menuUI.transform)).ToArray();
        menuUI.title = new Image[0];
        menuUI.stars = new[] { Add<Image>("Star", menuUI.transform) };
        menuUI.stars2 = new[] { Add<Image>("Star2", menuUI.transform) };

        var buttons = Add<MenuButtonSlideHandler>("MenuButtonSlideHandler");
        buttons.script_button1 = Slide("PlayButton", 0, 200, buttons.transform);
        buttons.script_button2 = Slide("StoreButton", 0, 100, buttons.transform);
        buttons.script_button3 = Slide("SettingsButton", 0, 0, buttons.transform);
        buttons.script_button4 = Slide("MoreButton", 0, -100, buttons.transform);
        // Each out position keeps its button's y and moves it to x -900.
        buttons.mv_button1Out = new Vector2(-900, 200);
        buttons.mv_button2Out = new Vector2(-900, 100);
        buttons.mv_button3Out = new Vector2(-900, 0);
        buttons.mv_button4Out = new Vector2(-900, -100);

        var title = Add<TitleAnimationHandler>("TitleAnimationHandler");
        title.mg_reverse = Add<Image>("TitleReverse", title.transform).gameObject;
        title.mg_RP = Add<Image>("TitleRP", title.transform).gameObject;
        title.mg_carGame = Add<Image>("TitleCarGame", title.transform).gameObject;
        title.mg_reverse.GetComponent<Image>().fillAmount = title.mg_RP.GetComponent<Image>().fillAmount = 0;

        Add<Purchaser>("Purchaser");
    }

    static void BuildLevelSelection()
    {
        var manager = Add<LevelSelectionManager>("LevelSelectionManager");
        // Each slide starts 1000 units past an edge; the vectors set below keep its other
        // coordinate and bring it to x ±400 or to the centre.
        manager.script_panel = Slide("Panel", 0, -1000);
        manager.script_back = Slide("Back", -1000, 300);
        manager.script_storeBtn = Slide("StoreBtn", 1000, 300);
        manager.script_more = Slide("More", -1000, -300);
        manager.script_select = Slide("Select", 1000, -300);
        manager.script_watchVideo = Slide("WatchVideo", 1000, 0);
        manager.script_store = Slide("Store", 0, 1000);
        manager.script_storeItems = Slide("StoreItems", 0, 1000, manager.script_store.transform);
        manager.mv_panelPosi = new Vector2(0, 0);
        manager.mv_backPosi = new Vector2(-400, 300);
        manager.storeBtnPos = new Vector2(400, 300);
        manager.mv_morePosi = new Vector2(-400, -300);
        manager.mv_selectPosi = new Vector2(400, -300);
        manager.mv_store = new Vector2(0, 0);

        // Levels is shrunk to zero but stays active, so its children can still be found and
        // updated.
        manager.mg_levelSelectionParent = Hidden(Make("Levels"));
        for (int i = 1; i <= 25; i++)
        {
            var level = Make("Level_" + i, manager.mg_levelSelectionParent.transform);
            // Level_1 sits at x 300 and Level_25 at 7500; the 25 levels match SwipeControl's range
            // of 0 to 24.
            level.transform.localPosition = new Vector3(i * 300, 0);
            level.AddComponent<SelectedLevel>();
            level.AddComponent<BoxCollider>();
            var sprite = Make("sprite", level.transform);
            sprite.AddComponent<SpriteRenderer>();
            Add<TextMesh>("text", sprite.transform).text = i.ToString();
        }

        manager.mImg_badge = Hidden(Make("Badge")).AddComponent<Image>();
        manager.sprite_bronze = new Sprite { name = "bronze" };
        manager.sprite_silver = new Sprite { name = "silver" };
        manager.sprite_gold = new Sprite { name = "gold" };
        manager.mtext_playerMoney = Add<Text>("Money");
        var store = manager.script_store.transform;
        manager.store_NoadsBtn = Make("NoAdsOffer", store);
        manager.store_unlockAllCarsBtn = Make("AllCarsOffer", store);
        manager.store_unlockAllLevelsBtn = Make("AllLevelsOffer", store);
        manager.store_unlockAllCarsAndLevelsBtn = Make("AllCarsAndLevelsOffer", store);
        manager.restorebtn = Make("RestoreButton", store);
        manager.mImg_storeAlpha = Add<Image>("StoreBackground");
        manager.mImg_storeAlpha.color = new Color(0, 0, 0, 0);
        manager.mImg_closeStore = Hidden(Make("CloseStore")).AddComponent<Image>();
        manager.PriceTexts = new Text[0];

        Add<SwipeControl>("SwipeControl");
        // SoundManager must share the object with the AudioSource, since LevelSelectionPage plays
        // the one GetComponent finds there.
        Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
        var cars = Add<CarSelectionUIHandler>("CarSelectionUIHandler");
        cars.store_unlockAllCarsAndLevelsBtn = Make("CarsAllCarsAndLevelsOffer", cars.transform);
        cars.mtext_playerMoney = Add<Text>("CarsMoney", cars.transform);
        Add<Purchaser>("Purchaser");
    }

    static void BuildGame()
    {
        Add<GameManager>("GameManager");
        var levels = Add<LevelManager>("LevelManager");
        // Each of the 25 level roots stays active and holds a Finish trigger 100 units ahead on z
        // and a PlaneTrigger whose child AiCar follows a Bezier curve.
        levels.mg_levelDataArray = Enumerable.Range(1, 25).Select(i =>
        {
            var level = Make("Level_" + i);
            var finish = Make("Finish", level.transform);
            finish.transform.localPosition = new Vector3(0, 0, 100);
            finish.AddComponent<BoxCollider>();
            finish.AddComponent<LevelComplete>();
            var trigger = Make("PlaneTrigger", level.transform);
            trigger.AddComponent<BoxCollider>();
            trigger.AddComponent<PlaneController>();
            var plane = Make("AiCar", trigger.transform);
            plane.AddComponent<BezierController>().controlPoints = new[]
                { new Vector3(-200, 50, 0), new Vector3(-100, 80, 50), new Vector3(100, 80, 50), new Vector3(200, 50, 0) };
            // At progress 0 the curve gives its first control point, so placing the AiCar there
            // means the flight starts without a jump.
            plane.transform.position = new Vector3(-200, 50, 0);
            plane.AddComponent<AudioSource>().enabled = false;
            return level;
        }).ToArray();

        var car = Make("Car");
        car.tag = "Player";
        car.AddComponent<BoxCollider>();
        // Body spans z -2.25 to 2.25 and y 0 to 1.5; the spoiler spans z -2.8 to -2.4, so together
        // they reach from z -2.8 to 2.25.
        Add<Renderer>("Body", car.transform).bounds = new Bounds(new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
        Add<Renderer>("Spoiler", car.transform).bounds = new Bounds(new Vector3(0, 1.2f, -2.6f), new Vector3(1.8f, 0.2f, 0.4f));
        car.AddComponent<RCC_CameraConfig>();
        Add<RCC_Camera>("Camera");

        var ui = Add<UIHandler>("UIHandler");
        ui.mtext_cash = Add<Text>("Cash", ui.transform);
        var pause = Make("PausePanel", null, true);
        pause.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        var tween = pause.AddComponent<PauseUITween>();
        tween.mg_resume = Hidden(Make("Resume", pause.transform));
        tween.mg_retry = Hidden(Make("Retry", pause.transform));
        tween.mg_sound = Hidden(Make("Sound", pause.transform));
        tween.script_Panel = Slide("PauseBoard", 0, 1000, pause.transform);
        tween.script_home = Slide("Home", -1000, -300, pause.transform);
        tween.script_more = Slide("PauseMore", 1000, -300, pause.transform);
        // Each Out position repeats the slide's starting position, so sliding out returns it where
        // the scene placed it.
        tween.mv_Panel = new Vector2(0, 0);
        tween.mv_home = new Vector2(-300, -300);
        tween.mv_more = new Vector2(300, -300);
        tween.mv_PanelOut = new Vector2(0, 1000);
        tween.mv_homeOut = new Vector2(-1000, -300);
        tween.mv_moreOut = new Vector2(1000, -300);
    }

    /// <summary>Carries out one typed command; an unknown command or object is said in one line.</summary>
    public static void Execute(string line)
    {
        // Runs of spaces count as one; a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // target is only ever an active object; shown falls back on named so that show also
        // describes inactive ones.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        GameObject shown = target ?? (words.Length > 1 ? named.GetValueOrDefault(words[1]) : null);
        // Numbers start after the method name for send and after the command word otherwise; a
        // word that isn't a number in invariant form becomes null. send Level_3 Foo 1 2.5 gives 1
        // and 2.5.
        var numbers = words.Skip(words[0] == "send" ? 3 : 1)
            .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? (object)n : null).ToArray();
        switch (words[0])
        {
            // wait 1 runs 1 / 0.02 = 50 frames.
            case "wait" when words.Length == 2 && numbers[0] != null:
                Host.Run((float)numbers[0]);
                return;
            case "load" when words.Length == 2:
                // LoadScene only records the name; the frame run next builds the scene and calls
                // Awake, OnEnable, Start and one Update.
                SceneManager.LoadScene(words[1]);
                Host.Run(Host.Step);
                return;
            case "swipe" when words.Length == 2 && (words[1] == "left" || words[1] == "right"):
                // Press at x 500, release at 200 or 800: a 300-unit drag, past SwipeControl's
                // 50-unit minimum. A frame must run after each Mouse call, as Input keeps a press
                // or release only for the next frame.
                Host.Mouse(new Vector3(500, 300), true);
                Host.Run(Host.Step);
                Host.Mouse(new Vector3(words[1] == "left" ? 200 : 800, 300), false);
                Host.Run(Host.Step);
                return;
            case "prefs":
                Prefs();
                return;
            case "show" when words.Length == 2 && shown != null:
                Console.WriteLine(Describe(shown));
                return;
            case "send" when words.Length >= 3 && target != null && !numbers.Contains(null):
                // Every MonoBehaviour on the target gets the call, with floats converted to
                // primitive parameter types: send MenuButtonSlideHandler OutMenuButton 0 0.1 0.2
                // 0.3 passes four delays.
                target.SendMessage(words[2], numbers);
                return;
            case "enter" when words.Length == 2 && target != null:
                // Only Game_Theme_1 builds a Car; enter passes its BoxCollider to the target's
                // OnTriggerEnter as if the car had driven in.
                var car = GameObject.Find("Car");
                if (car == null) Console.WriteLine("There is no car in this scene.");
                else target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
                return;
            // Reached only when the object checks above failed; a send with a non-numeric argument
            // matches neither and is reported as unknown.
            case "show" when words.Length == 2:
            case "send" when words.Length >= 3 && !numbers.Contains(null):
            case "enter" when words.Length == 2:
                Console.WriteLine($"No object named {words[1]} here.");
                return;
        }
        Console.WriteLine($"Unknown command: {line} (wait, send, enter, swipe, load, show, prefs)");
    }

    static string Describe(GameObject g)
    {
        var t = g.transform;
        // Non-UI objects show the world position, the sum of local positions up the parents:
        // Level_3 under Levels shows (900.00, 0.00, 0.00).
        var parts = new List<string> { g.name, g.activeInHierarchy ? "active" : "inactive", "scale " + t.localScale,
            t is RectTransform r ? "anchored " + r.anchoredPosition : "position " + t.position };
        if (g.GetComponent<Text>() is Text text) parts.Add("text " + text.text);
        if (g.GetComponent<Image>() is Image image)
            parts.Add($"sprite {image.sprite?.name ?? "none"}, alpha {image.color.a:F2}, fill {image.fillAmount:F2}");
        if (g.GetComponent<BoxCollider>() is BoxCollider collider) parts.Add("collider " + (collider.enabled ? "on" : "off"));
        if (g.GetComponent<RCC_Camera>() is RCC_Camera camera) parts.Add($"distance {camera.TPSDistance:F2}, height {camera.TPSHeight:F2}");
        if (g.GetComponent<AudioSource>() is AudioSource audio) parts.Add($"sound {(audio.enabled ? "on" : "off")}{(audio.isPlaying ? ", playing" : "")}");
        return string.Join("; ", parts);
    }

    static void Prefs()
    {
        Console.WriteLine($"menu state {StaticVariables.enum_MenuState}");
        // GetFields with no flags includes public static fields, so every string key in
        // StaticVariables is listed; sv_sLoadScene holds a scene name, null until set, and HasKey
        // would throw on null.
        var keys = typeof(StaticVariables).GetFields().Where(f => f.FieldType == typeof(string) && f.Name != "sv_sLoadScene")
            .Select(f => (string)f.GetValue(null))
            .Concat(Enumerable.Range(1, 25).Select(i => StaticVariables._levelStarsData + i))
            .Concat(new[] { DailyBonusScript._dailyBonusClaimed, "Noads", "StaticVariables.sv_ilevelSelected" });
        // Keys never saved are skipped.
        foreach (string key in keys.Where(PlayerPrefs.HasKey))
        {
            // A string value prints as it is; for an int the null default comes back and GetInt
            // supplies the number.
            string text = PlayerPrefs.GetString(key, null);
            Console.WriteLine($"{key} = {text ?? PlayerPrefs.GetInt(key).ToString()}");
        }
    }
}
