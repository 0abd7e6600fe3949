/*
 * Runs a match from one coroutine loop that ticks once per frame. Start loads the stored best
 * score, fills the labels and starts GameLoop, which shows the sub camera for a delay and then
 * runs RoundPlaying. That loop waits for a ball to be picked, wires PlayerController to it once,
 * and moves stt through start, move and pause as the ball is aimed, rolls and stops. Each stop may
 * cost a life, advances the round and resets the ColliderDetection flags. When UIManager clears
 * Game_Start, the loop shows the game over panel and saves a higher best score.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Boundary
{

	/// <summary>
	/// SpawnBall draws each random local x from xMin to xMax and z from zMin to zMax.
	/// </summary>
	public float xMin, xMax, zMin, zMax;
}
/// <summary>
/// Round state: start until the first shot, move while the ball rolls, pause between shots.
/// </summary>
public enum State
{
	start, move, pause
}
public class GameManager : MonoBehaviour {

	public static GameManager instance;
	
	public State stt;
	public bool Game_Start;
	public float m_StartDelay;
	public float m_EndDelay = 3f;

	public UILabel CurrentScore;
	public UILabel BestScore;

	public UILabel Round_label;
	[HideInInspector]
	public int current_score;
	[HideInInspector]
	public int best_score;
	public int Init_life_count=10;
	public int current_life;

	public int cnt_round=1;
	[HideInInspector]
	public Boundary bound;
	[HideInInspector]
	public SpawnBall sball;
	private UIManager um;
	private PlayerController pc;
	private WaitForSeconds m_StartWait;
	[HideInInspector]
	public Ray rayStrikeLine;
	private Vector3 rayOrigin;
	private Vector3 dir;
	[HideInInspector]
	public bool chkSeleckProcess;
	private bool initProcess1;


	void Awake(){
		if(instance ==null){
			instance =this;
		}else if(instance !=this){
			// A second GameManager destroys its whole GameObject, not just this component.
			Destroy (gameObject);
		}
	}

	void Start () {

	
		um =UIManager.instance;
		pc = PlayerController.instance;
        Game_Start =true;
		m_StartDelay = 1f;
		current_life = 3;
		stt = State.start;
        // Built after m_StartDelay is set, so RoundStarting waits one second.
        m_StartWait = new WaitForSeconds(m_StartDelay);
		current_score = 0;
		best_score = 0; //을 씀으로서 비교가능해진다.
		
		// The best score lives under PlayerPrefs key "P"; without it the label shows 0000.
		if (PlayerPrefs.HasKey ("P")) {
			best_score = PlayerPrefs.GetInt ("P");
			Debug.Log("get Your BestScore "+best_score);
		}
		CurrentScore.text = string.Format("{0:0000}", current_score);
		BestScore.text = string.Format("{0:0000}",best_score);
		Round_label.text = string.Format("{0:0}", cnt_round);
		sball = GetComponent<SpawnBall> ();

		StartCoroutine (GameLoop());
	
	}

    IEnumerator GameLoop()
    {
        // Yielding a started coroutine waits until it finishes, so play begins only after the
        // start delay.
        yield return StartCoroutine(RoundStarting());
       // 이 줄에서 대기
        yield return StartCoroutine(RoundPlaying());
       // 이 줄에서 대기
    }

    IEnumerator RoundStarting()
    {
       CameraSetup();

        yield return m_StartWait;
    }
	void CameraSetup(){
		um.mcamera.SetActive (false);
		um.scamera.SetActive (true);
		um.SelectPanel.SetActive (false);
		um.StrikePanel.SetActive (false);
	}

    IEnumerator RoundPlaying()
    {
		sball.RandomposBall ();
		sball.Spawn ();
	    sball.AddTag ();
		while (true) {
			
			// Nothing else runs until the white and yellow instances at Balls index 2 and 3 exist.
			if(sball.Balls[2].m_instance !=null && sball.Balls[3].m_instance !=null){
				
				um.SelectPanel.SetActive(true);
				um.RotatePanel.SetActive(true);
				SelectBall();
				if(chkSeleckProcess){
					MainCamInit();

					// Runs once: caches the ball's rigidbody and colliders, adds ColliderDetection
					// and places the camera. It must come before the isBallMoving checks below,
					// which read the cached rigidbody.
					if(!initProcess1){
						pc.SetSelectedBallinit();
						pc.GetColliderBall();
						initProcess1 = true;
						MoveCamPos();
					}

					if(!pc.isBallMoving() && stt == State.start){
						StrikePointPosCenter();
						pc.mc.RotateCamera();
						pc.ball_Strike.Strike();
						pc.ball_Strike.Strike_Zone_Move(um.OnStrikePoint);
						DrawStrikeRay();
						ConvertCamera ();

					}

					
					// Setting isStroke here lets the stop branch below fire once the rolling ball
					// sleeps.
					if(pc.isBallMoving()){
						// 공이 moving 중일때는 진행방향으로 camera 가 이동
						stt = State.move;
						EraseRay();
						pc.mc.FollowBall();
						pc.ball_Strike.isStroke=true;
						ConvertCamera ();

					}
					// Runs once per shot, since isStroke is cleared inside. The penalty check
					// reads the shot flags before the resets below clear them.
					if(!pc.isBallMoving() && stt == State.move && pc.ball_Strike.isStroke){
						StrikePointPosCenter();
						
						pc.cue.SetActive(true);
						stt = State.pause;
						pc.ball_Strike.isStroke=false;
						if(!ColliderDetection.Instance.RedBall1Chk && !ColliderDetection.Instance.RedBall2Chk && !ColliderDetection.Instance.MinusBall){
							um.SubLife();

						}

						cnt_round +=1;
						Round_label.text = string.Format("{0:0}", cnt_round);
						ColliderDetection.Instance.RedBall1Chk = false;
						ColliderDetection.Instance.RedBall2Chk = false;
						ColliderDetection.Instance.MinusBall = false;
						ColliderDetection.Instance.nextRed = CollBall.First;
						ColliderDetection.Instance.chk_Wall1 = false;
						ColliderDetection.Instance.chk_Wall2 = false;
						ColliderDetection.Instance.chk_Wall3 = false;
						ColliderDetection.Instance.chk_Wall4 = false;
						ColliderDetection.Instance.cnt_Wall = 0;

					}
					if(!pc.isBallMoving() && State.pause == stt){
						stt = State.pause;
						pc.mc.RotateCamera();
						pc.ball_Strike.Strike();
						pc.ball_Strike.Strike_Zone_Move(um.OnStrikePoint);
						StrikePointPosCenter();
						DrawStrikeRay();
						ConvertCamera ();

					}

				}

			}


			yield return null; // 정지해있던 시점부터 다시 재개
			// 게임 종료가 되면 break
			
			if (!Game_Start) {
				um.over_clabel.text = string.Format("{0:0000}", current_score);
				um.over_blabel.text = string.Format("{0:0000}",best_score);
				// Compares with the stored value, not best_score, so only a score beating the
				// saved one is written.
				int bestScore = 0;
				if(PlayerPrefs.HasKey("P")){
					bestScore = PlayerPrefs.GetInt("P");
				}
				if(bestScore < current_score){
					
					PlayerPrefs.SetInt("P", current_score);
					PlayerPrefs.Save();
				}
				
				um.GameOverPanel.SetActive(true);
				
				break;
			} 


				
		}
    }
		
    /// <summary>
    /// A click flag is cleared once read, and chkSeleckProcess stays set after the first pick.
    /// </summary>
    void SelectBall(){
		
		if (um.WhiteBallClk) {
			pc.SelectedBall.m_instance = sball.Balls [2].m_instance;
			um.WhiteBallClk = false;
			chkSeleckProcess =true;
		}

		if(um.YellowBallClk){
			pc.SelectedBall.m_instance = sball.Balls [3].m_instance;
			um.YellowBallClk = false;
			chkSeleckProcess =true;
		}
	}
		
	void DrawStrikeRay(){
		um.lineRenderer.enabled = true;
		rayOrigin = um.LinePos.position;
		dir = pc.wc.bounds.center - rayOrigin;
		um.lineRenderer.SetPosition(0, rayOrigin);
		// The line ends 70 times the LinePos-to-ball distance past LinePos, along the aim
		// direction.
		um.lineRenderer.SetPosition(1, rayOrigin + (dir * 70.0f) );
	}
	void EraseRay(){
		um.lineRenderer.enabled = false;
	}
    void MainCamInit(){
		um.scamera.SetActive (false);
		um.mcamera.SetActive (true);
		um.SelectPanel.SetActive(false);
		um.StrikePanel.SetActive(true);
	}
	void MoveCamPos(){
		pc.mc.mcamera.transform.position = pc.wc.bounds.center-pc.mc.offset;
	}
	void ConvertCamera(){
		if (um.onConvert) {
			CameraSetup ();
			um.RotatePanel.SetActive(true);
			um.Convert.SetActive(true);
		} else {
			pc.cue.transform.rotation = Quaternion.identity;
			MainCamInit ();
			um.RotatePanel.SetActive(false);
			um.Convert.SetActive(true);
		}
	}
	/// <summary>
	/// Recenters the strike point after an arrow press or while rolling, and moves the cue back by
	/// the offset Strike_Zone_Move last applied; setting chk_isMoved stops Strike_Zone_Move from
	/// undoing that offset a second time.
	/// </summary>
	void StrikePointPosCenter(){
		if (um.OnLeft ||um.OnRight || stt == State.move) {
			if(um.Strike_Point.transform.position != pc.PreCuePointPos) {
				//전에 걸 버리고 새로 scollider의 가운데에 점을 옮겨야함.
				um.Strike_Point.transform.position = um.zone_coll.bounds.center;
				if(pc.ball_Strike.cue_isMoved){

					pc.ball_Strike.chk_isMoved = true;
					pc.ball_Strike.cue_isMoved = false;		
					int reverse = -1;
					pc.cue.transform.Translate (new Vector3(pc.ball_Strike.startAllowedPos.x*reverse, -pc.ball_Strike.startAllowedPos.y*reverse, 0) );
				}
				um.OnLeft =false;
				um.OnRight=false;
			}
		}
		
	}

}
