using UnityEngine;
using System.Collections;

/// <summary>
/// Charges power by pushing the cue forward, sets spin from the strike point, and on release puts
/// the cue back and hits the ball.
/// </summary>
public class BallStrike : MonoBehaviour {

	
	//cue strike process will be go through 2 step
	// first, we have to prepare to strike.
	// second, await for some second and then come back
	// to previous position.
	
	
	public Transform point_Strikefor;
	public Transform Cue_End2;

	//파워미터 최대값을 변경할 수 있는 체인지 변수임
	public float powerMax=400f; //Max of power
	//매초 힘 증가량
	public float powerUpSpeed = 100f; //power speed
	//스트라이크 간 시간
	public float fireTime = 0.5f;
	public bool isStroke;
	public float power = 0;
	Vector3 PreCuePos;
	Vector3 LastCuePos;
	//움직인 제한 범위, 움직일 수있는 갖가지 게이지를 다룰 벡터변수.
	
	public Vector3 allowedPos = Vector3.zero ;
	public Vector3 allowedPos2 = Vector3.zero ;
	public Vector3 startAllowedPos =Vector3.zero;
	//큐가 움직였는지 안움직였는지
	public bool cue_isMoved;
	public bool chk_isMoved;
	public int controlmode;
	public int controlrad;

    //init
    void Start (){
			//원을 표현했을때의 반지름을 varuable로 결정하여 정규화 해주는 변수
		controlrad =10;
		startAllowedPos =Vector3.zero;
		controlmode= 0;
		chk_isMoved = false;
		cue_isMoved = false;
		isStroke = false;
		
		allowedPos = Vector3.zero ;
		//반대 방향의 반복을 제한하기 위해
		allowedPos2 = Vector3.zero ;
		LastCuePos =Vector3.zero;
		
		power = 0f;
	}



	public void Strike(){

		// Time.time must pass fireTime (0.5 s), which blocks charging right after the scene loads.
		if (UIManager.instance.OnPower == 1 && Time.time > fireTime) {
            // LastCuePos is zero only at the start of a charge, so the cue's start position is
            // stored once.
            if (LastCuePos == Vector3.zero)
            {
                PreCuePos = PlayerController.instance.cue.transform.position;  //큐대의 위치
                isStroke = true;
            }
			if (power <= powerMax) {
				power +=powerUpSpeed*Time.deltaTime; //게이지를 강하게 함 
				// Push grows with power: at power 400 the cue moves 0.1 units per frame.
				PlayerController.instance.cue.transform.Translate (Vector3.forward*(power/4000));


			}
			LastCuePos =PlayerController.instance.cue.transform.position;

			
		} 

		else if (UIManager.instance.OnPower == 2){
			// Started by name once: OnPower leaves 2 at once, so a frame that passes before Wait's
			// physics step starts no second Wait.
			UIManager.instance.OnPower = 0;
			StartCoroutine("Wait");
			
		
		}

	}
	//제한 y축이 없이 스트라이크 포인트가 이동되는 코드이다.
	public void Strike_Zone_Move(bool bLife){
	
		if (bLife) {
			Vector3 Strike_Poin = UICamera.currentCamera.ScreenToWorldPoint (Input.mousePosition);

			//scollider에 대한 center값을 받아오는 vector3
			Vector3 Strike_Zone = PlayerController.instance.s_zone_coll.bounds.center;
			allowedPos = Strike_Poin - Strike_Zone;
			// Keeps the strike point within 0.13 of the zone centre.
			allowedPos = Vector3.ClampMagnitude(allowedPos, .13f);
			
			PlayerController.instance.S_Zone_Point.transform.position = Strike_Zone + allowedPos;
			// Scales by 10, so a full 0.13 offset moves the cue by 0.013.
			allowedPos.x /= controlrad;
			allowedPos.y /= controlrad;

			if(startAllowedPos ==Vector3.zero){
					controlmode =1;
					PlayerController.instance.cue.transform.Translate (new Vector3(allowedPos.x*controlmode, -allowedPos.y*controlmode, 0) );
					startAllowedPos = allowedPos;
					cue_isMoved =true;
				}

				// Takes back the previous offset before applying the new one, so offsets never
				// pile up on the cue.
				if (startAllowedPos != Vector3.zero && startAllowedPos != allowedPos) {
					if (!chk_isMoved) {
						controlmode = -1;
						PlayerController.instance.cue.transform.Translate (new Vector3 (startAllowedPos.x * controlmode, -startAllowedPos.y * controlmode, 0));
					}
					controlmode = 1;
					PlayerController.instance.cue.transform.Translate (new Vector3 (allowedPos.x * controlmode, -allowedPos.y * controlmode, 0));

					startAllowedPos = allowedPos;
					cue_isMoved = true;
					chk_isMoved = false;
				}
		
			
		}
		
	}

    public IEnumerator Wait() {
	
		LastCuePos = Vector3.zero;
		// The cue goes back before the ray is cast, so the shot comes from its resting spot.
		PlayerController.instance.cue.transform.position = PreCuePos;  //조건에 안맞으면 막판에 다시 갖다놔라

		
		// Waiting one physics step lets the physics use the restored cue position.
		yield return new WaitForFixedUpdate ();
		Vector3 rayOrigin = UIManager.instance.LinePos.position;
		Vector3 dir = PlayerController.instance.wc.bounds.center - rayOrigin;
		RaycastHit hit;

			if (Physics.Raycast (rayOrigin, dir*20, out hit, 50f)) { 
					
					if (hit.rigidbody != null) {
                    SoundManager.instance.PlayColSound();
                    // Only the sign of the spin offset is kept, so every spin has the same
                    // strength per axis: -1, 0 or 1.
                    Vector3 allowdPos = allowedPos.normalized;
						
						if(allowdPos.x <0){
							allowdPos.x = -1;
						}
						else if (allowdPos.x==0){
							allowdPos.x = 0;
						}else {
							allowdPos.x = 1;
						}

						if(allowdPos.y <0){
							allowdPos.y =-1;
						}
						else if (allowdPos.y == 0){
							allowdPos.y = 0;
						}else {
							allowdPos.y = 1;
						}

						hit.rigidbody.AddTorque (hit.transform.up*power*allowdPos.x*500, ForceMode.Acceleration);
						hit.rigidbody.AddTorque (hit.transform.right*power*allowdPos.y*500, ForceMode.Acceleration);
						// Pushes along the reversed surface normal, so the ball moves away from
						// the cue at the contact point.
						hit.rigidbody.AddForceAtPosition (-hit.normal * power, hit.point);
					
					}
				}


				power = 0;
				UIManager.instance.OnPower = 0;
			
		// Flipping onConvert after each shot switches the camera view for the next round.
		UIManager.instance.onConvert = !UIManager.instance.onConvert;


		}

	
}
