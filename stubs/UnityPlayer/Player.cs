// Stand-in for the Unity player (the host program): runs the start-up hooks, registers the two scenes,
// steps the engine stand-in's frame loop, and takes the mouse and keyboard's part from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public static class Player
    {
        public const string Help = "commands: call <Type>[#n] <Method> [args..] (a view, component, manager or static class) | set <Type>[#n] <field> <text|true|false|index> | click <Type>[#n] | click <row> <col> | drag <Type>[#n] <dy> | views | board | drop | wait <seconds> | quit";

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
            // 退出时 Unity 销毁所有对象（OnDisable、OnDestroy）。
            EngineLoop.Reset();
        }

        // Runs one command on the engine's thread and returns what it has to say.
        public static string Execute(string[] words)
        {
            try
            {
                switch (words[0])
                {
                    case "call":
                        var (type, target) = Target(words[1]);
                        var method = type.GetMethods().OrderBy(m => m.GetParameters().Length)
                            .First(m => m.Name == words[2] && m.GetParameters().Length >= words.Length - 3 && m.GetParameters().Skip(words.Length - 3).All(p => p.IsOptional));
                        var values = method.GetParameters().Select((p, i) => i + 3 < words.Length ? Convert(words[i + 3], p.ParameterType) : p.DefaultValue).ToArray();
                        var result = method.Invoke(target, values);
                        // A model or a list of them is shown with its fields.
                        return "-> " + (result == null || result is string || result is Object || result.GetType().IsPrimitive || result.GetType().IsEnum ? result : Newtonsoft.Json.JsonConvert.SerializeObject(result));
                    case "set":
                        // As the user does it: typing ends with leaving the field (onEndEdit); a toggle or dropdown raises its change.
                        var widget = Widgets(Find(words[1])).First(w => w.Key == words[2]).Value;
                        var value = string.Join(" ", words.Skip(3));
                        if (widget is Selectable selectable && !selectable.interactable) return "not interactable: " + words[2];
                        if (widget is InputField input)
                        {
                            input.text = value;
                            input.onEndEdit.Invoke(input.text);
                        }
                        else if (widget is Toggle toggle) toggle.isOn = bool.Parse(value);
                        else if (widget is Dropdown dropdown) dropdown.value = int.Parse(value);
                        else return "not an input field, toggle or dropdown: " + words[2];
                        return "ok";
                    case "click":
                        // click <row> <col>: a cell of the own board; click <Type>[#n]: an item that takes pointer clicks.
                        if (words.Length == 3 && int.TryParse(words[1], out var row))
                        {
                            ((CellCheckerboard)Find("MyCellCheckerboard")).CellCtrller.SelectCell(row, int.Parse(words[2]));
                            return "clicked " + words[1] + "," + words[2];
                        }
                        foreach (var h in Find(words[1]).GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
                        return "ok";
                    case "drag":
                        // 拖动列表：开始、移动 dy（正数向上）、结束。
                        var go = Find(words[1]).gameObject;
                        var data = new PointerEventData { delta = new Vector2(0, float.Parse(words[2])) };
                        foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                        foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
                        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
                        return "ok";
                    case "views":
                        var views = Object.FindObjectsOfType(typeof(MonoBehaviour)).Where(IsView).ToList();
                        return string.Join(Environment.NewLine, views.Select(v => Describe(v, Name(views, v))));
                    case "board":
                        return string.Join(Environment.NewLine, Object.FindObjectsOfType(typeof(CellCheckerboard)).Cast<CellCheckerboard>().Where(b => b.FightContext != null).Select(Board));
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

        // A view or component; else a manager (`Singleton<T>.Instance`) or a static class (e.g. the engine's GUIUtility), as code calls them.
        static (Type, object) Target(string typeName)
        {
            var type = new[] { typeof(AppCore.App), typeof(LiveStartup), typeof(GUIUtility) }.SelectMany(t => t.Assembly.GetTypes()).FirstOrDefault(t => t.Name == typeName
                && (t.IsAbstract && t.IsSealed || t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Common.Singleton<>)));
            if (type == null)
            {
                var component = Find(typeName);
                return (component.GetType(), component);
            }
            return (type, type.IsAbstract ? null : type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null));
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

        // The text widgets, input fields, toggles, dropdowns and red dots (images named *Hint) a view shows, by the name of the field (or child) that holds them.
        static IEnumerable<KeyValuePair<string, Component>> Widgets(Component view)
        {
            foreach (var c in view.GetComponentsInChildren<Component>())
                if ((c is Text || c is InputField || c is Toggle || c is Dropdown || c is Image && c.gameObject.name.EndsWith("Hint")) && Owner(c.transform) == view)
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

        // A board as its player sees it: one line a row, each cell's tile ("." when empty, "*" when selected, "~" while blinking off).
        static string Board(CellCheckerboard board)
        {
            var lines = new List<string> { $"[{board.GetType().Name} {board.FightContext?.Nickname}]" };
            var items = board.CellCtrller.GetComponentsInChildren<CellItem>();
            foreach (var row in items.GroupBy(i => i.CellPoint.Row).OrderBy(g => g.Key))
                lines.Add($"  {row.Key}: " + string.Join(" ", row.OrderBy(i => i.CellPoint.Col).Select(i =>
                {
                    var text = i.GetComponentsInChildren<Text>().FirstOrDefault(t => t.gameObject.name == "Name")?.text;
                    var card = i.GetComponentsInChildren<Image>(true).FirstOrDefault(x => x.gameObject.name == "Card");
                    var name = string.IsNullOrEmpty(text) ? "." : card != null && !card.enabled ? "~" + text : text;
                    var selected = i.GetComponentsInChildren<Transform>(true).Any(t => t.gameObject.name == "Selected" && t.gameObject.activeSelf);
                    return (name + (selected ? "*" : "")).PadRight(7);
                })).TrimEnd());
            return string.Join(Environment.NewLine, lines);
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
                else if (w.Value is Dropdown dropdown) lines.Add($"  {w.Key} (dropdown): {dropdown.value}");
                else if (w.Value is Image dot) lines.Add($"  {w.Key} (red dot): {(dot.enabled ? "on" : "off")}");
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
