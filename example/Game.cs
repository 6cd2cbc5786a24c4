/*
 * Starts the game without the engine's player and drives it from text commands. Start resets the
 * host, clears static delegate fields, starts the server and registers its hosts, builds the
 * managers, then opens the first scene, whose objects BuildScene creates through Builders. Command
 * parses one line per call, acts on the active objects by name through Host and reflection, and
 * advances one frame after each acting command. Obj, Add, Text and Fill give builders objects
 * whose public fields start out as the engine's serializer would leave them. OnTrigger and
 * TriggerEvent turn an Animator trigger into a message to a receiver's scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // Plays Unity's part: starts the servers, builds the managers and a scene, runs frames and the commands.
    public static class Game
    {
        public static void Start(string scene)
        {
            // Host state and static delegates are cleared before the server starts and the
            // managers are built, so nothing built in this call is wiped afterwards.
            Host.Reset();
            ClearStaticEvents();
            StandInServer.Start();
            StandInServer.RegisterHosts();
            Application.version = "125";
            // The login page's own script is not among the scripts: a player with no saved name gets one.
            if (!PlayerPrefs.HasKey("UserName"))
                PlayerPrefs.SetString("UserName", "Player");
            // Set before any load, so every scene opened from here on, by this method or by a
            // script, is built by BuildScene.
            SceneManager.SceneBuilder = BuildScene;
            // The managers must exist before the load below, because SceneLoader.Instance is one
            // of them.
            Host.Build(Managers.Build);
            // A scene SceneLoader knows is opened through it, so its current and available scene are that one.
            Scenes known;
            // Two names are mapped before parsing: "Loader" becomes "MainScene" and "AdTest"
            // becomes "DebuggerScene"; any other name is parsed as given. A name that is no Scenes
            // value, such as "Store" if Scenes lacks it, goes straight to SceneManager.LoadScene.
            if (Enum.TryParse(scene == "Loader" ? "MainScene" : scene == "AdTest" ? "DebuggerScene" : scene, out known))
                SceneLoader.Instance.Load(known);
            else
                SceneManager.LoadScene(scene);
            // Two frames run before the first command is read.
            Host.RunFrames(2);
        }

        // A new process: the scripts' and plug-ins' static events start empty.
        static void ClearStaticEvents()
        {
            // Types of both assemblies are scanned, except those whose namespace starts with
            // "UnityEngine"; types with no namespace are included, and so are non-public static
            // fields, which hold the backing delegates of field-like static events.
            foreach (FieldInfo f in typeof(MainManager).Assembly.GetTypes().Concat(typeof(StandInServer).Assembly.GetTypes())
                .Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                // Only writable delegate fields are reset; readonly ones keep their value.
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly)
                    f.SetValue(null, null);
            }
        }

        public static void BuildScene(string name)
        {
            // An unknown name logs an error and builds nothing.
            switch (name)
            {
                case "Loader": Builders.Loader(); break;
                case "GetPhone": Builders.GetPhone(); break;
                case "Menu": Builders.Menu(); break;
                case "Map": Builders.Map(); break;
                case "FlatTyre": Builders.FlatTyre(); break;
                case "Store": Builders.Store(); break;
                case "AdTest": Builders.AdTest(); break;
                case "Welcome": Builders.Welcome(); break;
                default: Debug.LogError("No scene named " + name); break;
            }
        }

        // Runs one command line and returns what it prints (Debug output goes to stdout as it happens).
        public static string Command(string line)
        {
            // Empty entries are dropped, so repeated spaces count as one and a blank line yields
            // zero words.
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Zero words map to "", which returns at once without running a frame.
                switch (w.Length == 0 ? "" : w[0])
                {
                    case "": return string.Empty;
                    // Words after the method name are joined back with single spaces into one
                    // argument: "click Shop Select Camaro red" passes "Camaro red".
                    case "click": Click(Active(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                    case "type": Active(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
                    case "key":
                        // Counting the frame run after the switch, a key stays for frames frames
                        // in all: "key Space 3" runs 2 here and 1 below.
                        int frames = w.Length > 2 ? int.Parse(w[2]) : 1;
                        Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), frames);
                        Host.RunFrames(frames - 1);
                        break;
                    case "mouse": Host.SendMouse(Active(w[1]), w[2], new Vector3(F(w[3]), F(w[4]), F(w[5]))); break;
                    // Returns early, so no extra frame follows the wait.
                    case "wait": Host.RunSeconds(F(w[1])); return string.Empty;
                    // Returns early too: it reads the scene without advancing it.
                    case "show": return Show();
                    default: return "unknown command: " + w[0];
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is NullReferenceException)
            {
                // Missing words, failed parses, Active's ArgumentException and null components all
                // end here and are reported; any other exception type reaches the caller.
                return "bad command: " + line + " (" + e.Message + ")";
            }
            // Every acting command ends with one frame, so its effect is visible to the next
            // command.
            Host.RunFrames(1);
            return string.Empty;
        }

        /// <summary>
        /// The invariant culture parses "0.5" the same way under any system locale.
        /// </summary>
        static float F(string s) =>
            float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Active(string name)
        {
            // Only objects active in the hierarchy match; an inactive object with the same name is
            // skipped.
            return Host.AllGameObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy)
                ?? throw new ArgumentException("no active object " + name);
        }

        // The public method of that name on one of the object's scripts, as a Button's OnClick calls it.
        static void Click(GameObject go, string method, string arg)
        {
            // Unity's disabled button takes no click.
            Button button = go.GetComponent<Button>();
            // A disabled button returns silently; Command still runs its frame afterwards.
            if (button != null && !button.interactable)
                return;
            // Components are tried in GetComponents order; the first one with a public method of
            // that name and the right parameter count (zero with no argument, otherwise one) is
            // used.
            MonoBehaviour c = go.GetComponents<MonoBehaviour>().FirstOrDefault(x => Method(x, method, arg) != null);
            if (c == null)
                throw new ArgumentException(go.name + " has no public " + method + (arg == null ? "()" : "(arg)"));
            MethodInfo m = Method(c, method, arg);
            Type t = arg == null ? null : m.GetParameters()[0].ParameterType;
            // The argument is converted to the parameter's type: an enum value by name, ignoring
            // case, and anything else through Convert.ChangeType, so "3" becomes int 3 and "0.5"
            // becomes float 0.5.
            object value = t == null ? null : t.IsEnum ? Enum.Parse(t, arg, true) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
            try
            {
                // An exception thrown inside the game method is logged, not rethrown, so the
                // command loop goes on.
                m.Invoke(c, value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        /// <summary>
        /// GetMethods returns public static and instance methods, inherited ones included; when
        /// several share the name and parameter count, the first one returned is used.
        /// </summary>
        static MethodInfo Method(MonoBehaviour c, string name, string arg) =>
            c.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));

        // Every active Text with its object's name, then the scene's active objects (not the managers'; runs as Nut1..Nut4).
        static string Show()
        {
            StringBuilder texts = new StringBuilder("texts:\n");
            List<string> names = new List<string>();
            // A single pass over the active objects collects both the texts and the object names.
            foreach (GameObject go in Host.AllGameObjects().Where(o => o.activeInHierarchy))
            {
                // Newlines become " / " so that each text stays on one output line.
                foreach (Text t in go.GetComponents<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
                    texts.Append("  ").Append(go.name).Append(": ").AppendLine(t.text.Replace("\n", " / "));
                Transform root = go.transform;
                // The walk goes up to the hierarchy root so that everything under Managers.Root is
                // left out; a name already listed is not added again.
                while (root.parent != null)
                    root = root.parent;
                if (root.gameObject != Managers.Root && !names.Contains(go.name))
                    names.Add(go.name);
            }
            // The sounds playing now, with their clip.
            List<string> sounds = Host.AllGameObjects().SelectMany(o => o.GetComponents<AudioSource>()).Where(a => a.isPlaying)
                .Select(a => a.name + ": " + a.clip.name).ToList();
            // Names are grouped with their trailing digits removed. A group of more than two is
            // shown as first..last in the order the objects were found, so Row1, Row2, Row3
            // becomes "Row1..Row3", while a group of two stays "Row1, Row2".
            IEnumerable<string> runs = names.GroupBy(n => n.TrimEnd("0123456789".ToCharArray()))
                .Select(g => g.Count() > 2 ? g.First() + ".." + g.Last() : string.Join(", ", g));
            // The sounds line appears only when some AudioSource is playing, and it includes the
            // managers' sources.
            return texts + "objects: " + string.Join(", ", runs) + (sounds.Count > 0 ? "\nsounds: " + string.Join(", ", sounds) : string.Empty);
        }

        /// <summary>
        /// Returns null when Host.Find finds no object with that name.
        /// </summary>
        public static T Get<T>(string objectName) where T : Component =>
            Host.Find(objectName)?.GetComponent<T>();

        // A new object under parent (null: a root).
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent == null ? null : parent.transform;
            // active false deactivates only this object; its children are not activeInHierarchy
            // either, which both Active and Show test.
            go.SetActive(active);
            return go;
        }

        // A component with the values a scene file gives (see Fill).
        public static T Add<T>(GameObject go) where T : Component =>
            Fill(go.AddComponent<T>());

        public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
            Add<T>(Obj(name, parent, active));

        public static Text Text(string name, GameObject parent, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        // As Unity's serializer leaves them: null strings, arrays, lists, curves and [Serializable] class fields
        // become empty values, recursively (call again after assigning nested data inline).
        public static T Fill<T>(T o)
        {
            // Returns the same instance, so a call can be chained or used inside an assignment.
            Fill(o, 0);
            return o;
        }

        static void Fill(object o, int depth)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Readonly fields, [NonSerialized] fields and fields declared in the engine's own
                // assembly are skipped.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.DeclaringType.Assembly == typeof(Component).Assembly)
                    continue;
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    // Only null fields are replaced: a string with "", an array with one of length
                    // zero, and a curve, List<> or fillable class with a new default instance.
                    // Other types stay null, and values already set are kept.
                    v = t == typeof(string) ? string.Empty : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                        : t == typeof(AnimationCurve) ? new AnimationCurve()
                        : (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || Serialized(t) ? Activator.CreateInstance(t) : null;
                    f.SetValue(o, v);
                }
                // A list's elements, or the single value, are each descended into. Recursion stops
                // at depth 7, so a class that holds its own type gets eight levels of objects and
                // no more.
                IEnumerable items = v is IList ? (IList)v : new[] { v };
                foreach (object item in items.Cast<object>().Where(i => i != null && Serialized(i.GetType()) && depth < 7))
                    Fill(item, depth + 1);
            }
        }

        /// <summary>
        /// Counts as fillable: a [Serializable] class that is not an engine Object, whose namespace
        /// does not start with "System", and that has a public parameterless constructor.
        /// </summary>
        static bool Serialized(Type t) =>
            t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null;

        // An animation clip's event: when a script sets the trigger, the clip plays and its event calls method
        // on the receiver's scripts (the next frame).
        public static void OnTrigger(Animator animator, string trigger, string method, GameObject receiver = null)
        {
            // With no receiver given, the message goes back to the animator's own object.
            TriggerEvent e = animator.gameObject.AddComponent<TriggerEvent>();
            e.animator = animator;
            (e.trigger, e.method, e.receiver) = (trigger, method, receiver ?? animator.gameObject);
        }

        /// <summary>
        /// Added with plain AddComponent rather than Game.Add, so Fill never runs on it; OnTrigger
        /// sets all four fields.
        /// </summary>
        public class TriggerEvent : MonoBehaviour
        {
            public Animator animator;
            public string trigger;
            public string method;
            public GameObject receiver;

            void Update()
            {
                // Polled once per frame; the message is sent from this Update, not from where the
                // trigger was set.
                if (animator.GetTrigger(trigger))
                    Host.SendMessage(receiver, method);
            }
        }
    }
}
