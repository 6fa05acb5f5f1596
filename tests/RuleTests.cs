/*
 * xUnit tests that build a scene through Host, drive it with text commands ("click", "wait",
 * "key", "axis") and then check game fields or the lines Host logged, such as shows, sounds and
 * texts. Each test starts from a new Host or from Engine.Reset, so no state carries between tests.
 */
using System.Linq;
using Assets.Scripts.Cam.Effects;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void KeypadRefusesEmptyRepeatedAndAlreadyShotCells()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // Checking with nothing typed must neither place a mark nor sound the error.
        game.Type("click ui_check", "wait 0.2");
        Assert.False(game.Saw("show mark_1") || game.Saw("sound speaker_error: sound_error"));

        // The first "37" is accepted and moves index to 1; the repeat is refused with exactly one
        // error sound.
        game.Shoot("37", "37");
        Assert.Equal(1, main.index);
        Assert.Equal(1, game.Count("sound speaker_error: sound_error"));

        // A cell already in the detonated list is refused like a repeat, so index stays 1 and the
        // error count rises to 2.
        main.detonatedBuildingsList_enemy.Add("13");
        game.Shoot("13");
        Assert.Equal(1, main.index);
        Assert.Equal(2, game.Count("sound speaker_error: sound_error"));
    }

    [Fact]
    public void HitsCountOnlyTheEnemysRemainingBuildings()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // With "13" taken out of the remaining list, only "37" of the five shots hits, so one hit
        // marker appears and the count drops by one to 24. A miss such as "21" is still recorded
        // as detonated.
        main.availableBuildingsList_enemy.Remove("13");
        game.Shoot("37", "13", "21", "22", "23");
        game.Type("wait 13");
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "marker_hit(Clone)"));
        Assert.Equal(24, main.buildingsLeft_enemy);
        Assert.DoesNotContain("37", main.availableBuildingsList_enemy);
        Assert.Contains("21", main.detonatedBuildingsList_enemy);
    }

    [Fact]
    public void EnemyWaveIsChosenByTurnAndNoneOnTurnTwo()
    {
        Host game = new Host("exterior");
        game.Type("wait 1");
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // Turn 2 must bring no wave: no wreck shows, all 25 player buildings stand and the phone
        // is usable again.
        main.turnIndex = 2;
        main.EnemyTurn_New();
        game.Type("wait 18"); // at most 17.8 s: five marks of up to 2 s each, 4 s, then the ring
        Assert.DoesNotContain(game.Lines, l => l.Contains("show wreck_"));
        Assert.Equal(25, main.buildingsLeft_player);
        Assert.True(Host.Get<phoneManager>().interactionAllowed);

        // Turn 3 shows the wave-2 wrecks and none from wave 1, and takes five buildings, 25 to 20.
        main.turnIndex = 3;
        main.EnemyTurn_New();
        game.Type("wait 20");
        Assert.True(game.Saw("show wreck_2_0") && game.Saw("hide apt_player side 25"));
        Assert.DoesNotContain(game.Lines, l => l.Contains("show wreck_1_"));
        Assert.Equal(20, main.buildingsLeft_player);
    }

    [Fact]
    public void LosingTheLastBuildingsBringsTheLoserCall()
    {
        Host game = new Host("exterior");
        game.ToKeypad();
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        // Five is the number of buildings a wave removed in the test above, so the enemy turn can
        // leave the player with none.
        main.buildingsLeft_player = 5;
        Host.Get<phoneManager>().dialogueIndex = 2;
        game.Shoot("21", "22", "23", "24", "25");
        game.Type("wait 40", "click ui_phone", "wait 8");
        Assert.False(main.playerwon);
        Assert.True(game.Saw("text text_turn: game over\nbuildings:") && game.Saw("text subtitles: Loser."));
        Assert.True(Host.Get<dialogueManager>().finalreturn);
    }

    [Fact]
    public void TenantNamesTheDrawnCellByRowLetterAndColumn()
    {
        new Host("exterior");
        Engine.Frame();
        detonatorButtonMain main = Host.Get<detonatorButtonMain>();
        dialogueManager dialogue = Host.Get<dialogueManager>();
        foreach (string cell in Scenes.EnemyCells)
        {
            // A single remaining cell forces GetString to draw that cell.
            main.availableBuildingsList_enemy = new System.Collections.Generic.List<string> { cell };
            dialogue.GetString();
            // The first digit picks the row letter, so "37" gives '3' - '1' = 2, that is 'C', then
            // "7", making "C7".
            Assert.Equal("ABCDEFGHIJ"[cell[0] - '1'] + cell.Substring(1), dialogue.finalstring);
        }
    }

    [Fact]
    public void SensitivityStaysWithinItsBounds()
    {
        Host game = new Host("interior");
        game.ToWalking();
        MouseLook look = Host.Get<MouseLook>();
        // However long the wheel turns, sensitivity stops at 200 going up and at 10 going down.
        game.Type("key escape", "axis Mouse ScrollWheel 1", "wait 2");
        Assert.Equal(200f, look.mouseSensitivity);
        game.Type("axis Mouse ScrollWheel -1", "wait 4");
        Assert.Equal(10f, look.mouseSensitivity);
    }

    [Fact]
    public void PausePanelIsRefusedDuringTheIntroAndWhileSeated()
    {
        Host game = new Host("interior");
        // Two seconds in, the intro still runs, so escape must not open the settings.
        game.Type("wait 2", "key escape", "wait 0.1");
        Assert.False(Host.Get<SettingsManager>().viewing);
        game.ToWalking();
        // Walking forward for 2.5 s reaches the table and seats the player, and escape then shows
        // no pause panel.
        game.Type("axis Vertical 1", "wait 2.5", "key escape", "wait 0.1");
        Assert.True(game.Saw("show trayontable"));
        Assert.False(game.Saw("show pause panel"));
    }

    [Fact]
    public void PaletteBlendsTheJoinsAndRampsEachGrading()
    {
        Engine.Reset();
        RetroPixelPalette palette = new GameObject("camera").AddComponent<RetroPixelPalette>();
        palette.gradings.Add(new PaletteGrading { size = 2, c1 = Color.black, c2 = Color.white });
        palette.gradings.Add(new PaletteGrading { size = 2, c1 = new Color(1, 0, 0), c2 = new Color(0, 0, 1) });
        palette.OnRenderImage(new RenderTexture(1, 1), new RenderTexture(1, 1));
        // Each join is blended 3 to 1 toward its own side: white with red gives (1, 0.75, 0.75) at
        // the end of grading 0, and red with white gives (1, 0.25, 0.25) at the start of grading
        // 1. The last end has nothing after it and stays blue.
        Assert.Equal(new Color(1, 0.75f, 0.75f), palette.gradings[0].c2B);
        Assert.Equal(new Color(1, 0.25f, 0.25f), palette.gradings[1].c1B);
        Assert.Equal(new Color(0, 0, 1), palette.gradings[1].c2B);
        // Each size-2 grading adds its blended start and the midpoint to its blended end, for
        // example ((1+0)/2, (0.25+0)/2, (0.25+1)/2) = (0.5, 0.125, 0.625).
        Assert.Equal(new[] { new Color(0, 0, 0), new Color(0.5f, 0.375f, 0.375f), new Color(1, 0.25f, 0.25f), new Color(0.5f, 0.125f, 0.625f) }, palette.colors);
    }

    [Fact]
    public void EmptyPaletteCopiesTheImageUnchanged()
    {
        Engine.Reset();
        RenderTexture src = new RenderTexture(1, 1), dest = new RenderTexture(1, 1);
        src.SetPixel(0, 0, new Color(0.3f, 0.6f, 0.9f));
        // With no gradings, the source pixel reaches dest as it is.
        new GameObject("camera").AddComponent<RetroPixelPalette>().OnRenderImage(src, dest);
        Assert.Equal(new Color(0.3f, 0.6f, 0.9f), dest.GetPixel(0, 0));
    }

    [Fact]
    public void RetroSizeClampsItsResolution()
    {
        Engine.Reset();
        RetroSize size = new GameObject("camera").AddComponent<RetroSize>();
        size.horizontalResolution = 0;
        size.verticalResolution = 5000;
        // A resolution of 0 is raised to 1, and 5000 is lowered to 2048.
        size.OnRenderImage(new RenderTexture(1, 1), new RenderTexture(1, 1));
        Assert.Equal(1, size.horizontalResolution);
        Assert.Equal(2048, size.verticalResolution);
    }
}
