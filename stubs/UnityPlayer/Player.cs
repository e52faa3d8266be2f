// Stand-in for the Unity player (the host program): runs the start-up hooks, registers the two scenes,
// steps the engine stand-in's frame loop, and takes the mouse and keyboard's part from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public static class Player
    {
        public const string Help = "commands: call <Type>[#n] <Method> [args..] | set <Type>[#n] <field> <text|true|false> | views | wait <seconds> | quit";

        // What the player does before the first frame: start-up hooks, scenes, then the start-up scene.
        public static void Boot()
        {
            EngineLoop.RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad, typeof(AppCore.App).Assembly, typeof(LiveStartup).Assembly);
            SceneManager.Register("Startup", () => new GameObject("LiveStartup").AddComponent<LiveStartup>());
            SceneManager.Register("Lobby", () =>
            {
                new GameObject("GameMusic").AddComponent<GameMusic>();
                new GameObject("GVoice").AddComponent<GVoice>();
                new GameObject("Main").AddComponent<Main>();
                new GameObject("UIHintView").AddComponent<UIHintView>();
            });
            SceneManager.LoadScene("Startup");
        }

        public static void Main(string[] args)
        {
            Boot();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out var seconds))
                        Thread.Sleep(TimeSpan.FromSeconds(seconds));
                    else if (words.Length > 0)
                        EngineLoop.Post(() => Console.WriteLine(Execute(words)));
                }
                EngineLoop.Post(Application.Quit);
            }) { IsBackground = true }.Start();
            EngineLoop.Run();
        }

        // Runs one command on the engine's thread and returns what it has to say.
        public static string Execute(string[] words)
        {
            try
            {
                switch (words[0])
                {
                    case "call":
                        var target = Find(words[1]);
                        var method = target.GetType().GetMethods().First(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3);
                        var values = method.GetParameters().Select((p, i) => Convert(words[i + 3], p.ParameterType)).ToArray();
                        return "-> " + method.Invoke(target, values);
                    case "set":
                        var widget = Widgets(Find(words[1])).First(w => w.Key == words[2]).Value;
                        var value = string.Join(" ", words.Skip(3));
                        if (widget is InputField input) input.text = value;
                        else if (widget is Toggle toggle) toggle.isOn = bool.Parse(value);
                        else return "not an input field or toggle: " + words[2];
                        return "ok";
                    case "views":
                        var views = Object.FindObjectsOfType(typeof(MonoBehaviour)).Where(IsView).ToList();
                        return string.Join(Environment.NewLine, views.Select(v => Describe(v, Name(views, v))));
                    case "drop": // the network is lost: the connection closes and Main runs its own disconnect flow
                        Network.NetClientServiceManager.Instance.Disconnect();
                        return "dropped";
                    case "quit":
                        Application.Quit();
                        return "bye";
                }
            }
            catch (Exception e)
            {
                return "error: " + (e.InnerException ?? e).Message;
            }
            return Help;
        }

        // "Type" is the first active one of that type, "Type#n" the n-th (from 1) of several, as `views` names them.
        static Component Find(string typeName)
        {
            var parts = typeName.Split('#');
            int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
            var found = Object.FindObjectsOfType(typeof(Component)).Where(c => c.GetType().Name == parts[0]).Skip(index).FirstOrDefault();
            return (Component)found ?? throw new ArgumentException("no active " + typeName);
        }

        static string Name(List<Object> views, Object view)
        {
            var same = views.Where(v => v.GetType() == view.GetType()).ToList();
            return same.Count > 1 ? view.GetType().Name + "#" + (same.IndexOf(view) + 1) : view.GetType().Name;
        }

        static object Convert(string word, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, word);
            return type == typeof(string) ? word : System.Convert.ChangeType(word, type);
        }

        static bool IsView(Object o)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (t.Name == "UIBaseView" || t.Name.StartsWith("UIBasePoolView")) return true;
            return false;
        }

        // The text widgets a view shows, by the name of the field (or child) that holds them.
        static IEnumerable<KeyValuePair<string, Component>> Widgets(Component view)
        {
            foreach (var c in view.GetComponentsInChildren<Component>())
                if ((c is Text || c is InputField || c is Toggle) && Owner(c.transform) == view)
                    yield return new KeyValuePair<string, Component>(c.gameObject.name, c);
        }

        // The nearest view that holds a widget; a sub-panel's widgets are listed under the sub-panel.
        static Component Owner(Transform t)
        {
            for (; t != null; t = t.parent)
                foreach (var c in t.GetComponents<MonoBehaviour>())
                    if (IsView(c)) return c;
            return null;
        }

        static string Describe(Object o, string name)
        {
            var view = (Component)o;
            var lines = new List<string> { "[" + name + "]" };
            foreach (var w in Widgets(view))
            {
                if (w.Value is Text text && !string.IsNullOrEmpty(text.text)) lines.Add($"  {w.Key}: {text.text}");
                else if (w.Value is InputField input) lines.Add($"  {w.Key} (input): {input.text}");
                else if (w.Value is Toggle toggle) lines.Add($"  {w.Key} (toggle): {toggle.isOn}");
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
