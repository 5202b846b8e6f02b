/*
 * Wraps Google Play in-app billing for the store. A static initialize call starts the billing
 * plugin once, and each enabled component subscribes to the plugin's static billing events. When
 * billing is reported as supported, it queries the product catalogue. Buy requests go out through
 * purchasItem or purchaseBullets. Each successful purchase is matched by product id in
 * purchaseSucceededEvent, which credits coins or gold, raises the matching static event for
 * screens such as the store UI, and logs analytics. A failure whose text says the item is already
 * owned triggers a re-query of the ad-removal item.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class InAppHandler : MonoBehaviour {
	
	
	/// <summary>
	/// Static events read by other scripts. AdStatusRecieved carries true when ad removal is
	/// bought, and CashPurchased and GoldPurchased carry the amount just credited.
	/// </summary>
	public static event System.Action<bool> AdStatusRecieved;
	public static event System.Action<int> CashPurchased;
	public static event System.Action<int> GoldPurchased;
	public static event System.Action ContinuePurchased;
	public static event System.Action AirstrikePurchased;
	private HUDScript mHud;
	/// <summary>
	/// Set to true here when the ad-removal purchase succeeds; nothing in this class sets it back
	/// to false.
	/// </summary>
	public static bool areAdsDisabled = false;
	
	
	// Use this for initialization
	void Start () {
		
		// Builds the event name from the current level, e.g. level 3 gives "Level3:Store".
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":Store");
		
		// Starts the music only when a BGMusic object exists and is silent, so a track that is
		// already playing is not restarted.
		if(GameObject.Find("BGMusic")!=null) {
			if(!GameObject.Find("BGMusic").GetComponent<BGAudio>().audio.isPlaying)
				GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
		}
		
		// Keeps this object alive across scene loads, so the billing subscriptions made in
		// OnEnable stay attached while scenes change.
		DontDestroyOnLoad(this);
		initialize ();
	}
	
	/// <summary>
	/// Shared by every caller, including InAppScreenHandler, which also calls initialize. The first
	/// call starts the plugin and later calls only log.
	/// </summary>
	static bool initialized=false;
	public static void initialize()
	{
		
		if(initialized==false)
		{
			
			string publicKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(publicKey);	
			initialized=true;	
		}
		
		else
			Debug.Log("InApp Already initialized.");
	}
	
	/// <summary>
	/// These subscriptions pair one-for-one with the removals in OnDisable. A handler added here
	/// but not removed there would keep the plugin calling into a disabled or destroyed component.
	/// </summary>
	private void OnEnable()
	{
		// Listen to all billing-related events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	private void AdStatus(bool status){
		print ("Ad Status = " + status);
	}
	
	private void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;			
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		// Thirteen product ids are queried once billing is confirmed. The results reach
		// queryInventorySucceededEvent, which only logs them.
		string[] itemIDs = { "sab.brefill", "sab.noads", "sab.10bars", "sab.50bars", "sab.100bars", "sab.200bars", "sab.500bars", "sab.750bars", "sab.250cash", "sab.500cash", "sab.1000cash", "sab.2500cash", "sab.5000cash" };
		GoogleIAB.queryInventory( itemIDs );
	}
	
	/// <summary>
	/// Queries just the ad-removal id. The result goes to queryInventorySucceededEvent, which only
	/// logs it, so this path grants nothing in this class.
	/// </summary>
	public void restorePurchase(){
		string[] itemIDs = { "sab.noads" };
		GoogleIAB.queryInventory( itemIDs );
	}
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Utils.logObject( purchases );
		Utils.logObject( skus );
	}


	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}


	/// <summary>
	/// Uses separate ifs, but product ids are distinct, so one purchase matches at most one branch.
	/// Each currency pack is consumed so it can be bought again, credits the stored balance, raises
	/// its event, and logs revenue as price times 100 cast to int, e.g. a price of 2.5 gives 250.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if (purchase.productId.Equals ("sab.250cash")) {
			//code for handling in app purchases
			
			GoogleIAB.consumeProduct("sab.250cash");
			PreferenceManager.addGameCoins(250);
			CashPurchased(250);
			// The cash price index follows pack size: 250→0, 500→1, 1000→2, 2500→3, 5000→4.
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[0]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+250+":Success");
			
		} 
		
		if (purchase.productId.Equals ("sab.500cash")) {
			
			GoogleIAB.consumeProduct("sab.500cash");
			PreferenceManager.addGameCoins(500);
			CashPurchased(500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[1]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+500+":Success");
		} 
		
		if (purchase.productId.Equals ("sab.1000cash")) {
			
			GoogleIAB.consumeProduct("sab.1000cash");
			PreferenceManager.addGameCoins(1000);
			CashPurchased(1000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[2]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+1000+":Success");
		}
		if (purchase.productId.Equals ("sab.2500cash")) {
			
			GoogleIAB.consumeProduct("sab.2500cash");
			PreferenceManager.addGameCoins(2500);
			CashPurchased(2500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[3]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+2500+":Success");
		}
		if (purchase.productId.Equals ("sab.5000cash")) {
			
			GoogleIAB.consumeProduct("sab.5000cash");
			PreferenceManager.addGameCoins(5000);
			CashPurchased(5000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[4]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+5000+":Success");
		}
		
		if (purchase.productId.Equals (string.Empty)) {
			
			GoogleIAB.consumeProduct(string.Empty);
			PreferenceManager.addGameCoins(5000+1000);
			CashPurchased(5000+1000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForCash[5]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Cash"+6000+":Success");
		}
		
		// Gold packs index InAppPriceForGold the same way, from 10→0 up to 750→5.
		if (purchase.productId.Equals ("sab.10bars")) {
			
			GoogleIAB.consumeProduct("sab.10bars");
			PreferenceManager.addGameGold(10);
			GoldPurchased(10);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[0]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+10+":Success");
			
		}
		
		if (purchase.productId.Equals ("sab.50bars")) {
			
			GoogleIAB.consumeProduct("sab.50bars");
			PreferenceManager.addGameGold(50);
			GoldPurchased(50);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[1]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+50+":Success");
			
		}
		
		if (purchase.productId.Equals ("sab.100bars")) {
			
			GoogleIAB.consumeProduct("sab.100bars");
			PreferenceManager.addGameGold(100);
			GoldPurchased(100);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[2]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+100+":Success");
		}
		if (purchase.productId.Equals ("sab.200bars")) {
			
			GoogleIAB.consumeProduct("sab.200bars");
			PreferenceManager.addGameGold(200);
			GoldPurchased(200);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[3]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+200+":Success");
		}
		if (purchase.productId.Equals ("sab.500bars")) {
			
			GoogleIAB.consumeProduct("sab.500bars");
			PreferenceManager.addGameGold(500);
			GoldPurchased(500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[4]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+500+":Success");
		}
		if (purchase.productId.Equals ("sab.750bars")) {
			
			GoogleIAB.consumeProduct("sab.750bars");
			PreferenceManager.addGameGold(750);
			GoldPurchased(750);
			EventLogManager.logGABusinessEvents("Store:IAP:Success",(int)(Constants.InAppPriceForGold[5]*100));
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"Gold"+750+":Success");
		}
		
		// Ad removal makes no consume call. It sets both AdManager.AdsRemoved and the local
		// areAdsDisabled flag, hides the banner, and logs a fixed 99 as revenue.
		if(purchase.productId.Equals("sab.noads")){
			AdManager.AdsRemoved = true;
			AdManager.hideAdmob();
			AdStatusRecieved(true);
			areAdsDisabled= true;
			EventLogManager.logGABusinessEvents("Store:IAP:Success",99);
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+"RemoveAds:Success");
		}
		
		// A bullet refill only asks the HUD to refresh its bullet status. It needs a GameObject
		// named HUD with a HUDScript in the active scene, since calling GetComponent on a null
		// Find result throws.
		if(purchase.productId.Equals("sab.brefill")){
			GameObject.Find("HUD").GetComponent<HUDScript>().updateBulletStatus();
		}
		
	}


	/// <summary>
	/// Every failure is logged. Only an error text containing "Item Already Owned" re-queries the
	/// ad-removal id, the one item that purchaseSucceededEvent does not consume.
	/// </summary>
	void purchaseFailedEvent( string error, int errorCode )
	{
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":IAP:Fail");
		Debug.Log( "purchaseFailedEvent: " + error );
		if(error.Contains("Item Already Owned"))
		{
			Debug.Log("Item Already Owned, now querying");
			string[] itemIDs = { "sab.noads" };
			GoogleIAB.queryInventory( itemIDs );
		}
	}


	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	
	
	public void Purchase_AdRemoval()
	{
		
		purchasItem ("sab.noads");
	}
	
	
	/// <summary>
	/// Logs an IAP attempt for the current level, then starts the purchase. The outcome arrives
	/// later through purchaseSucceededEvent or purchaseFailedEvent.
	/// </summary>
	public void purchasItem(string itemID)
	{
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":IAP");
		GoogleIAB.purchaseProduct(itemID);
	}

	/// <summary>
	/// Does the same as purchasItem but is static, so callers without a handler instance can start
	/// a purchase.
	/// </summary>
	public static void purchaseBullets(string itemID)
	{
		EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":IAP");
		GoogleIAB.purchaseProduct(itemID);
	}
	
	public void consumeProduct(string itemID)
	{
		GoogleIAB.consumeProduct(itemID);
	}
	
	public void cosumeAdTest()
	{
		// Consumes Google Play's reserved test product so the test purchase can be repeated.
		GoogleIAB.consumeProduct("android.test.purchased");
	}
	
	
}
