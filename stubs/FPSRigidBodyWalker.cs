// Stand-in for the player controller of an outside first-person kit: only the fields that
// Fallschirm reads and writes. Its physics is not rebuilt: the example and the tests set
// grounded and fallingDistance as the physics would.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public bool grounded;
	public float fallingDistance;
	public float fallDamageMultiplier = 1;
}
