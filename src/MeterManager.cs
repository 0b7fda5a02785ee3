using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the meter's total and shows it on screen.
/// </summary>
public class MeterManager : MonoBehaviour {
	
	public Text meterText;
	
	private float meter;
	
	public void riseMeter(float amount){
		meter += amount;
		meterText.text = meter.ToString();
	}
}
