using UnityEngine;
using UnityEngine.UI;

// we use this for the orbital askisi so we know which exercise is used
public class AskisisChapter : MonoBehaviour
{
    public static int askisiChapter;

    public void getButtonNumber(Button btn)
    {
        // The button name must be an integer. Any other name makes TryParse store 0.
        int.TryParse(btn.name, out askisiChapter);
        Debug.Log(askisiChapter);
    }
}
