using UnityEngine;

/// <summary>
/// Settings button; shows the sound panel and starts background music on load.
/// </summary>
public class SheZhiBtn : MonoBehaviour {
	public GameObject soundsUI;

	// Use this for initialization
	void Start (){ 
	 BgmManager.PlayBGM (BgmManager.ZYY);
	}
	
	void OnClick(){
			// Only opens the panel; closing it is left to the panel itself.
			soundsUI.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
