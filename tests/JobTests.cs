/*
 * Tests drive the example game through the stub engine and check it as a player would experience
 * it. Most tests build a scene with Host and type commands such as keys, axes, hovers, clicks and
 * waits. They then look for the lines the engine reported, such as shown objects, texts, sounds
 * and scene loads, or read component fields directly. Host.Saw compares lines with their time
 * stamp cut off, so a check only needs the line to have appeared by then. The other tests call
 * Engine.Reset, put objects and components together by hand, and advance time with Engine.Run or
 * Engine.Frame at 0.02 s a frame. All tests share the engine's static lists and clock, so each one
 * starts with Host's constructor (which resets the engine) or with Engine.Reset.
 */
using System.Linq;
using Assets.Scripts.Cam.Effects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/DESIGN.md, through the example's scenes as a player would type them.</summary>
public class JobTests
{
    [Fact]
    public void Job01_MenuStartsOnSpaceOnceTheIntroIsOver()
    {
        Host game = new Host("menu");
        // The first space comes at time 0. After 5 s the logo and the music have been reported,
        // but no scene load has happened, so that press did not start the game.
        game.Type("key space", "wait 5");
        Assert.True(game.Saw("show ratchetlogo") && game.Saw("sound speaker_music: sound_music"));
        Assert.False(game.Saw("scene interior"));
        // Only this second press, made after the first 5 s, loads the interior within 3 s.
        game.Type("key space", "wait 3");
        Assert.True(game.Saw("scene interior"));
    }

    [Fact]
    public void Job02_DispenserGivesFoodOnlyOnceAllowed()
    {
        Host game = new Host("interior");
        // The click at time 0 comes before the dispenser is allowed. The 8 s wait shows the
        // subtitle and the cursor, but not the button sound.
        game.Type("click ui_dispenser", "wait 8");
        Assert.True(game.Saw("text subtitles: I am starving.") && game.Saw("cursor shown"));
        Assert.False(game.Saw("sound speaker_buttons: sound_buttons"));
        // The same click made after the intro now plays the sound and shows the food and the bowl
        // within 7 s.
        game.Type("click ui_dispenser", "wait 7");
        Assert.True(game.Saw("sound speaker_buttons: sound_buttons") && game.Saw("show food") && game.Saw("show ui_bowl"));
    }

    [Fact]
    public void Job03_TrayTakenThenWalkLookAndFootsteps()
    {
        Host game = new Host("interior");
        // ToWalking types waits of 8.5, 7 and 1.5 s around the two clicks, so about 17 s of game
        // time pass before walking starts.
        game.ToWalking();
        Assert.True(game.Saw("hide tray") && game.Saw("show trayinhand"));
        game.Type("axis Vertical 1", "wait 1");
        GameObject player = Host.Object("player");
        // One second of forward input must carry the player past x = -1.5, so forward here runs
        // along negative x.
        Assert.True(player.transform.position.x < -1.5f);
        Assert.Contains(game.Lines, l => l.Contains("sound speaker_footsteps"));
        game.Type("axis Vertical 0", "axis Mouse X 1", "wait 0.1");
        // With forward released and the mouse X axis held for 0.1 s (5 frames), the yaw must have
        // moved away from 270.
        Assert.NotEqual(270f, player.transform.rotation.eulerAngles.y);
        // Footsteps are counted with the player standing still. The count must not grow over the
        // next 2 s.
        int steps = game.Lines.Count(l => l.Contains("speaker_footsteps"));
        game.Type("wait 2");
        Assert.Equal(steps, game.Lines.Count(l => l.Contains("speaker_footsteps")));
    }

