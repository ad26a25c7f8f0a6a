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
            // Set once so the cursor is swapped on the first hover only, not every frame.
            isClicked = true;
        }
    }
}
