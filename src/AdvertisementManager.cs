/*
 * Shows advertisements through AdvertisementHandler and, for full-screen ads, runs a timed overlay
 * with a progress bar and a close button. Each Show method writes the ad size, orientation,
 * positions and publisher id into the instance fields, passes them with the testing and animation
 * settings to AdvertisementHandler.Instantiate, then calls EnableAds. For a full-screen ad, Update
 * counts up to loadingTime, then shows the close button and waits for a tap on it, while OnGUI
 * draws the progress bar and, if there was no connection, a tappable offline image. Closing calls
 * AdvertisementHandler.DisableAds. Start must have run before any full-screen call, because it
 * fetches the overlay objects.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

[NotConverted]
[NotRenamed]
public static class MD5Wrapper {
    /// <summary>
    /// Returns the MD5 digest of the UTF-8 bytes of the input as lowercase hexadecimal.
    /// </summary>
    [NotRenamed]
    public static string Md5Sum(string strToEncrypt) {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++) {
            // Each byte becomes two hex digits; for example 0x0a converts to "a" and is padded to
            // "0a".
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        // MD5 yields 16 bytes, so the string already has 32 characters and this padding changes
        // nothing.
        return hashString.PadLeft(32, '0');
    }
}

public class AdvertisementManager : MonoBehaviour {

    // Properties:

    string publisherId = string.Empty;
		
		
    /// <summary>
    /// Setter and getter for mobile publisher ID.
    /// </summary>
    string PublisherId {
        get { return publisherId; }
        set { publisherId = value; }
    }

    /// <summary>
    /// These defaults hold only until a Show method overwrites the size, orientation and positions.
    /// </summary>
    AdvertisementHandler.AdvSize advSize = AdvertisementHandler.AdvSize.SMART_BANNER;
		
    AdvertisementHandler.AdvSize AdvSize {
        get { return advSize; }
        set { advSize = value; }

    }

    AdvertisementHandler.AdvOrientation orientation = AdvertisementHandler.AdvOrientation.HORIZONTAL;
		

    /// <summary>
    /// Setter and getter for the orientation.
    /// </summary>
    public AdvertisementHandler.AdvOrientation Orientation {
        get { return orientation; }
        set { orientation = value; }

    }

    AdvertisementHandler.Position positionOne = AdvertisementHandler.Position.BOTTOM;

    /// <summary>
    /// Setter and getter for the position one.
    /// </summary>
    public AdvertisementHandler.Position PositionOne {
        get { return positionOne; }
        set { positionOne = value; }

    }

    AdvertisementHandler.Position positionTwo = AdvertisementHandler.Position.CENTER_HORIZONTAL;

    /// <summary>
    /// Setter and getter for the position two.
    /// </summary>
    public AdvertisementHandler.Position PositionTwo {
        get { return positionTwo; }
        set { positionTwo = value; }

    }

    /// <summary>
    /// Serialized so it can be set in the Inspector; it is passed to every Instantiate call along
    /// with testDeviceId.
    /// </summary>
    [SerializeField]
    private bool m_isTesting = false;

    /// <summary>
    /// Setter and getter for the testing option.
    /// </summary>
    public bool IsTesting {
        get { return m_isTesting; }
        set { m_isTesting = value; }
    }

    string testDeviceId = "TEST_DEVICE_ID";

    /// <summary>
    /// Setter and getter for the Device Id.
    /// </summary>
    public string TestDeviceId {
        get { return testDeviceId; }
        set { testDeviceId = value; }

    }

    AdvertisementHandler.AnimationInType animationInType;

    /// <summary>
    /// Setter and getter for the animation type of the advertisement.
    /// </summary>
    public AdvertisementHandler.AnimationInType AnimationInType {
        get { return animationInType; }
        set { animationInType = value; }
    }

    AdvertisementHandler.AnimationOutType animationOutType = AdvertisementHandler.AnimationOutType.FADE_OUT;

    /// <summary>
    /// Setter and getter for the type of the exit animation
    /// </summary>
    public AdvertisementHandler.AnimationOutType AnimationOutType {
        get { return animationOutType; }
        set { animationOutType = value; }
    }

    AdvertisementHandler.LevelOfDebug levelOfDebug = AdvertisementHandler.LevelOfDebug.LOW;

    /// <summary>
    /// Setter and getter for the level of debug.
    /// </summary>
    public AdvertisementHandler.LevelOfDebug LevelOfDebug {
        get { return levelOfDebug; }
        set { levelOfDebug = value; }

    }

    /// <summary>
    /// Opened by OnGUI when the offline image is tapped.
    /// </summary>
    public string offlineUrl = "market://search?q=pub:Example+Studio";
    private float barWidth = 420f;
    private string deviceType = "";
    /// <summary>
    /// Becomes true when the countdown ends; Update then stops timing and starts checking for taps
    /// on the close button.
    /// </summary>
    private bool canBeClosed = false;
    private float currentTime = 0;
    private GameObject blackBgRef;
    private GameObject closeButtonRef;
    /// <summary>
    /// Gates both Update and OnGUI; only ShowFullScreenAdd sets it and only CloseFullScreenAds
    /// clears it.
    /// </summary>
    public bool showFullScreenAdd = false;
    private float progress;
    public Texture2D progressBackground;
    public Texture2D progressForground;
    public Texture2D BgReclama;
    public Camera mainCameraRef;
    public LayerMask closeButtonLayerMask;
    private float barHeight;
    private float loadingTime;

    public string bannerPreloaderID;
    public string bannerInterfacesID;
    public string bannerLoadingLevelID;
    public string bannerEndLevelID;


    private bool wifiActive = false;
    /// <summary>
    /// Static, so the static CloseBannerAds can check it without an instance.
    /// </summary>
    static bool showBannerAdd;

    // Use this for initialization
    void Start() {
        // Integer division happens before the result is stored as a float, e.g. a 1079-pixel
        // screen gives 53.
        barHeight = Screen.height / 20;
        // GameObject.Find returns null if no active object has this name, and the SetActive call
        // below would then throw.
        blackBgRef = GameObject.Find("BlackBg");
        closeButtonRef = GameObject.Find("CloseButton");
        blackBgRef.SetActive(false);
        closeButtonRef.SetActive(false);
        // Keeps this manager alive across level loads so a running ad can still be closed.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {
        if (showFullScreenAdd) {
            if (canBeClosed == false) {
                currentTime += Time.deltaTime;
                // For example, with loadingTime 5, after 2.5 seconds progress is 0.5.
                progress = currentTime / loadingTime;
                // A loadingTime of 0 finishes on the first frame, since currentTime is then above
                // 0.
                if (currentTime > loadingTime) {
                    canBeClosed = true;
                    progress = 1f;
                    EnebleCloseButton();
                }
            } else {
                if (Input.touchCount > 0) {
                    Touch t = Input.GetTouch(0);
                    RaycastHit hit;
                    Ray ray = mainCameraRef.ScreenPointToRay(Input.GetTouch(0).position);
                    Debug.Log(t.position);
                    // The ray is cast through mainCameraRef, and only colliders on
                    // closeButtonLayerMask are hit.
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, closeButtonLayerMask)) {
                        // Closing waits for the finger to lift, not for the touch to begin.
                        if (t.phase == TouchPhase.Ended) {
                            Debug.Log(hit.collider.name);
                            if (hit.collider.name == "CloseButton") {
                                Debug.Log("close");
                                CloseFullScreenAds();
                            }
                        }
                    }
                }
            }
        }
    }

    void CloseFullScreenAds() {
        // Resetting canBeClosed makes the next full-screen ad start its countdown again.
        canBeClosed = false;
        showFullScreenAdd = false;
        blackBgRef.SetActive(false);
        closeButtonRef.SetActive(false);
        AdvertisementHandler.DisableAds();
    }

    public static void CloseBannerAds() {
        // The guard keeps DisableAds from being called when no banner was shown.
        if (showBannerAdd == true) {
            showBannerAdd = false;
            AdvertisementHandler.DisableAds();
        }
    }


    void EnebleCloseButton() {
        closeButtonRef.SetActive(true);


        // Places the button at the top-right corner; the depth is the GUI camera's negated z, so a
        // camera at z -10 gives depth 10.
        closeButtonRef.transform.position = ProjectReferences.GuiCameraRef.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -ProjectReferences.GuiCameraRef.transform.position.z));
    }

    public void ShowFullScreenAdd(string publisherId, float _activeTime, AdvertisementHandler.AdvOrientation orientation = AdvertisementHandler.AdvOrientation.HORIZONTAL) {
        // Reachability is sampled once here; OnGUI uses it for the whole ad to decide whether to
        // draw the offline image.
        wifiActive = Application.internetReachability != NetworkReachability.NotReachable;
        showFullScreenAdd = true;
        blackBgRef.SetActive(true);
        loadingTime = _activeTime;
        currentTime = 0f;


        this.orientation = orientation;
        // Full-screen ads always use the centred IAB_MRECT size, whatever was set before.
        advSize = AdvertisementHandler.AdvSize.IAB_MRECT;
        positionOne = AdvertisementHandler.Position.CENTER;
        positionTwo = AdvertisementHandler.Position.CENTER;
        this.publisherId = publisherId;
        Debug.Log("aici nu");
        AdvertisementHandler.Instantiate(this.publisherId, advSize, this.orientation, positionOne, positionTwo,
                IsTesting, testDeviceId, animationInType, animationOutType, levelOfDebug);

        AdvertisementHandler.EnableAds();
    }


    public void ShowBannerAds(string publisherID, AdvertisementHandler.Position position1, AdvertisementHandler.Position position2, AdvertisementHandler.AdvOrientation orientation = AdvertisementHandler.AdvOrientation.HORIZONTAL) {
        showBannerAdd = true;
        // Needs a NaturalOrientation component on this GameObject. A natural portrait device gets
        // the small BANNER, any other gets IAB_LEADERBOARD.
        if (gameObject.GetComponent<NaturalOrientation>().GetDeviceDefaultOrientation() == NaturalOrientation.PORTRAIT) {
            deviceType = "Telefon";
            advSize = AdvertisementHandler.AdvSize.BANNER;
        } else {
            deviceType = "Tableta";
            advSize = AdvertisementHandler.AdvSize.IAB_LEADERBOARD;
        }
        this.orientation = orientation;
        positionOne = position1;
        positionTwo = position2;
        this.publisherId = publisherID;
        AdvertisementHandler.Instantiate(this.publisherId, advSize, this.orientation, positionOne, positionTwo,
               IsTesting, testDeviceId, animationInType, animationOutType, levelOfDebug);

        AdvertisementHandler.EnableAds();

    }


    public void ShowLargeBannerAds(string publisherID, AdvertisementHandler.Position position1, AdvertisementHandler.Position position2, AdvertisementHandler.AdvOrientation orientation = AdvertisementHandler.AdvOrientation.HORIZONTAL) {
        showBannerAdd = true;
        // Same as ShowBannerAds, but with a fixed IAB_MRECT size and no device check.
        advSize = AdvertisementHandler.AdvSize.IAB_MRECT;
        this.orientation = orientation;
        positionOne = position1;
        positionTwo = position2;
        this.publisherId = publisherID;
        AdvertisementHandler.Instantiate(this.publisherId, advSize, this.orientation, positionOne, positionTwo,
               IsTesting, testDeviceId, animationInType, animationOutType, levelOfDebug);
        AdvertisementHandler.EnableAds();
    }

    void OnGUI() {
        if (showFullScreenAdd) {

            // Scales from a 160 dpi baseline; at 320 dpi the 300x250 image is drawn at 600x500,
            // centred.
            float dpiScale = Screen.dpi / 160.0f;
            if (!wifiActive) {
                Rect bgReclamaSize = new Rect(Screen.width / 2 - 150 * dpiScale, Screen.height / 2 - 125 * dpiScale, 300 * dpiScale, 250f * dpiScale);
                GUI.DrawTexture(bgReclamaSize, BgReclama);

                if (Input.touchCount > 0) {
                    // OnGUI runs several times per frame; checking Repaint together with Began
                    // opens the URL once per touch.
                    if (Input.GetTouch(0).phase == TouchPhase.Began && Event.current.type == EventType.Repaint) {
                        // Touch y runs from the bottom and GUI y from the top, but the rectangle
                        // is centred vertically, so the hit test still matches.
                        if (bgReclamaSize.Contains(Input.GetTouch(0).position)) {
                            Application.OpenURL(offlineUrl);
                        }
                    }
                }
            }
            // The bar is centred horizontally, 20 pixels above the bottom; on a 1080-pixel screen
            // barHeight is 54, so y is 1006.
            DrawProgress(new Vector2(Screen.width / 2 - barWidth / 2, Screen.height - (20 + barHeight)), new Vector2(barWidth, barHeight), progress);
        }
    }

    void DrawProgress(Vector2 location, Vector2 size, float progress) {
        GUI.DrawTexture(new Rect(location.x, location.y, size.x, size.y), progressBackground);
        // The foreground is cut to the progress fraction, e.g. 210 of 420 pixels at 0.5.
        GUI.DrawTexture(new Rect(location.x, location.y, size.x * progress, size.y), progressForground);
    }
}
