/*
 * Starts up the Android side of the game and draws its exit prompt. Awake runs once and keeps this
 * object alive across scene loads. It sets up the native activity through calls on that activity's
 * static ctx object, starts sign-in if the player is not logged in, and starts polling for the ad
 * interval. Start hides the splash view after one second, then either loads Scene_Splash or shows
 * the privacy prompt, depending on the stored PolicyAccepted flag. Each frame, Update compares
 * show_fulladscounter with the polled interval to decide when to load an interstitial, and OnGUI
 * draws the exit prompt while is_show_prompt is set.
 */
using UnityEngine;
using System.Collections;
using AnimationOrTween;

public class gamelogic_engine : MonoBehaviour {

	/// <summary>
	/// Interval read from the native side. Zero means no value has arrived yet, and Update shows no
	/// ad while it is zero.
	/// </summary>
	public static int full_ads_counter;
	/// <summary>
	/// Update compares this with full_ads_counter; when they match, it resets this to 0 and loads
	/// an ad. Example: interval 3, this reaches 3, an ad loads and this goes back to 0.
	/// </summary>
	public static int show_fulladscounter=0;
	public static GUISkin ads_skin;
	public static string AppID;
	public static bool isShare;
	public static bool is_menu;
	public static bool is_menu_close;
	public static int _CheckSound;
	private bool is_login;

	public GameObject PrivacyPolicy_Prompt;

	public static int fullAds_counter;
	int swipe_frame;

	public static bool is_active_menu;
	public static bool is_show_prompt;
	public Texture txt_bg;
	public Texture txt_back;
	public Texture txt_exit;
	public Texture _txt_rateus;
	public Texture txt_exit_text;

	public Texture more_games;
	public Texture download_games;
	public Texture games;
	public Texture game_bg;

	/// <summary>
	/// Passed to loadInterstital and flipped after each call, so successive calls pass false, true,
	/// false and so on.
	/// </summary>
	bool is_alternate_ads;


	string GPLUS_COLORCODE = "#00a8e6";
	string GPLUS_TEXT = "Recommend Us";
	
