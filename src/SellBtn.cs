/*
 * Sells the tower behind Globals.mDataCenter.ClickButton. OnClick refunds its
 * soldierData.sellPrice into GameManager.Instance.mTotalMoney, destroys it with DestroyOneTower
 * and hides the UpLevelHUD's ulHUD. Update moves the button and shows the sell price every frame.
 */
using UnityEngine;

public class SellBtn : MonoBehaviour {
	/// <summary>
	/// 出售所需要的金额
	/// </summary>
	public UILabel sellMLabel;


	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick(){ 
		if(Globals.mDataCenter.ClickButton != null){
			
			Transform parent = this.transform.parent;
			AudioManager.Play2D(AudioManager.GSCS);
			parent.GetComponent<UpLevelHUD>().gameController.isHaveUphud=false;
			// The cCreatureBase that holds the price is read from the root transform of the
			// clicked object.
			cCreatureBase curT=(Globals.mDataCenter.ClickButton.transform.root).gameObject.GetComponent<cCreatureBase>();
			GameManager.Instance.mTotalMoney +=curT.soldierData.sellPrice;
			GameManager.Instance.DestroyOneTower(curT);
			parent.GetComponent<UpLevelHUD>().gameController.ulHUD.SetActive(false);
			parent.GetComponent<UpLevelHUD>().gameController.ulHUD.transform.Translate (1000,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	if(Globals.mDataCenter.ClickButton != null){
			// While the selection lies in the band x -7..-6, z 15..20, the button moves to an
			// alternate spot; anywhere else it uses its default place.
			if(Globals.mDataCenter.ClickButton.transform.position.z < 20
			   && Globals.mDataCenter.ClickButton.transform.position.z > 15
			   && Globals.mDataCenter.ClickButton.transform.position.x >-7
			   && Globals.mDataCenter.ClickButton.transform.position.x < -6){
				transform.localPosition = new Vector3(122.95f, 14.7f, 0.0041f);
			}else{
				transform.localPosition = new Vector3(0, -78.07f, 0.0041f); 
			}
			
			sellMLabel.text = ((Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.sellPrice).ToString();
		}
	}
}
