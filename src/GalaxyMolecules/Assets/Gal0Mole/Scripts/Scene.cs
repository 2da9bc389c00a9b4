/*
 * Menu actions that initialize the XR loader on start and load other scenes at offsets of +1 to +4
 * from the active build index. Those scenes must keep that build order, and the quiz and selection
 * scenes step back by matching offsets. One action opens an external download page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.ARFoundation;

public class Scene : MonoBehaviour
{
        public void  Start()
        {
            LoaderUtility.Initialize();
        }
        public void playGame()
        {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        public void askisisLoad()
        {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }
        public void askis2isLoad()
        {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 4);
        }
        /// <summary>
        /// Static, so it can be called without a Scene instance.
        /// </summary>
        public static void sandboxLoad()
        {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 3);
        }

        public void downloadFile()
        {
                Application.OpenURL("https://downloads.example/shared/marker-cards");
        }
}
