/*
 * Draws the main menu with immediate-mode GUI and keeps game settings in PlayerPrefs. Start loads
 * and repairs the stored values, then restores normal time scale and volume. OnGUI redraws every
 * frame, and showsingle picks the panel. At 0 it shows the top-level buttons, at 1 the
 * single-player scene choices, and at 2 the multiplayer scene choices. When free is 1, a purchase
 * button appears, Multi Player shows a notice instead of its panel, and Quit spawns the ads object
 * instead of quitting.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PauseMenu2 : MonoBehaviour {

public string mainMenuSceneName;
public Font pauseMenuFont;
private bool pauseEnabled;
public int level;
public int firespeed;
public float fire = 1;
public int movespeed;
public int lives;
public int showme;
public int firsttime;
public Texture2D icon;
public int showmenu;
public int playselect;
public int freeversion;
public int free;
public int showfreegui;
public int showsingle;
public GameObject ads;

private bool showGraphicsDropDown;

public GUISkin mySkin;


	public virtual void Start()  {

			// Runs before level is read. It may rewrite missing or too-low shiparmor, firespeed
			// and movespeed values.
			updatevalues();
			firsttime = PlayerPrefs.GetInt("firsttime");
	
	    pauseEnabled = false;
	    // Resets time and volume to normal, whatever state an earlier scene left them in.
	    Time.timeScale = 1f;
			AudioListener.volume = 1f;
			
	level = PlayerPrefs.GetInt("level");
		// An unset key reads as 0, so a first run (or any value of 1 or below) starts at level 1.
		if(level <= 1){
		level = 1;
		}
	}

	
	public virtual void Update()  {

	}

	
	public virtual void OnGUI()  {
    	
        GUI.skin = mySkin;
		GUI.skin.box.font = pauseMenuFont;
		GUI.skin.button.font = pauseMenuFont;


		if(free == 1){
      if(GUI.Button(new Rect(0, Screen.height - 50 , 160, 50),"Purchase"))
          Application.OpenURL("market://details?id=com.example.bs3d");
         }
 
 
	
      
		GUI.Box (new Rect((Screen.width / 2) - (100), (Screen.height / 2) - 100, 250, 200), "BattleShips 3D"); 
      
      // These if statements have no braces, so each condition guards only the next statement.
      // Quit's click body is the whole free/else block below.
      if(showsingle == 0)
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) + 50,250,50), "Quit"))
       if(free == 1){
        Instantiate(ads, transform.position, transform.rotation);
          
            }else{
        Application.Quit();
            }
 
        if(showsingle == 0)
		if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) - 50,250,50), "Single Player")){
		showsingle = 1;
		}
		  
      if(showsingle == 0)
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) ,250,50), "Multi Player")){
	
    // In the full build the multiplayer panel opens. In the free build only the notice box is
    // raised and the menu stays on showsingle 0.
    if(free == 0){
    showsingle = 2;
      }
    if(free == 1){	
    showfreegui = 1;	
    }
     
			
		}
     // The single-player panel replaces the top buttons. Back returns to showsingle 0.
     if(showsingle == 1){
            
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) - 50,250,50), "quick game")){
      Application.LoadLevel("7x7");
		}
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) ,250,50), "Standard game")){
       Application.LoadLevel("1");
		}
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) + 50,250,50), "Back")){
          showsingle = 0;
		}
		
    }
       // Same layout as the single-player panel, but it loads the multiplayer scenes.
       if(showsingle == 2){
            
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) - 50,250,50), "quick game")){
      Application.LoadLevel("7x7m");
		}
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) ,250,50), "Standard game")){
       Application.LoadLevel("multiplayer");
		}
      if(GUI.Button (new Rect ((Screen.width / 2)- 100,(Screen.height / 2) + 50,250,50), "Back")){
          showsingle = 0;
		}
		
		}
    
        // Any showmenu of 1 or more shows the graphics toggles. Each one writes its flag and
        // closes the options by setting showmenu to 0.
        if(showmenu >= 1){
		
		
		if(GUI.Button (new Rect ((Screen.width / 2)+ 150,(Screen.height / 2) + 100,250,50), "trails on")){
			showmenu = 0;
			gfxon ();
			}
		if(GUI.Button (new Rect ((Screen.width / 2)+ 150,(Screen.height / 2) + 150,250,50), "trails off")){
			showmenu = 0;
			gfxoff ();
			}	
      
	  if(GUI.Button (new Rect ((Screen.width / 2)+ 150,(Screen.height / 2) + 0,250,50), "Explosions on")){
			showmenu = 0;
			gfx2on ();
			}

		if(GUI.Button (new Rect ((Screen.width / 2)+ 150,(Screen.height / 2) + 50,250,50), "Explosions off")){
			showmenu = 0;
			gfx2off();
			}
		}
    
      if(showfreegui == 1){
        
          // The box is sized from the screen dimensions, so it scales with resolution. The Okay
          // button only clears the flag.
          GUI.Box (new Rect(Screen.width / 2.7f,(Screen.height / 4),(Screen.width / 3),(Screen.height / 2)), "Remove ads and unlock mucltiplayer in Full version, Only $0.99"); 
      if(GUI.Button (new Rect ((Screen.width / 2)- 30,(Screen.height / 2) - 160,120,40), "Okay!")){
      showfreegui = 0;
      }
    }	
    }
	
	public virtual void updatevalues()  {
	fire = PlayerPrefs.GetFloat("firespeed");
	lives = PlayerPrefs.GetInt ("shiparmor");
	// movespeed is stored as a float but truncated here: a stored 12.7 becomes 12.
	movespeed = (int)PlayerPrefs.GetFloat("movespeed");	
	checkprefs();
	}
    
	/// <summary>
	/// Only lives is reloaded after repair. For fire and movespeed, only the stored pref changes.
	/// On a first run with all keys unset, lives becomes 3, firespeed is stored as 1 while fire
	/// stays 0, and movespeed is stored as 12 while the field stays 0.
	/// </summary>
	public virtual void checkprefs()  {
	
	if(lives <= 2){
	PlayerPrefs.SetInt("shiparmor",3);
	lives = PlayerPrefs.GetInt("shiparmor");
		}
	if(fire <= 0){
	PlayerPrefs.SetFloat("firespeed",1);	
		}
	if(movespeed <= 12){
	PlayerPrefs.SetFloat("movespeed",12);	
		}
	}
	
	public virtual void buttonpress()  {
	// Marks the first-run prompt as seen and saves it, so a later Start reads 1.
	firsttime = 1;
    showme = 1;
    PlayerPrefs.SetInt("firsttime",firsttime);
    }
    
	public virtual void gfxon()  {
	// The value 0 means trails on and 1 means off. The explosions key below uses the same
	// convention.
	PlayerPrefs.SetInt("onoroff",0);
	print ("on");
	}
	
	public virtual void gfxoff()  {
	PlayerPrefs.SetInt("onoroff",1);
	print ("off");
	}
	
	public virtual void gfx2on()  {
	PlayerPrefs.SetInt("explosions",0);
	print ("on");
	}
	
	public virtual void gfx2off()  {
	PlayerPrefs.SetInt("explosions",1);
	print ("off");
	}
} // class PauseMenu2