    [Fact]
    public void Job04_AtTheTableThePlayerSitsListensAndStandsUp()
    {
        Host game = new Host("interior");
        game.ToWalking();
        // Forward input stays held, and within 2.5 s the player reaches the table. There the tray
        // is put down, the door opens and the character controller is disabled.
        game.Type("axis Vertical 1", "wait 2.5");
        Assert.True(game.Saw("show trayontable") && game.Saw("show door_open"));
        Assert.False(Host.Get<CharacterController>().enabled);
        // The 25 s wait covers the conversation. Exactly two pan sounds are expected, and the
        // controller is enabled again afterwards.
        game.Type("wait 25");
        Assert.True(game.Saw("text subtitles: I have no idea.") && game.Saw("text subtitles: I should check the roof."));
        Assert.Equal(2, game.Count("sound speaker_pan: sound_pan"));
        Assert.True(Host.Get<CharacterController>().enabled);

        // A pan started over another still reaches its own target.
        game = new Host("interior");
        game.Type("wait 1");
        CameraPanner_Interior panner = Host.Get<CameraPanner_Interior>();
        // The pan to the tray is started 0.5 s into the pan to the peers and is then given 1.2 s.
        panner.StartPan("peers");
        game.Type("wait 0.5");
        panner.StartPan("tray");
        game.Type("wait 1.2");
        // Rotations are compared as Euler angles within 0.1 degree. The stub wraps and rounds each
        // angle into 0..360, so equal rotations give equal vectors.
        Assert.True(Vector3.Distance(panner.view_tray.transform.localRotation.eulerAngles, panner.cam.transform.localRotation.eulerAngles) < 0.1f);
    }

    [Fact]
    public void Job05_AtTheDoorTheExteriorLoads()
    {
        Host game = new Host("interior");
        game.ToWalking();
        // Forward input stays held, so the player walks to the door. After 35 s the build-up sound
        // has played while the music is still on.
        game.Type("axis Vertical 1", "wait 35");
        Assert.True(game.Saw("sound speaker_standalone: sound_buildup"));
        Assert.True(Host.Object("speaker_music").GetComponent<AudioSource>().isPlaying);
        // Five seconds later the music has stopped, the view blocker is shown and the exterior
        // scene has been requested.
        game.Type("wait 5");
        Assert.False(Host.Object("speaker_music").GetComponent<AudioSource>().isPlaying);
        Assert.True(game.Saw("show viewblocker") && game.Saw("scene exterior"));
    }

    [Fact]
    public void Job06_PausePanelStopsMovementAndChangesSensitivity()
    {
        Host game = new Host("interior");
        game.ToWalking();
        // Escape opens the pause panel before the forward input. One scroll step moves the
        // sensitivity value to 110 within 0.1 s.
        game.Type("key escape", "axis Vertical 1", "axis Mouse ScrollWheel 1", "wait 0.1");
        Assert.True(game.Saw("show pause panel") && game.Saw("text text_value: 110"));
        // The player's x stays at 0 to three decimals because movement is held back while paused.
        Assert.Equal(0f, Host.Object("player").transform.position.x, 3);
        // Scroll is released and escape closes the panel. Vertical is still 1 from before, so 0.5
        // s of walking must pass x = -0.5.
        game.Type("axis Mouse ScrollWheel 0", "key escape", "wait 0.5");
        Assert.True(game.Saw("hide pause panel"));
        Assert.True(Host.Object("player").transform.position.x < -0.5f);
    }

    [Fact]
    public void Job07_ExteriorIntroThenThePhoneCanBeUsed()
    {
        Host game = new Host("exterior");
        // After a 10 s intro, the second camera is enabled.
        game.Type("wait 10");
        Assert.True(Host.Object("cam2").GetComponent<Camera>().enabled);
        // A click made right after the intro must not pick up the phone, even 30 s later. By then
        // the subtitle line has played and the cursor has been shown.
        game.Type("click ui_phone", "wait 30");
        Assert.False(game.Saw("sound speaker_standalone: sound_pickup"));
        Assert.True(game.Saw("text subtitle: They are going to die anyway.") && game.Saw("cursor shown"));
        Assert.True(Host.Get<CameraPanner>().cam.enabled);
        Assert.True(Host.Get<phoneManager>().interactionAllowed);
    }

