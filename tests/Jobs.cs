using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/jobs.md, played through the start's own scene and input lines.</summary>
public class Jobs {
	readonly StringWriter output = new StringWriter();

	public Jobs(){
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Console.SetOut(output);
	}

	/// <summary>Runs the lines as the start reads them, and returns all that was printed so far.</summary>
	string Play(params string[] lines){
		foreach (var line in lines) Program.Do(line);
		return output.ToString();
	}

	[Fact]
	public void StartAGame(){
		Program.Scene();
		var gm = GameManager.instance;
		var um = UIManager.instance;
		Assert.Equal(new[] { "0000", "0000", "1" }, new[] { gm.CurrentScore.text, gm.BestScore.text, gm.Round_label.text });
		Assert.Equal(3, gm.current_life);
		Assert.Equal(new[] { true, true, true, false }, um.Life.Take(4).Select(l => l.activeSelf));
		Assert.Equal(new[] { true, false, false, false }, new[] { um.scamera, um.mcamera, um.SelectPanel, um.StrikePanel }.Select(g => g.activeSelf));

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
}
