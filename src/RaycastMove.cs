/*
 * Lets the player drag this object with the left mouse button across x and z while its height
 * stays fixed. A press grabs only when the cursor ray, up to 100 units long, hits this object, and
 * release clears the drag and restores the hand cursor. Dragging runs only while notInPlace is
 * false.
 */
using UnityEngine;

public class RaycastMove : MonoBehaviour
{
    private GameObject _drag;
    private Vector3 screenPosition;
    private Vector3 offset;

    public Texture2D cursorTextureHand;
    public Texture2D cursorTextureGrab;
    public CursorMode cursorMode;
    public Vector2 hotSpot;

    public bool notInPlace;

    // Start is called before the first frame update
    void Start()
    {
        hotSpot = new Vector2(cursorTextureHand.width / 2, cursorTextureHand.height / 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (!notInPlace)
        {
            // Raycast moving handling
            if (_drag == null && Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                // Every object with this component runs the check on the same click, so requiring
                // the hit to be this object keeps each one to its own grabs.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && gameObject == hit.transform.gameObject)
                {

                    // Just picked up
                    Cursor.SetCursor(cursorTextureGrab, hotSpot, cursorMode);

                    _drag = hit.transform.gameObject;
                    screenPosition = Camera.main.WorldToScreenPoint(_drag.transform.position);
                    // Converting the cursor at the object's own screen depth gives a point level
                    // with the object; storing the difference keeps the grab point under the
                    // cursor instead of jumping the object to it.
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
                Cursor.SetCursor(cursorTextureGrab, hotSpot, cursorMode);

                Vector3 tempVec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
                Vector3 endPos = Camera.main.ScreenToWorldPoint(tempVec) + offset;

                _drag.transform.position = new Vector3(endPos.x, _drag.transform.position.y, endPos.z);
            }
        }
    }
}