    [Fact]
    public void Job08_PhoneRulesCallThenPanToTheDetonator()
    {
        Host game = new Host("exterior");
        // The hover and click come after 40 s, so the phone is usable. The 23 s wait lets the
        // rules call run up to its first rules line.
        game.Type("wait 40", "hover ui_phone", "click ui_phone", "wait 23");
        Assert.True(game.Saw("cursor texture cursor_hover") && game.Saw("sound speaker_standalone: sound_pickup"));
        Assert.True(game.Saw("text subtitles: The rules are simple:"));
        // A second click puts the phone down and brings up the detonator controls within 2 s.
        game.Type("click ui_phone", "wait 2");
        Assert.True(game.Saw("sound speaker_standalone: sound_putdown") && game.Saw("show uiparent_detonator"));

        // A pan started over another reaches its own target; a turn after the drawer keeps the place.
        CameraPanner panner = Host.Get<CameraPanner>();
        Transform cam = panner.cam.transform;
        // The detonator pan is started 0.5 s into the phone pan and must still end on the
        // detonator view after 1.2 s.
        panner.StartPan("phone");
        game.Type("wait 0.5");
        panner.StartPan("detonator");
        game.Type("wait 1.2");
        Assert.True(Vector3.Distance(panner.view_detonator.transform.localRotation.eulerAngles, cam.localRotation.eulerAngles) < 0.1f);
        panner.StartPan("drawer");
        game.Type("wait 1.2");
        // The outside pan starts once the drawer pan has finished. Half a second into it, the
        // camera must still stand at the drawer view's local position, compared by the stub's
        // Vector3 equality within 1e-5.
        panner.StartPan("outside");
        game.Type("wait 0.5");
        Assert.Equal(panner.view_drawer.transform.localPosition, cam.localPosition);
    }

    [Fact]
    public void Job09_KeypadEntersAndSubmitsACell()
    {
        Host game = new Host("exterior");
        // ToKeypad waits 1.1 s and then starts the pan to the detonator directly, which skips the
        // intro and the rules call.
        game.ToKeypad();
        // The letter goes to text_y and the digit to text_x.
        game.Type("click ui_c", "click ui_7");
        Assert.True(game.Saw("text text_y: c") && game.Saw("text text_x: 7"));
        game.Type("click ui_check", "wait 0.3");
        Assert.True(game.Saw("show mark_1") && game.Saw("sound speaker_confirmation: sound_confirmation"));
        // The stored cell joins the letter's place in a..j with the digit. For example, c is
        // third, so c and 7 give "37".
        Assert.Equal("37", Host.Get<detonatorButtonMain>().groupArray[0]);
        // The x text is emptied after the cell is submitted.
        Assert.Equal("", Host.Get<detonatorButtonMain>().text_x.text);
    }

