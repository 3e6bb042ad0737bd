/*
 * Logs the object's local position, euler angles and scale once, at start.
 */
using UnityEngine;

public class PrintTransform : MonoBehaviour
{
    void Start()
    {
        print(transform.localPosition);
        print(transform.localEulerAngles);
        print(transform.localScale);
    }

    void Update()
    {
    }
}
