/*
 * Counts placed pieces and, once piecesPlaced reaches seven or more, sets allInPlace, fades out
 * and reloads the current scene. PieceController increments piecesPlaced and reads allInPlace, and
 * fadeStarted stops Update from starting the fade coroutine more than once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public bool allInPlace;
    public int piecesPlaced;

    // Lerping check
    public bool lerping;
    public bool lerped;

    // Fade Stuff
    public bool fadeStarted;
    public Animator fadeAnimator;

    // Start is called before the first frame update
    void Start()
    {
        allInPlace = false;
        lerping = false;
        lerped = false;
        piecesPlaced = 0;

        fadeAnimator.SetBool("FadeOut", false);
        fadeStarted = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (piecesPlaced >= 7)
        {
            allInPlace = true;

            if (!fadeStarted)
            {
                StartCoroutine("FadeOut");
                fadeStarted = true;
            }
        }
    }

    IEnumerator FadeOut()
    {
        // The reload comes 6 s before the fade flag plus 1.25 s after it, so 7.25 s after Update
        // first sees seven pieces.
        yield return new WaitForSeconds(6f);
        fadeAnimator.SetBool("FadeOut", true);

        yield return new WaitForSeconds(1.25f);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
