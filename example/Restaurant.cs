/*
 * Builds the restaurant scene in the engine's object list and then drives it. Build resets the
 * engine, creates tagged objects that each have a renderer and a collider, attaches the game
 * scripts and a camera that carries the managers, and runs one frame. Click(tag) looks up the
 * object with that tag and clicks at its position. Click(point) holds the button for one frame,
 * then releases it and runs sixty more frames. Main prints the opening line, then clicks each
 * trimmed input line as a tag and prints the text, the meter and the clips played during that
 * click.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the restaurant scene, runs its frames and clicks the tags read
/// from standard input, one a line.
/// </summary>
public static class Restaurant {
	
	/// <summary>
	/// Builds the scene as its scene file would hold it and runs the first frame.
	/// </summary>
	public static void Build(){
		// Clears objects, routines, input and time, so each call to Build, one per test, starts
		// from an empty scene.
		Engine.Reset();
		string[] row = { "naulakko", "takki_ruskea", "takki_vihrea", "menu", "menu_auki", "rulla", "kala", "lasi_oma",
			"lasi_piru", "lika", "ihminen", "lamppu", "akvaario", "vessa", "taulu", "viuhka" };
		// The x positions run from -4.0 (n = 0) to 3.5 (n = 15), 0.5 apart. Colliders are 0.2
		// wide, so a click at one object's position hits only that object.
		for(int n = 0; n < row.Length; n++){
			Add(row[n], 0.5f * n - 4.0f, 1.5f);
		}
		// These movers start disabled, and the engine calls Start and Update only on enabled
		// scripts, so these objects stay still until something enables the mover.
		Add("puhelin", 0.823f, 0.5f).AddComponent<MovementScript>().enabled = false;
		Add("piru", -0.5f, 0.5f).AddComponent<MovementScript>().enabled = false;
		Add("lasku", 0.017f, -1.0f).AddComponent<MovementScript>().enabled = false;
		Add("mummo", 0.017f, -2.0f).AddComponent<MovementScript>().enabled = false;
		// The leaves start with a local position of zero, so once parented their position equals
		// the plant's and follows it when the plant moves.
		new GameObject("kasvi leaves").transform.parent = Add("kasvi", -1.0f, 0.5f).transform;
		new GameObject("kasvi2 leaves").transform.parent = Add("kasvi2", -1.5f, 0.5f).transform;
		// Dishes start hidden, and their disabled colliders make Physics.Raycast skip them, so
		// they can't be clicked until they are served.
		foreach(string tag in new[]{ "rulla", "kala", "lasi_oma", "lasi_piru" }){
			GameObject dish = GameObject.FindGameObjectWithTag(tag);
			dish.AddComponent<ObjectScript>();
			dish.renderer.enabled = false;
			dish.collider.enabled = false;
		}
		GameObject.FindGameObjectWithTag("menu").AddComponent<OnHoverScript>();
		GameObject.FindGameObjectWithTag("menu_auki").AddComponent<OnHoverScript>();
		
		// The fade object has no collider, so the ray passes through it to the objects behind. Its
		// alpha starts at 0.
		GameObject fade = new GameObject("fade");
		fade.tag = "fadein_out";
		fade.transform.position = new Vector3(0, 0, -5);
		fade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		fade.AddComponent<FadeOutScript>();
		
		// A ray starts at the camera's z of -10 and runs along +z, so every object at z 0 lies
		// ahead of it.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		TriggerManager trigger = camera.AddComponent<TriggerManager>();
		trigger.mainText = new GameObject("Main Text").AddComponent<Text>();
		// Twelve clips named clip0 to clip11, so Main's output can name each played clip.
		trigger.audioclips = Enumerable.Range(0, 12).Select(n => new AudioClip{ name = "clip" + n }).ToArray();
		trigger.kasviTextures = new Texture[]{ new Texture{ name = "kasvi" }, new Texture{ name = "kasvi_rikki" } };
		MeterManager meter = camera.AddComponent<MeterManager>();
		meter.meterText = new GameObject("Meter").AddComponent<Text>();
		// Starts at "0" because the tests parse this text as a float.
		meter.meterText.text = "0";
		camera.AddComponent<OrderScript>().enabled = false;
		camera.AddComponent<cursorScript>().cursorTexture = new Texture2D{ name = "cursor" };
		// This first frame calls Start on every enabled script, then Update.
		Engine.Frame();
	}
	
	static GameObject Add(string tag, float x, float y){
		GameObject added = new GameObject(tag);
		added.tag = tag;
		added.transform.position = new Vector3(x, y, 0);
		added.AddComponent<Renderer>();
		added.AddComponent<Collider>();
		return added;
	}
	
	/// <summary>
	/// Clicks the object that carries the tag; false when no object carries it.
	/// </summary>
	public static bool Click(string tag){
		// Returns the first object in the list that has the tag, or null once that object is
		// destroyed.
		GameObject target = GameObject.FindGameObjectWithTag(tag);
		if(target != null){
			Click(target.transform.position);
		}
		return target != null;
	}
	
	/// <summary>
	/// Presses the button over a point for a frame, releases it the next and runs a second of frames.
	/// </summary>
	public static void Click(Vector3 point){
		// The engine's ray uses this x and y directly as a world position.
		Input.mousePosition = point;
		// Frame clears input when it ends, so "down" is seen only in this frame and "up", set
		// next, only in the first of the following frames.
		Input.SetButton(true);
		Engine.Frame();
		Input.SetButton(false);
		// Sixty frames at 1/60 s each add one second of engine time. Routines waiting longer than
		// that stay queued.
		for(int frame = 0; frame < 60; frame++){
			Engine.Frame();
		}
	}
	
	static void Main(){
		Build();
		TriggerManager trigger = Camera.main.GetComponent<TriggerManager>();
		AudioSource audio = Camera.main.GetComponent<AudioSource>();
		Console.WriteLine(trigger.mainText.text);
		string line;
		while((line = Console.ReadLine()) != null){
			string tag = line.Trim();
			// Counting the played clips beforehand lets Skip list only the clips played by this
			// click.
			int played = audio.played.Count;
			if(!Click(tag)){
				Console.WriteLine("No object is tagged " + tag + ".");
				continue;
			}
			Console.WriteLine(tag + ": " + trigger.mainText.text + " [meter " + Camera.main.GetComponent<MeterManager>().meterText.text +
				"; clips: " + string.Join(", ", audio.played.Skip(played).Select(clip => clip.name)) + "]");
		}
	}
}
