/*
 * Sets up saved game state when the scene loads and keeps it in step with a cloud key-value store.
 * Awake picks the UI language, then applies whichever inspector toggles are set, writing values
 * into EncryptedPlayerPrefs, and finally subscribes to its change event. Start initialises ads and
 * signs in: on Android through Google, Firebase and game services, and elsewhere it initialises
 * cloud services directly. When the store reports ready and a cloud backup exists before tutorial
 * step 9, a dialog offers a restore, which copies cloud values into local prefs and reloads scene
 * 0. From tutorial step 9 onward, any local change pushes the keys listed in keys to the cloud.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Auth;
using System;
using System.Threading.Tasks;
using Google;
using VoxelBusters.NativePlugins;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Inspector-driven component: the bool toggles and numbers below are set in the editor and read by
/// Awake or by the public methods, which can also be called one by one.
/// </summary>
public class ModifyPlayerPrefs : MonoBehaviour
{
    /// <summary>
    /// Its fishes.Count sets how many fish entries RestoreData expects in the FishNumbers record
    /// when padding an older cloud copy.
    /// </summary>
    public GameLogic gameLogic;
    /// <summary>
    /// quantities is indexed by the stored Level to get FishestoLevel, both in LevelUp and in
    /// EndTutorial.
    /// </summary>
    public LevelButton levelButton;
    /// <summary>
    /// These toggles are read once, in Awake, in the order coins, jewels, level, allFishes, slot 2,
    /// slot 3, buscedaCount, afterMiniGame, rodLaunches.
    /// </summary>
    public bool coinsGive;
    public bool jewelsGive;
    public bool level;
    public bool allFishes;
    public bool activateSlotCat2;
    public bool activateSlotCat3;
    public bool buscedaCount;
    public bool afterMiniGame;  
    public bool rodLaunches;
    /// <summary>
    /// When set, a found cloud backup is wiped with RemoveAllKeys instead of being offered for
    /// restore.
    /// </summary>
    public bool deleteCloudBackUp;
    /// <summary>
    /// Amount GiveCoins adds to the stored coin total; a negative value subtracts.
    /// </summary>
    public int coins;
    public int jewels;
    /// <summary>
    /// Target for LevelUp, which stores one less than this value as Level.
    /// </summary>
    public int levelNumber;
    /// <summary>
    /// Index in the FishNumbers character record that FishCapture marks with '1'; it must be below
    /// the record's length.
    /// </summary>
    public int fishCatch;
    /// <summary>
    /// Written directly as TotalCapture when buscedaCount is set.
    /// </summary>
    public int buscedaNumber;
    public int rodLaunchesNumber;
    public int daysLogged;
    /// <summary>
    /// Static, so it is shared by every instance; it is assigned in Start before any sign-in
    /// continuation uses it.
    /// </summary>
    public static FirebaseAuth auth;
    /// <summary>
    /// Each mesh is redrawn in Awake after the language is chosen, so its text matches the new
    /// language.
    /// </summary>
    public EasyFontTextMesh[] texts;
    /// <summary>
    /// Keys SaveData copies to the cloud: "FishNumbers" and "Treasures" are merged as digit
    /// strings, and every other key is sent as an integer.
    /// </summary>
    public List<string> keys;
    public static string devModel;
    /// <summary>
    /// True while SaveData walks keys, so a call made during that loop skips the copy.
    /// </summary>
    bool saving;
    /// <summary>
    /// fish and fishLevel are written by SetFish, and treasure by SetTreasure, all under keys
    /// ending in 1.
    /// </summary>
    public int fish;
    public int treasure;
    public int fishLevel;
    /// <summary>
    /// Index 1 to 8 that SetClimate stores as ActualClimate.
    /// </summary>
    [Range(1,8)]
    [Header("Climate")]
    public int climate;
    public ClimateLogic climateLogic;

    void Start()
    {      
        // Init is needed here because Start reads the GoogleSignIn and RestoreSuccess keys below.
        EncryptedPlayerPrefs.Init();
        // Ads are initialised with a game id chosen by platform, Android or any other.
        if (Application.platform == RuntimePlatform.Android)
        {
            Advertisement.Initialize("YOUR_ANDROID_GAME_ID");
        }
        else
        {
            Advertisement.Initialize("YOUR_IOS_GAME_ID");
        }

        // The handler is attached before any Initialise call below, so the store's ready event
        // can't fire before the handler is listening.
        CloudServices.KeyValueStoreDidInitialiseEvent += KeyValueStoreDidInitialiseEvent;
        auth = FirebaseAuth.DefaultInstance;

        if (Application.platform == RuntimePlatform.Android)
        {
            // Sign-in runs when the GoogleSignIn flag was never written or was last written as 1.
            // A cancelled step writes 0, so later Android launches skip this block, and then
            // nothing in this method initialises cloud services on Android.
            if (EncryptedPlayerPrefs.HasKey("GoogleSignIn") == false || EncryptedPlayerPrefs.GetInt("GoogleSignIn") == 1)
            {
                // RestoreSuccess starts at 0 only if it is missing; RestoreData sets it to 1 after
                // a restore.
                if(EncryptedPlayerPrefs.HasKey("RestoreSuccess") == false)
                {
                    EncryptedPlayerPrefs.SetInt("RestoreSuccess", 0);
                }

                // An ID token is requested because the Firebase credential below is built from it.
                GoogleSignInConfiguration configuration = new GoogleSignInConfiguration
                {
                    RequestIdToken = true,
                    WebClientId = "YOUR_WEB_CLIENT_ID",
                    AdditionalScopes = null
                };
                GoogleSignIn.Configuration = configuration;
                Task<GoogleSignInUser> signIn = GoogleSignIn.DefaultInstance.SignIn();

                // Holds the result of the chained Google-then-Firebase sign-in: cancelled, faulted
                // with the exception, or the Firebase user.
                TaskCompletionSource<FirebaseUser> signInCompleted = new TaskCompletionSource<FirebaseUser>();
                // Captured while still on Unity's main thread, so both continuations run there and
                // may touch prefs and native UI.
                TaskScheduler mainThreadScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                signIn.ContinueWith(task => {
                    // A cancel writes 0 to the flag, but a fault leaves it alone, so a failed
                    // attempt is tried again on the next launch.
                    if (task.IsCanceled)
                    {
                        signInCompleted.SetCanceled();
                        EncryptedPlayerPrefs.SetInt("GoogleSignIn", 0);
                    }
                    else if (task.IsFaulted)
                    {
                        signInCompleted.SetException(task.Exception);
                    }
                    else
                    {
                        // Exchanges the Google ID token for a Firebase credential; the access
                        // token is passed as null.
                        Credential credential =
                        GoogleAuthProvider.GetCredential(task.Result.IdToken, null);
                        auth.SignInWithCredentialAsync(credential).ContinueWith(authTask => {
                            if (authTask.IsCanceled)
                            {
                                signInCompleted.SetCanceled();
                                EncryptedPlayerPrefs.SetInt("GoogleSignIn", 0);
                            }
                            else if (authTask.IsFaulted)
                            {
                                signInCompleted.SetException(authTask.Exception);
                            }
                            else
                            {
                                // Only after Firebase accepts the credential is the game-services
                                // user authenticated, and only if that works are cloud services
                                // initialised, which later raises KeyValueStoreDidInitialiseEvent.
                                signInCompleted.SetResult(authTask.Result);
                                NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>{

                                    if (_success)
                                    {
                                        Debug.Log("Sign-In Successfully");
                                        Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());
                                        NPBinding.CloudServices.Initialise();
                                    }
                                    else
                                    {
                                        Debug.Log("Sign-In Failed with error " + _error);

                                        // On failure the user sees a localized error with one
                                        // button, and its callback only logs.
                                        NPBinding.UI.ShowAlertDialogWithSingleButton(title: "Error", message: LocalizationText.GetText("ConnectFail"), buttonTitle: LocalizationText.GetText("Ok"), (string _buttonPressed)=> {

                                            Debug.Log("Alert dialog closed");
                                            Debug.Log("ButtonPressed=" + _buttonPressed);
                                        });
                                    }
                                });
                                // Written as soon as authentication is requested, before its
                                // callback reports the result, so the flag shows Firebase success
                                // and not game-services success.
                                EncryptedPlayerPrefs.SetInt("GoogleSignIn", 1);
                            }
                        }, mainThreadScheduler);
                    }
                }, mainThreadScheduler);
            }  
        }

        // Non-Android platforms skip the Google and Firebase steps and initialise the store at
        // once.
        if (Application.platform != RuntimePlatform.Android)
        {
            NPBinding.CloudServices.Initialise();
        }

    }
    /// <summary>
    /// Runs when the cloud store finishes initialising; on success it syncs, then may offer to
    /// restore the backup.
    /// </summary>
    void KeyValueStoreDidInitialiseEvent(bool _success)
    {
        if(_success == true)
        {
            NPBinding.CloudServices.Synchronise();
        }
        if(_success)
        {
            // A stored Tutorial value below 9, together with a cloud coin key, is the sign that a
            // backup exists and the local game hasn't finished the tutorial.
            if(EncryptedPlayerPrefs.GetInt("Tutorial") < 9 && NPBinding.CloudServices.HasKey("coin_currency_ID"))
            {
                if (deleteCloudBackUp)
                {
                    NPBinding.CloudServices.RemoveAllKeys();
                }
                else
                {
                    // Counts fish entries that aren't '0'; for example a cloud record "1203" gives
                    // 3.
                    int numberFishes = 0;
                    // Button order is No, Yes; OnButtonPressed matches the pressed title against
                    // the localized "Yes".
                    string[] buttonsWhenShowingAlert = new string[] { LocalizationText.GetText("No"), LocalizationText.GetText("Yes") };
                    if (NPBinding.CloudServices.HasKey("FishNumbers"))
                    {
                        char[] caughtFishes = NPBinding.CloudServices.GetString("FishNumbers").ToCharArray();

                        for (int i = 0; i < caughtFishes.Length; i++)
                        {
                            if (caughtFishes[i] != '0')
                            {
                                numberFishes += 1;
                            }
                        }
                    }
                    
                    // The localized template's "#", "$" and "@" are replaced by the fish count,
                    // cloud coins and cloud jewels; "N0" adds group separators, so 12500 shows as
                    // "12,500" in an English culture.
                    string saveFileText = LocalizationText.GetText("SavedFile").Replace("#", numberFishes.ToString()).Replace("$", NPBinding.CloudServices.GetLong("coin_currency_ID").ToString("N0")).Replace("@", NPBinding.CloudServices.GetLong("jewel_currency_ID").ToString("N0"));
                    // OnButtonPressed is called with the title of the button pressed.
                    NPBinding.UI.ShowAlertDialogWithMultipleButtons(title: LocalizationText.GetText("Restore"), message: saveFileText, buttonTitles: buttonsWhenShowingAlert, onComplete: OnButtonPressed);
                }
            }
        }
    }
    /// <summary>
    /// Runs before Start, so language and debug writes are in place before sign-in and cloud work
    /// begins.
    /// </summary>
    void Awake()
    {
        devModel = SystemInfo.deviceModel;
        // The system language is used only on first launch, when no "language" key exists; each
        // listed language stores its own index 1 to 10, and any other language falls to index 0,
        // English.
        if (Application.systemLanguage == SystemLanguage.Spanish && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 1);
            LocalizationText.SetLanguage("ES");
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 2);
            LocalizationText.SetLanguage("PO");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 3);
            LocalizationText.SetLanguage("CHS");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 4);
            LocalizationText.SetLanguage("CHT");
        }
        else if (Application.systemLanguage == SystemLanguage.German && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 5);
            LocalizationText.SetLanguage("GER");
        }
        else if (Application.systemLanguage == SystemLanguage.Russian && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 6);
            LocalizationText.SetLanguage("RU");
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 7);
            LocalizationText.SetLanguage("TRK");
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 8);
            LocalizationText.SetLanguage("JP");
        }
        else if (Application.systemLanguage == SystemLanguage.French && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 9);
            LocalizationText.SetLanguage("FR");
        }
        else if (Application.systemLanguage == SystemLanguage.Korean && !PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 10);
            LocalizationText.SetLanguage("KR");
        }
        else if (!PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetInt("language", 0);
            LocalizationText.SetLanguage("EN");
        }
        else
        {
            // A stored index maps back to the same codes; a value outside 0 to 10 matches no case
            // and SetLanguage isn't called.
            int language = PlayerPrefs.GetInt("language");
            switch(language)
            {
                case 0:
                    LocalizationText.SetLanguage("EN");
                    break;
                case 1:
                    LocalizationText.SetLanguage("ES");
                    break;
                case 2:
                    LocalizationText.SetLanguage("PO");
                    break;
                case 3:
                    LocalizationText.SetLanguage("CHS");
                    break;
                case 4:
                    LocalizationText.SetLanguage("CHT");
                    break;
                case 5:
                    LocalizationText.SetLanguage("GER");
                    break;
                case 6:
                    LocalizationText.SetLanguage("RU");
                    break;
                case 7:
                    LocalizationText.SetLanguage("TRK");
                    break;
                case 8:
                    LocalizationText.SetLanguage("JP");
                    break;
                case 9:
                    LocalizationText.SetLanguage("FR");
                    break;
                case 10:
                    LocalizationText.SetLanguage("KR");
                    break;

            }

        }

        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].RefreshMesh(true, true);
        }

        // Init is needed before the debug toggles below read or write encrypted prefs.
        EncryptedPlayerPrefs.Init();   

        if (coinsGive)
        {
            GiveCoins();
        }

        if (jewelsGive)
        {
            GiveJewels();
        }

        if (level)
        {
            LevelUp();
        }

        // Builds a 158-character record: the first 150 digits are random 1 to 3 (Range's int
        // maximum is exclusive) and the last 8 are '3'.
        if (allFishes)
        {
            string fishes2 = string.Empty;
            for (int i = 0; i < 158; i++)
            {
                if (i < 150)
                {
                    fishes2 += UnityEngine.Random.Range(1, 4);
                }
                else
                {
                    fishes2 += "3";
                }
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", fishes2);
        }

        // Unlocks slot 2 and gives it a cat other than slot 1's: if slot 1 holds cat 2, slot 2
        // gets cat 1, otherwise cat 2.
        if(activateSlotCat2)
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", 1);
            EncryptedPlayerPrefs.SetInt("CatCharacter2", 1);
            if(EncryptedPlayerPrefs.GetInt("CatSelected1") == 2)
            {
                EncryptedPlayerPrefs.SetInt("CatSelected2", 1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("CatSelected2", 2);
            }
            EncryptedPlayerPrefs.SetInt("Slot2Rod1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedRod2", 1);
            EncryptedPlayerPrefs.SetInt("Slot2Line1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine2", 1);
            // Bait 0 is selected only if any is left; -1 marks no bait selected.
            if(EncryptedPlayerPrefs.GetInt("BaitQuantity0") == 0)
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait2", -1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait2", 0);
            }
        }

        if (activateSlotCat3)
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", 2);
            EncryptedPlayerPrefs.SetInt("CatCharacter3", 1);
            // Slot 3 gets whichever of cats 1 to 3 the first two slots don't use: {2,3} gives 1,
            // {1,3} gives 2, and any other pair gives 3.
            if ((EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 2) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3))
            {
                EncryptedPlayerPrefs.SetInt("CatSelected3", 1);
            }
            else if((EncryptedPlayerPrefs.GetInt("CatSelected1") == 1 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 1))
            {
                EncryptedPlayerPrefs.SetInt("CatSelected3", 2);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("CatSelected3", 3);
            }
            EncryptedPlayerPrefs.SetInt("Slot3Rod1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedRod3", 1);
            EncryptedPlayerPrefs.SetInt("Slot3Line1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine3", 1);
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity0") == 0)
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait3", -1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait3", 0);
            }
        }

        if(buscedaCount)
        {
            EncryptedPlayerPrefs.SetInt("TotalCapture", buscedaNumber);
        }

        // Applied only when no Tutorial key exists, so a player already past that point isn't sent
        // back to step 7.
        if (afterMiniGame)
        {
            if(EncryptedPlayerPrefs.HasKey("Tutorial") == false)
            { AfterMinigame(); }
        }

        if(rodLaunches)
        {
            EncryptedPlayerPrefs.SetInt("RodLaunches", rodLaunchesNumber);
        }

        // Subscribed after the writes above, so those writes don't reach
        // EncryptedPlayerPrefs_OnValueChanged.
        EncryptedPlayerPrefs.OnValueChanged += EncryptedPlayerPrefs_OnValueChanged;
    }


    /// <summary>
    /// Any change to any key, once Tutorial is 9, pushes every listed key through SaveData; the
    /// changed id isn't used, and the macOS editor is excluded.
    /// </summary>
    void EncryptedPlayerPrefs_OnValueChanged(string id)
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && Application.platform != RuntimePlatform.OSXEditor)
        {
            SaveData();
        }
    }

    /// <summary>
    /// The native dialog returns the button title, so the choice is found by comparing it to the
    /// same localized text used to build the buttons.
    /// </summary>
    void OnButtonPressed(string _buttonPressed)
    {
        if(_buttonPressed == LocalizationText.GetText("Yes"))
        {
            RestoreData();
        }
    }

    /// <summary>
    /// Clears Unity PlayerPrefs, which include the "language" key, so the next Awake picks the
    /// language from the system again.
    /// </summary>
    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Adds coins to the stored coin total; C# int addition is unchecked by default, so a sum past
    /// int.MaxValue wraps around.
    /// </summary>
    public void GiveCoins()
    {
        EncryptedPlayerPrefs.Init();
        int coinAddition = EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins;
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", coinAddition);
    }

    public void GiveJewels()
    {
        EncryptedPlayerPrefs.Init();
        int jewellAddition = EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + jewels;
        EncryptedPlayerPrefs.SetInt("jewel_currency_ID", jewellAddition);
    }

    /// <summary>
    /// Acts only when the stored Level is below levelNumber. For example, with levelNumber 5 and
    /// stored Level 2, Level becomes 4, FishestoLevel becomes quantities[4], and then CheckLevelUp
    /// runs.
    /// </summary>
    public void LevelUp()
    {
        EncryptedPlayerPrefs.Init();
        if (EncryptedPlayerPrefs.GetInt("Level") < levelNumber)
        {
            EncryptedPlayerPrefs.SetInt("Level", levelNumber-1);
            EncryptedPlayerPrefs.SetInt("FishestoLevel", levelButton.quantities[EncryptedPlayerPrefs.GetInt("Level")]);
            levelButton.CheckLevelUp();
        }
    }

    /// <summary>
    /// Ensures an all-zero record exists, with TotalCapture reset to 0, then marks entry fishCatch
    /// as '1' (overwriting any higher digit there) and adds one to TotalCapture.
    /// </summary>
    public void FishCapture()
    {
        EncryptedPlayerPrefs.Init();

        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            EncryptedPlayerPrefs.SetString("FishNumbers", "000000000000000000000000000000000000000000000000000000000000000000000000000000000");
            EncryptedPlayerPrefs.SetInt("TotalCapture", 0);
        }
        char[] fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        fishCapture[fishCatch] = '1';
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fishCapture));
        EncryptedPlayerPrefs.SetInt("TotalCapture", EncryptedPlayerPrefs.GetInt("TotalCapture") + 1);
    }

    /// <summary>
    /// Puts a new player at tutorial step 7 with one capture counted. The record, if created,
    /// starts with '1', and the IdleTime1 and PossibleCaptureFish1 keys are removed.
    /// </summary>
    public void AfterMinigame()
    {
        EncryptedPlayerPrefs.Init();
        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            EncryptedPlayerPrefs.SetString("FishNumbers", "100000000000000000000000000000000000000000000000000000000000000000000000000000000");
        }
        EncryptedPlayerPrefs.SetInt("Tutorial", 7);
        EncryptedPlayerPrefs.DeleteKey("IdleTime1");
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish1");
        EncryptedPlayerPrefs.SetInt("FishestoLevel", 1);
        EncryptedPlayerPrefs.SetInt("TotalCapture", 1);
        char[] fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fishCapture));
    }

    /// <summary>
    /// When no record exists it creates "1" followed by 136 zeros, 137 characters in all. Setting
    /// Tutorial to 9 here lets the later writes in this method trigger SaveData through
    /// EncryptedPlayerPrefs_OnValueChanged.
    /// </summary>
    public void EndTutorial()
    {
        EncryptedPlayerPrefs.Init();
        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            string fishNumber = "1";
            
            for (int i = 0; i < 136; i++)
            {
                fishNumber += "0";
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", fishNumber);
        }

        EncryptedPlayerPrefs.SetInt("Tutorial", 9);
        EncryptedPlayerPrefs.SetInt("TotalCapture", 1);
        EncryptedPlayerPrefs.SetInt("RodLaunches", 0);
        EncryptedPlayerPrefs.SetInt("SlotSelectedRod1", 1);
        EncryptedPlayerPrefs.SetInt("SlotSelectedLine1", 1);
        // Slot 1 starts with line life 3 and 9 of bait 0, which is selected.
        EncryptedPlayerPrefs.SetInt("Slot1LineLife1", 3);
        EncryptedPlayerPrefs.SetInt("BaitQuantity0", 9);
        EncryptedPlayerPrefs.SetInt("SelectedBait1", 0);
        char[] fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        // Entry 0 is forced to '1' even when a record already existed.
        fishCapture[0] = '1';
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fishCapture));
        EncryptedPlayerPrefs.SetInt("Level", 1);
        // Requires levelButton.quantities to have at least two entries, since it is indexed by the
        // Level of 1 just written.
        EncryptedPlayerPrefs.SetInt("FishestoLevel", levelButton.quantities[EncryptedPlayerPrefs.GetInt("Level")]); 
    }

    public void PescasHechas()
    {
        EncryptedPlayerPrefs.SetInt("RodLaunches", rodLaunchesNumber);
    }

    public void DaysLogged()
    {
        EncryptedPlayerPrefs.SetInt("DaysLogged", daysLogged);
    }

    /// <summary>
    /// Copies each key in keys that exists locally to the cloud. Integer keys overwrite the cloud
    /// value. FishNumbers and Treasures are merged digit by digit, keeping the larger, so a cloud
    /// digit is never lowered; cloud characters past the local length are kept.
    /// </summary>
    public void SaveData()
    {
        if (saving == false)
        {
            saving = true;
            for (int i = 0; i < keys.Count; i++)
            {
                if (keys[i] != "FishNumbers" && keys[i] != "Treasures")
                {
                    if (EncryptedPlayerPrefs.HasKey(keys[i]))
                    {
                        NPBinding.CloudServices.SetLong(keys[i], EncryptedPlayerPrefs.GetInt(keys[i]));
                    }
                }
                else
                {
                    if (EncryptedPlayerPrefs.HasKey(keys[i]))
                    {
                        if (NPBinding.CloudServices.HasKey(keys[i]))
                        {
                            char[] cloudKeys = NPBinding.CloudServices.GetString(keys[i]).ToCharArray();
                            string localKeys = EncryptedPlayerPrefs.GetString(keys[i]);

                            // Trace: cloud "120" and local "2013". Positions 0 to 2 give 2, 2 and
                            // 1. Position 3 lies past the cloud copy, so the array is grown and
                            // takes '3', giving "2213".
                            for (int j = 0; j < localKeys.Length; j++)
                            {
                                if (j < cloudKeys.Length)
                                {
                                    if (Char.GetNumericValue(cloudKeys[j]) < Char.GetNumericValue(localKeys[j]))
                                    {
                                        cloudKeys[j] = localKeys[j];
                                    }
                                }
                                else
                                {
                                    // Growth happens once, at the first position past the cloud
                                    // copy, because the new array is already the local length.
                                    char[] bigger = new char[localKeys.Length];
                                    for (int k = 0; k < cloudKeys.Length; k++)
                                    {
                                        bigger[k] = cloudKeys[k];
                                    }
                                    cloudKeys = bigger;
                                    cloudKeys[j] = localKeys[j];
                                }
                            }
                            NPBinding.CloudServices.SetString(keys[i], new string(cloudKeys));
                        }
                        else
                        {
                            // With no cloud copy yet, the local string is uploaded unchanged.
                            NPBinding.CloudServices.SetString(keys[i], EncryptedPlayerPrefs.GetString(keys[i]));
                        }
                    }
                }
            }
        }
        saving = false;
    }

    /// <summary>
    /// Overwrites local progress with the cloud backup, key by key, then reloads scene 0 so every
    /// component reads the restored values.
    /// </summary>
    void RestoreData()
    {
        // Set for the whole copy and cleared just before the scene reload.
        EncryptedPlayerPrefs.restoring = true;
    
        // Copied without a HasKey check, because the restore offer only appears when the cloud has
        // this key; long values are cast to int, and a value outside int's range doesn't keep its
        // value.
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
        // The promo change date is set to three days from now, written in the invariant culture so
        // it parses the same on any device.
        EncryptedPlayerPrefs.SetString("ChangeDayPromo", System.DateTime.Now.AddDays(3).ToString(System.Globalization.CultureInfo.InvariantCulture));
        // The cloud record is fitted to the current fish count by its length: 111 keeps its last 6
        // characters after the fish entries, 141 keeps its last 7, and any other length keeps its
        // last 8.
        if (NPBinding.CloudServices.HasKey("FishNumbers"))
        {           
            string fishPrefs = NPBinding.CloudServices.GetString("FishNumbers");
            if (fishPrefs.Length == 111)
            {
                // Example for length 111 with 110 fishes: 105 is below 110, so five '0's go in at
                // index 105, before the last 6 characters, and one more '0' is appended, giving
                // 117 characters. In this branch local digits aren't merged.
                if (fishPrefs.Length - 6 < gameLogic.fishes.Count && fishPrefs.Length != 0)
                {
                    string missingFishes = string.Empty;
                    for (int i = 0; i < (gameLogic.fishes.Count - (fishPrefs.Length - 6)); i++)
                    {
                        missingFishes += "0";
                    }

                    fishPrefs = fishPrefs.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (fishPrefs.Length - 6)), missingFishes);
                    fishPrefs += "0";
                }
                else
                {
                    // When no padding is needed, the larger digit from the cloud or local record
                    // wins at each position up to the shorter length, and the result keeps the
                    // cloud length.
                    string localKeys = EncryptedPlayerPrefs.GetString("FishNumbers");
                    char[] biggerFishes = fishPrefs.ToCharArray();
                    for (int i = 0; i < Math.Min(localKeys.Length, fishPrefs.Length); i++)
                    {
                        if (Char.GetNumericValue(fishPrefs[i]) < Char.GetNumericValue(localKeys[i]))
                        {
                            biggerFishes[i] = localKeys[i];
                        }
                    }
                    fishPrefs = new string(biggerFishes);
                }
            }
            else if(fishPrefs.Length == 141)
            {
                // Example for length 141 with 140 fishes: 134 is below 140, so six '0's go in at
                // index 134 and the result is 147 characters, with nothing appended.
                if(fishPrefs.Length - 7 < gameLogic.fishes.Count && fishPrefs.Length != 0)
                {
                    string missingFishes = string.Empty;
                    for (int i = 0; i < (gameLogic.fishes.Count - (fishPrefs.Length - 7)); i++)
                    {
                        missingFishes += "0";
                    }

                    fishPrefs = fishPrefs.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (fishPrefs.Length - 7)), missingFishes);
                }
                else
                {
                    string localKeys = EncryptedPlayerPrefs.GetString("FishNumbers");
                    char[] biggerFishes = fishPrefs.ToCharArray();
                    for (int i = 0; i < Math.Min(localKeys.Length, fishPrefs.Length); i++)
                    {
                        if (Char.GetNumericValue(fishPrefs[i]) < Char.GetNumericValue(localKeys[i]))
                        {
                            biggerFishes[i] = localKeys[i];
                        }
                    }
                    fishPrefs = new string(biggerFishes);
                }
            }
            else
            {
                // Example for length 137 with 135 fishes: 129 is below 135, so six '0's go in at
                // index 129. An empty cloud string fails the length test and passes through the
                // merge unchanged.
                if (fishPrefs.Length - 8 < gameLogic.fishes.Count && fishPrefs.Length != 0)
                {
                    string missingFishes = string.Empty;
                    for (int i = 0; i < (gameLogic.fishes.Count - (fishPrefs.Length - 8)); i++)
                    {
                        missingFishes += "0";
                    }

                    fishPrefs = fishPrefs.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (fishPrefs.Length - 8)), missingFishes);
                }
                else
                {
                    string localKeys = EncryptedPlayerPrefs.GetString("FishNumbers");
                    char[] biggerFishes = fishPrefs.ToCharArray();
                    for (int i = 0; i < Math.Min(localKeys.Length, fishPrefs.Length); i++)
                    {
                        if (Char.GetNumericValue(fishPrefs[i]) < Char.GetNumericValue(localKeys[i]))
                        {
                            biggerFishes[i] = localKeys[i];
                        }
                    }
                    fishPrefs = new string(biggerFishes);
                }
            }

            EncryptedPlayerPrefs.SetString("FishNumbers", fishPrefs);
        }
        // Treasures is copied whole, without the digit merge used for FishNumbers.
        if(NPBinding.CloudServices.HasKey("Treasures"))
        {
            EncryptedPlayerPrefs.SetString("Treasures", NPBinding.CloudServices.GetString("Treasures"));
        }      

        // From here on each key is copied only if the cloud has it; otherwise the local value
        // stays as it is.
        if (NPBinding.CloudServices.HasKey("coin_currency_ID"))
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
        }
        if (NPBinding.CloudServices.HasKey("jewel_currency_ID"))
        {
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (int)NPBinding.CloudServices.GetLong("jewel_currency_ID"));
        }
        if (NPBinding.CloudServices.HasKey("Tutorial"))
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", (int)NPBinding.CloudServices.GetLong("Tutorial"));
        }
        if (NPBinding.CloudServices.HasKey("CatCollection"))
        {
            EncryptedPlayerPrefs.SetInt("CatCollection", (int)NPBinding.CloudServices.GetLong("CatCollection"));
        }
        if (NPBinding.CloudServices.HasKey("GearUnlock"))
        {
            EncryptedPlayerPrefs.SetInt("GearUnlock", (int)NPBinding.CloudServices.GetLong("GearUnlock"));
        }
        if (NPBinding.CloudServices.HasKey("TotalBait"))
        {
            EncryptedPlayerPrefs.SetInt("TotalBait", (int)NPBinding.CloudServices.GetLong("TotalBait"));
        }
        if (NPBinding.CloudServices.HasKey("RepairGear"))
        {
            EncryptedPlayerPrefs.SetInt("RepairGear", (int)NPBinding.CloudServices.GetLong("RepairGear"));
        }
        if (NPBinding.CloudServices.HasKey("RodLaunches"))
        {
            EncryptedPlayerPrefs.SetInt("RodLaunches", (int)NPBinding.CloudServices.GetLong("RodLaunches"));
        }
        if (NPBinding.CloudServices.HasKey("FishPorcentage"))
        {
            EncryptedPlayerPrefs.SetInt("FishPorcentage", (int)NPBinding.CloudServices.GetLong("FishPorcentage"));
        }
        if (NPBinding.CloudServices.HasKey("ShareApp"))
        {
            EncryptedPlayerPrefs.SetInt("ShareApp", (int)NPBinding.CloudServices.GetLong("ShareApp"));
        }
        if (NPBinding.CloudServices.HasKey("Later"))
        {
            EncryptedPlayerPrefs.SetInt("Later", (int)NPBinding.CloudServices.GetLong("Later"));
        }
        if (NPBinding.CloudServices.HasKey("DailyRewards"))
        {
            EncryptedPlayerPrefs.SetInt("DailyRewards", (int)NPBinding.CloudServices.GetLong("DailyRewards"));
            // Restoring DailyRewards also restarts FirstDayCicle at today's date.
            EncryptedPlayerPrefs.SetString("FirstDayCicle", DateTime.Now.Date.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (NPBinding.CloudServices.HasKey("VIPMember"))
        {
            EncryptedPlayerPrefs.SetInt("VIPMember", (int)NPBinding.CloudServices.GetLong("VIPMember"));
        }     
        if (NPBinding.CloudServices.HasKey("NewFish"))
        {
            EncryptedPlayerPrefs.SetInt("NewFish", (int)NPBinding.CloudServices.GetLong("NewFish"));
        }
        if(NPBinding.CloudServices.HasKey("NewTreasure"))
        {
            EncryptedPlayerPrefs.SetInt("NewTreasure", (int)NPBinding.CloudServices.GetLong("NewTreasure"));
        }
        if(NPBinding.CloudServices.HasKey("FishestoLevel"))
        {
            EncryptedPlayerPrefs.SetInt("FishestoLevel", (int)NPBinding.CloudServices.GetLong("FishestoLevel"));
        }
        if (NPBinding.CloudServices.HasKey("Level"))
        {
            EncryptedPlayerPrefs.SetInt("Level", (int)NPBinding.CloudServices.GetLong("Level"));
        }
        if (NPBinding.CloudServices.HasKey("ExtraSlot"))
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", (int)NPBinding.CloudServices.GetLong("ExtraSlot"));
        }
        if (NPBinding.CloudServices.HasKey("TotalCapture"))
        {
            EncryptedPlayerPrefs.SetInt("TotalCapture", (int)NPBinding.CloudServices.GetLong("TotalCapture"));
        }
        if (NPBinding.CloudServices.HasKey("PromoNumber"))
        {
            EncryptedPlayerPrefs.SetInt("PromoNumber", (int)NPBinding.CloudServices.GetLong("PromoNumber"));
        }
        if (NPBinding.CloudServices.HasKey("PromoNotif"))
        {
            EncryptedPlayerPrefs.SetInt("PromoNotif", (int)NPBinding.CloudServices.GetLong("PromoNotif"));
        }
        if (NPBinding.CloudServices.HasKey("DayNight"))
        {
            EncryptedPlayerPrefs.SetInt("DayNight", (int)NPBinding.CloudServices.GetLong("DayNight"));
        }
        if (NPBinding.CloudServices.HasKey("UsedCode1"))
        {
            EncryptedPlayerPrefs.SetInt("UsedCode1", (int)NPBinding.CloudServices.GetLong("UsedCode1"));
        }
        if (NPBinding.CloudServices.HasKey("MaxScore1"))
        {
            EncryptedPlayerPrefs.SetInt("MaxScore1", (int)NPBinding.CloudServices.GetLong("MaxScore1"));
        }
        if (NPBinding.CloudServices.HasKey("DaysLogged"))
        {
            EncryptedPlayerPrefs.SetInt("DaysLogged", (int)NPBinding.CloudServices.GetLong("DaysLogged"));
        }
        if (NPBinding.CloudServices.HasKey("ShareLater"))
        {
            EncryptedPlayerPrefs.SetInt("ShareLater", (int)NPBinding.CloudServices.GetLong("ShareLater"));
        }
        if (NPBinding.CloudServices.HasKey("FirstLegendary"))
        {
            EncryptedPlayerPrefs.SetInt("FirstLegendary", (int)NPBinding.CloudServices.GetLong("FirstLegendary"));
        }
        if (NPBinding.CloudServices.HasKey("MagnetTutorial"))
        {
            EncryptedPlayerPrefs.SetInt("MagnetTutorial", (int)NPBinding.CloudServices.GetLong("MagnetTutorial"));
        }

        // Restores DailyFishes0 through DailyFishes4.
        for (int i = 0; i < 5; i++)
        {
            if (NPBinding.CloudServices.HasKey("DailyFishes" + i))
            {
                EncryptedPlayerPrefs.SetInt("DailyFishes" + i, (int)NPBinding.CloudServices.GetLong("DailyFishes" + i));
            }
        }

        // Restores MasteryAchievement and MaxLevel for indexes 1 through 8.
        for (int i = 1; i < 9; i++)
        {
            if (NPBinding.CloudServices.HasKey("MasteryAchievement" + i))
            {
                EncryptedPlayerPrefs.SetInt("MasteryAchievement" + i, (int)NPBinding.CloudServices.GetLong("MasteryAchievement" + i));
            }
            if (NPBinding.CloudServices.HasKey("MaxLevel" + i))
            {
                EncryptedPlayerPrefs.SetInt("MaxLevel" + i, (int)NPBinding.CloudServices.GetLong("MaxLevel" + i));
            }
        }

        // Restores bait counts 1 through 7; BaitQuantity0 isn't restored here.
        for (int i = 1; i < 8; i++)
        {
            if (NPBinding.CloudServices.HasKey("BaitQuantity" + i))
            {
                EncryptedPlayerPrefs.SetInt("BaitQuantity" + i, (int)NPBinding.CloudServices.GetLong("BaitQuantity" + i));
            }
        }

        for (int i = 1; i < 7; i++)
        {
            if (NPBinding.CloudServices.HasKey("PowerUp" + i))
            {
                EncryptedPlayerPrefs.SetInt("PowerUp" + i, (int)NPBinding.CloudServices.GetLong("PowerUp" + i));
            }
        }
           
        // Per-slot data for slots 1 to 3. ExtraSlot must be restored before this loop, because the
        // checks below compare against it: 0 covers slot 1, 1 covers slots 1 and 2, and 2 covers
        // all three.
        for (int i = 1; i < 4; i++)
        {     
            if (NPBinding.CloudServices.HasKey("CatSelected" + i))
            {
                EncryptedPlayerPrefs.SetInt("CatSelected" + i, (int)NPBinding.CloudServices.GetLong("CatSelected" + i));
            }
            if (NPBinding.CloudServices.HasKey("SelectedBait" + i))
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait" + i, (int)NPBinding.CloudServices.GetLong("SelectedBait" + i));
            }
            if (NPBinding.CloudServices.HasKey("SlotSelectedRod" + i))
            {
                EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + i, (int)NPBinding.CloudServices.GetLong("SlotSelectedRod" + i));
                Debug.Log((int)NPBinding.CloudServices.GetLong("SlotSelectedRod" + i));
            }
            if (i - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
            {
                if (NPBinding.CloudServices.HasKey("SlotSelectedLine" + i))
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + i, (int)NPBinding.CloudServices.GetLong("SlotSelectedLine" + i));
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + i, 1);
                }
            }
            if (NPBinding.CloudServices.HasKey("RodLaunchCat" + i))
            {
                EncryptedPlayerPrefs.SetInt("RodLaunchCat" + i, (int)NPBinding.CloudServices.GetLong("RodLaunchCat" + i));
            }
            for (int j = 1; j < 7; j++)
            {
                if (i - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
                {
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "Rod" + j))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod" + j, (int)NPBinding.CloudServices.GetLong("Slot" + i + "Rod" + j));
                    }
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "Line" + j))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Line" + j, (int)NPBinding.CloudServices.GetLong("Slot" + i + "Line" + j));
                    }
                }
            }
            
            // Line lives 1 to 7 are copied for unlocked slots, and a life missing from the cloud
            // is set to 3.
            for (int k = 1; k < 8; k++)
            {
                if (i -1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
                {
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "LineLife" + k))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife" + k, (int)NPBinding.CloudServices.GetLong("Slot" + i + "LineLife" + k));
                    }
                    else
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife" + k, 3);
                    }
                }
            }
        }

        // Restores the owned flags for cats 1 through 9.
        for (int i = 1; i < 10; i++)
        {
            if (NPBinding.CloudServices.HasKey("CatCharacter" + i))
            {
                EncryptedPlayerPrefs.SetInt("CatCharacter" + i, (int)NPBinding.CloudServices.GetLong("CatCharacter" + i));
            }
        }

        // Marks the restore as done; the reload must come after every write, because the scene
        // reads the restored values on load.
        EncryptedPlayerPrefs.SetInt("RestoreSuccess", 1);
        EncryptedPlayerPrefs.restoring = false;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The key is "PossibleCaptureFish" + 1, that is "PossibleCaptureFish1", the same key
    /// AfterMinigame deletes.
    /// </summary>
    public void SetFish()
    {
        EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + 1, fish);
        EncryptedPlayerPrefs.SetInt("PossibleLevelFish" + 1, fishLevel);
    }

    /// <summary>
    /// Writes the treasure under "PossibleTreasure1".
    /// </summary>
    public void SetTreasure()
    {
        EncryptedPlayerPrefs.SetInt("PossibleTreasure" + 1, treasure);
    }

    /// <summary>
    /// Stores the climate, then has climateLogic apply it to its components at once.
    /// </summary>
    public void SetClimate()
    {
        EncryptedPlayerPrefs.SetInt("ActualClimate", climate);
        climateLogic.ChangeComponents();
    }
}
