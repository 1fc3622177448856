using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using AnyThinkAds.Api;
using GameScripts;
using TMPro;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YooAsset;

namespace Host
{
    /// <summary>
    /// Does the engine's part of what the Unity player did: builds the boot scene, runs the frames and
    /// passes a player's typed commands to the game (frames, click, tap, type, set, show, quit).
    /// The host program and the tests play the game through this one class.
    /// </summary>
    public class GameCommands
    {
        public const float FrameTime = 1f / 60f;

        // Frames run after a click, tap or scrollbar move, so that the windows it opens finish loading.
        public const int SettleFrames = 10;

        private readonly TextWriter _output;

        public GameCommands(TextWriter output)
        {
            _output = output;
        }

        /// <summary>
        /// Starts a new game whose save folder is saveDir: the boot scene, then the first frame
        /// (GameManager.Start launches the game).
        /// </summary>
        public void Start(string saveDir)
        {
            EngineLoop.Reset();
            UniEvent.ClearAll();
            ATRewardedAutoVideo.Instance.client = new ATRewardedVideoAutoClient();
            Directory.CreateDirectory(saveDir);
            Application.persistentDataPath = Path.GetFullPath(saveDir);

            var cameraObject = new GameObject("Main Camera");
            var camera = cameraObject.AddComponent<Camera>();
            camera.orthographicSize = Screen.height / 200f;
            cameraObject.transform.position = new Vector3(0, 0, -10);

            new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("GameObjectPool");

            var gameObject = new GameObject("GameManager");
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<GameManager>();

            EngineLoop.RunFrame(FrameTime);
        }

