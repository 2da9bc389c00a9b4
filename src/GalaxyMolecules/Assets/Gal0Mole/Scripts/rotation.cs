using UnityEngine;

public class rotation : MonoBehaviour
{
    [SerializeField] public Transform center;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
           // Turns 20 degrees per second about Y, independent of frame rate.
           transform.Rotate(new Vector3(0, 20, 0) 
                            * Time.deltaTime);
    }
}
