// One run of the game: the engine stand-in set up as Unity would start the app, the commands that
// deliver taps, keys and time, and the report of the texts each command changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public class Session
    {
        /// <summary>Simulated seconds run after each command.</summary>
        public const float SettleSeconds = 1f;
        public bool Quit;
        readonly Dictionary<Text, string> seen = new Dictionary<Text, string>();

        public Session(string dataPath, string logFile)
        {
            EngineHost.DataPath = dataPath;
            EngineHost.LogFile = logFile;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logFile));
            Scenes.Register();
        }

        public string Start()
        {
            SceneManager.LoadScene(0);
            return Settle(SettleSeconds);
        }

        public string Run(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            string arg = words.Length > 1 ? words[1] : null;
            float settle = SettleSeconds;
            switch (words[0])
            {
                case "click":
                    GameObject target = GameObject.Find(arg);
                    if (target == null) return "no active object " + arg + "\n";
                    if (!Open(target.transform)) return "closed panel " + arg + "\n";
                    Deliver(() => Tap(target));
                    break;
                case "type":
                    InputField field = GameObject.Find(arg)?.GetComponent<InputField>();
                    if (field == null) return "no input field " + arg + "\n";
                    field.text = words.Length > 2 ? words[2] : "";
                    Deliver(() => field.onEndEdit.Invoke(field.text));
                    break;
                case "key":
                    EngineHost.PressKey(Enum.Parse<KeyCode>(arg));
                    break;
                case "wait":
                    settle = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "online":
                case "offline":
                    EngineHost.Online = words[0] == "online";
                    break;
                case "show":
                    return Show();
                case "quit":
                    Quit = true;
                    return "";
                default:
                    return "unknown command " + words[0] + "\n";
            }
            return Settle(settle);
        }

        /// <summary>A tap: the object's pointer handlers (a Button's raises its onClick when interactable).</summary>
        static void Tap(GameObject target)
        {
            var data = new PointerEventData(null);
            foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (var handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
            foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        }

        /// <summary>Input handled as Unity does: an exception in a handler is logged and the frame goes on.</summary>
        static void Deliver(Action input)
        {
            try
            {
                input();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        string Settle(float seconds)
        {
            EngineHost.Run(seconds);
            var report = new StringBuilder();
            List<Text> texts = ActiveTexts().ToList();
            // A text that was hidden shows again as a change.
            foreach (Text hidden in seen.Keys.Except(texts).ToList()) seen.Remove(hidden);
            foreach (Text text in texts)
            {
                if (seen.TryGetValue(text, out string old) && old == text.text) continue;
                seen[text] = text.text;
                if (!string.IsNullOrEmpty(text.text)) report.Append(PathOf(text.transform)).Append(": ").Append(text.text).Append('\n');
            }
            if (EngineHost.QuitCalled && !Quit)
            {
                Quit = true;
                report.Append("(the application quit)\n");
            }
            return report.ToString();
        }

        string Show()
        {
            var report = new StringBuilder();
            foreach (Text text in ActiveTexts())
                report.Append(PathOf(text.transform)).Append(": ").Append(text.text).Append('\n');
            foreach (GameObject obj in EngineHost.AllObjects().Where(o => o.activeInHierarchy && Visible(o.transform) && o.GetComponent<Button>() != null))
                report.Append("[button] ").Append(PathOf(obj.transform)).Append('\n');
            return report.ToString();
        }

        /// <summary>The texts a player sees: active, enabled, not under a faded-out CanvasGroup or a closed panel.</summary>
        static IEnumerable<Text> ActiveTexts() =>
            EngineHost.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Text>())
                .Where(t => t.enabled && Visible(t.transform));

        static bool Visible(Transform t) =>
            t == null || t.GetComponents<CanvasGroup>().All(g => !g.enabled || g.alpha > 0f) && !Closed(t) && Visible(t.parent);

        /// <summary>Not under a closed panel.</summary>
        static bool Open(Transform t) => t == null || !Closed(t) && Open(t.parent);

        /// <summary>A panel whose animator is closed (its "IsOpen" false), unless its close clip leaves it shown.</summary>
        static bool Closed(Transform t) => t.GetComponent<ShownWhenClosed>() == null && t.GetComponents<Animator>().Any(EngineHost.Closed);

        public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
