/*
 * Returns from a running mini game to the aquarium when this object is tapped: the press shrinks
 * it to 80% and pauses its Animator, and the release restores the scale saved in Start and starts
 * GotoMainMenu. The coroutine first blocks input and stops particle emission for the game that
 * miniGame selects, then fades to black. After 0.5 seconds it stops that game's invokes and
 * coroutines, hides its pieces and re-enables the aquarium objects. After another 0.2 seconds it
 * restores the colliders, restarts the menu music only if the matching PlayMiniGames button had
 * paused it, and hides its own parent and the game's logic object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;




/// <summary>
/// 
/// Home Mini Game Aquarium
/// 
/// This class is used to enable compornents when leaving mini games
/// 
/// </summary>

[System.Serializable]
public class HomeMiniGameAquarium : MonoBehaviour
{
    /// <summary>
    /// Scale saved once in Start; OnMouseUp assigns it back instead of dividing by 0.8, so repeated
    /// presses cannot make the size drift.
    /// </summary>
    private Vector3 originalSize;


    // MINI GAME (1 OR 2)
    public int miniGame;

    // AQUARIUM PARENT
    public GameObject bgAquarium;
    public GameObject aquariumFishesParent;

    public GameObject mountainsMiniGames;
        
    
    // FISH BALLOON GAME PARENT
    public GameObject fishBalloonsParent;
       
  
    // PIRANHAS GAME PARENT
    public GameObject piranhasGameParent;
    
    
    // BALLOON GAME OBJECTS
    public GameObject fish;
    
    
    // AQUARIUM OBJECTS
    public GameObject aquarium;
    public GameObject endComponents;
    
    
    // PLAY MINIGAME BUTTONS
    public PlayMiniGames miniGamesButton;
    public PlayMiniGames miniGamesButton2;
    
    
    // GAME LOGIC (BALLOONS / PIRANHAS)
    public AquariumGameLogic gameLogic1;
    /// <summary>
    /// Used for every miniGame value other than 1, so any value except 1 takes the second game's
    /// path throughout GotoMainMenu.
    /// </summary>
    public AquariumGameLogic2 gameLogic2;
    
    
    // TOUCH EFFECT
    public ParticlesAquarium touchAnimation;
    
        
    // FADE BLACK
    public Animator fadeBlack;


    // COMPONENTS TO ACTIVATE
    public GameObject[] activateComponents;
    
    
    private void Start()
    {
        originalSize = transform.localScale;
    }
    
    
    /// <summary>
    /// This object's own CircleCollider2D is disabled first, so further taps cannot start an
    /// overlapping run while the fades play.
    /// </summary>
    public IEnumerator GotoMainMenu()
    {        
        // SOUND        
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
        
      
        // DEACTIVATE COMPONENTS        
        GetComponent<CircleCollider2D>().enabled = false;
      
        // DEACTIVATE PARTICLES
        if (miniGame == 1)
        {
            // The emission module is a handle onto the particle system, so setting rateOverTime on
            // this local copy still changes the live system.
            var gameEmission = gameLogic1.GetComponent<ParticleSystem>().emission;
            
            // The end-screen colliders are switched off only when that screen is showing.
            if (endComponents.gameObject.activeSelf)
            {
                foreach (Collider2D component in endComponents.transform.GetComponentsInChildren<Collider2D>())
                {
                    component.enabled = false;
                }
            }
            
            for (int i = 0; i < piranhasGameParent.transform.childCount; i++)
            {
                // Each piranha child needs a CircleCollider2D here; a child without one gives null
                // and this line throws.
                piranhasGameParent.transform.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
            }
            
            // A zero rate stops new particles; particles already alive finish their lifetime.
            gameEmission.rateOverTime = 0f;
        }
        else
        {
            var gameEmission = gameLogic2.GetComponent<ParticleSystem>().emission;           
            
            for (int i = 0; i < fishBalloonsParent.transform.childCount; i++)
            {
                // Each balloon's collider sits two levels down, on the first child of the
                // balloon's first child.
                fishBalloonsParent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
            }
            gameEmission.rateOverTime = 0f;
        }
        
        // FADE IN BLACK
        fadeBlack.SetBool("Fade", true);
        
        // Half a second lets the fade cover the screen before objects are swapped underneath it.
        yield return new WaitForSeconds(0.5f);
        
        // ACTIVATE COMPONENTS
        for (int i = 0; i < activateComponents.Length; i++)
        {
            activateComponents[i].SetActive(true);
        }

            
        // STOP INVOKES  
        if (miniGame == 1)
        {
            // Cancels the pending Invokes and stops the coroutines on the logic component, so none
            // of them fire while the game is hidden.
            gameLogic1.CancelInvoke();
            gameLogic1.StopAllCoroutines();
        
            for (int i = 0; i < piranhasGameParent.transform.childCount; i++)
            {
                // Each piranha's own invokes are cancelled before its object is deactivated.
                piranhasGameParent.transform.GetChild(i).GetComponent<FishGameAquarium>().CancelInvoke();
                piranhasGameParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            gameLogic2.CancelInvoke();
            gameLogic2.StopAllCoroutines();

            fish.gameObject.SetActive(false);
        
            for (int i = 0; i < fishBalloonsParent.transform.childCount; i++)
            {
                fishBalloonsParent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<BalloonGameAquarium>().CancelInvoke();
                fishBalloonsParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Turns the touch effect back on; MiniGames turned it off when the banner opened.
        touchAnimation.enabled = true;
        
        // ACTIVATE BACKGROUND
        bgAquarium.transform.GetChild(8).gameObject.SetActive(true);
        
       
        // DEACTIVATE MOUNTAINS
        mountainsMiniGames.SetActive(false);

        
        yield return new WaitForSeconds(0.2f);

        
        // ACTIVATE ALL AQUARIUM COLLIDERS    
        foreach (Collider2D component in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>())
        {
            component.enabled = true;
        }    
        
                                     
        // PLAY MENU MUSIC              
        if (miniGame == 1)
        {
            // audioplaying is true only if PlayMiniGames stopped music that was playing, so music
            // that was already silent stays silent. Clearing the flag keeps a later return from
            // restarting it again.
            if (miniGamesButton.audioplaying)
            {
                miniGamesButton.audioplaying = false;
                // The sixth AudioSource on the main camera, the same index PlayMiniGames stopped;
                // a camera with fewer than six sources throws here.
                Camera.main.GetComponents<AudioSource>()[5].Play();
            }
        }
        else
        {
            if (miniGamesButton2.audioplaying)
            {
                miniGamesButton2.audioplaying = false;
                Camera.main.GetComponents<AudioSource>()[5].Play();
            }
        }


        // DEACTIVATE END
        endComponents.gameObject.SetActive(false);
        
        
        // ACTIVATE AQUARIUM COMPONENTS
        bgAquarium.transform.GetChild(5).gameObject.SetActive(true);
        
           
        // FADE OUT BLACK
        fadeBlack.SetBool("Fade", false);
        
        // REACTIVATE AQUARIUM        
        aquarium.gameObject.SetActive(true);


        // CHECK TANKS BUTTON
        if (TanksButton.isTank == true)
        {
            // With a tank selected, the default background is hidden and the sibling at 2 +
            // currentTank is shown instead, the same index PlayMiniGames hid; for example,
            // currentTank 1 shows sibling 3.
            bgAquarium.gameObject.SetActive(false);
            bgAquarium.transform.parent.GetChild(2 + TanksButton.currentTank).gameObject.SetActive(true);
        }
        else
        {
            // Scrolling comes back only in the non-tank case; MiniGames turned it off when the
            // banner opened.
            aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;
        }


        // ENABLE AQUARIUM COLLIDER
        foreach (Collider2D component in aquarium.transform.GetComponentsInChildren<Collider2D>())
        {
            component.enabled = true;
        }    


        // DEACTIVATE BACKGROUND
        transform.parent.gameObject.SetActive(false);
    

        // DEACTIVATE MINI GAME   
        if (miniGame == 1)
        {
            gameLogic1.gameObject.SetActive(false);
        }
        else
        {
            gameLogic2.gameObject.SetActive(false);
        }
    }
        
   
    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        
        // The shrink is relative to the current scale, and the release restores originalSize.
        transform.localScale *= 0.8f;
    }


    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        
        StartCoroutine(GotoMainMenu());
    }
}
