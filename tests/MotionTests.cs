using popsicklestickpuzzle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UI motion components, each seen where the scene uses it.
    /// </summary>
    public class MotionTests
    {
        /// <summary>
        /// Keeps the farthest its object has stood from the origin in x and y.
        /// </summary>
        private class Farthest : MonoBehaviour
        {
            public float Distance;

            private void Update()
            {
                // The sum |x| + |y| is kept as a running maximum. The camera ends back where it
                // started, so only the peak shows that it moved. For example, (0.2, −0.1) gives
                // 0.3.
                Distance = System.Math.Max(Distance, System.Math.Abs(transform.position.x) + System.Math.Abs(transform.position.y));
            }
        }

        private static float Y(Game game, string name)
        {
            return ((RectTransform)game[name].transform).anchoredPosition.y;
        }

        [Fact]
        public void TheTutorialsArrowsFadeInAndItsHintTextAndImageSlideIn()
        {
            using (var game = new Game(firstLaunch: true))
            {
                Assert.Equal(0f, Y(game, "textGameTitle"));
                // After four seconds the arrows have started to fade in (alpha above 0).
                game.Run("drag 0 4", "turn 0", "turn 0", "drag 0 4", "wait 4");
                Assert.True(game["WrapperArrow0Arrow0"].GetComponent<SpriteRenderer>().color.a > 0f);
                game.Run("drag 1 3", "drag 2 5");
                Assert.False(game["WrapperArrow0"].activeSelf);
                Assert.Equal("Try making a line with 3 sticks of the same color.", game.Text("textDirectionInfo"));
                Assert.Equal(0f, Y(game, "textDirectionInfo"));
                Assert.Equal(0f, Y(game, "imageDirectionInfo"));
            }
        }

        [Fact]
        public void TheMenuAndThePlayPanelsMoveAndTheMatchEffectsPlayOut()
        {
            using (var game = new Game())
            {
                Assert.Equal(1f, game["ImageGameTitle"].transform.localScale.x);
                // A screen 1920 high puts it at −576. It is compared to two decimals.
                Assert.Equal(-Screen.height * 0.3f, Y(game, "IndentationBottom"), 2);
                Assert.Equal(330f, Mathf.Round(game["Swiss"].transform.rotation.eulerAngles.z));
                Assert.Equal(45f, Mathf.Round(game["Test"].transform.rotation.eulerAngles.z));
                Assert.Equal("GooglePlayGames", game["ButtonLeaderboard"].GetComponent<Image>().sprite.name);
                // The panel waits off-screen two widths to the left: −2160 on a 1080-wide screen.
                // Once play starts it ends two widths to the right.
                Assert.Equal(-Screen.width * 2f, ((RectTransform)game["Panel"].transform).anchoredPosition.x);
                // 2.3 seconds give the background time to start turning.
                game.Run("wait 2.3");
                Assert.NotEqual(0f, game["ImageRotatableBackground"].transform.rotation.eulerAngles.z);

                game.Restore(JobTests.RowReady);
                game.Run("wait 1");
                Assert.Equal(Screen.width * 2f, ((RectTransform)game["Panel"].transform).anchoredPosition.x);
                Assert.Equal(0f, Y(game, "PanelGamePlay"));
                Assert.True(game.Get<ControllerMain>().ABUIE.IsSetted);
                Vector3 underCombo = Camera.main.ScreenToWorldPoint(game["ComboText"].transform.position);
                // The combo effect is placed at the world position of the combo text's screen
                // point, compared to three decimals.
                Assert.Equal(underCombo.y, game["ComboEffect"].transform.position.y, 3);
                Assert.Equal(1f, game["BackgroundList8"].transform.localScale.x);

                game.SetPiece(0, 5, 90);
                // Added before the drop so that every frame of the shake is recorded.
                Farthest shake = Camera.main.gameObject.AddComponent<Farthest>();
                game.Run("drag 0 2");
                Color colour = game.Scene.Holder.ColorList[5];
                // The match effects take the cleared line's colour (5), and by now the bubbles
                // have stopped and the line's width is back to 0.
                Assert.Equal(colour, game["BubbleEffectList2"].GetComponent<ParticleSystem>().startColor);
                Assert.False(game["BubbleEffectList2"].GetComponent<ParticleSystem>().isPlaying);
                Assert.Equal(colour, game["LineHEffect0"].GetComponent<LineRenderer>().material.color);
                Assert.Equal(0f, game["LineHEffect0"].GetComponent<LineRenderer>().startWidth);
                Assert.True(shake.Distance > 0f);
                // After the shake the camera is back at its resting position.
                Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
            }
        }

        [Fact]
        public void TheGameOverPanelGrowsWithOneTipAndTheLeaderboardIconFollowsThePlatform()
        {
            using (var game = new Game())
            {
                game.Restore(JobTests.Full);
                game.Run("wait 1");
                Assert.Equal(1f, game["GameOverPanel"].transform.localScale.x, 3);
                int tips = 0;
                // Exactly one of the three tips is shown each time.
                for (int i = 0; i < 3; i++)
                {
                    tips += game["Tip" + i].activeSelf ? 1 : 0;
                }
                Assert.Equal(1, tips);

                Application.platform = RuntimePlatform.IPhonePlayer;
                try
                {
                    game.Launch();
                    Assert.Equal("GameCenter", game["ButtonLeaderboard"].GetComponent<Image>().sprite.name);
                }
                finally
                {
                    // Put back even on failure, since other tests read the same static platform.
                    Application.platform = RuntimePlatform.Android;
                }
            }
        }
    }
}
