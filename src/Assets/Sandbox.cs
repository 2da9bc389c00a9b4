using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;

[RequireComponent(typeof(ARTrackedImageManager))]
public class Sandbox : MonoBehaviour
{
    // Serialize allows the variable to show on the interface
    [SerializeField]

    // placeable prefabs are the 3D models or animations we will use with the AR
    private GameObject[] placeablePrefabs;
    [SerializeField]
    private Dictionary<string, GameObject> spawnedPrefabs = new Dictionary<string, GameObject>();

    // The tracked image manager is what the device looks for
    private ARTrackedImageManager trackedImageManager;
    int currentAugmentation = 1;

    [SerializeField]
    private TMP_Text text;
    private Button btn;
    public TMP_Text txt;
    public Button finish;
    public Button nextbtn;
    public Button prevbtn;
    public Text title;
    public Text subtitle;
    public ARSession session;

    /// <summary>
    /// This is static, so it is shared by every instance and survives scene loads. While it is
    /// true, tracking updates neither move nor show models.
    /// </summary>
    public static bool pause;
    private int hasPlayed;

    private void Awake()
    {
        // Get components of device
        text = FindObjectOfType<TMP_Text>();
        trackedImageManager = FindObjectOfType<ARTrackedImageManager>();
        // This takes the first Button found in the scene.
        btn = FindObjectOfType<Button>();

        // Instatiate the animations and make them inactive
        foreach (GameObject i in placeablePrefabs)
        {
            GameObject newPrefab = Instantiate(i, Vector3.zero, Quaternion.identity);
            newPrefab.name = i.name;
            newPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            spawnedPrefabs.Add(i.name, newPrefab);
            spawnedPrefabs[i.name].SetActive(false);
        }
    }

    private void OnEnable()
    {
        trackedImageManager.trackedImagesChanged += ImageChanged;
    }

    private void OnDisable()
    {
        trackedImageManager.trackedImagesChanged -= ImageChanged;
    }

    private void ImageChanged(ARTrackedImagesChangedEventArgs eventArgs)
    {
        // for every image change, update image
        foreach (ARTrackedImage trackedImage in eventArgs.added)
        {
            UpdateImage(trackedImage);
        }

        foreach (ARTrackedImage trackedImage in eventArgs.updated)
        {
            if (trackedImage.trackingState == TrackingState.Tracking)
            {
                UpdateImage(trackedImage);
            }
            else
            {
                // Both branches update, so the model stays visible even when tracking is lost.
                UpdateImage(trackedImage);
            }
        }

        // removed images: make animations inactive and print message
        foreach (ARTrackedImage trackedImage in eventArgs.removed)
        {
            // Removal hides the currently selected model, whichever image was removed.
            spawnedPrefabs[SelectionManager.selection].SetActive(false);
            text.SetText("removed");
        }
    }

    private void UpdateImage(ARTrackedImage trackedImage)
    {
        // Place the selected animation on the tracked image
        if (!pause)
        {
            // The model comes from SelectionManager.selection, not from the image. Any tracked
            // image shows the selected model, and the selection must match a prefab name.
            string name = SelectionManager.selection;
            
            Vector3 position = trackedImage.transform.position;
            Quaternion rotation = trackedImage.transform.rotation;
            GameObject spawnedPrefab = spawnedPrefabs[name];
            spawnedPrefab.transform.position = position;
            spawnedPrefab.transform.rotation = rotation;
            spawnedPrefab.SetActive(true);

            // Every prefab except "periodic1" needs an AudioSource in its children. The isPlaying
            // check stops repeated updates from restarting it.
            if (name != "periodic1")
            {
                if (!spawnedPrefab.GetComponentInChildren<AudioSource>().isPlaying)
                {
                    spawnedPrefab.GetComponentInChildren<AudioSource>().Play();
                }
            }
            
            // Make every other animation inactive
            foreach (GameObject go in spawnedPrefabs.Values)
            {
                // Only the selected model stays active.
                if (go.name != name)
                {
                    go.SetActive(false);
                }
            }
        }
        
    }

    // Exit AR session on close
    public void MenuLoadExit()
    {
        // The session is reset before leaving. The target scene is three build indexes back, so
        // this depends on build order.
        session.Reset();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 3);
    }
}
