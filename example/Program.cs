// Plays the scene from typed commands, one a line, in place of the Unity player's window and
// mouse; after each command it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Commands: move X Y, down, up, click menu|close|credits|thanks|sound|restart|quit, wait SECONDS");
        Room.Load();
        Show();
        string line;
        // Quit is checked before each read, so nothing typed after the quit command is run and the
        // screen is not printed after it.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Do(line);
            if (!Application.quitRequested) Show();
        }
    }

    /// <summary>Runs one command; each runs at least one frame.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A move needs exactly two numbers; anything else falls through to the unknown-command
        // message.
        if (words.Length == 3 && words[0] == "move" && Number(words[1], out float x) && Number(words[2], out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Engine.Frame();
        }
        else if (words.Length == 1 && (words[0] == "down" || words[0] == "up"))
        {
            Input.mouseHeld = words[0] == "down";
            Engine.Frame();
        }
        else if (words.Length == 2 && words[0] == "click" && Room.buttons.TryGetValue(words[1], out var button))
        {
            // Calls the handler directly rather than through the button, so a hidden button has to
            // be refused here; a frame runs either way.
            if (button.button.enabled) button.press();
            else Console.WriteLine("The " + words[1] + " button is not shown.");
            Engine.Frame();
        }
        else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out float seconds)) Engine.Wait(seconds);
        else Console.WriteLine("Unknown command: " + line);
        // A command that loaded the scene gets one more frame, so Show prints the new scene after
        // its Start calls.
        Room.Settle();
    }

    /// <summary>
    /// Invariant culture, so a decimal point parses the same on any locale.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static string OnOff(bool on) => on ? "on" : "off";

    static string Screen(Component component)
    {
        var point = Camera.main.WorldToScreenPoint(component.transform.position);
        return FormattableString.Invariant($"({point.x:0}, {point.y:0})");
    }

    static string States(Animator animator) => string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value));

    static void Show()
    {
        var menu = Room.menu;
        Console.WriteLine(FormattableString.Invariant($"  title {OnOff(menu.titleText.enabled)}, lamp {OnOff(menu.lampLight.enabled)}, directional light {menu.directionalLight.intensity:0.0}, cursor {Cursor.texture?.name}, light bulb {OnOff(menu.lightBulb.activeSelf)}"));
        Console.WriteLine("  shown: " + string.Join(" ", Room.ui.Where(part => part.enabled && part != menu.titleText).Select(part => part.name)));
        Console.WriteLine("  narrative: " + menu.narrativeTextBox.text);
        Console.WriteLine("  playing: " + string.Join(" ", AudioManager.instance.sounds.Where(s => s.source.isPlaying).Select(s => s.name))
            + "; camera: " + States(Room.cameraAnimator) + "; fade: " + States(Room.fadeAnimator));
        Console.WriteLine("  pieces (at > shadow): " + string.Join(", ", Room.pieces.Select((piece, i) => (i + 1) + " "
            + (piece.pieceRenderer.materials == piece.replaceMaterials ? "placed" : Screen(piece) + " > " + Screen(piece.shadowPiece.transform)))));
        Console.WriteLine("  loose object " + Screen(Room.loose) + ", light switch " + Screen(Room.lightSwitch.transform));
    }
}
