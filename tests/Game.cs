using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using popsicklestickpuzzle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Launches the example's scene as the app would start, with PlayerPrefs of its own, and
    /// drives it with the example's commands. Another Launch is the app's next start.
    /// </summary>
    public sealed class Game : IDisposable
    {
        private readonly string prefs = Path.Combine(Path.GetTempPath(), "psp-test-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly TextWriter console = Console.Out;
        private StringWriter output;
        private readonly System.Text.StringBuilder printed = new System.Text.StringBuilder();
        private static Dictionary<FieldInfo, object> statics;

        public Scene Scene;
        public Host Host;

        /// <summary>
        /// Past the tutorial unless asked for a first launch.
        /// </summary>
        public Game(bool firstLaunch = false)
        {
            Engine.PrefsPath = prefs;
            Engine.Reset();
            if (!firstLaunch)
            {
                PlayerPrefs.SetString(GameProperties.PlayerPrefsKeyTotorialMode, "Off");
            }
            Launch();
        }

        /// <summary>
        /// A new start of the app: the engine, the services and the game's statics begin anew.
        /// </summary>
        public void Launch()
        {
            if (output != null)
            {
                Output();
            }
            Engine.Reset();
            foreach (KeyValuePair<FieldInfo, object> field in Statics)
            {
                field.Key.SetValue(null, field.Value);
            }
            UnityEngine.Random.InitState(7);
            output = new StringWriter();
            Console.SetOut(output);
            Scene = Scene.Load();
            Host = new Host(Scene);
            Host.Wait(1f);
        }

        /// <summary>
        /// The game's static fields as a new process has them, read before any game code runs.
        /// </summary>
        private static Dictionary<FieldInfo, object> Statics
        {
            get
            {
                if (statics == null)
                {
                    statics = new Dictionary<FieldInfo, object>();
                    foreach (Type type in typeof(ControllerMain).Assembly.GetTypes())
                    {
                        foreach (FieldInfo info in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            if (!info.IsLiteral && !info.IsInitOnly && !type.ContainsGenericParameters)
                            {
                                statics[info] = info.GetValue(null);
                            }
                        }
                    }
                }
                return statics;
            }
        }

        public void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }

        /// <summary>
        /// What the game and the stand-ins printed since the last call.
        /// </summary>
        public string Output()
        {
            string text = output.ToString();
            output.GetStringBuilder().Clear();
            printed.Append(text);
            return text;
        }

        public T Get<T>()
        {
            return Scene.Holder.GetComponent<T>();
        }

        public GameObject this[string name]
        {
            get { return Scene.Named[name]; }
        }

        public string Text(string name)
        {
            return this[name].GetComponent<Text>().text;
        }

        /// <summary>
        /// A slot's sticks as "id@angle", in order.
        /// </summary>
        public string Slot(int slot)
        {
            return Sticks(Scene.Holder.WrapperSticksList[slot].transform);
        }

        public static string Sticks(Transform holder)
        {
            var sticks = new List<string>();
            for (int i = 0; i < holder.childCount; i++)
            {
                sticks.Add(holder.GetChild(i).GetComponent<Stick>().ID + "@" + Mathf.Round(holder.GetChild(i).rotation.eulerAngles.z));
            }
            return string.Join(" ", sticks);
        }

        /// <summary>
        /// Saves a board the way ControllerSave writes it ("id-angle" sticks, '|' between them,
        /// '#' between slots, slots 0 to 8 in order) and starts it with Play.
        /// </summary>
        public void Restore(string board, int score = 0)
        {
            string[] slots = board.Split('#');
            var filled = new List<string>();
            var sticks = new List<string>();
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i].Length > 0)
                {
                    filled.Add(i.ToString());
                    sticks.Add(slots[i]);
                }
            }
            PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyDataScore, score);
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataWrapperStick, string.Join("|", filled));
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataStick, string.Join("#", sticks));
            PlayerPrefs.SetInt(GameProperties.PlayerPrefKeyDataSetCreateCounter, 0);
            PlayerPrefs.SetInt(GameProperties.PlayerPrefKeyDataColorMaxRange, 3);
            PlayerPrefs.SetString(GameProperties.PlayerPrefKeyDataColorList, string.Join("|", Scene.Holder.ColorList.ConvertAll(ColorUtility.ToHtmlStringRGB)));
            PlayerPrefs.SetInt(GameProperties.PlayerPrefsKeyIsSavedDataExist, 1);
            Run("click ButtonPlay");
        }

        /// <summary>
        /// Gives the one-stick piece at a spawn point the colour and angle a test needs.
        /// </summary>
        public void SetPiece(int spawnPoint, int id, float angle)
        {
            Transform stick = Host.PieceAt(spawnPoint).transform.GetChild(0);
            stick.GetComponent<Stick>().ID = id;
            stick.rotation = Quaternion.Euler(0, 0, angle);
        }

        /// <summary>
        /// An exception that the engine caught in the game's code, or a callback by name that
        /// reached no method, fails the test.
        /// </summary>
        public void Dispose()
        {
            Output();
            Console.SetOut(console);
            File.Delete(prefs);
            Assert.DoesNotContain("Exception: ", printed.ToString());
            Assert.DoesNotContain("no receiver", printed.ToString());
        }
    }
}
