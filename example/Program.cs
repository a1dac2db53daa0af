// The start: builds in code what the game's first scene holds, runs it through the engine
// stand-in's frame loop with a scripted player, and prints what happens. No game logic here:
// only building, input and printing; the main controller's FSM is driven by the script, as the
// scene's own FSM actions would drive it.
using System;
using System.Collections.Generic;
using Advertise;
using Advertise.Provider;
using Hundred;
using Hundred.Dooo;
using Hundred.Elbenia;
using Hundred.Ui;
using Hundred.Windows;
using Store;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Host.Reset();
        Console.SetOut(new System.IO.StringWriter()); // the game's own log is noisy; the story below goes to stdout
        // A separate writer on the raw standard output stream that Console.SetOut does not reach;
        // AutoFlush makes each line appear as soon as it is written.
        var stdout = new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
        Action<string> say = stdout.WriteLine;

        // HundredInput.Position uses Camera.main for non-UI transforms; with the camera at z =
        // -10, an object at z = 0 is reached at depth 10.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        // Tagged MainController, the tag SoomlaShop.Send looks up; its states include the event
        // names SoomlaShop sends.
        var controller = Controller("MainController", "onFirstRun", "onEveryTime", "onCurrencyUpdate", "onInsufficientFunds", "onGame", "Closed", "onShop");
        // The last line reads the lock and level FSMs' states to tell whether the code was
        // accepted.
        var lockFsm = Controller("CodeLock", "Close");
        var levelFsm = Controller("LevelController", "onCodeLockSolved");

        var store = new GameObject("Store");
        store.AddComponent<Shop>();
        store.AddComponent<Store.OIAB.OpenIABShop>();

        var ads = new GameObject("Ads");
        Set(ads.AddComponent<SuperSonicAdProvider>(), "kind", new List<AdKind> { AdKind.Video, AdKind.Apps });
        Set(ads.AddComponent<GoogleAdProvider>(), "kind", new List<AdKind> { AdKind.Interstitial });
        // Added last with providers left empty, so its Awake collects this object's providers
        // through GetComponents and Request picks the first that serves a kind.
        ads.AddComponent<AdManager>();

        // Cells are built on first use from size, so this inventory has 4.
        Set(new GameObject("Inventory").AddComponent<Inventory>(), "size", 4);
        Set(new GameObject("Inventory Visual").AddComponent<InventoryVisual>(), "items", new ItemVisual[0]);

        // CurrentLevel is 1-based, so level 1 is "1-1" with code 42.
        var stage = Set(new GameObject("Stage").AddComponent<HundredStage>(), "levels", new[] { Level("1-1", "42"), Level("1-2", "7") });

        var transition = Ui<HundredTransition>("Transition");
        foreach (var image in new[] { "bulbsStand", "bulbsLeft", "bulbsRight", "background", "digitLeft", "digitRight" })
        {
            Set(transition, image, Ui<Image>(image));
        }
        Set(transition, "lampController", Lamps(2));
        Set(transition, "machine", new GameObject("Machine").transform);
        // Kept inactive until the script shows it.
        transition.gameObject.SetActive(false);

        var button = Ui<HundredLevelButton>("Level Button");
        button.label = Ui<Text>("Label", button.transform);
        button.icon = Ui<Image>("Lock", button.transform);
        button.button = button.gameObject.AddComponent<Button>();
        // Registered as an asset; the scripted click later takes the first child of the Buttons
        // container, so the picker is expected to place copies of this button there.
        Host.Asset(button.gameObject);
        var picker = Ui<HundredLevels>("Levels");
        var buttons = Ui<RectTransform>("Buttons", picker.transform);
        Set(picker, "background", Ui<Image>("Shade"));
        Set(picker, "buttonBack", Ui<RectTransform>("Back"));
        Set(picker, "buttonPrevious", Ui<RectTransform>("Previous"));
        Set(picker, "buttonNext", Ui<RectTransform>("Next"));
        Set(picker, "pages", Lamps(2));
        Set(picker, "buttons", buttons);
        Set(picker, "prefab", button);
        picker.gameObject.SetActive(false);

        var hints = Ui<HundredHints>("Hints");
        // One variant per index of Goods.list: hint, clue and solution.
        var variants = new HintVariant[3];
        for (var i = 0; i < 3; i++)
        {
            variants[i] = Ui<HintVariant>("Hint " + i, hints.transform);
            foreach (var part in new[] { "shop", "clue" })
            {
                Set(variants[i], part, new GameObject(part));
            }
            Set(variants[i], "icon", Ui<Image>("Icon"));
            foreach (var text in new[] { "heading", "description", "price", "clueHeading", "solution" })
            {
                Set(variants[i], text, Ui<Text>(text));
            }
        }
        // Three empty sprite slots, one per variant.
        Set(hints, "icons", new Sprite[3]);
        Set(hints, "variants", variants);
        hints.gameObject.SetActive(false);
        var insufficient = Ui<HundredInsufficient>("Insufficient");

        // One frame lets the components start; the controller's active state is then the last
        // event the store sent.
        Host.Frame();
        say("Start: the store sent " + controller.Fsm.ActiveStateName + ", balance " + Shop.Balance());

        say("The game opens on the current level:");
        transition.gameObject.SetActive(true);
        Host.Run(3f);
        transition.LevelBegin();
        Host.Run(1.5f);
        // OpenedLevels is raised by HundredStage.Next to the current level number when it is
        // lower.
        say("  level " + HundredStage.Current().name + " in play, " + ObscuredLevels() + " level(s) open");

        say("The player opens the level picker and picks level 1:");
        picker.gameObject.SetActive(true);
        Host.Run(1.5f);
        // Invoking onClick directly stands for the player's tap on the first page's first button.
        buttons.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Host.Run(1f);
        say("  the picker sent " + controller.Fsm.ActiveStateName + "; CurrentLevel = " + CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CurrentLevel"));
        transition.gameObject.SetActive(true);
        Host.Run(3f);
        transition.LevelBegin();
        Host.Run(1.5f);
        say("  level picked: " + HundredStage.Current().name);

        say("The player asks for a hint with " + Shop.Balance() + " coins:");
        hints.gameObject.SetActive(true);
        Host.Frame();
        // The hint costs 30 coins in Goods.list; with a lower balance the store is expected to
        // send onInsufficientFunds.
        hints.BuyHint(0);
        Host.Frame();
        say("  the store sent " + controller.Fsm.ActiveStateName);

        say("The player watches a video from the insufficient-funds window:");
        insufficient.Video();
        Host.Frame();
        say("  balance after the video: " + Shop.Balance());

        hints.BuyHint(0);
        Host.Frame();
        // Host.Get reads the variant's solution text, which the purchase is expected to fill.
        say("The player buys the hint: \"" + Host.Get<Text>(variants[0], "solution").text + "\", balance " + Shop.Balance());

        say("The player dials the phone lock's code 42:");
        // Finds the phone in the level instance that HundredStage made from the prefab.
        var phone = UnityEngine.Object.FindObjectOfType<PhoneLockController>();
        var disk = Host.Get<RotateInputUi>(phone, "diskInput").transform.position;
        foreach (var digit in new[] { 4, 2 })
        {
            // Digit 4 pulls 65 + 26 × 6 + 13 = 234 degrees and digit 2 pulls 286, so a smaller
            // digit needs a longer pull.
            Dial(disk, 65f + 26f * (10 - digit) + 13f);
            say("  dialled " + digit + ", the display shows " + phone.Value());
        }
        say(levelFsm.Fsm.ActiveStateName == "onCodeLockSolved" && lockFsm.Fsm.ActiveStateName == "Close"
            ? "Lock solved: the lock got Close and the level got onCodeLockSolved."
            : "The lock is still closed.");
    }

    // Grabs the dial's finger hole at the top, pulls it clockwise by that many degrees, lets go
    // and waits for it to wind back.
    static void Dial(Vector3 centre, float degrees)
    {
        // A point 100 units from the centre at angle a, inside the dial's 50–150 grab ring; at(90)
        // is straight above the centre.
        Func<float, Vector3> at = a => centre + new Vector3(Mathf.Cos(a * Mathf.PI / 180f), Mathf.Sin(a * Mathf.PI / 180f), 0) * 100f;
        Input.mousePosition = at(90f);
        // RotateInput grabs on the first frame the button is held in the ring, and grabbing does
        // not turn the dial.
        Host.MouseDown(0);
        Host.Frame();
        // Steps of at most 20 degrees, clockwise as the angle falls: 234 degrees takes eleven
        // steps of 20 and a last one of 14, twelve frames in all.
        for (var turned = 0f; turned < degrees;)
        {
            turned = Mathf.Min(turned + 20f, degrees);
            Input.mousePosition = at(90f - turned);
            Host.Frame();
        }
        Host.MouseUp(0);
        Host.Run(1f);
    }

    static int ObscuredLevels()
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("OpenedLevels");
    }

    // A level whose prefab holds the phone lock with that code.
    static LevelItem Level(string name, string code)
    {
        // The root becomes the prefab; the lock value and phone hang under it.
        var root = new GameObject("Level " + name);
        Set(Ui<LockValue>("Lock Value", root.transform), "code", code);
        var phone = Ui<PhoneLockController>("Phone", root.transform);
        foreach (var part in new[] { "disk", "reset" })
        {
            var dial = Ui<RotateInputUi>(part, phone.transform);
            // The disk's centre at (400, 400) is what Dial circles around.
            dial.transform.position = part == "disk" ? new Vector3(400, 400, 0) : new Vector3(800, 400, 0);
            Set(dial, "radiusMin", 50f);
            Set(dial, "radiusMax", 150f);
            // The cast holds because Ui gives every object a RectTransform.
            Set(phone, part, (RectTransform)dial.transform);
            Set(phone, part + "Input", dial);
        }
        // One lamp per code digit, so code 42 gets two.
        Set(phone, "display", Lamps(code.Length, phone.transform));
        return new LevelItem
        {
            name = name,
            prefab = Host.Asset(root),
            hint = new Solution { en = "Count the rings on the phone.", ru = "Сосчитайте кольца на телефоне." },
            clue = new Solution { en = "Forty-two.", ru = "Сорок два." },
            solution = new Solution { en = "Dial " + code + ".", ru = "Наберите " + code + "." },
        };
    }

    // A row of digit lamps.
    static LampController Lamps(int count, Transform parent = null)
    {
        var row = Ui<LampController>("Lamps", parent);
        var lamps = new LampValueParent[count];
        // Digit sprites named 0 to 9.
        var digits = new Sprite[10];
        for (var i = 0; i < 10; i++)
        {
            digits[i] = new Sprite { name = i.ToString() };
        }
        for (var i = 0; i < count; i++)
        {
            var lamp = Ui<Image>("Lamp " + i, row.transform).gameObject.AddComponent<LampValue>();
            Set(lamp, "digits", digits);
            Set(lamp, "current", lamp.GetComponent<Image>());
            // The appearance curve dips from 1 to 0 at the halfway point and back to 1; idle stays
            // at 1.
            Set(lamp, "appearance", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 1)));
            Set(lamp, "idle", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)));
            lamps[i] = lamp;
        }
        Set(row, "lamps", lamps);
        return row;
    }

    // An FSM that moves to the state named after each event it gets: its active state is the
    // last event that arrived.
    static PlayMakerFSM Controller(string tag, params string[] events)
    {
        // The object's tag equals its name, so it can be found by tag.
        return Controller(new GameObject(tag) { tag = tag }, events);
    }

    static PlayMakerFSM Controller(GameObject go, params string[] events)
    {
        var fsm = go.AddComponent<PlayMakerFSM>();
        fsm.Fsm.AddState("Idle");
        foreach (var e in events)
        {
            fsm.Fsm.AddState(e);
        }
        foreach (var from in events)
        {
            // From Idle and from every event state, each event leads to the state of its name:
            // with n events there are n + n² transitions, 56 for the main controller's 7.
            fsm.Fsm.AddTransition("Idle", from, from);
            foreach (var e in events)
            {
                fsm.Fsm.AddTransition(from, e, e);
            }
        }
        return fsm;
    }

    static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        // A RectTransform makes HundredInput.Position take screen points as they are.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        // Asking for RectTransform returns the one already made instead of adding a second.
        return typeof(T) == typeof(RectTransform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    /// <summary>
    /// Returns the target so a component can be built and set inside one expression.
    /// </summary>
    static T Set<T>(T target, string field, object value)
    {
        Host.Set(target, field, value);
        return target;
    }
}
