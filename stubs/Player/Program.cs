// The player: runs the game as an Android phone would. It builds scenes from its scene table,
// runs frames at 60 per second of game time, and reads commands, one a line, from a script file
// or standard input:
//   wait SECONDS | tap X Y | hold X Y SECONDS | drag X1 Y1 X2 Y2 | key NAME | tilt X Y Z
//   | axis NAME VALUE | send METHOD [ARG] | dump | quit
// Coordinates are screen pixels from the lower left (1280 x 720). A touch reaches the scripts both
// as an Input touch and as the Android side's OnAndroidTouchEvent message to the scene's script
// ("TOUCH_type_finger_x_y", y counted from the top). key NAME presses a KeyCode or a button name
// (Fire1, Jump ...) for one frame; axis NAME VALUE holds a gamepad axis (Horizontal, Vertical).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
    public class Runner
    {
        const float FrameTime = 1f / 60f;
        public readonly TextWriter Out;
        public bool Stopped { get; private set; }
        string m_Scene;

        public Runner(TextWriter output, string dataDir)
        {
            Out = output;
            // Loads the game's assembly, where scene scripts are found by class name.
            _ = typeof(SceneBase).Assembly;
            Application.persistentDataPath = Path.GetFullPath(dataDir);
            Engine.LevelLoader = Load;
        }

        /// <summary>Builds a scene of the table; false when it is not there.</summary>
        bool Load(string name)
        {
            string text;
            if (!Scenes.Table.TryGetValue(name, out text))
            {
                Out.WriteLine("Player: scene '" + name + "' is not in the player's scene table; stopping.");
                return false;
            }
            m_Scene = name;
            Out.WriteLine("Player: scene '" + name + "'");
            foreach (GameObject root in Prefab.ParseRoots(text.Split('\n'))) Engine.Spawn(root);
            return true;
        }

        public bool Start(string scene)
        {
            // The saved options and save are read before the first scene, as a start at Logo reads
            // them, so a scene started on its own finds them.
            Singleton<UserInfo.UserInfoItem>.Instance.Load();
            Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Load();
            Stopped = !Engine.DoLoadLevel(scene);
            return !Stopped;
        }

        GameObject Script()
        {
            string name;
            return Scenes.ScriptObject.TryGetValue(m_Scene, out name) ? GameObject.Find(name) : null;
        }

        void Frame()
        {
            if (Stopped) return;
            if (!Engine.Step(FrameTime) || Engine.QuitRequested) Stopped = true;
        }

        public void Wait(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !Stopped; i++) Frame();
        }

        void Touch(TouchPhase phase, float x, float y)
        {
            Input.s_Touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase, tapCount = 1 });
            Input.mousePosition = new Vector3(x, y, 0);
            int type = phase == TouchPhase.Began ? 0 : phase == TouchPhase.Moved ? 1 : 2;
            GameObject script = Script();
            if (script != null)
                script.SendMessage("OnAndroidTouchEvent", "TOUCH_" + type + "_0_" + (int)x + "_" + (int)(Screen.height - y), SendMessageOptions.DontRequireReceiver);
            Frame();
        }

        public void Tap(float x, float y)
        {
            Touch(TouchPhase.Began, x, y);
            Touch(TouchPhase.Ended, x, y);
        }

        /// <summary>A finger held down on one point for the seconds, then lifted.</summary>
        public void Hold(float x, float y, float seconds)
        {
            Touch(TouchPhase.Began, x, y);
            for (int i = 1, n = (int)Math.Round(seconds / FrameTime); i < n && !Stopped; i++)
            {
                Input.s_Touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Stationary, tapCount = 1 });
                Frame();
            }
            Touch(TouchPhase.Ended, x, y);
        }

        public void Drag(float x1, float y1, float x2, float y2)
        {
            Touch(TouchPhase.Began, x1, y1);
            for (int i = 1; i <= 10; i++) Touch(TouchPhase.Moved, x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
            Touch(TouchPhase.Ended, x2, y2);
        }

        public void Key(string name)
        {
            Input.s_Held.Add(name);
            Input.s_Down.Add(name);
            Frame();
            Input.s_Held.Remove(name);
            Input.s_Up.Add(name);
            Frame();
        }

        public void Tilt(float x, float y, float z)
        {
            Input.acceleration = new Vector3(x, y, z);
        }

        public void Send(string method, string arg)
        {
            GameObject script = Script();
            if (script != null) script.SendMessage(method, arg ?? "", SendMessageOptions.DontRequireReceiver);
            Frame();
        }

        /// <summary>What the screen shows: the scene, the player's aircraft in a mission (position,
        /// heading, pitch up positive), then each visible UI element (layer 10) with its rectangle or
        /// anchor in screen pixels, its alpha below 1, its turn, and its text, and each text shown in
        /// the world (hit numbers) at its world position.</summary>
        public string Dump()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("scene " + m_Scene);
            GameObject me = GameObject.Find("MYCHAR");
            if (me != null)
            {
                Vector3 p = me.transform.position, e = me.transform.eulerAngles;
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  MYCHAR ({0:0.0},{1:0.0},{2:0.0}) heading {3:0} pitch {4:0}", p.x, p.y, p.z, e.y, (int)Math.Round(e.x > 180 ? 360 - e.x : -e.x)));
            }
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.layer != 10 && go.activeInHierarchy && go.GetComponent<TextMesh>() != null)
                {
                    Vector3 w = go.transform.position;
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  WORLDTEXT {0} ({1:0},{2:0},{3:0}) \"{4}\"", go.name, w.x, w.y, w.z, go.GetComponent<TextMesh>().text));
                }
                if (go.layer != 10 || !go.activeInHierarchy || go.name == "UITEXT_CHILD") continue;
                Transform cam = go.transform;
                while (cam != null && cam.name != "CAMERA") cam = cam.parent;
                Func<Vector3, Vector3> screen = p => cam != null ? cam.InverseTransformPoint(go.transform.TransformPoint(p)) : go.transform.TransformPoint(p);
                TextMesh text = go.GetComponent<TextMesh>();
                MeshFilter mesh = go.GetComponent<MeshFilter>();
                float turn = go.transform.localEulerAngles.z;
                string extra = Math.Abs(turn) > 0.01f ? " rot=" + turn.ToString("0", CultureInfo.InvariantCulture) : "";
                if (text != null)
                {
                    Vector3 p = screen(Vector3.zero);
                    if (text.color.a < 0.995f) extra += " alpha=" + text.color.a.ToString("0.00", CultureInfo.InvariantCulture);
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  TEXT {0} ({1:0},{2:0}){3} \"{4}\"", go.name, p.x, p.y, extra, text.text.Replace("\n", "\\n")));
                }
                else if (mesh != null && go.GetComponent<MeshRenderer>().enabled)
                {
                    Vector3 lo = mesh.mesh.bounds.min, hi = mesh.mesh.bounds.max;
                    Vector3[] c = { screen(lo), screen(hi), screen(new Vector3(lo.x, hi.y, 0)), screen(new Vector3(hi.x, lo.y, 0)) };
                    Vector3 a = new Vector3(c.Min(v => v.x), c.Min(v => v.y), 0), b = new Vector3(c.Max(v => v.x), c.Max(v => v.y), 0);
                    float alpha = go.GetComponent<MeshRenderer>().sharedMaterial.color.a;
                    if (alpha < 0.995f) extra += " alpha=" + alpha.ToString("0.00", CultureInfo.InvariantCulture);
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} [{1:0},{2:0} - {3:0},{4:0}]{5}", go.name,
                        Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y), extra));
                }
            }
            return sb.ToString();
        }

        /// <summary>Runs one command line; false when the run ends.</summary>
        public bool Command(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return !Stopped;
            Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
            switch (w[0])
            {
                case "wait": Wait(f(1)); break;
                case "tap": Tap(f(1), f(2)); break;
                case "hold": Hold(f(1), f(2), f(3)); break;
                case "drag": Drag(f(1), f(2), f(3), f(4)); break;
                case "key": Key(w[1]); break;
                case "tilt": Tilt(f(1), f(2), f(3)); break;
                case "axis": Input.s_Axes[w[1]] = f(2); break;
                case "send": Send(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null); break;
                case "dump": Out.Write(Dump()); break;
                case "quit": Stopped = true; break;
                default: Out.WriteLine("Player: unknown command '" + w[0] + "'"); break;
            }
            return !Stopped;
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string scene = "Logo", data = "save", script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--scene") scene = args[++i];
                else if (args[i] == "--data") data = args[++i];
                else script = args[i];
            }
            Runner runner = new Runner(Console.Out, data);
            if (!runner.Start(scene)) return 1;
            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
                if (!runner.Command(line)) break;
            return 0;
        }
    }
}
