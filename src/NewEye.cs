/*
 * Declares a public InstEye method with an empty body.
 */
using UnityEngine;

public class NewEye : MonoBehaviour
{
    public void InstEye()
    {
    }
}
