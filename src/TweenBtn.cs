/*
 * Makes the four item buttons flash and their plus icons jitter whenever the matching item count
 * in GameManager drops to zero. Each frame, Update calls TweenAlphabtn on every button, which
 * decides whether that button is flashing, records it in isBlinks and blinkNum, and applies the
 * shared existAlpha and AddShake values. Blink and ShakePlus only advance those shared values
 * while culAlpha is set and time is not paused; otherwise the values snap back to full alpha and
 * no offset. Start must run first, because it caches the sprites, rest positions and flag list
 * that TweenAlphabtn indexes.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenBtn : MonoBehaviour
{
    public GameObject AddMoneyBtn;
    public GameObject AtomBtn;
    public GameObject FreezeBtn;
    public GameObject WudiBtn;

    public GameObject plusa;
    public GameObject plusb;
    public GameObject plusc;
    public GameObject plusd;

    bool moneyBlink;
    bool atomBlink;
    bool freezeBlink;
    bool wudiBlink;
    /// <summary>
    /// Flags in button order money, atom, freeze, Wudi; index i pairs with allSprites[i] and with
    /// that button's plus object.
    /// </summary>
    List<bool> isBlinks;
    /// <summary>
    /// Shared alpha for every flashing sprite, kept between 0 and 1 by Blink, so all flashing
    /// buttons pulse in step.
    /// </summary>
    float existAlpha;

    UISprite moneySprite;
    UISprite atomSprite;
    UISprite freezeSprite;
    UISprite wudiSprite;

    List<UISprite> allSprites;

    /// <summary>
    /// Direction for Blink: true while the alpha is rising.
    /// </summary>
    bool up;

    int blinkNum;//同时闪烁按钮计数

    /// <summary>
    /// True while at least one button is flashing; Update uses it to gate Blink and ShakePlus.
    /// </summary>
    bool culAlpha;
    /// <summary>
    /// Horizontal offset added to each visible plus icon's rest position.
    /// </summary>
    Vector3 AddShake;
    /// <summary>
    /// Shake amplitude factor, counting down from 2 to 0 once per second.
    /// </summary>
    float shakeX;
    Vector3 initPosA;
    Vector3 initPosB;
    Vector3 initPosC;
    Vector3 initPosD;
    int shakeSide;

    void Start()
    {
        if(isBlinks==null)
        {
            isBlinks=new List<bool>();
            isBlinks.Add(moneyBlink);
            isBlinks.Add(atomBlink);
            isBlinks.Add(freezeBlink);
            isBlinks.Add(wudiBlink);
        }
        existAlpha = 1;
        blinkNum = 0;
        up = false;
        culAlpha = false;
        AddShake = Vector3.zero;
        shakeX = 2f;
        shakeSide = 1;

        moneySprite = AddMoneyBtn.GetComponent<cAddMoneyBtn>().AddMonBG.GetComponent<UISprite>();
        atomSprite = AtomBtn.GetComponent<cAtomBtn>().AtomBG.GetComponent<UISprite>();
        freezeSprite = FreezeBtn.GetComponent<cFreezrBtn>().FrezBG.GetComponent<UISprite>();
        wudiSprite = WudiBtn.GetComponent<cWudiBtn>().WudiBG.GetComponent<UISprite>();

        // Rest positions are read before the plus objects are hidden. Each frame's shake is added
        // to these fixed values rather than to the current position, so offsets never build up.
        initPosA = plusa.transform.position;
        initPosB = plusb.transform.position;
        initPosC = plusc.transform.position;
        initPosD = plusd.transform.position;

        plusa.SetActive(false);
        plusb.SetActive(false);
        plusc.SetActive(false);
        plusd.SetActive(false);

        if(allSprites==null)
        {
            allSprites=new List<UISprite>();
            allSprites.Add(moneySprite);
            allSprites.Add(atomSprite);
            allSprites.Add(freezeSprite);
            allSprites.Add(wudiSprite);
        }

        // Clears the flags so that no button starts out counted as flashing.
        for (int i = 0; i < isBlinks.Count;i++)
        {
            isBlinks[i] = false;
        }
    }

    void Update()
    {
        TweenAlphabtn(AddMoneyBtn);
        TweenAlphabtn(AtomBtn);
        TweenAlphabtn(FreezeBtn);
        TweenAlphabtn(WudiBtn);
        // TweenAlphabtn has already run this frame, so sprites are tinted with the alpha computed
        // on the previous frame.
        if (culAlpha && Time.timeScale != 0)//按钮闪烁
        {
            Blink();
            ShakePlus();
        }
        else
        {
            // When nothing flashes or timeScale is 0, sprites that are still flashing show fully
            // opaque, and plus icons sit at their rest positions.
            existAlpha = 1;
            AddShake = Vector3.zero;
        }
    }

    public void Blink()
    {
        // Alpha moves at 2 units per second, so fading from 1 to 0 takes 0.5 s and a full pulse
        // takes about 1 s. At either bound it is clamped and the direction reverses.
        if (!up)
        {
            existAlpha -= Time.deltaTime * 2;
        }
        else if(up)
        {
            existAlpha += Time.deltaTime * 2;
        }
        if(existAlpha<=0)
        {
            existAlpha=0;
            up=true;
        }
        else if(existAlpha>=1)
        {
            existAlpha=1;
            up=false;
        }
    }

    public void ShakePlus()
    {
            // shakeSide flips every frame, so the plus sign jumps from side to side of its rest
            // position each frame.
            shakeSide*=-1;
            shakeX -= Time.deltaTime*2;
            // At shakeX 2 the offset is 0.4 × 2 × 0.01 = 0.008 units in x. It shrinks toward zero
            // over one second, then shakeX resets to 2 and the swing is wide again.
            AddShake = new Vector3(0.4f,0,0) * shakeX * 0.01f * shakeSide;
            if(shakeX<=0)
            {
                shakeX=2;
            }
    }

    //加钱按钮
    public void TweenAlphabtn(GameObject Btn)
    {
        // Dispatches by GameObject name, so a button whose name matches none of the four cases is
        // left untouched. The four cases follow one pattern and differ only in the count read, the
        // list index and the plus object.
        switch(Btn.name)
        {
            case "addMoneyBtn":
            cAddMoneyBtn script1=Btn.GetComponent<cAddMoneyBtn>();
            // If the controller's isYDING is set, the button can't be hit, or the game hasn't
            // started, nothing changes here. The sprite keeps whatever color and plus visibility
            // it last had.
            if(!script1.gameController.isYDING && script1.CanHit && script1.gameController.IsStarted)
            {
            if(GameManager.Instance.MoneyNum==0)
            {
                // blinkNum is raised only on the frame this button switches to flashing, so a
                // button that stays at zero is counted once.
                if(isBlinks[0]==false)
                {
                    blinkNum++;
                }
                isBlinks[0]=true;
                // Only the first flashing button needs to switch flashing on; any later ones find
                // culAlpha already set.
                if(blinkNum<2)
                {
                    culAlpha=true;
                }
                // The Vector4 converts to a white Color carrying the shared alpha.
                allSprites[0].color=new Vector4(1,1,1,existAlpha);
                plusa.transform.position = initPosA+AddShake;                
                plusa.SetActive(true);
            }
            else
            {
                // Decrements only if this button was counted, which keeps blinkNum equal to the
                // number of true flags.
                if(isBlinks[0]==true)
                {
                    blinkNum--;
                }
                // Flashing stops only when no button remains counted.
                if(blinkNum==0)
                {
                    culAlpha=false;
                }
                isBlinks[0]=false;
                // Opaque white restores the button's normal look.
                allSprites[0].color=Vector4.one;
                plusa.SetActive(false);
            }
            }
            break;
            //炸弹
            case "atomBtn":
            cAtomBtn script2=Btn.GetComponent<cAtomBtn>();
            if(!script2.gameController.isYDING && script2.CanHit && script2.gameController.IsStarted)
            {
            // Same pattern for bombs, using BoomNum, index 1 and plusb.
            if(GameManager.Instance.BoomNum==0)
            {
                if(isBlinks[1]==false)
                {
                    blinkNum++;
                }
                isBlinks[1]=true;
                if(blinkNum<2)
                {
                    culAlpha=true;
                }
                allSprites[1].color=new Vector4(1,1,1,existAlpha);
                plusb.transform.position = initPosB + AddShake;
                plusb.SetActive(true);
            }
            else
            {
                if(isBlinks[1]==true)
                {
                    blinkNum--;
                }
                if(blinkNum==0)
                {
                    culAlpha=false;
                }
                isBlinks[1]=false;
                allSprites[1].color=Vector4.one;
                plusb.SetActive(false);
            }
            }
            break;
            //冻结
            case "FreezeBtn":
            cFreezrBtn script3=Btn.GetComponent<cFreezrBtn>();
            if(!script3.gameController.isYDING && script3.CanHit && script3.gameController.IsStarted)
            {
            // Same pattern for freeze, using FreezeNum, index 2 and plusc.
            if(GameManager.Instance.FreezeNum==0)
            {
                if(isBlinks[2]==false)
                {
                    blinkNum++;
                }
                isBlinks[2]=true;
                if(blinkNum<2)
                {
                    culAlpha=true;
                }
                allSprites[2].color=new Vector4(1,1,1,existAlpha);
                plusc.transform.position = initPosC + AddShake;
                plusc.SetActive(true);
            }
            else
            {
                if(isBlinks[2]==true)
                {
                    blinkNum--;
                }
                if(blinkNum==0)
                {
                    culAlpha=false;
                }
                isBlinks[2]=false;
                allSprites[2].color=Vector4.one;
                plusc.SetActive(false);
            }
            }
            break;
            //无敌
            case "WudiBtn":
            cWudiBtn script4=Btn.GetComponent<cWudiBtn>();
            if(!script4.gameController.isYDING && script4.CanHit && script4.gameController.IsStarted)
            {
            // Same pattern using WudiNum, index 3 and plusd.
            if(GameManager.Instance.WudiNum==0)
            {
                if(isBlinks[3]==false)
                {
                    blinkNum++;
                }
                isBlinks[3]=true;
                // Logs on every frame while the Wudi count stays at zero and the button is active.
                Debug.Log("blinkNum:"+blinkNum+"....culAlpha:"+culAlpha);
                if(blinkNum<2)
                {
                    culAlpha=true;
                }
                allSprites[3].color=new Vector4(1,1,1,existAlpha);
                plusd.transform.position = initPosD + AddShake;
                plusd.SetActive(true);
            }
            else
            {
                if(isBlinks[3]==true)
                {
                    blinkNum--;
                }
                if(blinkNum==0)
                {
                    culAlpha=false;
                }
                isBlinks[3]=false;
                allSprites[3].color=Vector4.one;
                plusd.SetActive(false);
            }
            }
            break;
        }
    }
}