	/// <summary>
	/// Percent enlargement for every prompt button; 15 draws each button at 115% of its texture
	/// size.
	/// </summary>
	float _size=15.0f;
	void Awake ()
	{
		// Start loads another scene. Without this, that load would destroy this object along with
		// its Update ad logic and OnGUI prompt.
		DontDestroyOnLoad (this);

		PrivacyPolicy_Prompt.SetActive (false);
		// Seeds the key with 0 so the check in Start reads "not accepted" on first launch.
		if (!PlayerPrefs.HasKey ("PolicyAccepted")) {
			PlayerPrefs.SetInt ("PolicyAccepted", 0);		
		}



		// Each block builds a new handle to the activity class and reads its static ctx object;
		// the using statements release both Java references after the call.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("hideAds", false);
			}
		}
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("IntializeIntertital");
			}
		}
	
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("setBuildForGplay","1");
			}
		}
		
		

		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("intailizeGPlusText",GPLUS_COLORCODE,GPLUS_TEXT,9);
			}
		}
		

		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("intailizeGPlusButton",1,10,0);
			}
		}

		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("hideplusOneButton",true);
			}
		}
		
		
		
		
		
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				is_login = ra.Call<bool>("isLogin");
			}
		}
		
		if(!is_login)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
				using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
					ra.Call("onSignInButtonClicked");
				}
			}

		}
			
		// Started by name so it can restart itself by name while the interval is still zero.
		StartCoroutine ("wait_ads_counter");



	}
	
	IEnumerator Hide()
	{
		yield return new WaitForSeconds(1.0f);
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("hideSplashView");
			}
		}
	}

	void Start () {

		StartCoroutine ("Hide");

		ads_skin = Resources.Load ("New GUISkin") as GUISkin;
		AppID = "YOUR_APP_ID";
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call ("set_AppId", AppID);
			}
		}
		// A stored 1 means the policy was accepted on an earlier run, so the prompt is skipped.
		if (PlayerPrefs.GetInt ("PolicyAccepted") == 1) {
			Application.LoadLevel ("Scene_Splash");
		} else {
			PrivacyPolicy_Prompt.SetActive (true);
		}



	}
	
	/// <summary>
	/// Saves acceptance before loading the scene, so later launches skip the prompt and go straight
	/// to Scene_Splash.
	/// </summary>
	void Privacy_Accept_Btn()
	{
		PlayerPrefs.SetInt ("PolicyAccepted", 1);
		PrivacyPolicy_Prompt.SetActive (false);
		Application.LoadLevel ("Scene_Splash");

	}
	void Update () {

		SwipeTexture ();
		// The nonzero check below keeps ads from loading before wait_ads_counter has received an
		// interval.
		if (show_fulladscounter == full_ads_counter) {
			if(full_ads_counter!=0)
			{
				show_fulladscounter=0;
				showfullAds();
			}
		}

	}
	/// <summary>
	/// Swaps the games texture while the prompt shows: frames 0 to 29 use download_games, 30 to 51
	/// use more_games. At 51 the counter steps to 52, exceeds 51 and wraps to 0, so one cycle is 52
	/// frames.
	/// </summary>
	void SwipeTexture()
	{
		if (is_show_prompt) 
		{
			if(swipe_frame>=30)
			{
				games=more_games;
				
				
			}
			else if(swipe_frame<30)
			{

				games=download_games;
			}
			swipe_frame++;
			if(swipe_frame>51)
			{
				swipe_frame=0;
			}
		}
	}
	void OnGUI()
	{
		if (is_show_prompt) 
		{
			prompt_cp();
		}
	}

	/// <summary>
	/// Positions come from an 800 by 480 layout scaled to the screen. Button sizes scale both sides
	/// by Screen.width/800, so each button keeps its texture's aspect ratio. Example: a 100-pixel
	/// texture on a 1600-wide screen becomes 1600*(100+15)/800 = 230 pixels.
	/// </summary>
	void prompt_cp()
	{
		GUI.skin = ads_skin;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), game_bg);
		GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,50.0f);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), txt_bg);
		GUI.color=new Color(GUI.color.r,GUI.color.g,GUI.color.b,255.0f);
		GUI.DrawTexture (new Rect (Screen.width*180f/800f, Screen.height*20f/480f, Screen.width*txt_exit_text.width/800f, Screen.height*txt_exit_text.height/480f), txt_exit_text);


		GUI.DrawTexture (new Rect (Screen.width*5f/800f, Screen.height*255f/480f, Screen.width*(txt_exit.width+_size*txt_exit.width/100)/800, Screen.width*(txt_exit.height+_size*txt_exit.height/100)/800), txt_exit);
		// The button has no label and covers the rectangle of the texture drawn just before it,
		// which makes that image clickable.
		if(GUI.Button (new Rect (Screen.width*5f/800f, Screen.height*255f/480f, Screen.width*(txt_exit.width+_size*txt_exit.width/100)/800, Screen.width*(txt_exit.height+_size*txt_exit.height/100)/800),string.Empty))
		{
			// Clears the prompt and marks the menu active before asking the native activity to
			// exit.
			is_show_prompt=false;
			is_active_menu=true;
			using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
				using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
					ra.Call("exit_Activity");

				}
			}
		}



		GUI.DrawTexture (new Rect (Screen.width*300f/800f, Screen.height*260f/480f, Screen.width*(_txt_rateus.width+_size*_txt_rateus.width/100)/800, Screen.width*(_txt_rateus.height+_size*_txt_rateus.height/100)/800), _txt_rateus);
		if(GUI.Button (new Rect (Screen.width*300f/800f, Screen.height*260f/480f, Screen.width*(_txt_rateus.width+_size*_txt_rateus.width/100)/800, Screen.width*(_txt_rateus.height+_size*_txt_rateus.height/100)/800),string.Empty))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sampleapp");
		}

		GUI.DrawTexture (new Rect (Screen.width*640f/800f, Screen.height*260f/480f, Screen.width*(txt_back.width+_size*txt_back.width/100)/800, Screen.width*(txt_back.height+_size*txt_back.height/100)/800), txt_back);
		if(GUI.Button (new Rect (Screen.width*640f/800f, Screen.height*260f/480f, Screen.width*(txt_back.width+_size*txt_back.width/100)/800, Screen.width*(txt_back.height+_size*txt_back.height/100)/800),string.Empty))
		{

			// Back only closes the prompt and marks the menu active; it makes no native call.
			is_show_prompt=false;
			is_active_menu=true;
		}

		GUI.DrawTexture (new Rect (Screen.width*290f/800f, Screen.height*360f/480f, Screen.width*(games.width+_size*games.width/100)/800, Screen.width*(games.height+_size*games.height/100)/800), games);
		if(GUI.Button (new Rect (Screen.width*290f/800f, Screen.height*360f/480f, Screen.width*(games.width+_size*games.width/100)/800, Screen.width*(games.height+_size*games.height/100)/800),string.Empty))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio");
		}

		// Resets the skin so other OnGUI drawing uses the default.
		GUI.skin=null;
		
	}
	/// <summary>
	/// Asks for the interval once a second and restarts itself until getInterval returns a nonzero
	/// value.
	/// </summary>
	IEnumerator wait_ads_counter()
	{
		yield return new WaitForSeconds(1.0f);
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				full_ads_counter = ra.Call<int>("getInterval");		
			}
		}
		if (full_ads_counter == 0) 
		{
			StartCoroutine("wait_ads_counter");		
		}

	}

	/// <summary>
	/// Passes the current alternate flag to the native loader, then flips it for the next call.
	/// </summary>
	void showfullAds()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject ra = jc.GetStatic<AndroidJavaObject>("ctx")) {
				ra.Call("loadInterstital",is_alternate_ads);
				is_alternate_ads=!is_alternate_ads;

			}
		}
	}


}
