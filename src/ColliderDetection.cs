/*
 * Records what the selected ball touches during one shot and turns it into score and lost lives.
 * PlayerController adds this component to the chosen ball, and OnCollisionEnter counts distinct
 * cushions, plays a sound on ball contacts, and applies the scoring and penalty rules while the
 * game state is move. GameManager reads RedBall1Chk, RedBall2Chk and MinusBall once the ball
 * stops, then resets every flag, nextRed and cnt_Wall through Instance for the next shot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Which red ball contact a shot is waiting for: the first, or the other one after it.
/// </summary>
public enum CollBall {
	First, Second
}

public class ColliderDetection : MonoBehaviour {
	
    public bool RedBall1Chk;
    public bool RedBall2Chk;
	public bool MinusBall;
	public bool chk_Wall1;
	public bool chk_Wall2;
	public bool chk_Wall3;
	public bool chk_Wall4;
	public int cnt_Wall;
	public CollBall nextRed;
	
	
	private static ColliderDetection _instance;
	
	/// <summary>
	/// Returns the cached component, else the first one found in the scene, else one on a new
	/// GameObject, so GameManager can reach the ball's shot flags without keeping a reference.
	/// </summary>
	public static ColliderDetection Instance
	{
		get {
			
			if (!_instance) { 
				
				_instance = FindObjectOfType (typeof(ColliderDetection)) as ColliderDetection;
				
				if (!_instance) {
					
					GameObject container = new GameObject();
					container.name = ("MyClassContainer");
					_instance = container.AddComponent(typeof(ColliderDetection)) as ColliderDetection;
					
				}
			} 
			return _instance;
		}
		
	}


	
	
	void Start(){
		cnt_Wall = 0;
		nextRed = CollBall.First;
		RedBall1Chk=false;
		RedBall2Chk = false;
		MinusBall = false;
		chk_Wall1 = false;
		chk_Wall2 = false;
		chk_Wall3 = false;
		chk_Wall4 = false;
	}

	/// <summary>
	/// Each cushion tag counts once per shot because the chk_Wall flags guard cnt_Wall: touching
	/// wall1, wall3, wall1 and then wall2 gives cnt_Wall 3.
	/// </summary>
	public void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "wall1") {
			if(!chk_Wall1){
				chk_Wall1=true;
				cnt_Wall +=1;
			}
		}
		if (col.gameObject.tag == "wall2" ){
			if(!chk_Wall2){
				chk_Wall2=true;
				cnt_Wall +=1;
			}
		}
		if (col.gameObject.tag == "wall3" ){
			if(!chk_Wall3){
				chk_Wall3=true;
				cnt_Wall +=1;
			}
		}
		if (col.gameObject.tag == "wall4" ) {
			if(!chk_Wall4){
				chk_Wall4=true;
				cnt_Wall +=1;
			}
		}
        if(col.gameObject.tag == "YellowBall" || col.gameObject.tag == "WhiteBall" || col.gameObject.tag == "RedBall1" || col.gameObject.tag == "RedBall2"){
            SoundManager.instance.PlayColSound();
        }
        // Penalties and points apply only while the shot is rolling; wall counting and sounds
        // above happen in any state.
        if (GameManager.instance.stt == State.move) {
		//2번째 마이너스볼 콜라이더 함수
		if(PlayerController.instance.SelectedBall.m_instance.gameObject.tag == "WhiteBall" && col.gameObject.tag == "YellowBall"){
			//공이 하나만 잃는걸로 수정
				if(!MinusBall){
					UIManager.instance.SubLife ();
					MinusBall= true;
				}
				
				
			}
		
		// Mirror of the check above for a yellow cue ball; MinusBall is shared, so one shot loses
		// at most one life here, and GameManager skips its own no-red penalty when it is set.
		if(PlayerController.instance.SelectedBall.m_instance.gameObject.tag == "YellowBall" && col.gameObject.tag == "WhiteBall"){
			//공을 하나만 잃는걸로 수정
				if(!MinusBall){
					UIManager.instance.SubLife ();
					MinusBall= true;
				}
				
				
			}




		
		// The first red ball touched is stored, then nextRed moves to Second.
		if (nextRed == CollBall.First) {
			if(col.gameObject.tag == "RedBall1"){
				if(!RedBall1Chk){
					RedBall1Chk = true;
					nextRed= CollBall.Second;
				}
			}
			if(col.gameObject.tag == "RedBall2"){
				if(!RedBall2Chk){
					RedBall2Chk = true;
					nextRed= CollBall.Second;
				}
			}
			
		}


		// This block also runs in the same call that marked the first red, but then the tag test
		// fails because the colliding ball is the one just marked, so only a later contact with
		// the other red scores.
		if (nextRed == CollBall.Second) {
			
			// A point needs the other red ball after the first; three or more cushions give 30,
			// otherwise 10. The other red is marked too, so a shot scores once.
			if ( RedBall1Chk== true && !RedBall2Chk && col.gameObject.tag == "RedBall2") {
				RedBall2Chk = true;
				if (cnt_Wall > 2) {
					
					
					
					GameManager.instance.current_score += 30;
					// The {0:0000} format pads to four digits, so a score of 40 shows as 0040.
					GameManager.instance.CurrentScore.text = string.Format ("{0:0000}",GameManager.instance.current_score);
                    StartCoroutine("CuBoFunc");


				} else if (cnt_Wall <= 2) {
					GameManager.instance.current_score += 10;
					GameManager.instance.CurrentScore.text = string.Format ("{0:0000}",GameManager.instance.current_score);
                    StartCoroutine("BoFunc");
				}
			} else if (RedBall2Chk==true && !RedBall1Chk && col.gameObject.tag == "RedBall1") {
				RedBall1Chk = true;
				if (cnt_Wall > 2) {
					
					GameManager.instance.current_score += 30;
					GameManager.instance.CurrentScore.text = string.Format("{0:0000}",GameManager.instance.current_score) ;
                    StartCoroutine("CuBoFunc");
				} else if (cnt_Wall <= 2) {
					GameManager.instance.current_score += 10;
					GameManager.instance.CurrentScore.text = string.Format("{0:0000}",GameManager.instance.current_score);
                    StartCoroutine("BoFunc");
				}
			}
		}


	}
	}

    //보너스 사운드가 들리도록 대기
    public IEnumerator CuBoFunc()
    {
       
        yield return new WaitForSeconds(.8f);
        SoundManager.instance.PlayCuBonus();
    }
    public IEnumerator BoFunc()
    {
        yield return new WaitForSeconds(.8f);
        SoundManager.instance.PlayBonus();
    }
    public IEnumerator BackFunc()
    {
        yield return new WaitForSeconds(.8f);
    
    }
}
