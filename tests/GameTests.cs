/*
 * Plays the game through Restaurant and checks the results. The constructor rebuilds the scene for
 * each test, because xUnit creates a new instance for every test. Tests click tags, then check the
 * text line, the parsed meter, the played clips and the state of objects. Click asserts that every
 * tag was found, and Frames runs extra frames beyond the second that each click already runs.
 * Order plays the clicks that lead to a served meal, which several tests use as their starting
 * point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the example's scene and clicks, one test a job.
/// </summary>
public class GameTests {
	
	/// <summary>
	/// The same four tags that Build hides and gives an ObjectScript.
	/// </summary>
	private static readonly string[] dishes = { "rulla", "kala", "lasi_oma", "lasi_piru" };
	private TriggerManager trigger;
	private AudioSource audio;
	
	public GameTests(){
		Restaurant.Build();
		trigger = Camera.main.GetComponent<TriggerManager>();
		audio = Camera.main.GetComponent<AudioSource>();
	}
	
	private string Line(){ return trigger.mainText.text; }
	private float Meter(){ return float.Parse(Camera.main.GetComponent<MeterManager>().meterText.text); }
	private static GameObject Find(string tag){ return GameObject.FindGameObjectWithTag(tag); }
	
	/// <summary>
	/// Because of the assert, clicking a destroyed or missing object fails the test at that click.
	/// </summary>
	private static void Click(params string[] tags){
		foreach(string tag in tags){
			Assert.True(Restaurant.Click(tag));
		}
	}
	
	private static void Frames(int count){
		for(int frame = 0; frame < count; frame++){
			Engine.Frame();
		}
	}
	
	/// <summary>
	/// The menu opens only after both the green coat and the phone, and clicking the open menu
	/// serves the dishes.
	/// </summary>
	private static void Order(){
		Click("puhelin", "naulakko", "takki_vihrea", "menu", "menu_auki");
	}
	
	[Fact]
	public void OpeningHidesTheOpenMenuAndTheDirtAndSetsTexturesAndCursor(){
		Assert.StartsWith("Plentiful of human beings.", Line());
		Assert.False(Find("menu_auki").renderer.enabled);
		Assert.False(Find("lika").renderer.enabled);
		Assert.Same(trigger.kasviTextures[0], Find("kasvi").renderer.material.mainTexture);
		Assert.Same(trigger.kasviTextures[0], Find("kasvi2").renderer.material.mainTexture);
		Assert.Same(Camera.main.GetComponent<cursorScript>().cursorTexture, Cursor.texture);
	}
	
	[Fact]
	public void PhoneWelcomesAndMovesPhoneAndDevil(){
		Click("puhelin");
		Assert.StartsWith("Welcome, my lord!", Line());
		Assert.Equal(500, Meter());
		Assert.Contains(trigger.audioclips[6], audio.played);
		Vector3 phone = Find("puhelin").transform.position;
		// For 100 frames after the first click, the phone stays where it is.
		Frames(100);
		Assert.Equal(phone, Find("puhelin").transform.position);
		Click("puhelin");
		Assert.Equal(500, Meter());
		Frames(100);
		// MoveTowards returns the target itself once it is within one step, so exact equality
		// holds after arrival.
		Assert.Equal(new Vector3(0.823f, -0.297f, -1.146f), Find("puhelin").transform.position);
		Assert.Equal(-0.104f, Find("piru").transform.position.y);
	}
	
	[Fact]
	public void DevilSaysOneOfItsLines(){
		Click("piru");
		Assert.Contains(Line(), new[]{ "How are you doing, my lord? Do you require another human sacrifice?", "What do we do now?",
			"He doesn't seem too happy. I should do more to entertain him", "I'm so hungry that I could eat a baby.",
			"I like hanging out with you. You don't talk much and I like silence." });
		Assert.Equal(10, Meter());
	}
	
	[Fact]
	public void CoatsMoveAndUnlockTheMenuHover(){
		// Pointing at the menu for a frame before the coats leaves its colour unchanged. After the
		// coats, the same pointing tints it.
		Color untinted = Find("menu").renderer.material.color;
		Input.mousePosition = Find("menu").transform.position;
		Frames(1);
		Assert.Equal(untinted, Find("menu").renderer.material.color);
		Click("naulakko");
		Assert.Equal(new Vector3(1.6f, 0.38f, 0.88f), Find("takki_ruskea").transform.localPosition);
		Click("takki_ruskea");
		Assert.Equal("It's my brown coat. My only coat.", Line());
		Click("takki_vihrea");
		Assert.Equal(new Vector3(-112.5f, 110.9f, 1.07013f), Find("takki_vihrea").transform.localPosition);
		Assert.Equal(100, Meter());
		Input.mousePosition = Find("menu").transform.position;
		Frames(1);
		Assert.NotEqual(untinted, Find("menu").renderer.material.color);
	}
	
	[Fact]
	public void MenuOpensOnlyAfterBothTheCoatAndThePhone(){
		// The menu is clicked before the phone, so it stays closed.
		Click("menu", "naulakko", "takki_vihrea", "menu");
		Assert.NotNull(Find("menu"));
		Assert.False(Find("menu_auki").renderer.enabled);
		Click("puhelin");
		float before = Meter();
		Click("menu");
		Assert.Null(Find("menu"));
		Assert.True(Find("menu_auki").renderer.enabled);
		Assert.True(Find("menu_auki").collider.enabled);
		Assert.Equal(before + 100, Meter());
	}
	
	[Fact]
	public void OrderServesTheDishes(){
		Click("puhelin", "naulakko", "takki_vihrea", "menu");
		float before = Meter();
		Click("menu_auki");
		Assert.Null(Find("menu_auki"));
		Assert.Equal(before + 200, Meter());
		foreach(string dish in dishes){
			Assert.True(Find(dish).renderer.enabled && Find(dish).collider.enabled);
		}
	}
	
	[Fact]
	public void MealBringsTheBillAndClearsTheTable(){
		Order();
		string line = Line();
		Click("lasku");
		Assert.Equal(line, Line());
		Assert.NotNull(Find("lasku"));
		foreach(string dish in dishes){
			// ObjectScript starts with three portions, so three clicks finish each dish.
			Click(dish, dish, dish);
			Assert.False(Find(dish).collider.enabled);
		}
		Assert.Equal("This receipt looks edible. I should eat this, would it be okay?", Line());
		Assert.True(Find("lasku").transform.position.y > -1.0f);
		// One routine is queued. The 120 frames that follow add two seconds, which matches
		// OrderScript's clearDelay, after which the dishes are gone.
		Assert.Equal(1, Engine.Waiting);
		Frames(120);
		Assert.Null(Find("rulla"));
		Assert.Null(Find("lasi_piru"));
	}
	
	[Fact]
	public void EatingTheBillFadesOut(){
		Order();
		foreach(string dish in dishes){
			Click(dish, dish, dish);
		}
		Click("lasku");
		Assert.Null(Find("lasku"));
		// FadeOutScript caps alpha at 1.0 with Mathf.Min, so the exact value holds once enough
		// frames have run.
		Assert.Equal(1.0f, Find("fadein_out").renderer.material.color.a);
	}
	
	[Fact]
	public void PlantBreaksOnceThenOnlyRemarks(){
		Click("kasvi");
		Transform plant = Find("kasvi").transform;
		Assert.Same(trigger.kasviTextures[1], plant.renderer.material.mainTexture);
		Assert.Equal(-0.6f, plant.position.y);
		// The leaves, the plant's first child, move with the plant.
		Assert.Equal(plant.position, plant.GetChild(0).position);
		Assert.Equal(300, Meter());
		Click("kasvi");
		Assert.Equal("It's destroyed. Dealt with. Good job!", Line());
		Assert.Equal(310, Meter());
	}
	
	[Fact]
	public void RemarksGiveALineAndRaiseTheMeter(){
		string[] tags = { "ihminen", "lamppu", "akvaario", "vessa", "taulu", "viuhka" };
		// Each amount belongs to the tag at the same index.
		float[] amounts = { 1, 5, 5, 10, 0.5f, 5 };
		for(int n = 0; n < tags.Length; n++){
			string line = Line();
			float before = Meter();
			Click(tags[n]);
			Assert.NotEqual(line, Line());
			Assert.Equal(before + amounts[n], Meter());
		}
	}
	
	[Fact]
	public void GrandmaLowersTheMeterUntilTheOrderThenLeaves(){
		Click("mummo", "mummo");
		Assert.Equal(-100, Meter());
		Assert.False(Find("lika").renderer.enabled);
		Order();
		float before = Meter();
		float y = Find("mummo").transform.position.y;
		Click("mummo");
		Assert.True(Find("lika").renderer.enabled);
		Assert.True(Find("mummo").transform.position.y < y);
		Assert.Equal(before + 500, Meter());
	}
	
	[Fact]
	public void EmptySpaceAndUnknownTagChangeNothing(){
		string line = Line();
		// No object is within 0.1 of (-3, -3), so the ray misses, and no object is tagged "none".
		Restaurant.Click(new Vector3(-3, -3, 0));
		Assert.False(Restaurant.Click("none"));
		Assert.Equal(line, Line());
		Assert.Equal(0, Meter());
		Assert.Empty(audio.played);
	}
}
