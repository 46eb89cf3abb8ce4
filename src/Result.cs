/*
 * Plays the post-ending results scene. Start fades in and runs IStartAfter, which shows smoke,
 * flashes five helicopter images in turn with their sound, fades out and starts the movie. When
 * the movie ends, or OnMovieSkip is tapped, the UI fades back, the buttons appear and the input
 * block is lifted. OnReviewNo records that the ending was seen, blocks input and returns to Title;
 * the skip button is offered only once that record exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// エンディング後のリザルト画面
/// </summary>
public class Result : MonoBehaviour {
    #region SerializeField
    [SerializeField]
    private GameObject fade;
    [SerializeField]
    private GameObject btns;
    [SerializeField]
    private GameObject block;
    [SerializeField]
    private GameObject ui;
    [SerializeField]
    private GameObject movskip;
    /// <summary>
    /// Needs at least five entries; each image fades out as the next fades in, 0.8 seconds apart.
    /// </summary>
    [SerializeField]
    private List<TweenAlpha> helis;
    [SerializeField]
    private TweenAlpha smoke;
    [SerializeField]
    private TweenAlpha smoke1;
    [SerializeField]
    private GameObject mov;
    #endregion

    private string line_url;

    private void Start() {
        line_url = "http://line-friends.example/";
        fade.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(IStartAfter());
    }
    private IEnumerator IStartAfter() {
        yield return new WaitForSeconds(3.2f);
        smoke.PlayForward();
        smoke1.PlayForward();
        yield return new WaitForSeconds(1.5f);
        AudioController.Play("helicopter");
        helis[0].PlayForward();
        yield return new WaitForSeconds(0.8f);
        helis[0].PlayReverse();
        helis[1].PlayForward();
        yield return new WaitForSeconds(0.8f);
        helis[1].PlayReverse();
        helis[2].PlayForward();
        yield return new WaitForSeconds(0.8f);
        helis[2].PlayReverse();
        helis[3].PlayForward();
        yield return new WaitForSeconds(0.8f);
        helis[3].PlayReverse();
        helis[4].PlayForward();
        yield return new WaitForSeconds(1f);
        AudioController.Stop("helicopter", 3f);
        fade.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(3f);
        ui.SetActive(false);
        MediaPlayerCtrl movie = mov.GetComponent<MediaPlayerCtrl>();
        movie.Play();
        // The handler is attached after Play and runs the same UI restore that OnMovieSkip
        // performs.
        movie.OnEnd += (() => {
            ui.SetActive(true);
            fade.GetComponent<TweenAlpha>().PlayForward();
            StartCoroutine(IMovieAfter());
        });
        // The skip button appears five seconds into the movie, and only for players whose
        // PlayerPrefs hold the key written by OnReviewNo.
        yield return new WaitForSeconds(5);
        if (PlayerPrefs.HasKey("ED見た")) {
            movskip.SetActive(true);
        }

    }
    public void OnMovieSkip() {
        mov.SetActive(false);
        ui.SetActive(true);
        fade.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(IMovieAfter());
    }
    private IEnumerator IMovieAfter() {
        yield return new WaitForSeconds(3.2f);
        btns.SetActive(true);
        // block stays active for 2.2 seconds after the buttons show, which is 5.4 seconds after
        // the fade starts.
        yield return new WaitForSeconds(2.2f);
        block.SetActive(false);
    }

    public void OnReviewNo() {
        PlayerPrefs.SetString("ED見た", "Yes");
        // Re-enabling block stops further taps during the three-second fade before Title loads.
        block.SetActive(true);
        fade.GetComponent<TweenAlpha>().PlayReverse();
        StartCoroutine(IGoTitle());
    }

    public void OnLineFriends() {
        Application.OpenURL(line_url);
    }

    private IEnumerator IGoTitle() {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Title");
    }

}
