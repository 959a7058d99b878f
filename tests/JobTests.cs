/*
 * Each test builds a Game, which starts the scene on PlayerPrefs of its own, then drives it with
 * command strings and asserts on scene objects, PlayerPrefs and the lines the services print. The
 * commands click a named button, drag the piece at a spawn point into a slot, turn a piece, tap a
 * slot, or wait some seconds. Restore writes a board into the saved-game keys and clicks Play, so
 * a test can start from any layout. Launch inside a test is the app's next start on the same
 * prefs. Tests run one at a time because the game's statics and Application.platform are shared.
 */
using System.Collections.Generic;
using popsicklestickpuzzle;
using UnityEngine;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each thing the game does, driven through the example's scene and commands.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Every slot with three sticks of its own colour at 0°, 45° and 135°, but slots 0 and 1
        /// hold colour 5 at 90°: a stick of colour 5 at 90° in slot 2 completes row 0.
        /// </summary>
        internal const string RowReady = "0-0|0-45|5-90#1-0|1-45|5-90#2-0|2-45|2-135#3-0|3-45|3-135#4-0|4-45|4-135#5-0|5-45|5-135#6-0|6-45|6-135#7-0|7-45|7-135#0-0|0-45|0-135";

        /// <summary>
        /// Four sticks in every slot, one colour a slot, no colour three times in a line.
        /// </summary>
        internal const string Full = "0-0|0-45|0-90|0-135#1-0|1-45|1-90|1-135#2-0|2-45|2-90|2-135#3-0|3-45|3-90|3-135#4-0|4-45|4-90|4-135#5-0|5-45|5-90|5-135#6-0|6-45|6-90|6-135#7-0|7-45|7-90|7-135#0-0|0-45|0-90|0-135";

        /// <summary>
        /// The drop target of each slot carries this collider. The first tutorial step shows how
        /// the tests read it: slot 4 has it enabled and slot 0 does not.
        /// </summary>
        private static bool Open(Game game, int slot)
        {
            return game.Scene.Holder.DroppableList[slot].GetComponent<SphereCollider>().enabled;
        }

        [Fact]
        public void FirstLaunchRunsTheTutorialOnceThenNormalPlay()
        {
            // firstLaunch leaves the tutorial key unset, so the tutorial starts instead of the
            // main menu.
            using (var game = new Game(firstLaunch: true))
            {
                Assert.Equal("Place", game.Text("textDirectionInfo"));
                Assert.True(Open(game, 4));
                Assert.False(Open(game, 0));
                // The commands follow the tutorial's directions. Each text assert after a group of
                // commands checks which step the tutorial has reached.
                game.Run("drag 0 4", "turn 0", "turn 0", "drag 0 4");
                Assert.Equal("Place, Rotate & Align", game.Text("textDirectionInfo"));
                game.Run("turn 1", "turn 1", "drag 1 3", "turn 2", "turn 2", "turn 2", "drag 2 5");
                Assert.Equal("Continue", game.Text("textDirectionInfo"));
                game.Run("drag 0 1", "drag 1 7", "turn 2", "turn 2", "drag 2 3");
                // Finishing the tutorial must leave a normal board: three pieces waiting and all
                // nine slots open.
                Assert.Contains("Tutorial_Complete", game.Output());
                Assert.Equal(3, game.Scene.Drop.DraggableList.Count);
                for (int i = 0; i < 9; i++)
                {
                    Assert.True(Open(game, i));
                }

                // The next start must not repeat the tutorial. It opens at the menu with no pieces
                // spawned.
                game.Launch();
                Assert.True(game["MainMenuCanvas"].activeSelf);
                Assert.Empty(game.Scene.Drop.DraggableList);
            }
        }

        [Fact]
        public void PlayFadesToTheBoardWithThreePiecesWaiting()
        {
            using (var game = new Game())
            {
                Assert.True(game["MainMenuCanvas"].activeSelf);
                game.Run("click ButtonPlay");
                Assert.False(game["MainMenuCanvas"].activeSelf);
                // The anchored y is checked as exactly 0, so any slide of the panel must have
                // finished by the time the click returns.
                Assert.Equal(0f, ((RectTransform)game["PanelGamePlay"].transform).anchoredPosition.y);
                for (int i = 0; i < 9; i++)
                {
                    Assert.True(Open(game, i));
                }
                for (int k = 0; k < 3; k++)
                {
                    Assert.NotNull(game.Host.PieceAt(k));
                }
            }
        }

        [Fact]
        public void APieceGoesInOnlyWhereItFitsElseItReturns()
        {
            using (var game = new Game())
            {
                // Slot 0 already holds all four angles, 0, 45, 90 and 135, so no stick of any
                // piece can go in. The other eight slots are empty.
                game.Restore("0-0|1-45|2-90|3-135");
                string piece = Game.Sticks(game.Host.PieceAt(0).transform);
                game.Run("drag 0 0");
                Assert.Equal("0@0 1@45 2@90 3@135", game.Slot(0));
                // After a refused drop, the piece is back at spawn point 0 with the same sticks at
                // the same angles.
                Assert.Equal(piece, Game.Sticks(game.Host.PieceAt(0).transform));
                game.Run("drag 0 1");
                // The same piece fits the empty slot 1. Its sticks land there unchanged, and two
                // pieces remain.
                Assert.Equal(piece, game.Slot(1));
                Assert.Equal(2, game.Scene.Drop.DraggableList.Count);
            }
        }

        [Fact]
        public void ATapTurnsASlotOrAPieceBy45Degrees()
        {
            using (var game = new Game())
            {
                // The slot holds one stick at 0 and one at 90. Angles are read modulo 180, because
                // Sticks rounds eulerAngles.z and the expected values stay below 180.
                game.Restore("0-0|1-90");
                game.Run("tap 0");
                // One tap takes 0 to 135 and 90 to 45, which is a 45° step back on the 0 to 180
                // scale.
                Assert.Equal("0@135 1@45", game.Slot(0));
                Transform piece = game.Host.PieceAt(1).transform;
                float before = piece.GetChild(0).rotation.eulerAngles.z;
                game.Run("turn 1");
                // A piece turns the same way: 0 becomes 135. Round is applied to the new angle
                // only, so this holds only if before is already a whole degree.
                Assert.Equal((before + 135f) % 180f, Mathf.Round(piece.GetChild(0).rotation.eulerAngles.z));
            }
        }

        [Fact]
        public void ThreeInARowScoreAndGoAndTheScoreCountsUp()
        {
            using (var game = new Game())
            {
                // RowReady has colour 5 at 90° in slots 0 and 1. SetPiece makes the one-stick
                // piece at spawn point 0 colour 5 at 90°, so dropping it into slot 2 lines up
                // three of them.
                game.Restore(RowReady);
                game.SetPiece(0, 5, 90);
                game.Run("drag 0 2");
                // All three colour-5 sticks at 90° are gone, including the one just placed. Slot 2
                // is back to its three starting sticks.
                Assert.Equal("0@0 0@45", game.Slot(0));
                Assert.Equal("1@0 1@45", game.Slot(1));
                Assert.Equal("2@0 2@45 2@135", game.Slot(2));
                // Three sticks cleared give a score of 3. The best-score label follows at once
                // because no earlier best exists in these prefs.
                Assert.Equal(3, game.Get<ControllerScore>().CurrentScore);
                Assert.Equal("3", game.Text("ScoreText"));
                Assert.Equal("3", game.Text("BestScoreGamePlay"));
            }
        }

        [Fact]
        public void ThreePlacedPiecesBringANewSetAndEveryThirdSetWidensTheColours()
        {
            using (var game = new Game())
            {
                game.Run("click ButtonPlay");
                var first = new List<GameObject>(game.Scene.Drop.DraggableList);
                // Filling the first three slots from the three spawn points places the whole
                // opening set, which triggers a new set.
                game.Run("drag 0 0", "drag 1 1", "drag 2 2");
                Assert.Equal(3, game.Scene.Drop.DraggableList.Count);
                // None of the new pieces is one of the old GameObjects, so the set is created anew
                // rather than reused.
                Assert.DoesNotContain(game.Scene.Drop.DraggableList, first.Contains);
                // The range stays at 3 when the second set appears. It becomes 4 only when the
                // third set appears, after the second set is placed.
                Assert.Equal(3, game.Get<ControllerCreate>().ColorMaxRange);
                game.Run("drag 0 3", "drag 1 4", "drag 2 5");
                Assert.Equal(4, game.Get<ControllerCreate>().ColorMaxRange);
            }
        }

        [Fact]
        public void WhenNothingFitsAndNoMatchIsPossibleTheGameIsOver()
        {
            using (var game = new Game())
            {
                // Every slot of Full holds all four angles, so no piece fits anywhere. Restore's
                // Play therefore ends the game at once.
                game.Restore(Full);
                Assert.True(game["GameOverPanel"].activeSelf);
                Assert.True(game["ButtonWatchVideo"].activeSelf);
                // The analytics event shows the game ended with a continue still offered.
                Assert.Contains("GameOverWithContinue", game.Output());
            }
        }

        [Fact]
        public void WatchingTheVideoClearsFourSlotsAndLettingItRunOutEndsTheGame()
        {
            using (var game = new Game())
            {
                game.Restore(Full);
                // Watching the video is the continue. It empties slots 1, 3, 5 and 7 and leaves
                // the rest, such as slot 0, full.
                game.Run("click ButtonWatchVideo");
                Assert.False(game["GameOverPanel"].activeSelf);
                foreach (int slot in new[] { 1, 3, 5, 7 })
                {
                    Assert.Equal("", game.Slot(slot));
                }
                Assert.Equal("0@0 0@45 0@90 0@135", game.Slot(0));
                // The freed slot 1 now takes a piece, so play goes on with two pieces left.
                game.Run("drag 0 1");
                Assert.Equal(2, game.Scene.Drop.DraggableList.Count);

                // A fresh start gives the second half its own game-over. Output is emptied so that
                // the asserts after the wait see only what the wait produced.
                game.Launch();
                game.Restore(Full);
                game.Output();
                // Letting five seconds pass without watching withdraws the offer. The final
                // game-over image, an interstitial and the play-time event follow.
                game.Run("wait 5");
                Assert.False(game["ButtonWatchVideo"].activeSelf);
                Assert.True(game["GameOverImage"].activeSelf);
                string output = game.Output();
                Assert.Contains("[AdMob] interstitial shown", output);
                Assert.Contains("Time_GamePlay", output);
            }
        }

        [Fact]
        public void RestartStartsAFreshGameAndHomeReturnsToTheMenu()
        {
            using (var game = new Game())
            {
                // The restored score of 40 lets the reset to 0 after restart show.
                game.Restore(Full, 40);
                game.Run("click ButtonRestart");
                Assert.False(game["GameOverPanel"].activeSelf);
                Assert.Equal("", game.Slot(0));
                Assert.Equal(0, game.Get<ControllerScore>().CurrentScore);
                // Restart clears the board, the score and the pieces, and creates a new set of
                // three.
                Assert.Equal(3, game.Scene.Drop.DraggableList.Count);

                game.Launch();
                game.Restore(Full);
                // The offer must expire first, after a five-second wait, before the button back to
                // the menu is clicked.
                game.Run("wait 5", "click ButtonReturnMainMenu");
                Assert.True(game["MainMenuCanvas"].activeSelf);
                Assert.False(game["GameOverPanel"].activeSelf);
                // Going home from a finished game clears the saved-game flag, so Play will not
                // resume that board.
                Assert.Equal(0, PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist));
            }
        }

        [Fact]
        public void PauseShowsTheMenuPlayResumesTheBoardAndResetStartsOver()
        {
            using (var game = new Game())
            {
                // One piece is placed, so there is both a board and a two-piece set to resume.
                game.Run("click ButtonPlay", "drag 0 0");
                string board = game.Slot(0);
                game.Run("click ButtonPause");
                Assert.True(game["MainMenuCanvas"].activeSelf);
                Assert.True(game["ButtonReset"].activeSelf);
                // Pausing saves the game, and the menu then offers ButtonReset next to Play.
                Assert.Equal(1, PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist));
                game.Run("click ButtonPlay");
                Assert.False(game["MainMenuCanvas"].activeSelf);
                // Play from the pause menu resumes rather than restarting: slot 0 and the two
                // remaining pieces come back.
                Assert.Equal(board, game.Slot(0));
                Assert.Equal(2, game.Scene.Drop.DraggableList.Count);
                // Reset from the pause menu starts a new game straight away, with an empty board
                // and three new pieces.
                game.Run("click ButtonPause", "click ButtonReset");
                Assert.False(game["MainMenuCanvas"].activeSelf);
                Assert.Equal("", game.Slot(0));
                Assert.Equal(3, game.Scene.Drop.DraggableList.Count);
            }
        }

        [Fact]
        public void TheBoardSavedInTheBackgroundComesBackOnTheNextLaunch()
        {
            using (var game = new Game())
            {
                game.Restore(RowReady);
                game.SetPiece(0, 5, 90);
                // The row is cleared for a score of 3, and a second piece is dropped on slot 0.
                // The board saved is therefore not the restored one.
                game.Run("drag 0 2", "drag 1 0");
                var board = new List<string>();
                var colours = new List<Color>();
                // RowReady leaves at least two sticks in every slot, so GetChild(0) exists for all
                // nine slots.
                for (int i = 0; i < 9; i++)
                {
                    board.Add(game.Slot(i));
                    colours.Add(game.Scene.Holder.WrapperSticksList[i].transform.GetChild(0).GetComponent<Stick>().StickColor);
                }
                // The pause and quit commands come before Launch, so the board and score must
                // already be written to PlayerPrefs by then, without any pause button click.
                game.Run("pause", "quit");

                game.Launch();
                Assert.True(game["ButtonReset"].activeSelf);
                game.Run("click ButtonPlay");
                // The score of 3 and each slot's sticks and colours come back from the saved keys.
                Assert.Equal(3, game.Get<ControllerScore>().CurrentScore);
                for (int i = 0; i < 9; i++)
                {
                    Assert.Equal(board[i], game.Slot(i));
                    Assert.Equal(colours[i], game.Scene.Holder.WrapperSticksList[i].transform.GetChild(0).GetComponent<Stick>().StickColor);
                }
            }
        }

        [Fact]
        public void TheBestScoreIsKeptAcrossLaunches()
        {
            using (var game = new Game())
            {
                game.Restore(RowReady);
                game.SetPiece(0, 5, 90);
                // The row clear sets the best score to 3. No pause or quit comes before Launch, so
                // the best score is written as it is reached.
                game.Run("drag 0 2");
                game.Launch();
                Assert.Equal("3", game.Text("BestScoreMainMenu"));
                Assert.Equal("3", game.Text("BestScoreGamePlay"));
            }
        }

        [Fact]
        public void ColourBlindModeRecoloursEveryStickFromTheOtherPalette()
        {
            using (var game = new Game())
            {
                // The colour-blind switch is reached from the pause menu with one piece placed.
                // This covers sticks both on the board and in waiting pieces.
                game.Run("click ButtonPlay", "drag 0 0", "click ButtonPause", "click ButtonSettings", "click ButtonColorBlind");
                Holder holder = game.Scene.Holder;
                var sticks = new List<Stick>(holder.WrapperSticksList[0].GetComponentsInChildren<Stick>());
                game.Scene.Drop.DraggableList.ForEach(p => sticks.AddRange(p.GetComponentsInChildren<Stick>()));
                // A stick's ID indexes the palette: ColorBlindList while the mode is on, ColorList
                // after switching it back.
                Assert.All(sticks, s => Assert.Equal(holder.ColorBlindList[s.ID], s.StickColor));
                Assert.Equal("ColorBlindOff", game["ButtonColorBlind"].GetComponent<Image>().sprite.name);
                game.Run("click ButtonColorBlind");
                Assert.All(sticks, s => Assert.Equal(holder.ColorList[s.ID], s.StickColor));
            }
        }

        [Fact]
        public void TheThemeSwitchesAndIsRemembered()
        {
            using (var game = new Game())
            {
                Color day = Camera.main.backgroundColor;
                // The theme toggle is read through the camera background and the score text
                // colour.
                game.Run("click ButtonSettings", "click ButtonDayNight");
                Assert.Equal("1E2431", ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor));
                Assert.Equal("E1E1E1", ColorUtility.ToHtmlStringRGB(game["ScoreText"].GetComponent<Text>().color));
                // The dark theme survives a new start, and a second toggle brings back the exact
                // colour read before the first one.
                game.Launch();
                Assert.Equal("1E2431", ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor));
                game.Run("click ButtonSettings", "click ButtonDayNight");
                Assert.Equal(day, Camera.main.backgroundColor);
            }
        }

        [Fact]
        public void TheSoundButtonMutesAndUnmutesTheEffects()
        {
            using (var game = new Game())
            {
                // Sound is muted from the settings before the game starts. The Output call then
                // drops what Play printed, so only the drag's lines are checked.
                game.Run("click ButtonSettings", "click ButtonSound", "click ButtonPlay");
                game.Output();
                game.Run("drag 0 0");
                Assert.DoesNotContain("[Sound]", game.Output());
                // Unmuting during play makes the next placement play its sound.
                game.Run("click ButtonSound", "drag 1 1");
                Assert.Contains("[Sound] SFXPlace", game.Output());
            }
        }

        [Fact]
        public void RateUsOpensOnTheThirdLaunchAndThanksOnceRated()
        {
            using (var game = new Game())
            {
                // The constructor's Launch plus these two make three starts. The dialog opens one
                // second into the third.
                game.Launch();
                game.Launch();
                game.Run("wait 1");
                Assert.True(game["CanvasRateUs"].activeSelf);
                // Continue stays disabled until a star is chosen.
                Assert.False(game["ButtonRateUsContinue"].GetComponent<Button>().interactable);
                // StarButtonList4 is stored as a rating of 5, so the stars are numbered from 0.
                game.Run("click StarButtonList4", "click ButtonRateUsContinue");
                Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.stickgame", game.Output());
                Assert.True(game["TextThankYou"].activeSelf);
                // The thanks stays up for under two seconds. After the wait the dialog is closed.
                game.Run("wait 2");
                Assert.False(game["CanvasRateUs"].activeSelf);
                Assert.Equal(5, PlayerPrefs.GetInt(ControllerRateUs.PlayerPrefKey_UserRate));
            }
        }

        [Fact]
        public void TheLeaderboardSignsInReportsTheBestScoreAndShows()
        {
            using (var game = new Game())
            {
                // The best score is written straight to PlayerPrefs after the launch, so the
                // leaderboard reads it at click time.
                PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyBestScore, 42);
                game.Run("click ButtonLeaderboard");
                string output = game.Output();
                Assert.Contains("[PlayGames] signed in", output);
                Assert.Contains("[PlayGames] score 42 reported to YOUR_LEADERBOARD_ID", output);
                Assert.Contains("[PlayGames] leaderboard YOUR_LEADERBOARD_ID: 42", output);
                // A successful sign-in is remembered in PlayerPrefs, which the last test uses for
                // a silent sign-in.
                Assert.Equal(1, PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyGameServices));
            }
        }

        [Fact]
        public void NoAdsIsDeclinedUnlessTheStoreLetsItThroughThenAdsStop()
        {
            using (var game = new Game())
            {
                // The first NoAds attempt is declined and leaves IsPurchased false.
                game.Run("click ButtonPlay", "click ButtonPause", "click ButtonNoAds");
                Assert.Contains("declined", game.Output());
                Assert.False(ControllerPurchase.IsPurchased);

                // Purchases are refused unless AllowNextPurchase is set before the click.
                StandInStore.AllowNextPurchase = true;
                game.Run("click ButtonNoAds");
                string output = game.Output();
                Assert.Contains("[AdMob] banner hidden", output);
                Assert.Contains("[GameAnalytics] business USD 199", output);
                // A full set is played after the purchase. Neither an interstitial nor a banner
                // may appear.
                game.Run("click ButtonPlay", "drag 0 0", "drag 1 1", "drag 2 2");
                output = game.Output();
                Assert.DoesNotContain("interstitial shown", output);
                Assert.DoesNotContain("banner", output);
                game.Run("click ButtonPause", "click ButtonNoAds");
                // A second NoAds click after buying shows the already-purchased feedback at full
                // scale. The x of Vector3.one is 1.
                Assert.Equal(Vector3.one.x, game["AlreadyPurchasedFeedback"].transform.localScale.x);

                // An App Store receipt carries no Google Play payload, so no such event is sent.
                Application.platform = RuntimePlatform.IPhonePlayer;
                // Launch restores only the game assembly's statics, not Application.platform. The
                // finally block puts Android back so that later tests start from it.
                try
                {
                    game.Launch();
                    StandInStore.AllowNextPurchase = true;
                    game.Run("click ButtonPlay", "click ButtonPause", "click ButtonNoAds");
                    Assert.True(ControllerPurchase.IsPurchased);
                    Assert.DoesNotContain("[GameAnalytics] business", game.Output());
                }
                finally
                {
                    Application.platform = RuntimePlatform.Android;
                }
            }
        }

        [Fact]
        public void AnInterstitialOnANewGameAndABannerOnlyDuringPlay()
        {
            using (var game = new Game())
            {
                // Starting a game shows an interstitial and loads a banner.
                game.Run("click ButtonPlay");
                string output = game.Output();
                Assert.Contains("[AdMob] interstitial shown", output);
                Assert.Contains("[AdMob] banner loaded", output);
                game.Run("click ButtonPause");
                // Pausing hides the banner, which matches the test name: a banner only during
                // play.
                Assert.Contains("[AdMob] banner hidden", game.Output());
            }
        }

        [Fact]
        public void SettingsAboutAndHowToPlayOpen()
        {
            using (var game = new Game())
            {
                // Opening About and How To Play from the settings leaves all three canvases
                // active. None of these clicks closes the others.
                game.Run("click ButtonSettings", "click ButtonAbout", "click ButtonHowToPlay");
                Assert.True(game["SettingsCanvas"].activeSelf);
                Assert.True(game["AboutCanvas"].activeSelf);
                Assert.True(game["HowToPlayCanvas"].activeSelf);
            }
        }

        [Fact]
        public void TheLinksOpenTheirAddresses()
        {
            using (var game = new Game())
            {
                // Seven buttons are clicked and five addresses are checked. The Contains asserts
                // do not tie an address to a particular button.
                game.Run("click ButtonAbout", "click ButtonStore", "click ButtonWeb", "click ButtonFacebookPage", "click ButtonInstagram", "click ButtonSettings", "click ButtonRestoreIAP");
                string output = game.Output();
                Assert.Contains("[OpenURL] https://play.google.com/store/apps/dev?id=0000000000000000000", output);
                Assert.Contains("[OpenURL] https://www.examplestudio.example/", output);
                Assert.Contains("[OpenURL] fb://page/100000000000000/", output);
                Assert.Contains("[OpenURL] https://www.instagram.com/examplestudio", output);
                Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.examplestudio.popsiclesticks", output);
            }
        }

        [Fact]
        public void TheServicesStartAndSignInSilentlyAfterAnEarlierSignIn()
        {
            using (var game = new Game())
            {
                // Output still holds everything printed since the constructor's Launch. The
                // services start at once, but without an earlier sign-in there is no sign-in.
                string output = game.Output();
                Assert.Contains("[Facebook] app activated", output);
                Assert.Contains("[OneSignal] started", output);
                Assert.Contains("[PlayGames] activated", output);
                Assert.DoesNotContain("signed in", output);
                game.Run("click ButtonPlay");
                Assert.Contains("[GameAnalytics] design Click_Play", game.Output());
                // With the remembered sign-in flag set, the next start signs in to Play Games
                // without a click.
                PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyGameServices, 1);
                game.Launch();
                Assert.Contains("[PlayGames] signed in", game.Output());
            }
        }
    }
}
