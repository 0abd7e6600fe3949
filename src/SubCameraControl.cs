/*
 * Each frame, orbits the sub camera around pivot by SroateteSpeed times moveHorizontal degrees,
 * both of which UIManager sets.
 */
using UnityEngine;

public class SubCameraControl : MonoBehaviour {
	public static SubCameraControl instance;
	public Camera SubCamera;
	public Transform pivot;
    public float moveHorizontal;
    public float SroateteSpeed = 3f;
    private void Awake()
    {
        if(instance==null)
        {
            instance = this;
        }
    }
    void Update () {

        Vector3 pivotPosition = pivot.position;
        SubCamera.transform.RotateAround(pivotPosition, Vector3.up, SroateteSpeed * moveHorizontal);
	}
}
