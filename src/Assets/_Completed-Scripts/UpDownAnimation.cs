/*
 * Bobs the object vertically each frame, sampling myCurve at Time.time modulo myCurve.length,
 * raised 3 local units.
 */
using UnityEngine;

public class UpDownAnimation : MonoBehaviour
{

    public AnimationCurve myCurve;
    void Update()
    {
        transform.localPosition = new Vector3(transform.localPosition.x,
                                              myCurve.Evaluate(Time.time % myCurve.length)+3,
                                              transform.localPosition.z);
    }
}
