/*
 * Runs the game flow by wiring together sibling controller components. UI buttons only set
 * GameState, save or clear stored data, and start the image fade. The real state change happens in
 * FadeHalfCompleteHandler while the screen is covered: it clears the board, loads a saved game,
 * resumes or pauses. Drop, rotate and set-creation events each run a match check and then
 * CheckEnd, which shows game over when no match and no move remain. Along the way it keeps combo
 * scoring, play-time analytics, ads and the one-time tutorial.
 */
using GameAnalyticsSDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
namespace popsicklestickpuzzle
{
    public class ControllerMain : MonoBehaviour
    {
        public GameObject StickPrefab;
        public List<ControllerBubbleEffect> SomeEffectList;
        public List<ControllerLine> SomeLineEffectList;
        public ControllerBubbleEffect ComboEffect;
        public AlignByUIElement ABUIE;

        bool isColorBlindModeOn;

        /// <summary>
        /// The setter forwards the value to ctrlColorBlindMode, so assign through the property
        /// rather than the field to keep both in step; loading a save reads it to choose
        /// ColorBlindList or ColorList.
        /// </summary>
        public bool IsColorBlindModeOn
        {
            get
            {
                return isColorBlindModeOn; 
            }
            set
            {
                isColorBlindModeOn = value;
                ctrlColorBlindMode.SwitchColor(isColorBlindModeOn);
            }
        }

        /// <summary>
        /// Button handlers set this before a fade, and FadeHalfCompleteHandler reads it at the fade
        /// midpoint to decide what to rebuild.
        /// </summary>
        private enum GameStateEnum { Menu, NewGame, Resume, Pause, ResetGame }

        GameStateEnum gameState;

        GameStateEnum GameState
        {
            get
            {
                return gameState;
            }
            set
            {
                gameState = value;
            }
        }

        Holder holder;

        private ControllerDrop ctrlDrop;
        private ControllerCreate ctrlCreate;
        private ControllerMatch ctrlMatch;
        private ControllerMatchOrMoveExist ctrlMatchOrMoveExist;
        private ControllerScore ctrlScore;
        private ControllerUI ctrlUI;
        private ControllerUnityAd ctrlUnityAd;
        private ControllerImageFade ctrlImageFade;
        private ControllerTutorial ctrlTutorial;
        private ControllerBestScore ctrlBestScore;
        private ControllerSave ctrlSave;
        private ControllerRateUs ctrlRateUs;
        private ControllerColorBlindMode ctrlColorBlindMode;
        private ControllerSFX ctrlSFX;
        private ControllerAdMob ctrlAdMob;
        private ControllerPurchase ctrlPurchase;

        /// <summary>
        /// Each get re-reads PlayerPrefs and each set writes through, so PlayedGameCount++ stores
        /// the incremented count at once; a missing key reads as 0.
        /// </summary>
        private int PlayedGameCount
        {
            get
            {
                playedGameCount = PlayerPrefs.GetInt(GameProperties.PlayerPrefKey_PlayedGameCount);
                return playedGameCount;
            }
            set
            {
                playedGameCount = value;
                PlayerPrefs.SetInt(GameProperties.PlayerPrefKey_PlayedGameCount, playedGameCount);
            }
        }

        /// <summary>
        /// The setter drives the combo display: a value above 1 shows text like "x3" and starts
        /// ComboEffect; 0 or 1 clears the text and stops the effect. The effect calls run only once
        /// ABUIE.IsSetted is true.
        /// </summary>
        private int ComboCounter
        {
            get
            {
                return comboCounter;
            }
            set
            {
                comboCounter = value;
                
                if (comboCounter > 1)
                {
                    ctrlUI.ComboText.text = "x" + comboCounter;
                    if (ABUIE.IsSetted)
                    ComboEffect.StartEffect();
                }
                else
                {
                    ctrlUI.ComboText.text = string.Empty;
                    if (ABUIE.IsSetted)
                    ComboEffect.StopEffect();
                }
            }
        }

