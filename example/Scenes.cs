// The scenes, built in code as Unity would load them from scene files: each holds the objects that
// the game's scripts look up or are handed, wired as the scripts imply. Scene data that no script
// holds (positions, durations, thresholds, the buildings' cells) is chosen plainly; the README lists it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The enemy's buildings: the cells that dialogueManager.GetString names.</summary>
    public static readonly string[] EnemyCells = { "13", "15", "16", "31", "33", "35", "37", "38", "39", "41", "43", "53", "65", "66", "67", "68", "69", "81", "82", "83", "84", "87", "89", "97", "99" };

    /// <summary>The player's buildings, wave by wave: row w of the grid holds wave w's five.</summary>
    public static string PlayerCell(int wave, int i) => (wave * 10 + i + 1).ToString();

    /// <summary>
    /// Assets that Fill creates, keyed by field name. Two scripts with an AudioClip or Texture2D
    /// field of the same name share one instance. The dictionary is static and never cleared, so it
    /// also carries over from one Build to the next.
    /// </summary>
    static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

    /// <summary>Loads the scene as Unity does: quietly, with no object shown or hidden on the way.</summary>
    public static void Build(string scene)
    {
        // Engine.Output is swapped for a sink that drops every line while the scene is built. The
        // finally block puts it back even if Load throws.
        Action<string> output = Engine.Output;
        Engine.Output = line => { };
        try
        {
            Load(scene);
        }
        finally
        {
            Engine.Output = output;
        }
    }

    static void Load(string scene)
    {
        // The scene name must match a case exactly, including case.
        switch (scene)
        {
            case "menu":
                Menu();
                break;
            case "credits":
                Credits();
                break;
            case "interior":
                Interior();
                break;
            case "exterior":
                Exterior();
                break;
            default:
                // This goes straight to Console rather than through Engine.Output, so it still
                // shows during the quiet build. It returns before Fill, leaving nothing built.
                Console.WriteLine("no scene named " + scene);
                return;
        }
        // Fill runs after the scene's own wiring, so it only sets public fields that the wiring
        // left null.
        Fill();
    }

    static void Menu()
    {
        MenuManager menu = Obj("menu manager").AddComponent<MenuManager>();
        menu.speaker_music = Speaker("speaker_music");
        // The speakerControls script sits on the same object as the music AudioSource.
        menu.speaker = menu.speaker_music.gameObject.AddComponent<speakerControls>();
        menu.speaker.duration = 2f;
        // The logo starts inactive, as do the objects passed active: false elsewhere, until a
        // script shows it.
        menu.ratchetlogo = Obj("ratchetlogo", active: false);
        menu.trans = Fade("trans");
        menu.trans2 = Fade("trans2");
    }

    static void Credits()
    {
        CreditsManager credits = Obj("credits manager").AddComponent<CreditsManager>();
        credits.speaker = Speaker("speaker_voice");
    }

    static void Interior()
    {
        GameObject managers = Obj("standalone managers");
        managers.AddComponent<cursorManager>();
        SettingsManager settings = managers.AddComponent<SettingsManager>();
        settings.settingsParent = Obj("pause panel", active: false);
        settings.increment = 10f;
        settings.maxSensitivity = 200f;
        settings.minSensitivity = 10f;

        // The camera is made a child of the player at local (0, 0.6, 0), so its world position is
        // (0, 1.6, 0) and follows the player as it moves.
        GameObject player = Obj("player", position: new Vector3(0, 1, 0));
        CharacterController cntrl = player.AddComponent<CharacterController>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controller = cntrl;
        movement.speed = 2f;
        footstep steps = player.AddComponent<footstep>();
        steps.sounds_footsteps = Clips("sound_footstep", 3);
        GameObject camera = Obj("main camera", player, position: new Vector3(0, 0.6f, 0));
        camera.AddComponent<Camera>();
        camera.AddComponent<MouseLook>().playerBody = player.transform;

        Dispenser dispenser = Obj("dispenser").AddComponent<Dispenser>();
        dispenser.player = player;
        dispenser.cntrl = cntrl;
        dispenser.maincamera = camera;
        // The table checker and pos_standing share the position (-5, 1, 0), and the threshold is 1
        // unit.
        dispenser.checker = Obj("table checker", position: new Vector3(-5, 1, 0));
        dispenser.threshold = 1f;
        dispenser.velocity = 1f;
        dispenser.tray = Obj("tray", position: new Vector3(0.5f, 1, 1));
        // The food is a child of the tray and starts hidden.
        dispenser.food = Obj("food", dispenser.tray, active: false);
        dispenser.trayinhand = Obj("trayinhand", active: false);
        dispenser.trayontable = Obj("trayontable", active: false);
        dispenser.door_open = Obj("door_open", active: false);
        dispenser.pos_standing = Obj("pos_standing", position: new Vector3(-5, 1, 0));
        dispenser.pos_sitting = Obj("pos_sitting", position: new Vector3(-5, 0.6f, 0.5f), rotation: Quaternion.Euler(0, 180, 0));
        dispenser.rot_forward = Obj("rot_forward", rotation: Quaternion.Euler(0, 180, 0));
        // The bowl button starts inactive, and only its GameObject is handed to the dispenser. The
        // dispenser button below is active and marked as the machine.
        dispenser.uibutton_bowl = Button<buttonBranchDispenser>("ui_bowl", null, false, b => b.Press, b => b.HoverEnter, b => b.HoverExit).gameObject;
        buttonBranchDispenser machine = Button<buttonBranchDispenser>("ui_dispenser", null, true, b => b.Press, b => b.HoverEnter, b => b.HoverExit);
        machine.machine = true;
        machine.dispenserbutton = Obj("dispenser button").AddComponent<dispenserButton>();
        machine.dispenserbutton.duration = 0.1f;
        machine.dispenserbutton.duration_toggle = 0.2f;

        CameraPanner_Interior panner = Obj("camera panner").AddComponent<CameraPanner_Interior>();
        panner.cam = camera.GetComponent<Camera>();
        panner.view_peers = Obj("view_peers", rotation: Quaternion.Euler(0, 90, 0));
        panner.view_tray = Obj("view_tray", rotation: Quaternion.Euler(20, 0, 0));
        panner.duration = 1f;
        // The eight clips are named sound_peers_0 to sound_peers_7.
        Obj("dialogue manager").AddComponent<DialogueManager_Interior>().sounds_peers = Clips("sound_peers", 8);

        SceneTransition exit = Obj("scene transition").AddComponent<SceneTransition>();
        exit.player = player;
        // The exit checker stands 6 units along negative z from the table checker, with the same
        // threshold of 1.
        exit.checker = Obj("door checker", position: new Vector3(-5, 1, -6));
        exit.threshold = 1f;
    }

    static void Exterior()
    {
        // The phone, dialogue, ending and detonator scripts all sit on one object. Later lines
        // reach the dialogue script through GetComponent on that object.
        GameObject managers = Obj("standalone managers");
        managers.AddComponent<cursorManager>();
        phoneManager phone = managers.AddComponent<phoneManager>();
        managers.AddComponent<dialogueManager>();
        EndingManager ending = managers.AddComponent<EndingManager>();
        detonatorButtonMain main = managers.AddComponent<detonatorButtonMain>();

        GameObject camera = Obj("main camera");
        Camera cam3 = camera.AddComponent<Camera>();
        // The third camera starts disabled, like cam2. Only cam1 is enabled when the scene starts,
        // and cam3 is shared by the panner and the intro.
        cam3.enabled = false;
        CameraPanner panner = camera.AddComponent<CameraPanner>();
        panner.cam = cam3;
        panner.duration = 1f;
        panner.view_outside = Obj("view_outside", rotation: Quaternion.Euler(0, 0, 0));
        panner.view_detonator = Obj("view_detonator", rotation: Quaternion.Euler(40, -30, 0));
        panner.view_phone = Obj("view_phone", rotation: Quaternion.Euler(40, 30, 0));
        panner.view_drawer = Obj("view_drawer", position: new Vector3(0, -0.3f, 0.2f), rotation: Quaternion.Euler(60, 0, 0));
        panner.uiparent_drawer = Obj("uiparent_drawer", active: false);

        introManager intro = Obj("intro manager").AddComponent<introManager>();
        intro.cam1 = Obj("cam1").AddComponent<Camera>();
        intro.cam2 = Obj("cam2").AddComponent<Camera>();
        intro.cam2.enabled = false;
        intro.cam3 = cam3;
        // helicopter_true is a child of the helicopter, which starts 20 units below and 50 ahead.
        intro.helicopter = Obj("helicopter", position: new Vector3(0, -20, 50));
        intro.helicopter_true = Obj("helicopter_true", intro.helicopter);
        intro.pos2 = Obj("pos2", position: new Vector3(-30, 10, 60), rotation: Quaternion.Euler(0, 90, 0));
        intro.helispeed_1 = 2f;
        intro.dialogue = Clips("sound_radio", 4);

        dialogueManager dialogue = managers.GetComponent<dialogueManager>();
        dialogue.sounds_rules = Clips("sound_rules", 4);
        dialogue.sounds_lies = Clips("sound_lies", 8);

        phone.phone_inear = Obj("phone_inear", active: false);
        // The assignment's value is the AudioSource itself, so main.speaker_phonering and the only
        // ring speaker of the phone are one source.
        phone.speaker_phonerings = new[] { main.speaker_phonering = Speaker("speaker_phonering") };
        // The clip of this speaker is named sound_music, because Speaker swaps "speaker" for
        // "sound" in the name.
        phone.finalArray = new[] { Speaker("speaker_music") };
        // panner.uiparent_phone is set inside the call and is also the parent of the phone button.
        Button<ButtonBranchPhone>("ui_phone", panner.uiparent_phone = Obj("uiparent_phone"), true, b => b.Press, b => b.HoverEnter, b => b.HoverExit);

        ending.viewblocker = Obj("viewblocker", active: false);
        ending.gun_inhand = Obj("gun_inhand", active: false);
        // Both drawer buttons run DrawerShit on click. Their parent uiparent_drawer starts
        // inactive, so the buttons are not active in the hierarchy and the click command reports
        // them as not active until the parent is shown.
        ending.ui_drawer = Button<ButtonBranchPhone>("ui_drawer", panner.uiparent_drawer, true, b => b.DrawerShit, b => b.HoverEnter, b => b.HoverExit).gameObject;
        ButtonBranchPhone gun = Button<ButtonBranchPhone>("ui_gun", panner.uiparent_drawer, false, b => b.DrawerShit, b => b.HoverEnter, b => b.HoverExit);
        gun.isGun = true;
        ending.ui_gun = gun.gameObject;
        ending.pos_open = Obj("pos_open", position: new Vector3(0, 0, 0.4f));
        ending.duration = 1f;
        // A new root object named player is made just to carry the Animator.
        ending.anim = Obj("player").AddComponent<Animator>();

        Speaker("speaker_detonator buttons");
        panner.uiparent_detonator = Obj("uiparent_detonator");
        GameObject keypad = Obj("detonator");
        List<detonatorButton> keys = new List<detonatorButton>();
        // Twenty-one keys: the letters a to j, the numbers 1 to 10, and check.
        string[] values = "a b c d e f g h i j 1 2 3 4 5 6 7 8 9 10 check".Split(' ');
        foreach (string value in values)
        {
            detonatorButton key = Obj("key_" + value, keypad).AddComponent<detonatorButton>();
            key.stringvalue = value;
            // check starts with a letter, so it is excluded from the letters by name. "10" counts
            // as a number because its first character is a digit.
            key.isLetter = char.IsLetter(value[0]) && value != "check";
            key.isNumber = char.IsDigit(value[0]);
            key.isCheckmark = value == "check";
            key.correspondingName = "ui_" + value;
            key.duration = 0.05f;
            key.duration_toggle = 0.05f;
            keys.Add(key);
            // The key and its UI button name each other: key_3 has correspondingName ui_3, and the
            // ui_3 button has correspondingName key_3.
            Button<buttonBranch>("ui_" + value, panner.uiparent_detonator, true, b => b.Press, b => b.HoverEnter, b => b.HoverExit).correspondingName = key.name;
        }
        main.detonatorbuttons = keys.ToArray();
        main.availableBuildingsList_enemy = EnemyCells.ToList();
        // One hundred empty strings, one per grid cell slot.
        main.availableSelectionEnemy = Enumerable.Repeat("", 100).ToList();
        // Eleven position objects, pos_0 to pos_10, on a diagonal: pos_3 sits at (0.3, 0.3, 0).
        main.posArray_x = Enumerable.Range(0, 11).Select(i => Obj("pos_" + i, position: new Vector3(i * 0.1f, i * 0.1f, 0))).ToArray();
        main.marks = Enumerable.Range(1, 5).Select(i => Obj("mark_" + i)).ToArray();
        foreach (GameObject mark in main.marks)
            mark.AddComponent<TMP_Text>();
        main.finalArray_x = new int[5];
        main.finalArray_y = new int[5];
        main.groupArray = new string[5];
        main.groupArray_enemy = new string[5];
        main.sound_explosions = Clips("sound_explosion", 3);
        main.duration = 1f;
        main.duration2 = 1f;
        // Both marker originals are parked 100 units below the scene.
        main.markerOriginal_hit = Obj("marker_hit", position: new Vector3(0, -100, 0));
        main.markerOriginal_miss = Obj("marker_miss", position: new Vector3(0, -100, 0));

        detonationHost host = Obj("detonation host").AddComponent<detonationHost>();
        List<buildingBranch> buildings = new List<buildingBranch>();
        // For each of five waves, five buildings are made. Each has a hidden wreck holding two
        // pieces, the first with a kinematic Rigidbody, plus a particle system and an intact
        // building, all at one position. Wave 2's fourth building (i = 3) stands at (60, 0, 80).
        for (int wave = 1; wave <= 5; wave++)
        {
            GameObject[] wrecks = new GameObject[5], intact = new GameObject[5];
            ParticleSystem[] particles = new ParticleSystem[5];
            for (int i = 0; i < 5; i++)
            {
                string id = wave + "_" + i;
                Vector3 position = new Vector3(i * 20, 0, 40 + wave * 20);
                wrecks[i] = Obj("wreck_" + id, active: false, position: position);
                GameObject pieces = Obj("pieces_" + id, wrecks[i]);
                Obj("piece_" + id + "_0", pieces).AddComponent<Rigidbody>().isKinematic = true;
                Obj("piece_" + id + "_1", pieces);
                particles[i] = Obj("particles_" + id, position: position).AddComponent<ParticleSystem>();
                intact[i] = Obj("building_" + id, position: position);
                buildingBranch building = intact[i].AddComponent<buildingBranch>();
                // The group is the player cell number, for example wave 1, i = 0 gives 11, and
                // wave 5, i = 4 gives 55.
                building.group = int.Parse(PlayerCell(wave, i));
                buildings.Add(building);
            }
            // The host's fields are found by name with the wave number added, for example
            // detonationArray_3. If a field with that name is missing, GetField returns null and
            // SetValue throws a NullReferenceException.
            typeof(detonationHost).GetField("detonationArray_" + wave).SetValue(host, wrecks);
            typeof(detonationHost).GetField("particleArray_corresponding_" + wave).SetValue(host, particles);
            typeof(detonationHost).GetField("detonationArray_corresponding_" + wave).SetValue(host, intact);
        }
        // Twenty-five buildings, wave by wave. The available list holds their groups as strings:
        // 11 to 15, 21 to 25, and so on up to 55.
        main.playerBuildingBranchArray = buildings.ToArray();
        main.availableBuildingsList_player = buildings.Select(b => b.group.ToString()).ToList();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 position = default, Quaternion? rotation = null)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root. Position and rotation are then set as local
        // values, and the active state is set last.
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = position;
        o.transform.localRotation = rotation ?? Quaternion.identity;
        o.SetActive(active);
        return o;
    }

    static AudioSource Speaker(string name)
    {
        // An existing object, AudioSource and clip are reused, so calling again with the same name
        // returns the same source. This is how Fill finds speakers that the wiring has already
        // made.
        GameObject o = Engine.Objects.FirstOrDefault(g => g.name == name) ?? Obj(name);
        AudioSource source = o.GetComponent<AudioSource>() ?? o.AddComponent<AudioSource>();
        source.clip = source.clip ?? new AudioClip(name.Replace("speaker", "sound"));
        return source;
    }

    static AudioClip[] Clips(string name, int count)
    {
        // For example, ("sound_footstep", 3) gives clips named sound_footstep_0, sound_footstep_1
        // and sound_footstep_2.
        return Enumerable.Range(0, count).Select(i => new AudioClip(name + "_" + i)).ToArray();
    }

    static transition Fade(string name)
    {
        GameObject o = Obj(name);
        transition fade = o.AddComponent<transition>();
        // The RawImage used as the view blocker is on the same object as the transition script.
        fade.viewblocker = o.AddComponent<RawImage>();
        fade.color = Color.black;
        fade.transitionSpeed = 1f;
        fade.transitionSpeed_white = 1f;
        return fade;
    }

    /// <summary>A UI button: an image whose pointer click, enter and exit run the script's handlers.</summary>
    static T Button<T>(string name, GameObject parent, bool active, Func<T, Action> click, Func<T, Action> enter, Func<T, Action> exit) where T : MonoBehaviour, new()
    {
        GameObject o = Obj(name, parent, active);
        o.AddComponent<Image>();
        T script = o.AddComponent<T>();
        // Each callback calls the selector when the event fires, so the handler method is taken
        // from the script at that moment.
        o.AddComponent<EventTrigger>().triggers.AddRange(new[]
        {
            new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = () => click(script)() },
            new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter, callback = () => enter(script)() },
            new EventTrigger.Entry { eventID = EventTriggerType.PointerExit, callback = () => exit(script)() }
        });
        return script;
    }

    /// <summary>
    /// Unity's defaults for what a scene leaves unset: an empty reference to one of the game's scripts
    /// gets the scene's one instance of it; an empty object, component or asset gets the scene's
    /// object of the field's name, or a fresh one.
    /// </summary>
    public static void Fill()
    {
        // The game's scripts are told apart from engine components by sharing an assembly with
        // Dispenser.
        Assembly game = typeof(Dispenser).Assembly;
        // The list is taken once, before any filling. Scripts added to objects that Fill creates
        // later are neither filled nor offered as matches.
        List<MonoBehaviour> scripts = Engine.Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().Where(b => b.GetType().Assembly == game).ToList();
        foreach (MonoBehaviour script in scripts)
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
            {
                Type type = field.FieldType;
                if (type.Assembly == game)
                {
                    List<MonoBehaviour> found = scripts.Where(type.IsInstanceOfType).ToList();
                    // A field is set only when exactly one script in the scene fits its type,
                    // counting subclasses. With none or several matches, it stays null.
                    if (found.Count == 1)
                        field.SetValue(script, found[0]);
                }
                else if (type == typeof(AudioSource))
                    field.SetValue(script, Speaker(field.Name));
                else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    // The object is looked up by the field's name and made at the root if there is
                    // none. An object made for one field can therefore be found by a later field
                    // of the same name.
                    GameObject o = Engine.Objects.FirstOrDefault(g => g.name == field.Name) ?? Obj(field.Name);
                    Component c = o.Components.FirstOrDefault(type.IsInstanceOfType);
                    // When no component of the field's type is present, the generic AddComponent
                    // is called through reflection, because the type is only known at run time.
                    if (type != typeof(GameObject) && c == null)
                        c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
                    field.SetValue(script, type == typeof(GameObject) ? o : c);
                }
                else if (type == typeof(AudioClip) || type == typeof(Texture2D))
                {
                    if (!assets.TryGetValue(field.Name, out UnityEngine.Object asset))
                        assets[field.Name] = asset = (UnityEngine.Object)Activator.CreateInstance(type, field.Name);
                    field.SetValue(script, asset);
                }
            }
    }
}
