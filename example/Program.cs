// Does the engine's part for the game's scripts: lays out the scene in code, passes on the player's
// taps and touches read from standard input, one a line, and lets one second of game time pass after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole game hierarchy in code and turns text commands into the calls Unity would make
/// for taps and trigger contacts, then reports what is on screen. The fields keep the objects and
/// handlers that Act and Show need. nexts maps each screen's Next button object to that screen's
/// click handler.
/// </summary>
public class Scene
{
    public GameObject root, dressUI, clothUI, cuttingScene, cuttingUI, sewingScene, sewingUI, shower, iron, scissor;
    public DressSelectionHandler dress;
    public ClothSelectionHandler cloth;
    public CuttingHandler cutting;
    public ScissorController cutLine;
    /// <summary>
    /// One WaterHandler per cloth piece, ordered wet1 to wet3; Act's "shower N" and "iron N"
    /// commands index this array with N - 1.
    /// </summary>
    public WaterHandler[] pieces = new WaterHandler[3];
    Dictionary<GameObject, Action> nexts;

    /// <summary>
    /// parent may be null for a top-level object. The active flag is set after parenting, so an
    /// object made inactive still takes its place in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The new child is active, but its component wakes at once only if every ancestor is already
    /// active. Build prevents that by keeping Root inactive until the end.
    /// </summary>
    static T Make<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Fills the handler's public fields dress1Animator to dress8Animator by reflection, each with
    /// an Animator object named prefix plus the number. For example, the cloth handler's
    /// dress3Animator gets the object "Cloth3". A handler lacking one of these fields makes
    /// GetField return null and SetValue throw.
    /// </summary>
    static void WireAnimators(MonoBehaviour handler, string prefix, GameObject parent)
    {
        for (int i = 1; i <= 8; i++)
            handler.GetType().GetField("dress" + i + "Animator").SetValue(handler, Make<Animator>(prefix + i, parent));
    }

    /// <summary>
    /// Stores the new Next object in the handler's nextBtn field and returns its Animator for the
    /// caller's nextBtnAnimator field. Both fields then refer to one object, which nexts later uses
    /// as a key.
    /// </summary>
    static Animator WireNext(MonoBehaviour handler, GameObject parent)
    {
        var next = Make<Animator>("Next", parent);
        handler.GetType().GetField("nextBtn").SetValue(handler, next.gameObject);
        return next;
    }

