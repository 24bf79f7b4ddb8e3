/*
 * Drives the technology upgrade button. On a click it asks the tTechnologyController singleton to
 * upgrade, saves the new values to GameDataManager and refreshes the bonus labels, then plays a
 * fade sequence chosen by the integer state field. Update advances that state machine, with 10 as
 * idle: a successful upgrade runs -2 through 4, reaching the top runs -8 through -4, and too few
 * stars opens a panel that can trade diamonds for stars or start a purchase. ifcanclick and state
 * together block new clicks until a sequence ends. Frame scripts on the effect MovieClip move the
 * machine on and switch a sideways shake of the effect sprite on and off.
 */
using UnityEngine;
using System;

public class tRiseTButton : MonoBehaviour {

	/// <summary>
	/// Shake step in local units; each shaking frame moves the effect sprite by twice this.
	/// </summary>
	private const float cShakeDelta = 1f;

	public UILabel shuxing;
	public UILabel wantedtechnologystar;
	public UILabel jinengxing;
	public UILabel dangqiankeji;
	public UISprite tRiseEffectSprite;
	private MovieClip tRiseEffectMovieClip;
	private int iFrame = 1;
	public UILabel tRiseLabel1;
	public UILabel tRiseLabel2;
	public UILabel weinengshengji;
	/// <summary>
	/// Time gathered since the last fade step or since a hold began; it is reset to 0 on each step.
	/// </summary>
	private float fSubtRiseDeltaTime;
	/// <summary>
	/// Wait between fade steps. Nothing in this class assigns it, so it stays 0 and a step happens
	/// on every frame with a positive Time.deltaTime.
	/// </summary>
	private float fSeptRiseDeltaTime;//间隔时间
	private TweenAlpha shuxingAlpha;
	public GameObject tippanel;
	public GameObject cancelBtn;
	public GameObject confirmBtn;
	public GameObject labelStar;
	public GameObject labelFreeze;
	public GameObject labelBoom;
	public GameObject labelLack;
	public UILabel labelUseRMB;
	public GameObject yd;
	public GameObject labelWudi;
	public GameObject spriteDiamond;
	public GameObject confirmUseRMBchoose;
	public GameObject cancelUseRMBchoose;
	public GameObject tippaneluseRMBchoose;



	private SDKAgent msdkAgent;
	public tProperty tproperty;

	/// <summary>
	/// Set false while a sequence runs so OnClick ignores taps, and set true again when the
	/// sequence returns to state 10.
	/// </summary>
	private bool ifcanclick=true;


	/// <summary>
	/// Animation state read by Update and OnClick: 10 is idle, -8 to -4 is the top-level message,
	/// and -2 to 4 is the upgrade effect.
	/// </summary>
	private int state=10;

	private bool bShakeEffect;
	private int iShakeTime;
	/// <summary>
	/// Resting x of the effect sprite, read on the first shaking frame; -1 marks it as not yet
	/// read.
	/// </summary>
	private float fRawX = -1f;

	void Start()
	{
		// The guide is shown only while the saved flag is false. The flag is set only when yd
		// exists, so a missing yd leaves the guide to be tried again on a later Start.
		if ((GameDataManager.Instance().OnGetBoolValue("DataKey_ifKejiYDShow")) == false)
		{
			if (yd != null)
			{
				yd.SetActive(true);
				GameDataManager.Instance().OnSetValue("DataKey_ifKejiYDShow", true);
			}
		}
		else
		{
			if (yd != null)
			{
				yd.SetActive(false);
			}
		}

		if (msdkAgent == null)
		{
			msdkAgent = GameObject.Find ("Globals").GetComponent<SDKAgent>();
		}

		// OnClick builds the same text after an upgrade, so the two must be changed together to
		// keep the layout the same.
		shuxing.text = "炮塔攻击力    +" + tTechnologyController.GetInstance().addedDamage + "%" +
						"\r\n\n" + "炮塔升级消耗  -" + tTechnologyController.GetInstance().cuttedUpdataCost + "%" + 
						"\r\n\n\r" + "炮塔攻击速度  +" + tTechnologyController.GetInstance().addedAttackSpeed + "%" +
						"\r\n\n\r" + "炮塔生命值    +" + tTechnologyController.GetInstance().addedLifeValue + "%" +
						"\r\n\n\r" + "炮塔减速效果  +" + tTechnologyController.GetInstance().addedSlowEffect + "%" +
						"\r\n\n\r" + "炮塔建造消耗  -" + tTechnologyController.GetInstance().cuttedBuildCash + "%";
		jinengxing.text = GameManager.Instance.storedStarNum.ToString();
		wantedtechnologystar.text = tTechnologyController.GetInstance().wantedTechnologyStar.ToString();
		dangqiankeji.text = tTechnologyController.GetInstance().curTec + "(" + 
			tTechnologyController.GetInstance().curTecLevel + "/" + 
			tTechnologyController.GetInstance().maxTecLevel + ")";
		// The upgrade labels and the effect start hidden; Update fades them in during states 1 and
		// -1.
		tRiseLabel1.alpha = 0;
		tRiseLabel2.alpha = 0;
		tRiseEffectSprite.gameObject.SetActive(false);
		tRiseEffectMovieClip = tRiseEffectSprite.gameObject.GetComponent<MovieClip>();
		// Frames 1 and 21 of the effect clip bound the shake: shakeEffect turns it on, and
		// stopShakeEffect turns it off and resets its counter.
		tRiseEffectMovieClip.AddFrameScript(1, shakeEffect);
		tRiseEffectMovieClip.AddFrameScript(21, stopShakeEffect);
		weinengshengji.alpha = 0;
	}


