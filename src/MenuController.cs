/*
 * Drives the menu and lighting by switching individual Button, Image and Text components on and
 * off. Start hides every element and dims the scene; StartGame, reached from the light switch,
 * runs its body only the first time and lights the room, starts the audio, plays the camera
 * lean-in and shows the pause-menu button and narrative box. OpenPauseMenu and ClosePauseMenu swap
 * the menu with the narrative, and OpenCredits then OpenSpecialThanks step deeper panel by panel.
 * Each panel is a set of groups toggled together, so a new element must be added to every method
 * that should show or hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    // Audio Manager
    public AudioManager audioManager;
    /// <summary>
    /// Tells SoundOnOff which way to toggle; it starts true to match StartGame, which starts the
    /// music.
    /// </summary>
    public bool soundOn = true;

    // Light switch check
    private bool notClicked = true;

    // Camera Controller
    public Animator cameraAnimator;

    // Title
    public Text titleText;

    // Lights & Images
    public Light lampLight;
    public Light directionalLight;
    public Image menuBackground;
    public Text menuTitle;

    // Restart
    public Button restartButton;
    public Image restartButtonImage;
    public Text restartButtonText;

    // Quit
    public Button quitButton;
    public Image quitButtonImage;
    public Text quitButtonText;

    // Sound
    public Button soundButton;
    public Text soundButtonText;
    public Image soundButtonImage;

    // Credits
    public Button creditsButton;
    public Text creditsButtonText;
    public Image creditsButtonImage;
    public Text creditsHeader;
    public Text creditsText;

    // Close
    public Button closeMenu;
    public Image closeMenuImage;
    public Text closeMenuText;

    // Pause Menu Button
    public Button menuButton;
    public Image menuButtonImage;
    public Text menuButtonText;

    // Light Bulb
    public GameObject lightBulb;

    // Narrative
    public Text narrativeTextBox;
    public Image textBoxImage;

    // Thanks
    public Text specialThanksTitle;
    public Text specialThanksText;

    // Misc. Credits
    public Button specialThanksButton;
    public Image specialThanksButtonImage;
    public Text specialThanksButtonText;

    // Start is called before the first frame update
    void Start()
    {
        lampLight.enabled = false;
        // 0.1 is the dim pre-start intensity; StartGame raises it to 0.6.
        directionalLight.intensity = 0.1f;

        // Image
        menuBackground.enabled = false;

        // Title
        menuTitle.enabled = false;

        // Restart
        restartButton.enabled = false;
        restartButtonImage.enabled = false;
        restartButtonText.enabled = false;

        // Quit
        quitButton.enabled = false;
        quitButtonImage.enabled = false;
        quitButtonText.enabled = false;

        // Sound
        soundButton.enabled = false;
        soundButtonText.enabled = false;
        soundButtonImage.enabled = false;

        // Credits
        creditsButton.enabled = false;
        creditsButtonText.enabled = false;
        creditsButtonImage.enabled = false;
        creditsHeader.enabled = false;
        // Credits header and text are hidden here and in ClosePauseMenu but are not shown by
        // OpenPauseMenu; only OpenCredits shows them.
        creditsText.enabled = false;

        // Close
        closeMenu.enabled = false;
        closeMenuImage.enabled = false;
        closeMenuText.enabled = false;

        // Menu
        menuButton.enabled = false;
        menuButtonImage.enabled = false;
        menuButtonText.enabled = false;

        // Narrative
        narrativeTextBox.enabled = false;
        textBoxImage.enabled = false;

        // LightBulb
        lightBulb.SetActive(false);

        // Thanks
        specialThanksTitle.enabled = false;
        specialThanksText.enabled = false;
        specialThanksButton.enabled = false;
        specialThanksButtonImage.enabled = false;
        specialThanksButtonText.enabled = false;
    }

    void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows the top level of the menu and hides the narrative box behind it. A Button, its Image
    /// and its Text are toggled separately, so each group needs all three lines to appear fully.
    /// Credits and special-thanks elements are left untouched and keep whatever state they had.
    /// </summary>
    public void OpenPauseMenu()
    {
        // Image
        menuBackground.enabled = true;

        // Title
        menuTitle.enabled = true;

        // Restart
        restartButton.enabled = true;
        restartButtonImage.enabled = true;
        restartButtonText.enabled = true;

        // Quit
        quitButton.enabled = true;
        quitButtonImage.enabled = true;
        quitButtonText.enabled = true;

        // Sound
        soundButton.enabled = true;
        soundButtonText.enabled = true;
        soundButtonImage.enabled = true;

        // Credits
        creditsButton.enabled = true;
        creditsButtonText.enabled = true;
        creditsButtonImage.enabled = true;

        // Close
        closeMenu.enabled = true;
        closeMenuImage.enabled = true;
        closeMenuText.enabled = true;

        // Hide
        narrativeTextBox.enabled = false;
        textBoxImage.enabled = false;
    }

    /// <summary>
    /// Hides every menu panel, credits and special thanks included, so closing from any depth
    /// returns straight to the narrative; the pause-menu button itself is not touched and stays
    /// visible.
    /// </summary>
    public void ClosePauseMenu()
    {
        // Image
        menuBackground.enabled = false;

        // Title
        menuTitle.enabled = false;

        // Restart
        restartButton.enabled = false;
        restartButtonImage.enabled = false;
        restartButtonText.enabled = false;

        // Quit
        quitButton.enabled = false;
        quitButtonImage.enabled = false;
        quitButtonText.enabled = false;

        // Sound
        soundButton.enabled = false;
        soundButtonText.enabled = false;
        soundButtonImage.enabled = false;

        // Credits
        creditsButton.enabled = false;
        creditsButtonText.enabled = false;
        creditsButtonImage.enabled = false;
        creditsHeader.enabled = false;
        creditsText.enabled = false;

        // Close
        closeMenu.enabled = false;
        closeMenuImage.enabled = false;
        closeMenuText.enabled = false;

        // Thanks
        specialThanksTitle.enabled = false;
        specialThanksText.enabled = false;
        specialThanksButton.enabled = false;
        specialThanksButtonImage.enabled = false;
        specialThanksButtonText.enabled = false;

        // Show
        narrativeTextBox.enabled = true;
        textBoxImage.enabled = true;
    }

    public void StartGame()
    {
        // notClicked lets the body run only once, so later clicks on the light switch do not
        // replay the sound, music or camera trigger.
        if (notClicked)
        {
            titleText.enabled = false;

            lampLight.enabled = true;
            directionalLight.intensity = 0.6f;

            // AudioManager is found by type here rather than through the audioManager field; its
            // Play logs a warning and returns if no sound has that name.
            FindObjectOfType<AudioManager>().Play("LightSwitch");
            FindObjectOfType<AudioManager>().Play("Music");

            cameraAnimator.SetTrigger("LeanIn");

            lightBulb.SetActive(true);

            notClicked = false;

            // Menu Open Button
            menuButton.enabled = true;
            menuButtonImage.enabled = true;
            menuButtonText.enabled = true;

            // Narrative
            narrativeTextBox.enabled = true;
            textBoxImage.enabled = true;
        }
    }

    /// <summary>
    /// Replaces the top-level menu with the credits panel; the background and close group are not
    /// touched, so they stay on screen alongside it.
    /// </summary>
    public void OpenCredits()
    {
        // Title
        menuTitle.enabled = false;

        // Restart
        restartButton.enabled = false;
        restartButtonImage.enabled = false;
        restartButtonText.enabled = false;

        // Quit
        quitButton.enabled = false;
        quitButtonImage.enabled = false;
        quitButtonText.enabled = false;

        // Sound
        soundButton.enabled = false;
        soundButtonText.enabled = false;
        soundButtonImage.enabled = false;

        // Credits
        creditsButton.enabled = false;
        creditsButtonText.enabled = false;
        creditsButtonImage.enabled = false;
        creditsHeader.enabled = true;
        creditsText.enabled = true;

        // Misc Credits
        specialThanksButton.enabled = true;
        specialThanksButtonImage.enabled = true;
        specialThanksButtonText.enabled = true;
    }

    /// <summary>
    /// Swaps the credits panel for the special-thanks panel; ClosePauseMenu is what hides this
    /// panel again.
    /// </summary>
    public void OpenSpecialThanks()
    {
        // Title
        creditsHeader.enabled = false;
        creditsText.enabled = false;

        // Credits
        specialThanksButton.enabled = false;
        specialThanksButtonImage.enabled = false;
        specialThanksButtonText.enabled = false;

        // Thanks
        specialThanksTitle.enabled = true;
        specialThanksText.enabled = true;
    }

    /// <summary>
    /// Only the Music sound is stopped and started, so sounds such as Click still play. Example:
    /// the first call, with soundOn true, sets the label to OFF and stops Music; a second call sets
    /// ON and plays Music again from its start.
    /// </summary>
    public void SoundOnOff()
    {
        if (soundOn)
        {
            soundButtonText.text = "Sound: OFF";
            FindObjectOfType<AudioManager>().Stop("Music");
            soundOn = false;
        }
        else
        {
            soundButtonText.text = "Sound: ON";
            FindObjectOfType<AudioManager>().Play("Music");
            soundOn = true;
        }
    }

    /// <summary>
    /// Application.Quit has no effect when running in the editor.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Reloads the active scene by build index, the same reload GameController runs after its fade.
    /// If the reloaded scene holds another AudioManager, that one destroys itself in Awake and the
    /// surviving instance keeps its sources.
    /// </summary>
    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void GoBackInText()
    {
    }

    void GoForwardInText()
    {
    }
}
