/*
 * Upgrades the tower selected in Globals.mDataCenter.ClickButton. OnClick checks the next level's
 * cost against GameManager's money. For towers flagged isPreGold it either charges 60 diamonds
 * once or opens the buy prompt. On success it spawns the UpLevelHUD effect, levels the tower,
 * deducts the cost and hides the HUD. Update places the button and picks its sprite from
 * affordability, then uses checkGoldBuy to mark gold targets as bought or show the gold sprite.
 */
using UnityEngine;

public class UpBtn : MonoBehaviour {
	/// <summary>
	/// 升级所需要的金额
	/// </summary>
	public  UILabel 		upMLabel;
	public  bool			isClick=false;

	public GameObject buyttip;
	public UILabel label2tip;

	int index;

	// Use this for initialization
	void Awake() {
	
	}


	void Start () {
	index=100;
	}
	
	void OnClick(){

		if(Globals.mDataCenter.ClickButton!=null)
		{
				// goldIndex is 1-based; subtracting one gives the MallGoldTower slot, e.g.
				// goldIndex 3 reads slot 2.
				index =Globals.mDataCenter.ClickButton.GetComponent<cTowerBase>().goldIndex-1;
				cCreatureBase cur=(Globals.mDataCenter.ClickButton.transform.root).gameObject.GetComponent<cCreatureBase>();

				// With no levelUpTarget, or too little money, the click does nothing.
				if(cur.soldierData.levelUpTarget!=null && GameManager.Instance.mTotalMoney>=cur.soldierData.levelUpCost)
				{

				 // An unbought gold upgrade with under 60 diamonds stops here: the prompt opens
				 // with whichSkillWindowToShow set to 9, and nothing is levelled or charged.
				 if(index!=100 && !GameManager.Instance.MallGoldTower[index] && Globals.mDataCenter.ClickButton.GetComponent<cTowerBase>().isPreGold && GameManager.Instance.diamond<60)
				 {

					label2tip.text="您当前钻石不足\n是否前去购买？";
					buyttip.SetActive(true);
					GameManager.Instance.whichSkillWindowToShow=9;

				 }else{


					// The 60 diamonds are taken only while the slot is unrecorded; once
					// SetMallGoldTower records it, later upgrades skip this charge. For example,
					// 75 diamonds leave 15.
					if(Globals.mDataCenter.ClickButton.GetComponent<cTowerBase>().isPreGold && !GameManager.Instance.MallGoldTower[index] && GameManager.Instance.diamond>=60) {

							GameManager.Instance.diamond-=60;
							GameManager.Instance.SetMallGoldTower(index,true);
					}

					Transform parent = this.transform.parent;

					Instantiate(parent.GetComponent<UpLevelHUD>().upPS, Globals.mDataCenter.ClickButton.transform.position, parent.GetComponent<UpLevelHUD>().upPS.transform.rotation);

					AudioManager.Play2D(AudioManager.GSJZ);
					
					// The level-up runs before the cost is taken off; ClickButton then holds the new
					// level, so the cost is the one read from cur before it.
					Globals.mDataCenter.ClickButton.GetComponent<cTowerBase>().OnLevelUp();
					
					GameManager.Instance.mTotalMoney -= cur.soldierData.levelUpCost;
					parent.GetComponent<UpLevelHUD>().gameController.isHaveUphud=false;
					parent.GetComponent<UpLevelHUD>().gameController.ulHUD.SetActive(false);
					parent.GetComponent<UpLevelHUD>().gameController.ulHUD.transform.Translate (1000,0,0);
					// isClick is raised only while gameController.isYDING is set.
					if(parent.GetComponent<UpLevelHUD>().gameController.isYDING){
						isClick=true;
					}
				}

   }
}

	}
	
	// Update is called once per frame
	void Update () {
		if(Globals.mDataCenter.ClickButton != null){
			Debug.Log(Globals.mDataCenter.ClickButton.name + "???????????????");
			if(Globals.mDataCenter.ClickButton.transform.position.z < 16
			   && Globals.mDataCenter.ClickButton.transform.position.z > 2
			   && Globals.mDataCenter.ClickButton.transform.position.x > 6.6f
			   && Globals.mDataCenter.ClickButton.transform.position.x < 6.7f){
				transform.localPosition = new Vector3(-109f, 14.7f, 0.0041f);
			}else{
				transform.localPosition = new Vector3(0, 137.9491f, 0.0041f);
			}

		cCreatureBase cur=(Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>();
		// Sprite choice: updateBtnc with the cost label hidden when no further level exists,
		// updateBtna when money covers levelUpCost, and updateBtnb when it does not.
		if(cur.soldierData.levelUpTarget==null)
		{
			  this.GetComponentInChildren<UISprite>().spriteName="updateBtnc";
			  upMLabel.enabled=false;
		}else{
				upMLabel.enabled=true;
				if(GameManager.Instance.mTotalMoney>=cur.soldierData.levelUpCost)
				{
						this.GetComponentInChildren<UISprite>().spriteName="updateBtna";
				}else{
						this.GetComponentInChildren<UISprite>().spriteName="updateBtnb";
				}
				upMLabel.text=(cur.soldierData.levelUpCost).ToString();
		 }



			// Each name is a level-up target paired with the slot number handed to
			// CheckMallGoldTower; targets that match none of them are left alone.
			checkGoldBuy("Tower01-4",0);
			checkGoldBuy("Tower05-4",1);
			checkGoldBuy("Tower06-4",2);
			checkGoldBuy("Tower11-4",3);
			checkGoldBuy("Tower08-4",4);
			checkGoldBuy("Tower09-4",5);
			checkGoldBuy("Tower04-4",6);
			checkGoldBuy("Tower03-4",7);
			checkGoldBuy("Tower02-4",8);
			checkGoldBuy("Tower12-4",9);
			checkGoldBuy("Tower13-4",10);
			checkGoldBuy("Tower10-4",11);
}
	}

	/// <summary>
	/// Runs after the sprite choice above. For a matching unbought gold target, its huangjinta
	/// sprite replaces updateBtna or updateBtnb; a bought one sets soldierData.isbuy instead.
	/// </summary>
	void checkGoldBuy(string name,int index)//防止在Tower的重新升级选择的时候把已经更新为黄金Tower的也给更新回去的情况
	{

		if(((Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.levelUpTarget==null))
		{
			return;
		}
		if(((Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.levelUpTarget).name==name)
		{
			if(!GameManager.Instance.CheckMallGoldTower(index))//如果是点击后，最后选择的不作为,不购买黄金塔
			{
				(Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.levelUpTarget.name=name;
				this.GetComponentInChildren<UISprite>().spriteName="huangjinta";
			}else{
				(Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.isbuy  =true;
				(Globals.mDataCenter.ClickButton.transform.root).GetComponent<cCreatureBase>().soldierData.levelUpTarget.name=name;
			}
		}

	}

}
