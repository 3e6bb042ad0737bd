/*
 * Groups a scalar with two Edge values, splitA and splitB, for mesh slicing.
 */
using UnityEngine;

public struct EdgeHit
{
	public float scalar;
	public Edge splitA;
	public Edge splitB;
}
