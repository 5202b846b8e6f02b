/*
 * Drives the store screen. On start it marks the current scene as the store, plays an intro slide
 * of the top bar and main container, and hides the cash and gold panels. While enabled it listens
 * to InAppHandler's static purchase events and refreshes the top bar's balances whenever coins or
 * gold are credited. The panel show and hide coroutines swap which container is active, set
 * Constant.Current_Scene to match, and slide the shown container in from the right. Purchase
 * requests go through the InAppHandler instance found by name.
 */
using UnityEngine;
using System.Collections;

public class InAppScreenHandler : MonoBehaviour {
	
	[SerializeField] private GameObject CashPanel;
	[SerializeField] private GameObject GoldPanel;
	[SerializeField] private GameObject MainContainer;
	[SerializeField] private GameObject TopBar;
	
	private InAppHandler inapp;
	
	// Use this for initialization
	void Start () {
		Constant.fromStoreToGamePlay = false;
		
		StartCoroutine( startAnimation() );
		
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":Store");
		// Needs a live GameObject named InAppHandler, which that handler's DontDestroyOnLoad keeps
		// across scenes. The initialize call that follows does nothing once billing has started.
		inapp = GameObject.Find( "InAppHandler" ).GetComponent<InAppHandler>();
		Constant.Current_Scene = Constant.Scenes.Store;
		InAppHandler.initialize();
		reloadCash();
		MainContainer.SetActive (true);
		CashPanel.SetActive(false);
		GoldPanel.SetActive(false);
		AdManager.ShowPHContent ("store_open");
				
	}
	
	/// <summary>
	/// Moves the top bar 250 left and 300 up, then tweens it back over one second. After that, the
	/// main container slides 850 left over one second. Each wait matches its tween's duration, so
	/// the two steps run one after the other.
	/// </summary>
	IEnumerator startAnimation(){
		TopBar.transform.position = new Vector3 (TopBar.transform.position.x - 250, TopBar.transform.position.y + 300, TopBar.transform.localPosition.z);
		iTween.MoveTo(TopBar, new Vector3 (TopBar.transform.position.x + 250, TopBar.transform.position.y - 300, TopBar.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(MainContainer, new Vector3 (MainContainer.transform.position.x - 850, MainContainer.transform.position.y, MainContainer.transform.position.z), 1);
		yield return new WaitForSeconds(1);
	}
	
	private void OnEnable()
	{
		// These events are static, so the handlers must be removed in OnDisable or they would stay
		// attached after this screen is gone.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
		InAppHandler.GoldPurchased += updateGold;
		
	}
	
	private void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
		InAppHandler.GoldPurchased -= updateGold;
	}
	
	private void updateCash(int c){
		print ("cash bought" + c);
		reloadCash();
	}
	
	private void updateGold(int c){
		print ("cash bought" + c);
		reloadGold();
	}
	
	/// <summary>
	/// Both reload methods refresh all top bar data through setGameData, so a cash update and a
	/// gold update do the same work.
	/// </summary>
	private void reloadGold()
	{
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
	}
	
	private void reloadCash()
	{
		GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
	}
	
	private void AdStatus(bool status){
		print ("Ad Status = " + status);
		if(status)
		{	
			//Subscribed to InAppHandler's AdStatusRecieved
			//marks the ads as removed and hides them
			AdManager.AdsRemoved = true;
			AdManager.hideAdmob();
			
		}
	}
	
	private void FreeGoldBtn(){}
	
	private void restorePurchase(){
		inapp.restorePurchase();
	}
	
	//Called when the user clicks on the Buy cash button. Shows the series of cash packages that is SHOWN TO THE USER
	private void showCashPanel(){
		StartCoroutine( ShowCashPanelAnim() );
	}
	
	/// <summary>
	/// Shifts the panel 800 right, then tweens it to its x minus 800. That target is the original
	/// x, because the second read sees the shifted position: e.g. x 0 moves to 800 and slides back
	/// to 0.
	/// </summary>
	IEnumerator ShowCashPanelAnim(){
		Constant.Current_Scene = Constant.Scenes.BuyCash;
		
		MainContainer.SetActive(false);
		CashPanel.SetActive(true);
		CashPanel.transform.position = new Vector3 (CashPanel.transform.position.x + 800, CashPanel.transform.position.y, CashPanel.transform.localPosition.z);
		iTween.MoveTo(CashPanel, new Vector3 (CashPanel.transform.position.x - 800, CashPanel.transform.position.y, CashPanel.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1);
	}
	
	//Called when the user hits x button of CashPanel. Hides cashpanel and shows Main menu
	public void hideCashPanel() {
		StartCoroutine( HideCashPanelAnim() );
	}
	
	IEnumerator HideCashPanelAnim() {
		Constant.Current_Scene = Constant.Scenes.Store;
		
		CashPanel.SetActive(false);
		MainContainer.SetActive(true);
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x + 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
		iTween.MoveTo(MainContainer, new Vector3 (MainContainer.transform.position.x - 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1);
	}
	
	//This will be called when user clicks on the buy Gold Button. Shows the series of  Gold Packs that is SHOWN TO THE USER
	private void showGoldPanel() {
		StartCoroutine( ShowGoldPanelAnim() );
	}
	
	
	IEnumerator ShowGoldPanelAnim() {
		Constant.Current_Scene = Constant.Scenes.BuyGold;
		
		MainContainer.SetActive(false);
		GoldPanel.SetActive(true);
		GoldPanel.transform.position = new Vector3 (GoldPanel.transform.position.x + 800, GoldPanel.transform.position.y, GoldPanel.transform.localPosition.z);
		iTween.MoveTo(GoldPanel, new Vector3 (GoldPanel.transform.position.x - 800, GoldPanel.transform.position.y, GoldPanel.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1);
	}
	
	IEnumerator HideGoldPaneAnim(){
		Constant.Current_Scene = Constant.Scenes.Store;
		
		GoldPanel.SetActive(false);
		MainContainer.SetActive(true);
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x + 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z);
		iTween.MoveTo(MainContainer, new Vector3 (MainContainer.transform.position.x - 800, MainContainer.transform.position.y, MainContainer.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1);
	}
	
	//called when user hits X button. hides gold panel and shows Main Menu
	public void hideGoldPanel(){
		StartCoroutine( HideGoldPaneAnim() );
	}
	
	/// <summary>
	/// Logs an IAP event here, and purchasItem logs another one before it starts the purchase.
	/// </summary>
	private void removeADs(){
		
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":IAP");
		inapp.Purchase_AdRemoval();
	}
	
	private void resetAds(){}
	
	//Called when the user hits the back button
	public void BackButtonPressed(){
		// Shows the banner again before leaving for level select.
		Constant.Current_Scene = Constant.Scenes.LevelSelect;
		AdManager.showAdmob();
		Application.LoadLevel(Constant.SceneNames.Level_Select);
	}
}