        /// <summary>
        /// Start time of the current play stretch; play time is reported as Time.time -
        /// gamePlayStartTime + gamePlayTimeUntilPause. Example: play 30 s and pause (until-pause
        /// 30), resume at t=100, game over at t=120: 20 + 30 = 50 s.
        /// </summary>
        float gamePlayStartTime;
        float gamePlayTimeUntilPause;

        /// <summary>
        /// Set once the continue video has finished; while true, CheckEnd offers no second
        /// continue. New game, reset and return to menu clear it.
        /// </summary>
        bool isWatchedVideo;

        bool tutorialMode;

        /// <summary>
        /// Every controller is fetched from this same GameObject, so each must be attached to it
        /// for the later calls to work.
        /// </summary>
        private void Awake()
        {
            holder = GetComponent<Holder>();
            ctrlDrop = GetComponent<ControllerDrop>();
            ctrlCreate = GetComponent<ControllerCreate>();
            ctrlMatch = GetComponent<ControllerMatch>();
            ctrlMatchOrMoveExist = GetComponent<ControllerMatchOrMoveExist>();
            ctrlScore = GetComponent<ControllerScore>();
            ctrlUI = GetComponent<ControllerUI>();
            ctrlUnityAd = GetComponent<ControllerUnityAd>();
            ctrlImageFade = GetComponent<ControllerImageFade>();
            ctrlTutorial = GetComponent<ControllerTutorial>();
            ctrlBestScore = GetComponent<ControllerBestScore>();
            ctrlSave = GetComponent<ControllerSave>();
            ctrlRateUs = GetComponent<ControllerRateUs>();
            ctrlColorBlindMode = GetComponent<ControllerColorBlindMode>();
            ctrlSFX = GetComponent<ControllerSFX>();
            playedGameCount = PlayerPrefs.GetInt(GameProperties.PlayerPrefKey_PlayedGameCount);
            ctrlAdMob = GetComponent<ControllerAdMob>();
            ctrlPurchase = GetComponent<ControllerPurchase>();
        }

        private void Start()
        {
            // The tutorial runs whenever the stored value is not "Off", which includes a key never
            // written. "Off" is stored straight away, so the tutorial appears on one launch only.
            if (PlayerPrefs.GetString(GameProperties.PlayerPrefsKeyTotorialMode) != "Off")
            {
                PlayerPrefs.SetString(GameProperties.PlayerPrefsKeyTotorialMode, "Off");
                tutorialMode = true;
                ctrlDrop.TutorialMode = tutorialMode;
                // Tutorial-created sets go through the same CreateCompleteHandler as normal sets,
                // so end checks apply during the tutorial too.
                ctrlTutorial.OnCreateCompleteEvent.AddListener(CreateCompleteHandler);
                ctrlTutorial.OnCreateNewSetEvent.AddListener(CreateNewSetTutorialHandler);
                ctrlTutorial.Activate();
            }
            else
            {
                ctrlUI.MainMenuCanvas.gameObject.SetActive(true);
                GameState = GameStateEnum.Menu;

                //------ 최초 실행 후 2번째 실행부터, 3회 실행마다 신규 유저일 경우 평가창 노출
                OpenRateUsePanel();

                //------ 처음이 아니라, 이전 세이브파일이 존재할 경우 Reset 버튼 활성화
                if (PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist) == 1)
                {
                    ctrlUI.ButtonReset.gameObject.SetActive(true);
                }
            }

            

            #region EventHandler Add

            //------ holder.DroppableList에 새로운 Set을 드랍했을 때, 일어날 작업들을 처리해주는 핸들러.
            ctrlDrop.OnRotateStartEvent.AddListener(RotateStartHandler);
            // These subscriptions run after both branches, so menu and tutorial launches share the
            // same gameplay handlers.
            ctrlDrop.OnDropSuccessEvent.AddListener(DropSuccessHandler);
            ctrlDrop.OnCreateNewSetEvent.AddListener(CreateNewSetHandler);

