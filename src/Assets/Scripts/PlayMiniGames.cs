/*
 * Starts a mini game from the banner when tapped: the press shrinks this object to 80%, and the
 * release restores its scale and runs ActivateMiniGame. The coroutine blocks further banner taps,
 * fades to black, and stops the menu music, recording in audioplaying whether it was playing.
 * After 0.5 seconds it resets the background, shows the mountains and the game parent chosen by
 * miniGame, and hides the aquarium and the banner. HomeMiniGameAquarium reads audioplaying on
 * return to decide whether to restart the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;




/// <summary>
/// 
/// Play Mini Games
/// 
/// This class reproduce the mini games, sets all necesary parameters and start the level game logic
/// 
/// </summary>

[System.Serializable]
public class PlayMiniGames : MonoBehaviour
{
    private Vector3 originalSize;
    
    /// <summary>
    /// True only when this button stopped playing menu music; OnEnable clears it each time the
    /// object is activated.
    /// </summary>
    public bool audioplaying;

    // CREATE MINI GAME
    public int miniGame;

    // AQUARIUM PARENT
    public GameObject aquarium;
    public GameObject bgAquarium;
    public GameObject mountainsMiniGames;
    public GameObject aquariumFishesParent;
    
    
    // MINI GAMES PARENT
    public GameObject miniGame1Aquarium;
    public GameObject miniGame2Aquarium;
    
    
    // AQUARIUM SCROLL
    public AquariumScroll aquariumScroll;
    
    
    // FADE BLACKS
    public Animator fadeBlack;
    public Animator fadeMiniGames;
    

    // COMPONENTS TO DEACTIVATE
    public GameObject[] deactivateComponents;
    

    void OnEnable()
    {
        audioplaying = false;
    }
    
    
    private void Start()
    {
        originalSize = transform.localScale;
    }
    
    
    private IEnumerator ActivateMiniGame()
    {
        // SOUND        
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.5f);
        
        
        // DEACTIVATE COLLIDERS        
        GetComponent<BoxCollider2D>().enabled = false;
        // Siblings 0 and 2 of this button lose their colliders too, so no other banner button
        // fires during the transition.
        transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
        transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;

        
        // FADE IN BLACK
        fadeBlack.SetBool("Fade", true);


        // PAUSE MENU MUSIC        
        if (Camera.main.GetComponents<AudioSource>()[5].isPlaying)
        {
            // The flag is set before stopping, so the return path knows the music was playing.
            audioplaying = true;            
            Camera.main.GetComponents<AudioSource>()[5].Stop();
        }
                
        yield return new WaitForSeconds(0.5f);

        
        // SHOW TANKS
        if (TanksButton.isTank == true)
        {
            // The tank shown at sibling 2 + currentTank is hidden and its fish colliders, which
            // MiniGames disabled, are turned back on before the default background is shown for
            // the game.
            bgAquarium.transform.parent.GetChild(2 + TanksButton.currentTank).gameObject.SetActive(false);

            foreach (Collider2D component in bgAquarium.transform.parent.GetChild(2 + TanksButton.currentTank).GetChild(1).GetComponentsInChildren<Collider2D>())
            {
                component.enabled = true;
            }
            bgAquarium.SetActive(true);
        }
        
        
        // DEACTIVATE AQUARIUM COMPONENTS
        for (int i = 0; i < deactivateComponents.Length; i++)
        {
            deactivateComponents[i].SetActive(false);
        }  


        // START BACKGROUND POSITION
        aquariumScroll.fPosy = 0.0f;
       
                
        // ACTIVATE MOUNTAINS
        mountainsMiniGames.gameObject.SetActive(true);
        // The background is put back at its local origin and the scroll offset fPosy is zeroed, so
        // each game starts from an unscrolled background.
        bgAquarium.transform.localPosition = new Vector3(0, 0, 0);
               
  
        // FADE OUT BLACK
        fadeMiniGames.SetBool("Fade", false);


        // SHRINK PARENT
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
      
        
        // FADE OUT BLACK
        fadeBlack.SetBool("Fade", false);
        
        
        // DEACTIVATE AQUARIUM FISHES        
        aquariumFishesParent.gameObject.SetActive(false);


        // ACTIVATE MINI GAME
        if (miniGame == 1)
        {
            miniGame1Aquarium.gameObject.SetActive(true);
            // Child 1 of the game parent is switched on explicitly; RetryMiniGames also
            // reactivates child 1 when it restarts a game.
            miniGame1Aquarium.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {            
            miniGame2Aquarium.gameObject.SetActive(true);
            // The second game hides background child 8 while it runs; HomeMiniGameAquarium shows
            // it again on return.
            bgAquarium.transform.GetChild(8).gameObject.SetActive(false);
            miniGame2Aquarium.transform.GetChild(1).gameObject.SetActive(true);
        }
    

        // DEACTIVATE AQUARIUM
        aquarium.gameObject.SetActive(false);


        // DEACTIVATE BANNER
        transform.parent.parent.gameObject.SetActive(false);
    }
  
    
    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }


    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateMiniGame());
    }
}
