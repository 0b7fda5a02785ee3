using UnityEngine;

/// <summary>
/// Fades the view out: raises its object's alpha a step each frame until it is opaque.
/// </summary>
public class FadeOutScript : MonoBehaviour {
	
	public float step = 0.02f;
	
	void Update(){
		Color color = renderer.material.color;
		color.a = Mathf.Min(color.a + step, 1.0f);
		renderer.material.color = color;
	}
}
