/*
 * Opens external pages from menu buttons: a review page whose URL is read from Act.ActData, a
 * fixed page of other apps, and a prefilled support mail. Each Pre method sets
 * AdInterstitial.IsExclusion when ads are on, then passes a key to ReviewAction, which opens the
 * matching URL.
 */
using UnityEngine;

public class Review : MonoBehaviour
{

    //AppStoreのURL
    private string review_url;

    //アプリ紹介のアドレス
    private string asobi_url;

    public string subject;

    public string email = "None" ;


    //使用方法
    /*
     * REVIEW : AppStoreでレビューしていただく画面に飛ぶ
     * REPORT : お問い合わせメールを送信する
     *
     */

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        review_url = Act.ActData.GetString("reviewurl");

		asobi_url = "http://more-apps.example/";

        email = "support@mail.example";
        subject = "雪の降る街_android：不具合報告";

        subject = WWW.EscapeURL(subject).Replace("+", "%20");

        subject += "ver101";
    }

    /// <summary>
    /// Pres the review.
    /// 
    /// 静的関数呼び出し専用
    /// </summary>
    public void PreReview()
    {
		AudioController.Play("up");

		//AD停止処理
		if (AdUtility.IsAd)
		{
			AdInterstitial.IsExclusion = true;
		}

		ReviewAction("Review");
    }

	/// <summary>
	/// Unlike PreReview and PreReport, this plays no sound.
	/// </summary>
	public void PreAsobi()
	{
		//AD停止処理
		if (AdUtility.IsAd)
		{
			AdInterstitial.IsExclusion = true;
		}

		ReviewAction("Asobi");
	}


    /// <summary>
    /// Pres the report.
    /// 
    /// 静的関数呼び出し専用
    /// </summary>
    public void PreReport()
    {
		AudioController.Play("up");

		//AD停止処理
		if (AdUtility.IsAd)
		{
			AdInterstitial.IsExclusion = true;
		}

		ReviewAction("Report");
    }

    /// <summary>
    /// Resources the action.
    /// </summary>
    /// <param name="menu">Menu.</param>
    void ReviewAction(string menu)
    {
        // An unknown key opens nothing.
        switch (menu)
        {
		case "Review":

			// The review page opens on every press; the first press also stores ReviewFin = 1 in
			// PlayerPrefs.
			if(!(PlayerPrefs.GetInt("ReviewFin") == 1))
			{
				PlayerPrefs.SetInt("ReviewFin",1);

				Application.OpenURL(review_url);
			}
			else if(PlayerPrefs.GetInt("ReviewFin") == 1)
			{
				Application.OpenURL(review_url);
			}

			break;
		
        case "Report":

			Application.OpenURL("mailto:" + email + "?subject=" + subject);

            break;

		case "Asobi":

			Application.OpenURL(asobi_url);

			break;
        }
    }
}
