using UnityEngine;

public class LightSwitchController : MonoBehaviour
{
    public Texture2D clickCursor;
    public Texture2D defaultCursor;

    public PieceController pieceController;
    public MenuController menuController;

    public bool isClicked;

    /// <summary>
    /// Releasing the mouse over the switch starts the game; StartGame ignores every click after the
    /// first.
    /// </summary>
    void OnMouseUp()
    {
        menuController.StartGame();
    }

    void OnMouseOver()
    {
        if (!isClicked)
        {
            print("Over switch");
            Cursor.SetCursor(clickCursor, Vector2.zero, CursorMode.Auto);
            // Set so the cursor is swapped once a hover, not every frame; OnMouseExit clears it.
            isClicked = true;
        }
    }

    void OnMouseExit()
    {
        Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
        isClicked = false;
    }
}
