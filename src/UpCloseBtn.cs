using UnityEngine;

/// <summary>
/// Close button for the upgrade HUD; the click has no effect.
/// </summary>
public class UpCloseBtn : MonoBehaviour {
	public bool isDown=false;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnClick(){

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
