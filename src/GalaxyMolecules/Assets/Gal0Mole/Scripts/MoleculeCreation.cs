/*
 * Reacts to physics trigger contacts between element planes. The name of the plane field and the
 * name of the touching collider together pick a known pair. Entering that pair hides the default
 * augmentation, swaps the plane's material and writes a molecule key into the shared static
 * currentMolecule. For each pair, only the instance on one side (a hydrogen, oxygen or nitrogen
 * plane) shows one of augmentation2 to augmentation5, and OnTriggerStay keeps it at the midpoint
 * of the two planes. OnTriggerExit undoes the same pair, and names not listed in a branch are
 * ignored by all three callbacks.
 */
using UnityEngine;

public class MoleculeCreation : MonoBehaviour
{
    /// <summary>
    /// Model shown while no pair is in contact. Start leaves it as the scene set it. Every
    /// recognized enter hides it, and every recognized exit shows it again.
    /// </summary>
    [SerializeField] public GameObject defAugmentation;
    /// <summary>
    /// Pair models, all hidden by Start. Which pair a slot serves depends on the plane this
    /// instance holds. For example, augmentation2 is used for "h2o" on a hydrogen plane, for "co2"
    /// on an oxygen plane and for "li3n" on a nitrogen plane.
    /// </summary>
    [SerializeField] public GameObject augmentation2;
    [SerializeField] public GameObject augmentation3;
    [SerializeField] public GameObject augmentation4;
    [SerializeField] public GameObject augmentation5;
    /// <summary>
    /// Put back on the plane by every recognized exit. The enter branches pick mat2 to mat5 per
    /// pair, and each instance has its own assignments, so what a slot looks like depends on the
    /// plane.
    /// </summary>
    [SerializeField] public Material defMat;
    [SerializeField] public Material mat2;
    [SerializeField] public Material mat3;
    [SerializeField] public Material mat4;
    [SerializeField] public Material mat5;
    /// <summary>
    /// This object's name, not the name of the GameObject holding the script, picks the branch in
    /// all three callbacks. Its Renderer receives the material swaps, and its position is one end
    /// of the midpoint.
    /// </summary>
    [SerializeField] public GameObject plane;
    
    /// <summary>
    /// Static, so all instances write one value and the last callback to run wins. Both sides of a
    /// pair write the same key on enter, so their order does not change the result. Any recognized
    /// exit on either side resets the key to an empty string.
    /// </summary>
    public static string currentMolecule;
    // Start is called before the first frame update
    void Start()
    {
        // Only the pair models are hidden here; they appear only through OnTriggerEnter.
        augmentation2.SetActive(false);
        augmentation3.SetActive(false);
        augmentation4.SetActive(false);
        augmentation5.SetActive(false);
    }

