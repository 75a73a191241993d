/*
 * Shows one tutorial page at a time from the tutorials array. Next and Back move currentPageNum by
 * one, and Page clamps the number to a valid index before it switches pages and buttons. Close
 * hides the panel. In the play scene, Close also ends the tutorial state and stores a PlayerPrefs
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{
    public int currentPageNum;

    public Button closeButton;
    public Button nextButton;
    public Button backButton;

    public GameObject[] tutorials;

    public void Next()
    {
        currentPageNum++;

        Page(currentPageNum);

    }
    public void Back()
    {
        currentPageNum--;

        Page(currentPageNum);


    }

    public void Close()
    {

        // The game-state changes and the "tuto1" flag apply only when the active scene is named
        // "PlayScene"; in any other scene the panel is just hidden.
        if (SceneManager.GetActiveScene().name == "PlayScene")
        {
            GameController.action.isTutorial = false;
            GameController.action.gameReady.SetActive(true);
            PlayerPrefs.SetInt("tuto1", 1);
        }

        this.gameObject.SetActive(false);


    }
    void Closepanel()
    {
    }
    /// <summary>
    /// Hides every page, then shows one page chosen by n. With 3 pages, n = 5 shows page 2 and n =
    /// -1 shows page 0, and currentPageNum is written back to the clamped value.
    /// </summary>
    public void Page(int n)
    {
        for (int i = 0; i < tutorials.Length; i++)
        {
            tutorials[i].SetActive(false);

        }

        // Checked first, so with a single page n = 0 lands here and shows the last-page buttons,
        // not the first-page ones.
        if (n >= tutorials.Length - 1)
        {
            currentPageNum = tutorials.Length - 1;
            tutorials[currentPageNum].SetActive(true);
            // Only this branch makes the close button interactable, so reaching the last page is
            // the shown way to enable closing.
            closeButton.interactable = true;
            nextButton.gameObject.SetActive(false);
            backButton.gameObject.SetActive(true);

        }
        else if (n <= 0)
        {
            currentPageNum = 0;
            tutorials[currentPageNum].SetActive(true);
            nextButton.gameObject.SetActive(true);
            backButton.gameObject.SetActive(false);
        }
        else if (n >= 0 && n < tutorials.Length - 1)
        {
            // Middle pages show both buttons and keep currentPageNum as given.
            backButton.gameObject.SetActive(true);
            nextButton.gameObject.SetActive(true);
            tutorials[n].SetActive(true);
        }
    }
}
