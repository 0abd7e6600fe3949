/*
 * Orbits the main camera around the selected ball and trails the ball while it rolls. RotateCamera
 * turns by rotateSpeed times moveHorizontal degrees about the ball center and stores center minus
 * camera position in offset; FollowBall then puts the camera at center minus offset and hides the
 * cue.
 */
using UnityEngine;
public class MoveCamera : MonoBehaviour {

	public GameObject mcamera;
	[HideInInspector]
	public float moveHorizontal;
	[HideInInspector]
	public Vector3 prePos;
	[HideInInspector]
	public Vector3 LastPos;
	public Vector3 offset;
	public float rotateSpeed = 0.25f;



	void Start(){
		offset = new Vector3 (0, -0.35f, 1.6f);
        prePos = Vector3.zero;
		LastPos = Vector3.zero;

	}

	public void RotateCamera(){
     
        if (prePos != Vector3.zero) {
			prePos = mcamera.transform.position;
		}
		// The angle is negated, so the left arrow's moveHorizontal of -1 gives a positive turn.
		mcamera.transform.RotateAround (PlayerController.instance.wc.bounds.center, Vector3.up, -(rotateSpeed * moveHorizontal));

		if (mcamera.transform.position != prePos) {
			LastPos = mcamera.transform.position;
			offset = PlayerController.instance.wc.bounds.center - LastPos;
		} else {
			offset = PlayerController.instance.wc.bounds.center - prePos;
		}
	}

	public void FollowBall(){
		if (PlayerController.instance.isBallMoving () || GameManager.instance.stt ==State.move) {
			mcamera.transform.position = PlayerController.instance.wc.bounds.center - offset;
			PlayerController.instance.cue.SetActive (false);
		} 

	}

}
