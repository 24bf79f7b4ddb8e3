/*
 * Drives the two-sprite overlay of a step-by-step guide, plus its hand and tip animations. OnSteps
 * takes a step number: steps 1–4 show spriteU and spriteD with a matching image pair, and step 5
 * hides both objects. Steps 6–10 show only spriteD, with images 5-1-2 to 5-1-6, while the UISprite
 * on spriteU is turned off; other numbers change nothing. handPos and tipsClose only reconfigure
 * the TweenPosition components on hand and tips.
 */
using UnityEngine;

public class YDPanel : MonoBehaviour {
	public GameObject hand;
	public GameObject tips;
	public GameObject spriteU;
	public GameObject spriteD;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnSteps(int step){
		switch(step)
		{
		case 1:
			spriteU.SetActive(true);
			spriteD.SetActive(true);
			// Re-enabling the UISprite is needed because steps 6–10 disable it, and
			// SetActive(true) on its GameObject does not turn a disabled component back on.
			spriteU.GetComponent<UISprite>().enabled=true;

			spriteU.GetComponent<UISprite>().spriteName="1-1-1";
			spriteD.GetComponent<UISprite>().spriteName="1-1-2";
						
			// Steps 1–3 restore spriteD to (0,-0.3) at scale (0.735,0.12), undoing the (0,-0.2)
			// and (0.68,0.2) layout that steps 6–10 apply.
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.3f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.735f,0.12f,1);
			break;
		case 2:
			spriteU.SetActive(true);
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=true;

			spriteU.GetComponent<UISprite>().spriteName="2-1-1";
			spriteD.GetComponent<UISprite>().spriteName="2-1-2";
						
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.3f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.735f,0.12f,1);
			break;
		case 3:
			spriteU.SetActive(true);
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=true;
		    // Only steps 3 and 4 set the scale of spriteU (widths 0.68 and 0.48). Steps 1 and 2
		    // keep whatever scale an earlier step left, e.g. going from 4 back to 1 keeps width
		    // 0.48.
		    spriteU.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.0925f,1);
			spriteU.GetComponent<UISprite>().spriteName="3-1-1";
			spriteD.GetComponent<UISprite>().spriteName="3-1-2";
						
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.3f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.735f,0.12f,1);
			break;
		case 4:
			spriteU.SetActive(true);
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=true;
			spriteU.GetComponent<UISprite>().transform.localScale=new Vector3(0.48f,0.0925f,1);

			// Step 4 leaves the position and scale of spriteD as the previous step set them.
			spriteU.GetComponent<UISprite>().spriteName="4-1-1";
			spriteD.GetComponent<UISprite>().spriteName="4-1-2";
			break;
		case 5:
			// Step 5 turns off the whole GameObjects; the other steps turn back on those they show.
			spriteU.SetActive(false);
			spriteD.SetActive(false);
			break;
		case 6:
			// Steps 6–10 never call SetActive on spriteU, so after step 5 it stays inactive as
			// well as having its UISprite disabled.
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=false;
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.2f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.2f,1);
			spriteD.GetComponent<UISprite>().spriteName="5-1-2";
			break;
		case 7:
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=false;
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.2f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.2f,1);
			spriteD.GetComponent<UISprite>().spriteName="5-1-3";
			break;
		case 8:
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=false;
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.2f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.2f,1);
			spriteD.GetComponent<UISprite>().spriteName="5-1-4";
			break;
		case 9:
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=false;
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.2f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.2f,1);
			spriteD.GetComponent<UISprite>().spriteName="5-1-5";
			break;
		case 10:
			spriteD.SetActive(true);
			spriteU.GetComponent<UISprite>().enabled=false;
			spriteD.GetComponent<UISprite>().transform.localPosition=new Vector3(0,-0.2f,-0.01f);
			spriteD.GetComponent<UISprite>().transform.localScale=new Vector3(0.68f,0.2f,1);
			spriteD.GetComponent<UISprite>().spriteName="5-1-6";
			break;
		}

	}
	public void handPos(Vector3 f,Vector3 t){
		// Only the endpoints change; the tween's timing and play state are left as they are.
		hand.GetComponent<TweenPosition>().from=f;
		hand.GetComponent<TweenPosition>().to=t;
	}

	public void tipsClose(){
		Debug.Log("一直tipsClose。。。");
		// Loops between y 0.31 and 1.67 at x -1.05 every 1.5 seconds; enabling the component last
		// starts it with these settings.
		tips.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
		tips.GetComponent<TweenPosition>().duration = 1.5f;
		tips.GetComponent<TweenPosition>().from = new Vector3(-1.05f,0.31f,0f);
		tips.GetComponent<TweenPosition>().to = new Vector3(-1.05f,1.67f,0f);
		
		tips.GetComponent<TweenPosition>().enabled=true;
	}
}
