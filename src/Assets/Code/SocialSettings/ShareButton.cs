using UnityEngine;
using VoxelBusters.NativePlugins;
using static VoxelBusters.NativePlugins.UI;
using UnityEngine.UI;

/// <summary>
/// Opens the platform share sheet through the VoxelBusters native plugin, with the textureBytes
/// image and the localized "ShareFish" text attached. The share result is only logged. A separate
/// save-to-gallery completion handler shows a one-button alert with localized title, body and "Ok"
/// texts, regardless of the saved flag.
/// </summary>
public class ShareButton : MonoBehaviour
{
    private Vector3 originalSize;
    public Texture2D textureBytes;

    private void Start()
    {
        originalSize = transform.localScale;
    }

    private void SaveImageToGalleryFinished(bool _saved)
    {
        ShowAlertDialogWithSingleButton();
    }

    private static AlertDialogCompletion afm = default(AlertDialogCompletion);

    private void ShowAlertDialogWithSingleButton()
    {
        // The button-press callback is empty, so the dialog only informs the player.
        NPBinding.UI.ShowAlertDialogWithSingleButton(LocalizationText.GetText("ImageTitle"), LocalizationText.GetText("ImageBody"),
            LocalizationText.GetText("Ok"), _buttonPressed =>
            { });
    }

    private void ShowShare(eShareResult _eResult)
    {
        Debug.Log(_eResult);

    }

    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= .8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        // A new ShareSheet is built on every release, so each share uses the current localized
        // text.
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.AttachImage(textureBytes);
        _shareSheet.Text = LocalizationText.GetText("ShareFish");

        NPBinding.Sharing.ShowView(_shareSheet, ShowShare);

    }
}
