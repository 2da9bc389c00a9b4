/*
 * Places a pre-built 3D model on each tracked AR reference image, and lets the submit button be
 * pressed only while resultText holds text. Awake builds a hidden model per prefab, keyed by name,
 * and finds the tracked image manager that OnEnable then subscribes to; Unity runs Awake first, so
 * the manager is set in time. Tracked images flow through ImageChanged to UpdateImage, which also
 * copies MoleculeCreation.currentMolecule into resultText for Update to poll.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;

[RequireComponent(typeof(ARTrackedImageManager))]

// Exercise 2 is for each molecule AR
public class Askisis2 : MonoBehaviour
{
    [SerializeField]

    private GameObject[] placeablePrefabs;

    private Dictionary<string, GameObject> spawnedPrefabs = new Dictionary<string, GameObject>();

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
        // Replaces any value set in the Inspector with the first TMP_Text found in the loaded
        // scene.
        text = FindObjectOfType<TMP_Text>();
        trackedImageManager = FindObjectOfType<ARTrackedImageManager>();

        // Instantiates animations and makes them inactive initially    
        foreach (GameObject i in placeablePrefabs)
        {
            GameObject newPrefab = Instantiate(i, Vector3.zero, Quaternion.identity);
            newPrefab.name = i.name;
            newPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // Keys are prefab names, so two prefabs with the same name make Add throw; reference
            // image names must match these keys for the lookups below.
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

    // On image change, update accordingly
    private void ImageChanged(ARTrackedImagesChangedEventArgs eventArgs)
    {
        foreach (ARTrackedImage trackedImage in eventArgs.added)
            UpdateImage(trackedImage);

        foreach (ARTrackedImage trackedImage in eventArgs.updated)
        {
            if(trackedImage.trackingState == TrackingState.Tracking)
            {
                UpdateImage(trackedImage);
            }
            else
            {
                // When an updated image is no longer in the Tracking state its model is hidden,
                // and the next Tracking update shows it again through UpdateImage.
                spawnedPrefabs[trackedImage.referenceImage.name].SetActive(false);
            }
        }
            
        foreach (ARTrackedImage trackedImage in eventArgs.removed)
        {
            spawnedPrefabs[trackedImage.referenceImage.name].SetActive(false);
            text.SetText("removed");
        }
    }

    private void Update()
    {
        if (resultText.text == "")
        {
            submitBtn.interactable = false;
        }
        else
        {
            submitBtn.interactable = true;
        }
    }

    private void UpdateImage(ARTrackedImage trackedImage)
    {
        string name = trackedImage.referenceImage.name;
        Vector3 position = trackedImage.transform.position;
        Quaternion rotation = trackedImage.transform.rotation;

        // An empty currentMolecule leaves resultText empty, which keeps the submit button disabled
        // on the next Update.
        resultText.text = MoleculeCreation.currentMolecule;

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
    }
}
