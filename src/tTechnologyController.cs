/*
 * Holds the player's technology tree progress as a lazily created singleton that is not a Unity
 * component. The constructor restores the level and six bonus percentages from GameDataManager,
 * writing defaults on first run, and finds the scene object for the current level. UpdateLevel
 * spends stars held by GameManager and walks the tProperty.nextLevel chain. Saving the results is
 * left to the caller, tRiseTButton's OnClick.
 */
using UnityEngine;

public class tTechnologyController
{

	private static tTechnologyController sinstance;
	/// <summary>
	/// Level number used to build the scene object name "level"+curLevel on load; a new game starts
	/// at 5.
	/// </summary>
	public int curLevel;
	/// <summary>
	/// Stars needed for the next upgrade, copied from the current level's tProperty.
	/// </summary>
	public int wantedTechnologyStar;
	/// <summary>
	/// Bonus percentages; each holds the value set by the latest level that raised it, not a
	/// running sum.
	/// </summary>
	public float addedDamage;
	public float cuttedUpdataCost;
	public float addedAttackSpeed;
	public float addedLifeValue;
	public float addedSlowEffect;
	public float cuttedBuildCash;
	public int scale1=10;//用于十位数
	public int scale2=100;//用于百位数
	public int scale3=1000;//用于千位数
	private bool ifTopLevel = false;

	public string curTec;
	public int curTecLevel;
	public int maxTecLevel;

	public GameObject curLevelOBJ;
	public tTechnologyController()
	{
		// Missing keys are created here, so callers that save only existing keys find them; a new
		// game starts at level 5 with 9 stars.
		if(GameDataManager.Instance().HasKey("CurTechnologyLevel"))
		{
			curLevel=GameDataManager.Instance().OnGetIntValue("CurTechnologyLevel");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("CurTechnologyLevel", 5);
			curLevel=5;
		}

		if(GameDataManager.Instance().HasKey("Star"))
		{
			GameManager.Instance.storedStarNum=GameDataManager.Instance().OnGetIntValue("Star");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("Star", 9);
			GameManager.Instance.storedStarNum=9;
		}

		if(GameDataManager.Instance().HasKey("AddedDamage"))
		{
			addedDamage=GameDataManager.Instance().OnGetIntValue("AddedDamage");
		}
		else
		{
			// When the key is missing the field keeps its default of 0, which matches the value
			// written.
			GameDataManager.Instance().OnSetValue("AddedDamage", 0);
		}

		if(GameDataManager.Instance().HasKey("cuttedUpdataCost"))
		{
			cuttedUpdataCost=GameDataManager.Instance().OnGetIntValue("cuttedUpdataCost");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("cuttedUpdataCost", 0);
		}

		if(GameDataManager.Instance().HasKey("AddedAttackSpeed"))
		{
			addedAttackSpeed=GameDataManager.Instance().OnGetIntValue("AddedAttackSpeed");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("AddedAttackSpeed", 0);
		}

		if(GameDataManager.Instance().HasKey("AddedLifeValue"))
		{
			addedLifeValue=GameDataManager.Instance().OnGetIntValue("AddedLifeValue");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("AddedLifeValue", 0);
		}

		if(GameDataManager.Instance().HasKey("AddedSlowEffect"))
		{
			addedSlowEffect=GameDataManager.Instance().OnGetIntValue("AddedSlowEffect");
		}
		else
		{
			GameDataManager.Instance().OnSetValue("AddedSlowEffect", 0);
		}

		if(GameDataManager.Instance().HasKey("CuttedBuildCash"))
		{
			cuttedBuildCash=GameDataManager.Instance().OnGetIntValue("CuttedBuildCash");
		}
		else
		{
			 GameDataManager.Instance().OnSetValue("CuttedBuildCash", 0);
		}

		// A saved level of 0 falls back to level5.
		if(curLevel==0)
		{curLevel=5;}
		string levelName = "level"+curLevel;
		Debug.Log("devuser........"+levelName);
		// GameObject.Find returns only active objects, so the named level object must be active
		// when GetInstance is first called, or the next line throws.
		curLevelOBJ = GameObject.Find(levelName);
		Debug.Log("devuser!!!!"+curLevelOBJ.name);
		wantedTechnologyStar = curLevelOBJ.GetComponent<tProperty>().wantedTechnologyStar;
		curTec = curLevelOBJ.GetComponent<tProperty>().curTec;
		curTecLevel = curLevelOBJ.GetComponent<tProperty>().curTecLevel;
		maxTecLevel = curLevelOBJ.GetComponent<tProperty>().maxTecLevel;

	}
	
	public static tTechnologyController GetInstance()
	{
		if (sinstance == null) 
		{
			// Created on first use and never replaced, so the loading and scene lookup in the
			// constructor run once.
			sinstance = new tTechnologyController();			
		}
		return sinstance;
	}

// 升级当前科技
	public int UpdateLevel()
	{
		// Returns 2 when the current level has no nextLevel, 3 when stars fall short, and 1 after
		// an upgrade. The top-level check comes first, so a top level reports 2 whatever the star
		// count.
		if(curLevelOBJ.GetComponent<tProperty>().nextLevel!=null)
		{
			if(GameManager.Instance.storedStarNum>=curLevelOBJ.GetComponent<tProperty>().wantedTechnologyStar)
			{
				// Example: 9 stars and a cost of 5 leave 4.
				GameManager.Instance.storedStarNum=GameManager.Instance.storedStarNum-curLevelOBJ.GetComponent<tProperty>().wantedTechnologyStar;
				Debug.Log("UpdateUpDamageLevel "+curLevelOBJ.GetComponent<tProperty>().level);
				if(GetInstance().curLevelOBJ.name.Equals("level5"))
				{
					// level5 sets all six bonuses to its addedProperty; later levels set only the
					// one named by property.
					addedAttackSpeed=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					addedDamage=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					cuttedUpdataCost=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					addedLifeValue=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					addedSlowEffect=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					cuttedBuildCash=curLevelOBJ.GetComponent<tProperty>().addedProperty;
				}
				else
				{
				Debug.Log("提升等级？"+curLevelOBJ.GetComponent<tProperty>().level);
				switch(curLevelOBJ.GetComponent<tProperty>().property)
				{
				case tProperty.Properties.addedAttackSpeed:
					addedAttackSpeed=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
				case tProperty.Properties.addedDamage:
					addedDamage=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
				case tProperty.Properties.cuttedUpdataCost:
					cuttedUpdataCost=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
				case tProperty.Properties.addedLifeValue:
					addedLifeValue=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
				case tProperty.Properties.addedSlowEffect:
					addedSlowEffect=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
				case tProperty.Properties.cuttedBuildCash:
					cuttedBuildCash=curLevelOBJ.GetComponent<tProperty>().addedProperty;
					break;
					
					
				}
				}
				
				// curLevel and curLevelOBJ advance together. The constructor later finds the saved
				// number by name, so the nextLevel chain must follow the levelN naming for a
				// reload to reach the same object.
				curLevel=curLevel+1;
				curLevelOBJ=curLevelOBJ.GetComponent<tProperty>().nextLevel;
				wantedTechnologyStar = curLevelOBJ.GetComponent<tProperty>().wantedTechnologyStar;
				curTec = curLevelOBJ.GetComponent<tProperty>().curTec;
				curTecLevel = curLevelOBJ.GetComponent<tProperty>().curTecLevel;
				maxTecLevel = curLevelOBJ.GetComponent<tProperty>().maxTecLevel;
				return 1;
				
			}
			else
			{
				return 3;
			}
		}
		else
		{
			return 2;
		}
	}

}
