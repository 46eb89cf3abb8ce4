/*
 * Shows a web view of recommendations inside the rectangle covered by a sprite's 2D collider.
 * Awake hides the frame, adds the install-check and web view components and keeps the collider.
 * EnableDisplay then decides whether to show anything; if so, it fits the web view's margins to
 * the collider and loads the page, which sets isinit. Display and Close do nothing until isinit is
 * set, so EnableDisplay must succeed first. Both go through ViewStat, which toggles the frame and
 * the web view's visibility together.
 */
using System;
using UnityEngine;

/// <summary>
/// おすすめコーナー制御クラス
/// </summary>
public class OsusumePack : MonoBehaviour {

    public delegate void UniWebComplete(bool success);

    [SerializeField]
    private GameObject frame;
    [SerializeField]
    private UIBasicSprite sprite;

    private bool view_stat;
    private bool autoshow;

    [SerializeField]
    private int rate;
    [SerializeField]
    private string installed;

    private InstallCheckPlugin ic;
    private WebViewObject webviewobj;
    private UniWebView uniwebview;
    private string errmessage;
    private Collider2D spritecoll2d;
    private bool isinit;
    private UniWebViewEdgeInsets insets;

    public UniWebComplete OnUniWebComplete;

    /// <summary>
    /// Reports only the frame's state; the setter also shows or hides the web view when one exists.
    /// </summary>
    public bool ViewStat {
        get {
            return frame.activeSelf;
        }
        set {
            frame.SetActive(value);
            if (webviewobj != null) {
                webviewobj.SetVisibility(value);
            }
        }
    }
    private void Awake()
    {
        errmessage = string.Empty;
        if (frame.activeSelf) {
            frame.SetActive(false);
        }
        ic = gameObject.AddComponent<InstallCheckPlugin>();
        spritecoll2d = sprite.GetComponent<Collider2D>();
        if (webviewobj == null) {
            webviewobj = gameObject.AddComponent<WebViewObject>();
            webviewobj.Init(msg => {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }
    }
    private void Start() {

    }
    /// <summary>
    /// 表示するか判定。AD所属の場合は未所持でランダムで出す。
    /// </summary>
    public bool EnableDisplay() {
        // Random.Range with ints excludes the upper bound, so it returns 1 to 9. With rate 4, the
        // values 1, 2 and 3 pass, a 3 in 9 chance; a rate of 10 or more always passes, and 1 or
        // less never does.
        if (AdUtility.IsAd && !ic.isInstalled(installed) && UnityEngine.Random.Range(1, 10) < rate) {
            SetUniWebViewMargin();
            Debug.Log("ActAd: Display OK");
            return true;
        } else {
            Debug.Log("ActAd: dont Displayed");
            // The collider is switched off on this path too, just as SetUniWebViewMargin does on
            // the other.
            spritecoll2d.enabled = false;
            return false;
        }
    }
    /// <summary>
    /// 表示
    /// </summary>
    public void Display() {
        if (!isinit) {
            return;
        }
        Debug.Log("ActPackage--->Display start!!!!!!!");
        ViewStat = true;
    }
    /// <summary>
    /// 表示を消す
    /// </summary>
    public void Close() {
        if (!isinit) {
            return;
        }
        Debug.Log("ActPackage--->Close start!!!!!!!");
        ViewStat = false;
    }

    /// <summary>
    /// どこに動かしても対応
    /// </summary>
    private void SetUniWebViewMargin() {
        // Converts the collider's world bounds to screen pixels so the margins follow the sprite
        // wherever it is placed.
        Vector3 min_pos = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min);
        Vector3 max_pos = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max);

        var left = (int)min_pos.x;
        var bottom = (int)min_pos.y;
        // Right and top are distances from the far screen edges. For example, on a 1080-wide
        // screen with bounds at x 100 to 980, left and right are both 100.
        var right = Screen.width - (int)max_pos.x;
        var top = Screen.height - (int)max_pos.y;
        spritecoll2d.enabled = false;
        webviewobj.SetMargins(left, top, right, bottom);
        // If loading throws, isinit stays false and Display and Close remain no-ops.
        try {
            webviewobj.LoadURLWithData(GetAccessURL());
            isinit = true;
        } catch (Exception) {
            isinit = false;
        }
    }
    private string GetAccessURL() {
        string fid = "10222";
        // The query carries fixed fid, os and version values plus a unique_id decrypted from a
        // stored PlayerPrefs string.
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "osusume/osusumepack.php", "?fid=", fid, "&os=", "android"
                , "&version=", "101"
                , "&unique_id=", Crypt.Decrypt(PlayerPrefs.GetString("クッキー")));
        Debug.Log("ActWebViewURL------>URL：" + url);
        return url;
    }

    /// <summary>
    /// Unlike Display, this sets ViewStat without checking isinit.
    /// </summary>
    public void LoadUniWebView() {
        ViewStat = true;
    }
    public void Reload() {

    }
}
