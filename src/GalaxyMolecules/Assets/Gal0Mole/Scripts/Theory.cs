/*
 * Stores a clicked button's name, parsed as an integer, in a shared static; a non-numeric name
 * sets 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Theory : MonoBehaviour
{
    public static int theoryChapter;
    public void getButtonNumber(Button btn)
    {
        int.TryParse(btn.name, out theoryChapter);
        Debug.Log(theoryChapter);
    }
}
