using UnityEngine;

public class LookAtTargetController : MonoBehaviour {

	public Transform Target;
	public bool smooth = true;
	public float damping = 6.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	
	void LateUpdate () {
		// With no target set, the rotation stays as it is.
		if (Target != null)
		{
			if (smooth)
			{
				// Look at and dampen the rotation
				var rotation = Quaternion.LookRotation(Target.position - transform.position);
				// Each frame covers deltaTime*damping of the remaining turn. At 60 fps with
				// damping 6 that is 0.1; at 1 or more it snaps.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(Target);
			}
		}

	}
}
