using UnityEngine;

/// <summary>
/// Retry button; leaves the battle for the result panel.
/// </summary>
public class againBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick(){
		// Static call, so no controller reference has to be set.
		cMainController.changeToResultPanel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
