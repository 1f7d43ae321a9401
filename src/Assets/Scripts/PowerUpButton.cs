/*
 * Shows and sells one in-app power-up. CheckPowerUp reads the stored PowerUp count and either
 * shows the store's localized price with the button enabled, or a "Bought" label with the button
 * disabled. A release on the button counts as a tap only if its x moved less than 0.09 since
 * TouchStart; a tap then buys the consumable through IAPManager on Android or iPhone.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PowerUpButton : MonoBehaviour {

	Vector3 originalSize;

	float posx;
    float iTime;
    float iPosTouch;

    public int powerupNumber;
    public CancelPowerUps cancelPowerups;

    void Awake() {

        // Init runs before the HasKey and SetInt calls below use the prefs.
        EncryptedPlayerPrefs.Init();

        originalSize = transform.localScale;

        // A missing key is seeded with 0, which CheckPowerUp treats as not yet bought.
        if (!EncryptedPlayerPrefs.HasKey("PowerUp" + powerupNumber)) {
            EncryptedPlayerPrefs.SetInt("PowerUp" + powerupNumber, 0);
        }
	}

    void OnEnable () {
        if (transform.parent.name.Contains("Scroll")) {
            CheckPowerUp();
        }
        // Only the first three siblings start out tappable. TouchDown later switches colliders on
        // and off by world x.
        if (gameObject.transform.GetSiblingIndex() <= 2) {
            GetComponent<BoxCollider2D>().enabled = true;
        } else {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        EasyTouch.On_TouchStart += TouchStart;
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
    }

    public void CheckPowerUp() {

        // A count of 0 or less means not owned, so the button stays active and shows a price.
        if (EncryptedPlayerPrefs.GetInt("PowerUp" + powerupNumber) <= 0) {
            GetComponent<BoxCollider2D>().enabled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0, 170f / 255f, 203f / 255f);
            // The store's price is shown only when the store controller exists and the game is not
            // running in the macOS editor; otherwise "-" is shown.
            if (IAPManager.m_StoreController != null && Application.platform != RuntimePlatform.OSXEditor) {
                transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup" + powerupNumber + "_id").metadata.localizedPriceString;
            } else {
                transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "-";
            }
        } else {
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(253f / 255f, 151f / 255f, 53f / 255f);
            transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Bought");
        }

    }

	void TouchStart(Gesture gesture) {
        if (gesture.pickObject == gameObject) {
            iTime = Time.time;
            transform.localScale *= 0.9f;
            // TouchDown also uses depth 10, so iPosTouch and posx are comparable x values.
            iPosTouch = gesture.GetTouchToWordlPoint(10).x;

        }
    }

    void TouchDown(Gesture gesture) {

        if (gesture.pickObject == gameObject) {
            posx = gesture.GetTouchToWordlPoint(10).x;
        }
        // This runs for every touch, not only touches on this button. While a drag is under way,
        // each button enables its collider only when its world x lies within -5.25 to 5.25.
        if (gameObject.transform.position.x >= -5.25f && gameObject.transform.position.x <= 5.25f) {
            GetComponent<BoxCollider2D>().enabled = true;
        } else {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void TouchUp(Gesture gesture) {
        if (gesture.pickObject == gameObject) {
            transform.localScale = originalSize;

            // Example: a start x of 1.00 and a last x of 1.05 differ by 0.05, so the purchase goes
            // ahead; a last x of 1.20 counts as a drag and nothing is bought.
            if (Mathf.Abs(iPosTouch - posx) < 0.09f) {
                if (transform.parent.name.Contains("Banner")) {
                    if (Application.isMobilePlatform) {
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                            IAPManager.Instance.BuyConsumable("powerup" + powerupNumber + "_id");
                        }
                    }
                } else {
                    // The loop matches only when powerupNumber is 1 to 6 and not yet owned; any
                    // other number never buys here.
                    for (int i = 1; i < 7; i++) {
                        if (powerupNumber == i && EncryptedPlayerPrefs.GetInt("PowerUp" + powerupNumber) <= 0) {
                            if (Application.isMobilePlatform) {
                                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                                    IAPManager.Instance.BuyConsumable("powerup" + powerupNumber + "_id");
                                }
                            }
                        }
                    }
                }

            }

        }
    }

    void OnDisable () {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
    void OnDestroy () {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
}
