/*
 * Builds the persistent UI stack: an orthographic camera that draws only the UI layer, a root
 * canvas scaled from a 1280x720 design resolution, and an event system. Start must run before any
 * other member, since the others read the camera, root and sizes it computes. The rest of the
 * class instantiates layouts from bundle assets, parents them under the root, reports the
 * full-screen UI size and scale factor, and raycasts the UI at a screen point.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace GameClient
{
    public class UIManager : Singleton<UIManager>
    {
        private GameObject _UIRoot = null;
        private Transform _UIRootTrans = null;
        private Camera _camera = null;
        private Vector2 _UISize;
        private float _scaleFactor = 1.0f;
        /// <summary>
        /// Design resolution used by the camera size, the canvas scaler and every size calculation
        /// below.
        /// </summary>
        public static Vector2 ResolutionSize = new Vector2(1280.0f, 720.0f);

        public UIManager()
        {

        }

        public static UIManager GetInstance()
        {
            return Singleton<UIManager>.Instance;
        }

        public Camera GetCamera()
        {
            return _camera;
        }

        public void Start()
        {
            GameObject cameraObj = new GameObject("_UICamera");
            _camera = cameraObj.AddComponent<Camera>();
            _camera.clearFlags = CameraClearFlags.SolidColor;
            _camera.cullingMask = 1 << LayerMask.NameToLayer("UI");
            _camera.nearClipPlane = 0.1f;
            _camera.farClipPlane = 1010.0f;
            _camera.orthographic = true;
            // 720 / 2 / 100 gives 3.6, so the camera shows 100 design pixels per world unit
            // vertically.
            _camera.orthographicSize = ResolutionSize.y / 2 / 100.0f;
            _camera.depth = 100.0f;
            _camera.allowHDR = false;
            _camera.allowMSAA = false;
            _camera.backgroundColor = new Color(0, 0, 0, 1);
            // Placed at z -10000 with the canvas 1000 units in front, inside the 1010 far clip
            // plane.
            _camera.transform.position = new Vector3(0, 0, -10000);
            GameObject.DontDestroyOnLoad(cameraObj);

            _UIRoot = new GameObject("_UIRoot");
            _UIRoot.layer = LayerMask.NameToLayer("UI");
            Canvas canvas = _UIRoot.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = _camera;
            canvas.planeDistance = 1000.0f;
            float whScaleW = Screen.width / ResolutionSize.x;
            float whScaleH = Screen.height / ResolutionSize.y;
            CanvasScaler canvasScaler = _UIRoot.AddComponent<CanvasScaler>();
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvasScaler.referenceResolution = ResolutionSize;
            // A screen relatively wider than 16:9 matches height (1); otherwise the scaler matches
            // width (0).
            canvasScaler.matchWidthOrHeight = whScaleW > whScaleH ? 1 : 0;

            float screenRatio = (float)Screen.width / (float)Screen.height;
            float designRatio = ResolutionSize.x / ResolutionSize.y;
            // Below 16:9 the factor shrinks. For example, 1024x768 gives 1 / (1280/1024 × 768/720)
            // = 1 / 1.333 = 0.75; wider screens get 1.
            _scaleFactor = screenRatio < designRatio ? 1 / ((ResolutionSize.x / Screen.width * Screen.height / ResolutionSize.y)) : 1;

            // Full-screen size in design units. For example, 2340x1080 matches height, giving
            // 2340/1080 × 720 = 1560 by 720; 1024x768 matches width, giving 1280 by 768/1024 ×
            // 1280 = 960.
            if (whScaleW > whScaleH)
            {
                _UISize.x = (float)Screen.width / (float)Screen.height * ResolutionSize.y;
                _UISize.y = ResolutionSize.y;
            }
            else
            {
                _UISize.x = ResolutionSize.x;
                _UISize.y = (float)Screen.height / (float)Screen.width * ResolutionSize.x;
            }
            _UIRootTrans = _UIRoot.transform;
            _UIRootTrans.position = Vector3.zero;
            // The root moves with the camera, which is kept across scene loads.
            _UIRootTrans.SetParent(cameraObj.transform, true);

            //event system
            GameObject eventSystem = new GameObject("_EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<StandaloneInputModule>();
            GameObject.DontDestroyOnLoad(eventSystem);
        }

        /// <summary>
        /// Returns null when the descriptor asset is missing or it creates no object. desc is set
        /// either way, so the caller can tell the two cases apart.
        /// </summary>
        public Transform CreateLayout(string bundleName, string assetName, out UIPrefabDesc desc)
        {
            desc = AssetManager.GetInstance().GetAssetObjWithType<UIPrefabDesc>(bundleName, assetName);
            if (desc == null)
            {
                return null;
            }
            desc.Init();
            Transform layout = desc.CreateUIObj();

            if (layout == null)
            {
                return null;
            }
            return layout;
        }

        public void AddToUIRoot(Transform t)
        {
            // Passing false keeps the layout's local layout values rather than its world position.
            t.SetParent(_UIRootTrans, false);
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null)
            {
                // A nested canvas uses its own sorting order and renders through the UI camera.
                canvas.overrideSorting = true;
                canvas.worldCamera = _camera;
            }
        }

        public void GetFullScreenUISize(out float width, out float height)
        {
            width = _UISize.x;
            height = _UISize.y;
        }

        public void GetUIScaleFactor(out float factor)
        {
            factor = _scaleFactor;
        }

        /// <summary>
        /// Returns the first object in the order RaycastAll reports, or null when nothing is hit at
        /// that screen point.
        /// </summary>
        public GameObject Raycast(float screenX, float screenY)
        {
            PointerEventData ptEvent = new PointerEventData(EventSystem.current);
            ptEvent.position = new Vector2(screenX, screenY);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(ptEvent, results);
            if (results.Count > 0)
            {
                return results[0].gameObject;
            }
            return null;
        }
    }
}