    public static Scene Build()
    {
        // Root starts inactive so that no handler's Awake or OnEnable runs while its fields are
        // still unset. Every component added below it waits for the SetActive(true) at the end.
        var scene = new Scene { root = Make("Root", null, false) };
        var camera = Make<Camera>("Main Camera", scene.root);
        // The MainCamera tag makes this object reachable through Camera.main. At an orthographic
        // size of 5, an aspect of 1.6 gives a view 10 units high and 16 wide.
        camera.gameObject.tag = "MainCamera";
        camera.aspect = 1.6f;

        var managers = Make("Managers", scene.root);
        managers.AddComponent<GameManager>();
        var audio = managers.AddComponent<AudioManager>();
        audio.effectSource = managers.AddComponent<AudioSource>();
        audio.uiTapClip = new AudioClip { name = "ui_tap" };
        audio.completionClip = new AudioClip { name = "completion" };
        managers.AddComponent<AdsManager>();

        // Only the dress screen's scene and UI are created active, so the game opens on dress
        // selection. Each handler is handed the next screen's objects so it can switch them on.
        var dressScene = Make("DressSelectionScene", scene.root);
        scene.dressUI = Make("DressSelectionUI", scene.root);
        var dress = scene.dress = scene.dressUI.AddComponent<DressSelectionHandler>();
        dress.DressSelectionScene = dressScene;
        WireAnimators(dress, "Dress", dressScene);
        dress.dressScroll = dressScene.AddComponent<ScrollRect>();
        dress.forwardBtnAnimator = Make<Animator>("Forward", scene.dressUI);
        dress.backwardBtnAnimator = Make<Animator>("Backward", scene.dressUI);
        dress.nextBtnAnimator = WireNext(dress, scene.dressUI);

        // The cloth screen starts inactive, so its handler gets no Awake until these objects are
        // switched on.
        var clothScene = dress.ClothSelection = Make("ClothSelectionScene", scene.root, false);
        scene.clothUI = dress.ClothSelectionUI = Make("ClothSelectionUI", scene.root, false);
        var cloth = scene.cloth = scene.clothUI.AddComponent<ClothSelectionHandler>();
        cloth.ClothSelectionScene = clothScene;
        WireAnimators(cloth, "Cloth", clothScene);
        cloth.nextBtnAnimator = WireNext(cloth, scene.clothUI);

        scene.cuttingScene = cloth.CuttingScene = Make("CuttingScene", scene.root, false);
        scene.cuttingUI = cloth.CuttingUI = Make("CuttingUI", scene.root, false);
        var cutting = scene.cutting = scene.cuttingUI.AddComponent<CuttingHandler>();
        cutting.CuttingScene = scene.cuttingScene;
        cutting.nextBtnAnimator = WireNext(cutting, scene.cuttingUI);
        // Edges pair with tools by index: shower goes to LEFT, iron to RIGHT and scissor to
        // BOTTOM.
        var edges = new[] { CamSideScript.ScreenEdge.LEFT, CamSideScript.ScreenEdge.RIGHT, CamSideScript.ScreenEdge.BOTTOM };
        var tools = new[] { "shower", "iron", "scissor" }.Select((tag, i) =>
        {
            // Each tool gets the placeholder sprite, a tag equal to its name and a Collider2D. Act
            // passes that collider along when it simulates the tool touching something.
            var tool = Make<SpriteRenderer>(tag, scene.cuttingScene);
            tool.sprite = Resources.Load<Sprite>("placeholder");
            tool.gameObject.tag = tag;
            tool.gameObject.AddComponent<Collider2D>();
            tool.gameObject.AddComponent<CamSideScript>().screenEdge = edges[i];
            return tool.gameObject;
        }).ToArray();
        scene.shower = cutting.Shower = tools[0];
        scene.iron = cutting.Iron = tools[1];
        scene.scissor = cutting.Scissor = tools[2];
        var cloths = new Transform[3];
        // cloth1 to cloth3 sit at y = 1, 0 and -1 (1 - i for i = 0, 1, 2). Each holds a wet child
        // whose WaterHandler receives the shower and iron touches.
        for (int i = 0; i < 3; i++)
        {
            cloths[i] = Make("cloth" + (i + 1), scene.cuttingScene).transform;
            cloths[i].localPosition = new Vector3(0f, 1f - i);
            var piece = Make<SpriteRenderer>("wet" + (i + 1), cloths[i].gameObject);
            scene.pieces[i] = piece.gameObject.AddComponent<WaterHandler>();
        }
        cutting.cloth1 = cloths[0];
        cutting.cloth2 = cloths[1];
        cutting.cloth3 = cloths[2];
        // clothpart1 to clothpart3 are renderers on the cloth transforms themselves, so they move
        // with the pieces; clothpart4 has an object of its own.
        cutting.clothpart1 = cloths[0].gameObject.AddComponent<SpriteRenderer>();
        cutting.clothpart2 = cloths[1].gameObject.AddComponent<SpriteRenderer>();
        cutting.clothpart3 = cloths[2].gameObject.AddComponent<SpriteRenderer>();
        cutting.clothpart4 = Make<SpriteRenderer>("clothpart4", scene.cuttingScene);
        // CutLine receives the scissor's trigger message. Its CuttingScissor child is the object
        // that Show lists among the tools while it is active.
        scene.cutLine = Make<ScissorController>("CutLine", scene.cuttingScene);
        scene.cutLine.cuttingScissorAnimator = Make<Animator>("CuttingScissor", scene.cutLine.gameObject);

        scene.sewingScene = cutting.SewingScene = Make("SewingScene", scene.root, false);
        scene.sewingUI = cutting.SewingUI = Make("SewingUI", scene.root, false);
        // nexts is filled only after all wiring, so every nextBtn field it reads is already set.
        scene.nexts = new Dictionary<GameObject, Action> { { dress.nextBtn, dress.OnClickNext }, { cloth.nextBtn, cloth.OnClickNext }, { cutting.nextBtn, cutting.OnClickNext } };
        // Activating Root wakes each component in an active branch beneath it. The cloth, cutting
        // and sewing handlers stay asleep because their own objects are still inactive.
        scene.root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// Turns one command into a target object and an action, and runs the action only if the target
    /// is on screen. Accepted forms are: dress N, cloth N, forward, backward, next, shower N, iron
    /// N (N from 1 to 3), scissor, and wait S.
    /// </summary>
    public void Act(string line)
    {
        // The switch key is the single word, "word N" when the second word parses as an integer,
        // or else the whole line. For example, "dress 3" gives "dress N" with n = 3, while "wait
        // 0.5" stays "wait 0.5".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = 0;
        float seconds = 0f;
        bool numbered = words.Length == 2 && int.TryParse(words[1], out n);
        // piece is null for any N outside 1 to 3, so "shower 4" matches no case and is reported as
        // unknown.
        var piece = numbered && n >= 1 && n <= 3 ? pieces[n - 1].gameObject : null;
        GameObject target = null;
        Action act = null;
        switch (words.Length == 1 ? words[0] : numbered ? words[0] + " N" : line)
        {
            case "dress N":
                (target, act) = (dressUI, () => dress.OnSelectDress(n));
                break;
            case "cloth N":
                (target, act) = (clothUI, () => cloth.OnSelectCloth(n));
                break;
            case "forward":
                (target, act) = (dressUI, dress.OnSelectForward);
                break;
            case "backward":
                (target, act) = (dressUI, dress.OnSelectBackward);
                break;
            case "next":
                // The first Next button visible right now is the one tapped. When none is visible,
                // the dress screen's button is used, so the output says "not on screen" rather
                // than "unknown action".
                target = nexts.Keys.FirstOrDefault(button => button.activeInHierarchy) ?? dress.nextBtn;
                act = nexts[target];
                break;
            case "shower N" when piece != null:
            case "iron N" when piece != null:
                target = words[0] == "shower" ? shower : iron;
                // A touch is simulated by sending OnTriggerEnter2D to the wet piece with the
                // tool's collider; no physics takes part.
                act = () => piece.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
                break;
            case "scissor":
                (target, act) = (scissor, () => cutLine.gameObject.SendMessage("OnTriggerEnter2D", scissor.GetComponent<Collider2D>()));
                break;
            // The var pattern matches any key, so "wait 1" (key "wait N") and "wait 0.5" (the full
            // line) both arrive here, and the guard rejects everything else, leaving target null.
            // Root is the target, and it is active once Build has finished.
            case var wait when words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds):
                (target, act) = (root, () => Time.Pass(seconds));
                break;
        }
        // An unknown command or an off-screen target only prints a line; the action is skipped.
        if (target == null)
            Console.WriteLine("unknown action: " + line);
        else if (!target.activeInHierarchy)
            Console.WriteLine($"{target.name} is not on screen: nothing happens");
        else
            act();
    }

