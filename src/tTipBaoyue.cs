/*
 * In the Dikang build, enabling resets the baoyue panel to y 171 at zero alpha. If
 * GameManager.showBaoyue is positive, Update then moves it down 8 units and raises alpha by 0.06
 * at most once per frame after 0.01 seconds; 22 steps pass the 170 limit, ending near y -5.
 */
using UnityEngine;

public class tTipBaoyue : MonoBehaviour {


	public GameObject baoyue;
	private bool startshow;
	private float dur;
	private float offsetall;
	private Vector3 offset = new Vector3(0f,8f,0f);
	private Vector3 ori = new Vector3(0f,0f,0f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

        if (!Globals.bIsDikangVer)
        {
            return;
        }

		if(startshow)
		{
			dur+=Time.deltaTime;
			if(dur>0.01)
			{
				dur=0;
				baoyue.transform.localPosition-=offset;
				baoyue.GetComponent<UIPanel>().alpha+=0.06f;
				offsetall+=offset.y;
				if(offsetall>170)
				{
					offsetall=0;
					startshow=false;
				}
			}
		}
	}
	
	
	void OnEnable()
	{
		if (!Globals.bIsDikangVer)
		{
			return;
		}
		baoyue.GetComponent<UIPanel>().alpha=0;
        ori = baoyue.transform.localPosition;
		ori.y = 171; 
		baoyue.transform.localPosition=ori;
		offsetall=0;

		if(GameManager.Instance.showBaoyue>0)
		{
			startshow=true;
		}
	}
}
