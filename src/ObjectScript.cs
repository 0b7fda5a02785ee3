using UnityEngine;

/// <summary>
/// A dish or a glass on the table, eaten or drunk one portion at a time.
/// </summary>
public class ObjectScript : MonoBehaviour {
	
	public int portions = 3;
	
	public void Interact(){
		if(portions > 0){
			portions--;
		}
	}
	
	public bool isFinished(){
		return portions == 0;
	}
}
