/*
 * Drives the stage select screen. Awake sets the fade to black; Start unlocks stages from saved
 * clear flags, asks the interstitial ad singleton to show its stage-select ad when it exists, and
 * plays music. Buttons start SceneMove, which plays a tap sound, fades out for the sound's length
 * and then loads the named scene. ButtonLimiter sets btn_limiter briefly so that a second tap in
 * the same moment is ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージセレクトのマネージャーです。
/// </summary>
public class SelectManager : MonoBehaviour {

    #region SerializeField
    public UI_Fade fade;
    public UI2DSprite[] stobjs;
    public GameObject[] clears;
    public GameObject[] notclears;
    public Collider2D[] stagecols;
    #endregion

    private bool btn_limiter;

    private void Awake() {
        fade.Init();
        fade.i_fade.color = Color.black;
    }
    private void Start() {
        Init();
        if (AdExtension.Singleton<AdInterstitial>.Instance != null) {
            AdExtension.Singleton<AdInterstitial>.Instance.StageSelectAdShow();
        }
        fade.Init();
        AudioController.PlayMusic("bgm");
    }
    /// <summary>
    /// 解放されているステージを有効にする
    /// </summary>
    private void Init() {
        // Stage i (1 to 7) opens when ClearStage i exists, that is, once the stage before it is
        // cleared; for example, ClearStage3 enables stagecols[3]. stagecols and stobjs therefore
        // need eight entries.
        for (int i = 1; i < 8; i++) {
            if (PlayerPrefs.HasKey("ClearStage" + i)) {
                stagecols[i].enabled = true;
                stobjs[i].color = Color.black;
            }
        }

        // The first stage is always available.
        stagecols[0].enabled = true;
        stobjs[0].color = Color.black;

        // Here index i maps to ClearStage(i + 1), so clears and notclears mark stage i itself as
        // cleared.
        for (int i = 0; i < 8; i++) {
            if (PlayerPrefs.HasKey("ClearStage" + (i + 1))) {
                notclears[i].SetActive(false);
                clears[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// エピソードホームボタン
    /// </summary>
    public void OnHomeBtn() {
        if (!btn_limiter) {
            StartCoroutine(SceneMove("Title"));
            StartCoroutine(ButtonLimiter());
        }
    }
    /// <summary>
    /// エピソード開始ボタン
    /// </summary>
    public void OnStageBtn(GameObject obj) {
        if (!btn_limiter) {
            // The button object's name is used as the scene name.
            StartCoroutine(SceneMove(obj.name));
            StartCoroutine(ButtonLimiter());
        }
    }

    /// <summary>
    /// シーン遷移アニメーション
    /// </summary>
    public IEnumerator SceneMove(string scene_name) {
        AudioObject audio = AudioController.Play("btntap");
        yield return StartCoroutine(fade.FadeOut(audio.clipLength));
        // Names containing Stage are loaded directly. Title is the only other name handled; any
        // other name leaves the screen faded out and loads nothing.
        if (scene_name.Contains("Stage")) {
            SceneManager.LoadScene(scene_name);
        } else {
            switch (scene_name) {
                case "Title":
                    SceneManager.LoadScene("Title");
                    yield break;
            }
        }
    }

    /// <summary>
    /// 連打させないための関数
    /// </summary>
    private IEnumerator ButtonLimiter(float wait_time = 0.01f) {
        btn_limiter = true;
        yield return new WaitForSeconds(wait_time);
        btn_limiter = false;
    }
}