    /// <summary>
    /// Every command is followed by one second of game time, which is 60 frames. Delays and
    /// coroutines of up to a second that the command starts therefore finish before the next line.
    /// </summary>
    public void Play(string line)
    {
        Act(line);
        Time.Pass(1f);
    }

    /// <summary>
    /// Reports the first of the four UI objects active in the hierarchy (an empty name if none) and
    /// whether any Next button shows. The dress screen adds its scroll position. The cutting screen
    /// adds the active tools, each wet piece's alpha, the piece positions, the part sprite names
    /// and the tool positions.
    /// </summary>
    public string Show()
    {
        var screen = new[] { dressUI, clothUI, cuttingUI, sewingUI }.FirstOrDefault(ui => ui.activeInHierarchy);
        var text = $"screen: {screen?.name}, Next " + (nexts.Keys.Any(b => b.activeInHierarchy) ? "shows" : "hidden");
        if (screen == dressUI)
            text += $", scroll {dress.dressScroll.horizontalNormalizedPosition:F2}";
        if (screen == cuttingUI)
        {
            var tools = new[] { shower, iron, scissor };
            text += "\ntools on: " + string.Join(" ", tools.Append(cutLine.cuttingScissorAnimator.gameObject).Where(t => t.activeInHierarchy).Select(t => t.name))
                + "\nwet pieces' alpha: " + string.Join(" ", pieces.Select(p => p.GetComponent<SpriteRenderer>().color.a.ToString("F2")))
                + "\ncloth pieces at: " + string.Join(" ", new[] { cutting.cloth1, cutting.cloth2, cutting.cloth3 }.Select(c => c.localPosition))
                + "\ncloth parts: " + string.Join(" ", new[] { cutting.clothpart1, cutting.clothpart2, cutting.clothpart3, cutting.clothpart4 }.Select(p => p.sprite?.name ?? "none"))
                + "\nplaced by CamSideScript: " + string.Join(" ", tools.Select(t => t.name + " " + t.transform.position));
        }
        return text;
    }
}

public static class Program
{
    /// <summary>
    /// Passes one second before the first report so the starting components have had their Start
    /// and first Update calls. It then reads commands until the end of input, skips blank lines,
    /// echoes each command with "&gt; " and plays it.
    /// </summary>
    public static void Main()
    {
        var scene = Scene.Build();
        Time.Pass(1f);
        Console.WriteLine(scene.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
                continue;
            Console.WriteLine("> " + line);
            scene.Play(line);
            Console.WriteLine(scene.Show());
        }
    }
}
