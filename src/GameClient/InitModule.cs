using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SLua;

namespace GameClient
{
    /// <summary>
    /// The start-up UI, built in code under UIManager's root (no prefab ships): the start-up
    /// background, the loading view and message boxes; and the default resources.
    /// </summary>
    public class InitModule : Singleton<InitModule>
    {
        public InitView InitView { get; private set; }
        public InitLoadingView InitLoadingView { get; private set; }

        public InitModule()
        {
            InitView = new InitView();
            InitLoadingView = new InitLoadingView();
        }

        public static InitModule GetInstance()
        {
            return Singleton<InitModule>.Instance;
        }

        /// <summary>
        /// Loads default.ab's "default" font and "ui_atlas_desc" and keeps them loaded; a missing
        /// asset only logs. Finished requests are taken from AssetManager's queue until both are
        /// done.
        /// </summary>
        [DoNotToLua]
        public IEnumerator LoadDefaultRes()
        {
            AssetManager mgr = AssetManager.GetInstance();
            List<int> reqIDs = new List<int> { mgr.LoadAssetAsync("default.ab", "default"), mgr.LoadAssetAsync("default.ab", "ui_atlas_desc") };
            while (reqIDs.Count > 0)
            {
                bool success;
                int reqID = mgr.GetFinishRequest(out success);
                if (reqID == 0)
                {
                    yield return null;
                }
                else if (reqIDs.Remove(reqID) && !success)
                {
                    Debug.LogWarning("InitModule: Load default.ab Asset Fail!");
                }
            }
        }

        /// <summary>
        /// The start-up views are built in code, so they need nothing more loaded.
        /// </summary>
        [DoNotToLua]
        public IEnumerator LoadInitRes()
        {
            yield break;
        }

        /// <summary>
        /// Each call opens a new message box above the other views.
        /// </summary>
        public InitMsgBox ShowMsgBox()
        {
            return new InitMsgBox();
        }

        /// <summary>
        /// A child stretched over the anchors' fraction of its parent. No parent means a view under
        /// UIManager's root, with its own canvas and raycaster so its buttons take clicks.
        /// </summary>
        internal static RectTransform CreateRect(string name, Transform parent, float xMin, float yMin, float xMax, float yMax)
        {
            RectTransform rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            rect.gameObject.layer = LayerMask.NameToLayer("UI");
            if (parent == null)
            {
                rect.gameObject.AddComponent<Canvas>();
                rect.gameObject.AddComponent<GraphicRaycaster>();
                UIManager.GetInstance().AddToUIRoot(rect);
            }
            else
            {
                rect.SetParent(parent, false);
            }
            rect.anchorMin = new Vector2(xMin, yMin);
            rect.anchorMax = new Vector2(xMax, yMax);
            rect.sizeDelta = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
            return rect;
        }

        internal static Image CreateImage(string name, Transform parent, Color color, float xMin, float yMin, float xMax, float yMax)
        {
            Image image = CreateRect(name, parent, xMin, yMin, xMax, yMax).gameObject.AddComponent<Image>();
            image.color = color;
            return image;
        }

        internal static Text CreateText(string name, Transform parent, float xMin, float yMin, float xMax, float yMax)
        {
            Text text = CreateRect(name, parent, xMin, yMin, xMax, yMax).gameObject.AddComponent<Text>();
            text.font = GameConfig.DefaultFont;
            text.fontSize = 28;
            text.color = Color.white;
            text.alignment = TextAnchor.MiddleCenter;
            text.raycastTarget = false;
            return text;
        }

        internal static Button CreateButton(string name, Transform parent, string label, float xMin, float yMin, float xMax, float yMax)
        {
            Image image = CreateImage(name, parent, new Color(0.2f, 0.4f, 0.7f, 1f), xMin, yMin, xMax, yMax);
            CreateText("Text", image.transform, 0, 0, 1, 1).text = label;
            return image.gameObject.AddComponent<Button>();
        }
    }

    /// <summary>
    /// The start-up background, shown until the first states end.
    /// </summary>
    [DoNotToLua]
    public class InitView
    {
        private GameObject _root = InitModule.CreateImage("InitView", null, Color.black, 0, 0, 1, 1).gameObject;

        public void CloseView()
        {
            _root.SetActive(false);
        }
    }

    /// <summary>
    /// Loading background, progress bar and text, and the download prompt; hidden until
    /// OpenView.
    /// </summary>
    [DoNotToLua]
    public class InitLoadingView
    {
        private const string BackgroundPath = "loading.png";

        public bool _isOpen;
        private Image _background;
        private GameObject _bar;
        private RectTransform _barFill;
        private Text _text;
        private GameObject _tips;
        private Text _tipsText;
        private Action _onTipsOK;
        private Action _onTipsCancel;

