/*
 * Builds five scenes by hand and plays them from the console. Engine.Start takes the scene
 * builders in build-index order. Each builder creates objects with Go, wires buttons with Btn,
 * fills script fields by name through Set and Add, and turns templates into prefabs with Prefab,
 * so that only Instantiate brings them into play. Each typed command then acts on the live scene:
 * it clicks or toggles by path, moves marker cards in the static tracked-image table, moves the
 * camera, waits a number of frames or prints the active hierarchy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;

// The host's part: builds each scene's objects as the Unity scene holds them, wires their fields and
// buttons as the inspector did, and plays them by typed commands, one frame after each.
static class Program
{
    /// <summary>
    /// Both exercise scenes build their card models from this list, so its order is the order of
    /// their placeablePrefabs, e.g. oxygen at index 3.
    /// </summary>
    static readonly string[] elements = { "hydrogen", "carbon", "nitrogen", "oxygen", "helium", "lithium", "sodium", "potassium", "rubidium" };

    static void Main()
    {
        // The order here fixes the build indices: Menu 0, TheoryLesson 1, ElementExercise 2,
        // ArSandbox 3, MoleculeExercise 4, the numbers SceneManager.LoadScene and show use. Start
        // loads scene 0 and plays its first frame before the first prompt.
        Engine.Start(Menu, TheoryLesson, ElementExercise, ArSandbox, MoleculeExercise);
        Console.Write("> ");
        // Input ends at end of stream or at a line that is "quit" once trimmed.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit"; Console.Write("> "))
        {
            try
            {
                // Runs of spaces give no empty words; a blank line gives an empty array, so
                // words[0] throws and the usage line is printed.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception)
            {
                // Any exception out of Command ends here: an unknown verb, too few words, a number
                // float.Parse rejects, a toggle path that finds nothing, or lose for a card never
                // placed. The frame below still runs.
                Console.WriteLine("commands: click PATH | toggle PATH | card NAME X Y Z | lose NAME | remove NAME | camera X Y Z | wait SECONDS | show | quit");
            }
            Engine.Frame();
        }
    }

    static void Command(string[] words)
    {
        // Card commands write this static table directly; Engine.Frame has the manager report the
        // change only while LoaderUtility is initialised.
        var table = ARTrackedImageManager.table;
        switch (words[0])
        {
            case "click":
                // Find sees only active objects along the path, so a button under a hidden panel,
                // or one not interactable, prints a message instead of throwing.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button != null && button.interactable)
                    button.onClick.Invoke();
                else
                    Console.WriteLine("no active button " + words[1]);
                break;
            case "toggle":
                // No null check here: a wrong path throws and shows the usage line. The flipped
                // value is passed to onValueChanged explicitly.
                var toggle = GameObject.Find(words[1]).GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged.Invoke(toggle.isOn);
                break;
            case "card":
                // A card not yet seen is reported as added on the next frame; one already seen is
                // reported as updated at its new position.
                table[words[1]] = (Vector(words, 2), TrackingState.Tracking);
                break;
            case "lose":
                // Keeps the card's last position and drops it to Limited; the indexer throws if
                // the card was never placed.
                table[words[1]] = (table[words[1]].position, TrackingState.Limited);
                break;
            case "remove":
                // The next report lists the card as removed; removing a name not on the table does
                // nothing.
                table.Remove(words[1]);
                break;
            case "camera":
                Camera.main.transform.position = Vector(words, 1);
                break;
            case "wait":
                // Seconds over the 0.02 s frame, rounded, is the frame count; counting from 1
                // leaves one frame to the main loop. For wait 1 that is 50 frames: 49 here and one
                // after.
                for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i++)
                    Engine.Frame();
                break;
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
                // Objects taken out by Prefab are not roots of the scene, so templates are not
                // printed; inactive roots are skipped too.
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf))
                    Show(root, "");
                break;
            default:
                throw new FormatException();
        }
    }

    static Vector3 Vector(string[] words, int at)
    {
        // Invariant culture, so '.' is always the decimal mark. Fewer than three numbers makes
        // v[2] throw; extra words are ignored.
        var v = words.Skip(at).Take(3).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>
    /// One line per object: name, a short state per component in order, position and turn only when
    /// not default, then active children two spaces deeper.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        var line = indent + go.name;
        foreach (var component in go.GetComponents<Component>())
        {
            // A Text shows its colour only when not white, a Renderer its material's name, a sound
            // or animation only while playing; other components add nothing.
            line += component switch
            {
                Text text => " \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color),
                TMP_Text text => " \"" + text.text + "\"",
                Image image => " " + image.color,
                Button button => button.interactable ? " [on]" : " [off]",
                Toggle toggle => toggle.isOn ? " [on]" : " [off]",
                Renderer renderer => " " + renderer.material.name,
                AudioSource sound when sound.isPlaying => " (sound playing)",
                Animation animation when animation.isPlaying => " (animation playing)",
                _ => ""
            };
        }
        // World position, computed through the parents, so a child of a moved object shows as
        // moved.
        if (!go.transform.position.Equals(Vector3.zero))
            line += " at " + go.transform.position;
        if (!go.transform.rotation.Equals(Quaternion.identity))
            line += " turned " + go.transform.rotation.eulerAngles;
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // An inactive child is skipped along with all its children.
            if (go.transform.GetChild(i).gameObject.activeSelf)
                Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    /// <summary>
    /// Scene 0. Its four scripts share the one Menu object, and both chapter panels stay hidden
    /// until the Theory or Askisis button opens them.
    /// </summary>
    static void Menu()
    {
        var menu = Go("Menu");
        var scene = menu.AddComponent<Scene>();
        var theory = menu.AddComponent<Theory>();
        var chapter = menu.AddComponent<AskisisChapter>();
        var database = menu.AddComponent<DatabaseMenu>();
        var theoryBG = Go("TheoryBG", null, false);
        var askisisBG = Go("AskisisBG", null, false);
        // Listeners run in the order given: the panel opens first, then the DatabaseMenu calls.
        Btn("Theory", menu.transform, () => theoryBG.SetActive(true), database.showOdigiesStart, database.theoryButtons);
        Btn("Askisis", menu.transform, () => askisisBG.SetActive(true), database.showOdigies2Start, database.askisisButtons);
        Btn("AR", menu.transform, database.showOdigies3Start);
        Btn("Cards", menu.transform, scene.downloadFile);
        // Chapter buttons sit at TheoryBG/Image/Container/1 to 5, so click needs that path, and
        // only once TheoryBG is active.
        var container = Go("Container", Go("Image", theoryBG.transform).transform).transform;
        for (int i = 1; i <= 5; i++)
        {
            var button = Btn(i.ToString(), container);
            // button is declared inside the loop, so each lambda keeps its own; getButtonNumber is
            // added before playGame and runs first.
            button.onClick.AddListener(() => theory.getButtonNumber(button));
            button.onClick.AddListener(scene.playGame);
        }
        container = Go("Container", Go("Image", askisisBG.transform).transform).transform;
        for (int i = 1; i <= 4; i++)
        {
            var button = Btn(i.ToString(), container);
            button.onClick.AddListener(() => chapter.getButtonNumber(button));
            // Chosen when the listener is added: buttons 1 and 3 call askisisLoad, 2 and 4
            // askis2isLoad.
            button.onClick.AddListener(i % 2 == 1 ? scene.askisisLoad : scene.askis2isLoad);
        }
        // Each dialog returns its toggle and hands its object out to the matching DatabaseMenu
        // field.
        database.odigiesTog = Dialog("odigiesTheory", database, database.setOdigies, out database.odigiesTheory);
        database.odigiesTog2 = Dialog("odigiesAskisis", database, database.setOdigies2, out database.odigiesAskisis);
        // Only the AR dialog's OK goes on to Scene.sandboxLoad after closing.
        database.odigiesTog3 = Dialog("odigiesAR", database, database.setOdigies3, out database.odigiesAR, Scene.sandboxLoad);
        var atom = Body("atom", 2);
        // The three particle templates are bodies with no particles of their own, taken out of the
        // scene so they neither run nor show; the atom's Gravity holds them in its proton, neutron
        // and electron fields.
        Set(atom, "proton", Prefab(Body("proton", 0).gameObject), "neutron", Prefab(Body("neutron", 0).gameObject), "electron", Prefab(Body("electron", 0).gameObject));
        Add<rotation>(atom.gameObject, "center", atom.transform);
        // Keys at 0, 1 and 2 s: the value rises from 0 to 0.5 and falls back, in straight lines.
        Add<UpDownAnimation>(Go("logo"), "myCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.5f), new Keyframe(2, 0)));
        var cube = Go("cube");
        cube.AddComponent<Animation>();
        // PopUpAnimation's cube field points at its own object, which carries the Animation.
        Add<PopUpAnimation>(cube, "cube", cube);
    }

    // An instruction dialog, hidden at first: its "don't show again" toggle and its OK button, which closes it, then goes on.
    static Toggle Dialog(string name, DatabaseMenu database, UnityAction setOdigies, out GameObject dialog, params UnityAction[] then)
    {
        // The copy in shown is needed because a lambda cannot use an out parameter; the OK
        // listener hides the dialog through it.
        var shown = dialog = Go(name, null, false);
        var toggle = Go("Toggle", shown.transform).AddComponent<Toggle>();
        // The toggle's new value is dropped; setOdigies takes no argument.
        toggle.onValueChanged.AddListener(_ => setOdigies());
        // OK runs showOdigiesButton, then hides the dialog, then any calls in then.
        var ok = Btn("OK", shown.transform, database.showOdigiesButton, () => shown.SetActive(false));
        foreach (var call in then)
            ok.onClick.AddListener(call);
        return toggle;
    }

    // A body of the menu's atom: a Rigidbody pulled by the others, making as many particles as given.
    static Gravity Body(string name, int particles)
    {
        var body = Go(name);
        // The model child is the gravity transform, and particles sets both protons and
        // numObjects.
        return Add<Gravity>(body, "rb", body.AddComponent<Rigidbody>(), "gravityTransform", Go("model", body.transform).transform,
            "protons", particles, "numObjects", particles);
    }

    static void TheoryLesson()
    {
        var xr = XrOrigin(out var session);
        // Twenty models in chapter-then-step order, so chapter c.a sits at index (c - 1) * 4 + a -
        // 1, e.g. chapter3.2 at 9; only chapters 2 to 5 have a sound.
        var models = Enumerable.Range(1, 5).SelectMany(c => Enumerable.Range(1, 4).Select(a => Model("chapter" + c + "." + a, c > 1)));
        var lesson = Add<TheoryFunc>(xr, "placeablePrefabs", models.ToArray());
        var ui = Go("UI").transform;
        lesson.session = session;
        lesson.title = Label("Title", ui);
        lesson.subtitle = Label("Subtitle", ui);
        lesson.nextbtn = Btn("Next", ui, lesson.next);
        lesson.prevbtn = Btn("Previous", ui, lesson.previous);
        lesson.finish = Btn("Finish", ui, lesson.MenuLoadFinish);
        Btn("Exit", ui, lesson.MenuLoadExit);
        var image = Go("Image", ui);
        Add<Testscript>(image, "image", image.AddComponent<Image>());
    }

    static void ElementExercise()
    {
        // Scene 2: element models without sound, ImageTracking as the card script, MenuLoad as
        // exit, and ImageRecognition also on the XR Origin.
        Exercise<ImageTracking>(elements.Select(e => Model(e, false)).ToArray(), q => q.MenuLoad).AddComponent<ImageRecognition>();
    }

    static void MoleculeExercise()
    {
        // materials[0] is the plane's default; the other four go to augmentations 2 to 5.
        var materials = new[] { "default", "mat2", "mat3", "mat4", "mat5" }.Select(m => new Material(m)).ToArray();
        Exercise<Askisis2>(elements.Select(e => Element(e, materials)).ToArray(), q => q.MenuLoad2);
    }

    // The question panel and the results panel (10 rows of 4 texts) that Questions and the card script share.
    static GameObject Exercise<T>(GameObject[] prefabs, Func<Questions, UnityAction> exit) where T : Component
    {
        var xr = XrOrigin(out var session);
        var questions = xr.AddComponent<Questions>();
        var panelQ = Go("Questions").transform;
        var panelR = Go("Results").transform;
        // The question and answer texts come from files beside the executable; a missing file
        // makes File.ReadAllText throw while the scene is built.
        for (int n = 1; n <= 4; n++)
            Set(questions, "qtext" + n, Asset("qtext" + n), "atext" + n, Asset("atext" + n));
        Set(questions, "titlos", Label("Title", panelQ), "erwtisi", Label("Question", panelQ), "panelQ", panelQ.gameObject, "panelR", panelR.gameObject);
        questions.session = session;
        // The same Result label and Submit button go to T below, so both scripts write one text
        // and drive one button.
        questions.resultText = Label("Result", panelQ);
        var submit = Btn("Submit", panelQ, questions.SubmitButton);
        Set(questions, "submit", submit);
        Btn("Exit", panelQ, exit(questions));
        questions.vathmos = Label("Grade", panelR);
        questions.resultsContainer = Go("Container", panelR).transform;
        // Rows 1 to 10, each with texts named 0 to 3: text 0 holds the row number, e.g. "3." in
        // row 3; the others start empty.
        for (int i = 1; i <= 10; i++)
        {
            var row = Go(i.ToString(), questions.resultsContainer).transform;
            Label("0", row, i + ".");
            for (int j = 1; j < 4; j++)
                Label(j.ToString(), row);
        }
        Btn("Back", panelR, exit(questions));
        Add<T>(xr, "placeablePrefabs", prefabs, "resultText", questions.resultText, "submitBtn", submit);
        return xr;
    }

    // An element card's model: its plane, the atom it shows alone and the molecules it makes with another card.
    static GameObject Element(string element, Material[] materials)
    {
        // Card root, with a plane child holding collider, renderer and MoleculeCreation.
        var card = Go(element);
        var plane = Go(element + "Plane", card.transform);
        plane.AddComponent<Collider>();
        plane.AddComponent<Renderer>().material = materials[0];
        var creation = Add<MoleculeCreation>(plane, "plane", plane, "defAugmentation", Go("atom", plane.transform), "defMat", materials[0]);
        // Molecule names for slots 2 to 5. An element with fewer, such as nitrogen with only li3n,
        // fills the rest with augmentationN placeholders; one with none, like carbon, splits ""
        // into one empty name and gets placeholders throughout.
        var molecules = (element == "hydrogen" ? "h2o nh3 nah rbh" : element == "oxygen" ? "co2 no2 ko2" : element == "nitrogen" ? "li3n" : "").Split(' ');
        // Slot i takes materials[i - 1], e.g. augmentation2 gets mat2.
        for (int i = 2; i <= 5; i++)
            Set(creation, "augmentation" + i, Go(molecules.ElementAtOrDefault(i - 2) is { Length: > 0 } m ? m : "augmentation" + i, plane.transform), "mat" + i, materials[i - 1]);
        // Prefab takes the whole card, plane and augmentations, out of the scene.
        return Prefab(card);
    }

    static void ArSandbox()
    {
        // Scene 3, the only one here with an object tagged MainCamera.
        var xr = XrOrigin(out var session);
        var camera = Go("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var table = Go("periodic1");
        var material = new Material("default");
        // Cells of periodic1 placed by column and row, rows going down as y falls, e.g. helium at
        // (17, 0).
        foreach (var (name, x, y) in new[] { ("Υδρογόνο", 0, 0), ("helium", 17, 0), ("Λίθιο", 0, -1), ("Άνθρακας", 13, -1), ("Άζωτο", 14, -1),
                                             ("Οξυγόνο", 15, -1), ("Νάτριο", 0, -2), ("Κάλιο", 0, -3), ("Ρουβίδιο", 0, -4) })
        {
            var cell = Go(name, table.transform);
            // Each cell is Selectable, has a collider and shares one material instance, the same
            // one SelectionManager gets as defaultMat.
            cell.tag = "Selectable";
            cell.transform.localPosition = new Vector3(x, y, 0);
            cell.AddComponent<Renderer>().material = material;
            cell.AddComponent<Collider>();
        }
        var models = new[] { 2, 4 }.SelectMany(c => Enumerable.Range(1, 4).Select(a => Model("chapter" + c + "." + a, true)));
        // Index 0 is the periodic table, 1 to 4 chapter2.1 to 2.4, 5 to 8 chapter4.1 to 4.4, 9
        // helium.
        var sandbox = Add<Sandbox>(xr, "placeablePrefabs", models.Append(Model("helium", true)).Prepend(Prefab(table)).ToArray());
        var ui = Go("UI").transform;
        var selection = Add<SelectionManager>(xr, "selectedMat", new Material("selected"), "defaultMat", material, "crosshair", Go("Crosshair", ui));
        sandbox.session = selection.session = session;
        selection.title = Label("Title", ui);
        selection.selectButton = Btn("Select", ui, selection.onClickSelect);
        // Select starts off, so click prints "no active button" until a script turns it on.
        selection.selectButton.interactable = false;
        Btn("Back", ui, selection.onClickBack);
        Btn("Exit", ui, selection.MenuLoad);
        Btn("Close", ui, sandbox.MenuLoadExit);
    }

    // The AR session, the debug text the AR scripts find, and the XR origin with its tracked image manager.
    static GameObject XrOrigin(out ARSession session)
    {
        session = Go("AR Session").AddComponent<ARSession>();
        Go("Info").AddComponent<TMP_Text>();
        var xr = Go("XR Origin");
        xr.AddComponent<ARTrackedImageManager>();
        return xr;
    }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Parent is set before SetActive so activeInHierarchy counts it. An object made inactive
        // has no components yet, so nothing is called, and Load later enables only active roots
        // and their active children.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        // Still a source for Instantiate, but neither found, shown nor updated.
        Engine.RemoveFromScene(go);
        return go;
    }

    // A blank placeholder for the art, named as the model, with a sound where it has one.
    static GameObject Model(string name, bool sound)
    {
        var model = Go(name);
        if (sound)
            Go("sound", model.transform).AddComponent<AudioSource>();
        return Prefab(model);
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, params UnityAction[] calls)
    {
        var button = Go(name, parent).AddComponent<Button>();
        foreach (var call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    // Sets fields by name, private ones too, as the inspector does.
    static T Set<T>(T component, params object[] fields)
    {
        // Arguments are name, value pairs; an odd count throws, and an unknown name gives a null
        // field and so a NullReferenceException. The lookup is on T, where private fields of base
        // classes are not found.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component => Set(go.AddComponent<T>(), fields);

    static TextAsset Asset(string name) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name + ".txt")));
}