    /// <summary>
    /// Unity calls this once when an overlap begins, so these actions are not repeated while
    /// contact lasts. The outer test is on plane.name and the inner test is on the other collider's
    /// name. On an owning side, the partner decides both the augmentation slot and the material.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // A hydrogen plane owns the model for every partner it accepts, using slots 2 to 5 in the
        // order oxygen, nitrogen, sodium, rubidium.
        if (plane.name == "hydrogenPlane")
        {
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(false);
                augmentation2.SetActive(true);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "h2o";
                // Places the model halfway between the two planes' positions. With t = 0.5,
                // positions (0,0,0) and (2,0,4) give (1,0,2). Doing this here places the model at
                // once instead of waiting for a stay callback.
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
            else if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(false);
                augmentation3.SetActive(true);
                plane.GetComponent<Renderer>().material = mat3;
                currentMolecule = "nh3";
                augmentation3.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
            else if (other.name == "sodiumPlane")
            {
                defAugmentation.SetActive(false);
                augmentation4.SetActive(true);
                plane.GetComponent<Renderer>().material = mat4;
                currentMolecule = "nah";
                augmentation4.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
            else if (other.name == "rubidiumPlane")
            {
                defAugmentation.SetActive(false);
                augmentation5.SetActive(true);
                plane.GetComponent<Renderer>().material = mat5;
                currentMolecule = "rbh";
                augmentation5.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
        }
        else if (plane.name == "oxygenPlane")
        {
            // The hydrogen-plane instance shows and moves the model for this contact. This side
            // only swaps to mat2 and writes the same key as the hydrogen side.
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "h2o";
            }
            else if (other.name == "carbonPlane")
            {
                // On an oxygen plane the slots shift: augmentation2 serves carbon, 3 serves
                // nitrogen and 4 serves potassium, with mat3, mat4 and mat5 respectively.
                defAugmentation.SetActive(false);
                augmentation2.SetActive(true);
                plane.GetComponent<Renderer>().material = mat3;
                currentMolecule = "co2";
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
            else if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(false);
                augmentation3.SetActive(true);
                plane.GetComponent<Renderer>().material = mat4;
                currentMolecule = "no2";
                augmentation3.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
            else if (other.name == "potassiumPlane")
            {
                defAugmentation.SetActive(false);
                augmentation4.SetActive(true);
                plane.GetComponent<Renderer>().material = mat5;
                currentMolecule = "ko2";
                augmentation4.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
        }
        else if (plane.name == "carbonPlane")
        {
            // Carbon only pairs with oxygen, and the oxygen-plane instance handles that pair's
            // model.
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "co2";
            }
        }
        else if (plane.name == "nitrogenPlane")
        {
            // Nitrogen is the partner side for hydrogen and oxygen but the owning side for
            // lithium. Only the lithium branch touches an augmentation here.
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat3;
                currentMolecule = "nh3";
            }
            else if(other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "no2";
            }
            else if (other.name == "lithiumPlane")
            {
                defAugmentation.SetActive(false);
                augmentation2.SetActive(true);
                plane.GetComponent<Renderer>().material = mat4;
                currentMolecule = "li3n";
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            }
        }
        else if (plane.name == "sodiumPlane")
        {
            // Sodium, rubidium, lithium and potassium planes are always the partner side. They
            // swap to mat2 and set the key, and the plane they touch handles the model.
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "nah";
            }
        }
        else if (plane.name == "rubidiumPlane")
        {
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "rbh";
            }
        }
        else if (plane.name == "lithiumPlane")
        {
            if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "li3n";
            }
        }
        else if (plane.name == "potassiumPlane")
        {
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(false);
                plane.GetComponent<Renderer>().material = mat2;
                currentMolecule = "ko2";
            }
        }
    }

    /// <summary>
    /// Runs on each physics step while the overlap lasts, re-centring the active pair model so it
    /// follows both planes as they move. Only owning-side pairs appear here, because partner sides
    /// have no model to move.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (plane.name == "hydrogenPlane")
        {
            // Uses the same slots as OnTriggerEnter for each partner; a different slot here would
            // move a hidden model.
            if (other.name == "oxygenPlane")
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            else if (other.name == "nitrogenPlane")
                augmentation3.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            else if (other.name == "sodiumPlane")
                augmentation4.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            else if (other.name == "rubidiumPlane")
                augmentation5.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
        }
        else if (plane.name == "oxygenPlane")
        {
            if (other.name == "carbonPlane")
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            else if (other.name == "nitrogenPlane")
                augmentation3.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
            else if (other.name == "potassiumPlane")
                augmentation4.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
        }
        else if (plane.name == "nitrogenPlane")
        {
            if (other.name == "lithiumPlane")
                augmentation2.transform.position = Vector3.Lerp(plane.transform.position, other.transform.position, 0.5f);
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter pair for pair. The side that showed a model hides that same slot.
    /// Every recognized exit shows defAugmentation, restores defMat and clears currentMolecule.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (plane.name == "hydrogenPlane")
        {
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(true);
                augmentation2.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(true);
                augmentation3.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "sodiumPlane")
            {
                defAugmentation.SetActive(true);
                augmentation4.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "rubidiumPlane")
            {
                defAugmentation.SetActive(true);
                augmentation5.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "oxygenPlane")
        {
            // Partner-side exits hide no model, matching the enter branches where none was shown.
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "carbonPlane")
            {
                defAugmentation.SetActive(true);
                augmentation2.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(true);
                augmentation3.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "potassiumPlane")
            {
                defAugmentation.SetActive(true);
                augmentation4.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "carbonPlane")
        {
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "nitrogenPlane")
        {
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
            else if (other.name == "lithiumPlane")
            {
                defAugmentation.SetActive(true);
                augmentation2.SetActive(false);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "lithiumPlane")
        {
            if (other.name == "nitrogenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "sodiumPlane")
        {
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "potassiumPlane")
        {
            if (other.name == "oxygenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
        else if (plane.name == "rubidiumPlane")
        {
            if (other.name == "hydrogenPlane")
            {
                defAugmentation.SetActive(true);
                plane.GetComponent<Renderer>().material = defMat;
                currentMolecule = "";
            }
        }
    }
}
