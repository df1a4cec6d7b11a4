using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Input here is a project class with TurnOffUserInteraction and TurnOnUserInteraction, so this
/// requires that component on the same object.
/// </summary>
[RequireComponent(typeof(Input))]
public class ZenvirixCMS : MonoBehaviour
{
    private string statusText;

    private string optionID;
    private string fieldID; 

    public static bool cmsReady;
    public static bool bannerReady;

    public bool transferObjectsBetweenScenes = true;
	
	private static ZenvirixCMS instance = null;
    /// <summary>
    /// Lazy lookup: returns null if no ZenvirixCMS exists in any loaded scene, so callers like
    /// PlayButton.Awake would throw then.
    /// </summary>
    public static ZenvirixCMS Instance                          //Singleton instance
    {
        get
        {
            if(instance == null)
                instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
            return instance;
        }      
    }
   

    void Awake()
    {
        // A copy in a scene that is loaded again is destroyed, so messages and Instance reach one.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        // The object is renamed to "ZenvirixCMS" so native messages addressed by that object name
        // reach it whatever the scene called it.
        gameObject.name = this.GetType().Name;
		
        if (transferObjectsBetweenScenes)
            DontDestroyOnLoad(gameObject);                         
    }       

    void Start()
    {        
    }
	
    private void Logger(string text)
    {
        Debug.Log(text);
    }


    #region Suported Methods
    
