/*
 * Runs the SWF overlay UI around one play session. The opaque cover fades out to start play, and
 * the score counts up while playing. Once GameOverTrig fires, the best score is saved, the cover
 * fades back in, and a frame counter decides on an ad before showing the start button. State is
 * shared through flags on charMovement and GameOverTrig, and the ad timer survives reloads through
 * PlayerPrefs.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.swf;

public class MainMenu : MonoBehaviour
{
	private Stage myStage;
	private MovieClip myUI;
	private TextField txt;
	private MovieClip title, cover, startBtn,guides;
	private GameObject mainChar, gameO;
	private GameOverTrig gotrig;
	private charMovement charMov;
	private int score,countSc;
	private int bestScore;
	private bool hasRecord;
	private bool hasTuto;
	private int countTuto;


	private bool isFadingIn, isFadingOut;
	private bool isCountInGameOver;
	private int countInGameOver;
	private int countShowAdMAX=17, countShowStartBtnMAX=70;
	private bool hasCacheRewardVid,hasCompleteRewardVid;

	private float startBtnY;
	private int countGlobalAdTime;
	// Use this for initialization
	void Start ()
	{
		if(MovieClipOverlayCameraBehaviour.instance == null) return;
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		mainChar= GameObject.Find("Char");
		charMov = mainChar.GetComponent<charMovement>();
		gameO = GameObject.Find("gameOverTrig");
		gotrig = gameO.GetComponent<GameOverTrig>();
		AddGameMenu();
		hasCacheRewardVid = false;
		hasCompleteRewardVid= false;
		// Restores the frames-since-last-ad counter saved when the start button was pressed;
		// GetInt gives 0 if it was never saved.
		countGlobalAdTime = PlayerPrefs.GetInt("GlobalAdTime");
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		countGlobalAdTime ++;
		//manage score in game is play
		if (charMov.isGame == true && charMov.isLose == false) {
			countSc++;
				// Adds one to the score every 11 frames, since the counter must go past 10 before
				// it resets.
				if (countSc > 10) {
						countSc = 0;
						score ++;
						txt.text = score.ToString () + "M";
				}
		}
		//manage score ui in game over process
		if (gotrig.isGameOver == true) {
			// hasRecord makes the best-score save and the fade-out start only once, on the first
			// frame the trigger reports game over.
			if(hasRecord == false){
				hasRecord=true;
				bestScore= PlayerPrefs.GetInt("BestScore");
				if(score> bestScore){
					PlayerPrefs.SetInt("BestScore",score);
					bestScore = score;
				}
				isFadingOut=true;
				ShowMC(cover);
				cover. alpha=0;

			}

		}
		// manage tutorial
		if (hasTuto == false && charMov.isGame == true && charMov.isLose == false) {
			countTuto ++;
			// Tutorial timeline in frames of play: it appears at 30, brightens by 0.02 per frame
			// from 31 to 99, holds, fades by 0.12 from 151 to 179, and is hidden for good from
			// 181.
			if(countTuto== 30){
				guides.visible =true;
				guides.alpha=0;
			}else if(countTuto >30 && countTuto < 100){
				guides.alpha +=.02f;
			}else if(countTuto >150 && countTuto< 180){
				guides.alpha -=.12f;
			}else if( countTuto > 180){
				guides.visible =false;
				guides.mouseEnabled = false;
				hasTuto = true;
			}
		}
		//manage alpha fade process

		UpdateFade();


		// manage btn show in game over process
		UpdateGameOverProcess();
	}
	void UpdateFade(){
		if(cover == null) return ;
		if (isFadingIn == true) {
			
			// At 0.03 per frame the cover takes about 34 frames to clear, after which play begins
			// with the score reset and the menu clips hidden.
			cover.alpha-= .03f;
			if (cover.alpha <=0) {
				isFadingIn=false;
				charMov.isGame = true;
				score = 0;
				HideMC(title);
				HideMC(startBtn);
				HideMC(cover);
				
			}
		}else if(isFadingOut== true ){
		
			cover.alpha+= .03f;
			if (cover.alpha >=1) {
				isFadingOut=false;
				// Hands over to UpdateGameOverProcess only once the cover is fully opaque.
				isCountInGameOver = true;
			}
		}

	}
	void UpdateGameOverProcess(){
		if (isCountInGameOver == false)return;
		
		countInGameOver ++;
		// At frame 17 of the count, an ad shows while GameData.isFirstGameSession is still set
		// (which clears it) or once the ad timer reaches AdSpacingTime; at frame 70 the start
		// button appears and the count resets.
		if (countInGameOver == countShowAdMAX) {
			
			if (GameData.isFirstGameSession == true){ 	
				GameData.isFirstGameSession= false; 
				Debug.Log("First Game Session, show ad");
				DisplayAd ();
				
			}
			else if(countGlobalAdTime >= GameData.AdSpacingTime){
				
				Debug.Log("Game Session long enough to show ad");
				DisplayAd();
			}
			else{
				// Converts the remaining frames to seconds at 60 per second for the log: 1700
				// minus 500 gives 1200, logged as 20.
				int leftTime = (GameData.AdSpacingTime - countGlobalAdTime)/60;
				Debug.Log("left "+leftTime+" seconds to another ad");
			}
			
		}else if(countInGameOver == countShowStartBtnMAX ){
			ShowMC(startBtn);
			isCountInGameOver=false;
			countInGameOver =0;
		}
	}
	void DisplayAd(){
		GameObject _ad = GameObject.Find("AdManager");
		AdEvent _adEvent = _ad.GetComponent<AdEvent>();
		_adEvent.SetShowAd();
		// Resets the timer so the next ad waits another AdSpacingTime frames.
		countGlobalAdTime = 0;
	}
// funcion for sfw ui interaction
	private void onEnterGenericBtn (CEvent evt)
	{
		MovieClip tar = evt.currentTarget as MovieClip;
		tar.scaleX = 1.2f;
		tar.scaleY = 1.2f;
}
	private void onExitGenericBtn (CEvent evt)
	{
		MovieClip tar = evt.currentTarget as MovieClip;
		tar.scaleX = 1f;
		tar.scaleY = 1f;
		
	}

	private void onClickStartBtn (CEvent evt)
	{
		// Saves the ad timer before reloading so that Start in the next scene can resume it.
		PlayerPrefs.SetInt("GlobalAdTime",countGlobalAdTime);
		Application.LoadLevel(1);
		
	}

//ui setting
	
	
	void AddGameMenu ()
	{
		
		myUI = new MovieClip ("Art/UI01.swf:All");
		myStage.addChild (myUI);

		txt = myUI.getChildByName ("txt") as TextField;
		startBtn = myUI.getChildByName ("startBtn") as MovieClip;
		title = myUI.getChildByName ("title") as MovieClip;
		cover = myUI.getChildByName ("cover") as MovieClip;
		guides= myUI.getChildByName("guides") as MovieClip;
	
		
		// Play stays off until the opening fade finishes in UpdateFade.
		charMov.isGame = false;
		
		FixMCLoc ();		
		AddListener ();
		
	}
	void AddListener ()
	{
		
		AddHoverBtnEvent (startBtn);
		startBtn.addEventListener (MouseEvent.MOUSE_UP, onClickStartBtn);
		
	}
	void AddHoverBtnEvent (MovieClip tar)
	{
		tar.addEventListener (MouseEvent.MOUSE_ENTER, onEnterGenericBtn);
		tar.addEventListener (MouseEvent.MOUSE_DOWN, onEnterGenericBtn);
		tar.addEventListener (MouseEvent.MOUSE_LEAVE, onExitGenericBtn);
		tar.addEventListener (MouseEvent.MOUSE_UP, onExitGenericBtn);
	}
	
	void FixMCLoc ()
	{
		cover.mouseEnabled = false;
		cover.mouseChildrenEnabled = false;
		cover.alpha = 1;
		// Starting fully opaque with isFadingIn set is what drives the opening fade.
		isFadingIn = true;
		txt.x = Screen.width / 2 -txt.width/2 ;
		txt.y = 20 ;
		int bestSc = PlayerPrefs.GetInt("BestScore");
		txt.text = bestSc+"M" ;
			
		title.x = Screen.width / 2;
		startBtn.x = Screen.width / 2;
		
		
		title.visible = false;
		title.y = 50 + txt.height + 50;

		startBtn.x = Screen.width / 2;
		startBtnY = Screen.height - startBtn.height - 110;
		startBtn.y = startBtnY;

		HideMC (startBtn);
		
		HideMC(guides);
		guides.x = Screen.width / 2;
		guides.y = txt.y + guides.height + 40;
	}
	void HideMC (MovieClip tar)
	{
		tar.visible = false;
		tar.mouseEnabled = false;
		tar.mouseChildrenEnabled = false;
	}
	void ShowMC (MovieClip tar)
	{
		tar.visible = true;
		tar.mouseEnabled = true;
		tar.mouseChildrenEnabled = true;
	}
}
