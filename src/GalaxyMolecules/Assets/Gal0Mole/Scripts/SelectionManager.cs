/*
 * Highlights the Selectable-tagged object under the crosshair and lets the user lock it in. While
 * nothing is locked, each Update first restores last frame's object, then raycasts from the
 * crosshair's screen position. On a hit with a Renderer it saves the object's material, applies
 * selectedMat, doubles its scale, enables the button and sets Sandbox.pause. onClickSelect freezes
 * the highlight and stores a key derived from the name in the static selection; onClickBack
 * releases the lock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR.ARFoundation;

public class SelectionManager : MonoBehaviour
{
    [SerializeField] private Material selectedMat;
    /// <summary>
    /// Overwritten at runtime with the highlighted object's own material so that material can be
    /// put back.
    /// </summary>
    [SerializeField] private Material defaultMat;
    [SerializeField] private string selectableTag = "Selectable";
    [SerializeField] private GameObject crosshair;
    private Transform selectionTrans;
    public Button selectButton;
    public Text title;
    public static string selection = "periodic1";
    bool isSelected;
    public ARSession session;
    // Start is called before the first frame update
    void Start()
    {
        session.Reset();
        selection = "periodic1";
        isSelected = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isSelected)
        {
            RaycastHit hit;
            
            // The undo runs before the new raycast, so an object still under the crosshair is
            // restored and then re-highlighted. Its scale of 2 is halved to 1 and doubled back to
            // 2. defaultMat is captured from the object's original material rather than from
            // selectedMat.
            if (selectionTrans != null)
            {
                var selectionRenderer = selectionTrans.GetComponent<Renderer>();
                selectionRenderer.material = defaultMat;
                selectionTrans.localScale = selectionTrans.localScale / 2;
                
                selectButton.interactable = false;
                title.text = "";    
                Sandbox.pause = false;
                selectionTrans = null;
            }
            if (Physics.Raycast(Camera.main.ScreenPointToRay(crosshair.transform.position), out hit))
            {
            
                // This local name shadows the static selection field; inside this block it is the
                // hit Transform.
                var selection = hit.transform;
                if (selection.CompareTag(selectableTag))
                {
                    var selectionRenderer = selection.GetComponent<Renderer>();
                    if (selectionRenderer != null)
                    {
                        
                        defaultMat = selectionRenderer.material;
                        selectionRenderer.material = selectedMat;
                        selection.localScale = selection.localScale * 2;
                        
                        selectButton.interactable = true;
                        Sandbox.pause = true;
                    }
                    selectionTrans = selection;
                    title.text = selection.name;
                }
            }
        
        }
    }

    public string translate(string input)
    {
        switch (input)
        {
            
            case "helium": return "helium";
            case "Υδρογόνο": return "chapter2.1";
            case "Άνθρακας": return "chapter2.2";
            case "Άζωτο": return "chapter2.3";
            case "Οξυγόνο": return "chapter2.4";
            case "Λίθιο": return "chapter4.1";
            case "Νάτριο": return "chapter4.2";
            case "Κάλιο": return "chapter4.3";
            case "Ρουβίδιο": return "chapter4.4";
            default: return null;
        }
    }
    public void onClickSelect()
    {
        crosshair.SetActive(false);
        Sandbox.pause = false;
        isSelected = true;
        // Names must match a case in translate exactly; any other name gives null.
        selection = translate(selectionTrans.name);
    }

    public void onClickBack()
    {
        crosshair.SetActive(true);
        isSelected = false;
        // Because isSelected is false again, the next Update restores the object still held in
        // selectionTrans.
        selection = "periodic1";
        
    }
    
    public void MenuLoad()
    {
        LoaderUtility.Deinitialize();
        session.Reset();
        // The -3 offset mirrors the +3 in Scene.sandboxLoad.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 3);
    }
}
