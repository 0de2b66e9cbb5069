/*
 * Shows a policy consent screen, built from a SWF, before the game scene. Start scales the dialogs
 * with SWFUI_SCALE, centres them and wires the tap handlers. It then either goes straight to level
 * 1 when PlayerPrefs records an earlier agreement, or waits for the player. Agreeing stores that
 * flag and loads level 1; declining only shows a cancel window, which a tap dismisses. A privacy
 * dialog can be toggled and paged frame by frame.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class PolicyMenu : MonoBehaviour
{
	private Stage myStage;
	private MovieClip myUI;
	private MovieClip policyWindow,cancelWindow,nowLoading, okBtn,cancelBtn;

	private MovieClip privacyBtn;
	private MovieClip privacyDialog, privacyText, privacyPreviousBtn,closePrivacyBtn, privacyNextBtn;

	private int hasAgreedPolicy;
	private MovieClip testScreenScale;
	// Use this for initialization
	void Start ()
	{
		if(MovieClipOverlayCameraBehaviour.instance == null) return;
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		myUI = new MovieClip ("Art/Policy.swf:All");
		myStage.addChild (myUI);
		
		policyWindow = myUI.getChildByName ("policyDialog") as MovieClip;
		cancelWindow = myUI.getChildByName ("cancelDialog") as MovieClip;
		nowLoading = myUI.getChildByName ("nowLoading") as MovieClip;

		privacyBtn = myUI.getChildByName ("PrivacyBtn") as MovieClip;
		privacyDialog = myUI.getChildByName ("PrivacyDialog") as MovieClip;
		privacyText = privacyDialog.getChildByName ("PrivacyText") as MovieClip;
		privacyPreviousBtn = privacyDialog.getChildByName ("PrivacyPreviousBtn") as MovieClip;
		privacyNextBtn = privacyDialog.getChildByName ("PrivacyNextBtn") as MovieClip;
		closePrivacyBtn = privacyDialog.getChildByName ("ClosePrivacyBtn") as MovieClip;
		okBtn = policyWindow.getChildByName ("okBtn") as MovieClip;
		testScreenScale = myUI.getChildByName ("TestScreenScale") as MovieClip;
		cancelBtn = policyWindow.getChildByName ("noBtn") as MovieClip;


		// The hidden test clip's width is the reference: the ratio of screen width to it, relative
		// to a default, becomes the common scale for all dialogs.
		float uiRatios = SWFUI_SCALE.GetActualUIRatio(Screen.width, testScreenScale.width);
		Debug.Log("screen ratio is: "+uiRatios);

		SetScaleUI(policyWindow, uiRatios);
		SetScaleUI(cancelWindow, uiRatios);
		SetScaleUI(nowLoading, uiRatios);
		SetScaleUI(privacyBtn, uiRatios);
		SetScaleUI(privacyDialog, uiRatios);

		//change to screen size
		policyWindow.x = Screen.width /2;
		policyWindow.y = Screen.height/2;
		cancelWindow.x = policyWindow.x;
		cancelWindow.y = policyWindow.y;
		nowLoading.x = Screen.width /2;
		nowLoading.y = Screen.height/2;
		privacyDialog.x= Screen.width/2;
		privacyDialog.y= Screen.height/2;

		// Anchors the privacy button to the bottom-left corner with a 20-unit margin scaled by the
		// same ratio, offset by half the button's size.
		privacyBtn.x = 20* uiRatios + privacyBtn.width/2;
		privacyBtn.y = Screen.height - 20* uiRatios - privacyBtn.height/2;

		testScreenScale.visible = false;



		cancelWindow.addEventListener (MouseEvent.MOUSE_UP, OnTapCancelWindow);
		okBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapOkBtn);
		cancelBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapCancelBtn);
		privacyBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyBtn);
		privacyNextBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyNextBtn);
		privacyPreviousBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyPreviousBtn);
		closePrivacyBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyCloseBtn);

		// GetInt returns 0 when the key was never set, so any nonzero value means the player
		// agreed before.
		hasAgreedPolicy = PlayerPrefs.GetInt("PolicyPass");
		if (hasAgreedPolicy != 0) {
			cancelWindow.visible =false;
			policyWindow.visible =false;
			policyWindow.mouseEnabled = false;
			privacyDialog.visible =false;
			privacyDialog.mouseEnabled= false;
			privacyBtn.visible =false;
			nowLoading.visible =true;

			// Loads the game at once; the dialogs are hidden and the loading clip is shown for the
			// transition.
			Application.LoadLevel(1);
		} else {
			cancelWindow.visible =false;
			
			cancelWindow.mouseEnabled = false;
			nowLoading.visible= false;
			nowLoading.mouseEnabled = false;
			privacyDialog.visible =false;
			// Starts the privacy text on its first page.
			privacyText.gotoAndStop(1);

		}

	
	}
	//button event for policy
	private void OnTapOkBtn (CEvent evt)
	{
		// Storing the flag first means later launches take the skip branch in Start.
		PlayerPrefs.SetInt("PolicyPass",1);
		policyWindow.visible = false;
		cancelWindow.visible = false;
		nowLoading.visible= true;
		Application.LoadLevel(1);
	}
	
	private void OnTapCancelBtn(CEvent evt){
		// Declining does not quit or store anything; it only overlays the cancel window.
		cancelWindow.visible = true;
		cancelWindow.mouseEnabled = true;

	}
	private void OnTapCancelWindow(CEvent evt){
			cancelWindow.visible = false;
		cancelWindow.mouseEnabled = false;
	}
	//button event for privacy
	private void OnTapPrivacyBtn(CEvent evt){
		if(privacyDialog.visible == true){
			privacyDialog.visible = false;

		}else{
			privacyDialog.visible = true;
		}
	}
	private void  OnTapPrivacyNextBtn(CEvent evt){
		// Next wraps from the last frame back to frame 1: with 3 frames, 3 goes to 1.
		if(privacyText.currentFrame >= privacyText.totalFrames){
			privacyText.gotoAndStop(1);
		}else{
			privacyText.gotoAndStop(privacyText.currentFrame+1);
		}
	}
	private void  OnTapPrivacyPreviousBtn(CEvent evt){
		// Previous stops at frame 1 instead of wrapping.
		if(privacyText.currentFrame <= 1){
			privacyText.gotoAndStop(1);
		}else{
			privacyText.gotoAndStop(privacyText.currentFrame-1);
		}
	}
	private void  OnTapPrivacyCloseBtn(CEvent evt){
		privacyDialog.visible = false;
	}

	private void SetScaleUI(MovieClip tar, float ratios){
		tar.scaleX = ratios;
		tar.scaleY = ratios;
	}
	//for disable
	private void OnDisable(){
		// Removes the same MOUSE_UP listeners added in Start, handler for handler.
		cancelWindow.removeEventListener (MouseEvent.MOUSE_UP, OnTapCancelWindow);
		okBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapOkBtn);
		cancelBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapCancelBtn);
		privacyBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyBtn);
		privacyNextBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyNextBtn);
		privacyPreviousBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyPreviousBtn);
		closePrivacyBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyCloseBtn);
	}
}
