/*
 * Places, spawns and tags the four balls. RandomposBall moves each spawn point, Spawn instantiates
 * prefabs there, and AddTag names index 0 to 3 as two reds, white and yellow, the tags
 * ColliderDetection and GameManager test.
 */
using UnityEngine;
using System;


[System.Serializable]
public class BallManager
{
	public Transform m_SpawnPoint;
	public GameObject m_BallPrefab;
	
	
	public GameObject m_instance;

}

public class SpawnBall : MonoBehaviour {
	public BallManager[] Balls;
	public void RandomposBall(){
		
		for (int i = 0; i < Balls.Length; i++) {

			// Local x and z are drawn independently within GameManager.bound; the height stays at
			// 1.82.
			Balls [i].m_SpawnPoint.localPosition = new Vector3 (UnityEngine.Random.Range (GameManager.instance.bound.xMin, GameManager.instance.bound.xMax), 1.82f, UnityEngine.Random.Range (GameManager.instance.bound.zMin, GameManager.instance.bound.zMax));

		}
			
	}

	public void Spawn()
	{
		for (int i = 0; i < Balls.Length; i++){

			// An entry without a prefab keeps whatever m_instance it had.
			if (Balls [i].m_BallPrefab != null) {
				Balls [i].m_instance = Instantiate (Balls [i].m_BallPrefab, Balls[i].m_SpawnPoint.position, Balls[i].m_SpawnPoint.rotation) as GameObject;

			}
		}
	}
	public void  AddTag(){
		Balls [0].m_instance.gameObject.tag = "RedBall1";
		Balls [1].m_instance.gameObject.tag = "RedBall2";
		Balls [2].m_instance.gameObject.tag = "WhiteBall";
		Balls [3].m_instance.gameObject.tag = "YellowBall";
	}
}
