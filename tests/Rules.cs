/*
 * Checks the rules behind the score, fouls and best score through the shared Game helpers, with
 * shots scripted as lists of contacts.
 */
using Xunit;

/// <summary>The scoring, foul and best-score rules that play rests on.</summary>
public class Rules : Game {
	static GameManager gm { get { return GameManager.instance; } }

	[Fact]
	public void CushionsCountOnceEachAndThreeGiveTheBonus(){
		Pick();
		// Only two different cushions are touched, so both reds add just 10.
		Shot("hit wall1", "hit wall2", "hit RedBall1", "hit RedBall2");
		Assert.Equal("0010", gm.CurrentScore.text);
		Assert.Contains("sound bonus", Play("wait 0.8"));
		// Three touches of wall3 count as one cushion, so with wall4 that makes two and the shot
		// adds 10, for 20.
		Shot("hit wall3", "hit wall3", "hit wall3", "hit wall4", "hit RedBall2", "hit RedBall1");
		Assert.Equal("0020", gm.CurrentScore.text);
	}

	[Fact]
	public void OnlyTheOtherRedAfterTheFirstScores(){
		Pick();
		// Touching the same red twice neither scores nor counts as a foul.
		Shot("hit RedBall1", "hit RedBall1");
		Assert.Equal("0000", gm.CurrentScore.text);
		Assert.Equal(3, gm.current_life);
		Shot("hit RedBall2", "hit wall1", "hit RedBall1");
		Assert.Equal("0010", gm.CurrentScore.text);
	}

	[Fact]
	public void ContactsOutsideAShotNeitherScoreNorCost(){
		Pick();
		// Contacts sent while no shot is running leave the score and the lives unchanged.
		Play("hit RedBall1", "hit RedBall2", "hit YellowBall", "wait 1");
		Shot("hit RedBall1");
		Play("hit YellowBall", "hit RedBall2", "hit RedBall1", "wait 1");
		Assert.Equal("0000", gm.CurrentScore.text);
		Assert.Equal(3, gm.current_life);
	}

	[Fact]
	public void BestScoreIsKeptUnlessBeaten(){
		UnityEngine.PlayerPrefs.SetInt("P", 50);
		Pick();
		Assert.Equal("0050", gm.BestScore.text);
		Assert.Contains("get Your BestScore 50", Play());
		Shot("hit wall1", "hit wall2", "hit wall3", "hit RedBall1", "hit RedBall2");
		Shot();
		Shot();
		Shot();
		// A game of 30 leaves the saved best of 50 as it was.
		Assert.Equal("0050", UIManager.instance.over_blabel.text);
		Assert.Equal(50, UnityEngine.PlayerPrefs.GetInt("P"));
	}
}
