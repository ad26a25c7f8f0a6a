using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scene through the stand-in's frames and mouse, as a user would.</summary>
public class GameTests
{
    /// <summary>
    /// What stays shown once the room is lit and no menu is open; the title is gone by then.
    /// </summary>
    const string Closed = "menuButton menuButtonImage menuButtonText narrativeTextBox textBoxImage";
    static readonly string[] story = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "story.txt"));

    public GameTests()
    {
        // Reset also drops objects kept across loads, so each test starts from a fresh scene at
        // time 0.
        Engine.Reset();
        Room.Load();
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Do(command);
    }

    static void Mouse(Vector3 world, bool held)
    {
        // One frame per call, so a press and its release take two calls.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.mouseHeld = held;
        Engine.Frame();
    }

    static void Drag(Component target, Vector3 to)
    {
        Mouse(target.transform.position, true);
        Mouse(to, true);
        Mouse(to, false);
    }

    static void LightUp()
    {
        // A press and a release over the switch, two frames.
        Mouse(Room.lightSwitch.transform.position, true);
        Mouse(Room.lightSwitch.transform.position, false);
    }

    static string Shown() => string.Join(" ", Room.ui.Where(part => part.enabled).Select(part => part.name));

    static bool Playing(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source.isPlaying;

    static bool Placed(PieceController piece) => piece.pieceRenderer.materials == piece.replaceMaterials;

    static Vector3 Shadow(PieceController piece) => piece.shadowPiece.transform.position;

    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Console output is restored even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void TheSwitchLightsTheRoomOnce()
    {
        Mouse(Room.lightSwitch.transform.position, false);
        Assert.Equal("click", Cursor.texture.name);
        Mouse(new Vector3(0f, 0f, 0f), false);
        Assert.Equal("hand", Cursor.texture.name);
        Mouse(Room.lightSwitch.transform.position, false);
        Assert.Equal("click", Cursor.texture.name);
        LightUp();
        var menu = Room.menu;
        Assert.Equal("hand", Cursor.texture.name);
        Assert.True(menu.lampLight.enabled && menu.lightBulb.activeSelf && Playing("LightSwitch") && Playing("Music"));
        Assert.Equal(0.6f, menu.directionalLight.intensity);
        Assert.True(Room.cameraAnimator.parameters["LeanIn"]);
        Assert.Equal(Closed, Shown());

        Do("click menu");
        // With the pause menu open the narrative box is hidden, and pressing the switch again must
        // leave it hidden.
        LightUp();
        Assert.Equal("hand", Cursor.texture.name);
        Assert.False(menu.narrativeTextBox.enabled);
    }

    [Fact]
    public void ThePauseMenuOpensAndCloses()
    {
        LightUp();
        Do("click menu");
        Assert.Equal("menuBackground menuTitle restartButton restartButtonImage restartButtonText quitButton quitButtonImage quitButtonText soundButton soundButtonText soundButtonImage "
            + "creditsButton creditsButtonText creditsButtonImage closeMenu closeMenuImage closeMenuText menuButton menuButtonImage menuButtonText", Shown());
        Do("click close");
        Assert.Equal(Closed, Shown());
    }

    [Fact]
    public void CreditsGiveWayToThanksAndCloseHidesBoth()
    {
        LightUp();
        Do("click menu", "click credits");
        Assert.Equal("menuBackground creditsHeader creditsText closeMenu closeMenuImage closeMenuText menuButton menuButtonImage menuButtonText "
            + "specialThanksButton specialThanksButtonImage specialThanksButtonText", Shown());
        Do("click thanks");
        Assert.Equal("menuBackground closeMenu closeMenuImage closeMenuText menuButton menuButtonImage menuButtonText specialThanksTitle specialThanksText", Shown());
        Do("click close");
        Assert.Equal(Closed, Shown());
    }

    [Fact]
    public void SoundTurnsTheMusicOffAndOn()
    {
        LightUp();
        Do("click menu", "click sound");
        Assert.Equal("Sound: OFF", Room.menu.soundButtonText.text);
        Assert.False(Playing("Music"));
        Do("click sound");
        Assert.Equal("Sound: ON", Room.menu.soundButtonText.text);
        Assert.True(Playing("Music"));
    }

    [Fact]
    public void RestartReloadsTheSceneAndKeepsOneAudioManager()
    {
        var audioManager = AudioManager.instance;
        var menu = Room.menu;
        LightUp();
        Do("click menu", "click restart");
        Assert.NotSame(menu, Room.menu);
        Assert.True(Room.menu.titleText.enabled);
        Assert.False(Room.menu.lampLight.enabled);
        Assert.Same(audioManager, AudioManager.instance);
        // Unity-style ==: the reload's second manager is destroyed, so it equals null, while
        // Assert.Null would still see a live reference.
        Assert.True(Room.audioManager == null);
        Assert.Null(Room.audioManager.gameObject.GetComponent<AudioSource>());
        Assert.True(Playing("Music"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // The line after quit would print an unknown-command message if it were read.
        Console.SetIn(new StringReader("move 750 550\ndown\nup\nclick menu\nclick quit\nnot read\n"));
        var output = Output(Program.Main);
        Assert.True(Application.quitRequested);
        Assert.DoesNotContain("Unknown command", output);
    }

    [Fact]
    public void APieceDragsAndStaysWhereDropped()
    {
        var piece = Room.pieces[0];
        var start = piece.transform.position;
        Mouse(start, true);
        // A held piece is raised 0.01 above where it lay.
        Assert.Equal(start.y + 0.01f, piece.transform.position.y, 4);
        Assert.Equal("grab", Cursor.texture.name);
        Mouse(new Vector3(0f, 0f, 0f), true);
        Mouse(new Vector3(0f, 0f, 0f), false);
        Engine.Wait(1f);
        Assert.Equal("hand", Cursor.texture.name);
        Assert.Equal(0f, piece.transform.position.x, 4);
        Assert.Equal(0f, piece.transform.position.z, 4);
        Assert.False(Placed(piece));
    }

    [Fact]
    public void APieceSnapsOntoItsShadowOnceTheTypingEnds()
    {
        var (first, second) = (Room.pieces[0], Room.pieces[1]);
        Drag(first, Shadow(first));
        Assert.True(Placed(first) && Playing("Click"));
        Assert.Equal(first.startYValue, first.transform.position.y);
        Assert.Equal(story[0].Substring(0, 1), Room.menu.narrativeTextBox.text);

        // 0.01 off the shadow is within the snap distance, but the piece snaps only after the
        // first sentence finishes typing.
        Drag(second, Shadow(second) + new Vector3(0.01f, 0f, 0f));
        Assert.False(Placed(second));
        Engine.Wait(2f);
        Assert.True(Placed(second));
        Assert.Equal(Shadow(second).x, second.transform.position.x);
        Engine.Wait(2f);
        Assert.Equal(story[1], Room.menu.narrativeTextBox.text);

        // A placed piece no longer moves.
        Drag(first, new Vector3(0f, 0f, 0f));
        Assert.Equal(Shadow(first).x, first.transform.position.x);
    }

    [Fact]
    public void APieceSnapsOnlyWithinBufferDistanceOnBothAxes()
    {
        var pieces = Room.pieces;
        // Offsets of 0.024 snap and 0.026 on either axis do not. The axes are tested apart, so
        // 0.024 on both, about 0.034 away, still snaps.
        pieces[0].transform.position = Shadow(pieces[0]) + new Vector3(0.024f, 0.005f, -0.024f);
        pieces[1].transform.position = Shadow(pieces[1]) + new Vector3(0.026f, 0.005f, 0f);
        pieces[2].transform.position = Shadow(pieces[2]) + new Vector3(0f, 0.005f, -0.026f);
        Engine.Wait(3f);
        Assert.True(Placed(pieces[0]));
        Assert.False(Placed(pieces[1]) || Placed(pieces[2]));
    }

    [Fact]
    public void TheStoryTypesLetterByLetterPausingAtCommasAndFullStops()
    {
        var box = Room.menu.narrativeTextBox;
        Room.text.StartDialogue(new Dialogue { sentences = new[] { "Hi, ok." } });
        // At 0.025 s a frame, 0.05 is two frames and 0.075 is three.
        Engine.Wait(0.05f);
        Assert.Equal("Hi,", box.text);
        // The comma holds the text for three frames before the space appears.
        Engine.Wait(0.075f);
        Assert.Equal("Hi,", box.text);
        Engine.Wait(0.025f);
        Assert.Equal("Hi, ", box.text);
        Engine.Wait(0.175f);
        // Typing still counts as going on after the last letter shows.
        Assert.True(box.text == "Hi, ok." && Room.text.currentlyTyping);
        Engine.Wait(0.025f);
        Assert.False(Room.text.currentlyTyping);
    }

    [Fact]
    public void StartDialogueDropsWaitingSentencesAndTheLastStays()
    {
        Room.text.StartDialogue(new Dialogue { sentences = new[] { "a", "b" } });
        // The second call drops the sentence still waiting. With none left, DisplayNextSentence
        // leaves the last sentence shown.
        Room.text.StartDialogue(new Dialogue { sentences = new[] { "c" } });
        Engine.Wait(0.1f);
        Assert.Equal("c", Room.menu.narrativeTextBox.text);
        Room.text.DisplayNextSentence();
        Engine.Wait(0.1f);
        Assert.Equal("c", Room.menu.narrativeTextBox.text);
    }

    [Fact]
    public void AllSevenPlacedCloseTheStoryFadeAndReload()
    {
        var game = Room.game;
        foreach (var piece in Room.pieces)
        {
            Drag(piece, Shadow(piece));
            // 2.5 s per piece lets each sentence finish typing before the next piece goes down.
            Engine.Wait(2.5f);
        }
        Assert.True(Room.pieces.All(Placed));
        Engine.Wait(3.4f);
        // story.txt needs at least eight lines, one beyond the seven pieces.
        Assert.Equal(story[7], Room.menu.narrativeTextBox.text);
        Assert.False(Room.fadeAnimator.parameters["FadeOut"]);
        Engine.Wait(0.2f);
        Assert.True(Room.fadeAnimator.parameters["FadeOut"]);
        // The reload has not happened 1.1 s after the fade starts; the next 0.1 s brings it.
        Engine.Wait(1.1f);
        Assert.Same(game, Room.game);
        // Goes through Program.Do so that Settle also runs the reloaded scene's first frame.
        Do("wait 0.1");
        Assert.NotSame(game, Room.game);
        Assert.Equal(0, Room.game.piecesPlaced);
    }

    [Fact]
    public void TheLooseObjectDragsAndNeverSnaps()
    {
        // 0.01 from a shadow is inside the snap distance, yet the loose object stays where it is
        // dropped.
        var to = Shadow(Room.pieces[0]) + new Vector3(0.01f, 0f, 0f);
        Mouse(Room.loose.transform.position, true);
        Mouse(to, true);
        Assert.Equal("grab", Cursor.texture.name);
        Mouse(to, false);
        Engine.Wait(1f);
        Assert.Equal(to.x, Room.loose.transform.position.x, 4);
        Assert.Equal(to.z, Room.loose.transform.position.z, 4);
    }

    [Fact]
    public void AnUnknownSoundOnlyLogsAWarning()
    {
        var output = Output(() =>
        {
            AudioManager.instance.Play("Nope");
            AudioManager.instance.Stop("Nope");
        });
        // One warning for each of the two calls.
        Assert.Equal(2, output.Split("Sound: Nope not found").Length - 1);
    }
}
