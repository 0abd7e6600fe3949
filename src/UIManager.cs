/*
 * Singleton holding scene UI references and the flags that UI event handlers set for GameManager
 * and BallStrike to read each frame. Most handlers only set a field: OnPower for the power drag,
 * ball click flags, strike point press, arrow flags and onConvert. Update pushes the shot power
 * into the gauge and the sensitivity sliders into camera speeds. SubLife ends the match by
 * clearing GameManager.Game_Start at zero lives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class UIManager : MonoBehaviour {
	
	
	public static UIManager instance;
	public LineRenderer lineRenderer;
	public Transform LinePos;
	
	//game over gameObject
	[Header("Game Over gameObject")]
	public UILabel over_blabel;
	public UILabel over_clabel;


	//power gauge gameObject
	[Header("Power Gauge")]
	public GameObject Contain;
	//for the label power
	public UILabel plabel;//이녀석을 게이지 레이블을 표현하는데 사용
	private UIProgressBar pgb;

	//Strike Rotate Sensivity option
	[Header("Strike Rotate Sensivity option")]
	public GameObject sContain;
	private UISlider sslider;
	public UILabel slabel;

	//View Rotate Sensivity option
	[Header("View Rotate Sensivity option")]
	public GameObject vContain;
	private UISlider vslider;
	public UILabel vlabel;

	//3 way life
	public GameObject[] Life;
    /// <summary>
    /// Power drag state: 1 while dragging, 2 on release and 0 once the shot is fired.
    /// </summary>
    public int OnPower;

	[Header("View Panel")]
	public GameObject GameOverPanel;
	public GameObject RotatePanel;
	public GameObject SelectPanel;
	public GameObject StrikePanel;
    public GameObject PausePanel;
	
	[Header("Stirk View GameObject")]
	public GameObject Strike_Zone;
	public GameObject Strike_Point;
	public GameObject LArrow;
	public GameObject RArrow;

	public GameObject Pause;
	public GameObject Convert;
	public GameObject mcamera;
	public GameObject scamera;
	[HideInInspector]
	public Collider zone_coll;
	[HideInInspector]
	public bool OnPause;
	[HideInInspector]
	public bool OnStrikePoint;
	[HideInInspector]
	public bool OnLeft;
	[HideInInspector]
	public bool OnRight;

	[HideInInspector]
	public bool WhiteBallClk;
	[HideInInspector]
	public bool YellowBallClk;
	[HideInInspector]
	public bool onConvert;
	[HideInInspector]
	public bool sound;



	//init
	void Awake(){
		if(instance == null){
			instance = this;
		}
		// Fetched in Awake, which Unity runs before any Start; lineRenderer is replaced by the
		// LineRenderer on this object.
		zone_coll = Strike_Zone.GetComponent<Collider> ();
		lineRenderer = GetComponent<LineRenderer>();
		
	}
	
	void Start () {
		sslider = sContain.GetComponent<UISlider> ();
		vslider= vContain.GetComponent<UISlider> ();
		pgb =Contain.GetComponent<UIProgressBar>();

	}
	
	void Update () {


		//esc키를 누를 경우 일시 정지 창이뜨는것
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) { 
            SoundManager.instance.PlayButtonClk();
            PausePanel.SetActive(true);
		}
		
		//게이지 설정
	  	pgb.value =PlayerController.instance.ball_Strike.power/PlayerController.instance.ball_Strike.powerMax;

		//스트라이크(마우스를 좌우로 움직일때 스트라이크가 회전하는 속도)
		SubCameraControl.instance.SroateteSpeed = vslider.value*10f;
		PlayerController.instance.mc.rotateSpeed = sslider.value;

	  

	}

	
	public void AddLife(){

        // Shows the next icon, then counts it: with 2 lives, Life[2] appears and current_life
        // becomes 3.
        if (GameManager.instance.current_life > 0 && GameManager.instance.current_life <= 10)
        {
                Life[GameManager.instance.current_life].SetActive(true);
                GameManager.instance.current_life++;

		}

	}
    /// <summary>
    /// Hides the topmost icon: with 3 lives, Life[2] is hidden and 2 remain. At zero, clearing
    /// Game_Start makes GameManager's loop show game over on its next frame.
    /// </summary>
    public void SubLife(){
        if (GameManager.instance.current_life != 0) { 
		   Life[GameManager.instance.current_life-1].SetActive(false);
		   GameManager.instance.current_life--;
		}
        if (GameManager.instance.current_life == 0)
        {
            GameManager.instance.Game_Start = false;
        }

	}

	public void GameExit(){
		Debug.Log ("exit");
		Application.Quit ();

	}
	public void MainMenu(){
		SceneManager.LoadScene ("Main");
	}


	//게이지가 변경될때 해당 %를 표시
	public void OnChange(){
		//slider 이벤트임
		plabel.text = string.Format ("{0:0}%", UIProgressBar.current.value*100f);
	}

	public void OnStrikeSensivity(){
		slabel.text = string.Format("{0:f2}",sslider.value);

	}

	public void OnViewSensivity(){
		vlabel.text = string.Format("{0:f2}",vslider.value);
	}


	/// <summary>
	/// OnPower 1 makes BallStrike.Strike build power each frame; OnPowerDragOff's 2 fires the shot.
	/// </summary>
	public void OnPowerDrag(){
		OnPower =1;

	}
	public void OnPowerDragOff(){
		OnPower =2;

	}
	public void OnWhiteBallClk(){
		SoundManager.instance.PlayButtonClk();
		WhiteBallClk =true;

	}
	public void OnYellowBallClk(){
		SoundManager.instance.PlayButtonClk();
		YellowBallClk =true;

	}

    public void OnPauseClk(){
        SoundManager.instance.PlayButtonClk();
        PausePanel.SetActive(true);
    }

    public void OnPauseResume(){
        SoundManager.instance.PlayButtonClk();
        PausePanel.SetActive(false);
    }

	/// <summary>
	/// While set, Strike_Zone_Move moves the strike point after the pointer.
	/// </summary>
	public void DectectPosition(){
		
		OnStrikePoint= true;
	}
	
	public void OnRelease(){

		OnStrikePoint= false;
	}
	
	/// <summary>
	/// OnLeft makes StrikePointPosCenter recenter the strike point. moveHorizontal resets only if
	/// the mouse button is released in the same frame this handler runs.
	/// </summary>
	public void LeftArrow(){
		OnLeft = true;
		PlayerController.instance.mc.moveHorizontal = -1;
		if (Input.GetMouseButtonUp(0)) {
			PlayerController.instance.mc.moveHorizontal =0f;
		}
	}
	
	public void RightArrow(){
		OnRight = true;
		PlayerController.instance.mc.moveHorizontal = 1 ;
		if (Input.GetMouseButtonUp(0)) {
			PlayerController.instance.mc.moveHorizontal = 0f ;
		}
	}
	public void Rotate_LeftArrow(){

		SubCameraControl.instance.moveHorizontal = -1 ;
		if (Input.GetMouseButtonUp(0)) {
			SubCameraControl.instance.moveHorizontal = 0;
		}
	}
	
	public void Rotate_RightArrow(){

		SubCameraControl.instance.moveHorizontal = 1 ;
		if (Input.GetMouseButtonUp(0)) {
			SubCameraControl.instance.moveHorizontal = 0;
		}
	}
	
	/// <summary>
	/// BallStrike.Wait flips onConvert as well, so the view switches after each shot too.
	/// </summary>
	public void ConvertClk(){
		if (!onConvert) {
			onConvert =true;
		} else {
			onConvert =false;
		}
	}

    

	
}
