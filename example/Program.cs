// The start: it does Unity's part. It builds the scenes, runs the frame loop, turns typed commands
// into input and prints what a screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Builds the data folder under the working directory, points the host at it and registers
        /// the scene builders before loading "Loading", so every scene name exists before the first
        /// load. Commands come from the file named by the first argument, or else from the console.
        /// When they come from a file, each line is echoed so the output reads like a typed
        /// session.
        /// </summary>
        public static void Main(string[] args)
        {
            string data = Path.Combine(Environment.CurrentDirectory, "data");
            Directory.CreateDirectory(data);
            Host.Reset(data);
            Scenes.Register();
            Host.Load("Loading");
            Shell shell = new Shell(Console.Out);
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            // The loop ends at the end of input, when Run returns false for "quit", or as soon as
            // Host.quit is set while a command runs.
            for (string line; !Host.quit && (line = input.ReadLine()) != null;)
            {
                if (args.Length > 0) Console.WriteLine("> " + line);
                if (!shell.Run(line)) break;
            }
            if (Host.quit) Console.WriteLine("The game has quit.");
        }
    }

    // The typed commands, one a line.
    public class Shell
    {
        /// <summary>
        /// The writer every report goes to: "No active object", help, Look, World and "is off"
        /// messages.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// The object a "down" command pressed. It stays set until "up", and while it is set,
        /// "move" reports the pointer as held.
        /// </summary>
        GameObject pressed;
        /// <summary>
        /// Last pointer position in screen pixels, shared by down, move, up and every event built
        /// by Event.
        /// </summary>
        Vector2 pointer;

        public Shell(TextWriter output) { this.output = output; }

        /// <summary>
        /// A name may end in "#k" to take the k-th match. For example, "Button#2" looks for
        /// "Button" and skips the first hit. A '#' at the very start is kept as part of the name,
        /// since hash must be above zero. The text after the '#' must be an integer. Only objects
        /// active in the hierarchy are matched, and the sort is stable, so objects of the same kind
        /// keep Host.Objects order.
        /// </summary>
        static GameObject Find(string name)
        {
            int k = 1, hash = name.LastIndexOf('#');
            if (hash > 0) { k = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
            // The screen's objects come before the world's of the same name.
            return Host.Objects().Where(o => o.name == name && o.activeInHierarchy).OrderBy(o => !(o.transform is RectTransform)).Skip(k - 1).FirstOrDefault();
        }

        // A UI object's centre, or where a world object shows on the screen.
        static Vector2 ScreenPoint(GameObject go)
        {
            // UI positions are taken as screen pixels already. World positions go through
            // Camera.main, which Scenes gives the MainCamera tag.
            return go.transform is RectTransform ? (Vector2)go.transform.position : (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// Each call makes a fresh event at the current pointer. The press position equals the
        /// position and the pointer id is 0, so handlers see a press that has not moved.
        /// </summary>
        PointerEventData Event()
        {
            return new PointerEventData(null) { position = pointer, pressPosition = pointer, pointerId = 0 };
        }

        // Runs one command; false when it asks to quit.
        public bool Run(string line)
        {
            // Splits into at most three words so the third keeps its spaces. "type NameInput My
            // Raft" sets the text to "My Raft". A blank line does nothing.
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            // "frames" and "key" take a count or a key name rather than an object, so no lookup is
            // made for them.
            GameObject target = w.Length > 1 && w[0] != "frames" && w[0] != "key" ? Find(w[1]) : null;
            // Commands that need an object stop here when none matches. "move" needs one only in
            // its one-word form, since "move X Y" gives coordinates instead.
            if (target == null && new[] { "click", "type", "slide", "down" }.Contains(w[0]) || w[0] == "move" && w.Length == 2 && target == null)
            {
                output.WriteLine("No active object " + (w.Length > 1 ? w[1] : "") + ".");
                return true;
            }
            switch (w[0])
            {
                // With no count, one frame runs.
                case "frames": Host.Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
                case "click": Click(target); break;
                // With no text after the name, the field is set to an empty string.
                case "type": target.GetComponent<InputField>().text = w.Length > 2 ? w[2] : ""; break;
                // Invariant culture makes "0.5" parse the same on every machine.
                case "slide": target.GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture); break;
                // The key name is matched ignoring case, so "escape" gives KeyCode.Escape. One
                // frame then runs so per-frame input checks can see it.
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Host.Frames(1); break;
                // Moves the pointer onto the object, marks it held, and calls its pointer-down
                // handlers directly, with no raycast. Whatever is in front of it is ignored.
                case "down":
                    pointer = ScreenPoint(target);
                    pressed = target;
                    Host.Pointer(pointer, true);
                    foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(Event());
                    break;
                case "move":
                    // With two numbers the pointer goes to those pixels; otherwise it goes to the
                    // object's screen point. It is reported as held while a press is open.
                    pointer = w.Length > 2 ? new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)) : ScreenPoint(target);
                    Host.Pointer(pointer, pressed != null);
                    break;
                case "up":
                    // Release goes to the object that was pressed, not to whatever now lies under
                    // the pointer. This matches a press and release on the same control.
                    if (pressed != null)
                        foreach (IPointerUpHandler h in pressed.GetComponents<IPointerUpHandler>()) h.OnPointerUp(Event());
                    pressed = null;
                    Host.Pointer(pointer, false);
                    break;
                case "look": Look(); break;
                case "world": World(); break;
                case "quit": return false;
                // Any other word prints the command list and keeps running.
                default: output.WriteLine("Commands: frames N, click NAME, type NAME TEXT, slide NAME VALUE, key KEY, down NAME, move NAME | move X Y, up, look, world, quit."); break;
            }
            return true;
        }

        /// <summary>
        /// A Button takes precedence. A non-interactable one only reports that it is off, and an
        /// interactable one has its onClick invoked directly. Objects without a Button get their
        /// pointer-click handlers instead.
        /// </summary>
        void Click(GameObject target)
        {
            Button button = target.GetComponent<Button>();
            if (button != null && !button.interactable) output.WriteLine(target.name + " is off.");
            else if (button != null) button.onClick.Invoke();
            else foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(Event());
        }

        void Look()
        {
            // Lists the type names of views and pop-ups whose main object is itself active.
            // activeSelf is used, so a panel under a hidden parent still counts.
            List<string> views = Host.Objects().SelectMany(o => o.GetComponents<View>()).Where(v => v.mainObjectView.activeSelf).Select(v => v.GetType().Name)
                .Concat(Host.Objects().SelectMany(o => o.GetComponents<PopUp>()).Where(p => p.mainObjectView.activeSelf).Select(p => p.GetType().Name)).ToList();
            output.WriteLine("Showing: " + string.Join(", ", views));
            // Only active screen objects are shown, and each only if it has something to report.
            // Text colour appears only when not white. Fill appears only below 1, so a fill of
            // 0.25 shows "fill 0.25".
            foreach (GameObject go in Host.Objects().Where(o => o.activeInHierarchy && o.transform is RectTransform))
            {
                List<string> parts = new List<string>();
                foreach (Text t in go.GetComponents<Text>().Where(t => t.text != "")) parts.Add("\"" + t.text + "\"" + (t.color != Color.white ? " " + t.color : ""));
                foreach (Image i in go.GetComponents<Image>())
                    if (i.sprite != null) parts.Add("[" + i.sprite.name + "]" + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.00") : ""));
                foreach (InputField f in go.GetComponents<InputField>()) parts.Add("input \"" + f.text + "\"");
                foreach (Slider s in go.GetComponents<Slider>()) parts.Add("slider " + s.value.ToString("0.00"));
                foreach (Button b in go.GetComponents<Button>()) parts.Add(b.interactable ? "button" : "button (off)");
                if (parts.Count > 0) output.WriteLine("  " + go.name + ": " + string.Join(" ", parts));
            }
            // Host labels follow the screen objects, then a player summary when a PlayerBehaviour
            // instance exists.
            foreach (var label in Host.Labels()) output.WriteLine("  label: " + label.Key + " " + label.Value);
            PlayerBehaviour p = PlayerBehaviour.instance;
            if (p != null)
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "Player: HP {0}, hunger {1:0.0}, thirst {2:0.0}, {3}, at {4}, holding {5}{6}", p.HP, p.hunger, p.thirst,
                    p.character_state, p.transform.position, p.currentItem != null ? p.currentItem.itemName : "nothing", p.isInWater ? ", in the water" : ""));
        }

        void World()
        {
            // The order of the checks matters. A Buildable is also an Item, so parts are caught
            // first, and the item branch excludes parts. Catalogue entries have ItemHolder as
            // parent, so they match neither the Map nor the item branch.
            foreach (GameObject go in Host.Objects())
            {
                Buildable part = go.GetComponent<Buildable>();
                Item item = go.GetComponent<Item>();
                Shark shark = go.GetComponent<Shark>();
                Transform parent = go.transform.parent;
                if (part != null && parent != null && parent.name == "Map")
                    output.WriteLine("  part " + part.itemName + " at " + go.transform.position + " " + part.currentState);
                else if (item != null && (parent == null || parent.name == "WaterItemSpawner") && go.activeInHierarchy && item.itemState == ITEM_STATE.GROUND && part == null)
                    output.WriteLine("  item " + item.itemName + " at " + go.transform.position);
                else if (shark != null)
                    output.WriteLine("  shark at " + go.transform.position + (shark.targetInRange ? " attacking" : " swimming"));
            }
        }
    }
}
