/*
 * Runs a timed mid-game credits sequence. Start launches a coroutine that fades in the first text,
 * then fades the screen while that text fades out, reveals three more texts two seconds apart and
 * finally shows the button. Tapping it hides the button, reverses the fade, moves the background
 * and loads Stage11 three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 途中のエンドロール
/// </summary>
public class HalfEnd : MonoBehaviour {

    public TweenAlpha fade;
    public GameObject btn;
    public TweenPosition back;
    /// <summary>
    /// Read by index 0 to 3 in IFadeAfterEvent, so it needs at least four entries.
    /// </summary>
    public List<TweenAlpha> texts = new List<TweenAlpha>();

    private void Start() {
        StartCoroutine(IFadeAfterEvent());
    }
    private IEnumerator IFadeAfterEvent() {
        yield return new WaitForSeconds(2f);
        texts[0].PlayForward();
        yield return new WaitForSeconds(2f);
        fade.PlayForward();
        texts[0].PlayReverse();
        yield return new WaitForSeconds(3.2f);
        texts[1].PlayForward();
        yield return new WaitForSeconds(2f);
        texts[2].PlayForward();
        yield return new WaitForSeconds(2f);
        texts[3].PlayForward();
        yield return new WaitForSeconds(2f);
        // The button appears about 13.2 seconds after Start (2 + 2 + 3.2 + 2 + 2 + 2).
        btn.SetActive(true);
    }

    public void OnTapBtn() {
        btn.SetActive(false);
        fade.PlayReverse();
        back.PlayForward();
        StartCoroutine(IFrameChange());
    }
    private IEnumerator IFrameChange() {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Stage11");
    }
}
