/*
 * Drives the game from a text script: Main creates the GameMgr start object, then Commands.Run
 * feeds each input line to Execute until input ends or a quit is requested. Execute splits a line
 * into a command word and the rest as its argument. UI commands find their target by walking the
 * open panels from the top-most down. Pointer commands keep the last position in s_Pointer, so
 * release and the end of a drag land where the pointer last was. Click, back and every pointer
 * step end with EngineHost.Frame().
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Starts the game's start object, then turns typed lines into input for the engine loop.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            new GameObject("GameMgr").AddComponent<SydaTia.Game.GameMgr>();
            Commands.Run(Console.In);
            return 0;
        }
    }

    /// <summary>
    /// click NAME | click PANEL/NAME, press X Y, move X Y, release, drag NAME, back, pause, resume, wait S, show;
    /// lines starting with # are ignored. End of input (or Application.Quit) ends with EngineHost.Quit().
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Last pointer position sent, starting at (0, 0); release reuses it, so a release lands
        /// where the last press, move or drag step left off.
        /// </summary>
        private static Vector2 s_Pointer;

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Execute(line);
                // Checked after each line, so a command that ends the game stops the reading;
                // EngineHost.Quit() below still runs once.
                if (EngineHost.quitRequested) break;
            }
            EngineHost.Quit();
        }

        public static void Execute(string line)
        {
            line = line.Trim();
            // After this check the split below has at least one word, so w[0] exists.
            if (line.Length == 0 || line.StartsWith("#")) return;
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // The argument is the whole rest of the line, so names with spaces stay intact: "click
            // Main/Play Button" gives "Main/Play Button".
            string arg = line.Substring(w[0].Length).Trim();
            switch (w[0])
            {
                case "click": Click(arg); break;
                // press, move and wait need their number words; a missing word or text that
                // float.Parse rejects throws out of Execute.
                case "press": Pointer(true, Num(w[1]), Num(w[2])); break;
                case "move": Pointer(true, Num(w[1]), Num(w[2])); break;
                case "release": Pointer(false, s_Pointer.x, s_Pointer.y); break;
                case "drag": Drag(arg); break;
                case "back": EngineHost.PressKey(KeyCode.Escape); EngineHost.Frame(); break;
                case "pause": EngineHost.SendPause(true); break;
                case "resume": EngineHost.SendPause(false); break;
                case "wait": EngineHost.RunSeconds(Num(w[1])); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }

        /// <summary>
        /// The invariant culture makes "0.5" mean one half whatever the machine's locale.
        /// </summary>
        private static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        private static void Pointer(bool down, float x, float y)
        {
            s_Pointer = new Vector2(x, y);
            EngineHost.SetPointer(down, s_Pointer);
            EngineHost.Frame();
        }

        /// <summary>Open panels (active objects with an AbstractPanel component), in display order.</summary>
        private static List<GameObject> Panels()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in EngineHost.GetRootObjects()) Walk(root, go =>
            {
                // Walk visits parents before children, so the list follows hierarchy order;
                // inactive objects are walked but not added.
                if (go.activeInHierarchy && IsPanel(go) && EngineHost.Reachable(go, false)) list.Add(go);
            });
            return list;
        }

        private static bool IsPanel(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                for (Type t = mb.GetType(); t != null; t = t.BaseType)
                {
                    // Matched by type name up the base chain, so any subclass of a type called
                    // AbstractPanel counts.
                    if (t.Name == "AbstractPanel") return true;
                }
            }
            return false;
        }

        private static void Walk(GameObject go, Action<GameObject> visit)
        {
            visit(go);
            // Depth-first, parent first, and inactive children are visited too; callers do their
            // own filtering.
            for (int i = 0; i < go.transform.childCount; i++) Walk(go.transform.GetChild(i).gameObject, visit);
        }

        /// <summary>
        /// Instantiated copies carry "(Clone)"; removing it lets a script use the prefab's name.
        /// </summary>
        private static string PanelName(GameObject go) { return go.name.Replace("(Clone)", ""); }

        /// <summary>The first object in hierarchy order below the top-most panel having one that matches.</summary>
        private static GameObject FindInPanels(string arg, Func<GameObject, bool> match)
        {
            string panel = null, name = arg;
            // A slash splits panel from object: "Shop/Buy" looks for Buy only under a panel named
            // Shop, while a bare name searches every panel.
            int slash = arg.IndexOf('/');
            if (slash >= 0)
            {
                panel = arg.Substring(0, slash);
                name = arg.Substring(slash + 1);
            }
            List<GameObject> panels = Panels();
            // Last panel first, taken as the top-most, so an object on a covering panel wins over
            // one of the same name beneath it.
            for (int i = panels.Count - 1; i >= 0; i--)
            {
                if (panel != null && PanelName(panels[i]) != panel.Replace("(Clone)", "")) continue;
                GameObject found = null;
                Walk(panels[i], go =>
                {
                    // Only the first match in hierarchy order is kept; later objects with that
                    // name are ignored.
                    if (found == null && go.name == name && go.activeInHierarchy && match(go)) found = go;
                });
                if (found != null) return found;
            }
            return null;
        }

        private static void Click(string arg)
        {
            GameObject target = FindInPanels(arg, go =>
            {
                // A Button on the object is preferred over a Toggle.
                Selectable s = (Selectable)go.GetComponent<Button>() ?? go.GetComponent<Toggle>();
                return s != null && s.isActiveAndEnabled && s.interactable && EngineHost.Reachable(go, true);
            });
            if (target == null)
            {
                Console.WriteLine("no button " + arg);
                return;
            }
            // The click goes straight to the target's click handlers, not through a pointer
            // position.
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            EngineHost.Frame();
        }

        private static void Drag(string arg)
        {
            // Any active object of that name matches; its transform must be a RectTransform, or
            // the cast below throws.
            GameObject target = FindInPanels(arg, go => true);
            if (target == null)
            {
                Console.WriteLine("no object " + arg);
                return;
            }
            RectTransform rt = (RectTransform)target.transform;
            Vector3 c = rt.position;
            // Half the on-screen width: a sizeDelta.x of 200 at scale 1 gives 100.
            float half = rt.sizeDelta.x * rt.lossyScale.x / 2f;
            Pointer(true, c.x - half + 1f, c.y);
            int frames = 30;
            // 30 moves from 1 unit inside the left edge to 1 unit inside the right, at the
            // centre's height: with half 100, x goes from c.x − 99 in steps of 6.6 to c.x + 99.
            for (int i = 1; i <= frames; i++) Pointer(true, c.x - half + 1f + (2f * half - 2f) * i / frames, c.y);
            Pointer(false, s_Pointer.x, s_Pointer.y);
        }

        private static void Show()
        {
            foreach (GameObject panel in Panels())
            {
                Console.WriteLine("== " + PanelName(panel));
                Walk(panel, go =>
                {
                    Text text = go.GetComponent<Text>();
                    // Line breaks are flattened so each text prints on one line.
                    if (text != null && text.isActiveAndEnabled) Console.WriteLine("  text: " + text.text.Replace("\r", "").Replace("\n", " "));
                    Button button = go.GetComponent<Button>();
                    // Each active button prints its object name, which is the name click looks
                    // for, with (disabled) when it is not interactable.
                    if (button != null && button.isActiveAndEnabled) Console.WriteLine("  [" + go.name + "] " + (button.interactable ? "" : "(disabled)"));
                });
            }
        }
    }
}
