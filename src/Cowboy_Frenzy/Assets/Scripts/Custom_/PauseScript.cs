using UnityEngine;

/// <summary>
/// Pause dialog. It hides the in-game pause button while open and shows it again on resume.
/// </summary>
public class PauseScript : MonoBehaviour {
	
	public GameObject overlay;
	private GameObject pauseButton;
	
	[SerializeField] private AirstrikeScript airstrike;
	
	private bool isAirstrikePerformed;
	
	[SerializeField] private TextMesh scores;
	[SerializeField] private TextMesh level;
	
	private HUDScript mhud;
	private PlayerControlScript sc;
	
	// Use this for initialization
	void Start () {
		
		
		pauseButton = GameObject.FindGameObjectWithTag("ButtonPause");
		pauseButton.SetActive(false);
		
		if(overlay!=null){
			overlay.SetActive(false);
		}
		
		if(scores != null){
			scores.text = Constant.totalScore + string.Empty;
		}
		
		
		if(level != null){
			level.text = Constant.CURRENT_LEVEL + string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//Called when user clicks the back button
	public void onBackPressed(){
		AdManager.ShowAdmonInterstitial();
		Constant.isGamePaused = false;
		Constant.isFromPause = true;
		Constant.Current_Scene = Constant.Scenes.LevelSelect;
		Constant.totalHeadShotsCount = 0;
		Application.LoadLevel(Constant.SceneNames.Level_Select);
	}
	
	//Called when user  clicks the resume button
	public void onResumePressed(){
		// Re-enables input on the fire button and the selected gun. Both objects must be active in
		// the scene, or Find returns null.
		GameObject.Find("btnFire").transform.collider.enabled = true;
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		GameObject.Find("SelectedGun").transform.collider.enabled = true;
		
		pauseButton.SetActive(true);
		Constant.isGamePaused = false;
		
		if(gameObject!=null){
			gameObject.SetActive(false);
		}
	}
	
	//Called when the user clicks the upgrade button
	public void onUpgradePressed(){
		Application.LoadLevel(Constant.SceneNames.UpgradeScene);
	}
	
	//Called when the user has gone to the store from the retry page but doesnt want to buy 
	//anything should go back to his state  
	public void onResumePressedFromStore() {
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		pauseButton.SetActive(true);
		Constant.isGamePaused = false;
		// The scene name is built from episode and level, e.g. episode 1, level 3 gives ep1lvl3.
		Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
	}
	
	//Called when the user clicks the retry button in pause dialog
	public void onRetryPressed(){
		Constant.totalHeadShotsCount = 0;
		// The scene name is built from the level alone, e.g. level 3 gives lvl3.
		Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
	}
	
	public void AirstrikePurchased(){
		isAirstrikePerformed = true;
		onResumePressed();
		// The 1 s delay lets the dialog close and play resume before the strike starts.
		Invoke ("launchStrike", 1);
	}
	
	public void launchStrike()
	{
		airstrike.launchStrike();
	}
	
	public void refillBullets(){
		Constant.isBulletsRefilled = true;
		// Sets the count to 5 whatever it was before, and the label then shows "x5".
		Constant.totalBullets = 5;
		TextMesh bulletsNumber = GameObject.Find("txtBullets").GetComponent<TextMesh>();
		bulletsNumber.text = "x" + Constant.totalBullets;
		
		Debug.Log("Going to update text from refillbullets pause script. total bullets are : "+Constant.totalBullets);
		onResumePressed();
	}
}
