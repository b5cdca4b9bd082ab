/*
 * Checks level 1 by driving it through Host frames of 0.02 s. The tests assert on texture names, x
 * positions and angles, on the "sound:" lines written to the console, and on the text the GUI
 * collects. Each test starts from a freshly built level with a fixed random seed and zeroed
 * counters.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The scripts' counters are static, so the tests share one class and run one at a time.
public class GameTests {
	/// <summary>
	/// Captures the console, so the "sound: name" lines that AudioSource prints can be asserted.
	/// </summary>
	StringWriter output = new StringWriter();
	GoodHand hand;
	BadPuppet puppet;
	Child child;

	public GameTests() {
		System.Console.SetOut(output);
		Host.Load(1);
		// Seeding after Load gives every test the same Random sequence from its first frame.
		Random.seed = 2;
		// These counters are static and outlive a test, so each test zeroes them.
		GoodHand.pontos = GoodHand.badThings = GoodHand.balance = 0;
		hand = Engine.scene[0].GetComponent<GoodHand>();
		puppet = hand.badPuppet;
		child = hand.child;
	}

	static void RunUntil(System.Func<bool> done) {
		// The 5000-frame cap is 100 s of game time; a condition that is never met ends the loop
		// instead of hanging, and the next assert then fails.
		for (int i = 0; i < 5000 && !done(); i++) {
			Host.Run(1);
		}
	}

	static string Texture(Component c) => c.renderer.material.mainTexture.name;

	[Fact]
	public void StartScreenHighlightsAndLoadsTheGame() {
		Host.Load(0);
		var play = Engine.scene[0];
		play.SendMessage("OnMouseEnter");
		Assert.Equal(Color.red, play.GetComponent<GUITexture>().color);
		play.SendMessage("OnMouseExit");
		Assert.Equal(Color.grey, play.GetComponent<GUITexture>().color);
		play.SendMessage("OnMouseUpAsButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HandMovesAndFaces() {
		Host.Run(10, 1);
		// Ten frames of 0.02 s covering 10 units means the hand moves at 50 units a second.
		Assert.Equal(10, hand.transform.position.x, 3);
		Assert.Equal(0, hand.transform.localEulerAngles.y);
		Host.Run(4, -1);
		Assert.Equal(6, hand.transform.position.x, 3);
		Assert.Equal(180, hand.transform.localEulerAngles.y);
	}

	[Fact]
	public void HitSwingsAndHurtsOnlyAPuppetWithinReach() {
		// One press shows betweenFrame on its own frame, endFrame 5 frames later, betweenFrame
		// after 5 more and mainFrame after 5 more.
		Input.down.Add("Fire1");
		Host.Run(1);
		Assert.Equal("betweenFrame", Texture(hand));
		Host.Run(5);
		Assert.Equal("endFrame", Texture(hand));
		Host.Run(5);
		Assert.Equal("betweenFrame", Texture(hand));
		Host.Run(5);
		Assert.Equal("mainFrame", Texture(hand));
		Assert.Equal("puppetStill", Texture(puppet));
		Host.Run(34);
		Input.down.Add("Fire1");
		// Walking left during the second swing brings the hand within reach of the puppet, which
		// stands at -10.
		Host.Run(16, -1);
		Assert.Equal("puppetDamaged", Texture(puppet));
		Assert.False(puppet.isMoving);
		Assert.Contains("sound: hitted", output.ToString());
		Host.Run(50);
		Assert.Equal("puppet", Texture(puppet));
		Assert.True(puppet.isMoving);
		Assert.Equal(-25, puppet.speed);
	}

	[Fact]
	public void PuppetStandsThenPatrolsAndTurns() {
		Host.Run(50);
		Assert.Equal("puppetStill", Texture(puppet));
		Host.Run(11);
		Assert.Equal("puppet", Texture(puppet));
		Assert.Equal(-15, puppet.transform.position.x, 3);
		RunUntil(() => puppet.speed < 0);
		float x = puppet.transform.position.x;
		Host.Run(1);
		Assert.True(puppet.transform.position.x > x);
		Assert.Equal(1, puppet.transform.rotation.y);
	}

	[Fact]
	public void PuppetAttacksTheChildWhoRespawnsAndCriesInChild4() {
		Host.Run(10);
		Assert.Equal(17, child.transform.position.x, 3);
		RunUntil(() => output.ToString().Contains("sound: hitting"));
		Assert.False(puppet.isMoving);
		Assert.True(child.splatParticle.isPlaying);
		Host.Run(10);
		Assert.Equal(20, Mathf.Abs(child.transform.position.x));
		Assert.Equal(1, GoodHand.badThings);
		Host.Run(10);
		Assert.Equal(90, puppet.transform.localEulerAngles.z, 3);
		Host.Run(20);
		Assert.Equal(0, puppet.transform.localEulerAngles.z, 3);
		Host.Run(10);
		Assert.True(puppet.isMoving);
		child.renderer.material.mainTexture = child.child4;
		RunUntil(() => Texture(child) == "child4_2");
		Assert.Contains("sound: kikoCrying", output.ToString());
		Host.Run(10);
		Assert.Equal(1, GoodHand.badThings);
		Host.Run(10);
		Assert.Equal(2, GoodHand.badThings);
		Assert.Equal(20, Mathf.Abs(child.transform.position.x));
		// With five more bad things than saved children, the round is over, and the puppet stays
		// still in each of the next 40 frames.
		GoodHand.badThings = GoodHand.pontos + 5;
		for (int i = 0; i < 40; i++) {
			Host.Run(1);
			Assert.False(puppet.isMoving);
		}
	}

	[Fact]
	public void EdgesWrapEveryoneButSaveOnlyChildren() {
		RunUntil(() => puppet.transform.position.x > 0);
		// The puppet crosses the left edge at -30 and is moved to 25, but this scores nothing;
		// only the child's wrap raises pontos.
		Assert.Equal(25, puppet.transform.position.x);
		Assert.Equal(0, GoodHand.pontos);
		RunUntil(() => GoodHand.pontos > 0);
		Assert.Equal(25, child.transform.position.x);
	}

	[Fact]
	public void StatusPanelEndsTheRoundInHeavenOrHellUntilPlayAgain() {
		Host.Run(50);
		Assert.Equal(new[] { "GameStatus", "Bad Actions: 0", "Saved Childs: 0", "Balance: 0", "Going to HEAVEN\n" }, GUI.lines);
		GoodHand.pontos = 5;
		Host.Run(2);
		Assert.False(hand.canMove || puppet.isMoving || child.isMoving);
		Assert.Equal(new Rect(300, 225, 200, 225), GUI.area);
		Assert.Contains("[PLAY AGAIN]", GUI.lines);
		// GUI.pressed is cleared at the end of the frame, so this stands for a single click.
		GUI.pressed = "PLAY AGAIN";
		Host.Run(1);
		Assert.True(hand.canMove && puppet.isMoving && child.isMoving);
		Assert.Equal(0, GoodHand.pontos);
		GoodHand.badThings = 5;
		Host.Run(2);
		Assert.False(hand.canMove);
		Assert.Contains("Going to HELL\n", GUI.lines);
	}
}
