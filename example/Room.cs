// The host's part, done in Unity by the scene file: creates the scripts of src/ and joins them as
// the scene does. Cursors, clips and materials are blank placeholders for the missing art.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Room
{
    public static MenuController menu;
    public static TextController text;
    public static GameController game;
    public static AudioManager audioManager;
    public static PieceController[] pieces;
    public static RaycastMove loose;
    public static GameObject lightSwitch;
    public static Animator cameraAnimator, fadeAnimator;
    public static readonly List<Behaviour> ui = new List<Behaviour>();
    public static readonly Dictionary<string, (Button button, Action press)> buttons = new Dictionary<string, (Button, Action)>();
    static bool built;

    /// <summary>Registers the scene as build index 0 and loads it.</summary>
    public static void Load()
    {
        // LoadScene only marks the load. The Frame performs it at its end, and Settle then runs
        // the frame in which the new scripts Start.
        SceneManager.builders[0] = Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
        Settle();
    }

    /// <summary>After a load, runs the new scene's first frame, the first that the screen shows.</summary>
    public static void Settle()
    {
        // built is set only by Build, so a frame without a load adds nothing.
        if (built) Engine.Frame();
        built = false;
    }

    static void Build()
    {
        built = true;
        // One hand and one grab texture are shared by every piece and the loose object, since
        // cursors are compared by name.
        var hand = new Texture2D(32, 32) { name = "hand" };
        var grab = new Texture2D(32, 32) { name = "grab" };
        var placed = new Material { name = "placed" };

        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0f, 1f, 0f);
        camera.AddComponent<Camera>();
        cameraAnimator = camera.AddComponent<Animator>();

        menu = new GameObject("Menu").AddComponent<MenuController>();
        menu.cameraAnimator = cameraAnimator;
        menu.lampLight = new GameObject("Lamp").AddComponent<Light>();
        menu.directionalLight = new GameObject("Directional Light").AddComponent<Light>();
        menu.lightBulb = new GameObject("Light Bulb");
        // Build runs again on every reload, so the list is emptied; buttons need no clearing
        // because each key is overwritten.
        ui.Clear();
        // Each public Text, Image or Button field gets its own object named after the field. ui
        // keeps the order GetFields gives, which the shown lists follow.
        foreach (var field in typeof(MenuController).GetFields())
            if (field.FieldType == typeof(Text) || field.FieldType == typeof(Image) || field.FieldType == typeof(Button))
            {
                var part = (Behaviour)new GameObject(field.Name).AddComponent(field.FieldType);
                field.SetValue(menu, part);
                ui.Add(part);
            }
        menu.soundButtonText.text = "Sound: ON";
        buttons["menu"] = (menu.menuButton, menu.OpenPauseMenu);
        buttons["close"] = (menu.closeMenu, menu.ClosePauseMenu);
        buttons["credits"] = (menu.creditsButton, menu.OpenCredits);
        buttons["thanks"] = (menu.specialThanksButton, menu.OpenSpecialThanks);
        buttons["sound"] = (menu.soundButton, menu.SoundOnOff);
        buttons["restart"] = (menu.restartButton, menu.RestartGame);
        buttons["quit"] = (menu.quitButton, menu.ExitGame);

        text = new GameObject("Text").AddComponent<TextController>();
        text.textBox = menu.narrativeTextBox;
        // One sentence per line of story.txt beside the binary; reading throws if the file is
        // missing.
        text.dialogue = new Dialogue { sentences = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "story.txt")) };

        lightSwitch = Box("Light Switch", new Vector3(0.35f, 0.01f, 0.25f));
        var switchController = lightSwitch.AddComponent<LightSwitchController>();
        switchController.clickCursor = new Texture2D(32, 32) { name = "click" };
        switchController.defaultCursor = hand;
        switchController.menuController = menu;

        var fade = new GameObject("Fade");
        fadeAnimator = fade.AddComponent<Animator>();
        game = new GameObject("Game").AddComponent<GameController>();
        game.fadeAnimator = fadeAnimator;

        pieces = new PieceController[7];
        for (int i = 0; i < pieces.Length; i++)
        {
            // x runs from -0.3 for piece 1 to 0.3 for piece 7 in steps of 0.1. Each shadow shares
            // its piece's x, at z 0.1 against the piece's -0.2.
            var piece = pieces[i] = Box("Piece " + (i + 1), new Vector3(-0.3f + 0.1f * i, 0.005f, -0.2f)).AddComponent<PieceController>();
            piece.gameController = game;
            piece.textController = text;
            piece.shadowPiece = new GameObject("Shadow " + (i + 1));
            piece.shadowPiece.transform.position = new Vector3(-0.3f + 0.1f * i, 0f, 0.1f);
            piece.pieceRenderer = piece.gameObject.AddComponent<Renderer>();
            piece.pieceRenderer.materials = new[] { new Material { name = "unplaced" } };
            // A piece counts as placed when its materials are this very array, so it is made once
            // per piece.
            piece.replaceMaterials = new[] { placed, placed, placed };
            piece.cursorTextureHand = hand;
            piece.cursorTextureGrab = grab;
        }

        audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
        audioManager.sounds = new[] { Sound("LightSwitch", false), Sound("Music", true), Sound("Click", false) };
        menu.audioManager = audioManager;

        loose = Box("Loose Object", new Vector3(0.35f, 0.005f, -0.05f)).AddComponent<RaycastMove>();
        loose.cursorTextureHand = hand;
        loose.cursorTextureGrab = grab;
    }

    static GameObject Box(string name, Vector3 position)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = new Vector3(0.04f, 0.01f, 0.04f);
        return box;
    }

    static Sound Sound(string name, bool loop) =>
        new Sound { name = name, clip = new AudioClip { name = name, length = 1f }, volume = 1f, pitch = 1f, loop = loop };
}
