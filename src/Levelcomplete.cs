/*
 * Runs the level-complete screen. On start it grades the finished run by elapsed seconds and adds
 * the level, time and goods points to the saved total. It also raises the saved unlocked-level
 * count, sizes and tweens the GUITexture elements into place, and fires rating popups,
 * achievements, a leaderboard submit and ads. Each frame Update swaps the sign-in icon and passes
 * taps to MovementControl, which loads the menu, retries, advances or opens share and store
 * actions. OnGUI shows the score breakdown after a two-second wait. showRating must run before the
 * total is saved and before the medal tween, because both read the values it sets.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class Levelcomplete : MonoBehaviour { 
	/// <summary>
	/// Filled by GameObject.Find in Start, then read every frame by Update and MovementControl for
	/// icon swaps and hit tests.
	/// </summary>
	private GUITexture background,rateUs, lboard,google, achiev , home , retry  ,lcbox,next, title, mgames,fb,Whatsapp;
	private GUITexture bronze,silver,gold,notSignedIn;
	public Texture2D GsignedIn;
	public GUITexture hct2btn, adsfreebtn;
	/// <summary>
	/// Tween targets in viewport units, where 0 to 1 spans the screen as GUITexture transforms
	/// expect; z sets draw order, and a higher z is drawn in front.
	/// </summary>
	private Vector3 _backgroundpos 	= 	new Vector3 (-0.03f, 0f, 0f);
	private Vector3 _titlePos 		= 	new Vector3 (0.28f, 0.75f, 1f);
	private Vector3 _lvlconboxpos 	= 	new Vector3 (0.01f, 0.079f, 1f);
	private Vector3 _nextpos 		= 	new Vector3 (0.77f, 0.52f, 1f);
	private Vector3 _retrypos 		= 	new Vector3 (0.77f, 0.40f, 1f);
	private Vector3 _mgamespos 		= 	new Vector3 (0.71f, 0.16f, 1f);
	private Vector3 _homepos 		= 	new Vector3 (0.77f, 0.28f, 1f);

	private Vector3 _fbpos 			= 	new Vector3 (0.57f, 0.09f, 1f);
	
	private Vector3 _lvlcomplBoardpos=	new Vector3 (0.24f, 0.25f, 0f);
	private Vector3 _lvltxtpos 		= 	new Vector3 (0.06f, 0.68f, 1f);
	private Vector3 _lboardpos 		= 	new Vector3 (0.15f, 0.13f, 1f);
	private Vector3 _googlepos 		= 	new Vector3 (0.03f, 0.25f, 2f);
	private Vector3 _achpos 		= 	new Vector3 (0.04f, 0.13f, 1f);
	
	private Vector3 _ratepos 		= 	new Vector3 (0.2f, 0.5f, 1f);
	
	/// <summary>
	/// All three medals share one target spot, because at most one medal is tweened in per run.
	/// </summary>
	private Vector3 _bronzepos 		= 	new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _silverpos 		= 	new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _goldpos 		= 	new Vector3 (0.6f, 0.48f, 1f);
	private Vector3 _Whatsuppos 	= 	new Vector3 (0.32f, 0.09f, 10f);
	GUIStyle textStyle = new GUIStyle();	
	private int nextlevel;
	/// <summary>
	/// showRating sets one of these, and Start reads them to pick which medal slides in.
	/// </summary>
	private bool draw2Stars, draw3Stars ,draw1Stars;
	private float _totalSecs;
	private int Score,goodsscore;
	/// <summary>
	/// Static and only assigned in showRating, so it keeps the last graded run's value across scene
	/// loads.
	/// </summary>
	public  static int levelscore;
	private int timebonus;
	public 	string medalname;	
	public static bool levelcomplete;
	public static int unlocklevel,maxunlocked;
	private bool scoreDelay, dispscore ;
	public Font scoreFont;
	private bool rateUsclicked, mgamesclicked;
	void Start ()
	{
		levelcomplete = true;
		// Starts as the finished level; MovementControl increments it only when Next is tapped.
		nextlevel = JControlledCar.currentlevel;
		unlocklevel = nextlevel;
		// Example: finishing level 3 gives unlocklevel 4, which drives the saved unlock count, the
		// rating popup and the ACH_3 unlock below.
		unlocklevel ++  ;

		// Must come before the save on the next line, because it sets levelscore, timebonus and
		// goodsscore; without it those hold zero or the previous run's static levelscore.
		showRating();
		
		// Adds this run onto the stored cumulative total. For example, 200 + 200 + 300 adds 700 to
		// whatever was already saved.
		PlayerPrefs.SetInt(gameEnum.Score, PlayerPrefs.GetInt(gameEnum.Score)  + levelscore+timebonus+goodsscore);

		// Only ever raises the stored count, so replaying an earlier level never locks later ones
		// again.
		if (unlocklevel > PlayerPrefs.GetInt(gameEnum.LevelsUnlocked))
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, unlocklevel);
		
		
		// The background stretches to the full screen. Each element below first passes its
		// authored inset size and a 1280 by 480 reference to guiControl.buttoncalculations, then
		// takes its inset from Screen.width divided by guiControl.ydashval and guiControl.zval.
		// Both divisors apply to the width, so element sizes follow screen width only.
		background = GameObject.Find("BG").guiTexture;									guiControl.buttoncalculations(background.gameObject.guiTexture.pixelInset.width , background.gameObject.guiTexture.pixelInset.height, 1280, 480);		background.pixelInset 			= 	new Rect (0,0,Screen.width,Screen.height);
		lcbox = GameObject.Find("lcbox").guiTexture;									guiControl.buttoncalculations(lcbox.gameObject.guiTexture.pixelInset.width , lcbox.gameObject.guiTexture.pixelInset.height, 1280, 480);		lcbox.pixelInset 			= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		title  = GameObject.Find("title").guiTexture;									guiControl.buttoncalculations(title.gameObject.guiTexture.pixelInset.width , title.gameObject.guiTexture.pixelInset.height, 1280, 480);		title.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		next = GameObject.Find("nextlevel").guiTexture;	 								guiControl.buttoncalculations(next.gameObject.guiTexture.pixelInset.width , next.gameObject.guiTexture.pixelInset.height, 1280, 480);		next.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		
		home = GameObject.Find("home").guiTexture;										guiControl.buttoncalculations(home.gameObject.guiTexture.pixelInset.width , home.gameObject.guiTexture.pixelInset.height, 1280, 480);			home.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		mgames = GameObject.Find("mgames").guiTexture;									guiControl.buttoncalculations(mgames.gameObject.guiTexture.pixelInset.width , mgames.gameObject.guiTexture.pixelInset.height, 1280, 480);	mgames.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		retry = GameObject.Find("retry").guiTexture;									guiControl.buttoncalculations(retry.gameObject.guiTexture.pixelInset.width , retry.gameObject.guiTexture.pixelInset.height, 1280, 480);		retry.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		fb = GameObject.Find("fb").guiTexture;					 						guiControl.buttoncalculations(fb.gameObject.guiTexture.pixelInset.width , fb.gameObject.guiTexture.pixelInset.height, 1280, 480);				fb.pixelInset 					= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		Whatsapp = GameObject.Find("Whatsapp").guiTexture;								guiControl.buttoncalculations(Whatsapp.gameObject.guiTexture.pixelInset.width , Whatsapp.gameObject.guiTexture.pixelInset.height, 1280, 480); Whatsapp.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		
		// Looks up the object named lBorad, so the scene object must carry that exact spelling.
		lboard = GameObject.Find("lBorad").guiTexture;									guiControl.buttoncalculations(lboard.gameObject.guiTexture.pixelInset.width , lboard.gameObject.guiTexture.pixelInset.height, 1280, 480);		lboard.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		google = GameObject.Find("google").guiTexture;									guiControl.buttoncalculations(google.gameObject.guiTexture.pixelInset.width , google.gameObject.guiTexture.pixelInset.height, 1280, 480);		google.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		achiev = GameObject.Find("Achievements").guiTexture;							guiControl.buttoncalculations(achiev.gameObject.guiTexture.pixelInset.width , achiev.gameObject.guiTexture.pixelInset.height, 1280, 480);	achiev.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		bronze = GameObject.Find("medalbronze").guiTexture;								guiControl.buttoncalculations(bronze.gameObject.guiTexture.pixelInset.width , bronze.gameObject.guiTexture.pixelInset.height, 1280, 480);	bronze.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		silver = GameObject.Find("medalsilver").guiTexture;								guiControl.buttoncalculations(silver.gameObject.guiTexture.pixelInset.width , silver.gameObject.guiTexture.pixelInset.height, 1280, 480);	silver.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		gold = GameObject.Find("medalgold").guiTexture;	 								guiControl.buttoncalculations(gold.gameObject.guiTexture.pixelInset.width , gold.gameObject.guiTexture.pixelInset.height, 1280, 480);			gold.pixelInset 				= 	new Rect (0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		
		
		// Entry order: the title moves with no delay, the score box after 0.3 s, most buttons
		// after 1 s and the Whatsapp button after 1.25 s. The fb, google, medal and hct2btn tweens
		// leave z untouched.
		iTween.MoveTo(title.gameObject, iTween.Hash("x", _titlePos.x, "y", _titlePos.y,"z", _titlePos.z,"time",1,"delay",0));
		iTween.MoveTo(home.gameObject,iTween.Hash("z", _homepos.z, "x",_homepos.x,"y", _homepos.y,"time", 0.5,"delay",1,"easetype", "easeOutQuint"));
		iTween.MoveTo(retry.gameObject,iTween.Hash("z", _retrypos.z, "x",_retrypos.x,"y", _retrypos.y,"time", 0.75,"delay",1,"easetype", "easeOutQuint"));		
		iTween.MoveTo(mgames.gameObject,iTween.Hash("z", _mgamespos.z, "x",_mgamespos.x,"y", _mgamespos.y,"time", 1,"delay",1,"easetype", "easeOutQuint"));		
		iTween.MoveTo(next.gameObject,iTween.Hash("z", _nextpos.z, "x",_nextpos.x,"y", _nextpos.y,"time",1,"delay",1,"easetype", "easeOutQuint"));			
		iTween.MoveTo(fb.gameObject, iTween.Hash("x", _fbpos.x, "y", _fbpos.y, "time", 0.5, "delay", 1,"easetype", "easeOutQuint"));
		iTween.MoveTo(lcbox.gameObject,iTween.Hash("z", _lvlcomplBoardpos.z, "x",_lvlcomplBoardpos.x,"y",_lvlcomplBoardpos.y,"time",0.5,"delay",0.3,"easetype", "easeOutQuint"));
		iTween.MoveTo(lboard.gameObject, iTween.Hash("z", _lboardpos.z, "x", _lboardpos.x, "y", _lboardpos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo(google.gameObject, iTween.Hash("x", _googlepos.x, "y", _googlepos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo(achiev.gameObject, iTween.Hash("z", _achpos.z, "x", _achpos.x, "y", _achpos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		iTween.MoveTo(Whatsapp.gameObject, iTween.Hash("x", _Whatsuppos.x, "y", _Whatsuppos.y, "time", 0.5, "delay", 1.25, "easetype", "easeOutQuint"));
	
		// Only x is tweened, so this button keeps its y and z from the scene.
		iTween.MoveTo(hct2btn.gameObject, iTween.Hash("x",0.82, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		
		
		// The flags come from showRating earlier in Start, and the single chosen medal slides to
		// the shared medal spot.
		if (draw1Stars) {
			iTween.MoveTo (bronze.gameObject, iTween.Hash ("x", _bronzepos.x, "y", _bronzepos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		} else if (draw2Stars) {
			iTween.MoveTo (silver.gameObject, iTween.Hash ("x", _silverpos.x, "y", _silverpos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		} else if (draw3Stars) {	
			iTween.MoveTo (gold.gameObject, iTween.Hash ("x", _goldpos.x, "y", _goldpos.y, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
		}

		// Popups appear at unlocklevel 4, 6 and 9, that is after finishing levels 3, 5 and 8.
		// These are separate ifs, independent of the achievement chain below.
		if (unlocklevel == 4)
			{BribeviaAdsManager.Instance.ShowRatePopup();}

		if (unlocklevel == 6)
			{BribeviaAdsManager.Instance.ShowRatePopup();}

		if (unlocklevel == 9)
			{BribeviaAdsManager.Instance.ShowRatePopup();}

		//achievements ..

		if (unlocklevel == 2){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_1	); }
		else if (unlocklevel == 3){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_2	); }
		else if (unlocklevel == 4){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_3	); }
		
		else if (unlocklevel == 5){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_4	); }
		else if (unlocklevel == 6){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_5	); }
		else if (unlocklevel == 7){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_6	); }
		
		else if (unlocklevel == 8){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_7	); }
		
		else if (unlocklevel == 9){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_8	); }
		else if (unlocklevel == 10){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_9	); }
		else if (unlocklevel == 11){	BribeviaPGS.Instance.UnlockAchievement(GSConfig.ACH_10	); }
	
		// Runs on every completion, whether or not a per-level achievement fired above.
		GSConfig.checkAchievments ();
		
		// Submits the cumulative saved total rather than this run's points, so the value already
		// includes the save made earlier in Start.
		BribeviaPGS.Instance.SubmitScore(PlayerPrefs.GetInt(gameEnum.Score));



		// The ad calls are deferred through Invoke instead of running inline in Start.
		Invoke("callingadd",0.0f);
	}



    void callingadd ()
	{
		// Requests both a regular ad and a popup ad for the level-complete state.
		BribeviaAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);
		BribeviaAdsManager.Instance.ShowPopupAd(GameState.LEVEL_COMPLETE);
 
		
	}
	
	IEnumerator levelcompleteadd(){
		yield return new WaitForSeconds(2f);

	}
	
	void checklogin(){
		
		if(!GSConfig.isSignG){
		}
		
		if(GSConfig.isSignG){
			// The swap repeats every frame while signed in; nothing in this class puts back the
			// signed-out icon.
			google.guiTexture.texture = GsignedIn;
		}
		
		
	}
	void OnDisable(){
	}
	void Update(){

		checklogin();
		// Only the frame of the press counts, and taps are ignored while the more-games overlay is
		// showing.
		if(Input.GetMouseButtonDown(0)&&!BribeviaAdsManager.Instance.IsMoreGamesShowing)
		{
			// Input.mousePosition has its origin at the bottom left, as GUITexture.GetScreenRect
			// does, so no y flip is needed.
			MovementControl (Input.mousePosition);
		}
		
		float a=2;
		a-=Time.time;
		if(a<=0)
		{
			scoreDelay=true;
			a =2;
		}
		
	}
	
	
	private void showRating()
	{
		
		// Medal bands by elapsed seconds: under 30 gives Gold with 500+500, 30 and under 120
		// gives Silver with 200+200, and 120 or more gives Bronze with 100+100.
		_totalSecs =Math.Abs(JControlledCar.timeseconds);
		print("min 1 obj there=="+selectlevel.goodscount+"=bonus X 100=");
		// Each collected good adds 100, so 3 goods give 300.
		goodsscore = selectlevel.goodscount*100;
		
		// Example: 45 s falls here and gives Silver with 200 + 200. Exactly 30 s is also Silver,
		// while 29.9 s is Gold. Because of Math.Abs above, a negative timer reading is graded by
		// its magnitude.
		if (_totalSecs>=30 && _totalSecs <120) { 
			draw2Stars = true;levelscore=200; timebonus =200;	medalname ="Silver";
		}
		else if (_totalSecs>=120) 
		{draw1Stars=true;	medalname ="Bronze";levelscore=100;	timebonus =100;
			
		}
		else if (_totalSecs<30){print("GREAT.....SHOW 5 STARS");
			draw3Stars = true; medalname ="Gold"; levelscore =500; timebonus=500;}

		
	}
	
	IEnumerator delayforscoredisplay()
	{
		yield return new WaitForSeconds (2);
		dispscore = true;
	}
	void OnGUI()
	{
			// Font size follows screen width through integer division, so a 1280 px wide screen
			// gives 42.
			textStyle.fontSize = Screen.width/30;
			textStyle.fontStyle = FontStyle.Bold;
			textStyle.normal.textColor  = Color.white;
			textStyle.font = scoreFont;
		// Started again on every OnGUI call. The labels appear once the first of these coroutines
		// finishes its 2 s wait, and dispscore stays true after that.
		StartCoroutine("delayforscoredisplay");
		if(dispscore){
			GUI.Label(new Rect(Screen.width/3.05f, Screen.height/3.1f, 200, 100),"Level Score   : ",textStyle);
			GUI.Label(new Rect(Screen.width/3.05f, Screen.height/2.5f, 200, 100),"Time Bonus   : ",textStyle);
			GUI.Label(new Rect(Screen.width/3.05f, Screen.height/2.04f, 200, 100),"Goods Bonus : ",textStyle);
			GUI.Label(new Rect(Screen.width/3.05f, Screen.height/1.75f, 200, 100),"Total Score    : ",textStyle);
			
			GUI.Label(new Rect(Screen.width/2.55f, Screen.height/3.1f, 200, 100),"                  "+levelscore.ToString(),textStyle);
			GUI.Label(new Rect(Screen.width/2.55f, Screen.height/2.5f, 200, 100),"                  "+timebonus.ToString(),textStyle);
			GUI.Label(new Rect(Screen.width/2.55f, Screen.height/2.04f, 200, 100),"                  "+goodsscore.ToString(),textStyle);
			// Shows the saved cumulative total, so after earlier levels it exceeds the sum of the
			// three values above.
			GUI.Label(new Rect(Screen.width/2.55f, Screen.height/1.75f, 200, 100),"                  "+PlayerPrefs.GetInt(gameEnum.Score).ToString(),textStyle);
		}
		
		
	}
	

	/// <summary>
	/// Marks the player as signed in and swaps the icon; checklogin then keeps reapplying that
	/// texture every frame.
	/// </summary>
	void authenticationSucceededEvent(string param) {
		Debug.Log("authenticationSucceededEvent: " + param);
		google.guiTexture.texture = GsignedIn;
		GSConfig.isSignG =true;
	}
	#region Movement
	/// <summary>
	/// Each button is tested with its own if rather than else-if, so a tap inside overlapping rects
	/// runs every matching action.
	/// </summary>
	private void MovementControl(Vector2 position)
	{
		if (home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("menu");
		
		}
	
		//RETRY
		if (retry.GetScreenRect().Contains(position))
		{
			// Restores the level's goods count and time limit from the per-level arrays, which are
			// indexed from zero, so level 1 reads entry 0. The index comes from
			// selectlevel.kkcurrentlevel while the scene name uses JControlledCar.currentlevel, so
			// the two must agree.
			selectlevel.goodscount = selectlevel.maxgoods[selectlevel.kkcurrentlevel-1];
			selectlevel.kkmaxtime =selectlevel.kkmaxtimearr[selectlevel.kkcurrentlevel-1];


			Loading.levelName  = "LEVEL"+(JControlledCar.currentlevel);
			Application.LoadLevel("Loading");
		
		}
		
		//NXT LEVEL
		if (next.GetScreenRect().Contains(position))
		{

			// Example: after level 3, nextlevel becomes 4 and index 3 is read from maxgoods and
			// kkmaxtimearr, so both arrays need an entry for it.
			nextlevel++ ;

			print(JControlledCar.currentlevel+"::===LEVELCOMPLETE"+nextlevel);
			selectlevel.goodscount =  selectlevel.maxgoods[nextlevel-1];
			selectlevel.kkmaxtime =selectlevel.kkmaxtimearr[nextlevel-1]; 

			Loading.levelName  = "LEVEL"+(nextlevel);
			// Unlike retry, Next also updates kkcurrentlevel and kklevelname, which a later retry
			// indexes with. It opens the factspage scene instead of Loading.
			selectlevel.kkcurrentlevel=nextlevel;
			selectlevel.kklevelname =Loading.levelName;
			Application.LoadLevel("factspage");
		
		}
		
		
		if (fb.GetScreenRect().Contains(position))
		{
			print(" you clicked on fb button");
		
		}
		
		if (Whatsapp.GetScreenRect().Contains(position))
		{
			print(" you clicked on whatsapp button");
			BribeviaAdsManager.Instance.WhatsappShare("I am Playing this game ..","http://share.example/hill/wa/");
		
		}
		if (adsfreebtn.GetScreenRect().Contains(position)&& adsfreebtn.gameObject.activeInHierarchy  && !BribeviaAdsManager.Instance.IsMoreGamesShowing)
		{
				
		}
		if (hct2btn.GetScreenRect().Contains(position) && !BribeviaAdsManager.Instance.IsMoreGamesShowing)
		{

			Application.OpenURL ("market://details?id=com.example.cargogame2");
		}
		
		
		//MORE GAMES
		if (mgames.GetScreenRect().Contains(position))
		{
			
		}
		
		
		
		
		
		if (google.GetScreenRect().Contains(position))
		{
			
		}
		// The leaderboard and achievement views come from the same singleton that Start uses for
		// unlocks and score submission.
		if (lboard.GetScreenRect().Contains(position))
		{BribeviaPGS.Instance.ShowLeaderBoard();
		}
		
		if(achiev.GetScreenRect().Contains(position))
		{BribeviaPGS.Instance.ShowAchievements();
		}
		
		// fb is matched a second time here; this check triggers sharing, while the earlier one
		// only logs.
		if (fb.GetScreenRect().Contains(position))
		{	BribeviaAdsManager.Instance.Share();}
		
		
		
	}
	#endregion
	
}
