using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map: asks for the native banner when it opens and shows it when it comes.
/// </summary>
public class mapManager : MonoBehaviour
{
    public GameObject nativeAdUI;
    public Text titleText;
    public Text descriptionText;
    public Text callToActionText;
    public RawImage bannerImage;

    void Start()
    {
        FindObjectOfType<myTapsell>().RequestNativeBannerAd();
    }

    public void ShowNativeAdd(string title, string description, string callToAction, Texture2D image)
    {
        titleText.text = title;
        descriptionText.text = description;
        callToActionText.text = callToAction;
        bannerImage.texture = image;
        nativeAdUI.SetActive(true);
    }
}
