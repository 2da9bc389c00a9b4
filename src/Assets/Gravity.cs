/*
 * Spawns a nucleus of random protons and neutrons and a ring of electrons, then in FixedUpdate
 * pulls each other Gravity component's Rigidbody toward this one with an inverse-square force;
 * updateOff stops that after five seconds and makes those bodies kinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gravity : MonoBehaviour
{
    public Rigidbody rb;
    public Transform prefabTransform, gravityTransform;

    private bool updateOn = true;
    public int numObjects = 10, protons;
    public GameObject proton, neutron, electron;
    private float radius = 10;
    private void Awake()
    {
        StartCoroutine(updateOff());
        gravityTransform.localPosition = Vector3.zero;
        for (int i = 0; i<protons; i++)
        {
            // Each pass spawns one proton and one neutron at a random point within 5 units of the
            // world origin.
            GameObject gameObjectP = Instantiate(proton, Random.insideUnitSphere * 5, Quaternion.identity);
            gameObjectP.name = "proton" + i;
            gameObjectP.transform.localPosition = gameObjectP.transform.position;
            GameObject gameObjectN = Instantiate(neutron, Random.insideUnitSphere * 5, Quaternion.identity);
            gameObjectN.name = "neutron" + i;
            gameObjectN.transform.localPosition = gameObjectN.transform.position;
        }
        for (int i = 0; i < numObjects; i++)
        {
            // Electrons are spaced evenly on a circle of radius 10 in the XZ plane; with
            // numObjects = 10 the step is 36 degrees and electron0 sits at (10, 0, 0).
            float angle = i * Mathf.PI * 2 / numObjects;
            Vector3 position = new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
            GameObject gameObject = Instantiate(electron, position, Quaternion.identity);
            gameObject.name = "electron" + i;
        }
    }

    private void FixedUpdate()
    {
        if (updateOn)
        {
            foreach (Gravity rb in FindObjectsOfType<Gravity>())
            {
                if (rb != this)
                {
                    atract(rb);
                }
            }
        }
        
    }
    IEnumerator updateOff()
    {
        yield return new WaitForSeconds(5f);
        updateOn = false;
        foreach (Gravity rb in FindObjectsOfType<Gravity>())
        {
            if (rb != this)
            {
                rb.rb.isKinematic = true;
            }
        }
    }
    void atract(Gravity objectToAtract)
    {
        Rigidbody rbToAtract = objectToAtract.rb;
        Vector3  direction = rb.position - rbToAtract.position;
        float distance = direction.magnitude;

        // Masses multiplied over squared distance with no gravitational constant: masses 1 and 2
        // at distance 2 give a force of 0.5, pushing the other body toward this one.
        float forceMagnitute = rb.mass * rbToAtract.mass / Mathf.Pow(distance, 2);

        Vector3 gravityForce = direction.normalized * forceMagnitute;

        rbToAtract.AddForce(gravityForce);
    }
}