            //------ 새로운 스틱 Set이 생성 준비가 완료되었을 때, 일어날 작업들을 처리해주는 핸들러.
            ctrlCreate.OnCreateCompleteEvent.AddListener(CreateCompleteHandler);

            //------ 스틱을 회전시키고 일어나는 이벤트들을 핸들링하기 위한 코드.
            for (int i = 0; i < holder.WrapperSticksList.Count; i++)
            {
                // Every wrapper must carry a Rotatable; its rotation start plays the sound and its
                // completion triggers a match check.
                holder.WrapperSticksList[i].GetComponent<Rotatable>().OnRotateCompleteEvent.AddListener(RotateCompleteHandler);
                holder.WrapperSticksList[i].GetComponent<Rotatable>().OnRotateStartEvent.AddListener(RotateStartHandler);
            }

            //------ Match 이벤트 발생 시 ScoreManager의 점수를 증가시키는 핸들러.
            ctrlMatch.OnScoreAddEvent.AddListener(OnScoreAddHandler);

            ctrlUI.OnShowAdEvent.AddListener(ShowUnityAdHandler);

            ctrlUI.OnRemoveSomeSticksEvent.AddListener(RemoveSomeSticksHandler);

            ctrlUI.OnButtonPlayEvent.AddListener(ButtonPlayHandler);

            ctrlUI.OnButtonPauseEvent.AddListener(ButtonPauseHandler);

            ctrlUI.OnButtonResetEvent.AddListener(ButtonResetHandler);

            ctrlUI.OnButtonRestartEvent.AddListener(ButtonRestartHandler);

            ctrlUI.OnButtonReturnMainMenuEvent.AddListener(ButtonReturnMainMenuHandler);

            ctrlUI.OnWatchVideoCountFinishEvent.AddListener(WatchVideoCountFinishHandler);

            ctrlUnityAd.OnUnityAdFinishedEvent.AddListener(UnityAdFinishedHandler);

            ctrlImageFade.OnFadeHalfCompleteEvent.AddListener(FadeHalfCompleteHandler);

            ctrlPurchase.OnPruchaseComplete.AddListener(OnPruchaseCompleteHandler);
            #endregion
        }

        private void OnPruchaseCompleteHandler()
        {
            ctrlAdMob.HideBanner();
        }

        /// <summary>
        /// Reports the total play time with the same formula CheckEnd uses, then zeroes the paused
        /// portion so it is not counted twice.
        /// </summary>
        private void WatchVideoCountFinishHandler()
        {
            float gamePlayDuration = Time.time - gamePlayStartTime + gamePlayTimeUntilPause;
            gamePlayTimeUntilPause = 0;

            GameAnalytics.NewDesignEvent(GameProperties.GA_Time_GamePlay, gamePlayDuration);
        }

        private void RotateStartHandler()
        {
            ctrlSFX.PlaySFX(ctrlSFX.SFXRotate);
        }

        /// <summary>
        /// The stored count is incremented first and then tested. The panel opens on counts 3, 6, 9
        /// and so on, and only while the user has not rated; counts such as 2 or 4 do nothing.
        /// </summary>
        private void OpenRateUsePanel()
        {
            PlayedGameCount++;
            if (PlayedGameCount > 1 && PlayedGameCount % 3 == 0 && ControllerRateUs.UserRate == ControllerRateUs.RateState.Non_Rated)
            {
                ctrlRateUs.OpenPanel();
            }
        }

        /// <summary>
        /// Only sets state and clears the save; FadeHalfCompleteHandler's Menu branch clears the
        /// board once the screen is covered.
        /// </summary>
        private void ButtonReturnMainMenuHandler()
        {
            GameState = GameStateEnum.Menu;
            isWatchedVideo = false;
            ctrlSave.DataClear(); // 이어하기 실패 시 데이터 비우기

            ctrlImageFade.Fade();
        }