	private void shakeEffect()
	{
		bShakeEffect = true;
	}

	private void stopShakeEffect()
	{
		bShakeEffect = false;
		iShakeTime = 0;
	}

	/// <summary>
	/// Confirm handler for the pay-choice panel, wired in OnConfirmBtn; only the ANDROID_MM mode
	/// buys, and other modes just close the panel.
	/// </summary>
	private void ConfirmBtnUseRMBchoose() 
	{
		tippaneluseRMBchoose.SetActive(false);
		switch (GameManager.Instance.curPayMode)
		{
		case GameManager.PayMode.ANDROID_MM:
			Globals.mSDKAgent.BuyItem("003", false);
			break;
		case GameManager.PayMode.ANDROID_SS:
			break;
		}
	}

	private void CloseTipsUseRMBchoose()
	{
		tippaneluseRMBchoose.SetActive(false);
	}

	private void OnCloseTips()
	{

		tippanel.SetActive(false);
	}
	/// <summary>
	/// Confirm handler for the not-enough-stars panel wired in OnClick. With 20 or more diamonds it
	/// turns 20 diamonds into 10 stars; otherwise Globals flags decide whether it buys, offers a
	/// pay choice or opens the shop. The panel is closed in every branch.
	/// </summary>
	private void OnConfirmBtn()
	{	
		Debug.Log("sdf............."+GameManager.Instance.diamond);

		if(GameManager.Instance.diamond>=20)
		{
			// The new star count shows at once because Update rewrites jinengxing every frame.
			GameManager.Instance.storedStarNum +=10; 
			Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{"89", "1"});
            GameManager.Instance.diamond-=20;
		}
		else
		{
			if(Globals.bIsUseRMB)
			{
				GameManager.Instance.whichuseRMB=GameManager.whichUseRMB.Keji_jinengxing;
				// Without a pay choice the purchase starts at once; with one, the choice panel's
				// buttons are rebound to this instance before the panel is shown.
				if (!Globals.bIsPayCanChoose)
				{
					switch (GameManager.Instance.curPayMode)
					{
					case GameManager.PayMode.ANDROID_MM:
						Globals.mSDKAgent.BuyItem("003", false);
						break;
					case GameManager.PayMode.ANDROID_SS:
						break;
					}
				}
				else
				{
					// GetComponent returns null when the component is absent, and Unity's
					// object-to-bool conversion treats that as false, so the component is added
					// once and reused after that.
					if(confirmUseRMBchoose.GetComponent<CCommonBtn>()==false)
					{
						confirmUseRMBchoose.AddComponent<CCommonBtn>().Click=this.ConfirmBtnUseRMBchoose;
					}
					else
					{
						confirmUseRMBchoose.GetComponent<CCommonBtn>().Click=this.ConfirmBtnUseRMBchoose;
					}
					if(cancelUseRMBchoose.GetComponent<CCommonBtn>()==false)
					{
						cancelUseRMBchoose.AddComponent<CCommonBtn>().Click=this.CloseTipsUseRMBchoose;
					}
					else
					{
						cancelUseRMBchoose.GetComponent<CCommonBtn>().Click=this.CloseTipsUseRMBchoose;
					}
					tippaneluseRMBchoose.SetActive(true);
				}
			}
			else
			{
				GameManager.Instance.ifShowBuyPanelFirst=true;
				Globals.OnShowPanel("ShangDian", false);
				Debug.Log("除了战斗中的打开商店。。。。");
				Globals.mSDKAgent.mmApis.Call("EventTrack", new object[]{"69", "1"});
			}
		}

