/*
 * Runs the title scene: it picks the canvas scaling and loading label, decides whether a consent
 * screen must be shown first, then loads the main scene asynchronously. Start reads the saved
 * display ratio, language and agreement flag from PlayerPrefs, and the device country code chooses
 * between the two-mark agreement frame (KR), the single-button GDPR frame (the listed European
 * codes) or going straight to loading. Both consent paths save Agreement as 1 before starting
 * NextScene, so later launches skip the consent check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour {
	[SerializeField]
	private CanvasScaler canvasScaler;
	[SerializeField]
	private Image imageLoadingBar;
    [SerializeField]
    private Image imageTitle;
	[SerializeField]
	private Text textNowLoading;
    [SerializeField]
    private Text textTitle;
	[SerializeField]
	private GameObject objAgreementFrame;
	[SerializeField]
	private GameObject[] objAgreementMarks;
	[SerializeField]
	private ScrollRect[] scrolls;
    [SerializeField]
    private GameObject objGDPRFrame;
    [SerializeField]
    private GameObject objGDPRCheckMark;
    [SerializeField]
    private Sprite logoEN;
    [SerializeField]
    private Sprite logoJP;
    /// <summary>
    /// Set in Start and read only there to choose which frame, if any, blocks loading.
    /// </summary>
    private bool isRequireAgreement;

	void Start () {
        // 1.78 is roughly 16:9; a wider screen such as 2.0 matches width (0), while 16:9 or
        // narrower matches height (1).
        float ratio = PlayerPrefs.GetFloat ("DisplayRatio", 1.78f);
        if (ratio > 1.78f) {
            canvasScaler.matchWidthOrHeight = 0f;
        } else {
            canvasScaler.matchWidthOrHeight = 1f;
        }        
        isRequireAgreement = false;
        
        DataMaster.LanguageType languageType = DataMaster.LanguageType.English;
        // -1 means no saved choice, which leaves English in place.
        int type = PlayerPrefs.GetInt ("Language", -1);
        if (type == -1) {
        } else {
            languageType = (DataMaster.LanguageType)type;
        }

        // The country check runs only until consent has been saved, so a KR device switches to
        // Korean only on launches before agreeing.
        if (0 == PlayerPrefs.GetInt ("Agreement", 0)) {
            switch(GetCountryCode())
            {
                case "GR":
                case "NL":
                case "DK":
                case "DE":
                case "LV":
                case "RO":
                case "LU":
                case "LT":
                case "MT":
                case "BE":
                case "BG":
                case "SE":
                case "ES":
                case "SK":
                case "SI":
                case "IE":
                case "EE":
                case "GB":
                case "AT":
                case "IT":
                case "CZ":
                case "HR":
                case "CY":
                case "PT":
                case "PL":
                case "FR":
                case "FI":
                case "HU":
                    isRequireAgreement = true;
                    break;
                // Korea both requires consent and forces the Korean loading label, overriding any
                // saved language.
                case "KR":
                    isRequireAgreement = true;
                    languageType = DataMaster.LanguageType.Korean;
                    break;                
            }            
            
        }

		switch(languageType)
		{
			case DataMaster.LanguageType.English:
				textNowLoading.text = "Loading";
				break;
			case DataMaster.LanguageType.Korean:
				textNowLoading.text = "로딩 중";
				break;
			case DataMaster.LanguageType.ChineseSm:
				textNowLoading.text = "载入中";
				break;
			case DataMaster.LanguageType.ChineseTr:
				textNowLoading.text = "載入中";
				break;
			case DataMaster.LanguageType.Japanese:
				textNowLoading.text = "ロード中";
				break;
			case DataMaster.LanguageType.Spanish:
				textNowLoading.text = "Cargando";
				break;
			case DataMaster.LanguageType.Portuguese:
				textNowLoading.text = "A carregar";
				break;
			case DataMaster.LanguageType.Russian:
				textNowLoading.text = "Загрузка";
				break;
            case DataMaster.LanguageType.Italian:
				textNowLoading.text = "Caricamento";
				break;
            case DataMaster.LanguageType.German:
				textNowLoading.text = "Wird geladen";
				break;
            case DataMaster.LanguageType.French:
				textNowLoading.text = "Chargement";
				break;
            case DataMaster.LanguageType.Indonesian:
				textNowLoading.text = "Memuat";
				break;
            case DataMaster.LanguageType.Thai:
				textNowLoading.text = "กำลังโหลด";
				break;
            case DataMaster.LanguageType.Arabic:
				textNowLoading.text = "جار التحميل";
				break;
            case DataMaster.LanguageType.Vietnamese:
				textNowLoading.text = "Đang tải";
				break;
			// Reached by any language value not listed above.
			default:				
				textNowLoading.text = "Now loading";
				break;				
		}

        textTitle.text = string.Empty;

        if (isRequireAgreement) {
            // Korea gets the two-checkbox frame, with both marks cleared and both scroll views
            // reset to the top (normalized position 1).
            if (GetCountryCode() == "KR") {
                objAgreementFrame.SetActive (true);
                objAgreementMarks [0].SetActive (false);
                objAgreementMarks [1].SetActive (false);
                scrolls [0].verticalNormalizedPosition = 1f;
                scrolls [1].verticalNormalizedPosition = 1f;
            } else {
                objGDPRFrame.SetActive (true);
            }
        } else {
            objAgreementFrame.SetActive (false);
            StartCoroutine (NextScene ());
        }
    }

    /// <summary>
    /// Waits half a second, then polls the load every half second; the bar is scaled by 0.5, so
    /// this scene fills at most half of it, for example progress 0.9 shows 0.45.
    /// </summary>
    private IEnumerator NextScene () {
        yield return new WaitForSeconds(0.5f);
        WaitForSeconds delay = new WaitForSeconds(0.5f);
        AsyncOperation async = SceneManager.LoadSceneAsync("MainScene");
        while (!async.isDone) {
            yield return delay;
            imageLoadingBar.fillAmount = async.progress * 0.5f;
        }
        // Ends at exactly half once loading reports done.
        imageLoadingBar.fillAmount = 0.5f;
        yield return null;
    }    

    /// <summary>
    /// Only indexes 0 and 1 are accepted; each press toggles that mark, and loading starts only
    /// when both are on at once.
    /// </summary>
    public void OnClickedAgreementOKButton(int index) {
        if (0 > index || 1 < index) {
            return;
        }

        objAgreementMarks [index].SetActive (!objAgreementMarks [index].activeSelf);

        if (objAgreementMarks [0].activeSelf && objAgreementMarks [1].activeSelf) {
            PlayerPrefs.SetInt("Agreement", 1);
            // Saving immediately writes the flag to disk rather than waiting for an application
            // quit.
            PlayerPrefs.Save();
            objAgreementFrame.SetActive (false);
            StartCoroutine (NextScene ());            
        }
    }

    /// <summary>
    /// A single press counts as consent; it saves the flag and starts loading.
    /// </summary>
    public void OnClickedGDPROKButton() {
        PlayerPrefs.SetInt("Agreement", 1);
        PlayerPrefs.Save();

        objGDPRFrame.SetActive (false);

        StartCoroutine(NextScene());
    }

    /// <summary>
    /// Opens the privacy text in the system browser; nothing is saved.
    /// </summary>
    public void OnClickedPolicyButton() {
        Application.OpenURL("https://s3.ap-northeast-2.amazonaws.com/synorio/privacy_eu.txt");
    }    

    /// <summary>
    /// Asks Android's default Locale for its country through JNI, falling back to "US" when either
    /// Java object comes back null.
    /// </summary>
    private string GetCountryCode() {
        string countryCode = "US";

        using (AndroidJavaClass cls_Locale = new AndroidJavaClass("java.util.Locale")) {
            if (cls_Locale != null) {
                using (AndroidJavaObject obj_Locale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault")) {
                    if (obj_Locale != null) {
                        countryCode = obj_Locale.Call<string>("getCountry");
                    }
                }
            }
        }

        return countryCode;
    }
}
