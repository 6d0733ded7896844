using UnityEngine;

[System.Serializable]
public class exit_on_back_android : MonoBehaviour
{
	public bool main_menu = false;//true only in main menu

	public bool creditsAndStory=false;
	public GameObject pause_panel;
	public GameObject willy;
	public GameObject bg;
	bool isPause = false;
	public GameObject ad_GO;
    
	bool once_call = false;
    public bool paused=false;

    //GOOGLE PLAY
	public virtual void call_market(){
        Application.OpenURL("market://details?id=com.example.lastnightmare");
	} 
	
	/// <summary>
	/// These set the pause flag directly without touching the panel or music. Update still shows or
	/// hides the ad from the flag.
	/// </summary>
	public virtual void SetFlagTrue() {
		isPause = true;
	}
	public virtual void SetFlagFalse() {
		isPause = false;
	}

	// Use this for initialization
	public virtual void Start ()
	{
        // The ad object is found by the name "Ad", and every ad call below needs it.
        ad_GO = GameObject.Find("Ad");
	}
	/// <summary>
	/// By the method names, adAction 0 is the full ad, 1 shows the banner and 2 hides it.
	/// </summary>
	public virtual void bannershow()
	{
		ad_GO.SendMessage("adAction",1);
	}
	//BANNER HIDE
	
	public virtual void bannerHide()
	{
		ad_GO.SendMessage("adAction",2);
		
	}
	
	//FULL AD SHOW
	
	public virtual void fullAdShow()
	{
        
        ad_GO.SendMessage("adAction",0);
	}

    public virtual void OnApplicationPause(bool pauseStatus) 
    {
        // Unity passes true when the app goes to the background and false when it returns.
        paused = pauseStatus;
        print("application paused");
    }

	// Update is called once per frame
	public virtual void Update ()
	{
        bool fullAD_Play=true;
		// The app going to the background pauses once, as the back button does. It applies only
		// outside the main menu and when no other panel is open.
		if (paused&&!main_menu&&!StaticVariables.IsPanelActive)
        {
            if (!isPause){
                pause_panel.SetActive(true);
                willy.GetComponent<PlayerDetection>().IsGamePause();
                bg.GetComponent<AudioManager>().PauseMusic();
                isPause = true;
            }
        }
        // fullAD_Play is always true, so this shows the ad once when pause begins and hides it
        // when pause ends. once_call limits each ad call to that change of state.
        if(isPause==fullAD_Play&&!once_call)
            {
                ad_GO.SendMessage("adAction",0);//fresh the ad queue
                ad_GO.SendMessage("adAction",1);//show the ad
				once_call=true;
            }
            else if(!isPause && once_call==fullAD_Play)
			{
				ad_GO.SendMessage("adAction",2);//hide ad
				once_call=false;
			}
		// In the main menu and the credits or story screens, Back quits the app. Elsewhere it
		// toggles pause unless another panel is open.
		if(main_menu || creditsAndStory){
            if (Input.GetKeyDown(KeyCode.Escape))
            {
					Application.Quit();
					Debug.Log("on exit ");
            }
		}
        else if (Input.GetKeyDown(KeyCode.Escape)&&!StaticVariables.IsPanelActive)
        {
            // The panel, player state, music and isPause must change together so the ad check
            // above stays in step.
            if (!isPause)
            {
                pause_panel.SetActive(true);
                willy.GetComponent<PlayerDetection>().IsGamePause();
                bg.GetComponent<AudioManager>().PauseMusic();
                isPause = true;
            }
            else
            {
                pause_panel.SetActive(false);
                willy.GetComponent<PlayerDetection>().Gameplay();
                bg.GetComponent<AudioManager>().PlayMusic();
                isPause = false;
            }
        }
	}
}