    [Fact]
    public void Job10_FiveShotsLockTheKeypadAndAreStampedAndCounted()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        // Each Shoot cell types a letter, a digit, check and then waits 0.2 s. The five shots take
        // about 1 s of game time.
        game.Shoot("37", "13", "21", "22", "23");
        // After five shots, every detonator button refuses input.
        Assert.All(Host.Get<detonatorButtonMain>().detonatorbuttons, b => Assert.False(b.interactionAllowed));
        game.Type("wait 13");
        // Markers are counted by their Instantiate names, which end in "(Clone)". Two of the five
        // cells are hits in the built scene and three are misses, with one stamper sound each.
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "marker_hit(Clone)"));
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "marker_miss(Clone)"));
        Assert.Equal(5, game.Count("sound speaker_stamper: sound_stamper"));
        Assert.True(game.Saw("text text_buildingsleft: 23"));
    }

    [Fact]
    public void Job11_EnemyTurnBlowsUpItsWaveThenANewTurn()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        game.Shoot("21", "22", "23", "24", "25");
        // The 35 s wait lets the enemy's turn play out after the five shots. It hides player
        // building 11, shows a wreck and reports its particles.
        game.Type("wait 35");
        Assert.True(game.Saw("hide apt_player side 11") && game.Saw("show wreck_1_4") && game.Saw("particles particles_1_0"));
        // The wreck piece's rigidbody is no longer kinematic, so the piece is left to the physics.
        Assert.False(Host.Object("piece_1_0_0").GetComponent<Rigidbody>().isKinematic);
        Assert.True(game.Saw("text text_buildingsleft: 20") && game.Saw("cursor shown"));
        // When the new turn begins, the count reads 20, the cursor is back and every button
        // accepts input again.
        Assert.All(Host.Get<detonatorButtonMain>().detonatorbuttons, b => Assert.True(b.interactionAllowed));
    }

    [Fact]
    public void Job12_TenantCallAfterTurnTwoNamesARemainingBuilding()
    {
        Host game = new Host("exterior");
        game.Type("wait 1");
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // Only cell 37 is left to the enemy, so the call can name just one building. The dialogue
        // index and the turn index are set directly instead of being played up to.
        main.availableBuildingsList_enemy.RemoveAll(cell => cell != "37");
        Host.Get<phoneManager>().dialogueIndex = 1;
        main.turnIndex = 2;
        main.EnemyTurn_New();
        game.Type("wait 18"); // at most 17.8 s: five marks of up to 2 s each, 4 s, then the ring
        Assert.True(game.Saw("sound speaker_phonering: sound_phonering"));
        game.Type("click ui_phone", "wait 36");
        // The named building follows the cell's rule: 37 is the third letter, C, and the digit 7,
        // so it reads "C7".
        Assert.True(game.Saw("text subtitles: It's building C7. Please-"));
    }

    [Fact]
    public void Job13_WinnerCallThenTheEndingLoadsTheCredits()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        // The enemy is set to one building left and the dialogue index to 2. This makes the shots
        // end the match with the winner call.
        Host.Get<detonatorButtonMain>().buildingsLeft_enemy = 1;
        Host.Get<phoneManager>().dialogueIndex = 2;
        game.Shoot("37", "21", "22", "23", "24");
        game.Type("wait 20", "click ui_phone", "wait 8");
        Assert.True(game.Saw("text subtitles: Winner."));
        // Hanging up, opening the drawer and waiting 1.1 s brings the distant shot and shows the
        // gun.
        game.Type("click ui_phone", "wait 6", "click ui_drawer", "wait 1.1");
        Assert.True(game.Saw("sound speaker_standalone: sound_distantgunshot") && game.Saw("show ui_gun"));
        game.Type("click ui_gun", "wait 6");
        // Taking the gun shows it in hand, sets the animator's pointing flag and loads the credits
        // within 6 s.
        Assert.True(game.Saw("show gun_inhand") && game.Saw("animator player pointing=True") && game.Saw("scene credits"));
    }

    [Fact]
    public void Job14_CreditsQuitOnSpaceOnceAllowed()
    {
        Host game = new Host("credits");
        // A space pressed at once is ignored: the engine has not quit 8 s later. By then the voice
        // has played and the view blocker is hidden.
        game.Type("key space", "wait 8");
        Assert.False(Engine.quit);
        Assert.True(game.Saw("sound speaker_voice: sound_voice") && game.Saw("hide viewblocker"));
        game.Type("key space");
        // The stub's Application.Quit both reports "quit" and sets Engine.quit.
        Assert.True(Engine.quit && game.Saw("quit"));
    }

    static RenderTexture Image(int width, int height, params Color[] pixels)
    {
        RenderTexture image = new RenderTexture(width, height);
        // Pixels are given row by row. Index i lands at x = i % width and y = i / width, so with
        // width 2, index 3 is (1, 1).
        for (int i = 0; i < pixels.Length; i++)
            image.SetPixel(i % width, i / width, pixels[i]);
        return image;
    }

    [Fact]
    public void Job15_CameraEffectsPixelateAndGrade()
    {
        Engine.Reset();
        GameObject camera = new GameObject("camera");
        RetroSize size = camera.AddComponent<RetroSize>();
        size.horizontalResolution = 2;
        size.verticalResolution = 1;
        RenderTexture dest = new RenderTexture(4, 1);
        size.OnRenderImage(Image(4, 1, Color.black, Color.white, new Color(1, 0, 0), new Color(0, 0, 1)), dest);
        // The 4×1 source is black, white, red and blue, and at a resolution of 2×1 the red values
        // expected are 0, 0, 1, 1. This matches each half taking the red of its first pixel: black
        // gives 0 and red gives 1.
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, Enumerable.Range(0, 4).Select(x => dest.GetPixel(x, 0).r));

        RetroPixelPalette palette = camera.AddComponent<RetroPixelPalette>();
        palette.gradings.Add(new PaletteGrading { size = 2, c1 = Color.black, c2 = Color.white });
        palette.OnRenderImage(Image(2, 1, new Color(0.9f, 0.8f, 0.9f), new Color(0.1f, 0, 0)), dest = new RenderTexture(2, 1));
        // With a two-step grading from black to white, the bright pixel's green is expected at 0.5
        // and the dark pixel's at 0.
        Assert.Equal(new[] { 0.5f, 0f }, new[] { dest.GetPixel(0, 0).g, dest.GetPixel(1, 0).g });
    }

    [Fact]
    public void Job16_ScenePiecesRunOnTheirOwn()
    {
        Engine.Reset();
        GameObject o = new GameObject("piece");
        blinkerScript blinker = o.AddComponent<blinkerScript>();
        o.AddComponent<MeshRenderer>();
        blinker.mat_black = new Material("black");
        blinker.mat_green = new Material("green");
        blinker.range1 = blinker.range2 = 0.5f;
        blinkingText blinking = o.AddComponent<blinkingText>();
        blinking.textToBlink = new GameObject("blinking");
        blinking.delay = 0.5f;
        ObjectShaker shaker = o.AddComponent<ObjectShaker>();
        shaker.r1 = 1f;
        shaker.r2 = 2f;
        shaker.delay = 0.5f;
        Typing typing = o.AddComponent<Typing>();
        typing.text = "hello";
        typing.tm1 = new GameObject("tm1").AddComponent<TextMesh>();
        typing.tm2 = new GameObject("tm2").AddComponent<TextMesh>();
        typing.speed = 2f;
        GameObject building = new GameObject("apt");
        building.AddComponent<buildingBranch>().group = 3;
        building.AddComponent<debrisDespawner>();
        // Run(0.3) rounds 0.3 / 0.02 to 15 frames. With both blink ranges at 0.5 and the text
        // delay at 0.5, the material is black and the text hidden. The shake lands between r1 and
        // r2, and group 3 has renamed the building.
        Engine.Run(0.3f);
        Assert.Equal("black", o.GetComponent<MeshRenderer>().material.name);
        Assert.False(blinking.textToBlink.activeSelf);
        Assert.InRange(o.transform.localPosition.x, 1f, 2f);
        Assert.Equal("apt_player side 3", building.name);
        // Another 20 frames bring the clock to 0.7 s. This is past the 0.5 s switch, so the
        // material is green and the text shown. At speed 2 only the first letter has been typed.
        Engine.Run(0.4f);
        Assert.Equal("green", o.GetComponent<MeshRenderer>().material.name);
        Assert.True(blinking.textToBlink.activeSelf);
        Assert.Equal("h", typing.tm1.text);
        // Ten more seconds finish typing "hello" into the second text and remove the building from
        // the world.
        Engine.Run(10f);
        Assert.Equal("hello", typing.tm2.text);
        Assert.DoesNotContain(building, Engine.Objects);
    }

    [Fact]
    public void Job16_ShakerSpeakerAndFadesMoveTowardTheirTargets()
    {
        Engine.Reset();
        GameObject o = new GameObject("text");
        monologueshaker shaker = o.AddComponent<monologueshaker>();
        shaker.posX_value1 = shaker.posX_value2 = 2f;
        shaker.posZ_value1 = shaker.posZ_value2 = 3f;
        o.AddComponent<AudioSource>().volume = 0.8f;
        speakerControls speaker = o.AddComponent<speakerControls>();
        speaker.duration = 1f;
        transition fade = o.AddComponent<transition>();
        fade.viewblocker = o.AddComponent<RawImage>();
        fade.transitionSpeed = 2f;
        Engine.Frame();
        // Each random range has both ends equal, so one frame gives a fixed position. The x values
        // 2 and the posZ values 3, which are expected in y, give (2, 3, 0).
        Assert.Equal(new Vector3(2, 3, 0), o.transform.localPosition);
        speaker.FadeOut();
        fade.FadeToBlack();
        Engine.Run(0.5f);
        // Volume 0.8 fades over 1 s, so after 0.5 s it is 0.4. At speed 2, the black fade reaches
        // full alpha in the same 0.5 s.
        Assert.Equal(0.4f, o.GetComponent<AudioSource>().volume, 2);
        Assert.Equal(1f, fade.color.a, 1);
        fade.FadeToOpaque();
        Engine.Run(0.6f);
        Assert.True(fade.viewblocker.color.a <= 0f);

        // A second fade-out starts from the volume reached; a white fade keeps its own speed.
        speaker.FadeOut();
        Engine.Run(0.1f);
        Assert.Equal(0f, o.GetComponent<AudioSource>().volume, 1);
        fade.transitionSpeed_white = 4f;
        fade.FadeToWhite();
        Engine.Run(0.3f);
        fade.FadeToOpaque();
        Engine.Run(0.3f);
        // The white fade at speed 4 reaches alpha 1 within 0.3 s. Lowering it at speed 2 for 0.3 s
        // leaves 1 - 0.6 = 0.4, which shows the opaque fade did not keep the white speed.
        Assert.Equal(0.4f, fade.color.a, 1);
    }

    [Fact]
    public void Job17_CrosshairAndButtonRayFindTaggedObjectsInReach()
    {
        Engine.Reset();
        GameObject camera = new GameObject("camera");
        Camera cam = camera.AddComponent<Camera>();
        crosshair aim = camera.AddComponent<crosshair>();
        aim.playerCamera = cam;
        aim.crosshairPanel = camera.AddComponent<Image>();
        ButtonPress press = camera.AddComponent<ButtonPress>();
        press.PlayerCamera = cam;
        press.RayCastDistance = 4f;
        GameObject target = new GameObject("target") { tag = "interactable" };
        target.transform.localPosition = new Vector3(0, 0, 3);
        target.AddComponent<BoxCollider>();
        // The target sits 3 units ahead of a camera at the origin, tagged interactable. After two
        // frames the crosshair is fully opaque.
        Engine.Run(0.04f);
        Assert.Equal(1f, aim.crosshairPanel.color.a);
        target.tag = "button";
        Engine.Frame();
        // The private CanPressButton flag is read by reflection. It turns true once the target in
        // reach is tagged button.
        Assert.True((bool)typeof(ButtonPress).GetField("CanPressButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(press));
        target.transform.localPosition = new Vector3(0, 0, 6);
        // At 6 units the target is past the 4-unit ray reach. The crosshair colour then drops to
        // alpha 110 of 255.
        Engine.Run(0.04f);
        Assert.Equal(110, aim.crosshairColor.a);
    }

    [Fact]
    public void Job18_PermissionsAndFlashlight()
    {
        Engine.Reset();
        GameObject player = new GameObject("player");
        permissions rights = player.AddComponent<permissions>();
        rights.playerController = player.AddComponent<CharacterController>();
        rights.mouseLookScript = player.AddComponent<MouseLook>();
        rights.mouseLookScript.playerBody = player.transform;
        rights.footstepScript = player.AddComponent<footstep>();
        // disablePlayer turns off movement, looking around and footsteps.
        // enablePlayerExceptController gives back the looking around but not the controller.
        rights.disablePlayer();
        Assert.False(rights.playerController.enabled || rights.mouseLookScript.playerCanLookAround || rights.footstepScript.footstepsEnabled);
        rights.enablePlayerExceptController();
        Assert.True(!rights.playerController.enabled && rights.mouseLookScript.playerCanLookAround);
        rights.enablePlayer();
        Assert.True(rights.playerController.enabled && rights.footstepScript.footstepsEnabled);

        flashlight light = player.AddComponent<flashlight>();
        light.flashlightObject = new GameObject("flashlight");
        light.TurnOffFlashlight();
        Assert.False(light.flashlightObject.activeSelf || light.playerCanUseFlashlight);
        light.StartCoroutine(light.flashlightDelay());
        // Run(0.9) is 45 frames and Run(0.2) another 10. The flashlight's delay ends between 0.9 s
        // and 1.1 s.
        Engine.Run(0.9f);
        Assert.False(light.playerCanUseFlashlight);
        Engine.Run(0.2f);
        Assert.True(light.playerCanUseFlashlight);
    }

    [Fact]
    public void Job19_RandomEnemyTurnHitsThePlayersBuildings()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // The enemy starts with every cell from "0" to "99" as a string, in order.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => i.ToString()), main.availableSelectionEnemy);
        main.availableSelectionEnemy.RemoveAll(cell => !new[] { "0", "1", "2", "11", "52" }.Contains(cell));
        main.EnemyTurn();
        // With five cells left, one enemy turn takes all five, each once, and empties the list.
        Assert.Equal(5, main.groupArray_enemy.Distinct().Count());
        Assert.Empty(main.availableSelectionEnemy);
        game.Type("wait 17"); // at most 16 s: five marks of up to 2 s each, then 6 s
        Assert.True(game.Saw("hide apt_player side 11") && game.Saw("hide apt_player side 52"));
        // Two of the five cells, 11 and 52, hold player buildings. Their destruction leaves 23.
        Assert.Equal(23, main.buildingsLeft_player);
        Assert.True(game.Saw("cursor shown"));
    }
}
