/*
 * Holds the selected ball and cue, and caches the colliders and components other scripts use to
 * aim and shoot. Awake sets the static instance and clears the cache; SetSelectedBallinit fills it
 * once a ball is picked, and isBallMoving reads the rigidbody it stores.
 */
using UnityEngine;
public class PlayerController : MonoBehaviour
{
	public static PlayerController instance;
	
	public BallManager SelectedBall;
	public Camera mcamera;
	
	public GameObject cue;
	[HideInInspector]
	public Vector3 PreCuePointPos;
	[HideInInspector]
	public Vector3 PreCenterCuePos;
	public Transform cueEnd;
	[HideInInspector]
	public Collider wc;

	[HideInInspector]
	public Collider s_zone_coll;
	[HideInInspector]
	public MoveCamera mc;
	[HideInInspector]
	public BallStrike ball_Strike;
	[HideInInspector]
	public GameObject S_Zone_Point;
	
	
	GameObject S_Zone;
	Rigidbody rb;
	
	
	void Awake(){
		if(instance == null){
			instance = this;
		}
		initiallizeVariable();
	}
	
	void initiallizeVariable(){
		SelectedBall.m_instance = null ;   
		S_Zone=null;
		wc = null;
		rb = null;
		//피봇 플랜 이전의 위치
		PreCuePointPos = Vector3.zero;
		//캐논대가 센터볼을 바라볼때 큐대의 위치
		PreCenterCuePos = Vector3.zero;
		ball_Strike = GetComponent<BallStrike> ();
		mc = GetComponent<MoveCamera> ();
	}
	
	public bool isBallMoving(){
		
		// The ball counts as moving until its rigidbody falls asleep, which Unity does after the
		// body stays nearly still for a short time.
		if(!rb.IsSleeping())
		{       // 계속 움직이는 중
			return true;
		}
		return false;
	}
	
	public void SetSelectedBallinit(){
		rb = SelectedBall.m_instance.GetComponent<Rigidbody> ();
		S_Zone_Point = UIManager.instance.Strike_Point;
		S_Zone = UIManager.instance.Strike_Zone;
		s_zone_coll = S_Zone.GetComponent<Collider> ();
		wc = SelectedBall.m_instance.GetComponent<Collider> ();
	}
	public void GetColliderBall(){
		// Each call adds another component; GameManager calls it once per match.
		SelectedBall.m_instance.AddComponent<ColliderDetection> ();
		
	}
	
}