    //Metoda koja poziva GetValue(Option,Value);
    public void GetValueFromServer(string optionName, string valueName)
    {
        statusText = "Kliknut je GetValueFromServer sa optionName-om: : "  + optionName.ToString() + " valueName-om: " + valueName.ToString();
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Any failure, including running outside Android, is only logged; no value
                // callback will arrive then.
                activity.Call("getValue", optionName ,valueName);
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }

    }

    //Metoda koja vraca vrednost sa servera (OnCMSReady)
    private void onCMSReady(string msg)
    {

        // Any message other than "true" or "false" leaves cmsReady unchanged and logs the previous
        // statusText.
        switch (msg)
        {
            case "true":
                cmsReady = true;
                statusText = "CMS je inicijalizovan :)";
                break;
            case "false":
                statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
                cmsReady = false;
                break;
        }

        Logger(statusText);
    }

    //Poziva se kada unity scripta dobije signal da je kontrola nad Input-om iskljucena (turnOffUserInteraction metoda u Android-u)
    public void TurnOffUserInteraction()
    {
        Logger("TurnOffUserInteraction");
        Input.TurnOffUserInteraction();
    }

    //Poziva se kada unity scripta dobije signal da je kontrola nad Input-om ukljucena (turnOnUserInteraction metoda u Android-u)
    public void TurnOnUserInteraction()
    {
        Logger("TurnOnUserInteraction");
        Input.TurnOnUserInteraction();
    }

    //Metoda koja vraca vrednost sa servera (GetValue)
    private void ValueFromServer(string msg)
    {
        string[] list = msg.Split('#');

        string value = list[0];
        string valueID = list[1];
        string optionValue = list[2];

        statusText = "Procitana vrednost za option:" + value + " i field:" + valueID + " sa servera je: " + optionValue;

        // Both reward cases do nothing yet, so the value is only logged.
        switch (valueID)
        {
            case "dailyReward":
                break;
            case "facebookPostReward":
                break;
        }

        Logger(statusText);
    }

    //Metoda koja prikazuje banner i vraca da li je banner spreman za prikazivanje
    public void ShowBanner(string actionName)
    {
        statusText = "Kliknut je ShowBanner";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("showBanner" , actionName);
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    //Metoda koja vraca da li je banner spreman za prikazivanje
    private void BannerAlert(string message)
    {
        switch (message)
        {
            case "Ready":
                statusText = "Banner ready!";
                bannerReady = true;
                break;
            case "Unavailable":
                statusText = "Banner unavailable!";
                bannerReady = false;
                break;
        }

        Logger(statusText);
    }

    //Metoda koja sakriva banner
    public void HideBanner()
    {
        statusText = "Kliknut je HideBanner";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("hideBanner");
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    //Metoda koja vraca da li je reward zavrsen + potencijalne nagrade
    private void RewardFinished(string amount)
    {
        string rewardAmounts = string.Empty;

        // An empty amount logs just "Reward finnished " with no reward list.
        if (amount != string.Empty)
        {
            rewardAmounts = "Nagrade : " + amount;
        }

        statusText = "Reward finnished " + rewardAmounts;
        Logger(statusText);
    }

    //Metoda koja vraca da li je akcija sa imenom: "nazivAkcije" dostupna - samo postavljanje zastavice 
    private void isActionLoadedResult(string fullMessage)
    {
        // Needs at least one '#' in the message, otherwise list[1] throws.
        string[] list = fullMessage.Split('#');

        string message = list[0];
        string actionspec = list[1];


        switch (message)
        {
            case "Ready":
                statusText = "Action sa imenom: " + actionspec + " je dostupan";
            break;
            case "NotReady":
                statusText = "Action sa imenom: " + actionspec + " nije dostupan";
            break;

        }

        Logger(statusText);
    }

    //Metoda koja vraca trenutno vreme na serveru (funkcioniše samo kada se pritisne OnReady signal)
    private void CurrentTime(string date)
    {
        // The server time must be exactly "dd.MM.yyyy HH:mm:ss", e.g. "05.03.2024 14:07:09"; any
        // other shape throws FormatException, which is not caught here.
        DateTime dateTime = DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        statusText = "Trenutno vreme na serveru je: " + dateTime.ToString();
        Logger(statusText);
    }

    public void GetCurrentTimeFromServer()
    {
        statusText = "Kliknuto je GetCurrentTimeFromServer";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("getCurrentTimeFromServer");
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
        
    }

    // Metoda koja pokrece CMS akciju
    public void StartCMSAction(string actionName)
    {
        statusText = "Kliknut je StartCMSAction za " + actionName;
        Logger(statusText); 
        

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("startAction" , actionName);
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }


    // Metoda koja samo vrsi postavljanje zastavice u Java klasi u zavisnosti od toga da li je action sa ID-qem dostupan
    public void IsActionLoaded(string actionName)
    {
        statusText = "Kliknut je isActionLoaded za ID " + actionName.ToString();
        Logger(statusText);
        
        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("isActionLoaded",actionName.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void RemoveADs()
    {
    }
    
    #endregion

    #region Deprecated Methods

    #region Old Main

    //Metoda koja vraca vrednost sa servera (Get Value)
    [Obsolete]
    private void ReturnedValueFromServer(string msg)
    {
        // Expects "value#option#field"; combinations not listed leave statusText unchanged.
        string[] list = msg.Split('#');

        string value = list[0];
        string option = list[1];
        string field = list[2];

        switch (option)
        {
            case "10":
                switch (field)
                {
                    case "83":
                        statusText = "Procitana vrednost 1 sa servera je: " + value + " , za optionID: " + option + " , za fieldID: " + field;
                        break;
                    case "102":
                        statusText = "Procitana vrednost 2 sa servera je: " + value + " , za optionID: " + option + " , za fieldID: " + field;
                        break;
                }
                break;
            case "12":
                switch (field)
                {
                    case "100":
                        statusText = value + " , optionID: " + option + " , fieldID: " + field;
                        break;
                }
                break;
        }

        Logger(statusText);
    }
    #endregion

    #region Old Video Methods
    //Obsolete
    [Obsolete]
    private void VideoADAlert(string message)
    {
        switch (message)
        {
            case "Ready":
                statusText = "VIDEO IS READY";
                break;
            case "NotReady":
                statusText = "VIDEO IS NOT READY";

                statusText = "Video nije dostupan";
                break;
            case "Started":
                statusText = "VIDEO AD STARTED";
                break;
            case "Ended":
                statusText = "VIDEO AD ENDED";
                break;
            case "Reward":
                statusText = "Dobio si nagradu od XXX coin-a";
                break;
        }

        

        Logger(statusText);
    }

    //Metoda koja samo vrsi postavljanje zastavice u Java klasi u zavisnosti od toga da li je video sa ID-qem dostupan
    [Obsolete]
    public void IsVideoReady(int ID)
    {
        statusText = "Kliknut je isVideoReady za ID " + ID.ToString();

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("isVideoReady", ID.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }
    #endregion

    #region Old Interstitial Methods
    //Metoda koja prikazuje Aplikaciju /Unity script --> Android
    //Obsolete
    [Obsolete]
    public void ShowZenvirixCMSInterstial(int ID)
    {
        statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: " + ID.ToString();

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ShowZenvirixCMSInterstitial", ID.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    //Metoda koja vraca da li je interstitial spreman odredjeni ID
    //Obsolete
    [Obsolete]
    private void InterstitialStatus(string fullMessage)
    {
        string[] list = fullMessage.Split('#');

        string message = list[0];
        string ID = list[1];


        switch (message)
        {
            case "Ready":
                statusText = "Interstitial sa ID-jem: " + ID + " je dostupan";
                break;
            case "NotReady":
                statusText = "Interstitial sa ID-jem: " + ID + " nije dostupan";
                break;

        }

        Logger(statusText);
    }

    //Metoda koja samo vrsi postavljanje zastavice u Java klasi u zavisnosti od toga da li je interstitial sa ID-qem dostupan
    //Obsolete
    [Obsolete]
    public void IsInterstitialReady(int ID)
    {
        statusText = "Kliknut je IsInterstitialReady za ID " + ID.ToString();
        

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("IsInterstitialReady", ID.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }
    #endregion


    //Obsolete
    [Obsolete]
    public void ShowBanner(int ID)
    {
        statusText = "Kliknut je ShowBanner" ;

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Calls the native showBanner without an action name, unlike the string overload
                // above.
                activity.Call("showBanner");
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }
    
    [Obsolete]    
    public void SetOptionID(int option_ID)
    {
        optionID = option_ID.ToString();
    }

    [Obsolete]
    public void SetFieldID(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    //Metoda koja salje IUNTIY-ADS servru info koji video-je potrebno prikazati Unity --> Android     
    [Obsolete]
    public void ShowVideoAd(int ID)
    {
    }

    //Metoda koja vraca vrednost sa servera (Get Value)
    [Obsolete]
    public void GetValueFromServerWithValues(int option_ID,int field_ID)
    {
        #region Old
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + option_ID.ToString() + " , i fieldID-jem: " + field_ID.ToString();

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("getValueFromServer",option_ID.ToString(),field_ID.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        } 
        #endregion
    }

    [Obsolete]
    public void GetValueFromServer()
    {
        #region Old
        // optionID and fieldID must be set first through SetOptionID and SetFieldID, or ToString
        // throws.
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID.ToString() + " , i fieldID-jem: " + fieldID.ToString();

        try
        {
            using (AndroidJavaClass unityJavaActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unityJavaActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("getValueFromServer",optionID.ToString(),fieldID.ToString());
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
        #endregion
    }
    #endregion   
}