        /// <summary>
        /// Runs one command line; false when the player quits.
        /// </summary>
        public bool Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return true;
            }
            var rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "frames":
                    if (!int.TryParse(rest, out var count) || count < 0)
                    {
                        _output.WriteLine("frames needs a number: frames N");
                        return true;
                    }
                    Frames(count);
                    break;
                case "click":
                    Click(rest);
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                    Type(rest);
                    break;
                case "set":
                    Set(rest);
                    break;
                case "show":
                    _output.Write(Show());
                    break;
                case "quit":
                    return false;
                default:
                    _output.WriteLine($"unknown command: {parts[0]} (frames, click, tap, type, set, show, quit)");
                    break;
            }
            return true;
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame(FrameTime);
            }
        }

        /// <summary>
        /// Presses the active button whose object name, or path ending, is name.
        /// </summary>
        public bool Click(string name)
        {
            var button = FindActive<Button>(name, b => b.interactable);
            if (button == null)
            {
                _output.WriteLine($"no active button named {name}");
                return false;
            }
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Frames(SettleFrames);
            return true;
        }

        /// <summary>
        /// Taps the screen at a world object (e.g. plot_12) or at a screen point "X Y".
        /// </summary>
        public bool Tap(string target)
        {
            var xy = target.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Vector3 screenPoint;
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                screenPoint = new Vector3(x, y, 0);
            }
            else
            {
                var found = FindActive<Transform>(target, null, false);
                if (found == null)
                {
                    _output.WriteLine($"no active object named {target}");
                    return false;
                }
                screenPoint = Camera.main.WorldToScreenPoint(found.position);
            }
            // The windows above the background layer cover the screen with their masks: a tap lands on them.
            EventSystem.current.PointerOverGameObject = WindowOpenAboveBackground();
            Input.SimulateClick(screenPoint);
            EngineLoop.RunFrame(FrameTime);
            EventSystem.current.PointerOverGameObject = false;
            Frames(SettleFrames - 1);
            return true;
        }

        private static bool WindowOpenAboveBackground()
        {
            var uiRoot = GameObject.Find("UIRoot").transform;
            for (int i = 0; i < uiRoot.childCount; i++)
            {
                var layer = uiRoot.GetChild(i);
                if (layer.name != "BACK_GROUND" && layer.name != "NoticeRoot" && layer.name != "BattleUIRoot")
                {
                    for (int j = 0; j < layer.childCount; j++)
                    {
                        if (layer.GetChild(j).gameObject.activeSelf)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills an input field: "NAME TEXT".
        /// </summary>
        public bool Type(string args)
        {
            var parts = args.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var field = parts.Length > 0 ? FindActive<TMP_InputField>(parts[0]) : null;
            if (field == null)
            {
                _output.WriteLine($"no active input field named {(parts.Length > 0 ? parts[0] : "")}");
                return false;
            }
            field.text = parts.Length > 1 ? parts[1] : string.Empty;
            return true;
        }

        /// <summary>
        /// Moves a scrollbar: "NAME VALUE".
        /// </summary>
        public bool Set(string args)
        {
            var parts = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var bar = parts.Length > 0 ? FindActive<Scrollbar>(parts[0]) : null;
            if (bar == null || parts.Length < 2
                || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            {
                _output.WriteLine($"no active scrollbar named {(parts.Length > 0 ? parts[0] : "")}, or no value: set NAME VALUE");
                return false;
            }
            bar.value = value;
            Frames(SettleFrames);
            return true;
        }

        /// <summary>
        /// The screen as text: the active UI objects as an indented tree, the text each label shows,
        /// buttons marked (and gray ones).
        /// </summary>
        public string Show()
        {
            var text = new StringBuilder();
            var uiRoot = GameObject.Find("UIRoot");
            if (uiRoot != null)
            {
                Print(uiRoot.transform, 0, text);
            }
            return text.ToString();
        }

        private static void Print(Transform node, int depth, StringBuilder text)
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            text.Append(' ', depth * 2).Append(node.name);
            var label = node.GetComponent<TMP_Text>();
            if (label != null && !string.IsNullOrEmpty(label.text))
            {
                text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            }
            var input = node.GetComponent<TMP_InputField>();
            if (input != null)
            {
                text.Append(" [input \"").Append(input.text).Append("\"]");
            }
            var bar = node.GetComponent<Scrollbar>();
            if (bar != null)
            {
                text.Append(" [bar ").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
            }
            var button = node.GetComponent<Button>();
            if (button != null)
            {
                text.Append(IsGray(button) ? " [button, gray]" : " [button]");
            }
            text.Append('\n');
            for (int i = 0; i < node.childCount; i++)
            {
                Print(node.GetChild(i), depth + 1, text);
            }
        }

        private static bool IsGray(Button button)
        {
            var image = button.GetComponent<UIImage>();
            return !button.interactable || (image != null && image.IsGray);
        }

        /// <summary>
        /// The active object whose name, or path ending, is name and that has a T: the last one in scene
        /// order (the topmost window), or the N-th one (from 1) for "name#N".
        /// </summary>
        private static T FindActive<T>(string name, Func<T, bool> accept = null, bool uiOnly = true) where T : Component
        {
            int index = 0;
            var hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
            {
                name = name.Substring(0, hash);
            }
            var found = new List<T>();
            foreach (var root in EngineLoop.Roots)
            {
                if (!uiOnly || root.name == "UIRoot")
                {
                    Search(root.transform, name, accept, found);
                }
            }
            if (index > 0)
            {
                return index <= found.Count ? found[index - 1] : null;
            }
            return found.Count > 0 ? found[found.Count - 1] : null;
        }

        private static void Search<T>(Transform node, string name, Func<T, bool> accept, List<T> found) where T : Component
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            if (PathEndsWith(node, name))
            {
                var component = node.GetComponent<T>();
                if (component != null && (accept == null || accept(component)))
                {
                    found.Add(component);
                }
            }
            for (int i = 0; i < node.childCount; i++)
            {
                Search(node.GetChild(i), name, accept, found);
            }
        }

        private static bool PathEndsWith(Transform node, string path)
        {
            var names = path.Split('/');
            for (int i = names.Length - 1; i >= 0; i--)
            {
                if (node == null || node.name != names[i])
                {
                    return false;
                }
                node = node.parent;
            }
            return true;
        }
    }
}
