/*
 * Runs a hint panel with three tabs: a free first hint, plus a second hint and an answer that
 * unlock after an ad movie. Init loads the three texts into datas through hintdl, one path at a
 * time, then opens on the first tab. OnTab shows a text straight away or asks through the dialog.
 * OnMovieYes records the unlock in Session and plays the movie. The static movie event later
 * reports FINISH, and the text of the last tab tapped is shown. Show and Close pause and restore
 * music, raise OnShow/OnClose, and swap the banner ads for a rectangle ad and back.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using EscapeSystem;

namespace UI
{
    public class UIHint : MonoBehaviour
    {
        [SerializeField]
        private GameObject body;
        [SerializeField]
        private Canvas canvas;

        [SerializeField]
        private HintTextDL hintdl;

        [SerializeField]
        private string[] paths;

        [SerializeField]
        private TextMeshProUGUI textcontent;

        [SerializeField]
        private ScrollRect scrollrect;

        [SerializeField]
        private List<Image> tabactives;

        [SerializeField]
        private Dialog dialog;

        private string checktag;
        private int selecttab;

        private int stageindex;

        public event System.Action OnShow;
        public event System.Action OnClose;

        private List<string> datas = new List<string>();

        public bool IsDLFinish { get; private set; }

        public bool IsActive
        {
            get
            {
                return canvas.enabled;
            }
            set
            {
                canvas.enabled = value;

            }
        }

        void OnDestroy()
        {
            // The movie event is static, so the handler is detached here or it would still be
            // called after this panel is gone.
            AdInterstitial.OnMovieEvent -= OnMovieEvent;
            if (AdExtension.Singleton<AdInterstitial>.Instance != null)
            {
                AdExtension.Singleton<AdInterstitial>.Instance.MovieDispose();
            }
        }

        /// <summary>
        /// The handler on the static movie event is added once per panel and removed at destroy.
        /// </summary>
        public void Init()
        {
            if (IsActive)
            {
                IsActive = false;
            }

            stageindex = SceneMerge.GetActiveSceneID();

            // Removing before adding keeps one subscription even when Init is called more than
            // once.
            AdInterstitial.OnMovieEvent -= OnMovieEvent;
            AdInterstitial.OnMovieEvent += OnMovieEvent;

            StartCoroutine(IDataDL());
        }

        private void OnMovieEvent(string movietype, AdExtension.MovieState state, string log)
        {
            if (state == AdExtension.MovieState.FINISH)
            {
                MovieFinish();
            }
        }

        private System.Collections.IEnumerator IDataDL()
        {
            // The guard stops a second Init from appending the texts again. datas keeps three
            // entries, indexed like the tabs: 0 hint01, 1 hint02, 2 answer. paths needs at least
            // three entries.
            if (!IsDLFinish)
            {
                yield return hintdl.Init(stageindex, new string[] { paths[0] });
                datas.Add(hintdl.GetData("hint01"));

                yield return hintdl.Init(stageindex, new string[] { paths[1] });
                datas.Add(hintdl.GetData("hint02"));

                yield return hintdl.Init(stageindex, new string[] { paths[2] });
                datas.Add(hintdl.GetData("answer"));

                IsDLFinish = true;
            }

            yield return null;

            // Every Init ends on the first tab, whether or not loading ran this time.
            Hint01Show();
        }

        public void Show()
        {
            AudioController.PauseMusic();

            Sound_OK();
            IsActive = true;
            if (OnShow != null)
            {
                OnShow();
            }

            if (AdExtension.Singleton<AdManager>.Instance != null)
            {
                AdExtension.Singleton<AdManager>.Instance.BannerHide();
                // While the panel is shown, the banner ads are hidden and a rectangle ad takes
                // their place. Close_NoSE reverses this.
                AdExtension.Singleton<AdManager>.Instance.RectangleShow("上段レクタングル");
            }
        }

        public void Close()
        {
            Sound_Close();

            Close_NoSE();
        }

        /// <summary>
        /// Closes without the sound. It undoes Show's canvas, ad and music changes and raises
        /// OnClose.
        /// </summary>
        public void Close_NoSE()
        {
            IsActive = false;
            if (OnClose != null)
            {
                OnClose();
            }

            if (AdExtension.Singleton<AdManager>.Instance != null)
            {
                AdExtension.Singleton<AdManager>.Instance.RectangleHide();
                AdExtension.Singleton<AdManager>.Instance.BannerShow("上段バナー");
                AdExtension.Singleton<AdManager>.Instance.BannerShow("下段バナー");
            }

            AudioController.UnpauseMusic();
        }

        public void OnTab(int index)
        {
            // selecttab is stored before the early return, so re-tapping the open tab still
            // updates it. AnswerShow reads this value when a movie finishes.
            selecttab = index;

            if (tabactives[selecttab].enabled)
            {
                return;
            }

            for (int i = 0; i < tabactives.Count; i++)
            {
                tabactives[i].enabled = i == index;
            }

            dialog.Text = string.Empty;
            dialog.IsActive = false;

            if (index == 0)
            {
                textcontent.text = datas[index];
            }
            else
            {
                // Each locked tab has its own Session flag, for example index 2 gives "hint_2".
                // OnMovieYes sets the flag stored here.
                checktag = "hint_" + index;

                if (!Session.GetBoolean(checktag))
                {
                    // Tab 1 gets the second-hint label and any other locked index gets the answer
                    // label. The text area is emptied while the dialog asks.
                    string tabname = index == 1 ? "ヒント2" : "答え";

                    dialog.Text = string.Format("広告を視聴して\n{0}を見ますか？", tabname);
                    textcontent.text = string.Empty;
                    dialog.IsActive = true;
                }
                else
                {
                    textcontent.text = datas[index];
                }
            }

            // Forces the layout to rebuild now, so the scroll view sizes itself to the new text in
            // the same frame.
            Canvas.ForceUpdateCanvases();
        }


        private void AnswerShow()
        {
            // Reached only through MovieFinish. It shows the text of the tab selected when the
            // movie was accepted.
            textcontent.text = datas[selecttab];
        }


        private AudioObject Sound_OK()
        {
            return null;
        }

        private AudioObject Sound_Close()
        {
            return null;
        }


        private void Hint01Show()
        {
            for (int i = 0; i < tabactives.Count; i++)
            {
                tabactives[i].enabled = i == 0;
            }

            textcontent.text = datas[0];
            dialog.IsActive = false;
        }

        public void OnMovieYes()
        {
            dialog.IsActive = false;
            // The tab is recorded as unlocked as soon as the user accepts, before the movie plays
            // or finishes.
            Session.SetBoolean(checktag, true);

            Sound_OK();

            if (AdExtension.Singleton<AdInterstitial>.Instance != null)
            {
                AdExtension.Singleton<AdInterstitial>.Instance.MovieShow();
            }
        }

        public void OnMovieNo()
        {
            // Declining returns to the free first tab and hides the dialog.
            Hint01Show();

            Sound_Close();
        }

        private void MovieFinish()
        {
            AnswerShow();
        }

        [System.Serializable]
        public class Dialog
        {
            public GameObject body;
            public TextMeshProUGUI infotext;

            public bool IsActive
            {
                get
                {
                    return body.activeSelf;
                }
                set
                {
                    body.SetActive(value);
                }
            }

            public string Text
            {
                get
                {
                    return infotext.text;
                }
                set
                {
                    infotext.text = value;
                }
            }
        }

    }
}
