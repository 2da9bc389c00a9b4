/*
 * Shows the 3D model for whichever AR reference image was tracked most recently, hiding all
 * others, and puts that image's name into resultText so Update can enable the submit button. Awake
 * builds hidden, 0.1-scaled copies of the prefabs keyed by name and finds the tracked image
 * manager that OnEnable subscribes to. ImageChanged sends added and still-tracked images to
 * UpdateImage, and hides the model and clears resultText when tracking is lost.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;

[RequireComponent(typeof(ARTrackedImageManager))]
public class ImageTracking : MonoBehaviour
{
    [SerializeField]
    private GameObject[] placeablePrefabs;

    private Dictionary<string, GameObject> spawnedPrefabs = new Dictionary<string, GameObject>();

    [SerializeField]
    private Canvas[] canvases;

    private Dictionary<string, Canvas> spawnedCanvas = new Dictionary<string, Canvas>();

    private ARTrackedImageManager trackedImageManager;

    [SerializeField]
    private TMP_Text text;
    [SerializeField]
    private Text resultText;

    int count;
    public Button submitBtn;
    

    private void Awake()
    {
        // Overrides the Inspector value with the first TMP_Text in the scene.
        text = FindObjectOfType<TMP_Text>();
        trackedImageManager = FindObjectOfType<ARTrackedImageManager>();

        foreach (GameObject i in placeablePrefabs)
        {
            GameObject newPrefab = Instantiate(i, Vector3.zero, Quaternion.identity);
            newPrefab.name = i.name;
            newPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // Prefab names must be unique and must match reference image names, since every lookup
            // below indexes this dictionary by reference image name and throws on a missing key.
            spawnedPrefabs.Add(i.name, newPrefab);
            spawnedPrefabs[i.name].SetActive(false);
        }

    }

    private void Update()
    {
        if(resultText.text == "")
        {
            submitBtn.interactable = false;
        }
        else
        {
            submitBtn.interactable = true;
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
        foreach (ARTrackedImage trackedImage in eventArgs.added)
        {
            UpdateImage(trackedImage);
        }
            

        foreach (ARTrackedImage trackedImage in eventArgs.updated)
        {
            if(trackedImage.trackingState == TrackingState.Tracking)
            {
                UpdateImage(trackedImage);
            }
            else
            {
                spawnedPrefabs[trackedImage.referenceImage.name].SetActive(false);
                // Clearing the result makes Update disable the submit button until an image is
                // tracked again.
                resultText.text = "";
            }
        }

        foreach (ARTrackedImage trackedImage in eventArgs.removed)
        {
            spawnedPrefabs[trackedImage.referenceImage.name].SetActive(false);
            // Removed images only hide their model; resultText is left as it was.
            text.SetText("removed");
        }
    }

    private void ChangeCanvas(ARTrackedImage trackedImage)
    {
        string name = trackedImage.referenceImage.name;

        spawnedCanvas[name].enabled = true;

        foreach (Canvas c in spawnedCanvas.Values)
        {
            if(c.name != name)
            {
                c.enabled = false;
            }
        }

    }

    private void UpdateImage(ARTrackedImage trackedImage)
    {
        string name = trackedImage.referenceImage.name;
        Vector3 position = trackedImage.transform.position;
        Quaternion rotation = trackedImage.transform.rotation;

        resultText.text = name;

        GameObject spawnedPrefab = spawnedPrefabs[name];
        if (!spawnedPrefab.activeSelf)
        {
            spawnedPrefab.transform.position = position;
            spawnedPrefab.transform.rotation = rotation;
            spawnedPrefab.SetActive(true);
        }
        else
        {
            spawnedPrefab.transform.position = position;
            spawnedPrefab.transform.rotation = rotation;
        }
        

        // Only one model stays active: every model whose name differs from the current image is
        // hidden.
        foreach (GameObject go in spawnedPrefabs.Values)
        {
            if (go.name != name)
            {
                go.SetActive(false);

                // Overwritten for each hidden model, so text ends as the image name joined to the
                // name of the last other model enumerated.
                text.SetText(name + go.name);
                
            }
        }

    }
}