		tippanel.SetActive(false);

	}
	void Update()
	{
		// Refreshed every frame so that star changes made elsewhere, such as in OnConfirmBtn, show
		// at once.
		jinengxing.text = GameManager.Instance.storedStarNum.ToString();

		// Top-level path: the bonus list fades out in steps of 0.1, about eleven from full, before
		// weinengshengji fades in.
		if(state==-8)
		{

			ifcanclick=false;
			fSubtRiseDeltaTime+=Time.deltaTime;
			if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
			{
				fSubtRiseDeltaTime=0;
				
				shuxing.alpha-=0.1f;
				if(shuxing.alpha<0)
				{
					state=-7;
					
				}
			}
			
			
			
		}
		else
		if(state==-7)
		{
			fSubtRiseDeltaTime+=Time.deltaTime;
			if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
			{
				fSubtRiseDeltaTime=0;
				
				weinengshengji.alpha+=0.1f;
				if(weinengshengji.alpha>1)
				{
					state=-6;
					
				}
			}
		}
		else
		if(state==-6)
		{
			// Holds the message for 1.2 seconds of frame time; this wait does not use
			// fSeptRiseDeltaTime.
			fSubtRiseDeltaTime+=Time.deltaTime;
			if(fSubtRiseDeltaTime>1.2f)
			{
				fSubtRiseDeltaTime=0;
				state=-5;
			}
		}
		else
		if(state==-5)
		{
			fSubtRiseDeltaTime+=Time.deltaTime;
			if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
			{
				fSubtRiseDeltaTime=0;
				
				weinengshengji.alpha-=0.1f;
				if(weinengshengji.alpha<0)
				{
					state=-4;
					
				}
			}
		}
		else
		if(state==-4)
		{
			fSubtRiseDeltaTime+=Time.deltaTime;
			if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
			{
				fSubtRiseDeltaTime=0;
				
				// Starting from about -0.1, left by the fade-out, steps of 0.04 need roughly 28 to
				// pass 1, so the list fades back in more slowly than it left.
				shuxing.alpha+=0.04f;
				if(shuxing.alpha>1)
				{
					ifcanclick=true;
					state=10;
					// Restores the pressed sprite that OnClick swapped while the sequence ran.
					this.gameObject.GetComponent<UIImageButton>().pressedSprite="B_tisheng1";
				}
			}
		}
		else
			if(state==-2)
			{
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					
					shuxing.alpha-=0.1f;
					if(shuxing.alpha<0)
					{
						state=-1;

					}
				}



			}
			else
			if(state==-1)
			{
				// The activation check makes the replay and the end-of-clip hook happen once per
				// entry into -1. PlayRiseEffectEnd on the last frame moves the machine to 1, even
				// if the sprite fade-in has not finished.
				if(tRiseEffectSprite.gameObject.activeInHierarchy==false)
				{
					tRiseEffectSprite.gameObject.SetActive(true);
					tRiseEffectMovieClip.Replay();
					tRiseEffectMovieClip.AddFrameScript(tRiseEffectMovieClip.totalFrame - 1, PlayRiseEffectEnd);
				}
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					
					tRiseEffectSprite.alpha+=0.1f;
					if(tRiseEffectSprite.alpha>1)
					{
						state=0;
					}
				}	

			}
			else
			if(state==0)
			{
				// Holds the effect at full alpha until the clip reaches its last frame; the timer
				// reset below only keeps fSubtRiseDeltaTime near 0.
				tRiseEffectSprite.alpha=1;

				ifcanclick=false;
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					fSubtRiseDeltaTime-=fSeptRiseDeltaTime;
				}

			}
			else
			if(state==1)
			{
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					
					// Label 2 copies label 1, so both fade in together; from 0 it takes about 34
					// steps of 0.03 to pass 1.
					tRiseLabel1.alpha+=0.03f;
					tRiseLabel2.alpha=tRiseLabel1.alpha;

					if(tRiseLabel2.alpha>1)
					{
						state=2;
					}
				}
			}
			else
			if(state==2)
			{

				fSubtRiseDeltaTime+=Time.deltaTime;
				// The last fade step of state 1 zeroed the timer, so this 0.8 second hold counts
				// from there. The timer is not reset on leaving, so state 3 takes its first step
				// at once.
				if(fSubtRiseDeltaTime>0.8)
				{
					state=3;
				}
			}
			else
			if(state==3)
			{
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					
					tRiseLabel1.alpha-=0.04f;
					tRiseLabel2.alpha=tRiseLabel1.alpha;
					// The effect sprite follows the labels, so all three fade out together, and
					// the sprite is hidden once they drop below 0.
					tRiseEffectSprite.alpha=tRiseLabel1.alpha;
					if(tRiseLabel1.alpha<0)
					{
						tRiseEffectSprite.gameObject.SetActive(false);
						state=4;
					}
				}
			}
			else
			if(state==4)
			{
				fSubtRiseDeltaTime+=Time.deltaTime;
				if(fSubtRiseDeltaTime>fSeptRiseDeltaTime)
				{
					fSubtRiseDeltaTime=0;
					
					shuxing.alpha+=0.04f;
					if(shuxing.alpha>1)
					{
						ifcanclick=true;
						state=10;
						this.gameObject.GetComponent<UIImageButton>().pressedSprite="B_tisheng1";
					}
				}

			}
			
			// The shake runs every frame while bShakeEffect is set, separate from the fade timer.
			// Counts 1–2 move by -2, 3–5 by +2, 6–8 by -2 and so on, so x swings between fRawX-4
			// and fRawX+2 every six frames.
			if(bShakeEffect)
			{
				Vector3 transformPosition = tRiseEffectSprite.transform.localPosition;
				if(fRawX == -1)
				{
					fRawX = tRiseEffectSprite.transform.localPosition.x;
				}
				
				if(iShakeTime == 0)
				{
					transformPosition.x = fRawX;
				}
				else
				{

					transformPosition.x += iShakeTime == 0 ? -cShakeDelta:
						((iShakeTime / 3) % 2 == 1 ? 2 * cShakeDelta:-2 * cShakeDelta);
				}
				
				tRiseEffectSprite.transform.localPosition = transformPosition;
				iShakeTime ++;
			}
	}
	/// <summary>
	/// Registered in state -1 on the clip's last frame; it hands control from the effect to the
	/// label fade-in.
	/// </summary>
	private void PlayRiseEffectEnd()
	{
		state = 1;
	}
	void test()
	{
		GameManager.Instance.storedStarNum = GameManager.Instance.storedStarNum+ 100;
	}
	void  OnClick()
	{

		// Cleared on every click, so a later tTipBaoyue OnEnable does not start its slide.
		GameManager.Instance.showBaoyue=0;
		if(ifcanclick)
		{
			if(state==10)
			{
				this.gameObject.GetComponent<UIImageButton>().pressedSprite="B_tisheng0";

				// The label text is read from the current level before UpdateLevel advances
				// curLevelOBJ, so it shows the bonus being bought; level5 grants every property at
				// once.
				if(tTechnologyController.GetInstance().curLevelOBJ.name.Equals("level5"))
				{

					Debug.Log("第几级科技？"+tTechnologyController.GetInstance().curLevelOBJ.name);
					tRiseLabel2.text="全部属性 +"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
				}
				else
				{
				Debug.Log("第几级科技？"+tTechnologyController.GetInstance().curLevelOBJ.name);
				switch(tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().property)
				{
				case tProperty.Properties.addedAttackSpeed:
					
					tRiseLabel2.text="炮塔攻击速度 +"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
				case tProperty.Properties.addedDamage:
					
					tRiseLabel2.text="炮塔攻击力 +"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
				case tProperty.Properties.cuttedUpdataCost:
					
					tRiseLabel2.text="炮塔升级消耗 -"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
				case tProperty.Properties.addedLifeValue:
					
					tRiseLabel2.text="炮塔生命值 +"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
				case tProperty.Properties.addedSlowEffect:
					
					tRiseLabel2.text="炮塔减速效果 +"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
				case tProperty.Properties.cuttedBuildCash:
					
					tRiseLabel2.text="炮塔建造消耗 -"+tTechnologyController.GetInstance().curLevelOBJ.GetComponent<tProperty>().addedProperty+"%";
					break;
					
					
				}
				}


				// 1 means upgraded with the stars spent, 2 means there is no next level, and 3
				// means too few stars.
				int iUpdateLevel=tTechnologyController.GetInstance().UpdateLevel();
				if(iUpdateLevel==1)
				{
					
					Debug.Log("11111111111111111111.....");
					state=-2;
					ifcanclick=false;
					
					

					// Each value is saved only if its key already exists; tTechnologyController's
					// constructor creates all of these keys on first run.
					if(GameDataManager.Instance().HasKey("CurTechnologyLevel"))
					{
						GameDataManager.Instance().OnSetValue("CurTechnologyLevel", tTechnologyController.GetInstance().curLevel);
					}

					if(GameDataManager.Instance().HasKey("Star"))
					{
						GameDataManager.Instance().OnSetValue("Star", GameManager.Instance.storedStarNum);
					}

					if(GameDataManager.Instance().HasKey("AddedDamage"))
					{
						GameDataManager.Instance().OnSetValue("AddedDamage", tTechnologyController.GetInstance().addedDamage);
					}
					if(GameDataManager.Instance().HasKey("cuttedUpdataCost"))
					{
						GameDataManager.Instance().OnSetValue("cuttedUpdataCost", tTechnologyController.GetInstance().cuttedUpdataCost);
					}
					if(GameDataManager.Instance().HasKey("AddedAttackSpeed"))
					{
						GameDataManager.Instance().OnSetValue("AddedAttackSpeed", tTechnologyController.GetInstance().addedAttackSpeed);
					}
					if(GameDataManager.Instance().HasKey("AddedLifeValue"))
					{
						GameDataManager.Instance().OnSetValue("AddedLifeValue", tTechnologyController.GetInstance().addedLifeValue);
					}
					if(GameDataManager.Instance().HasKey("AddedSlowEffect"))
					{
						GameDataManager.Instance().OnSetValue("AddedSlowEffect", tTechnologyController.GetInstance().addedSlowEffect);
					}
					if(GameDataManager.Instance().HasKey("CuttedBuildCash"))
					{
						GameDataManager.Instance().OnSetValue("CuttedBuildCash", tTechnologyController.GetInstance().cuttedBuildCash);
					}
					
					
					
					shuxing.text = "炮塔攻击力    +" + tTechnologyController.GetInstance().addedDamage + "%" +
						"\r\n\n" + "炮塔升级消耗  -" + tTechnologyController.GetInstance().cuttedUpdataCost + "%" + 
							"\r\n\n\r" + "炮塔攻击速度  +" + tTechnologyController.GetInstance().addedAttackSpeed + "%" +
								"\r\n\n\r" + "炮塔生命值    +" + tTechnologyController.GetInstance().addedLifeValue + "%" +
									"\r\n\n\r" + "炮塔减速效果  +" + tTechnologyController.GetInstance().addedSlowEffect + "%" +
										"\r\n\n\r" + "炮塔建造消耗  -" + tTechnologyController.GetInstance().cuttedBuildCash + "%";
					jinengxing.text = GameManager.Instance.storedStarNum.ToString();
					wantedtechnologystar.text = tTechnologyController.GetInstance().wantedTechnologyStar.ToString();
					dangqiankeji.text = tTechnologyController.GetInstance().curTec + "(" + 
						tTechnologyController.GetInstance().curTecLevel + "/" + 
							tTechnologyController.GetInstance().maxTecLevel + ")";
					
					AudioManager.Play2D(AudioManager.DL);
				}
				else
					if(iUpdateLevel==2)
				{
					weinengshengji.text="科技\n已经升到顶级！";
					// State -8 starts the top-level message sequence in Update.
					state=-8;
					ifcanclick=false;

				}
				else
					if(iUpdateLevel==3)
				{
					
					Debug.Log("333333333333333333333333.....");

					// The buttons are rebound on each visit so that the panel calls this
					// instance's handlers.
					if(confirmBtn.GetComponent<CCommonBtn>()==false)
					{
						Debug.Log("66666666.....");
						confirmBtn.AddComponent<CCommonBtn>().Click=this.OnConfirmBtn;
					}
					else
					{
						Debug.Log("77777777777.....");
						confirmBtn.GetComponent<CCommonBtn>().Click=this.OnConfirmBtn;
					}
					if(cancelBtn.GetComponent<CCommonBtn>()==false)
					{
						Debug.Log("88888888888.....");
						cancelBtn.AddComponent<CCommonBtn>().Click=this.OnCloseTips;
					}
					else
					{
						Debug.Log("99999999999999.....");
						cancelBtn.GetComponent<CCommonBtn>().Click=this.OnCloseTips;
					}
					
					labelUseRMB.active=false;
					// labelLack shows when diamonds are below the 20 that OnConfirmBtn needs to
					// trade for stars.
					if( GameManager.Instance.diamond<20)
					{
						labelLack.SetActive(true);
					}
					else
					{
						labelLack.SetActive(false);
					}
					spriteDiamond.SetActive(true);
					labelUseRMB.active=false;
					labelStar.SetActive(true);
					labelFreeze.SetActive(false);
					labelBoom.SetActive(false);
					labelWudi.SetActive(false);
					spriteDiamond.SetActive(true);
					tippanel.SetActive(true);
					// No animation runs on this path, so clicking stays open and the idle state
					// and button sprite are restored at once.
					ifcanclick=true;
					state=10;
					this.gameObject.GetComponent<UIImageButton>().pressedSprite="B_tisheng1";
					
				}
				
				
			}

		}

	}
}
