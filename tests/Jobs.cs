/*
 * Tests each player action and game duty by driving the scene through the shared Game helpers and
 * then reading scene objects, UI labels and PlayerPrefs. Judging by the tests, Play runs script
 * lines such as waits, mouse moves, key presses and button handlers and returns the printed
 * output, and Pick readies a shot for a chosen cue ball. Each wait advances frames of 0.02
 * seconds, so the worked numbers below count frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the player does or the game must do, asserting what it gives.</summary>
public class Jobs : Game {
	/// <summary>
	/// Static shortcuts, read on every call so they reach whatever scene the test loaded last.
	/// </summary>
	static UIManager um { get { return UIManager.instance; } }
	static PlayerController pc { get { return PlayerController.instance; } }

	[Fact]
	public void StartAGame(){
		Program.Scene();
		var gm = GameManager.instance;
		Assert.Equal(new[] { "0000", "0000", "1" }, new[] { gm.CurrentScore.text, gm.BestScore.text, gm.Round_label.text });
		Assert.Equal(3, gm.current_life);
		Assert.Equal(new[] { true, true, true, false }, um.Life.Take(4).Select(l => l.activeSelf));
		Assert.Equal(new[] { true, false, false, false }, new[] { um.scamera, um.mcamera, um.SelectPanel, um.StrikePanel }.Select(g => g.activeSelf));

		// The balls are still absent at 0.9 seconds and present by 1.1, so they appear between
		// those two times.
		Play("wait 0.9");
		Assert.All(gm.sball.Balls, b => Assert.Null(b.m_instance));
		Play("wait 0.2");
		var balls = gm.sball.Balls.Select(b => b.m_instance).ToArray();
		Assert.Equal(new[] { "RedBall1", "RedBall2", "WhiteBall", "YellowBall" }, balls.Select(b => b.tag));
		Assert.All(balls, b => {
			Assert.Equal(1.82f, b.transform.position.y);
			Assert.InRange(b.transform.position.x, gm.bound.xMin, gm.bound.xMax);
			Assert.InRange(b.transform.position.z, gm.bound.zMin, gm.bound.zMax);
		});
		Assert.True(um.SelectPanel.activeSelf && um.RotatePanel.activeSelf);
	}

	[Fact]
	public void PickTheCueBall(){
		Pick("OnYellowBallClk");
		Assert.Contains("sound button", Play());
		Assert.Equal(new[] { true, false, false, true, true }, new[] { um.mcamera, um.scamera, um.SelectPanel, um.StrikePanel, um.Convert }.Select(g => g.activeSelf));
		Assert.NotNull(Ball(3).GetComponent<ColliderDetection>());
		Vector3 camera = um.mcamera.transform.position;
		// The close view sits 0.35 above and 1.6 behind the cue ball, and the aiming line runs
		// from the camera through the ball, drawn 70 times that distance.
		Near(Ball(3).transform.position + new Vector3(0, 0.35f, -1.6f), camera);
		Near(camera, um.lineRenderer.positions[0]);
		Near(camera + (Ball(3).transform.position - camera) * 70, um.lineRenderer.positions[1]);
	}

	[Fact]
	public void TurnTheCueView(){
		Pick();
		Vector3 cue = pc.cue.transform.position, center = Ball(2).transform.position;
		// The mouse press first sets a spin point, and OnRelease stops the mouse from steering it
		// before the arrow key turns the view; the cue check afterwards shows that turning leaves
		// the cue where it was.
		Play("mouse 676 360", "DectectPosition", "wait 0.02", "OnRelease", "LeftArrow", "wait 0.2", "up LeftArrow", "wait 0.2");
		// Ten frames at the strike slider's 0.5 degrees, about the vertical through the ball.
		double a = 5 * Math.PI / 180;
		Near(center + new Vector3((float)(-1.6 * Math.Sin(a)), 0.35f, (float)(-1.6 * Math.Cos(a))), um.mcamera.transform.position);
		Near(center - um.mcamera.transform.position, pc.mc.offset);
		Near(um.zone_coll.bounds.center, um.Strike_Point.transform.position);
		Near(cue, pc.cue.transform.position);
	}

	[Fact]
	public void TurnTheOverview(){
		Program.Scene();
		var pivot = SubCameraControl.instance.pivot.position;
		Vector3 v = um.scamera.transform.position - pivot;
		Play("Rotate_LeftArrow", "wait 0.2", "up Rotate_LeftArrow", "wait 0.2");
		// Ten frames of the view slider's 0.5 times 10 degrees, to the left.
		double a = -50 * Math.PI / 180;
		// The starting offset from the pivot is turned about the vertical axis by the standard
		// rotation formula, with the height v.y unchanged.
		Near(pivot + new Vector3((float)(v.x * Math.Cos(a) + v.z * Math.Sin(a)), v.y, (float)(v.z * Math.Cos(a) - v.x * Math.Sin(a))), um.scamera.transform.position);
	}

	[Fact]
	public void SetTheSensitivities(){
		Program.Scene();
		Play("slider strike 0.8", "slider view 0.3", "wait 0.02");
		Assert.Equal(new[] { "0.80", "0.30" }, new[] { um.slabel.text, um.vlabel.text });
		// The strike slider value is used as it is, while the view speed is ten times its slider,
		// so 0.3 gives 3.
		Assert.Equal(0.8f, pc.mc.rotateSpeed);
		Assert.Equal(3f, SubCameraControl.instance.SroateteSpeed, 4);
	}

	[Fact]
	public void SetTheSpin(){
		Pick();
		Vector3 zone = um.zone_coll.bounds.center, cue = pc.cue.transform.position;
		var point = um.Strike_Point.transform;
		Play("mouse 676 360", "DectectPosition", "wait 0.02");
		// A mouse move of 36 pixels puts the spin point 0.1 to the side and moves the cue a tenth
		// as far.
		Near(zone + new Vector3(0.1f, 0, 0), point.position);
		Near(cue + new Vector3(0.01f, 0, 0), pc.cue.transform.position);
		// 0.2 above the centre is held at 0.13, and the last shift is taken back first.
		Play("mouse 640 432", "wait 0.02");
		Near(zone + new Vector3(0, 0.13f, 0), point.position);
		Near(cue + new Vector3(0, -0.013f, 0), pc.cue.transform.position);
		Play("OnRelease", "mouse 600 300", "wait 0.02");
		// After OnRelease a new mouse position no longer moves the spin point.
		Near(zone + new Vector3(0, 0.13f, 0), point.position);
	}

	[Fact]
	public void ChargeThePower(){
		Pick();
		Vector3 cue = pc.cue.transform.position;
		Play("OnPowerDrag", "wait 2");
		Assert.Equal(200f, pc.ball_Strike.power);
		// 100 frames of 2 more power, each pushing the cue by power/4000.
		Near(cue + new Vector3(0, 0, 2.525f), pc.cue.transform.position);
		Play("wait 0.02");
		// A power of 200 shows as half the bar, so a full bar stands for 400.
		Assert.Equal(0.5f, um.Contain.GetComponent<UIProgressBar>().value);
		Assert.Equal("50%", um.plabel.text);
		Play("wait 4");
		// The four more seconds are 200 more frames, far past the top, so the power is held at
		// about 400.
		Assert.InRange(pc.ball_Strike.power, 400f, 402f);
	}

	[Fact]
	public void ShootTheBall(){
		Pick();
		Vector3 camera = um.mcamera.transform.position;
		Play("mouse 676 396", "DectectPosition", "wait 0.02", "OnRelease");
		Vector3 cue = pc.cue.transform.position;
		Play("OnPowerDrag", "wait 2", "OnPowerDragOff", "wait 0.02");
		// A frame drawn before the physics step fires no second shot.
		Engine.Frame(false);
		Assert.Equal(1, Count(Play("wait 0.02"), "sound collision"));
		Near(cue, pc.cue.transform.position);
		var rb = Ball(2).GetComponent<Rigidbody>();
		// The ball sets off along the line from the camera to the ball, at 200, the power built
		// up.
		Near((Ball(2).transform.position - camera).normalized * 200, rb.velocity);
		// The spin point is up and right of the centre: each axis turns at 200 x 500.
		Near(new Vector3(100000, 100000, 0), rb.angularVelocity);
		Assert.Equal(0f, pc.ball_Strike.power);
		Assert.Equal(0f, um.Contain.GetComponent<UIProgressBar>().value);
		// After the shot the power and the gauge are both back at zero.
		Assert.True(um.onConvert);
	}

	[Fact]
	public void FollowTheBall(){
		Pick();
		Shoot();
		Assert.Equal(State.move, GameManager.instance.stt);
		Assert.False(um.lineRenderer.enabled || pc.cue.activeSelf || um.mcamera.activeSelf);
		Assert.True(um.scamera.activeSelf);
		Ball(2).transform.position += new Vector3(0.2f, 0, 0.3f);
		Play("wait 0.02");
		// The close camera keeps the ball at the stored offset while it moves.
		Near(Ball(2).transform.position - pc.mc.offset, um.mcamera.transform.position);
	}

	[Fact]
	public void ScoreAShot(){
		Pick();
		string printed = Shoot("hit wall1", "hit wall2", "hit wall3", "hit RedBall1", "hit RedBall2");
		Assert.Equal("0030", GameManager.instance.CurrentScore.text);
		// Five contacts are sent, yet only three collision sounds are printed.
		Assert.Equal(3, Count(printed, "sound collision"));
		Assert.DoesNotContain("cushion bonus", Play("wait 0.7"));
		// The cushion bonus sound comes between 0.7 and 0.9 seconds after the shot.
		Assert.Contains("sound cushion bonus", Play("wait 0.2"));
		// The reds touched again in the same shot score no more.
		Play("hit RedBall2", "hit RedBall1");
		Assert.Equal("0030", GameManager.instance.CurrentScore.text);
	}

	[Fact]
	public void Fouls(){
		Pick();
		Shot("hit YellowBall", "hit YellowBall");
		// Each foul or empty shot takes one life and hides the matching icon, while a shot that
		// hits only one red costs nothing.
		Assert.Equal(2, GameManager.instance.current_life);
		Assert.False(um.Life[2].activeSelf);
		Shot();
		Assert.Equal(1, GameManager.instance.current_life);
		Assert.False(um.Life[1].activeSelf);
		Shot("hit RedBall1");
		Assert.Equal(1, GameManager.instance.current_life);

		Pick("OnYellowBallClk");
		Shot("hit WhiteBall", "hit RedBall2");
		// With the yellow ball as cue, this shot raises the life count from 1 to 2.
		Assert.Equal(2, GameManager.instance.current_life);
	}

	[Fact]
	public void EndTheShot(){
		Pick();
		Shoot("hit wall1", "hit wall2", "hit wall3", "hit RedBall1", "hit RedBall2");
		Play("rest", "wait 0.02");
		Assert.True(pc.cue.activeSelf);
		Assert.Equal(State.pause, GameManager.instance.stt);
		// Resting the balls ends the shot, so the round label goes up and the cue comes back.
		Assert.Equal("2", GameManager.instance.Round_label.text);
		// Reds and cushions start afresh: both reds and no cushion add 10.
		Shot("hit RedBall1", "hit RedBall2");
		Assert.Equal("0040", GameManager.instance.CurrentScore.text);
		Assert.Equal(3, GameManager.instance.current_life);
	}

	[Fact]
	public void GameOverAndBestScore(){
		Pick();
		Shot("hit wall1", "hit wall2", "hit wall3", "hit RedBall1", "hit RedBall2");
		Shot();
		Shot();
		Assert.False(um.GameOverPanel.activeSelf);
		Shot();
		// The scoring shot keeps all three lives, so the game ends on the third empty shot.
		Assert.True(um.GameOverPanel.activeSelf);
		// The game-over panel still shows the previous best of 0, while the new score of 30 is
		// saved under the key "P".
		Assert.Equal(new[] { "0030", "0000" }, new[] { um.over_clabel.text, um.over_blabel.text });
		Assert.Equal(30, PlayerPrefs.GetInt("P"));
		// The round loop has ended: the gauge no longer charges.
		Play("OnPowerDrag", "wait 1");
		Assert.Equal(0f, pc.ball_Strike.power);

		Program.Scene();
		Assert.Equal("0030", GameManager.instance.BestScore.text);
		// Reloading the scene reads the saved best back into its label.
		Assert.Contains("get Your BestScore 30", Play());
	}

	[Fact]
	public void SwitchTheView(){
		Pick();
		var shown = new[] { um.mcamera, um.scamera, um.StrikePanel, um.RotatePanel };
		Play("ConvertClk", "wait 0.02");
		Assert.Equal(new[] { false, true, false, true }, shown.Select(g => g.activeSelf));
		Play("ConvertClk", "wait 0.02");
		Assert.Equal(new[] { true, false, true, false }, shown.Select(g => g.activeSelf));
	}

	[Fact]
	public void Pause(){
		Program.Scene();
		Play("OnPauseClk");
		Assert.True(um.PausePanel.activeSelf);
		Play("OnPauseResume");
		Assert.False(um.PausePanel.activeSelf);
		string printed = Play("key Escape", "wait 0.02");
		Assert.True(um.PausePanel.activeSelf);
		// The three button sounds in this output match the pause, resume and Escape presses.
		Assert.Equal(3, Count(printed, "sound button"));
	}

	[Fact]
	public void AddALife(){
		Program.Scene();
		Play("AddLife");
		Assert.True(um.Life[3].activeSelf);
		Assert.Equal(4, GameManager.instance.current_life);
		// Up to the eleventh icon, and no further.
		for (int i = 0; i < 8; i++) Play("AddLife");
		Assert.True(um.Life[10].activeSelf);
		Assert.Equal(11, GameManager.instance.current_life);
	}

	[Fact]
	public void Leave(){
		// Main reads its commands from standard input, one line each.
		Console.SetIn(new StringReader("MainMenu\nGameExit\nshow\n"));
		Program.Main();
		string printed = Play();
		Assert.Contains("load scene Main", printed);
		Assert.Contains("exit", printed);
		// The start ends at Quit: the show line after it is never read.
		Assert.DoesNotContain("GameManager on", printed);
	}
}
