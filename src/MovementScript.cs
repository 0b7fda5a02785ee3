using UnityEngine;

/// <summary>
/// Moves its object towards a target, one step a frame, and turns itself off on arrival.
/// </summary>
public class MovementScript : MonoBehaviour {
	
	private Vector3 target;
	private float speed;
	
	public void Initialize(Vector3 target, float speed){
		this.target = target;
		this.speed = speed;
	}
	
	void Update(){
		transform.position = Vector3.MoveTowards(transform.position, target, speed);
		if(transform.position.Equals(target)){
			enabled = false;
		}
	}
}
