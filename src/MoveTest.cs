/*
 * While W or S is held, multiplies or divides the local scale by 1.1 each frame.
 */
using UnityEngine;

public class MoveTest : MonoBehaviour {

	void Update () {
        
        if (Input.GetKey(KeyCode.W))
        {
            transform.localScale *= 1.1f;
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.localScale /= 1.1f;
        }

	}
}
