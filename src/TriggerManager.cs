/*
 * Runs a point-and-click scene. Every frame it casts a ray from the mouse through the main camera
 * and reacts to the tag of the collider it hits, mostly on clicks. Reactions set caption text in
 * mainText, play one-shot sounds, raise the camera's MeterManager and start MovementScript moves.
 * Boolean flags chain the steps: puhelin and the coats (naulakko, then takki_vihrea) unlock menu,
 * menu reveals menu_auki, and menu_auki enables ordering. The four meal items count into
 * mealCount, and at four the bill (lasku) arrives; clicking it enables the fade. Start must run
 * first to look up and hide the tagged objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TriggerManager : MonoBehaviour {
	
	private GameObject puhelin;
	private GameObject vihertakki;
	private GameObject piru;
	private GameObject menuAuki;
	private GameObject menu;
	private GameObject lasiOma;
	private GameObject lasiPiru;
	private GameObject lasku;
	private GameObject lika;
	private GameObject mummo;
	private GameObject fadeInOut;
	private GameObject kasvi;
	private GameObject kasvi2;
	
	/// <summary>
	/// Start puts index 0 on both plants and a first click swaps in index 1, so at least two
	/// textures are needed.
	/// </summary>
	public Texture[] kasviTextures;
	/// <summary>
	/// Indices 0 through 11 are played below, so at least twelve clips are needed.
	/// </summary>
	public AudioClip[] audioclips;
	
	public Text mainText;
	
	/// <summary>
	/// These flags start false and are never reset, so once a step is unlocked it stays unlocked
	/// for the rest of the scene.
	/// </summary>
	private bool isPuhelin;
	private bool isTakki;
	private bool isMenu;
	private bool isTilaus;
	private bool isLasku;
	private bool isKala;
	private bool isRikki;
	private bool isRikki2;
	
	/// <summary>
	/// Rises by one per finished meal item; the bill sequence starts when it reaches exactly 4.
	/// </summary>
	private int mealCount;
	
	/// <summary>
	/// Each tag must match an object in the scene: FindGameObjectWithTag returns null otherwise,
	/// and the member access that follows throws.
	/// </summary>
	void Start(){
		menuAuki = GameObject.FindGameObjectWithTag("menu_auki");
		// With its renderer and collider off, the open menu is invisible and the ray cannot hit it
		// until the closed menu is clicked.
		menuAuki.renderer.enabled = false;
		menuAuki.collider.enabled = false;
		menuAuki.GetComponent<OnHoverScript>().enabled = false;
	
		vihertakki = GameObject.FindGameObjectWithTag("takki_vihrea");
		puhelin = GameObject.FindGameObjectWithTag("puhelin");
		piru = GameObject.FindGameObjectWithTag("piru");
		menu = GameObject.FindGameObjectWithTag("menu");
		// Hover on the closed menu stays off until the green coat is clicked.
		menu.GetComponent<OnHoverScript>().enabled = false;
		
		lasiOma = GameObject.FindGameObjectWithTag("lasi_oma");
		lasiPiru = GameObject.FindGameObjectWithTag("lasi_piru");
		lasku = GameObject.FindGameObjectWithTag("lasku");
		lika = GameObject.FindGameObjectWithTag("lika");
		// Stays hidden until the second-stage mummo click shows it.
		lika.renderer.enabled = false;
		
		fadeInOut = GameObject.FindGameObjectWithTag("fadein_out");
		// The fade only starts once the bill is clicked.
		fadeInOut.GetComponent<FadeOutScript>().enabled = false;
		mummo = GameObject.FindGameObjectWithTag("mummo");
		
		kasvi = GameObject.FindGameObjectWithTag("kasvi");
		kasvi.renderer.material.mainTexture = kasviTextures[0];
		
		kasvi2 = GameObject.FindGameObjectWithTag("kasvi2");
		kasvi2.renderer.material.mainTexture = kasviTextures[0];
		mainText.text = "Plentiful of human beings. Unknown faces, none I know. Crowds make me very" +
			" uncomfortable. I need to call my master.";
	}
	
	void Update() {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// The meal is done once the four items (rolls, fish, both glasses) have each counted once.
		// isLasku makes the table clearing, the bill's movement and text start only on the first such frame.
		if(mealCount==4){
			if(!isLasku){
				// FinishOrder is started on this object's OrderScript, while the menu_auki click
				// enables the OrderScript on the main camera.
				StartCoroutine(this.gameObject.GetComponent<OrderScript>().FinishOrder());
				isLasku = true;
				lasku.GetComponent<MovementScript>().enabled = true;
				// Initialize gets a target position and a second number; the same call pattern is
				// used for puhelin, piru and mummo.
				lasku.GetComponent<MovementScript>().Initialize(new Vector3(0.017f,-0.291f,-0.009f), 0.02f);
				mainText.text = "This receipt looks edible. I should eat this, would it be okay?";
			}
		}
			
		// Only the nearest collider under the cursor is handled, so one tag reacts per frame.
		if (Physics.Raycast(ray, out hit)) {
			switch(hit.collider.tag){
			case "puhelin":
					// Tapetaan puhelin
				if(Input.GetMouseButtonDown(0)&&!isPuhelin){
					mainText.text = "Welcome, my lord! Let's have fun! Wait...I should probably hang my coat.";
					isPuhelin = true;
					audio.PlayOneShot(audioclips[6],2.0f);
					Camera.main.GetComponent<MeterManager>().riseMeter(500.0f);
				}
					// Tapetaan uudestaan puhelinta
				else if(Input.GetMouseButtonDown(0)&&isPuhelin){
					puhelin.GetComponent<MovementScript>().enabled = true;
					puhelin.GetComponent<MovementScript>().Initialize(new Vector3(0.823f, -0.297f,-1.146f), 0.01f);
					
					piru.GetComponent<MovementScript>().enabled = true;
					// piru keeps its current x and z; only the target height changes.
					piru.GetComponent<MovementScript>().Initialize(new Vector3(piru.transform.position.x,
						-0.104f, piru.transform.position.z), 0.1f);
				}
				break;
				
			case "piru":
				if(Input.GetMouseButtonDown(0)){
					Camera.main.GetComponent<MeterManager>().riseMeter(10.0f);
					// The integer Range excludes its upper bound, so rnd is 0 to 4 and each of the
					// five lines can appear.
					int rnd = UnityEngine.Random.Range(0,5);
					
					switch(rnd){
						case 0:
							mainText.text = "How are you doing, my lord? Do you require another human sacrifice?";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						case 1:
							mainText.text = "What do we do now?";
							audio.PlayOneShot(audioclips[1],3.0f);
							break;
						case 2:
							mainText.text = "He doesn't seem too happy. I should do more to entertain him";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						case 3:
							mainText.text = "I'm so hungry that I could eat a baby.";
							audio.PlayOneShot(audioclips[1],3.0f);
							break;
						case 4:
							mainText.text = "I like hanging out with you. You don't talk much and I " +
								"like silence.";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						default:
							mainText.text = "...";
							break;
					}
				}
				break;
				
			case "naulakko":
					// Tapetaan naulakkoa
				if(Input.GetMouseButtonDown(0)&&!isTakki){
					// Runs once, because isTakki then blocks this branch; the same flag unlocks
					// both coat clicks.
					GameObject.FindGameObjectWithTag("takki_ruskea").transform.localPosition = 
						new Vector3(1.6f,0.38f,0.88f);
					mainText.text = "Oh, woe is me! We have a similar coat here. Have I forgotten the hue of my own?";
					isTakki = true;
				}
				break;
				
			case "takki_ruskea":
				if(Input.GetMouseButtonDown(0)&&isTakki){
					mainText.text = "It's my brown coat. My only coat.";
					audio.PlayOneShot(audioclips[2], 9.0f);
				}
				break;
				
			case "takki_vihrea":
				// Only isTakki guards this branch, so each click adds another 100 to the meter and
				// replays the sound.
				if(Input.GetMouseButtonDown(0)&&isTakki){
					GameObject.FindGameObjectWithTag("takki_vihrea").transform.localPosition = 
						new Vector3(-112.5f,110.9f, 1.07013f);
					mainText.text = "Surely one of these two ain't mine. I should take one with me, just in case.";
					Camera.main.GetComponent<MeterManager>().riseMeter(100.0f);
					isMenu = true;
					menu.GetComponent<OnHoverScript>().enabled = true;
					audio.PlayOneShot(audioclips[7],3.0f);
				}
				break;
				
			case "menu":
				// Needs both the first phone click and the green coat; destroying the closed menu
				// keeps this case from firing again.
				if(Input.GetMouseButtonDown(0)&&isMenu&&isPuhelin){
					mainText.text = "I'm ordering either rolls or fried fish...both? Drinks - we need drinks for two. Hmm... " +
						"the text is upside-down, is it a Chinese thing?";
					menuAuki.renderer.enabled = true;
					menuAuki.collider.enabled = true;
					menuAuki.GetComponent<OnHoverScript>().enabled = true;
					audio.PlayOneShot(audioclips[7],9.0f);
					Camera.main.GetComponent<MeterManager>().riseMeter(100.0f);
					Destroy(hit.transform.gameObject);
				}
				break;
				
			case "menu_auki":
				// Reachable only after the menu case turned this collider on; destroying it makes
				// the order one-time, and isTilaus switches mummo to her second reaction.
				if(Input.GetMouseButtonDown(0)&&isMenu){
					Camera.main.GetComponent<OrderScript>().enabled = true;
					Camera.main.GetComponent<MeterManager>().riseMeter(200.0f);
					mainText.text = "Well, the service seems fast enough.";
					isTilaus = true;
					audio.PlayOneShot(audioclips[7],9.0f);
					Destroy(hit.transform.gameObject);
				}
				break;
				
			case "rulla":
				// This check runs on every frame the item is under the cursor, not only on clicks.
				// Turning off the collider stops later rays from hitting the item, so each item
				// adds to mealCount only once and can no longer be interacted with.
				if(hit.transform.gameObject.GetComponent<ObjectScript>().isFinished()){
					mealCount++;
					hit.transform.collider.enabled=false;
				}
				// Unlike the other items, rolls react when the button is released, not when it is
				// pressed.
				if(Input.GetMouseButtonUp(0)){
					hit.collider.gameObject.GetComponent<ObjectScript>().Interact();
					mainText.text="Rolls satiate me. They are aerodynamically efficient for throwing, too!";
				}
				break;
				
			case "kala":
				if(hit.transform.gameObject.GetComponent<ObjectScript>().isFinished()){
					mealCount++;
					hit.transform.collider.enabled=false;
				}
				if(Input.GetMouseButtonDown(0)){
					mainText.text="Are you not hungry? Well, I'll eat these too if you don't mind...";
					hit.collider.gameObject.GetComponent<ObjectScript>().Interact();
				}
				break;
				
			case "lasi_oma":
				if(hit.transform.gameObject.GetComponent<ObjectScript>().isFinished()){
					mealCount++;
					hit.transform.collider.enabled=false;
				}
				if(Input.GetMouseButtonDown(0)){
					mainText.text="Sip sip.";
					hit.collider.gameObject.GetComponent<ObjectScript>().Interact();
				}
				break;
				
			case "lasi_piru":
				if(hit.transform.gameObject.GetComponent<ObjectScript>().isFinished()){
					mealCount++;
					hit.transform.collider.enabled=false;
				}
				if(Input.GetMouseButtonDown(0)){
					mainText.text="Sip sip.";
					hit.collider.gameObject.GetComponent<ObjectScript>().Interact();
				}
				break;
				
			case "lasku":
				// isLasku is set only in the mealCount block, so the bill ignores clicks until the
				// meal is done.
				if(Input.GetMouseButtonDown(0)&&isLasku){
					mainText.text = "It's edible! Do you want a slice, my master?";
					fadeInOut.GetComponent<FadeOutScript>().enabled = true;
					audio.PlayOneShot(audioclips[8],2.0f);
					Destroy(hit.transform.gameObject);
				}
				break;
				
			case "kasvi":
				// The first click swaps to the second texture, lowers the plant to y = -0.6 and
				// moves its first child to the same position; isRikki then limits later clicks to
				// a 10-point rise instead of 300.
				if(Input.GetMouseButtonDown(0)&&!isRikki){
					mainText.text = "It's green and complete waste of space. I should complain loudly!";
					hit.transform.renderer.material.mainTexture = kasviTextures[1];
					hit.transform.position = new Vector3(hit.transform.position.x, -0.6f, hit.transform.position.z);
					hit.transform.GetChild(0).transform.position = new Vector3(hit.transform.position.x,
						hit.transform.position.y,hit.transform.position.z);
					Camera.main.GetComponent<MeterManager>().riseMeter(300.0f);
					audio.PlayOneShot(audioclips[10],2.0f);
					isRikki = true;
				}
				else if(Input.GetMouseButtonDown(0)&&isRikki){
					mainText.text = "It's destroyed. Dealt with. Good job!";
					Camera.main.GetComponent<MeterManager>().riseMeter(10.0f);
				}
				break;
				
			case "kasvi2":
				// Same as kasvi but lowers to y = -0.9 and uses its own flag, isRikki2, so the two
				// plants are tracked separately.
				if(Input.GetMouseButtonDown(0)&&!isRikki2){
					mainText.text = "It's green and complete waste of space. I should complain loudly!";
					hit.transform.renderer.material.mainTexture = kasviTextures[1];
					hit.transform.position = new Vector3(hit.transform.position.x, -0.9f, hit.transform.position.z);
					hit.transform.GetChild(0).transform.position = new Vector3(hit.transform.position.x,
						hit.transform.position.y,hit.transform.position.z);
					Camera.main.GetComponent<MeterManager>().riseMeter(300.0f);
					audio.PlayOneShot(audioclips[10],3.0f);
					isRikki2 = true;
				}
				else if(Input.GetMouseButtonDown(0)&&isRikki2){
					mainText.text = "It's destroyed. Dealt with. Good job!";
					Camera.main.GetComponent<MeterManager>().riseMeter(10.0f);
				}
				break;
				
			case "ihminen":
				if(Input.GetMouseButtonDown(0)){
					Camera.main.GetComponent<MeterManager>().riseMeter(1.0f);
					// rnd is 0 to 3 here, matching the four cases.
					int rnd = UnityEngine.Random.Range(0,4);
					
					switch(rnd){
						case 0:
							mainText.text = "Puny human beings. They judge my every movement. I should " +
								"avoid direct contact.";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						case 1:
							mainText.text = "They talk. Are they aware of my presence? Are they talking about me?";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						case 2:
							mainText.text = "Keep the distance and avert the gaze...";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						case 3:
							mainText.text = "Shall I sing a birthday song?";
							audio.PlayOneShot(audioclips[0],3.0f);
							break;
						default:
							break;
					}
				}
				break;
				
			case "lamppu":
				if(Input.GetMouseButtonDown(0)){
					Camera.main.GetComponent<MeterManager>().riseMeter(5.0f);
					// rnd is 0 to 2, matching the three lines; no sound is played for this tag.
					int rnd = UnityEngine.Random.Range(0,3);
					
					switch(rnd){
						case 0:
							mainText.text = "It's needlessly bright. Are you scared too, my bestest friend?";
							break;
						case 1:
							mainText.text = "Does this thing radiate? I don't want to glow.";
							break;
						case 2:
							mainText.text = "Is it a light bulb or an eco-bulb?";
							break;
						default:
							break;
					}
				}
				break;
				
			case "akvaario":
				if(Input.GetMouseButtonDown(0)){
					audio.PlayOneShot(audioclips[3],1.5f);
					Camera.main.GetComponent<MeterManager>().riseMeter(5.0f);
					int rnd = UnityEngine.Random.Range(0,3);
					
					switch(rnd){
						case 0:
							mainText.text = "Those fishes are staring at me. What do they want from me?";
							break;
						case 1:
							mainText.text = "STOP STARING AT ME.";
							break;
						case 2:
							mainText.text = "One day I'll be a fish.";
							break;
						default:
							break;
					}
				}
				break;
				
			case "vessa":
				if(Input.GetMouseButtonDown(0)){
					audio.PlayOneShot(audioclips[4],3.0f);
					mainText.text = "I should go and flush a toilet. That will silence the whispers in my head for a while.";
					Camera.main.GetComponent<MeterManager>().riseMeter(10.0f);
				}
				break;
				
			case "taulu":
				if(Input.GetMouseButtonDown(0)){
					mainText.text = "It's a painting. I hate arts.";
					Camera.main.GetComponent<MeterManager>().riseMeter(0.5f);
				}
				break;
				
			case "viuhka":
				if(Input.GetMouseButtonDown(0)){
					mainText.text = "I reckon it's some sort local weaponry.";
					audio.PlayOneShot(audioclips[7],3.0f);
					Camera.main.GetComponent<MeterManager>().riseMeter(5.0f);
				}
				break;
				
			case "mummo":
				// Before the order this click passes -50 to riseMeter.
				if(Input.GetMouseButtonDown(0)&&!isTilaus){
					audio.PlayOneShot(audioclips[5],3.0f);
					mainText.text = "I will punch that thing in the face if it intimidates me.";
					Camera.main.GetComponent<MeterManager>().riseMeter(-50.0f);
				}
				// After the order nothing stops this branch, so every click replays the three
				// sounds, adds 500 again and restarts her move.
				if(Input.GetMouseButtonDown(0)&&isTilaus){
					audio.PlayOneShot(audioclips[9],3.0f);
					audio.PlayOneShot(audioclips[10],3.0f);
					audio.PlayOneShot(audioclips[11],3.0f);
					mainText.text = "She's frightening me! Tasty roll, repel her!";
					lika.renderer.enabled = true;
					mummo.GetComponent<MovementScript>().enabled = true;
					mummo.GetComponent<MovementScript>().Initialize(new Vector3(0.017f,-10.291f,-0.009f), 0.02f);
					Camera.main.GetComponent<MeterManager>().riseMeter(500.0f);
				}
				break;
				
			default:
				break;
			}
		}		
	}
	
	/// <summary>
	/// Only waits the given number of seconds, and only when started with StartCoroutine.
	/// </summary>
	private IEnumerator Wait(float seconds)
    {
    		yield return new WaitForSeconds(seconds);
    }
	
}
