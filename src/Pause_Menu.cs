/*
 * Runs the in-game pause menu through the static GameManager.Paused flag. Escape or P opens it,
 * and the arrow keys with Z or Return choose Resume, How To Play or Return To Main Menu; the last
 * two open animated panels. LateUpdate calls the handler for each of IsPaused, HowToPlayOn and
 * ReturnToMenu that is set, and the menu code clears one flag as it sets the next. Waiting blocks
 * selections while a panel animates in or out. Because the coroutines set it before their first
 * yield, the key press that opens a panel cannot also act on it in the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// This script handles logic for the pause menu and transitioning to a new scene
/// </summary>
public class Pause_Menu : MonoBehaviour
{
    #region Pause Attribues

    public Canvas OptionCanvas;

    public GameObject Pause_UI;
    public GameObject HowToPlayUI;
    public GameObject AreYouSureUI;
    public GameObject Alpha;

    //For Animation
    bool Waiting;


    /// <summary>
    /// Value 1 is Resume, 2 is How To Play and 3 is Return To Main Menu, as the selection cases
    /// below act on them.
    /// </summary>
    int PauseSelector = 1;                  //The Amount of Choices/Options player can select from.
    int PauseMaximumSelection = 3;
    bool IsPaused;

    int OptionsSelector = 1;
    int OptionsMaximumSelection = 2;


    bool HowToPlayOn;

    bool ReturnToMenu;
    /// <summary>
    /// Value 1 confirms leaving for the main menu and 2 goes back to the pause list.
    /// </summary>
    int QuitSelector = 1;


    public Sprite[] PauseImages;
    public Image[] PauseButtonImage;

     public Sprite[] QuitImages;
    public Image[] QuitButtonImage;

    Canvas PauseCanvas;

    #endregion

    #region Lifecycle

    /// <summary>
    /// This is called first when the scene has loaded. Good for initialising attributes
    /// NOTE: For initialising methods and turning on other objects
    /// </summary>
    void Start()
    {
        PauseCanvas = gameObject.GetComponent<Canvas>();
        PauseCanvas.enabled = false;

    }
    #endregion

    #region GameLoop

    /// <summary>
    /// Called one time per drawn frame
    /// Perfect for getting input and using it
    /// </summary>
    void LateUpdate()
    {

        // This runs before the menu handlers, so the frame that pauses the game also lets
        // PauseMenu set the highlighted buttons.
        PauseUNpause();

        if (IsPaused)
        {
            PauseMenu();
        }
        if (HowToPlayOn)
        {
            HowToPlayMenu();
        }

        if (ReturnToMenu)
        {
            ReturntoMainMenu();
        }

    }

    #endregion

    #region PauseMenu


    void PauseUNpause()
    {
        // Escape resumes only from the main pause list. While a sub-panel is open Paused stays
        // true but IsPaused is false, so neither branch runs.
        if (GameManager.Paused == true && IsPaused == true)
        {
            ResumeGame();
        }
        else if (GameManager.Paused == false)
        {
            PauseGame();
        }
    }

    void PauseGame()
    {
        if ((Input.GetKeyDown(KeyCode.Escape) && GameManager.Paused == false) || (Input.GetKeyDown(KeyCode.P) && GameManager.Paused == false))
        {
            GameManager.Paused = true;
            PauseCanvas.enabled = true;
            IsPaused = true;
            Alpha.SetActive(true);
        }
    }

    void PauseMenu()
    {
        // Selection wraps: Down on 3 subtracts 2 to reach 1, and Up on 1 adds 2 to reach 3.
        if (Input.GetKeyDown(KeyCode.DownArrow) && PauseSelector < PauseMaximumSelection)
        {
            PauseSelector += 1;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && PauseSelector >= PauseMaximumSelection)
        {
            PauseSelector -= 2;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && PauseSelector > 1)
        {
            PauseSelector -= 1;
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) && PauseSelector <= 1)
        {
            PauseSelector += 2;
        }


        // Button k uses PauseImages[2k] when unselected and PauseImages[2k+1] when highlighted, so
        // only the selected button shows its odd entry.
        switch (PauseSelector)
        {
            case 1:
                PauseButtonImage[0].sprite = PauseImages[1];
                PauseButtonImage[1].sprite = PauseImages[2];
                PauseButtonImage[2].sprite = PauseImages[4];
                break;
            case 2:
                PauseButtonImage[0].sprite = PauseImages[0];
                PauseButtonImage[1].sprite = PauseImages[3];
                PauseButtonImage[2].sprite = PauseImages[4];
                break;
            case 3:
                PauseButtonImage[0].sprite = PauseImages[0];
                PauseButtonImage[1].sprite = PauseImages[2];
                PauseButtonImage[2].sprite = PauseImages[5];
                break;
        }

        if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Return))
        {
            if (PauseSelector == 1 && Waiting == false)
            {

                Alpha.SetActive(false);

                GameManager.Paused = false;
                IsPaused = false;
                PauseCanvas.enabled = false;

            }
            // The How To Play and quit panels hand control to their own handlers, which LateUpdate
            // keeps calling while their flags are set.
            if (PauseSelector == 2 && Waiting == false)
            {
                HowToPlayMenu();

                IsPaused = false;


            }
            if (PauseSelector == 3 && Waiting == false)
            {
                ReturntoMainMenu();
                IsPaused = false;
            }
        }
    }


    void ReturntoMainMenu()
    {
        // The first call opens the confirm panel and resets the choice to 1; later calls read
        // input for it.
        if (ReturnToMenu == false && Waiting == false)
        {
            IsPaused = false;
            ReturnToMenu = true;
            StartCoroutine(Bill_In(AreYouSureUI));
            QuitSelector = 1;
        }

        if (ReturnToMenu == true)
        {
            // Left and Right both toggle between the two choices.
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (QuitSelector == 1)
                {
                    QuitSelector++;
                }
                else if (QuitSelector == 2)
                {
                    QuitSelector = 1;
                }
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (QuitSelector == 2)
                {
                    QuitSelector--;
                }
                else if (QuitSelector == 1)
                {
                    QuitSelector = 2;
                }
            }
            else if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Return))
            {
                if (QuitSelector == 1 && Waiting == false)
                {
                    // Paused is static and outlives the scene load, so it is cleared first.
                    GameManager.Paused = false;
                    SceneManager.LoadScene("MainMenu");
                }

                if (QuitSelector == 2  && Waiting == false)
                {
                    StartCoroutine(Bill_Out(AreYouSureUI));
                    // Going back restores IsPaused so the pause list takes input again.
                    IsPaused = true;
                    ReturnToMenu = false;
                }
            }

            if (QuitSelector == 1)
            {
                QuitButtonImage[0].sprite = QuitImages[1];
                QuitButtonImage[1].sprite = QuitImages[2];
            }
            else if (QuitSelector == 2)
            {
                QuitButtonImage[0].sprite = QuitImages[0];
                QuitButtonImage[1].sprite = QuitImages[3];
            }
        }

    }

    void HowToPlayMenu()
    {
        if (HowToPlayOn == false && Waiting == false)
        {
            HowToPlayOn = true;

            StartCoroutine(Bill_In(HowToPlayUI));
        }

        // X, Escape or Return closes the panel once its opening animation has finished.
        if ((Input.GetKeyDown(KeyCode.X) && HowToPlayOn == true) || (Input.GetKeyDown(KeyCode.Escape) && HowToPlayOn == true) || (Input.GetKeyDown(KeyCode.Return) && HowToPlayOn == true))
        {
            if (Waiting == false)
            {
                HowToPlayOn = false;

                StartCoroutine(Bill_Out(HowToPlayUI));
                PauseCanvas.enabled = true;
                IsPaused = true;
            }


        }

    }


    #endregion


    #region Animate
    IEnumerator Bill_In(GameObject Menu)
    {
        // The panel's rotation is set to a fixed start angle before the In trigger, and
        // WaitForSecondsRealtime keeps the 1 s wait running even when Time.timeScale is zero.
        Waiting = true;
        Menu.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, -129);
        Menu.GetComponent<Animator>().SetTrigger("In");
        yield return new WaitForSecondsRealtime(1f);
        Waiting = false;
    }

    IEnumerator Bill_Out(GameObject Menu)
    {
        // After Out, input is accepted again once 0.675 s of real time has passed.
        Waiting = true;
        Menu.GetComponent<Animator>().SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.675f);
        Waiting = false;
    }
    #endregion


    #region OptionsMenu

    void OptionsMenu()
    {
        // Options selection clamps between 1 and 2 without wrapping; Z on 2 swaps the options
        // canvas back for the pause canvas.
        if (Input.GetKeyDown(KeyCode.DownArrow) && OptionsSelector < OptionsMaximumSelection)
        {
            OptionsSelector += 1;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && OptionsSelector > 1)
        {
            OptionsSelector -= 1;
            print(OptionsSelector);
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            if (OptionsSelector == 1)
            {
            }
            if (OptionsSelector == 2)
            {

                OptionCanvas.enabled = false;
                PauseCanvas.enabled = true;
            }
        }

    }
    #endregion


    #region Animation


    void ResumeGame()
    {
        // Only Escape resumes here; P opens the menu but does not close it.
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Paused == true)
        {
            Alpha.SetActive(false);
            GameManager.Paused = false;
            IsPaused = false;
            PauseCanvas.enabled = false;

        }
    }




    #endregion
}
