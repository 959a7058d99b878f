/*
 * Drives the game from typed commands. Execute splits a line into words and dispatches on the
 * first one. Click, drag, tap, turn, pause and resume are each followed by one second of frames
 * through Wait. Touches go straight to the components that handle them: a button's onClick,
 * Draggable begin and end drag with the mouse moved over a board slot, or Rotatable pointer down
 * and up around a single frame. Show and look build text from the Scene's Named map, its Holder
 * lists and the pieces found near the spawn points. The paused flag is set by pause and cleared by
 * resume, and while it is set Wait runs no frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using popsicklestickpuzzle;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays the host's part: runs the frames and turns typed commands into the touches and app
    /// events that a phone sends. Each action is followed by one second of frames.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// One frame at 60 per second. Wait turns seconds into a frame count with it, so Wait(1f)
        /// runs Math.Round(60) = 60 frames and Wait(0.5f) runs 30.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Show lists these names under "active". Each must be a key in Scene.Named, because Show
        /// reads them with the indexer, and the KeyNotFoundException that a missing name throws is
        /// not among the exceptions Execute catches.
        /// </summary>
        private static readonly string[] panels = { "MainMenuCanvas", "SettingsCanvas", "AboutCanvas", "HowToPlayCanvas", "PanelGamePlay", "GameOverPanel",
            "ButtonWatchVideo", "GameOverImage", "CanvasRateUs", "TextThankYou", "Finger", "Circle", "WrapperArrow0", "WrapperArrow1" };

        private readonly Scene scene;
        /// <summary>
        /// True from a pause command until a resume command. While it is set Wait runs nothing, so
        /// the second that Execute adds after pause passes with no frame.
        /// </summary>
        private bool paused;

        public Host(Scene scene)
        {
            this.scene = scene;
        }

        /// <summary>
        /// Runs the given seconds of frames; none while the app is in the background.
        /// </summary>
        public void Wait(float seconds)
        {
            // The count is rounded to the nearest whole frame, so 0.02 seconds (1.2 frames) gives
            // 1 and 0.03 seconds (1.8 frames) gives 2. A zero or negative time runs no frame, and
            // the paused flag is tested before every frame.
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !paused; i++)
            {
                Engine.Frame(FrameTime);
            }
        }

        /// <summary>
        /// Carries out one command line; false when the app quits.
        /// </summary>
        public bool Execute(string line)
        {
            // Runs of spaces produce no empty words, so "drag  1   4" still gives three words. A
            // blank line gives none and does nothing, not even the trailing second of frames.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            try
            {
                // Commands that return inside the switch (quit, wait, show, look and unknown
                // words) skip the trailing second of frames. Commands that break fall through to
                // Wait(1f) below.
                switch (words[0])
                {
                    case "quit":
                        return false;
                    case "wait":
                        // The invariant culture makes the decimal separator a dot whatever the
                        // locale, so "wait 0.5" runs 30 frames.
                        Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        return true;
                    case "show":
                        Console.Write(Show());
                        return true;
                    case "look":
                        Console.WriteLine(Look(words[1]));
                        return true;
                    case "click":
                        Click(words[1]);
                        break;
                    case "drag":
                        Drag(int.Parse(words[1]), int.Parse(words[2]));
                        break;
                    case "tap":
                        Tap(int.Parse(words[1]));
                        break;
                    case "turn":
                        Turn(int.Parse(words[1]));
                        break;
                    case "pause":
                        // Once the flag is set here, the Wait(1f) after the switch finds paused
                        // true and runs no frames.
                        Engine.Pause(true);
                        paused = true;
                        break;
                    case "resume":
                        // Clearing the flag lets the trailing second of frames, which runs after
                        // the engine resumes, actually play.
                        paused = false;
                        Engine.Pause(false);
                        break;
                    default:
                        Console.WriteLine("unknown command: " + words[0]);
                        return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentOutOfRangeException)
            {
                Console.WriteLine("usage: wait S | click NAME | drag K S | tap S | turn K | pause | resume | show | look NAME | quit");
                return true;
            }
            // Every touch, pause and resume is followed by 60 frames, so its effects play out
            // before the next command is read.
            Wait(1f);
            return true;
        }

        #region Touches

        private void Click(string name)
        {
            GameObject go;
            // When the lookup fails, go is null but button is null too, so the checks on go below
            // are never reached. An unknown name and an object without a Button give the same
            // message.
            Button button = scene.Named.TryGetValue(name, out go) ? go.GetComponent<Button>() : null;
            if (button == null)
            {
                Console.WriteLine("no button named " + name);
            }
            else if (!go.activeInHierarchy)
            {
                Console.WriteLine(name + " is not active");
            }
            else if (!button.interactable)
            {
                Console.WriteLine(name + " is not interactable");
            }
            else
            {
                // The click is delivered by invoking the listeners directly, with no pointer event
                // and no raycast.
                button.onClick.Invoke();
            }
        }

        /// <summary>
        /// The piece waiting at spawn point K; when there is none it says so.
        /// </summary>
        public GameObject PieceAt(int spawnPoint)
        {
            GameObject piece = WaitingAt(spawnPoint);
            if (piece == null)
            {
                Console.WriteLine("no piece waits at spawn point " + spawnPoint);
            }
            return piece;
        }

        /// <summary>
        /// The piece within one unit of spawn point K, or null.
        /// </summary>
        private GameObject WaitingAt(int spawnPoint)
        {
            // A spawn index outside 0..2 throws ArgumentOutOfRangeException from the list, and
            // Execute reports that as usage.
            Vector3 spawn = scene.SpawnPointList[spawnPoint].transform.position;
            // The offset dotted with itself is the squared distance, so the test is a distance
            // under 1. An offset of (0.6, 0.6, 0) gives 0.72 and matches; (0.8, 0.8, 0) gives 1.28
            // and does not. Find returns the first match in DraggableList order, or null.
            return scene.Drop.DraggableList.Find(p => Vector3.Dot(p.transform.position - spawn, p.transform.position - spawn) < 1f);
        }

        /// <summary>
        /// Moves the piece waiting at spawn point K onto board slot S as one drag. It begins the
        /// drag, puts the mouse over the slot's screen position, runs one frame, then ends the
        /// drag. Camera.main is the camera that Scene tags MainCamera.
        /// </summary>
        private void Drag(int spawnPoint, int slot)
        {
            GameObject piece = PieceAt(spawnPoint);
            if (piece == null)
            {
                return;
            }
            Draggable draggable = piece.GetComponent<Draggable>();
            draggable.OnBeginDrag(new PointerEventData());
            Vector3 point = Camera.main.WorldToScreenPoint(scene.Holder.DroppableList[slot].transform.position);
            // Only screen x and y are kept; the z that WorldToScreenPoint returns is a depth from
            // the camera and is dropped.
            Input.mousePosition = new Vector3(point.x, point.y, 0);
            // One frame runs between begin and end, so that frame sees the pointer over the slot
            // before OnEndDrag.
            Engine.Frame(FrameTime);
            draggable.OnEndDrag(new PointerEventData());
        }

        private void Tap(int slot)
        {
            // A slot counts as closed while its wrapper's CircleCollider2D is disabled, which is
            // how Scene builds every wrapper. No press is sent to a closed slot.
            if (!scene.Holder.WrapperSticksList[slot].GetComponent<CircleCollider2D>().enabled)
            {
                Console.WriteLine("slot " + slot + " is closed");
                return;
            }
            Press(scene.Holder.WrapperSticksList[slot].GetComponent<Rotatable>());
        }

        private void Turn(int spawnPoint)
        {
            GameObject piece = PieceAt(spawnPoint);
            if (piece != null)
            {
                Press(piece.GetComponent<Rotatable>());
            }
        }

        /// <summary>
        /// A press is pointer down, one frame, then pointer up, so the handlers see a press one
        /// FrameTime long. It serves both board wrappers and waiting pieces.
        /// </summary>
        public static void Press(Rotatable rotatable)
        {
            rotatable.OnPointerDown(new PointerEventData());
            Engine.Frame(FrameTime);
            rotatable.OnPointerUp(new PointerEventData());
        }

        #endregion

        #region Reading

        /// <summary>
        /// Describes each direct child of holder as ID@angle #RRGGBB, joined by commas. The angle
        /// is the world z rotation rounded to whole degrees, and eulerAngles reports it in 0..360,
        /// so a stick turned by -90 shows 270. Every child must carry a Stick component, and a
        /// holder with no children gives an empty string.
        /// </summary>
        private static string Sticks(Transform holder)
        {
            var sticks = new List<string>();
            for (int i = 0; i < holder.childCount; i++)
            {
                Transform stick = holder.GetChild(i);
                sticks.Add(stick.GetComponent<Stick>().ID + "@" + Mathf.Round(stick.rotation.eulerAngles.z) + " #" + ColorUtility.ToHtmlStringRGB(stick.GetComponent<Stick>().StickColor));
            }
            return string.Join(", ", sticks);
        }

        private string TextOf(string name)
        {
            // Throws KeyNotFoundException for an unregistered name, and NullReferenceException
            // when the object has no Text.
            return scene.Named[name].GetComponent<Text>().text;
        }

        /// <summary>
        /// The board, the waiting pieces, the texts and the open canvases and panels.
        /// </summary>
        public string Show()
        {
            var text = new StringBuilder();
            // Covers all nine slots in Scene's layout order, top row first and left to right. Open
            // follows the slot's SphereCollider, which Scene builds disabled.
            for (int i = 0; i < 9; i++)
            {
                bool open = scene.Holder.DroppableList[i].GetComponent<SphereCollider>().enabled;
                text.AppendLine("slot " + i + (open ? " open: " : " closed: ") + Sticks(scene.Holder.WrapperSticksList[i].transform));
            }
            // Covers the three spawn points; each shows the piece within one unit of it, or none.
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = WaitingAt(i);
                text.AppendLine("piece " + i + ": " + (piece == null ? "none" : Sticks(piece.transform)));
            }
            text.AppendLine("score " + TextOf("ScoreText") + " | best " + TextOf("BestScoreGamePlay") + " | combo " + TextOf("ComboText"));
            text.AppendLine("direction: " + TextOf("textDirectionInfo"));
            // The game-play panel stays active; it is open when it has slid down from above.
            text.AppendLine("active: " + string.Join(", ", Array.FindAll(panels, p => scene.Named[p].activeInHierarchy
                && (p != "PanelGamePlay" || ((RectTransform)scene.Named[p].transform).anchoredPosition.y < Screen.height))));
            return text.ToString();
        }

        /// <summary>
        /// Whether the object is active, and what its Text, Image, SpriteRenderer or Button holds.
        /// </summary>
        public string Look(string name)
        {
            GameObject go;
            if (!scene.Named.TryGetValue(name, out go))
            {
                return "nothing is named " + name;
            }
            // Starts with the name and its hierarchy state, then adds one part for each of the
            // four components present. An object with none of them gives only that first part.
            var text = new StringBuilder(name + (go.activeInHierarchy ? " active" : " inactive"));
            if (go.GetComponent<Text>() is Text label)
            {
                // A Color prints as RGBA with each channel in 0..1.
                text.Append(" | text \"" + label.text + "\" " + label.color);
            }
            if (go.GetComponent<Image>() is Image image)
            {
                // fillAmount is the filled fraction in 0..1. A sprite made by Scene.Art shows the
                // name it was given.
                text.Append(" | image " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color + " fill " + image.fillAmount);
            }
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                text.Append(" | sprite " + sprite.color);
            }
            if (go.GetComponent<Button>() is Button button)
            {
                text.Append(button.interactable ? " | interactable" : " | not interactable");
            }
            return text.ToString();
        }

        #endregion
    }
}
