/*
 * Shares a screenshot when tapped: the release restores the scale saved in Start, plays a sound
 * and starts TakePhoto. TakePhoto waits for the end of the frame and reads the whole screen into
 * an RGB24 texture. It then passes that texture and a localized text to the NativePlugins share
 * sheet, whose result is only written to the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;




/// <summary>
/// 
/// Share Mini Game Screenshots
/// 
/// This class takes a photo of the screen and creates sprite
/// this way you can share to facebook or twitter
/// 
/// </summary>

[System.Serializable]
public class ShareMiniGames : MonoBehaviour
{
    private Vector3 originalSize;

    private Texture2D screenShot;
    private Rect rect;
    SpriteRenderer sprite;
    
    private Texture2D textureBytes;
    
    
    private void Start()
    {
        originalSize = transform.localScale;
    }


    void SaveImageToGalleryFinished(bool _saved)
    {
        // Shows a one-button alert whose title, body and button text come from LocalizationText.
        ShowAlertDialogWithSingleButton();
    }

        
    private void ShowAlertDialogWithSingleButton()
    {
        UI.AlertDialogCompletion air = (_buttonPressed) =>
        {

        };

        NPBinding.UI.ShowAlertDialogWithSingleButton(LocalizationText.GetText("ImageTitle"),
                                                     LocalizationText.GetText("ImageBody"),
                                                     LocalizationText.GetText("Ok"), air);
    }


    /// <summary>
    /// Callback for the share view; the result is only logged.
    /// </summary>
    private void ShowShare(eShareResult _eResult)
    {
        Debug.Log(_eResult);
    }

    
    private IEnumerator TakePhoto()
    {
        // ReadPixels needs the finished frame, so the capture waits until rendering for this frame
        // is done.
        yield return new WaitForEndOfFrame();
        
        // The rect spans the whole screen from the origin. For example, a 1920x1080 screen gives a
        // 1920x1080 texture with three bytes per pixel and no mipmaps.
        rect = new Rect(0, 0, Screen.width, Screen.height);
        screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        if(screenShot != null)
        {
            screenShot.ReadPixels(rect, 0, 0);
            // Apply uploads the pixels just read to the GPU copy of the texture before it is
            // handed on.
            screenShot.Apply();

            
            // TAKE SCREENSHOT AS TEXTURE         
            textureBytes = screenShot;


            // SHARING PICTURE
            ShareSheet shareSheet = new ShareSheet();

            // The same texture object is attached; no copy is made here.
            shareSheet.AttachImage(textureBytes);


            // ADDITIONAL PROPERTIES
            shareSheet.Text = LocalizationText.GetText("ShareFish");


            // SHOW SHARING OPTIONS
            NPBinding.Sharing.ShowView(shareSheet, ShowShare);
        }
    }


    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        
        transform.localScale *= 0.8f;
    }


    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        StartCoroutine(TakePhoto());
    }
}
