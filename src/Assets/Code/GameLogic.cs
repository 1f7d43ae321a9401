using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using VoxelBusters.NativePlugins;

/// <summary>
/// Scene singleton that handles save seeding at startup, the daily climate, the daily fish, the
/// aquarium layout and catch rolls. Nearly all persistent state is in EncryptedPlayerPrefs keys;
/// EndTime, SFX and music use plain PlayerPrefs.
/// </summary>
public class GameLogic : MonoBehaviour {
	//VARIABLES
	private int random,horaInicial,possibleFish;  //VARIABLES que se usan para datos que se obtienen en el instante 
	[HideInInspector]
	public int levelFish; //OTRAS VARIABLES 
	private int randomForClimate;  // VAR QUE VAN DE 0 A 100 PARA DEFINIR EL SIGUIENTE CLIMA
	private int randomForFish;  //var que va de 1 a 100
	private int[] selected; //Se utiliza en DailtyFish para déterminar cuales peces son los del clima del día
	private List<int> dayClimates = new List<int>(),nightClimates = new List<int>(); //lista de climas que aquarece cada día según el turno
	private List<float> yPosition = new List<float> (); //Se utiliza para calcular la posición inicial de cada pez de tipo vertical
	private char[] possibleFishCapture; //Array del estado de capturas en Playerpref
	private DateTime startDay,secondDay; // tiempo actual y tiempo para el siguiente día
	public Camera bgCamera; //camara de fondo
	public GameObject tutorialButton; //boton del tutorial
	public GameObject mainMenu,cat1Animation; //objeto mainMenu y animacion del gato 1
    public Sprite weatherBorder, storeBorder; //bordes de la ventana de clima y de la tienda
    public BoxCollider2D catButton1; //collider del gato 1
    public Animator storeCount; //animator de la tienda
    public GameObject weatherBanner; //ventana de clima
	public List<Fishes> fishes = new List<Fishes>(); //Lista de peces
    public List<Treasures> treasures = new List<Treasures>();  //Lista de cofres
    public TutorialConversation tutorialTexts = new TutorialConversation(); //Clase que contiene los textos del tutorial
    public AchievementButton daysLoggedIn, fishermanLevel, fishesCollection, catsUnlocked, gearUnlocked, baitsAquired; //botones de logros
	[HideInInspector]
	public List<int> climateFishes = new List<int>(), noClimateFishes = new List<int>(), rareFishes = new List<int>(); //Listas de tipos de pez para todo el día
    public SpriteRenderer plusStore; //+ de la tienda
	public GameObject aquariumFishesParent; //pecera
	static GameLogic _instance; //variable estatica para identificarla como sigleton
	public static GameLogic Instance{
		get{ return _instance; }
		set{ _instance = value; }
	}//fin singleton
	public IAPManager iapManager; //administrador de iap
	//Weather button
	public WeatherButton weatherButton; //boton de abrir ventana del clima
    public AchievementButton dayLogged; //boton de logro de dias loggeados
	public SpriteRenderer climateSimbol,climateSimbol2; //icono del clima en tienda y en game screen
	[HideInInspector]
	public int fishCaptured; //Variable que almacena si se ha capturado la cantidad de peces jugando
	[HideInInspector]
	public float fishesPorcentage; //Variable que almacena el porcentaje del logro del 100% en los peces capturados
	public Animator fadeNextUpdate; //animator del cambio de clima
	public Sprite[] weatherSprite,specialFishes; //Sprites de icono de clima, y de peces especiales fabricados directamente
	public GameObject[] balloons; //globos del tutorial
	public IEnumerator musicLoop; //corrutina para reproducir el loop de la musica de fondo
	public ClimateLogic climateLogic; //caracteristicas del cielo relacionada a su clima
	public GameObject redEnvelopeParent; //sobres de dinero
	void Awake(){
		// Whichever GameLogic runs Awake last owns Instance. Scripts that read Instance before
		// this runs get null.
		Instance = this; //relacion al singleton
		fishesPorcentage = 0f; //inicializamos el porcentaje en 0
		fishCaptured = 0; //inicializamos el contador de peces capturados en 0
		if(!EncryptedPlayerPrefs.HasKey("ShareApp")){ //si no existe, se setean encryptadas las llaves de share y later
			EncryptedPlayerPrefs.SetInt("ShareApp",0);  //start at 0
			EncryptedPlayerPrefs.SetInt("Later",0);  //start at 0
		}
		//Tamaño de la camara de fondo segun el dispositivo
		if(SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")
			||Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f){ //aspect samsung 585.83 x 1024 (1.7479) / iphone6 si 640 x 1136 (1.777)
			bgCamera.orthographicSize = 5; //11.57"
		} else if(Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f){ //aspect ipad 1120 x 1400 (1.6)
			bgCamera.orthographicSize = 5.5f; //12.57"
		} else if(Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) { //aspect ipad nueva 1080 x 1350 (1.638)
			bgCamera.orthographicSize = 5.5f; //12.57"
		} else if(Camera.main.aspect == 2f) { //aspect iphone X y Pixel 3 1080 x 540
			bgCamera.orthographicSize = 5; //11.57"
		} else if(Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) { //aspect iphone5 640 x 320
			bgCamera.orthographicSize = 4.5f; //10.57"
		} else if(SystemInfo.deviceModel.Contains("iPhone10") || Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17){ //aspect iphoneX 1125 x 520 (2.163)
			mainMenu.transform.GetChild(14).GetComponent<SpriteRenderer>().sprite = weatherBorder;
			mainMenu.transform.GetChild(8).GetComponent<SpriteRenderer>().sprite = storeBorder;
			mainMenu.transform.GetChild(13).gameObject.SetActive(false);
			bgCamera.orthographicSize = 4.35f;
		} else if(SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f){
			bgCamera.orthographicSize = 6; //13.58"
		}
		EncryptedPlayerPrefs.Init();//inicilaiza el encryptedPlayerprefs de niveles y numeros de los peces
		if(!PlayerPrefs.HasKey("SFX")){
			PlayerPrefs.SetInt("SFX",1); //start at 1
		}
		// PlayerPrefs.GetInt returns 0 for a missing key, so music stays off until something
		// stores 1. SFX, by contrast, is seeded to 1 above.
		if(PlayerPrefs.GetInt("music")==1){  //si la musica esta activa se inicia el loop
			Instance.musicLoop = MusicLoop();
			StartCoroutine(musicLoop); 
		}
		string fishJson = EncryptedPlayerPrefs.GetString ("FishNumbers"); // el string que esta relacionado a su numero se almacena en esta variable
		// FishNumbers has one character per fish id. char.GetNumericValue gives -1 for a
		// non-digit, so any character other than '0' counts as captured; "0120" counts 2.
		for (int i = 0; i < fishJson.Length; i++) { //se suma el total de peces capturados
			if((int)char.GetNumericValue(fishJson[i])==0){
				continue;
			}
			fishCaptured++;
		}
		//Fisherman level logic
		if(!EncryptedPlayerPrefs.HasKey("Level")){ //si no existe la llave de nivel por ende el play no ha jugado anteriormente, se crea y se actualiza el logro de nivel
			EncryptedPlayerPrefs.SetInt("Level",1); //start at level 1
            fishermanLevel.AchievementProgressLogic();
		}
		if (!EncryptedPlayerPrefs.HasKey("ExtraSlot")) {
			EncryptedPlayerPrefs.SetInt ("ExtraSlot", 0); //slot extra inicialmente en 0 si no se ha comprado todavia
		}
		if (!EncryptedPlayerPrefs.HasKey("FishestoLevel")) {
			EncryptedPlayerPrefs.SetInt ("FishestoLevel", 0); //sin ningun pez hasta el siguiente nivel
		}
		// The arithmetic is done in integers before the float store, so 2 of 3 gives 200 / 3 = 66,
		// not 66.67. A zero-length FishNumbers makes this division throw DivideByZeroException.
		fishesPorcentage = fishCaptured * 100 / fishJson.Length; //porcentaje de los peces totales del json capturados
		EncryptedPlayerPrefs.SetInt ("FishPorcentage", (int)fishesPorcentage); //se almacena el porcentaje y se crea el logro de fishCollection
		fishesCollection.AchievementProgressLogic ();
		//Cat level logic
		if(!EncryptedPlayerPrefs.HasKey("CatCollection")){
			EncryptedPlayerPrefs.SetInt("CatCollection",1); //min value 1 tabby cat
            catsUnlocked.AchievementProgressLogic();
		}
		// The clamp runs on every load, not only the first, so any count above 9 is written back
		// as 9.
		if(EncryptedPlayerPrefs.GetInt("CatCollection")>=9){ //el mayor valor son 9 gatos
			EncryptedPlayerPrefs.SetInt("CatCollection",9); //max value (incluyendo tuxedo cat and sphinx)
		}
		//Gear unlocking logic
		if(!EncryptedPlayerPrefs.HasKey("GearUnlock")){ //sin ningun "gear(equipo) desbloqueado"
			EncryptedPlayerPrefs.SetInt("GearUnlock",0);
		}
		if(!EncryptedPlayerPrefs.HasKey("RepairGear")){ //sin ningún "gear(equipo) reparado"
			EncryptedPlayerPrefs.SetInt("RepairGear",0);
		}
		//Cat date of birth logic
		for (int j = 1; j < 10; j++) {
			if(!EncryptedPlayerPrefs.HasKey("CatCharacter"+j)){ //si el gato del slot "j" no esta creado, se crea en 0, o en 1 si es el primero
				if(j == 1){
					EncryptedPlayerPrefs.SetInt("CatCharacter"+j ,1); //Tabby cat birthday logic (first cat character unlock)
				}else{
					EncryptedPlayerPrefs.SetInt("CatCharacter"+j ,0); //gato j aun bloqueado
				}
			}
		}
		//Cat selected equippment logic
		if(!EncryptedPlayerPrefs.HasKey("CatSelected1")){
			for (int j = 1; j < 4; j++) { //3 slots
				if(j == 1){
					EncryptedPlayerPrefs.SetInt("CatSelected"+j ,1); //el primer slot del gato empieza equipado
				}else{
					EncryptedPlayerPrefs.SetInt("CatSelected"+j ,0); //Tabby cat default 
				}
			}
		}
		//Rod Buying and Selection logic
		if(!EncryptedPlayerPrefs.HasKey("Slot1Rod1")){
			for (int j = 1; j < 4; j++) {  // 3 slots 
				for (int i = 1; i < 7; i++) { //6 "rods" on a cat
					if(j == 1){
						if(i == 1){
							EncryptedPlayerPrefs.SetInt ("Slot" + j + "Rod" + i, 1); //el primer rod lo tiene seteado en slot 1
							EncryptedPlayerPrefs.SetInt ("GearUnlock", 1); //y se almacena y se crea el logro de desbloqueo de equipo
                            gearUnlocked.AchievementProgressLogic();
						}else{
							EncryptedPlayerPrefs.SetInt ("Slot" + j + "Rod" + i, 0); //en el resto de los gatos no tiene nada y se setea en 0
						}
					}else {
						if(!EncryptedPlayerPrefs.HasKey ("Slot" + j + "Rod" + i)){
							EncryptedPlayerPrefs.SetInt ("Slot" + j + "Rod" + i, 0); //si no tiene las llaves se setean a 0
						}
					}
					// The test runs on each of the six inner passes, but only the first pass
					// writes for each slot.
					if(!EncryptedPlayerPrefs.HasKey("SlotSelectedRod"+j)){
						EncryptedPlayerPrefs.SetInt("SlotSelectedRod"+j,0); //setea el no tener equipo inicialmente
					}
				}
			}
		}
		//Line "craft" and Selection logic
		if(!EncryptedPlayerPrefs.HasKey("Slot1Line1")){
			for (int j = 1; j < 4; j++) { //3 slots
				for (int i = 1; i < 7; i++) { //6 "lines" on a cat
					if(j == 1){
						if(!EncryptedPlayerPrefs.HasKey("Slot"+j+"Line"+i)){
							if(i == 1){
								EncryptedPlayerPrefs.SetInt ("Slot" + j + "Line" + i, 1); //el primer line del primer gato se setea en desbloqueado
								EncryptedPlayerPrefs.SetInt ("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock")+1); //aumenta a dos en equipos desbloqueados
                                gearUnlocked.AchievementProgressLogic();
							}else{
								EncryptedPlayerPrefs.SetInt ("Slot" + j + "Line" + i, 0); // se setea el resto en 0
							}
						}
					}else {
						if(!EncryptedPlayerPrefs.HasKey ("Slot" + j + "Line" + i)){
							EncryptedPlayerPrefs.SetInt ("Slot" + j + "Line" + i, 0); //si hay llaves faltantes, se setea en 0
						}
					}
					if(!EncryptedPlayerPrefs.HasKey("SlotSelectedLine"+j)){
						EncryptedPlayerPrefs.SetInt("SlotSelectedLine"+j,0); //se setea el no tener equipo inicialmente
					}
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife1")) {
					if (j == 1) {
						EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife1", 0); //la primera línea del primer slot dura por siempre
					} else {
						EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife1", 3); 
					}
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife2")) {
					EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife2", 4);
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife3")) {
					EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife3", 5);
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife4")) {
					EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife4", 6);
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife5")) {
					EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife5", 7);
				}
				if (!EncryptedPlayerPrefs.HasKey ("Slot" + j + "LineLife6")) {
					EncryptedPlayerPrefs.SetInt ("Slot" + j + "LineLife6", 9);
				}
			}
		}
		//Bait acquiring logic
		if(!EncryptedPlayerPrefs.HasKey("TotalBait")){ //carnada disponible totales asignables  a los gatos
			for (int i = 0; i < 8; i++) { //8 baits
				if(!EncryptedPlayerPrefs.HasKey ("BaitQuantity" + i)) {
					if (i == 0) {
						EncryptedPlayerPrefs.SetInt ("BaitQuantity" + i, 10); //carnada inicial de 10 a asignar
					} else {
						EncryptedPlayerPrefs.SetInt ("BaitQuantity" + i, 0); //todas las demas en 0
					}
				}
			}
			// On a new save, TotalBait starts equal to the sum of the seeded quantities.
			// BaitQuantity keys that already existed are kept, but TotalBait is still written as
			// 10.
			EncryptedPlayerPrefs.SetInt ("TotalBait", 10); //total inicial de 10 carnadas
			baitsAquired.AchievementProgressLogic (); //genera el logro de bait adquired al tener carnada generada
		}
		if(!EncryptedPlayerPrefs.HasKey("SelectedBait1")){ //el slot "unos" de carnada no esta seleccionado
			for (int j = 1; j < 4; j++) { // 3 slots
				// -1 means no bait is selected. CaptureFishLogic treats it like any bait that is
				// neither 0 nor the current climate.
				EncryptedPlayerPrefs.SetInt ("SelectedBait"+j, -1); //en todos se setea en -1
			}
		}
		// DailyFish, called from here, fills climateFishes, rareFishes and noClimateFishes, which
		// CaptureFishLogic later draws from.
		StartClimate ();//se genera el clima antes de seteear el tutorial
		//Tutorial logic
		//Dialogue_Tree (todos los nodos del json), Dialogue_Node (nodos individuales)
		tutorialTexts.LoadDialogueTree();
		// Tutorial holds the step reached: no key means first run, 1 to 8 resume a step at its
		// dialogue node, and 9 means finished. Any other stored value restores no tutorial UI.
		if(!EncryptedPlayerPrefs.HasKey("Tutorial")){
			tutorialButton.gameObject.SetActive (true); //el tutorial comienza en el primer nodo "tutorial
			 int i;
			for (i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false;
			cat1Animation.GetComponent<Animator> ().SetInteger ("RandomIdle", 1); //y el gato animado empieza parpadeando
			GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f); //y empieza a maullar XD
			// CatSizeBalloon() is used as an index into balloons, so it must stay below
			// balloons.Length.
			balloons [tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", true);  //el globo empieza a crecer
			balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text = tutorialTexts.CatNodeText (); //setea los textos del tutorial en el globo
			SpriteRenderer[] tempSprites = balloons [tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> (); //y recolorea el globo si es necesario
			for (int j = 0; j < tempSprites.Length; j++) {
				if (tutorialTexts.CatColorBalloon () == 0) {
					tempSprites [j].color = Color.white;
				} else {
					tempSprites [j].color = new Color32 (1, 172, 202, 255);
				}
			}
		}else if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 1) { //nodo uno del tutorial
			tutorialButton.gameObject.SetActive (true);
			for (int i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(17); //se setea el proximo nodo del json
			catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton> ().ActivateGearBanner ()); //se activa la ventana de equipo
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==2){
			tutorialButton.gameObject.SetActive (true);
			for (int i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(21); //se setea el proximo nodo del json y se abre la tienda
			storeCount.SetBool ("Enter", true);
			catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton> ().ActivateGearBanner ());
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==3){
			tutorialButton.gameObject.SetActive (true);
			int i;
			for (i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(21); //se setea el proximo nodo del json y se abre la tienda
			storeCount.SetBool ("Enter", true);
			catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton> ().ActivateGearBanner ());
			GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f);
			balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text = tutorialTexts.CatNodeText ();
			SpriteRenderer[] tempSprites = balloons [tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> ();
			for (int j = 0; j < tempSprites.Length; j++) {
				if (tutorialTexts.CatColorBalloon () == 0) {
					tempSprites [j].color = Color.white;
				} else {
					tempSprites [j].color = new Color32 (1, 172, 202, 255);
				}
			}
			if (tutorialTexts.CatColorBalloon () == 0) {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color32 (0, 172, 202, 255);
			} else {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = (Color)new Color32 (255, 255, 255, 255);
			}
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==4){
			tutorialButton.gameObject.SetActive (true);
			for (int i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(21); //se setea el proximo nodo del json
			catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton> ().ActivateGearBanner ());
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==5){
			tutorialButton.gameObject.SetActive (true);
			for (int i = 0; i < balloons.Length; i++) { //se activan los globos del tutorial
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(24); //se setea el proximo nodo del json
			catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton> ().ActivateGearBanner ());
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==6){
			tutorialButton.gameObject.SetActive (true);
			for (int i = 0; i < balloons.Length; i++) {
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = true;
			Instance.tutorialTexts.SetNextNode(24); //se setea el proximo nodo del json
		}else if(EncryptedPlayerPrefs.GetInt("Tutorial")==7){
			tutorialButton.gameObject.SetActive (true);
			int i;
			for (i = 0; i < balloons.Length; i++) {
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(27); //se setea el proximo nodo del json
			// deactivateObjects indices 2, 3 and 11 depend on the order set on TutorialButton.
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [2].GetComponent<LevelButton> ().winMiniGame = true; //the catch's level-up, as after OK
			GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f);
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [2].gameObject.SetActive (true); //y se activa el "score" del tutorial
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [2].GetComponent<CircleCollider2D> ().enabled = false; //se desactiva el collider de dicho score
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [3].gameObject.SetActive (true); //tambien se activan los globos de costumizing
			// This is the same model and aspect test as the iPhone10 camera branch at the top of
			// Awake. Keep the two identical so both places treat that layout alike.
			if(SystemInfo.deviceModel.Contains("iPhone10") || Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17){ //aspect iphoneX 1125 x 520 (2.163)
				tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [11].gameObject.SetActive (false); //se oculta el plus
			} else {
				tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [11].gameObject.SetActive (true);
			}
			balloons [tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", true); //el globo crece hacia arriba
			balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text = tutorialTexts.CatNodeText (); //le pone el texto
			SpriteRenderer[] tempSprites = balloons [tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> ();
			for (int j = 0; j < tempSprites.Length; j++) {
				if (tutorialTexts.CatColorBalloon () == 0) {
					tempSprites [j].color = Color.white;
				} else {
					tempSprites [j].color = new Color32 (1, 172, 202, 255);
				}
			}
			if (tutorialTexts.CatColorBalloon () == 0) {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color32 (0, 172, 202, 255);
			} else {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = (Color)new Color32 (255, 255, 255, 255);
			}
		}else if(EncryptedPlayerPrefs.GetInt ("Tutorial") == 8){
			tutorialButton.gameObject.SetActive (true);
			int i;
			for (i = 0; i < balloons.Length; i++) {
				balloons [i].gameObject.SetActive (true);
			}
			catButton1.enabled = false; //se desactiva el boton del gato
			Instance.tutorialTexts.SetNextNode(27);
			GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f);
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [2].gameObject.SetActive (true);
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [2].GetComponent<CircleCollider2D> ().enabled = false;
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [3].gameObject.SetActive (true);
			tutorialButton.GetComponent<TutorialButton> ().deactivateObjects [11].gameObject.SetActive (true);
			balloons [tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", true);
			balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text = tutorialTexts.CatNodeText ();
			SpriteRenderer[] tempSprites = balloons [tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> ();
			for (int j = 0; j < tempSprites.Length; j++) {
				if (tutorialTexts.CatColorBalloon () == 0) {
					tempSprites [j].color = Color.white;
				} else {
					tempSprites [j].color = new Color32 (1, 172, 202, 255);
				}
			}
			if (tutorialTexts.CatColorBalloon () == 0) {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color32 (0, 172, 202, 255);
			} else {
				balloons [tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = (Color)new Color32 (255, 255, 255, 255);
			}
		}else if(EncryptedPlayerPrefs.GetInt ("Tutorial") == 9){ //se activa la calificacion a la app si el tutorial terminó
            // This is checked on every load once the tutorial is finished, so mainMenu child 20 is
            // shown on each launch while RodLaunches is 5 or more.
            if (EncryptedPlayerPrefs.GetInt("RodLaunches") >= 5) //if rate us over five fishes, rates App Logic for the first time
            {
                mainMenu.transform.GetChild(20).gameObject.SetActive(true);
            }
		}
	}//fin awake
	/// <summary>
	/// Recounts captured fish from FishNumbers and reports every collection achievement whose
	/// threshold is reached. The thresholds are separate ifs, not else-if, so at 60% the 10, 25 and
	/// 50 achievements are all reported again at 100 on every call.
	/// </summary>
	public void AchievementWindowUpdate() {
		string fishJson = EncryptedPlayerPrefs.GetString ("FishNumbers"); //se compara encryptedPlayerPrefs para ver si se ha capturado algo con json_Logic o no
		// Both fields are reset because they persist between calls; without this the count would
		// keep growing.
		fishCaptured = 0; //se inicializa el contador de fishCaptured en 0 para ir sumando a partir del valor obtenido
		fishesPorcentage = 0; //mismo procedimiento sencillo de suma, y se genera un porcentaje del mismo
		for (int i = 0; i < fishJson.Length; i++) {
			if((int)char.GetNumericValue(fishJson[i])==0){ //se revisa cada elemento y se le aumenta a fishCaptured simepre y cuando sea diferente a 0 en el json
				continue;
			}
			fishCaptured++;
		}
		// This uses the same integer percentage as Awake: 1 of 3 gives 33, which meets the 25
		// threshold but not 50.
		fishesPorcentage = fishCaptured * 100 / fishJson.Length; //porcentaje de los peces totales del json capturados
        if (fishesPorcentage >= 10) //10% logro
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("Let’s create a collection.", 100.0, (bool _success, string _error) => {
                if (_success)
                    Debug.Log("Achievement finished successfully.");
                else
                    Debug.Log("Fail to report progress");
            });
        }
        if (fishesPorcentage >= 25) //25% logro
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("Just 3 quarters more!", 100.0, (bool _success, string _error) => {
                if (_success)
                    Debug.Log("Achievement finished successfully.");
                else
                    Debug.Log("Fail to report progress");
            });
        }
        if(fishesPorcentage >= 50) //50% logro
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("That’s half the collection!", 100.0, (bool _success, string _error) => {
                if (_success)
                    Debug.Log("Achievement finished successfully.");
                else
                    Debug.Log("Fail to report progress");
            });
        }
        if (fishesPorcentage >= 75) //75% logro
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("That tank is almost full!", 100.0, (bool _success, string _error) => {
                if (_success)
                    Debug.Log("Achievement finished successfully.");
                else
                    Debug.Log("Fail to report progress");
            });
        }
        if (fishesPorcentage >= 100) //100% logro
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("Now that’s a collection!", 100.0, (bool _success, string _error) => {
                if (_success)
                    Debug.Log("Achievement finished successfully.");
                else
                    Debug.Log("Fail to report progress");
            });
        }
	}//fin achievementWindowUpdate
    /// <summary>
    /// Plays the AudioSource on the main camera's first child, waits for it to end, then starts a
    /// fresh copy of itself. musicLoop always holds the newest copy, so stopping that reference
    /// ends the chain.
    /// </summary>
    public IEnumerator MusicLoop() { //corutina que reproduce la musica cada vez que se acabe el audio
		Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play(); //una ves que empieza a reproducirse, suelta el llamado de la siguiente reproduccion
		// The delay lets the clip's time move past 0. Without it, the time == 0 test below could
		// pass on the starting frame and restart the clip at once.
		yield return new WaitForSeconds(0.1f);
		yield return new WaitUntil(()=> Camera.main.transform.GetChild(0).GetComponent<AudioSource>().time>=Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip.length // solo opera cuando el clip llega a su final para hacer la llamada de vuelta a la funcion
			|| Camera.main.transform.GetChild(0).GetComponent<AudioSource>().time==0);
		musicLoop = MusicLoop();
		StartCoroutine(musicLoop);
	}//fin musicLoop
    /// <summary>
    /// In the shown logic, codes 1, 3 and 5 are day picks and 2, 4 and 6 are night picks. Code 7 is
    /// forced between 17:00 and 18:59 once more than one day is logged, and code 8 is handled by
    /// the guard below. DayNight stores 0 for day, 1 for night, and 2 alongside climate 7.
    /// </summary>
    public void StartClimate() { //función que determina cual es el tipo de clima a generar en el juego, si es debido a el día anterior o es la primera vez que se juega
		// The clock time becomes an HHmm integer: 14:05 gives 1405 and 00:30 gives 30.
		horaInicial = (int.Parse(System.DateTime.Now.ToString("HHmm"))); //se consigue la hora inicial para revisar despues si es de día o de noche
		int climatesZ = 0; //variable auxiliar para guardar el siguietne clima
		if(!EncryptedPlayerPrefs.HasKey("ActualClimate")){ //si es la primera vez que juega al juego, se revisa la hora
			// On first run, 06:00–17:59 counts as day and any other time as night.
			if(horaInicial>=600 && horaInicial<=1759){ //dia
				climatesZ = 1; //clima diurno normal
				EncryptedPlayerPrefs.SetInt("DayNight", 0);
			}else{ //noche
				climatesZ = 2; //clima nocturno normal
				EncryptedPlayerPrefs.SetInt("DayNight", 1); //codigo 1 para los climas//
			}
			startDay = System.DateTime.Now; //se guarda la fecha actual
			secondDay = startDay.AddDays (1); //se le suma una unidad para el día de mañana
			EncryptedPlayerPrefs.SetInt("ActualClimate",climatesZ); //se setea el clima actual en base a la hora dependiendo de su codigo
			EncryptedPlayerPrefs.SetInt("DaysLogged",1); //jugó 1 día
			daysLoggedIn.AchievementProgressLogic(); //se prepara el logro de dias loggeados
			// EndTime is kept in plain PlayerPrefs while ActualClimate is encrypted. Both are
			// first written here together, and later runs parse EndTime whenever ActualClimate
			// exists.
			PlayerPrefs.SetString("EndTime", secondDay.ToString()); //se guarda el tiempo del día de mañana para determinar cuando cambia a otro clima
			DailyFish (); //se genera el clima del día segun lo determinado
			weatherBanner.transform.parent.gameObject.SetActive (false);
		}else if(EncryptedPlayerPrefs.HasKey("ActualClimate")){  //si ya habia jugado al juego el día de ayer
			// When ActualClimate is 8 and EventEnd exists, the whole block is skipped: the climate
			// does not change and DailyFish is not called.
			if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 8 || !EncryptedPlayerPrefs.HasKey("EventEnd")){// si no es el evento o el evento no ha terminado
				startDay = System.DateTime.Now; //se actualiza el día presente
				// Range with int arguments excludes the upper bound, so this yields 0 to 100,
				// which is 101 values. In the bands below, 0–55 takes 56 values and 57–85 takes
				// 29. The value 56 fails both of the first two tests, so the last branch gets 56
				// together with 86–100, 16 values in all.
				randomForClimate = UnityEngine.Random.Range (0, 101); //el random para someter el clima del siguietne día si es que el día anterior era clima normal de dia o noche
				// EndTime is written with DateTime.ToString() and read back with DateTime.Parse,
				// both in the current culture. A value that does not parse throws FormatException.
				secondDay = System.DateTime.Parse(PlayerPrefs.GetString("EndTime"));
				int auxDay=0,auxNight=0;
				if(EncryptedPlayerPrefs.GetInt("DayNight") == 0){ //turno de día
					// Once more than one day is logged and the tutorial is finished, the day shift
					// lasts until 19:00 instead of 18:00. Otherwise 18:00–18:59 hits the night
					// switch before the 17:00 rule below, which leaves only 17:00–17:59 for
					// climate 7.
					if(EncryptedPlayerPrefs.GetInt("DaysLogged") > 1 && EncryptedPlayerPrefs.GetInt ("Tutorial") == 9){ //logica para la ultima noche en la semana y en adelante
						auxDay = 1900; //cambia a esta hora
						auxNight = 559;
					} else{ //logica del resto
						auxDay = 1800;
						auxNight = 559;
					}
					// The switch from day to night depends on the time of day alone, whether or
					// not EndTime has passed. Both sub-branches move EndTime to now plus one day.
					if(horaInicial >= auxDay || horaInicial <= auxNight){ //transforma climas diurnos en noctunos en siguiente día
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if (randomForClimate <= 55) { //clima comun/magico diurno
								climatesZ = 2;
							} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima comun/magico noc
								climatesZ = 4;
							} else { //clima especial noc
								climatesZ = 6;
							}
							EncryptedPlayerPrefs.SetInt ("DayNight", 1);
							EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
							secondDay = startDay.AddDays (1); //se sobreescribe el horario del día de mañana
							PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
							// DailyFish picks new fish only when DailyFishes0 is missing, so all
							// five keys are cleared to force a fresh pick.
							for (int i = 0; i < 5; i++) {
								EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i); //se borran los peces del día y se procesa el cambio
							}
							DailyFish (); //se genera el clima que se acabo de determinar
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						} else {
							climatesZ = 2;
							EncryptedPlayerPrefs.SetInt("DayNight", 1);
							EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
							secondDay = startDay.AddDays (1);
							PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
							for (int i = 0; i < 5; i++) {
								EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
							}
							DailyFish ();
						}
					}else if(horaInicial >= 1700 && horaInicial < 1900 && EncryptedPlayerPrefs.GetInt("DaysLogged") > 1){ //transforma climas diurnos en un clima espectral en su último turno
						EncryptedPlayerPrefs.SetInt("DayNight", 2);
						EncryptedPlayerPrefs.SetInt ("ActualClimate", 7);
						PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
						}
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							DailyFish ();
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						}
					}else if(startDay>=secondDay){ //se revisa si es el primer juego diurno del día siguiente
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if (randomForClimate <= 55) { //clima diurno normal
								climatesZ = 1;
							} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima diurno especial
								climatesZ = 3;
							} else { //clima diurno magico
								climatesZ = 5;
							}
						} else {
							climatesZ = 1;
						}
						EncryptedPlayerPrefs.SetInt("DayNight", 0);
						EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
						startDay = System.DateTime.Now;
						secondDay = startDay.AddDays (1);
						PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
						}
						DailyFish ();
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						}
					}else{ //si no es el primer juego diurno, sigue en el mismo clima que antes
						DailyFish (); //se generan los peces del día de vuelta (mismo clima que antes)
					}
				}else if(EncryptedPlayerPrefs.GetInt("DayNight") == 1){ //si el turno anterior era un clima noc
					// Night turns into day between 06:00 and 16:59; this path does not rewrite
					// EndTime.
					if(horaInicial >= 600 && horaInicial <= 1659){ //transforma climas noc en diur para el siguiente día
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if (randomForClimate <= 55) { //clima diur normal
								climatesZ = 1;
							} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima diur espec
								climatesZ = 3;
							} else { //clima diur mag
								climatesZ = 5;
							}
						} else {
							climatesZ = 1;
						}
						EncryptedPlayerPrefs.SetInt("DayNight", 0);
						EncryptedPlayerPrefs.SetInt("ActualClimate",climatesZ);
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
						}
						DailyFish ();
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						}
					}else if(horaInicial >= 1700 && horaInicial < 1900 && EncryptedPlayerPrefs.GetInt("DaysLogged") > 1){ //transforma climas a niebla espectral en su ultimo turno
						EncryptedPlayerPrefs.SetInt("DayNight", 2);
						EncryptedPlayerPrefs.SetInt("ActualClimate",7);
						PlayerPrefs.SetString("EndTime",secondDay.ToString());
						DailyFish ();
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						}
					}else  if(startDay>=secondDay){ //se revisa si es el primer juego noc del día siguiente
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if (randomForClimate <= 55) { //clima noc normal
								climatesZ = 2;
							} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima noc espectral
								climatesZ = 4;
							} else { //clima noc magico
								climatesZ = 6;
							}
						} else {
							climatesZ = 2;
						}
						EncryptedPlayerPrefs.SetInt("DayNight", 1);
						EncryptedPlayerPrefs.SetInt("ActualClimate",climatesZ);
						startDay = System.DateTime.Now;
						secondDay = startDay.AddDays (1);
						Debug.Log ("startDay: "+startDay);
						Debug.Log ("secondDay: "+secondDay);
						PlayerPrefs.SetString("EndTime",secondDay.ToString());
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes" + i);
						}
						DailyFish ();
						if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
							if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
								weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
							}else{ //si es niebla espectral si
								weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
							}
							//prepara la ventana de clima para su próxima activación
							weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
							weatherButton.StartCoroutine(weatherButton.ActivateBanner());
						}
					}else {//si no, se generan los peces de ese día (mismo clima que antes)
						DailyFish ();
					}
				}else if(horaInicial>= 1900 || horaInicial <= 559){ //forzando climas de noche nuevamente para el día siguiente del ultimo turno
					if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
						if (randomForClimate <= 55) { //clima noc normal
							climatesZ = 2;
						} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima noc espectral
							climatesZ = 4;
						} else { //clima noc magico
							climatesZ = 6;
						}
						EncryptedPlayerPrefs.SetInt ("DayNight", 1);
						EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
						// startDay was set to the current time at the top of this block.
						secondDay = startDay.AddDays (1);
						PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
						}
						DailyFish ();
						if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
							weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
						}else{ //si es niebla espectral si
							weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
						}
						//prepara la ventana de clima para su próxima activación
						weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
						weatherButton.StartCoroutine(weatherButton.ActivateBanner());
					} else {
						climatesZ = 2;
						EncryptedPlayerPrefs.SetInt("DayNight", 1);
						EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
						secondDay = startDay.AddDays (1);
						PlayerPrefs.SetString ("EndTime", secondDay.ToString ());
						for (int i = 0; i < 5; i++) {
							EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
						}
						DailyFish ();
					}
				}else if(horaInicial >= 600 && horaInicial <= 1659){ //forzando climas de dia nuevamente para el dia siguiente del ultimo turno
					if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
						if (randomForClimate <= 55) { //clima diur normal
							climatesZ = 1;
						} else if (randomForClimate > 56 && randomForClimate <= 85) { //clima diur espec
							climatesZ = 3;
						} else { //clima diur mag
							climatesZ = 5;
						}
					} else {
						climatesZ = 1;
					}
					EncryptedPlayerPrefs.SetInt ("DayNight", 0);
					EncryptedPlayerPrefs.SetInt ("ActualClimate", climatesZ);
					for (int i = 0; i < 5; i++) {
						EncryptedPlayerPrefs.DeleteKey ("DailyFishes"+i);
					}
					DailyFish ();
					if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
						if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 7){ //si el siguietne día no es de niebla espectral, se esconde su parte animada
							weatherBanner.transform.GetChild (8).gameObject.SetActive (false);
						}else{ //si es niebla espectral si
							weatherBanner.transform.GetChild (8).gameObject.SetActive (true);
						}
						//prepara la ventana de clima para su próxima activación
						weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
						weatherButton.StartCoroutine(weatherButton.ActivateBanner());
					}
				}else { // por las dudas
					DailyFish();
				}
			}//fin if(EncryptedPlayerPrefs.GetInt("ActualClimate") != 8 || !EncryptedPlayerPrefs.HasKey("EventEnd"))
		}//fin else if(EncryptedPlayerPrefs.HasKey("ActualClimate"))
		dayLogged.AchievementProgressLogic();
        //Days Logged Logic
        double fifDays = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("7 days already?") * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("7 days already?", fifDays,(bool _success, string _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
        });
        double twentyDays = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("20 days? cool!") * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("20 days? cool!", twentyDays, (bool _success, string _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
        });
        double fiftyDays = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("50 days? that’s really something!") * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("50 days? that’s really something!", fiftyDays, (bool _success, string _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
        });
        double oneHundredDays = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("That’s a loyal fisherman!") * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("That’s a loyal fisherman!", oneHundredDays, (bool _success, string _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
        });
        // weatherSprite is indexed by climate code minus 1, so it needs an entry for every code
        // from 1 to 8. A code of 0 would index -1 and throw.
        climateSimbol.sprite = weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1]; //se asigna el simbolo del clima a la tienda
        climateSimbol2.sprite = weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1]; //y a la gameScreen
	}//fin StartClimate
	/// <summary>
	/// Rebuilds the three fish lists for ActualClimate. It then either picks and stores new daily
	/// fish, when DailyFishes0 is missing, or redraws the stored picks on the weather banner.
	/// </summary>
	public void DailyFish() { //función que genera los peces del día a partir de lo determinado en Startclimate();
		climateFishes = new List<int> (); //se reinicializan las listas para almacenar en cada una los clases de peces dentro del json
		noClimateFishes = new List<int> ();
		rareFishes = new List<int> ();
		for (int i = 0; i < fishes.Count; i++) { //se recorre la lista de todos los peces (padres e hijos)
			// A non-rare fish of another climate goes to noClimateFishes unless its climate is 7
			// or 8. A rare fish of another climate, or any fish whose rareness is neither 0 nor 1,
			// goes to no list.
			if (fishes [i].climateNumber != EncryptedPlayerPrefs.GetInt ("ActualClimate") && fishes [i].climateNumber != 7 && fishes [i].rareness == 0 && fishes [i].climateNumber != 8) { //si no esta dentro del clima (excepto si es espectral porque no es capturable y el de agua fiesta) ni es raro, se agrega en la lista
				noClimateFishes.Add (fishes [i].fishID);
			} else if (fishes [i].climateNumber == EncryptedPlayerPrefs.GetInt ("ActualClimate") && fishes [i].rareness == 0) { //si esta dentro del clima, pero no es raro, se agrega en otra lista
				climateFishes.Add (fishes [i].fishID);
			} else if (fishes [i].climateNumber == EncryptedPlayerPrefs.GetInt ("ActualClimate") && fishes [i].rareness == 1) { //si esta dentro del clima, pero es raro, se agrega en otra lista
				rareFishes.Add (fishes [i].fishID);
			}
		}
		if(!EncryptedPlayerPrefs.HasKey("DailyFishes0")){ //si no hay peces diarios listos, se generan..
			// Climate 7 shows its one pick in banner slot 3 and hides slots 0 and 4. Slots 1 and 2
			// get fixed art at the end of this method.
			if(EncryptedPlayerPrefs.GetInt("ActualClimate")==7){ //el de la niebla solo necesita un daily fish
				selected = new int[1];
				weatherBanner.transform.GetChild (7).GetChild (0).gameObject.SetActive (false);
				weatherBanner.transform.GetChild (7).GetChild (4).gameObject.SetActive (false);
			}else{
				selected = new int[5];//los demás 5
				weatherBanner.transform.GetChild (7).GetChild (0).gameObject.SetActive (true);
				weatherBanner.transform.GetChild (7).GetChild (4).gameObject.SetActive (true);
			}
			//WEATHER ZONE BANNER DAILY FISHES//
			for (int j = 0; j < selected.Length; j++) {
				// Each pick is removed from climateFishes, so the same fish cannot appear twice in
				// a day. It also means climateFishes leaves out today's picks until the lists are
				// rebuilt. At least selected.Length climate fish must exist, or indexing the
				// emptied list throws.
				selected[j]=climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //se generan de manera aleatoria
				EncryptedPlayerPrefs.SetInt("DailyFishes"+j,selected[j]); //se guardan en el encryptedPlayerprefs
				climateFishes.Remove(selected[j]); //se remueven para que no se repita el mismo pez dos veces al día
			}
			// All five slots are blanked first, so a slot not refilled today shows no sprite left
			// over from an earlier day.
			for (int i = 0; i < 5; i++) { //se borran todos para luego regenerarlos si es que aparecieron
				for (int j = 0; j < weatherBanner.transform.GetChild (7).GetChild (i).GetChild (0).childCount; j++) {
					weatherBanner.transform.GetChild (7).GetChild (i).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().sprite = null; //se borran todos los sprites
				}
			}
			for (int i = 0; i < selected.Length; i++) {
				int banner=0, extraPartsCounter=0;
				for (int j = 0; j < weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).childCount; j++) {
					// Banner children beyond the fish's part count keep the null sprite set above
					// and are renamed extraPartN. Only the first of them is moved to
					// mouthPosition.
					if (j < fishes [selected[i]].partName.Length) { //se revisa la cantidad de "partes" y se comparan con el json, si son mas o menos de lo que hay, se remueven las extra
						if(EncryptedPlayerPrefs.GetInt("ActualClimate")!=7){
							banner = i;
						}else{ //en la niebla el pez va en el hijo 3
							banner = i + 3;
						}
						// The name must be set before the flip checks below, because they test it
						// for Right and Left.
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name = fishes[selected[i]].partName [j]; //se cambia el nombre al hijo de pez
						if (selected [i] == 59 && j == 3) {
							weatherBanner.transform.GetChild (7).GetChild (i).GetChild (0).GetChild (j).localScale = new Vector3 (1.204f, 1.204f, 1); //se le cambia la escala a la parte 3 del pez 59
						}
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).localPosition = fishes [selected[i]].assetsPositions [j]; //se cambia la posición del child de pez
						//weatherzonebanner child[j] Sprite asigned to the same number as the fish for that place
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().sprite = fishes [selected[i]].sprites [j]; //se le adjunta el sprite
						// Children are reused between fish, so flipX is cleared first. Right is
						// tested before Left, and a name containing neither stays unflipped.
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = false; //si algun sprite tenia flipX anteriormente, se vuelve a false y se evalua si la parte es necesario flipearla
						if (fishes [selected[i]].isMirrored && weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name.Contains ("Right")) { //si el pez esta flippeado y tiene las misma parte debido a esto, se flippea esa parte tmabien
							weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = true;
						}else if(!fishes[selected[i]].isMirrored && weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name.Contains ("Right")){ //sino, se deflipea la misma parte del pez
							weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = false;
						} else if (fishes [selected[i]].isMirrored2 && weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name.Contains ("Left")) { //si las partes izquierdas estan espejadas, se flippea la parte izquierda
							weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = true;
						}else if(!fishes[selected[i]].isMirrored2 && weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name.Contains ("Left")){ //sino, se deflipea
							weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = false;
						}
						//order in Layer
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().sortingOrder = fishes [selected[i]].sortLayer [j] + (11); //se le aplica en el sorting layer el numero del json que necesita
					} else { //si la parte es mayor a la cantidad de partes, se cambia de nombre y se posiciona en la boca
						if(extraPartsCounter == 0){
							weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).localPosition = fishes [selected[i]].mouthPosition;
						}
						weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetChild (j).name = "extraPart" + extraPartsCounter;
						extraPartsCounter++;
					}
				}
				char[] charac = EncryptedPlayerPrefs.GetString ("FishNumbers").ToCharArray(); //se compara en el charac del json si ese pez en el lugar especifico del json es 1 o 0..
				// FishNumbers is indexed by fish id, so it must be longer than the largest id
				// picked. This path only turns parts black; CheckCaughtDaily, called after the
				// loop, turns caught fish white.
				if (charac [selected[i]] == '0') { //si es 0, el pez no fue capturado, entonces se le ponen todos sus sprites en negro
					foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
						sprites.color = Color.black;
					}
				}//fin black if sprites not caught
			}//fin weatherzoner dailyFish assets
			// This call must follow the drawing loop. The loop never resets a color to white, so a
			// slot turned black on an earlier day would otherwise stay black.
			CheckCaughtDaily();
		}else {//si ya habia peces del día generados se reutilizan
			if(EncryptedPlayerPrefs.GetInt("ActualClimate")==7){
				selected = new int[1]; //el de la niebla solo necesita un daily fish
				weatherBanner.transform.GetChild (7).GetChild (0).gameObject.SetActive (false);
				weatherBanner.transform.GetChild (7).GetChild (4).gameObject.SetActive (false);
			}else{
				selected = new int[5]; //los demás 5
				weatherBanner.transform.GetChild (7).GetChild (0).gameObject.SetActive (true);
				weatherBanner.transform.GetChild (7).GetChild (4).gameObject.SetActive (true);
			}
			// WEATHER ZONE BANNER DAILY FISHES//
			for (int j = 0; j < selected.Length; j++) {
				// Stored ids come back in slot order, so a reload shows the same fish in the same
				// slots.
				selected [j] = EncryptedPlayerPrefs.GetInt ("DailyFishes" + j); //se reiniciliza la lista de ids con las guardadas en el playerprefs
			}
			//si el clima es 7, selected[0] va en el hijo 3
			int mlg = 0;
			for (int h = 0; h < selected.Length; h++) {
				for (int j = 0; j < fishes [selected[h]].partName.Length; j++) {
					if (EncryptedPlayerPrefs.GetInt ("ActualClimate") != 7) {
						mlg = h;
					} else {
						mlg = h + 3;
					}
					weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer>().sprite = fishes [selected[h]].sprites [j]; //se asigna el sprite de la parte a ese hijo de pez
					weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).localPosition = fishes [selected[h]].assetsPositions [j]; //se re asigna la posición
					weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).name = fishes [selected[h]].partName [j]; //se cambia de nombre a la parte
					if (selected [h] == 59 && j == 3) {
						weatherBanner.transform.GetChild (7).GetChild (h).GetChild (0).GetChild (j).localScale = new Vector3(1.204f, 1.204f, 1); //se le cambia la escala a la parte 3 del pez 59
					}
					weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().sortingOrder = fishes [selected[h]].sortLayer [j] + (11); //se resetea el sorting layer de la parte
					if (fishes [selected[h]].isMirrored && weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).name.Contains ("Right")) { //aplicar los flips que le habian sido asignados
						weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = true;
					}else if(!fishes[selected[h]].isMirrored && weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).name.Contains ("Right")){
						weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = false;
					} else if (fishes [selected[h]].isMirrored2 && weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).name.Contains ("Left")) {
						weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = true;
					}else if(!fishes[selected[h]].isMirrored2 && fishes[selected[h]].partName[j].Contains ("Left")){
						weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetChild (j).GetComponent<SpriteRenderer> ().flipX = false;
					}
				}
				char[] charac = EncryptedPlayerPrefs.GetString ("FishNumbers").ToCharArray();
				if (charac [selected[h]] == '0') { //se comparan con el json
					foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
						sprites.color = Color.black; //volvemos a resetear los peces blackeados
					}
				}else{
					// Colors are set both ways here because this path does not call
					// CheckCaughtDaily.
					foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (mlg).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
						sprites.color = Color.white; //se resetean a blanco en caso de que el pez ya haya sido capturado anteriormente
					}
				}
			}//fin for selected
		}//fin else
		// This runs after both paths, so the climate 7 art in slots 1 and 2 replaces whatever the
		// loops left there. The two slots share the flipper, tail and mouth sprites and differ
		// only in the body, specialFishes[0] against specialFishes[1].
		if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 7){ //arreglar peces especiales al ser mirrored/invisible parts
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (0).name = "Flipper_Left";
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 11 + 3;
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sprite = specialFishes [2];
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (0).localPosition = new Vector3 (-0.14f, -0.48f, 0);

            weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (0).name = "Flipper_Left";
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 11 + 3;
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sprite = specialFishes [2];
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (0).localPosition = new Vector3 (-0.14f, -0.48f, 0);

			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (1).name = "Flipper_Right";
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 11;
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sprite = specialFishes [2];
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (1).localPosition = new Vector3 (-0.502f, -0.407f, 0);

			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (1).name = "Flipper_Right";
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 11;
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sprite = specialFishes [2];
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (1).localPosition = new Vector3 (-0.502f, -0.407f, 0);

			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (2).name = "Tail";
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 11;
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sprite = specialFishes [3];
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (2).localPosition = new Vector3 (0.375f, -0.475f, 0);
			
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (2).name = "Tail";
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 11;
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sprite = specialFishes [3];
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (2).localPosition = new Vector3 (0.375f, -0.475f, 0);

			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (5).name = "Mouth";
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (5).GetComponent<SpriteRenderer> ().sortingOrder = 13;
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (5).GetComponent<SpriteRenderer> ().sprite = specialFishes [4];
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (5).localPosition = new Vector3 (-0.459f, -0.138f, 0);

			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (5).name = "Mouth";
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (5).GetComponent<SpriteRenderer> ().sortingOrder = 13;
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (5).GetComponent<SpriteRenderer> ().sprite = specialFishes [4];
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (5).localPosition = new Vector3 (-0.459f, -0.138f, 0);

			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (6).name = "Body";
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (6).GetComponent<SpriteRenderer> ().sortingOrder = 12;
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (6).GetComponent<SpriteRenderer> ().sprite = specialFishes [0];
			weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetChild (6).localPosition = new Vector3 (-0.009f, 0f, 0);

			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (6).name = "Body";
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (6).GetComponent<SpriteRenderer> ().sortingOrder = 12;
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (6).GetComponent<SpriteRenderer> ().sprite = specialFishes [1];
			weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetChild (6).localPosition = new Vector3 (-0.009f, 0f, 0);

		}//fin niebla espectral
	}//fin weatherzone dailyFish()
	/// <summary>
	/// Only turns caught daily fish white and never turns any black; making them black is left to
	/// DailyFish. The slot index is j, or j + 3 under climate 7.
	/// </summary>
	public void CheckCaughtDaily() { //se revisa si los nuevos peces generados estan dentro de los peces capturados
		if(EncryptedPlayerPrefs.GetInt("ActualClimate")==7){
			selected = new int[1];
		}else{
			selected = new int[5];//los demás 5
		}
		char[] charac = EncryptedPlayerPrefs.GetString ("FishNumbers").ToCharArray(); //se revisan los capturados 1 en el json
		for (int j = 0; j < selected.Length; j++) {
			selected [j] = EncryptedPlayerPrefs.GetInt ("DailyFishes" + j); //se reiniciliza la lista de ids con las guardadas en el playerprefs
		}
		int banner = 0;
		for (int j = 0; j < selected.Length; j++) { //se revisa si se ha capturado algún pez, en caso de que sea, se desblackea
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") != 7) {
				banner = j;
			} else {
				banner = j + 3;
			}
			if(charac [selected[j]] != '0'){ //los comparamos con el json
				foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (banner).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
					sprites.color = Color.white;
				}
			}
		}
		// Slots 1 and 2 hold the fixed climate 7 art and are always shown in full color.
		if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 7){
			foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (1).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
				sprites.color = Color.white;
			}
			foreach(SpriteRenderer sprites in weatherBanner.transform.GetChild (7).GetChild (2).GetChild (0).GetComponentsInChildren<SpriteRenderer>()){
				sprites.color = Color.white;
			}
		}
	}//fin checkcaughtDaily
    /// <summary>
    /// Activates an aquarium child for each captured fish. Regular fish, with ids up to 134, use
    /// child j, their position in the sorted capture list. Ids at or past fishes.Count use child id
    /// minus 15. Ids 135–149, id 157, and ids above 149 but below fishes.Count get no child.
    /// </summary>
    public void FillAquarium() {
		List<int> peces = new List<int> (); //peces para almacenar los id capturados
		char[] charac = EncryptedPlayerPrefs.GetString ("FishNumbers").ToCharArray(); //se revisan los capturados 1 en el json
		int porcentajeCat = 0;
		for (int i = 0; i < charac.Length-1; i++) {
			if (charac [i] != '0') { //si es 1 se agrega en la lista
				if (i <= 134 || i > 149) { //los peces entre 135 y 149 no pueden estar en acuario
					peces.Add (i);
					// porcentajeCat counts captured special fish, the eight ids from fishes.Count
					// to fishes.Count + 7. The layout below leaves them out of the spacing.
					if(i >= fishes.Count && i < fishes.Count+8){ //conteo de peces especiales
						porcentajeCat++;
					}
				}
			}
		}
		for (int j = 0; j < peces.Count; j++) {
			if (peces [j] >= fishes.Count) {//si es un pez con forma especial
				if (peces [j] != 157) { //el pez 157 no aparece en el acuario
					aquariumFishesParent.transform.GetChild (peces [j]-15).gameObject.SetActive (true); //se activan y se les coloca su forma en los casos que esten en el acuario
					aquariumFishesParent.transform.GetChild (peces [j]-15).GetComponent<Animator>().enabled = true;
				}
			} else if (peces [j] <= 134) { //peces comunes del juego
				// The child index is j, the position in peces, not the fish id.
				aquariumFishesParent.transform.GetChild (j).gameObject.SetActive (true); //se activan los hijos del juego
				aquariumFishesParent.transform.GetChild (j).GetComponent<FishBehaviour>().id = peces[j]; //se les actualiza el id, se resetean los sprites para que no ocurran overlappeos y se le asignan los sprites de nuevo al volverlos a activar
				for (int k = 0; k < aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).childCount; k++) {
					// Children are reused, so sprites and scales are cleared before reassigning.
					// This way a fish with fewer parts shows none of the previous fish's extra
					// parts.
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().sprite = null; //se borran los sprites para la posterior re asignación
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild(k).localScale = Vector3.one; //resetea las escalas
				}
				for (int k = 0; k < fishes [peces [j]].partName.Length; k++) {
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().sprite = fishes [peces[j]].sprites [k]; //se asignan los sprites y posiciones de nuevo
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).localPosition = fishes [peces[j]].assetsPositions [k];
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).name = fishes [peces[j]].partName [k];
					if (peces [j] == 59 && k == 3) {
						aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).localScale = new Vector3(1.204f, 1.204f, 1); //se le cambia la escala a la parte 3 del pez 59
					}
					// Each aquarium fish gets its own band of sorting orders starting at 5 + 6j; j
					// = 2 starts at 17. Parts of different fish do not interleave as long as
					// sortLayer stays below 6.
					aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().sortingOrder = fishes [peces[j]].sortLayer [k] + (5 + 6 * j);
					if (fishes [peces[j]].isMirrored && fishes[peces[j]].partName[k].Contains ("Right")) { //se aplican lo flips donde correspondan
						aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().flipX = true;
					}else if(!fishes[peces[j]].isMirrored && fishes[peces[j]].partName[k].Contains ("Right")){
						aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().flipX = false;
					} else if (fishes [peces[j]].isMirrored2 && fishes[peces[j]].partName[k].Contains ("Left")) {
						aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().flipX = true;
					}else if(!fishes[peces[j]].isMirrored2 && fishes[peces[j]].partName[k].Contains ("Left")){
						aquariumFishesParent.transform.GetChild (j).GetChild (0).GetChild (0).GetChild (k).GetComponent<SpriteRenderer> ().flipX = false;
					}
				}
				// inTank marks a child that has already been placed. Later calls keep its position
				// and speed, so refilling does not move fish back to their start.
				if (!aquariumFishesParent.transform.GetChild (j).GetComponent<FishBehaviour> ().inTank) {
					float xpos = 0, ypos = 0;
					// Even j start on the left (negative x) and odd j on the right. j / 2 is
					// already integer division, so Mathf.Floor changes nothing; j = 5 gives 2
					// steps of 1.44.
					if (j % 2 == 0) { //setear posicion de izq y der dependiendo de la cantidad de peces
						// This is integer division: 40 fish with 2 specials gives (40 - 15 - 2) /
						// 2 = 11. Fish with j below 11 spread outward from ±9.83, and later ones
						// come back inward.
						if (j < (peces.Count - 15 - porcentajeCat) / 2) {
							xpos = -9.83f - Mathf.Floor (j / 2) * 1.44f; //izq y der del acuario con cada 2 peces
						} else {
							xpos = -9.83f - ((peces.Count - porcentajeCat) / 2) * 1.44f + Mathf.Floor (j / 2) * 1.44f; //izq y der del acuario con cada 2 peces
						}
					} else {
						if (j < (peces.Count - 15 - porcentajeCat) / 2) {
							xpos = 9.83f + Mathf.Floor (j / 2) * 1.44f;
						} else {
							xpos = 9.83f + ((peces.Count - porcentajeCat) / 2) * 1.44f - Mathf.Floor (j / 2) * 1.44f;
						}
					}
					// Heights are spread over 43.13 units going down from 4.0541. With 20 fish and
					// no specials the step is 2.1565, so j = 4 sits at -4.5719. A regular fish
					// exists on this path, so the divisor is at least 1.
					ypos = 4.0541f - ((float)(43.13/(peces.Count - porcentajeCat))  * (float)j); //posición vertical de los peces en la cantidad de los peces capturados
					aquariumFishesParent.transform.GetChild (j).GetComponent<FishBehaviour> ().speed = UnityEngine.Random.Range (0.5f, 1.2f); //se le asigna la velocidad random a cada pez
					aquariumFishesParent.transform.GetChild (j).GetComponent<FishBehaviour> ().startHeight = ypos; //se le asigna la posición de la altuyra a cada pez
					aquariumFishesParent.transform.GetChild (j).localPosition = new Vector3 (xpos, ypos, 0);
					aquariumFishesParent.transform.GetChild (j).GetComponent<FishBehaviour> ().inTank = true;
				}
				//scaling of fish
				if (j % 2 == 0) { //spin around de pez si esta viendo hacia un lado o hacia otro
					if(charac[peces[j]] == '1'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(-0.5f, 0.5f, 1);
					}else if(charac[peces[j]] == '2'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(-0.65f, 0.65f, 1);
					}else if(charac[peces[j]] == '3'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(-0.8f, 0.8f, 1);
					}
				}else{
					if(charac[peces[j]] == '1'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(0.5f, 0.5f, 1);
					}else if(charac[peces[j]] == '2'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(0.65f, 0.65f, 1);
					}else if(charac[peces[j]] == '3'){
						aquariumFishesParent.transform.GetChild(j).localScale = new Vector3(0.8f, 0.8f, 1);
					}
				}
				aquariumFishesParent.transform.GetChild (j).GetChild (0).GetComponent<Animator>().enabled = true;
			}
		}
	}//fin fillAquarium
	/// <summary>
	/// Decides the catch for one cat slot and stores it under that slot's PossibleCaptureFish and
	/// PossibleLevelFish keys. Negative results are not fish ids: -1 is the junk result named in
	/// the tables, -4 is the treasure marker, and -2 and -3 come only from the climate 7 and 8
	/// tables.
	/// </summary>
	public void CaptureFishLogic(int catSlot){ //lógica de decidir que pez le va a caer al jugador al momento de capturar un pez
		if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 5) {
			possibleFish = 0; //el primer pez del tutorial es el primero del json
			levelFish = 1; //a nivel 1
		} else if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) {
			// -5 stands for "nothing chosen yet"; the branches below overwrite it.
			randomForFish = -5;
			possibleFish = -5;
			iapManager.CheckNoCaughtFish (); //se revisan los peces sin capturar
			// The random tables run when no PowerUp1 charge is left, or when charges remain but no
			// uncaught fish is left. Otherwise one charge is spent to hand out an uncaught fish.
			if (EncryptedPlayerPrefs.GetInt ("PowerUp1") <= 0 || 
				(EncryptedPlayerPrefs.GetInt ("PowerUp1") > 0 && iapManager.noCaughtFishes.Count == 0)) { //si no hay poderes se generan de manera random
				if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 8) { //en caso de agua fiesta
					//waterfest
					climateFishes = new List<int> (); //se reinicia la lista con los peces de waterFest
					for (int i = 0; i < fishes.Count; i++) {
						if (fishes[i].climateNumber == EncryptedPlayerPrefs.GetInt ("ActualClimate")) {
							climateFishes.Add (fishes [i].fishID);
						}
					}
					// In the climate 8 table, a first roll of 1–62 (62%) gives -2 or -3, split
					// 95/5 on a second roll. A roll of 63–99 (37%) gives a climate 8 fish or a
					// rare fish, split 70/30. Only a roll of 100 gives the special fish.
					randomForFish = UnityEngine.Random.Range (1, 101); //random de 1 a 100
					if (randomForFish <= 62) {
						randomForFish = UnityEngine.Random.Range (1, 101); //random de 1 a 100
						if (randomForFish <= 95) {
							possibleFish = -2;
						} else {
							possibleFish = -3;
						}
					} else if (randomForFish > 62 && randomForFish <= 99) {
						randomForFish = UnityEngine.Random.Range (1, 101); //random de 1 a 100
						if (randomForFish <= 70) {
							possibleFish = climateFishes [UnityEngine.Random.Range (0, climateFishes.Count)]; //pez aleatorio de los comunes del clima
						} else {
							possibleFish = rareFishes[UnityEngine.Random.Range(0, rareFishes.Count)]; //pez aleatorio de los raros climas
						}
					} else {
						// Special fish ids lie past the end of fishes, at fishes.Count plus the
						// climate code minus 1. Climate 1 maps to fishes.Count and climate 8 to
						// fishes.Count + 7, so these ids must never be used to index fishes
						// directly.
						possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt ("ActualClimate") - 1); //el pez especial de agua fiesta
					}
				} else if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
					// In the climate 7 table: 1–55 gives -2 (55%), 56–65 gives -3 (10%), 66–90
					// gives the single stored daily pick (25%), 91–99 gives a climateFishes draw
					// (9%), and 100 gives the special fish.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(randomForFish <= 55){
						possibleFish = -2;
					}else if(randomForFish > 55 && randomForFish <= 65){
						possibleFish = -3;
					}else if(randomForFish > 65 && randomForFish <= 90){
						possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes0");
					}else if(randomForFish > 90 && randomForFish <= 99){
						possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //common fish
					}else{
						possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //special night fish
					}
				} else if (EncryptedPlayerPrefs.GetInt ("SelectedBait" + catSlot) == 0 
					&& EncryptedPlayerPrefs.GetInt ("CatSelected" + catSlot) - 2 != EncryptedPlayerPrefs.GetInt ("ActualClimate")) {
					// Rolls are 1–100, so each band's width is its percentage. Results are listed
					// in the order daily pick, climate common, special, rare, other climate.
					// Before 21 rod launches: 48/32/0/13/7. Later without PowerUp6: 41/30/1/12/6,
					// plus 10% -1. With PowerUp6 at 1: 46/35/1/12/6. Before 21 launches, none of
					// the bait tables yields the special fish or -1.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(EncryptedPlayerPrefs.GetInt("RodLaunches") < 21){
						if(randomForFish < 49){ //puede estar dentro del array de peces comunes del dia
							// This draws from slots 0 to 4 of the stored daily picks. Climate 7
							// stores only DailyFishes0, but it is handled above and never reaches
							// these tables.
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 49 && randomForFish < 81){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 81 && randomForFish < 94){
							// Each list drawn from must be non-empty for the current climate.
							// Random.Range(0, 0) returns 0, and indexing an empty list throws
							// ArgumentOutOfRangeException.
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{ //puede aparecer uno de los peces que no esten en este clima
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp6") != 1){
						if(randomForFish < 42){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 42 && randomForFish < 72){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //30
						}else if(randomForFish == 72){ //1
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //special fish 
						}else if(randomForFish >= 73 && randomForFish < 85){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //12
						}else if(randomForFish >= 85 && randomForFish < 91){ //6
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}else{
							possibleFish = -1; //basura
						}
					}else{
						if(randomForFish < 47){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 47 && randomForFish < 82){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish == 82){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //special fish 
						}else if(randomForFish >= 83 && randomForFish < 95){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}
				}else if(EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) == 0 
					&& EncryptedPlayerPrefs.GetInt("CatSelected"+catSlot)-2 == EncryptedPlayerPrefs.GetInt("ActualClimate") || 
					EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) == EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected"+catSlot)-2 != EncryptedPlayerPrefs.GetInt("ActualClimate")){
					// This covers bait 0 with a matching cat, or the climate's bait with a
					// non-matching cat. Before 21 launches: 52/19/0/28/1. Later without PowerUp6:
					// 42/19/3/24/1, plus 11% -1. With PowerUp6: 47/24/3/25/1.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(EncryptedPlayerPrefs.GetInt("RodLaunches") < 21){
						if(randomForFish < 53){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 53 && randomForFish < 72){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 72 && randomForFish < 100){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{ //puede aparecer uno de los peces que no esten en este clima
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp6") != 1){
						if(randomForFish < 43){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 43 && randomForFish < 62){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //19
						}else if(randomForFish >= 62 && randomForFish < 65){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //3 special fish 
						}else if(randomForFish >= 65 && randomForFish < 89){ //24
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else if(randomForFish == 89){ // 1
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}else{
							possibleFish = -1; //basura
						}
					}else{
						if(randomForFish < 48){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 48 && randomForFish < 72){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 72 && randomForFish < 75){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //3 special fish 
						}else if(randomForFish >= 75 && randomForFish < 100){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{ // 1
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}
				}else if(EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) == EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected"+catSlot)-2 == EncryptedPlayerPrefs.GetInt("ActualClimate")){
					// This covers the climate's bait with a matching cat. Before 21 launches:
					// 44/5/0/46/5. Later without PowerUp6: 40/5/5/36/4, plus 10% -1. With
					// PowerUp6: 45/10/5/36/4.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(EncryptedPlayerPrefs.GetInt("RodLaunches") < 21){
						if(randomForFish < 45){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 45 && randomForFish < 50){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //45 a 49
						}else if(randomForFish >= 50 && randomForFish < 96){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //50 a 95 que son los raros
						}else{ //puede aparecer uno de los peces que no esten en este clima
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp6") != 1){
						if(randomForFish < 41){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 41 && randomForFish < 46){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //41 a 45
						}else if(randomForFish >= 46 && randomForFish < 51){ //46 a 50
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //el pez especial 
						}else if(randomForFish >= 51 && randomForFish < 87){ //51 a 86
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else if(randomForFish >= 87 && randomForFish < 91){
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}else{ //las que sobran son basura
							possibleFish = -1;
						}
					}else{
						if(randomForFish < 46){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 46 && randomForFish < 56){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 56 && randomForFish < 61){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //el pez especial 
						}else if(randomForFish >= 61 && randomForFish < 97){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}
				}else if(EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) != 0 
				         && EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) != EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected"+catSlot)-2 != EncryptedPlayerPrefs.GetInt("ActualClimate")){
					// This covers any other bait, including the -1 seeded for no bait, with a
					// non-matching cat. Before 21 launches the split matches the bait 0 table:
					// 48/32/0/13/7. Later without PowerUp6: 34/25/1/10/5, plus 25% -1. With
					// PowerUp6: 47/37/1/10/5.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(EncryptedPlayerPrefs.GetInt("RodLaunches") < 21){
						if(randomForFish < 49){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 49 && randomForFish < 81){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 81 && randomForFish < 94){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)];
						}else{ //puede aparecer uno de los peces que no esten en este clima
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp6") != 1){
						if(randomForFish < 35){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 35 && randomForFish < 60){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //25
						}else if(randomForFish == 60){ // 1
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //special fish 
						}else if(randomForFish >= 61 && randomForFish < 71){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //10
						}else if(randomForFish >= 71 && randomForFish < 76){ //5
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}else{
							possibleFish = -1; //basura
						}
					}else{
						if(randomForFish < 48){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 48 && randomForFish < 85){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish == 85){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //special fish 
						}else if(randomForFish >= 86 && randomForFish < 96){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //10
						}else{
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}
				}else if(EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) != 0 
				         && EncryptedPlayerPrefs.GetInt("SelectedBait"+catSlot) != EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected"+catSlot)-2 == EncryptedPlayerPrefs.GetInt("ActualClimate")){
					// This covers any other bait with a matching cat. Before 21 launches:
					// 52/18/0/29/1. Later without PowerUp6: 35/15/3/21/1, plus 25% -1. With
					// PowerUp6: 48/27/3/21/1.
					randomForFish = UnityEngine.Random.Range(1,101);
					if(EncryptedPlayerPrefs.GetInt("RodLaunches") < 21){
						if(randomForFish < 53){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 53 && randomForFish < 71){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //18
						}else if(randomForFish >= 71 && randomForFish < 100){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //29
						}else{ //puede aparecer uno de los peces que no esten en este clima
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp6") != 1){
						if(randomForFish < 36){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 36 && randomForFish < 51){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)]; //15
						}else if(randomForFish >= 51 && randomForFish < 54){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //3 special fish 
						}else if(randomForFish >= 54 && randomForFish < 75){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //21
						}else if(randomForFish == 75){ //1
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}else{
							possibleFish = -1; //basura
						}
					}else{
						if(randomForFish < 49){ //puede estar dentro del array de peces comunes del dia
							possibleFish = UnityEngine.Random.Range(0,5); //se saca un id aleatorio de los peces dentro del daily fish que hayan sido los cinco
							possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes"+possibleFish); //pez almacenado del daily fish (los 5 comunes)
						}else if(randomForFish >= 49 && randomForFish < 76){
							possibleFish = climateFishes[UnityEngine.Random.Range(0,climateFishes.Count)];
						}else if(randomForFish >= 76 && randomForFish < 79){
							possibleFish = fishes.Count +(EncryptedPlayerPrefs.GetInt("ActualClimate") - 1); //3 special fish 
						}else if(randomForFish >= 79 && randomForFish < 100){
							possibleFish = rareFishes[UnityEngine.Random.Range(0,rareFishes.Count)]; //21
						}else{
							possibleFish = UnityEngine.Random.Range(0,noClimateFishes.Count);
							possibleFish = noClimateFishes[possibleFish]; //id de ese pez aleatorio del array de los peces de otros climas
						}
					}
				}
			} else { //generador secundario			
				iapManager.CheckNoCaughtFish ();
				EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt ("PowerUp1") - 1); //se resta cuando se captura un pez nuevo
				for (int i = 0; i < iapManager.noCaughtFishes.Count; i++) {
					Debug.Log (iapManager.noCaughtFishes [i]);
				}
				// This path is entered only when the list checked above was non-empty. Removing
				// the pick keeps the in-memory list in step with the fish just handed out.
				possibleFish = iapManager.noCaughtFishes[UnityEngine.Random.Range(0,iapManager.noCaughtFishes.Count)]; //se elige un pez random de los no capturados por el jugador
				iapManager.noCaughtFishes.Remove(possibleFish); //se borra de la lista de no capturados
			}
			if (possibleFish != -1 //ninguno de los peces generados puede ser basura
			    || possibleFish != -4){
				int randomLevel = 0; //randomly assign a level to the fish
				// Range(1, 101) gives 1–100: level 1 for 1–50 (50%), level 2 for 51–85 (35%) and
				// level 3 for 86–100 (15%).
				randomLevel = UnityEngine.Random.Range (1, 101);
				if (randomLevel <= 50) {
					levelFish = 1;
				} else if (randomLevel >= 51 && randomLevel <= 85) {
					levelFish = 2;
				} else if (randomLevel > 85) {
					levelFish = 3;
				}
				// Ids at or past fishes.Count are the per-climate special fish, which always come
				// at level 3.
				if (possibleFish >= fishes.Count) {
					levelFish = 3; // los peces especiales siempre son nivel 3
				}
			}
		}
		//special first legendary caught
		if (EncryptedPlayerPrefs.GetInt ("RodLaunches") >= 20 && !EncryptedPlayerPrefs.HasKey("FirstLegendary")) {
			
			EncryptedPlayerPrefs.SetInt ("FirstLegendary", 1);
			possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt ("ActualClimate") - 1); //special fish 
			levelFish = 3;
		}
		// Results are kept per cat slot, so casts from different slots do not overwrite each
		// other. When the tutorial step is neither 5 nor 9, only the first-legendary rule can
		// change the fields, so otherwise the previous possibleFish and levelFish values are
		// stored.
		EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + catSlot, possibleFish); //se guardan los resultados
		EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, levelFish);
	}//fin CaptureFishLogic(int catSlot)
	public void CaptureTreasureLogic(int catSlot){
		// -4 marks this slot's catch as a treasure. Levels written in this method use 0–2, one
		// below the 1–3 scale of CaptureFishLogic.
		EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + catSlot, -4); //se le asigna un "-4" para que sea capturado un tesoro y no un pez
		if (EncryptedPlayerPrefs.GetInt ("MagnetTutorial") <= 2) { //tutorial treasure
			int randomTreasure = UnityEngine.Random.Range (0, 100);
			// During the magnet tutorial any treasure index can come up, owned or not, and the
			// level is fixed at 0.
			randomTreasure = UnityEngine.Random.Range (0, Instance.treasures.Count); //se elige uno de los tesoros
			EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, randomTreasure); //se guarda el tesoro; -1 y -2 son las otras cajas
			EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, 0);
		} else {
			// Range(0, 100) gives 0–99. 0–29 (30%) try a treasure, 30–89 (60%) give box -1 and
			// 90–99 (10%) give box -2. If every treasure is already owned, the overall split
			// becomes 81% box -1 (0.3×0.7 + 0.6) and 19% box -2 (0.3×0.3 + 0.1).
			int randomTreasure = UnityEngine.Random.Range (0, 100);
			if (randomTreasure <= 29) { //30% de tesoro
				randomTreasure = UnityEngine.Random.Range (0, Instance.treasures.Count); //se elige uno de los tesoros posibles
				string treasureJson = EncryptedPlayerPrefs.GetString ("Treasures"); //tesoros conseguidos anteriormente
				// Treasures holds one digit per treasure index, and any non-zero digit means
				// already owned, so an owned pick turns into a box instead of repeating. The
				// string must be longer than the largest index in treasures.
				if (char.GetNumericValue (treasureJson [randomTreasure]) != 0) { //si ya se habia conseguido, se repite
					randomTreasure = UnityEngine.Random.Range (0, 100); //se genera otro valor para elegir la caja
					if (randomTreasure <= 69) {//70% de probabilidad
						if (possibleFish != -1 //si hay peces que capturar
							|| possibleFish != -4) {
							int randomLevel = 0; //randomly assign a level to the fish
							randomLevel = UnityEngine.Random.Range (1, 101);
							if (randomLevel <= 50) {
								levelFish = 0;
							} else if (randomLevel >= 51 && randomLevel <= 85) {
								levelFish = 1;
							} else if (randomLevel > 85) {
								levelFish = 2;
							}
						}
						EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, levelFish);
						EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, -1);
					} else { //30%
						if (possibleFish != -1 //si hay peces que capturar
						    || possibleFish != -4) {
							int randomLevel = 0; //randomly assign a level to the fish
							randomLevel = UnityEngine.Random.Range (1, 101);
							if (randomLevel <= 50) {
								levelFish = 0;
							} else if (randomLevel >= 51 && randomLevel <= 85) {
								levelFish = 1;
							} else if (randomLevel > 85) {
								levelFish = 2;
							}
						}
						EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, levelFish);
						EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, -2);
					}
				} else {
					// On this path PossibleLevelFish is not written, so the slot keeps its earlier
					// value.
					EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, randomTreasure); //se guarda el treasure posible en el catSlot ("currentCat")
				}
			} else if (randomTreasure > 29 && randomTreasure <= 89) { //60% de roto
				if (possibleFish != -1 //si hay peces que capturar
				    || possibleFish != -4) {
					int randomLevel = 0; //randomly assign a level to the fish
					randomLevel = UnityEngine.Random.Range (1, 101);
					if (randomLevel <= 50) {
						levelFish = 0;
					} else if (randomLevel >= 51 && randomLevel <= 85) {
						levelFish = 1;
					} else if (randomLevel > 85) {
						levelFish = 2;
					}
				}
				EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, levelFish);
				EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, -1);
			} else { //10% caja perfecta
				if (possibleFish != -1 //si hay peces que capturar
				    || possibleFish != -4) {
					int randomLevel = 0; //randomly assign a level to the fish
					randomLevel = UnityEngine.Random.Range (1, 101);
					if (randomLevel <= 50) {
						levelFish = 0;
					} else if (randomLevel >= 51 && randomLevel <= 85) {
						levelFish = 1;
					} else if (randomLevel > 85) {
						levelFish = 2;
					}
				}
				EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + catSlot, levelFish);
				EncryptedPlayerPrefs.SetInt ("PossibleTreasure" + catSlot, -2);
			}
		}
	}//fin treasureLogic();
}//FIN GAMELOGIC