        public InitLoadingView()
        {
            _background = InitModule.CreateImage("InitLoadingView", null, Color.black, 0, 0, 1, 1);
            Transform root = _background.transform;
            _bar = InitModule.CreateImage("Bar", root, new Color(1f, 1f, 1f, 0.3f), 0.1f, 0.08f, 0.9f, 0.1f).gameObject;
            _barFill = InitModule.CreateRect("Fill", _bar.transform, 0, 0, 0, 1);
            _barFill.gameObject.AddComponent<Image>().color = Color.green;
            _text = InitModule.CreateText("Text", root, 0.1f, 0.11f, 0.9f, 0.17f);
            _tips = InitModule.CreateImage("Tips", root, new Color(0f, 0f, 0f, 0.8f), 0.25f, 0.3f, 0.75f, 0.7f).gameObject;
            _tipsText = InitModule.CreateText("Text", _tips.transform, 0.05f, 0.35f, 0.95f, 0.95f);
            InitModule.CreateButton("OK", _tips.transform, "确定", 0.1f, 0.08f, 0.45f, 0.28f).onClick.AddListener(() => OnTipsClick(true));
            InitModule.CreateButton("Cancel", _tips.transform, "取消", 0.55f, 0.08f, 0.9f, 0.28f).onClick.AddListener(() => OnTipsClick(false));
            _tips.SetActive(false);
            root.gameObject.SetActive(false);
        }

        public void OpenView()
        {
            // The default font is loaded after the view is built.
            foreach (Text text in _background.GetComponentsInChildren<Text>(true))
            {
                text.font = GameConfig.DefaultFont;
            }
            _background.gameObject.SetActive(true);
            _isOpen = true;
        }

        public void ShowLoadingBar(bool show)
        {
            _bar.SetActive(show);
        }

        public void ShowLoadingText(bool show)
        {
            _text.gameObject.SetActive(show);
        }

        /// <summary>
        /// The bar fills to percent of its width; NaN shows empty and values past 1 show full.
        /// </summary>
        public void SetLoadingPercent(float percent)
        {
            _barFill.anchorMax = new Vector2(percent >= 1f ? 1f : (percent > 0f ? percent : 0f), 1f);
        }

        public void SetLoadingText(string text)
        {
            _text.text = text;
        }

        /// <summary>
        /// Loads StreamingAssets/loading.png as the background; a missing file only logs.
        /// </summary>
        public IEnumerator LoadTexture()
        {
            AssetManager mgr = AssetManager.GetInstance();
            int reqID = mgr.LoadStreamingAssetAsync(BackgroundPath);
            StreamingAssetInfo info = mgr.GetStreamingAssetInfo(BackgroundPath);
            while (!info.IsLoaded())
            {
                yield return null;
            }
            Texture2D texture = mgr.GetTexture2D_StreamingAsset(BackgroundPath);
            mgr.UnloadStreamingAsset(reqID);
            if (texture == null)
            {
                Debug.LogWarning("InitLoadingView: Can not load " + BackgroundPath);
                yield break;
            }
            _background.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            _background.color = Color.white;
        }

        /// <summary>
        /// Shows the prompt; OK or cancel hides it and runs its action.
        /// </summary>
        public void ShowDownloadTips(string content, Action onOK, Action onCancel)
        {
            _tipsText.text = content;
            _onTipsOK = onOK;
            _onTipsCancel = onCancel;
            _tips.SetActive(true);
        }

        private void OnTipsClick(bool isOK)
        {
            _tips.SetActive(false);
            Action action = isOK ? _onTipsOK : _onTipsCancel;
            if (action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// Title, content and an OK button over a shade that keeps clicks from the views below.
    /// </summary>
    [DoNotToLua]
    public class InitMsgBox
    {
        private GameObject _root;
        private Text _title;
        private Text _content;
        private ClickEventTriggerListener _ok;

        public InitMsgBox()
        {
            _root = InitModule.CreateImage("InitMsgBox", null, new Color(0f, 0f, 0f, 0.5f), 0, 0, 1, 1).gameObject;
            Transform panel = InitModule.CreateImage("Panel", _root.transform, new Color(0.15f, 0.15f, 0.15f, 1f), 0.25f, 0.3f, 0.75f, 0.7f).transform;
            _title = InitModule.CreateText("Title", panel, 0f, 0.8f, 1f, 1f);
            _content = InitModule.CreateText("Content", panel, 0.05f, 0.35f, 0.95f, 0.8f);
            _ok = ClickEventTriggerListener.Get(InitModule.CreateButton("OK", panel, "确定", 0.3f, 0.08f, 0.7f, 0.28f).transform);
        }

        public void SetTitle(string title)
        {
            _title.text = title;
        }

        public void SetContent(string content)
        {
            _content.text = content;
        }

        /// <summary>
        /// Runs with the click's screen position when OK is clicked.
        /// </summary>
        public void SetOKCallback(ClickEventTriggerListener.EventPosDelegate callback)
        {
            _ok._onClick = callback;
        }

        public void CloseView()
        {
            GameObject.Destroy(_root);
        }
    }
}
