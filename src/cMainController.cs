/*
 * Runs one level's battle. Start reads the cached level's LevelData for starting money and life.
 * It then either begins the YD sequence (first level, first main level, difficulty 0) or fills the
 * picture panel and calls cancelYD. After a cWaitSecond delay, Update calls StartGame once, which
 * lays out or reactivates the static 20-tile grid, initialises GameManager and instantiates the
 * enemy groups, each linked to the one before it. Later frames call Chubing to spawn enemies once
 * timeDown.timeDownCompleted is set, while the YD branches unlock one control at a time through
 * ydPanel steps and collider toggles. When life reaches zero, or the last group completes and
 * OnTestEnd agrees, the code waits cEndTime, saves stars and shows either the drop panel or the
 * result scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMainController : MonoBehaviour
{
	
	/// <summary>
	/// Spacing between neighbouring tiles along both x and z. StartGame steps the grid by it, so
	/// the hard-coded tile bounds tested later (for example x -6.550982 = 6.649018 - 3 × 4.4) only
	/// match while this stays 4.4.
	/// </summary>
	public static float brickSize = 4.4f;
	
    public GameObject ulHUD;
	
	public GameObject propB;
	
	public GameObject upB;
	
	public GameObject t_money;
	
	public GameObject brickPre;

    protected Vector3 startPos;
	
	/// <summary>
	/// One spawn x per lane. Chubing indexes it with the group's GetCurPos, so that value must stay
	/// in 0..3, and the same index picks the enemy's GameDefs.ROWS entry.
	/// </summary>
	private float[] enemySpawnX = new float[4] { 6.649737f, 2.25642f, -2.311081f, -6.701303f };
	/// <summary>
	/// Every regular enemy and every boss starts at this z, well past the lowest tile row (19.9011
	/// - 4 × 4.4 = 2.3011).
	/// </summary>
	private const float enemySpawnZ = -24f;
	/// <summary>
	/// Seconds counted down in Update, only on frames where the end condition holds, before the
	/// result is processed.
	/// </summary>
	private const float cEndTime = 3f;
	/// <summary>
	/// Seconds Update waits, with timeScale forced to 1, before it calls StartGame.
	/// </summary>
	private const float cWaitSecond = 1f;

    int iCurEnemyIndex;

    int enemiesLeft;

    /// <summary>
    /// Filled by dependingAllGroups with one instantiated group per LevelData.enemyGroups entry, in
    /// list order. Chubing walks it every frame it spawns.
    /// </summary>
    List<EnemyGroupData> dependingGroupDatas = new List<EnemyGroupData>();

	public bool isHaveUphud = false;
	
	
	public UICamera uiCamera;
	
	/// <summary>
	/// True while the YD sequence runs. StartGame and the placement steps then leave canSet true on
	/// exactly one tile.
	/// </summary>
	public bool isYDING = false;
	
	/// <summary>
	/// Set when the first marker is placed during the sequence. Together with isYDING it selects
	/// the learning branch of Update.
	/// </summary>
	public bool isLearning = false;
	
	public GameObject GameUI;
	public GameObject SetUI;
	public GameObject AnchorBR;
	public GameObject enddroppanel;
	public GameObject pictureshow;
	public UISprite pictureshowImage;
	public UILabel pictureshowLabelDetails;
	public UILabel pictureshowLabelTitle;
	public GameObject ydPanel;
	public GameObject slot1Btn;
	public GameObject skipB;
	/// <summary>
	/// Marker instantiated from coor2 over the tile the sequence currently allows. A new marker is
	/// placed only while none exists, and the tile-click step requires one.
	/// </summary>
	internal GameObject plane_2;
	public GameObject coor2;
	public GameObject timeD;
	public GameObject viewPoint;
	public GameObject AddMoneybtn;
	public GameObject WudiBtn;
	public GameObject FreezeBtn;
	public GameObject AtomBtn;

	public bool isSkip = false;
	/// <summary>
	/// Countdown for MoneyTimer, set to 1 second in Start only.
	/// </summary>
	private float timeStart;
	
	/// <summary>
	/// Sequence progress: 0 before the money button, set to 1 by it, then raised by each
	/// marked-tile click up to 4.
	/// </summary>
	private int ydTowerNum;
	
	/// <summary>
	/// Set by skipYD. While it is true, the normal branch calls ifpicShow every frame, which acts
	/// only once because of picShowed.
	/// </summary>
	private bool tiaoguo;
	
	private bool once;
	
	private bool isChubing;
	
	public PictureShowButton picBtn;
	
	/// <summary>
	/// While true, the learning branch lets MoneyTimer run its countdown.
	/// </summary>
	private bool moneyTimer;
	/// <summary>
	/// Set after the up-button step so that block in Update runs once.
	/// </summary>
	private bool afterUp;
	/// <summary>
	/// Set only when cancelYD runs during learning; it closes both the normal and the pre-learning
	/// branches of Update.
	/// </summary>
	private bool afterYD;
	/// <summary>
	/// 0 until MoneyTimer has added its 200 bonus, then 1.
	/// </summary>
	private int step;

    /// <summary>
    /// Level object cached in Start. Level data and save keys come from it even after
    /// GameManager.OnNextLevel.
    /// </summary>
    GameObject curLevel;
	
	/// <summary>
	/// Shared by all instances. Once set, Update returns at its top until OnEnable clears it.
	/// </summary>
	public static bool bGameEnded;
	
	/// <summary>
	/// Static, so the tile list outlives this component and later stages reuse the same tiles
	/// instead of building them again; DestroyMe only deactivates them, and StartGame turns them
	/// back on, or builds them anew once they went with their scene.
	/// </summary>
	private static List<GameObject> poses ;
	
	/// <summary>
	/// Tile whose click advances the sequence. StartGame and the placement steps set it to the
	/// single tile left with canSet true.
	/// </summary>
	public GameObject curPos;

    
    /// <summary>
    /// After dependingAllGroups, holds the last instantiated group, which the end check waits on.
    /// It stays null for a level with no groups, leaving life &lt;= 0 as the only end.
    /// </summary>
    EnemyGroupData lastGroup = null;

    float fEndTime;

    public bool YDaddMoney = false;

    float lastedTime;
    float timeGone;
    bool isStarted;
    int iStartDirectPos;

    /// <summary>
    /// Set by the first ifpicShow call, so the picture panel is filled at most once per component.
    /// </summary>
    public bool picShowed;
    /// <summary>
    /// Set by cancelYD. Update then turns timeD on once the picture panel is closed, on any level
    /// but the first, and clears the flag.
    /// </summary>
    public bool ifcancelYD;

	void Awake ()
	{
            
	}
	void 	Start ()
    {
        
		BgmManager.PlayBGM (BgmManager.ZDYY);
		
        // Money and life come straight from the level here; InitGameManager calls OnInit later and
        // sets life again.
        curLevel = GameManager.Instance.OnGetCurLevel();
        Debug.Log(GameManager.Instance.mFirstLevel + "oooooooooooooooooo88888888");
        LevelData level = curLevel.GetComponent<LevelData>();
        GameManager.Instance.mTotalMoney = level.originalMoney;
        GameManager.Instance.life = level.levelLife;
        ydTowerNum = 0;
        isSkip = false;
        isHaveUphud = false;
        tiaoguo = false;
        once = false;
        moneyTimer = false;
        afterUp = false;
        afterYD = false;
        YDaddMoney = false;

        step = 0;
		if (level.levelIndex == 0 && level.mainLevelIndex == 0 && MainLevelSelect.sCurMainLevelDiff == 0)//的确在第一小关第一关卡第一难度下显示
		{
			startYD();
		}
		else
		{
            // Levels without the sequence show the picture panel first. cancelYD then turns timeD
            // on at once if no panel opened, or leaves it to the ifcancelYD check in Update.
            ifpicShow();
            cancelYD();
        }

            // Starts MoneyTimer's 1 second countdown.
            timeStart = 1.0f;
    }
	
	void MoneyTimer(bool flag)
	{
        // Worked trace with timeStart at 1. Frames subtract deltaTime until it drops below 0.5.
        // The next frame adds 200 money once and bumps step without subtracting. Later frames
        // subtract until timeStart is 0 or less. The last branch then restores the money label,
        // moves the hand back to the slot, re-enables slot1Btn and clears moneyTimer.
        if (flag)
        {
            // timeStart and step are set only in Start, so a later run with flag true goes
            // straight to the final branch without a second bonus.
            if (timeStart >= 0.5f)
                timeStart -= Time.deltaTime;
            else if (timeStart >= 0 && timeStart < 0.5 && step == 0)
            {
                GameManager.Instance.mTotalMoney += 200;
                step++;
            }
            else if (timeStart > 0 && timeStart < 0.5 && step > 0)
            {
                timeStart -= Time.deltaTime;
            }
            else if (timeStart <= 0)
            {
                t_money.GetComponent<TweenAlpha>().enabled = false;
                t_money.GetComponent<UILabel>().color = Vector4.one;

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-1.27f, 0.76f, -2f), new Vector3(-1.13f, 0.72f, -2f));
                slot1Btn.GetComponent<BoxCollider>().enabled = true;
                moneyTimer = false;
            }
        }
        else
        {
            return;
        }
	}
	////是否应该显示图文介绍
	void ifpicShow()
	{
        // Reads GameManager.Instance.curLevel rather than the cached curLevel field. Nothing is
        // shown on difficulties other than 0, or when the level has no pictureshow object.
        Debug.Log("0");

        if (!picShowed)
        {
            Debug.Log("10");
            picShowed = true;

        
            if (!pictureshow.activeInHierarchy || !once)
            {
                
                Debug.Log("1");
                 if(GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow != null && MainLevelSelect.sCurMainLevelDiff == 0)
                 {
                     Debug.Log("2");
                     // If any of the three PictureShowData strings is empty, a fixed sprite and
                     // placeholder text are used, so the panel still opens.
                     if (GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().pictureName == string.Empty || GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().details == string.Empty || GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().detailtitle == string.Empty)
                     {
                         Debug.Log("3");
                         pictureshowImage.spriteName = "ICON_GS_35";
                             pictureshowLabelTitle.text = "配置有未添项";
                             pictureshowLabelDetails.text = "配置有未添项";

                         pictureshow.SetActive(true);
                     }
                     else
                     {
                         Debug.Log("4" + GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().details);

                        pictureshowImage.spriteName = GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().pictureName;
                         pictureshowLabelTitle.text = GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().detailtitle;
                         pictureshowLabelDetails.text = GameManager.Instance.curLevel.GetComponent<LevelData>().pictureshow.GetComponent<PictureShowData>().details;

                        pictureshow.SetActive(true);

                     }
               }
            }


        }
	}
	
	public void StartGame()
	{
        // Arms the end delay before any group exists.
        fEndTime = cEndTime;

		// Without the tile prefab, nothing is laid out and neither GameManager nor the enemy
		// groups are set up.
		if(brickPre == null)
	    {
		    Debug.LogError("no posPerfabe!");
		    return;
	    }


		if(poses == null || !poses[0])
		{
            poses = new List<GameObject>();
            // Builds 5 rows (i, stepping -z) by 4 columns (j, stepping -x) from this corner. Tile
            // (i, j) sits at x = 6.649018 - 4.4j, z = 19.9011 - 4.4i, and the list holds the 20
            // tiles in row-major order.
            Vector3 tempPos = new Vector3(6.649018f, 0.1f, 19.9011f);
            for (int i = 0; i < 5; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    Vector3 cBrickPos = tempPos;
                    cBrickPos.x -= brickSize * j;
                    cBrickPos.z -= brickSize * i;
                    GameObject go = Instantiate(brickPre) as GameObject;
                    go.transform.position = cBrickPos;
                    cTowerPos comp = go.GetComponent<cTowerPos>();
                    if (isYDING)
                    {
                        comp.canSet = false;
                        // During the sequence only tile (i 3, j 3) fits these narrow bounds: x
                        // -6.550982 and z 6.7011. It becomes curPos, and every other tile gets
                        // canSet false.
                        if (go.transform.position.x > -6.56f &&
                            go.transform.position.x < -6.55f &&
                            go.transform.position.z < 6.8f &&
                            go.transform.position.z > 6.7f)
                        {
                            comp.canSet = true;
                            curPos = go;
                        }
                    }
                    else
                        comp.canSet = true;
                    if (comp != null)
                        comp.row = GameDefs.ROWS[j];
                    poses.Add(go);
                }
            }
		}
		else
		{
            Debug.Log("not  nulll?????");
			// Reused tiles are reactivated, since DestroyMe left them inactive, and their canSet
			// is recomputed for the current mode.
			foreach(GameObject pos in poses)
			{
				pos.SetActive(true);
				if(isYDING)
				{
					
					pos.GetComponent<cTowerPos>().canSet = false;
					if(pos.transform.position.x > -6.56f &&
					   pos.transform.position.x < -6.55f &&
					   pos.transform.position.z < 6.8f &&
					   pos.transform.position.z > 6.7f)
					{
						pos.GetComponent<cTowerPos>().canSet = true;
						curPos = pos;
					}
				}
				else
				{
					pos.GetComponent<cTowerPos>().canSet = true;
				}
				
			}
		}
        InitGameManager();

        dependingAllGroups();
	}

    void InitGameManager()
    {
        LevelData level = curLevel.GetComponent<LevelData>();

        // life is written after OnInit, so the level's value is the last one set here.
        GameManager.Instance.OnInit();
        GameManager.Instance.life = level.levelLife;
        GameManager.Instance.levelName = level.levelName;

        // maxGroup counts the same enemyGroups list that dependingAllGroups instantiates.
        GameManager.Instance.maxGroup = level.enemyGroups.Count;
    }



    void dependingAllGroups()
    {
        // Each group gets the previously created group as its lastGroup, forming a backward chain.
        // With prefabs A, B, C: B points to A, C points to B, and the field ends on C.
        lastGroup = null;
        LevelData level = curLevel.GetComponent<LevelData>();
        foreach (GameObject groupPre in level.enemyGroups)
        {
            GameObject goGroup = Instantiate(groupPre) as GameObject;
            dependingGroupDatas.Add(goGroup.GetComponent<EnemyGroupData>());
            goGroup.GetComponent<EnemyGroupData>().lastGroup = lastGroup;
            lastGroup = goGroup.GetComponent<EnemyGroupData>();
        }
    }

	cTowerButton selTowerButton = null;
    public void SetCreateSoldier(cTowerButton soldier)
    {
        // Keeps at most one tower button selected by deselecting the previous one first. Passing
        // null clears the selection and hides the particles, as the game end does.
        if (selTowerButton != null)
            selTowerButton.SetSelect(false);

        selTowerButton = soldier;
        if (selTowerButton != null)
        {
            selTowerButton.SetSelect(true);
            Globals.mParticleManager.PlayAll();
        }
        else
        {
            Globals.mParticleManager.HideAll();
        }
            
    }

    public cTowerButton selectedTower
    {
        get
        {
            return selTowerButton;
        }
    }

    public bool IsStarted
    {
        get
        {
            return isStarted;
        }
    }

    public void Chubing(bool chubing)
    {
        // timeDown.timeDownCompleted is static; until it is true, no group ticks or spawns.
        if (timeDown.timeDownCompleted && chubing)
        {
            Debug.Log(("isLearning;;;;;;;" + isLearning));
            foreach (EnemyGroupData dependingGroupData in dependingGroupDatas)
            {
                // Every group, even a completed one, is ticked before its completed and
                // CanValidNow checks. Each group yields at most one enemy per call.
                dependingGroupData.OnTick(Time.deltaTime);
                if (dependingGroupData.completed)
                {
                    continue;
                }

                if (!dependingGroupData.CanValidNow())
                    continue;

                GameObject enemyPre = dependingGroupData.GetOneEnemy();

                if (enemyPre == null)
                    continue;

                // This local shadows the iCurEnemyIndex field. It must be in 0..3 to index both
                // enemySpawnX and GameDefs.ROWS.
                int iCurEnemyIndex = dependingGroupData.GetCurPos();
                startPos = new Vector3(enemySpawnX[iCurEnemyIndex], 0, enemySpawnZ);

                GameObject goEnemy;
                if (enemyPre.GetComponent<EnemyData>().isboss == false)
                {
                    goEnemy = Instantiate(enemyPre, startPos, Quaternion.identity) as GameObject;
                }
                else 
                {
                    // Bosses spawn near the centre x instead of at their lane, but still take the
                    // lane's row below.
                    startPos = new Vector3( -0.051566f, 0, enemySpawnZ);
                    goEnemy = Instantiate(enemyPre, startPos, Quaternion.identity) as GameObject;
                }
                    CreatureData gd = goEnemy.GetComponent<CreatureData>();
                    gd.row = GameDefs.ROWS[iCurEnemyIndex];
            }
        }
    }
	
    float fTime;
	void Update ()
	{
        Debug.Log("GLOB!" + ydTowerNum);
        // A paused NormalType timer or an ended game skips the whole frame, including the end
        // check at the bottom.
        if (TimerTypeManager.Instance.OnCheckTimerPause(ETimerType.NormalType))
            return;
		if(bGameEnded)
            return;
        // Runs once after cancelYD, when the picture panel has been closed. On the first level,
        // timeD is not turned on here.
        if (ifcancelYD && picShowed && !pictureshow.activeInHierarchy && GameManager.Instance.curLevel.name != GameManager.Instance.mFirstLevel.name)//picShowed是防止重复进入
        {

             ifcancelYD = false;
            timeD.SetActive(true);

        }

        // The first frame past cWaitSecond sets isStarted, calls StartGame and returns, so
        // gameplay starts on the following frame.
        if (!isStarted)
        {
            fTime += Time.deltaTime;
            Time.timeScale = 1.0f;

            if (fTime > cWaitSecond)
            {
                isStarted = true;
               StartGame();
            }
            return;
        }


        timeGone += Time.deltaTime;
        lastedTime += Time.deltaTime;

        // Three branches: normal play (no sequence and not after it), the learning phase, and the
        // sequence before learning. Once afterYD is set, cancelYD has left isYDING on, so only the
        // learning branch keeps running Chubing.
        if (!isYDING && !afterYD)
        {
            Debug.Log("isLearning;;;;;;;" + timeDown.timeDownCompleted);
                if(tiaoguo)
                {
                    Debug.Log("tttttttttttttttttttt");
                    ifpicShow();
                }
                Chubing(true);
        }

        else if (isLearning && isYDING)
        {
            Chubing(true);
            // Delegate equality compares target and method, so the second test holds whenever
            // skipB's Click was set to skipYD, as the pre-learning branch does each frame. The
            // cancel itself then depends on the tips' local y exceeding 1.5.
            if (upB.GetComponent<UpBtn>().isClick || skipB.GetComponent<CCommonBtn>().Click == new CCommonBtn.ClickDelegate(skipYD))
            {
                if (ydPanel.GetComponent<YDPanel>().tips.transform.localPosition.y > 1.5f)
                {
                    Debug.Log("...取消引导。。。");
                    cancelYD();
                }
            }

            if (Globals.mDataCenter.ClickButton != null)//防止报错
            {
                Debug.Log("一直能进来？？？？？？？");
                // Up-button steps run only while ydTowerNum is 0 and before afterUp. The hand
                // target depends on whether the HUD targets this object. A click on the up button
                // re-enables SetUI, removes the marker and sets afterUp.
                if (Globals.mDataCenter.ClickButton.GetComponent<cTowerBase>().isClick && !afterUp)
                {
                    slot1Btn.GetComponent<cTowerButton>().isClick = false;
                    Debug.Log("9999999slot1Btn isClick:" + slot1Btn.GetComponent<cTowerButton>().isClick);

                    if (ydTowerNum == 0)
                    {
                        if (ulHUD.GetComponent<UpLevelHUD>().target == transform)
                        {
                            ydPanel.GetComponent<YDPanel>().OnSteps(3);
                            Debug.Log("...............step3..................");
                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.290000f, -0.490000f, -2f), new Vector3(0.190000f, -0.390000f, -2f));
                            slot1Btn.GetComponent<BoxCollider>().enabled = false;

                        }
                        else
                        {
                            ydPanel.GetComponent<YDPanel>().OnSteps(4);
                            Debug.Log("...............step4..................");

                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.290000f, -0.030000f, -2f), new Vector3(0.190000f, 0.070000f, -2f));
                        }

                        if (upB.GetComponent<UpBtn>().isClick)
                        {
                            ydPanel.GetComponent<YDPanel>().OnSteps(6);
                            Debug.Log("...............step6..................");

                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(1.520000f, 0.290000f, -2f), new Vector3(1.530000f, 0.190000f, -2f));
                            foreach (BoxCollider boxs in SetUI.GetComponentsInChildren<BoxCollider>())
                            {
                                boxs.enabled = true;

                            }
                            slot1Btn.GetComponent<BoxCollider>().enabled = false;
                            if (plane_2)
                            {
                                Destroy(plane_2);
                                Debug.Log("ydnum22+++" + ydTowerNum);
                            }
                            afterUp = true;

                            Debug.Log("llllllllllcccccccc" + viewPoint.GetComponent<cSpeedUpBtn>().isClick);
                        }

                    }
                }
            }
            
            // Clicking the first tile before the money step disables slot1Btn's collider.
            if (curPos.GetComponent<cTowerPos>().isClickDown && ydTowerNum == 0 && !afterYD)
            {
                slot1Btn.GetComponent<BoxCollider>().enabled = false;

            }

            // doCount % 4 == 0 accepts 0, 4, 8 and so on. The step leaves only AddMoneybtn
            // clickable among these controls and clears isClick so it fires once per click.
            if(viewPoint.GetComponent<cSpeedUpBtn>().isClick && viewPoint.GetComponent<cSpeedUpBtn>().doCount % 4 == 0)
            {
                ydPanel.GetComponent<YDPanel>().OnSteps(7);
                Debug.Log("...............step7..................");

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.320000f, -0.930000f, -2f), new Vector3(0.450000f, -0.980000f, -2f));
                foreach (BoxCollider boxs in SetUI.GetComponentsInChildren<BoxCollider>())
                {
                    boxs.enabled = false;

                }
                AddMoneybtn.GetComponent<BoxCollider>().enabled = true;

                viewPoint.GetComponent<cSpeedUpBtn>().isClick = false;

                Debug.Log("...............step7.................." + isLearning);

            }



            // Called every frame; it acts only while moneyTimer is true.
            MoneyTimer(moneyTimer);
            //点击金币按钮
            if(AddMoneybtn.GetComponent<cAddMoneyBtn>().isClick)
            {
                ydPanel.GetComponent<YDPanel>().OnSteps(8);
                 
                          t_money.GetComponent<TweenAlpha>().enabled = true;

                slot1Btn.GetComponent<BoxCollider>().enabled = false;

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.580000f, 0.760000f, -2f), new Vector3(0.720000f, 0.720000f, -2f));
                // Starts the MoneyTimer bonus and moves ydTowerNum to 1. OnSteps(8) and OnSteps(1)
                // both run in this frame, so step 1 is what remains.
                moneyTimer = true;
                ydTowerNum = 1;
                Debug.Log("......Globals....." + ydTowerNum);
                AddMoneybtn.GetComponent<cAddMoneyBtn>().isClick = false;
                ydPanel.GetComponent<YDPanel>().OnSteps(1);
                
            }

            //放塔
            if (slot1Btn.GetComponent<cTowerButton>().isClick)
            {
                Debug.Log("1p.........." + slot1Btn.GetComponent<cTowerButton>().isClick + "2p:" + AddMoneybtn.GetComponent<cAddMoneyBtn>().isClick);
                // One marker per ydTowerNum value, each placed on the one tile left placeable,
                // which becomes curPos: 1 → tile (i 2, j 2) at x -2.150982, z 11.1011; 2 → tile (i
                // 2, j 1) at x 2.249018, z 11.1011; 3 → tile (i 3, j 0) at x 6.649018, z 6.7011.
                if (plane_2 == null)
                {
                    if (ydTowerNum == 1)
                        {
                            Debug.Log("addButton..........1");

                            t_money.GetComponent<TweenAlpha>().enabled = false;
                             
                            t_money.GetComponent<UILabel>().color = Vector4.one;

                            ydPanel.GetComponent<YDPanel>().OnSteps(2);

                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-0.250000f, -0.190000f, -2f), new Vector3(-0.150000f, -0.290000f, -2f));
                            Debug.Log("addButton..........1111");
                            foreach (GameObject pos in poses)
                            {
                                pos.SetActive(true);
                                if (isYDING)
                                {

                                    pos.GetComponent<cTowerPos>().canSet = false;
                                    if (pos.transform.position.x > -2.16f &&
                                       pos.transform.position.x < -2.15f &&
                                       pos.transform.position.z < 11.2f &&
                                       pos.transform.position.z > 11.1f)
                                    {
                                        pos.GetComponent<cTowerPos>().canSet = true;
                                        curPos = pos;
                                    }
                                }
                                else
                                {
                                    pos.GetComponent<cTowerPos>().canSet = true;
                                }

                            }

                            plane_2 = Instantiate(coor2, new Vector3(-2.150982f, 0.07f, 11.1011f), coor2.transform.rotation) as GameObject;
                            AddMoneybtn.GetComponent<BoxCollider>().enabled = false;
                            slot1Btn.GetComponent<BoxCollider>().enabled = false;
                        }


                        if (ydTowerNum == 2)
                        {
                            Debug.Log("addButton..........2");
                            ydPanel.GetComponent<YDPanel>().OnSteps(2);

                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-0.360000f, -0.060000f, -2f), new Vector3(-0.260000f, -0.160000f, -2f));

                            foreach (GameObject pos in poses)
                            {
                                pos.SetActive(true);
                                if (isYDING)
                                {
                                    pos.GetComponent<cTowerPos>().canSet = false;
                                    if (pos.transform.position.x > 2.24f &&
                                       pos.transform.position.x < 2.25f &&
                                       pos.transform.position.z < 11.2f &&
                                       pos.transform.position.z > 11.1f)
                                    {
                                        pos.GetComponent<cTowerPos>().canSet = true;
                                        curPos = pos;
                                    }
                                }
                                else
                                {
                                    pos.GetComponent<cTowerPos>().canSet = true;
                                }

                            }
                            plane_2 = Instantiate(coor2, new Vector3(2.249018f, 0.07f, 11.1011f), coor2.transform.rotation) as GameObject;
                            slot1Btn.GetComponent<BoxCollider>().enabled = false;
                        }


                        if (ydTowerNum == 3)
                        {
                            Debug.Log("addButton..........3");
                            ydPanel.GetComponent<YDPanel>().OnSteps(2);

                            ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-0.250000f, 0.240000f, 1f), new Vector3(-0.150000f, 0.140000f, 1f));
                            foreach (GameObject pos in poses)
                            {
                                pos.SetActive(true);
                                if (isYDING)
                                {
                                    pos.GetComponent<cTowerPos>().canSet = false;
                                    if (pos.transform.position.x > 6.64f &&
                                       pos.transform.position.x < 6.65f &&
                                       pos.transform.position.z < 6.8f &&
                                       pos.transform.position.z > 6.7f)
                                    {
                                        pos.GetComponent<cTowerPos>().canSet = true;
                                        curPos = pos;
                                    }
                                }
                                else
                                {
                                    pos.GetComponent<cTowerPos>().canSet = true;
                                }

                            }
                            plane_2 = Instantiate(coor2, new Vector3(6.61f, 0.07f, 6.7f), coor2.transform.rotation) as GameObject;
                            slot1Btn.GetComponent<BoxCollider>().enabled = false;
                        }

                }
                Debug.Log("...............step9..................");
            }

            // Clicking the marked tile removes the marker and advances ydTowerNum; isClickDown is
            // cleared so one click counts once. The trace 1 → 2 → 3 → 4 ends the placements,
            // locking the slot and unlocking WudiBtn.
            if (curPos.GetComponent<cTowerPos>().isClickDown && ydTowerNum >= 1 && ydTowerNum < 4 && plane_2)
            {
                
                    Destroy(plane_2);

                    ydPanel.GetComponent<YDPanel>().OnSteps(1);

                    ydTowerNum++;
                    Debug.Log("...............step9.................." + ydTowerNum);
                    slot1Btn.GetComponent<BoxCollider>().enabled = true;
                    curPos.GetComponent<cTowerPos>().isClickDown = false;
                    ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-1.270000f, 0.760000f, -2f), new Vector3(-1.130000f, 0.720000f, -2f));
                    if (ydTowerNum == 4)
                    {
                        slot1Btn.GetComponent<BoxCollider>().enabled = false;
                        ydPanel.GetComponent<YDPanel>().OnSteps(8);

                        ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.690000f, -0.930000f, -2f), new Vector3(0.830000f, -0.980000f, -2f));
                        WudiBtn.GetComponent<BoxCollider>().enabled = true;
                        slot1Btn.GetComponent<BoxCollider>().enabled = false;
                    }
            }

            //无敌
            if(WudiBtn.GetComponent<cWudiBtn>().isClick)
            {
                // WudiBtn, FreezeBtn and AtomBtn follow in that order. Each click enables the next
                // collider, the next step disables the previous one, and each clears its own
                // isClick.
                ydPanel.GetComponent<YDPanel>().OnSteps(9);

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(1.020000f, -0.930000f, -2f), new Vector3(1.180000f, -0.980000f, -2f));
                FreezeBtn.GetComponent<BoxCollider>().enabled = true;

                WudiBtn.GetComponent<cWudiBtn>().isClick = false;
            }
            //冰冻
            if(FreezeBtn.GetComponent<cFreezrBtn>().isClick)
            {
                WudiBtn.GetComponent<BoxCollider>().enabled = false;

                ydPanel.GetComponent<YDPanel>().OnSteps(10);

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(1.380000f, -0.930000f, -2f), new Vector3(1.550000f, -0.980000f, -2f));
                AtomBtn.GetComponent<BoxCollider>().enabled = true;

                FreezeBtn.GetComponent<cFreezrBtn>().isClick = false;
            }
            //原子弹
            if(AtomBtn.GetComponent<cAtomBtn>().isClick)
            {
                FreezeBtn.GetComponent<BoxCollider>().enabled = false;

                // The final step hides the tips and the hand pointer.
                ydPanel.GetComponent<YDPanel>().tipsClose();
                ydPanel.GetComponent<YDPanel>().hand.SetActive(false);
                AtomBtn.GetComponent<cAtomBtn>().isClick = false;

            }

        }
        else if (!afterYD && isStarted)
        {
            Debug.Log("@@@@@@slot1Btn" + slot1Btn.GetComponent<cTowerButton>().isClick);

            // The skip handler is reassigned every frame, adding a CCommonBtn first if skipB lacks
            // one.
            if(skipB.GetComponent<CCommonBtn>() == null)
            {
                skipB.AddComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(skipYD);
            }
            else
            {
                skipB.GetComponent<CCommonBtn>().Click = new CCommonBtn.ClickDelegate(skipYD);
            }
            // One-time setup on this branch's first frame, skipped if skipYD already ran.
            if (!tiaoguo && !once)
            {
                Debug.Log("xxxxxxxxxxxxxxxxxxxxx");

                ifpicShow();

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.1f, -0.46f, -3.5f), new Vector3(0.23f, -0.51f, -3.5f));

                once = true;
            }

            if(picBtn.isClick)
            {
                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(-1.270000f, 0.760000f, -2f), new Vector3(-1.130000f, 0.720000f, -2f));
                picBtn.isClick = false;
            }

            if (slot1Btn.GetComponent<cTowerButton>().isClick)
            {
                Debug.Log("slot1Btn.GetComponent<cTowerButton>().isClick.........." + slot1Btn.GetComponent<cTowerButton>().isClick);
                if (plane_2 == null && !AddMoneybtn.GetComponent<cAddMoneyBtn>().isClick && ydTowerNum == 0)//放置而不是升级
                {
                    // First marker on the tile StartGame chose. Setting the static
                    // timeDown.timeDownCompleted and isLearning moves later frames into the
                    // learning branch and lets Chubing spawn.
                    plane_2 = Instantiate(coor2, new Vector3(-6.550982f, 0.07f, 6.7f), coor2.transform.rotation) as GameObject;

                    ydPanel.GetComponent<YDPanel>().OnSteps(2);

                    Debug.Log("1111curPos_isClickDown::" + curPos.GetComponent<cTowerPos>().isClickDown);

	                timeDown.timeDownCompleted = true;
                    isLearning = true;
                }
                Debug.Log("...............step2..................");

                ydPanel.GetComponent<YDPanel>().handPos(new Vector3(0.290000f, -0.490000f, -2f), new Vector3(0.190000f, -0.390000f, -2f));

            }
            if (upB.GetComponent<UpBtn>().isClick || skipB.GetComponent<CCommonBtn>().Click == new CCommonBtn.ClickDelegate(skipYD))
            {
                if (ydPanel.GetComponent<YDPanel>().tips.transform.localPosition.y > 1.5f)
                {
                    Debug.Log("...取消引导。。。");
                    cancelYD();
                }
            }
        }

        // && binds tighter than ||, so life <= 0 alone ends the level; otherwise the last group
        // must be complete and OnTestEnd must agree. fEndTime is not reset if the condition lapses
        // between frames.
        if (GameManager.Instance.life <= 0 || lastGroup != null && lastGroup.completed && GameManager.Instance.OnTestEnd())
        {
            if (fEndTime > 0f)
            {
                fEndTime -= Time.deltaTime;
                return;
            }

            if (bGameEnded)
                return;

            bGameEnded = true;

            // On success, drops are rolled, GameManager moves on and stars are saved.
            // SetCurLevelSuccess reads the cached curLevel, so it records the level just finished.
            if (GameManager.Instance.Success())
            {
                LevelData level = curLevel.GetComponent<LevelData>();
                if (level.levelEndDrops != null && level.levelEndDrops.createDrop())
                {
                    level.levelEndDrops.doDrop();
                }
                GameManager.Instance.OnNextLevel();
                SetCurLevelSuccess();
            }

            Globals.mParticleManager.HideAll();
            SetCreateSoldier(null);

            // Either the pending drop panel is shown and its flag cleared, or the result scene
            // loads; never both.
            if (GameManager.Instance.ifDropCriminalPanelShow)
            {
                GameManager.Instance.ifDropCriminalPanelShow = false;
                enddroppanel.SetActive(true);
            }
            else
            {
                enddroppanel.SetActive(false);
                changeToResultPanel();
            }
            // Tiles are only deactivated, so a later StartGame can reuse them while they still
            // exist.
            DestroyMe();
        }
	}

    void SetCurLevelSuccess()
    {
        if (!GameManager.Instance.Success())
            return;

        // Keeps the best star count per level and difficulty. With oldStar 1 and newStar 3, the
        // key becomes 3 and storedStarNum grows by 2; a lower score changes nothing.
        string key = curLevel.GetComponent<LevelData>().levelDataKey(MainLevelSelect.sCurMainLevelDiff);
        int oldStar = GameDataManager.Instance().OnGetIntValue(key);
        int newStar = GameManager.Instance.OnGetStar();
        if (oldStar < newStar)
        {
            GameDataManager.Instance().OnSetValue(key, newStar);
            GameManager.Instance.storedStarNum += newStar - oldStar;
        }

        // If the next level has no saved entry, one is created with 0 so HasKey reports it
        // afterwards; an existing value is left untouched.
        if (curLevel.GetComponent<LevelData>().nextLevel != null)
        {
            string nextKey = curLevel.GetComponent<LevelData>().nextLevel.GetComponent<LevelData>().levelDataKey(MainLevelSelect.sCurMainLevelDiff);
            if (!GameDataManager.Instance().HasKey(nextKey))
            {
                GameDataManager.Instance().OnSetValue(nextKey, 0);
            }
        }
    }

    public static void changeToResultPanel()
    {
        // Switches scene and records ResultPanel and true in UIManager's static current-panel
        // fields.
        Globals.ChangeScene("S_ZhuJieMian01",false);
        UIManager.globalCurPanelName = "ResultPanel";
        UIManager.globalCurPanelType = true;
    }
    void DestroyMe()
    {
        foreach (GameObject pos in poses)
        {
            pos.SetActive(false);
        }
    }

    private void startYD()
    {
        // Disables every GameUI collider except the one named slot_tb1, and every SetUI and
        // AnchorBR collider. Later steps re-enable controls one at a time.
        isYDING = true;
        ydPanel.SetActive(true);

        foreach (BoxCollider boxs in GameUI.GetComponentsInChildren<BoxCollider>())
        {
            if (boxs.name == "slot_tb1")
                continue;
            boxs.enabled = false;

        }

        foreach (BoxCollider boxs in SetUI.GetComponentsInChildren<BoxCollider>())
        {
            boxs.enabled = false;

        }

        foreach (BoxCollider boxs in AnchorBR.GetComponentsInChildren<BoxCollider>())
        {
                boxs.enabled = false;
        }
    }

	private void cancelYD()
	{
        // Cancelling while learning keeps isYDING and sets afterYD, so Update stays in the
        // learning branch. Cancelling before learning clears isYDING and returns Update to normal
        // play. Either way the panel hides, the marker goes, every tile becomes placeable and all
        // three UI groups' colliders come back.
        if (isLearning && isYDING)
        {
            afterYD = true;

            ydPanel.SetActive(false);
        }
        else if (isYDING)
        {
            isYDING = false;

            ydPanel.SetActive(false);
        }
        else
        {
            ydPanel.SetActive(false);
        }

        if (plane_2)
        {
            Destroy(plane_2);
        }
        // poses is static and may still be null when Start calls this before any StartGame.
        if (poses != null)
        {
            foreach (GameObject pos in poses)
            {
                pos.GetComponent<cTowerPos>().canSet = true;
            }
        }

        foreach (BoxCollider boxs in GameUI.GetComponentsInChildren<BoxCollider>())
        {

            boxs.enabled = true;

        }

        foreach (BoxCollider boxs in SetUI.GetComponentsInChildren<BoxCollider>())
        {

            boxs.enabled = true;

        }

        foreach (BoxCollider boxs in AnchorBR.GetComponentsInChildren<BoxCollider>())
        {

            boxs.enabled = true;

        }
        Debug.Log("WYY" + picShowed);
        // timeD starts here only when the picture step has run and its panel is closed and not
        // while learning. Otherwise the ifcancelYD check in Update may start it later.
        if (picShowed && !pictureshow.activeInHierarchy && !isLearning)
         {
            timeD.SetActive(true);
        }

        Debug.Log("无敌btn:" + WudiBtn.GetComponent<BoxCollider>().enabled );
        ifcancelYD = true;
    }

    private void skipYD()
    {
        // Set as skipB's click handler. It hides the tips and hand and sets tiaoguo, which makes
        // the normal branch call ifpicShow.
        ydPanel.GetComponent<YDPanel>().tipsClose();
        Debug.Log("$$$$$$$$tipsclose....." + ydPanel.GetComponent<YDPanel>().tips.activeSelf);
        ydPanel.GetComponent<YDPanel>().hand.SetActive(false);
        isSkip = true;
        tiaoguo = true;
    }

    void OnEnable()
    {
        // bGameEnded is static, so it is cleared here; without this, a later level's Update would
        // return at once after an earlier level ended.
        bGameEnded = false;
        GameManager.Instance.ifDropCriminalPanelShow = false;
    }

    void OnDisable()
    {
        // TimerTypeManager is shared, so a NormalType pause would otherwise outlive this
        // controller.
        TimerTypeManager.Instance.OnSetTimerPause(ETimerType.NormalType, false);
    }
}
