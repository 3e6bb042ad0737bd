/*
 * Declares empty Start and Update callbacks, so attaching it changes no behaviour.
 */
using UnityEngine;

public class MainButFunction : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
