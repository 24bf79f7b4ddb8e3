/*
 * Runs a timed factory that grants one Freeze item per 8 hours, with its state kept in
 * GameDataManager under DataKey_FreezeStartTime and DataKey_FreezeCanRec. Update turns the time
 * elapsed since the start into a countdown label and sets CanRec after 8 hours. OnClick claims the
 * item, increments FreezeNum and restarts the timer. When nothing is ready, OnClick opens the
 * prompt instead, and its confirm costs 2 diamonds.
 */
using UnityEngine;
using System;

public class addFreezeBtn : MonoBehaviour {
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
		
		// With fewer than 2 diamonds, confirm opens the ShangDian panel after sending EventTrack
		// 69; the prompt closes on both paths.
		if(GameManager.Instance.diamond<2){
			
			GameManager.Instance.ifShowBuyPanelFirst=true;
			Globals.mSDKAgent.mmApis.Call("EventTrack", "69","1");
			Globals.OnShowPanel ("ShangDian", false);
			
		}else{
			GameManager.Instance.diamond-=2;
			GameDataManager.Instance().OnSetValue("DataKey_FreezeCanRec",true);
			
		}
		tipPanel.SetActive(false);
	}
	
	
	void OnCloseTips(){
		tipPanel.SetActive(false);
	}
	void OnClick(){
		if(GameDataManager.Instance().OnGetBoolValue("DataKey_FreezeCanRec")){
			// Claiming resets the start time to now, so the next item is due 8 hours after this
			// click.
			GameDataManager.Instance().OnSetValue("DataKey_FreezeStartTime", System.DateTime.Now.ToFileTime());
			labal.text="冷却中8小时";
			GameDataManager.Instance().OnSetValue("DataKey_FreezeCanRec",false);
			tiplabel.text="获得了1枚\n急冻弹。";
			tipimage.spriteName="card-bingdongdan";
			tipKejilingqu.SetActive(true);
			GameManager.Instance.FreezeNum++;
		}else{
			//Initialize
			if(!confirmBtn.GetComponent<CCommonBtn>()){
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
			
			buylqLabel.text="您是否需要花费2 加速急冻弹工厂生产？\n加速后可立即从急冻弹工厂获得急冻弹一枚";
			// lackLabel appears only when diamonds fall short of the 2 the confirm would take.
			if(GameManager.Instance.diamond<2){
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
		
		// Update stays idle until a start time has been saved or OnCheckBaoyueLastSecond reports a
		// value above zero for FactoryFreeze.
		if(GameDataManager.Instance().HasKey("DataKey_FreezeStartTime") || GameManager.Instance.OnCheckBaoyueLastSecond(GameManager.EBaoyueType.FactoryFreeze)>0){

			if(!GameDataManager.Instance().OnGetBoolValue("DataKey_FreezeCanRec")){
				ts=System.DateTime.Now - System.DateTime.FromFileTime(GameDataManager.Instance().OnGetLongValue("DataKey_FreezeStartTime"));
				// Past 8 hours the start time is rewritten to now and CanRec is set, so the
				// countdown stops until the next claim.
				if(ts.TotalHours >= 8){
					GameDataManager.Instance().OnSetValue("DataKey_FreezeStartTime", System.DateTime.Now.ToFileTime());
					GameDataManager.Instance().OnSetValue("DataKey_FreezeCanRec",true);
					labal.text="可领取";
				}
				if(ts.Hours >= 7 && ts.Hours < 8){
					if(ts.Minutes<59 && ts.Minutes>=0){
						labal.text="冷却中"+(60-ts.Minutes).ToString()+"分钟";
					}else if(ts.Minutes>=59){
						labal.text="冷却中"+(60-ts.Seconds).ToString()+"秒";
					}
				}
				// Hours 0–6 show 8 minus the whole hours elapsed, e.g. 3h05m12s gives 5 hours.
				if(ts.Hours >= 0 && ts.Hours < 7 && ts.Seconds>0){
					labal.text="冷却中"+(8-ts.Hours).ToString()+"小时";
				}
			}
		}else{
			return;
		}
		
		if(GameDataManager.Instance().OnGetBoolValue("DataKey_FreezeCanRec")){
			labal.text=string.Empty;
			lqSprite.SetActive(true);
		}else{
			lqSprite.SetActive(false);
		}
	}
}
