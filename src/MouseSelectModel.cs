/*
 * Attaches an Update method whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseSelectModel : MonoBehaviour
{
    void Update()
    {
    }
}
