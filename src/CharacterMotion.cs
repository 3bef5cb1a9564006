/*
 * Each frame, turns the character to face the horizontal input's direction and passes the input's
 * magnitude to the animator as "Forward".
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour {

	private Animator animator;

	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		float motion = Input.GetAxis("Horizontal");
		Vector3 localRotation = transform.localEulerAngles;

		// Zero input matches neither branch, so the current facing is kept.
		if(motion < 0)
		{
			localRotation.y = 180f;
		}
		else if(motion > 0)
		{
			localRotation.y = 0;
		}

		transform.localRotation = Quaternion.Euler(localRotation);
		animator.SetFloat("Forward", Mathf.Abs(motion));
	}
}
