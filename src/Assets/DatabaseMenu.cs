/*
 * Stores first-run and progress flags in PlayerPrefs and uses them to lock menu buttons and to
 * show each instructions panel only until it is dismissed with its toggle on. Start seeds the flag
 * keys with 0, the set methods copy toggle states into the showOdigies fields, showOdigiesButton
 * saves one of them as 1, and the Start methods read that value back to hide or show the matching
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// creates the toggle buttons for the user to select the exercise 
// and displays the locked and unlocked exercises
public class DatabaseMenu : MonoBehaviour
{
    public Text koumpi;
    public Toggle odigiesTog;
    public Toggle odigiesTog2;
    public Toggle odigiesTog3;
    public GameObject odigiesTheory;
    public GameObject odigiesAskisis;
    public GameObject odigiesAR;

    public bool showOdigies;
    public bool showOdigies2;
    public bool showOdigies3;

    private string connectionString;

    // Start is called before the first frame update

    // initializes locked and unlocked # of exercises
    void Start()
    {
        showOdigies = odigiesTog.isOn;

        // Seeds theory1 to theory5, askisis1 to askisis5 and odigies1 to odigies3 with 0 only when
        // the key is absent, so stored progress is not reset.
        for (int i = 1; i < 6; i++)
        {
            if (!PlayerPrefs.HasKey("theory" + i))
            {
                PlayerPrefs.SetInt("theory" + i, 0);
            }
        }
        for (int i = 1; i < 6; i++)
        {
            if (!PlayerPrefs.HasKey("askisis" + i))
            {
                PlayerPrefs.SetInt("askisis" + i, 0);
            }
        }
        for (int i = 1; i < 4; i++)
        {
            if (!PlayerPrefs.HasKey("odigies" + i))
            {
                PlayerPrefs.SetInt("odigies" + i, 0);
            }
        }
        

    }

    // toggle dialogue for orbitals
    public void setOdigies()
    {
        showOdigies = odigiesTog.isOn;
    }
    public void setOdigies2()
    {
        showOdigies2 = odigiesTog2.isOn;
    }
    public void setOdigies3()
    {
        showOdigies3 = odigiesTog3.isOn;

    }

    // home page buttons prefs
    public void showOdigiesButton()
    {
        // Only the first true flag, in the order showOdigies, showOdigies2, showOdigies3, is
        // saved; if showOdigies and showOdigies3 are both true, odigies3 stays 0.
        if(showOdigies == true)
        {
            PlayerPrefs.SetInt("odigies1", 1);
            return;
        }
        else if (showOdigies2 == true)
        {
            PlayerPrefs.SetInt("odigies2", 1);
            return;
        }
        else if (showOdigies3 == true)
        {
            PlayerPrefs.SetInt("odigies3", 1);
            return;
        }
    }

    // on start if the dialogue box has been shown it will not show again
    public void showOdigiesStart()
    {
        if (PlayerPrefs.GetInt("odigies1") == 1)
        {
            odigiesTheory.SetActive(false);
        }
        else
        {
            odigiesTheory.SetActive(true);
        }
        showOdigies = odigiesTog.isOn;
    }
    public void showOdigies2Start()
    {
        if (PlayerPrefs.GetInt("odigies2") == 1)
        {
            odigiesAskisis.SetActive(false);
            
        }
        else
        {
            odigiesAskisis.SetActive(true);
        }
        showOdigies2 = odigiesTog2.isOn;
    }
    public void showOdigies3Start()
    {
        if (PlayerPrefs.GetInt("odigies3") == 1)
        {
            odigiesAR.SetActive(false);
            // When odigies3 is 1 the panel stays hidden and Scene.sandboxLoad is called right
            // away.
            Scene.sandboxLoad();

        }
        else
        {
            odigiesAR.SetActive(true);
        }
        showOdigies3 = odigiesTog3.isOn;

    }

    // activate buttons for theory, askisis
    public void theoryButtons()
    {
        for (int i = 1; i < 5; i++)
        {
            int hasDone = PlayerPrefs.GetInt("theory" + i);
            // Flag theory i gates the button named i + 1, so theory1 = 0 disables button 2; button
            // 1 is never disabled and no button is re-enabled here. GameObject.Find sees only
            // active objects, so the path must exist and be active or GetComponent is called on
            // null.
            GameObject button = GameObject.Find("TheoryBG/Image/Container/" + (i + 1));

            if (hasDone == 0)
            {
                button.GetComponent<Button>().interactable = false;
            }
        }

    }

    public void askisisButtons()
    {
        for (int i = 1; i < 4; i++)
        {
            int hasDone = PlayerPrefs.GetInt("askisis" + i);
            // Same scheme for askisis1 to askisis3 and buttons 2 to 4; askisis4 and askisis5 are
            // seeded but not read here.
            GameObject button = GameObject.Find("AskisisBG/Image/Container/" + (i + 1));

            if (hasDone == 0)
            {
                button.GetComponent<Button>().interactable = false;
            }
        }
    }
}
