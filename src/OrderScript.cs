using UnityEngine;
using System.Collections;

/// <summary>
/// Serves the ordered dishes when it is turned on and clears the table once the meal is done.
/// </summary>
public class OrderScript : MonoBehaviour {
	
	public float clearDelay = 2.0f;
	
	private GameObject[] dishes;
	
	void Start(){
		dishes = new GameObject[]{ GameObject.FindGameObjectWithTag("rulla"), GameObject.FindGameObjectWithTag("kala"),
			GameObject.FindGameObjectWithTag("lasi_oma"), GameObject.FindGameObjectWithTag("lasi_piru") };
		foreach(GameObject dish in dishes){
			dish.renderer.enabled = true;
			dish.collider.enabled = true;
		}
	}
	
	public IEnumerator FinishOrder(){
		yield return new WaitForSeconds(clearDelay);
		foreach(GameObject dish in dishes){
			Destroy(dish);
		}
	}
}
