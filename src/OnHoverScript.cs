using UnityEngine;

/// <summary>
/// Tints its object while the pointer is over it and gives the colour back when it leaves.
/// </summary>
public class OnHoverScript : MonoBehaviour {
	
	public Color hoverColor = new Color(1.0f, 0.8f, 0.4f, 1.0f);
	
	private Color startColor;
	
	void Start(){
		startColor = renderer.material.color;
	}
	
	void Update(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		bool isOver = Physics.Raycast(ray, out hit) && hit.transform == transform;
		renderer.material.color = isOver ? hoverColor : startColor;
	}
}
