using UnityEngine;

public class t : MonoBehaviour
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
