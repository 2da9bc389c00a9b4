/*
 * Drives an AR theory lesson. At startup it instantiates each placeable prefab once, hidden and
 * keyed by name. On each tracked-image event it moves the prefab for the current chapter and step
 * onto the detected image and hides the others. Theory.theoryChapter (1-based) picks the row of
 * titles, subtitles and step counts, and currentAugmentation (1-based) picks the step. The
 * next/previous handlers change the step, and the new prefab appears at the next image update.
 * Finish and exit shut down XR, reset the session and load the previous scene in the build order.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;
using UnityEngine.SceneManagement;
using System.Linq;
using TMPro;

//this function is for the augmented images - theory
[RequireComponent(typeof(ARTrackedImageManager))]
public class TheoryFunc : MonoBehaviour
{
    //amount  of augmentations
    int[] amount = new int[] { 4, 4, 4, 4, 4 };


    /// <summary>
    /// Indexed by theoryChapter-1, so the order here matches chapter numbers 1 to 5.
    /// </summary>
    string[] titles = new string[]{"Περιοδικός πίνακας",
                                   "Βασικά στοιχεία",
                                   "Βασικά μόρια",
                                   "Αλκαλιμέταλλα (Ομαδα 1)",
                                   "Μόρια με αλκαλιμέταλλα" };

    /// <summary>
    /// Each row is a chapter and each column a step, so every row must hold amount[row] entries.
    /// </summary>
    string[,] subtitles = new string[,] { {"Σημασία συμβόλων", "Περιοδικός πίνακας", "Κατηγορίες", "Ομάδες"},
                                         {"Υδρογόνο", "Άνθρακας", "Άζωτο", "Οξυγόνο"},
                                         {"Νερό", "Αμμωνία", "Διοξείδιο του άνθρακα", "Διοξείδιο του αζώτου"},
                                         {"Λίθιο", "Νάτριο", "Κάλιο", "Ρουβίδιο"},
                                         {"Νιτρίδιο του λιθίου", "Υδρίδιο του νατρίου", "Διοξείδιο του καλίου", "Υδρίδιο του ρουβιδίου"} };

    //selection of axilo must be equal to these names
    [SerializeField]
    GameObject[] placeablePrefabs;

    [SerializeField]
    GameObject[] enotita1;

    [SerializeField]
    GameObject[] enotita2;

    //collection of all augmentation (from prefabs): name-AR Object
    Dictionary<string, GameObject> spawnedPrefabs = new Dictionary<string, GameObject>();

    //collection of all canvas (descriptions)
    Dictionary<string, Canvas> spawnedCanvas = new Dictionary<string, Canvas>();

    //all tracked images
    ARTrackedImageManager trackedImageManager;

    //to show info for augmented image
    [SerializeField]
    TMP_Text text;

    Button btn;

    //int to show what augmentation we are viewing now
    int currentAugmentation = 1;

    //for ui
    public TMP_Text txt;
    public Button finish;
    public Button nextbtn;
    public Button prevbtn;
    public Text title;
    public Text subtitle;
    public ARSession session;

    /// <summary>
    /// Set to 0 or 1. It is cleared on each step change so the narration plays once per step.
    /// </summary>
    int hasPlayed = 0;


    //find managers and ui
    void Awake()
    {
        session.Reset();
        // For chapter 2 this gives "2. " plus titles[1]. A chapter outside 1..5 throws
        // IndexOutOfRangeException.
        title.text = Theory.theoryChapter.ToString() + ". " + titles[Theory.theoryChapter-1];

        // All three buttons start disabled, and next is enabled only when an image is first added.
        finish.interactable = false;
        nextbtn.interactable = false;
        prevbtn.interactable = false;

        // Replaces any inspector value with the first TMP_Text found in the scene.
        text = FindObjectOfType<TMP_Text>();
        trackedImageManager = FindObjectOfType<ARTrackedImageManager>();

        btn = FindObjectOfType<Button>();

        foreach (GameObject prefab in placeablePrefabs)
        {
            GameObject spawnedPrefab = Instantiate(prefab, Vector3.zero, Quaternion.identity);
            spawnedPrefab.name = prefab.name;
            spawnedPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);


            
            // Dictionary.Add throws on duplicate prefab names. UpdateImage looks prefabs up as
            // "chapterN.M", so each prefab name must follow that pattern.
            spawnedPrefabs.Add(prefab.name, spawnedPrefab);
            spawnedPrefabs[prefab.name].SetActive(false);

        }
    }

    //detect image
    void OnEnable()
    {
        trackedImageManager.trackedImagesChanged += ImageChanged;
    }
    void OnDisable()
    {
        trackedImageManager.trackedImagesChanged -= ImageChanged;
    }

    //updates images that are detected
    void ImageChanged(ARTrackedImagesChangedEventArgs eventArgs)
    {
        //new image
        foreach (ARTrackedImage trackedImage in eventArgs.added)
        {
            UpdateImage(trackedImage);
            nextbtn.interactable = true;
        }
        //update or tracking?
        foreach (ARTrackedImage trackedImage in eventArgs.updated)
        {
            if (trackedImage.trackingState == TrackingState.Tracking)
            {
                UpdateImage(trackedImage);

            }
            else
            {
                UpdateImage(trackedImage);

            }
        }
        foreach (ARTrackedImage trackedImage in eventArgs.removed)
        {
            // Hides the current step's prefab whichever image was removed.
            spawnedPrefabs["chapter" + Theory.theoryChapter.ToString() + "." + currentAugmentation.ToString()].SetActive(false);
            text.SetText("removed", true);
        }
    }

    void ChangeCanvas(ARTrackedImage trackedImage)
    {
        string name = trackedImage.referenceImage.name;
        spawnedCanvas[name].enabled = true;

        foreach (Canvas canvas in spawnedCanvas.Values)
        {
            if (canvas.name != name)
            {
                canvas.enabled = false;
            }
        }
    }

    void UpdateImage(ARTrackedImage trackedImage)
    {
        // Chapter 3, step 2 gives "chapter3.2". A missing key throws KeyNotFoundException.
        string name = "chapter"+ Theory.theoryChapter.ToString() + "." + currentAugmentation.ToString();

        //size of augmked and new image must be equal
        //transform of detected marker
        Vector3 position = trackedImage.transform.position;
        Quaternion rotation = trackedImage.transform.rotation;


        //titlos
        subtitle.text = Theory.theoryChapter.ToString() + "." + currentAugmentation.ToString() + " " +
                        subtitles[Theory.theoryChapter-1,currentAugmentation-1];

        //kraba pou tha vazoume
        GameObject prefab = spawnedPrefabs[name];


        prefab.transform.position = position;
        prefab.transform.rotation = rotation;

        prefab.SetActive(true);

        // Chapter 1 never plays audio. The empty catch also swallows the NullReferenceException
        // thrown when the prefab has no child AudioSource.
        if (Theory.theoryChapter != 1 && hasPlayed == 0)
        {
            try
            {
                prefab.GetComponentInChildren<AudioSource>().Play();
            }
            catch { };

            hasPlayed = 1;
        }

        // Only the prefab for the current step stays active.
        foreach (GameObject go in spawnedPrefabs.Values)
        {
            if (go.name != name)
            {
                go.SetActive(false);
            }
        }
    }

    //onclick event
    public void next()
    {
        hasPlayed = 0;

        // With amount 4, calling next at step 3 moves to step 4. The check below then enables
        // finish and disables next.
        if (currentAugmentation < amount[Theory.theoryChapter-1])
        {
            currentAugmentation++;
            prevbtn.interactable = true;
        }

        if (currentAugmentation==amount[Theory.theoryChapter - 1])
        {
            finish.interactable = true;
            nextbtn.interactable = false;
        }
    }

    public void previous()
    {
        hasPlayed = 0;

        // Step 1 is the floor, so repeated presses stay at 1 and keep prev disabled.
        if (currentAugmentation > 1)
        {
            currentAugmentation--;
            nextbtn.interactable = true;
        }

        if (currentAugmentation == 1)
        {
            prevbtn.interactable = false;
        }
    }

    /// <summary>
    /// PlayerPrefs key "theory"+chapter is set to 1 to mark completion. Like exit, it deinitializes
    /// XR and resets the session before loading the scene one build index earlier.
    /// </summary>
    public void MenuLoadFinish()
    {
        LoaderUtility.Deinitialize();
        session.Reset();

        //store theory chapter info as completed -> update button in mainmenu script
        PlayerPrefs.SetInt("theory" + Theory.theoryChapter.ToString(), 1);

        //go to theory menu
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void MenuLoadExit()
    {
        LoaderUtility.Deinitialize();
        session.Reset();

        //go to theory menu
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

}
