using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints the image green for theory chapter 1 and red otherwise. An alpha of 100 of 255 gives it
/// about 39% opacity.
/// </summary>
public class Testscript : MonoBehaviour
{
    public Image image;
    // Start is called before the first frame update
    void Start()
    {
        if (Theory.theoryChapter == 1)
        {
            image.color = new Color32(0, 255, 0, 100);
        }
        else
        {
            image.color = new Color32(255, 0, 0, 100);
        }
    }
}
