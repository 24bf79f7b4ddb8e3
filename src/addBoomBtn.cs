/*
 * Runs a timed factory that hands out one Boom item every 8 hours. DataKey_BoomStartTime and
 * DataKey_BoomCanRec in GameDataManager carry the state. Update counts down from the stored start
 * time and sets CanRec once 8 hours pass, and OnClick then claims the item and restarts the clock.
 * When nothing is ready, OnClick opens a prompt whose confirm spends 10 diamonds to set CanRec at
 * once.
 */
using UnityEngine;
using System;

public class addBoomBtn : MonoBehaviour {
	public UILabel labal;

	public GameObject lqSprite;

	public GameObject tipKejilingqu;//领取奖励面板
	public UILabel tiplabel;//领取文字
	public UISprite tipimage;

	//共用
	//确认 or 去购买
	public GameObject tipPanel;//提示确定购买面板
	public UILabel buylqLabel;//购买文字
	public UILabel lackLabel;//是否进行钻石兑换
	public GameObject confirmBtn;
	public GameObject cancelBtn;
	public GameObject labelStar;

	TimeSpan ts;

	// Use this for initialization
	void Start () {

	}

	void OnConfirmBtn(){

		if(GameManager.Instance.diamond<10){
			
			GameManager.Instance.ifShowBuyPanelFirst=true;
			Globals.mSDKAgent.mmApis.Call("EventTrack", "69","1");
			Globals.OnShowPanel ("ShangDian", false);
			
		}else{
			GameManager.Instance.diamond-=10;
			// Setting CanRec makes the next click claim the item; it does not raise BoomNum
			// itself.
			GameDataManager.Instance().OnSetValue("DataKey_BoomCanRec",true);
			
		}
		tipPanel.SetActive(false);
	}
	
	
	void OnCloseTips(){
		tipPanel.SetActive(false);
	}
	void OnClick(){
		if(GameDataManager.Instance().OnGetBoolValue("DataKey_BoomCanRec")){
			// The start time is stored as a Windows file-time long and read back in Update through
			// DateTime.FromFileTime.
			GameDataManager.Instance().OnSetValue("DataKey_BoomStartTime", System.DateTime.Now.ToFileTime());
			labal.text="冷却中8小时";
			GameDataManager.Instance().OnSetValue("DataKey_BoomCanRec",false);
			tiplabel.text="获得了1枚\n核弹。";
			tipimage.spriteName="card-yuanzidan";
			tipKejilingqu.SetActive(true);
			GameManager.Instance.BoomNum++;
		}else{
			//Initialize
			if(!confirmBtn.GetComponent<CCommonBtn>()){
				// Assigning Click with = replaces any handler bound earlier, so confirm and cancel
				// call only this class's methods.
				confirmBtn.AddComponent<CCommonBtn>().Click=new CCommonBtn.ClickDelegate(OnConfirmBtn);
			}else{
				confirmBtn.GetComponent<CCommonBtn>().Click=new CCommonBtn.ClickDelegate(OnConfirmBtn);
			}
			
			if(!cancelBtn.GetComponent<CCommonBtn>()){
				cancelBtn.AddComponent<CCommonBtn>().Click=new CCommonBtn.ClickDelegate(OnCloseTips);
			}else{
				cancelBtn.GetComponent<CCommonBtn>().Click=new CCommonBtn.ClickDelegate(OnCloseTips);
			}
			
			//Only Show Diamond Need Panel
			
			buylqLabel.text="您是否需要花费10 加速核弹弹工厂生产？\n  加速后可立即从核弹工厂获得核弹一枚";
			if(GameManager.Instance.diamond<10){
				lackLabel.gameObject.SetActive(true);
			}else{
				lackLabel.gameObject.SetActive(false);
			}
			labelStar.SetActive(false);
			buylqLabel.gameObject.SetActive(true);
			
			tipPanel.SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Without a stored start time, or a positive OnCheckBaoyueLastSecond result, Update exits
		// before touching the label or lqSprite.
		if(GameDataManager.Instance().HasKey("DataKey_BoomStartTime") || GameManager.Instance.OnCheckBaoyueLastSecond(GameManager.EBaoyueType.FactoryBoom)>0){

			if(!GameDataManager.Instance().OnGetBoolValue("DataKey_BoomCanRec")){
				ts=System.DateTime.Now - System.DateTime.FromFileTime(GameDataManager.Instance().OnGetLongValue("DataKey_BoomStartTime"));

				if(ts.TotalHours >= 8){
					GameDataManager.Instance().OnSetValue("DataKey_BoomStartTime", System.DateTime.Now.ToFileTime());
					GameDataManager.Instance().OnSetValue("DataKey_BoomCanRec",true);
					labal.text="可领取";
				}
				// Label examples: 2h30m10s elapsed shows 6 hours left, 7h15m shows 45 minutes, and
				// 7h59m20s shows 40 seconds.
				if(ts.Hours >= 7 && ts.Hours < 8){
					if(ts.Minutes<59 && ts.Minutes>=0){
						labal.text="冷却中"+(60-ts.Minutes).ToString()+"分钟";
					}else if(ts.Minutes>=59){
						labal.text="冷却中"+(60-ts.Seconds).ToString()+"秒";
					}
				}
				if(ts.Hours >= 0 && ts.Hours < 7 && ts.Seconds>0){
					labal.text="冷却中"+(8-ts.Hours).ToString()+"小时";
				}
			}
		}else{
			return;
		}
		
		// When the item is claimable, lqSprite shows and the label is emptied, including in the
		// frame the timer runs out.
		if(GameDataManager.Instance().OnGetBoolValue("DataKey_BoomCanRec")){
			labal.text=string.Empty;
			lqSprite.SetActive(true);
		}else{
			lqSprite.SetActive(false);
		}
	}
}
