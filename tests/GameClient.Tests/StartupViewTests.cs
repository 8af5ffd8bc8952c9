/*
 * Starts a GameClient against a server with no /info entry, so the server-info request gets a 404,
 * and checks the startup views. The init view shows first; after the failure the loading view
 * shows with a message box whose texts come from GameConstants.LoadingWords and whose OK button is
 * the topmost hit at its point. It then checks how the loading bar turns a percent into the fill's
 * anchor.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class StartupViewTests
    {
        [Fact]
        public void StartUpViewsFollowTheStatesAndShowTheMessageBox()
        {
            using (var server = new TestServer())
            {
                TestGame.Reset("{\"ResRawMode\": \"true\", \"DitchID\": \"7\", \"RootUrl\": \"" + server.Url + "info\"}");
                new GameObject("GameClient").AddComponent<GameClient>();
                EngineHost.RunFrame();
                var root = UIManager.GetInstance().GetCamera().transform.Find("_UIRoot");
                Assert.True(root.Find("InitView").gameObject.activeSelf);
                Assert.False(root.Find("InitLoadingView").gameObject.activeSelf);

                // The server info fails: a message box over the open loading view.
                Assert.True(TestGame.RunUntil(() => root.Find("InitMsgBox") != null));
                Assert.False(root.Find("InitView").gameObject.activeSelf);
                Assert.True(root.Find("InitLoadingView").gameObject.activeSelf);
                Assert.Equal(GameConstants.LoadingWords[1], root.Find("InitLoadingView/Text").GetComponent<Text>().text);
                var box = root.Find("InitMsgBox/Panel");
                Assert.Equal(GameConstants.LoadingWords[2], box.Find("Title").GetComponent<Text>().text);
                Assert.Equal(GameConstants.LoadingWords[3], box.Find("Content").GetComponent<Text>().text);
                Vector2 ok = UIRootKit.At(box.Find("OK"));
                // A raycast at the OK button's point returns the button itself, so nothing covers
                // it.
                Assert.Same(box.Find("OK").gameObject, UIManager.GetInstance().Raycast(ok.x, ok.y));

                var fill = (RectTransform)root.Find("InitLoadingView/Bar/Fill");
                // Percents are clamped: NaN shows as an empty bar and 2 as a full one.
                foreach (var (percent, shown) in new[] { (0.25f, 0.25f), (float.NaN, 0f), (2f, 1f) })
                {
                    InitModule.GetInstance().InitLoadingView.SetLoadingPercent(percent);
                    Assert.Equal(shown, fill.anchorMax.x);
                }
            }
        }
    }
}