        private void ButtonRestartHandler()
        {
            ButtonResetHandler();
        }

        /// <summary>
        /// When the app goes to the background during live play, the game is saved and the menu is
        /// shown in Pause state. This is skipped on the menu, on game over, in the tutorial, and
        /// when leaving through an ad. On return, Play moves Pause to Resume.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            Debug.Log("OnApplicationPause pause : " + pause + " | ctrlAdMob.LeavedAppWithAd : " + ctrlAdMob.LeavedAppWithAd);
            if (pause && !ctrlUI.MainMenuCanvas.gameObject.activeSelf && !ctrlUI.GameOverPanel.gameObject.activeSelf && !tutorialMode && !ctrlAdMob.LeavedAppWithAd)
            {
                ctrlSave.DataCreate();
                GameState = GameStateEnum.Pause;
                ctrlUI.MainMenuCanvas.gameObject.SetActive(true);
                ctrlUI.ButtonReset.gameObject.SetActive(true);
                ctrlAdMob.HideBanner();
            }
        }

        private void ButtonResetHandler()
        {
            isWatchedVideo = false;
            ctrlSave.DataClear(); // 이어하기 실패 시 데이터 비우기
            GameState = GameStateEnum.ResetGame;

            ctrlImageFade.Fade();
        }

        /// <summary>
        /// Saves before fading so the board can be restored later; the Pause branch at the midpoint
        /// records the elapsed play time.
        /// </summary>
        private void ButtonPauseHandler()
        {
            ctrlSave.DataCreate();

            GameState = GameStateEnum.Pause;

            ctrlImageFade.Fade();
        }

        /// <summary>
        /// Menu becomes NewGame. Pause becomes Resume and discards the save, since the board is
        /// still in the scene. Other states keep their value, so the fade midpoint runs that
        /// state's branch again.
        /// </summary>
        private void ButtonPlayHandler()
        {
            switch (GameState)
            {
                case GameStateEnum.Menu:
                    GameState = GameStateEnum.NewGame;
                    break;
                case GameStateEnum.NewGame:
                    break;
                case GameStateEnum.Resume:
                    break;
                case GameStateEnum.Pause:
                    ctrlSave.DataClear();
                    GameState = GameStateEnum.Resume;
                    break;
                default:
                    break;
            }

            ctrlImageFade.Fade();
        }

        /// <summary>
        /// Called while the fade panel covers the screen, so board rebuilds and panel swaps are
        /// hidden. Each branch loops over 9 cells, so the Holder lists need at least 9 entries.
        /// </summary>
        private void FadeHalfCompleteHandler()
        {
            switch (GameState)
            {
                // Back to menu: hides the banner, resets scores and combo, re-enables every cell
                // and destroys all sticks. Destroy is deferred to the end of the frame, which is
                // enough here because no new set is created in this branch.
                case GameStateEnum.Menu:
                    ctrlAdMob.HideBanner();
                    
                    gamePlayTimeUntilPause = 0;
                    
                    ctrlUI.MainMenuCanvas.gameObject.SetActive(true);
                    ctrlUI.GameOverPanel.SetActive(false);

                    ctrlScore.CurrentScore = 0;
                    ctrlUI.CurrentScore = 0;
                    ctrlUI.NewScore = 0;
                    ComboCounter = 0;

                    ctrlCreate.ResetCustom();
                    ctrlDrop.ResetCustom();

                    for (int i = 0; i < 9; i++)
                    {
                        holder.DroppableList[i].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[i].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[i].GetComponent<CircleCollider2D>().enabled = true;

                        int childCount = holder.WrapperSticksList[i].transform.childCount;
                        for (int j = childCount - 1; j > -1; j--)
                        {
                            Destroy(holder.WrapperSticksList[i].transform.GetChild(j).gameObject);
                        }
                    }
                    break;
                // Starts play, either from the stored game when the saved-data flag is 1 or from
                // an empty board.
                case GameStateEnum.NewGame:
                    ShowAd();
                    ctrlAdMob.RequestBanner();

                    gamePlayTimeUntilPause = 0;
                    gamePlayStartTime = Time.time;
                    isWatchedVideo = false;
                    ctrlUI.MainMenuCanvas.gameObject.SetActive(false);

                    #region 이전 데이터 있는지 검사
                    // Example: flag 0 gives score 0; flag 1 with a stored score of 120 starts at
                    // 120.
                    ctrlScore.CurrentScore = PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist) == 0 ? 0 : PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyDataScore);

                    ctrlUI.CurrentScore = ctrlScore.CurrentScore;
                    ctrlUI.NewScore = ctrlScore.CurrentScore;
                    if (PlayerPrefs.GetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist) == 1)
                    {
                        Debug.Log("_____ SavedData Loading _____");
                        Debug.Log("_____ Score : " + PlayerPrefs.GetString(GameProperties.PlayerPrefsKeyDataScore));
                        Debug.Log("_____ WrapperStick : " + PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataWrapperStick));
                        Debug.Log("_____ Stick : " + PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataStick));
                        Debug.Log("_____ SetCreateCounter : " + PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataSetCreateCounter));
                        Debug.Log("_____ ColorMaxRange : " + PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataColorMaxRange));
                        Debug.Log("_____ ColorList : " + PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataColorList));
                        Debug.Log("_____ DataExist : " + PlayerPrefs.GetString(GameProperties.PlayerPrefsKeyIsSavedDataExist));

                        // Colors are stored '|'-separated as hex without '#'. Entry i restores
                        // holder.ColorList[i], so the string needs at least ColorList.Count
                        // entries.
                        string dataColorList = PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataColorList);
                        string[] dataColorSplit = dataColorList.Split('|');
                        for (int i = 0; i < holder.ColorList.Count; i++)
                        {
                            Color c;
                            ColorUtility.TryParseHtmlString("#" + dataColorSplit[i], out c);
                            holder.ColorList[i] = c;
                        }

                        // Indexes of the cells that held sticks, in save order; an empty stored
                        // string leaves the list empty and restores no sticks.
                        List<int> wrapperSticks = new List<int>();

                        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataWrapperStick)))
                        {
                            string[] dataWrapper = PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataWrapperStick).Split('|');
                            for (int i = 0; i < dataWrapper.Length; i++)
                            {
                                wrapperSticks.Add(Convert.ToInt32(dataWrapper[i]));
                            }
                        }

                        // One '#'-separated group per occupied cell, in wrapperSticks order, so
                        // group k belongs to cell wrapperSticks[k]. Each group holds '|'-separated
                        // "id-rotation" pairs. Example: wrappers "0|4" and sticks "2-90|5-0#1-180"
                        // put ids 2 (90°) and 5 (0°) in cell 0 and id 1 (180°) in cell 4.
                        string[] dataSplit = PlayerPrefs.GetString(GameProperties.PlayerPrefKeyDataStick).Split('#');
                        for (int i = 0; i < 9; i++)
                        {
                            holder.DroppableList[i].GetComponent<SphereCollider>().enabled = true;
                            holder.BackgroundList[i].GetComponent<Scalable>().Expand();
                            holder.WrapperSticksList[i].GetComponent<CircleCollider2D>().enabled = true;

                            if (wrapperSticks.Contains(i))
                            {
                                string[] stickSplit = dataSplit[wrapperSticks.IndexOf(i)].Split('|');
                                // 1. 래퍼에서 스틱 숫자만큼 생성
                                for (int j = 0; j < stickSplit.Length; j++)
                                {
                                    // 1-1. 스틱 생성
                                    GameObject go = Instantiate(StickPrefab);

                                    // 1-2. 래퍼에서 스틱 형제로
                                    go.transform.parent = holder.WrapperSticksList[i].transform;

                                    // 1-3. 위치,회전 적용
                                    go.transform.localPosition = Vector3.zero;

                                    // The id indexes ColorBlindList or ColorList directly, so it
                                    // must be within the range of the list used.
                                    int id = Convert.ToInt32(stickSplit[j].Split('-')[0]);
                                    go.GetComponent<Stick>().ID = id;
                                    if (IsColorBlindModeOn)
                                        go.GetComponent<Stick>().StickColor = holder.ColorBlindList[id];
                                    else
                                        go.GetComponent<Stick>().StickColor = holder.ColorList[id];

                                    // The angle is parsed as an integer and applied as world
                                    // rotation about Z.
                                    float rotationZ = Convert.ToInt32(stickSplit[j].Split('-')[1]);
                                    go.transform.rotation = Quaternion.Euler(0, 0, rotationZ);
                                }
                            }
                        }

                        // Restores the creation counters so the next generated set follows the
                        // saved progress.
                        ctrlCreate.SetCreateCounter = PlayerPrefs.GetInt(GameProperties.PlayerPrefKeyDataSetCreateCounter);
                        ctrlCreate.ColorMaxRange = PlayerPrefs.GetInt(GameProperties.PlayerPrefKeyDataColorMaxRange);
                        ctrlUI.ButtonReset.gameObject.SetActive(false);
                        // The stored game is discarded once loaded and the Reset button hidden, so
                        // only a later pause writes a new save.
                        ctrlSave.DataClear();
                    }
                    #endregion

                    else
                    {
                        // No save: cells are only re-enabled, because the board holds no sticks to
                        // restore.
                        for (int i = 0; i < 9; i++)
                        {
                            holder.DroppableList[i].GetComponent<SphereCollider>().enabled = true;
                            holder.BackgroundList[i].GetComponent<Scalable>().Expand();
                            holder.WrapperSticksList[i].GetComponent<CircleCollider2D>().enabled = true;
                        }
                    }
                    

                    ctrlUI.PanelGamePlay.Open();

                    // Generates the first set from the board's current fullness; this does nothing
                    // while tutorialMode is true.
                    CreateNewSetHandler();
                    break;
                case GameStateEnum.ResetGame:
                    ShowAd();
                    ctrlAdMob.RequestBanner();

                    gamePlayTimeUntilPause = 0;
                    gamePlayStartTime = Time.time;

                    for (int i = 0; i < 9; i++)
                    {
                        holder.DroppableList[i].GetComponent<SphereCollider>().enabled = true;
                        holder.BackgroundList[i].GetComponent<Scalable>().Expand();
                        holder.WrapperSticksList[i].GetComponent<CircleCollider2D>().enabled = true;

                        // childCount is read once, and counting down keeps each GetChild(j) index
                        // valid while DestroyImmediate detaches children one by one.
                        int childCount = holder.WrapperSticksList[i].transform.childCount;
                        // Destroyed at once: the new set below is sized and checked against the
                        // emptied board in this same frame.
                        for (int j = childCount - 1; j > -1; j--)
                        {
                            DestroyImmediate(holder.WrapperSticksList[i].transform.GetChild(j).gameObject);
                        }
                    }

                    ctrlUI.MainMenuCanvas.gameObject.SetActive(false);
                    ctrlUI.GameOverPanel.SetActive(false);

                    ctrlScore.CurrentScore = 0;
                    ctrlUI.CurrentScore = 0;
                    ctrlUI.NewScore = 0;
                    ComboCounter = 0;
                    ctrlUI.ButtonReset.gameObject.SetActive(false);

                    ctrlCreate.ResetCustom();
                    ctrlDrop.ResetCustom();

                    ctrlUI.PanelGamePlay.Open();

                    CreateNewSetHandler();
                    break;
                // The board is still in the scene, so only the stretch timer restarts;
                // gamePlayTimeUntilPause keeps the time played before the pause.
                case GameStateEnum.Resume:
                    ShowAd();
                    ctrlAdMob.RequestBanner();

                    gamePlayStartTime = Time.time;
                    ctrlUI.MainMenuCanvas.gameObject.SetActive(false);
                    ctrlUI.PanelGamePlay.Open();
                    ctrlUI.ButtonReset.gameObject.SetActive(false);
                    break;
                case GameStateEnum.Pause:
                    ctrlAdMob.HideBanner();
                    // Stores the length of the stretch just played so Resume can add it back
                    // later.
                    gamePlayTimeUntilPause = Time.time - gamePlayStartTime;

                    ctrlUI.PanelGamePlay.Close();
                    ctrlUI.MainMenuCanvas.gameObject.SetActive(true);
                    ctrlUI.ButtonReset.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        private void RemoveSomeSticksHandler()
        {
        }

        /// <summary>
        /// The continue reward: plays the ray sound, shakes the camera and empties cells 1, 3, 5
        /// and 7. Effect list entry i plays for the i-th cell, so both effect lists need at least
        /// four entries. Forward indexing works because Destroy only removes the children at the
        /// end of the frame.
        /// </summary>
        private void RemovingSomeSticks()
        {
            ctrlSFX.PlaySFX(ctrlSFX.SFXRay);
            ShakeCamera(new Vector3(3, 3 ,0));

            List<int> removeStickIDList = new List<int> { 1, 3, 5, 7 };
            for (int i = 0; i < removeStickIDList.Count; i++)
            {
                SomeEffectList[i].StartEffect();
                SomeLineEffectList[i].StartEffect(Color.white);

                int childCount = holder.WrapperSticksList[removeStickIDList[i]].transform.childCount;

                for (int j = 0; j < childCount; j++)
                {
                    Destroy(holder.WrapperSticksList[removeStickIDList[i]].transform.GetChild(j).gameObject);
                }
            }
        }

        int comboCounter;

        /// <summary>
        /// Marks the continue as used and closes game over. The stick removal is delayed 0.5 s
        /// through Invoke by method name, so RemovingSomeSticks must keep that name.
        /// </summary>
        private void UnityAdFinishedHandler()
        {
            isWatchedVideo = true;

            Invoke("RemovingSomeSticks", 0.5f);
            
            ctrlUI.CloseGameOverPanel();
        }

        private void ShowUnityAdHandler()
        {
            ctrlUnityAd.ShowAd();
        }

        /// <summary>
        /// Each match raises the combo before scoring, so the award is multiplied by the new combo:
        /// award 8 with the combo going from 1 to 2 adds 16. An award that is not a multiple of 8,
        /// such as 12, also plays the ray sound.
        /// </summary>
        private void OnScoreAddHandler(int award)
        {
            ctrlSFX.PlaySFX(ctrlSFX.SFXMatch);

            if (award % 8 != 0)
            {
                ctrlSFX.PlaySFX(ctrlSFX.SFXRay);
            }

            if (tutorialMode)
            {
                ctrlTutorial.MatchComplete();
            }

            ComboCounter++;
            Vector3 shakingForce = Vector3.zero;
            // Integer division: combos 1–4 give force 1, 5–9 give 2, 10 gives 3; from 11 on the
            // force is fixed at 3.
            float forceValue = 1f + ComboCounter / 5;
            if (ComboCounter < 11)
            {
                shakingForce = new Vector3(forceValue, forceValue, 0);
            }
            else
            {
                shakingForce = new Vector3(3, 3, 0);
            }

            ShakeCamera(shakingForce);

            ctrlScore.CurrentScore += award * ComboCounter;
            ctrlUI.NewScore = ctrlScore.CurrentScore;
            // The best score is offered the new total after every match, not only at game over.
            ctrlBestScore.SetBestCore(ctrlScore.CurrentScore);
        }

        /// <summary>
        /// A drop plays the place sound and runs the match check. If the drop matched nothing, the
        /// combo resets, so combos chain only across consecutive matching drops.
        /// </summary>
        private void DropSuccessHandler()
        {
            ctrlSFX.PlaySFX(ctrlSFX.SFXPlace);

            if (tutorialMode)
            {
                ctrlTutorial.DropSuccessHandler();
                ctrlDrop.Count = -1;
            }

            // The snapshot detects a match only if Check raises OnScoreAddEvent before returning;
            // an unchanged counter means nothing matched.
            int comboCounterTemp = ComboCounter;
            ctrlMatch.Check();

            if (comboCounterTemp == ComboCounter)
            {
                ComboCounter = 0;
            }

            bool colorMatchExist = ctrlMatchOrMoveExist.ColorMatchExist();
            bool moveExist = ctrlDrop.MoveExist();

            CheckEnd(colorMatchExist, moveExist, "DROP");
        }

        /// <summary>
        /// Unlike a drop, a rotation never resets the combo, even when it matches nothing.
        /// </summary>
        private void RotateCompleteHandler()
        {
            ctrlMatch.Check();

            bool colorMatchExist = ctrlMatchOrMoveExist.ColorMatchExist();
            bool moveExist = ctrlDrop.MoveExist();

            CheckEnd(colorMatchExist, moveExist, "ROTATE");
        }

        /// <summary>
        /// Hands the new draggable sticks to ctrlDrop before testing, because the end check needs
        /// to know whether the new set can be placed.
        /// </summary>
        private void CreateCompleteHandler(List<GameObject> draggableList)
        {
            ctrlDrop.DraggableList = draggableList;

            bool colorMatchExist = ctrlMatchOrMoveExist.ColorMatchExist();
            bool moveExist = ctrlDrop.MoveExist();

            CheckEnd(colorMatchExist, moveExist, "CREATE");
        }

        /// <summary>
        /// tutorialMode is cleared before the call; otherwise CreateNewSetHandler's guard would
        /// skip creating the set.
        /// </summary>
        private void CreateNewSetTutorialHandler()
        {
            ctrlDrop.Count = -1;
            tutorialMode = false;
            CreateNewSetHandler();
        }

        private void CreateNewSetHandler()
        {
            if (!tutorialMode)
            {
                ctrlAdMob.RequestBanner();
                // The new set is built from the current fullness of the board.
                ctrlCreate.CreateNewSet(ctrlMatchOrMoveExist.GetRealFullnessList());
            }
        }

        int playedGameCount;

        /// <summary>
        /// Game over only when neither a color match nor a move exists. The first time, with an ad
        /// ready, the continue button is offered. Otherwise the final score and play time go to
        /// analytics. The whatCalled text is used only in the log line.
        /// </summary>
        private void CheckEnd(bool colorMatchExist, bool moveExist, string whoCalled)
        {
            Debug.Log("_____ CheckEnd called by " + whoCalled + " CM: " + colorMatchExist + " | ME: " + moveExist);
            if (!colorMatchExist && !moveExist)
            {
                if (!isWatchedVideo && ctrlUnityAd.IsReadyAd)
                {
                    ctrlUI.WatchVideoButtonActive(true);

                    GameAnalytics.NewDesignEvent("GameOverWithContinue", ctrlScore.CurrentScore);
                }
                else
                {
                    ctrlUI.WatchVideoButtonActive(false);
                    float gamePlayDuration = Time.time - gamePlayStartTime + gamePlayTimeUntilPause;
                    gamePlayTimeUntilPause = 0;

                    GameAnalytics.NewDesignEvent("GameOverWithoutContinue", ctrlScore.CurrentScore);
                    GameAnalytics.NewDesignEvent(GameProperties.GA_Time_GamePlay, gamePlayDuration);
                }

                ctrlUI.GameOverPanel.SetActive(true);
            }
        }

        private void ShowAd()
        {
            ctrlAdMob.ShowInterstitialAd();
        }

        /// <summary>
        /// Shakes the main camera for 0.5 s with the given per-axis amount.
        /// </summary>
        private void ShakeCamera(Vector3 vector)
        {
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", vector, "time", 0.5f));
        }
    }
}
