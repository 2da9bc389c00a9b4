using UnityEngine;

public class PopUpAnimation : MonoBehaviour
{
    public GameObject cube;

    // Animation pops cube up
    void Start()
    {
        // The cube needs an Animation component with a default clip, or this throws or plays
        // nothing.
        cube.GetComponent<Animation>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
