/*
 * Turns one object into a puzzle piece: the player drags it in x and z, and once it lies within
 * bufferDistance of its shadow piece it locks. Locking waits for TextController to finish typing,
 * then restores the starting height, advances the dialogue, increments
 * GameController.piecesPlaced, plays the click sound and swaps materials. A locked piece is
 * re-snapped to the shadow every frame and cannot be dragged. After GameController sets
 * allInPlace, Update calls DisplayNextSentence each frame.
 */
using UnityEngine;

public class PieceController : MonoBehaviour
{
    public GameController gameController;
    public TextController textController;

    public GameObject shadowPiece;

    public float bufferDistance = 0.025f;

    private Transform shadowLocation;
    private Transform currentLocation;

    // Stuff from the RaycastMove code
    private GameObject _drag;
    private Vector3 screenPosition;
    private Vector3 offset;

    // Material Jazz
    public Renderer pieceRenderer;
    public Material[] replaceMaterials = new Material[3];

    // Cursor Texture2D
    public Texture2D cursorTextureHand;
    public Texture2D cursorTextureGrab;
    public CursorMode cursorMode;
    public Vector2 hotSpot;

    // Start and LocationCheck Checking
    private bool inPlace;

    // Start and End Location Distance
    public float startYValue;

    // Start is called before the first frame update
    void Start()
    {
        hotSpot = new Vector2(cursorTextureHand.width / 2, cursorTextureHand.height / 2);
        Cursor.SetCursor(cursorTextureHand, hotSpot, cursorMode);

        shadowLocation = shadowPiece.GetComponent<Transform>();
        currentLocation = GetComponent<Transform>();

        startYValue = currentLocation.position.y;
    }

    // Update is called once per frame
    void Update()
    {


        #region SNAP LOCATION
        // Only x and z are compared, since dragging keeps y fixed; with the default buffer of
        // 0.025, a piece at x 1.02 over a shadow at x 1.00 counts as close, while one at 1.03 does
        // not.
        if (Mathf.Abs(currentLocation.position.x - shadowLocation.position.x) <= bufferDistance && Mathf.Abs(currentLocation.position.z - shadowLocation.position.z) <= bufferDistance)
        {

            // Locking and snapping both wait while a sentence is typing, so a piece can rest over
            // its shadow unlocked until typing ends.
            if (!textController.currentlyTyping)
            {
                if (!inPlace)
                {
                    inPlace = true;

                    Vector3 tempVec = transform.position;
                    tempVec.y = startYValue;
                    transform.position = tempVec;

                    // Dialogue check
                    if (gameController.piecesPlaced == 0)
                    {
                        textController.TriggerDialogue();
                    }
                    else
                    {
                        textController.DisplayNextSentence();
                    }

                    gameController.piecesPlaced++;

                    Cursor.SetCursor(cursorTextureHand, hotSpot, cursorMode);
                    FindObjectOfType<AudioManager>().Play("Click");

                    pieceRenderer.materials = replaceMaterials;
                }

                // Snapping
                currentLocation.position = new Vector3(shadowLocation.position.x, currentLocation.position.y, shadowLocation.position.z);
            }
        }
        else
        {
            currentLocation = GetComponent<Transform>();
        }
        #endregion

        #region RAYCASTMOVE
        // inPlace is never reset, so once locked the piece ignores clicks and any drag in progress
        // stops.
        if (!inPlace)
        {
            // Raycast moving handling
            if (_drag == null && Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                // The hit must be this object itself, because every piece runs this check on the
                // same click.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && gameObject == hit.transform.gameObject)
                {
                    // Just picked up
                    Vector3 tempPos = transform.position;
                    tempPos.y = tempPos.y + 0.01f;
                    transform.position = tempPos;


                    Cursor.SetCursor(cursorTextureGrab, hotSpot, cursorMode);

                    _drag = hit.transform.gameObject;
                    screenPosition = Camera.main.WorldToScreenPoint(_drag.transform.position);
                    offset = _drag.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                _drag = null;
                Cursor.SetCursor(cursorTextureHand, hotSpot, cursorMode);
            }

            if (_drag != null)
            {
                Vector3 tempVec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
                Vector3 endPos = Camera.main.ScreenToWorldPoint(tempVec) + offset;

                // y is kept as it is, so the piece moves only in x and z at its lifted height.
                _drag.transform.position = new Vector3(endPos.x, _drag.transform.position.y, endPos.z);
            }
        }
        #endregion


        if (gameController.allInPlace)
        {
            textController.DisplayNextSentence();
        }
    }
}
