/*
 * Restarts the current mini game when tapped: the release sets a scale chosen from the screen
 * aspect and runs RetryGame. The coroutine disables every collider under this button's parent,
 * fades to black and clears AquariumGameLogic2.fishSelected. After 0.5 seconds it clears the
 * siblings' Fade flags and stops the game's particle emission. It then turns the game object off
 * and on again, reactivates its child 1 and hides this button's parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;




/// <summary>
/// 
/// Retry Mini Games
/// 
/// This class is used to retry a mini game
/// 
/// </summary>

[System.Serializable]
public class RetryMiniGames : MonoBehaviour
{
    // FADE BLACK
    public Animator fadeBlack;
    
    
    private IEnumerator RetryGame()
    {        
        // SOUND        
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        
        
        // DEACTIVATE ALL COLLIDERS        
        foreach (Collider2D component in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            component.enabled = false;
        }               
        

        // FADE IN BLACK
        fadeBlack.SetBool("Fade", true);

        // Static field, so this reset is seen by whatever reads AquariumGameLogic2.fishSelected,
        // and it happens before the wait.
        AquariumGameLogic2.fishSelected = -1;        

        yield return new WaitForSeconds(0.5f);
        

        // DEACTIVATE COMPONENTS
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // Every sibling, this button included, must have an Animator, or this loop throws.
            transform.parent.GetChild(i).GetComponent<Animator>().SetBool("Fade", false);
        }   


        // DEACTIVATE PARTICLES
        var pEmission = transform.parent.parent.GetComponent<ParticleSystem>().emission;
        pEmission.rateOverTime = 0f;
        
        
        // FADE OUT BLACK
        fadeBlack.SetBool("Fade", false);        
        

        // DEACTIVATE MINI GAME
        transform.parent.parent.gameObject.SetActive(false);
        // Turning the game object off and straight back on runs its components' OnDisable and
        // OnEnable callbacks within the same frame.
        transform.parent.parent.gameObject.SetActive(true);
        transform.parent.parent.GetChild(1).gameObject.SetActive(true);
        // Hiding this button's parent also deactivates this object, so it comes last, after every
        // other step has run.
        transform.parent.gameObject.SetActive(false);
    }
    
    
    /// <summary>
    /// Aspects from 1.4 to 1.43 are checked first. Otherwise, a device model containing the checked
    /// name or an aspect at or below 1.34 gives the middle size; for example, aspect 1.33 gives
    /// 0.64. Any other aspect, such as 1.78, gives 0.8.
    /// </summary>
    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;

        // iPhone X
        if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            transform.localScale = new Vector3(0.68f, 0.68f, 1f);
        }
        // iPads
        else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            transform.localScale = new Vector3(0.64f, 0.64f, 1f);
        }
        // iPhone normal
        else
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
    }


    private void OnMouseUp()
    {
        // iPhone X
        if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        // iPads
        else if(SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        // iPhone normal
        else
        {
            // Each pressed scale is 80% of the matching released scale: 0.68 of 0.85, 0.64 of 0.8
            // and 0.8 of 1.
            transform.localScale = Vector3.one;
        }

        GetComponent<Animator>().enabled = true;
        
        StartCoroutine(RetryGame());
    }
}
