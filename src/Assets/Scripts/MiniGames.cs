/*
 * Opens the mini game banner when this object is tapped: the press shrinks it to 90%, and the
 * release restores the scale saved in Start and runs ActivateBanner. Start writes 0 to MaxScore1
 * and MaxScore2 in EncryptedPlayerPrefs when they are missing, so the later reads find a stored
 * value. The coroutine disables the colliders behind the banner and shows the medal sprites and
 * best score for each game. It then turns off aquarium scrolling and the touch effect, fades in
 * and grows the banner, and enables the banner's three colliders 0.3 seconds later. PlayMiniGames
 * and HomeMiniGameAquarium turn these pieces back on as a game starts and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;




/// <summary>
/// 
/// Mini Games
/// 
/// This class is used to animate the mini game banner
/// 
/// </summary>

[System.Serializable]
public class MiniGames : MonoBehaviour
{
    private Vector3 originalSize;

    // BACKGROUNDS PARENT
    public GameObject backgrounds;
    public GameObject aquariumFishesParent;
        
    
    // MINI GAMES BANNER
    public GameObject miniGamesBanner;


    // MEDALS
    public GameObject medals;
    /// <summary>
    /// Same six-child layout as medals, driven by MaxScore2 with its own thresholds.
    /// </summary>
    public GameObject medals2;
    
           
    // AQUARIUM SCROLL
    public AquariumScroll aquariumScroll;
    
 
    // TOUCH EFFECT
    public ParticlesAquarium touchAnimation;
    
    
    // SCORE
    public EasyFontTextMesh scoreText;
    public EasyFontTextMesh scoreText2;


    // FADE BLACK
    public Animator fadeMiniGames;
 
    
    /// <summary>
    /// Keys are seeded only when absent, so existing best scores are never reset to 0.
    /// </summary>
    private void Start()
    {
        // START PLAYER PREFS
        if (!EncryptedPlayerPrefs.HasKey("MaxScore1"))
        {
            EncryptedPlayerPrefs.SetInt("MaxScore1", 0);
        }
        
        if (!EncryptedPlayerPrefs.HasKey("MaxScore2"))
        {
            EncryptedPlayerPrefs.SetInt("MaxScore2", 0);
        }
        
        
        originalSize = transform.localScale;
    }
    
    
    private IEnumerator ActivateBanner()
    {                
        // DEACTIVATE BACKGROUND MINI GAME COLLIDERS
        foreach (Collider2D component in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            // GetComponentsInChildren on the parent also returns this object's own collider, so
            // the menu button itself cannot be tapped again while the banner is up.
            component.enabled = false;
        }
        
        
        // DEACTIVATE AQUARIUM COLLIDERS
        if (!TanksButton.isTank)
        {            
            // In the default aquarium the fish colliders are disabled. With a tank selected, the
            // colliders under child 1 of the tank at sibling 2 + currentTank are disabled instead;
            // PlayMiniGames re-enables that same set.
            foreach (Collider2D component in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>())
            {
                component.enabled = false;
            }
        }
        else
        {
            foreach (Collider2D component in backgrounds.transform.GetChild(2 + TanksButton.currentTank).GetChild(1).GetComponentsInChildren<Collider2D>())
            {
                component.enabled = false;
            }
        }
        
        
        // ACTIVATE MEDALS
        if (EncryptedPlayerPrefs.GetInt("MaxScore1") < 145)
        {
            // Children 0–2 and 3–5 are toggled as opposite sets: child i is shown exactly when
            // child i + 3 is hidden. Each earned medal shows one more of 0–2, and below 145 none
            // is earned.
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore1") >= 145 && EncryptedPlayerPrefs.GetInt("MaxScore1") < 245)
        {
            // Example: a MaxScore1 of 200 satisfies 145 ≤ 200 < 245 and lands here, showing
            // children 0, 4 and 5.
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore1") >= 245 && EncryptedPlayerPrefs.GetInt("MaxScore1") < 300)
        {
            // Scores from 245 to 299 show two of the first three children.
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            // Any value from 300 up reaches this branch and shows all of children 0–2. Negative
            // values fall into the first branch instead.
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
        }
        
        // The second game uses thresholds 150, 250 and 350 with the same child pattern. For
        // example, 349 shows children 0, 1 and 5, and 350 shows 0, 1 and 2.
        if (EncryptedPlayerPrefs.GetInt("MaxScore2") < 150)
        {
            medals2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore2") >= 150 && EncryptedPlayerPrefs.GetInt("MaxScore2") < 250)
        {
            medals2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore2") >= 250 && EncryptedPlayerPrefs.GetInt("MaxScore2") < 350)
        {
            medals2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            medals2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            medals2.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals2.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
        }
        
        
        // ACTIVATE SCORE
        scoreText.Text = EncryptedPlayerPrefs.GetInt("MaxScore1").ToString();
        // Both scores are read from storage each time the banner opens, so any stored change
        // appears on the next open.
        scoreText2.Text = EncryptedPlayerPrefs.GetInt("MaxScore2").ToString();
        

        // DEACTIVATE AQUARIUM SCROLL
        aquariumScroll.enabled = false;
        
        
        // DEACTIVATE AQUARIUM ANIMATION
        touchAnimation.enabled = false;

        
        // ACTIVATE PARENT
        miniGamesBanner.transform.parent.gameObject.SetActive(true);
        
                
        // FADE IN BLACK
        fadeMiniGames.SetBool("Fade", true);


        // SOUND        
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        
        // ANIMATE BANNER
        miniGamesBanner.GetComponent<Animator>().SetBool("Grow", true);

        
        // The banner colliders are enabled only after 0.3 seconds, so taps during the grow
        // animation hit nothing.
        yield return new WaitForSeconds(0.3f);


        // ACTIVATE COMPONENTS
        miniGamesBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        // Child 0 has a CircleCollider2D and children 1 and 2 have BoxCollider2Ds. PlayMiniGames
        // disables its own BoxCollider2D and its siblings 0 and 2 with the same collider types.
        miniGamesBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        miniGamesBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
    }
    
    
    private void OnMouseDown()
    {       
        // A 90% press shrink; the release assigns originalSize back rather than scaling up.
        transform.localScale *= 0.9f;
    }


    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateBanner());
    }
}
