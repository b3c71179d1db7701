// Stand-in for the device's touch screen, part of the Unity engine stand-in: it plays the touch
// commands (wait, tap, down, move, up, show; see the README) as Unity's OnMouseDown, OnMouseDrag
// and OnMouseUp on the touched object, with Input.mousePosition and Camera.main agreeing.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class TouchScreen
    {
        static GameObject held;
        static bool touching;
        static Vector3 point;

        /// <summary>Plays one command line; blank lines and lines starting with # are skipped.</summary>
        public static void Command(string line)
        {
            string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) return;
            switch (word[0])
            {
                case "wait":
                    Engine.Run(Parse(word[1]));
                    return;
                case "tap":
                    Down(word[1]);
                    Up();
                    return;
                case "down":
                    Down(word[1]);
                    return;
                case "up":
                    Up();
                    return;
                case "move":
                    bool toObject = word.Length < 3 || !float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                    int frames = word.Length > (toObject ? 2 : 3) ? int.Parse(word[toObject ? 2 : 3]) : 10;
                    Vector3 from = point, to = toObject ? Find(word[1])?.transform.position ?? point : new Vector3(Parse(word[1]), Parse(word[2]));
                    for (int i = 1; i <= frames; i++)
                    {
                        point = from + new Vector3((to.x - from.x) * i / frames, (to.y - from.y) * i / frames);
                        Engine.Frame();
                    }
                    return;
                case "show":
                    var go = Find(word[1]);
                    if (go != null) Engine.Trace(Show(go));
                    return;
                default:
                    Engine.Trace("unknown command: " + line);
                    return;
            }
        }

        static void Down(string name)
        {
            var go = Find(name);
            if (go == null) return;
            point = go.transform.position;
            touching = true;
            held = go.GetComponent<BoxCollider>() != null ? go : null;
            Engine.touchEvents = () =>
            {
                Aim();
                if (held != null) Engine.Send(held, "OnMouseDown");
                Engine.touchEvents = Drag;
            };
            Engine.Frame();
        }

        static void Aim()
        {
            var camera = Camera.main;
            if (camera != null) Input.mousePosition = camera.WorldToScreenPoint(point);
        }

        static void Drag()
        {
            Aim();
            if (held != null && !held.destroyed) Engine.Send(held, "OnMouseDrag");
        }

        static void Up()
        {
            if (!touching) return;
            Engine.touchEvents = () =>
            {
                if (held != null && !held.destroyed) Engine.Send(held, "OnMouseUp");
                held = null;
                touching = false;
                Engine.touchEvents = null;
            };
            Engine.Frame();
        }

        static GameObject Find(string name)
        {
            var go = GameObject.Find(name);
            if (go == null) Engine.Trace("no object " + name);
            return go;
        }

        static float Parse(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>The state line: NAME pos X Y Z scale X Y rot Z alpha A sprite S size W H parent P children N.</summary>
        internal static string Show(GameObject go)
        {
            var t = go.transform;
            var sprite = go.GetComponent<tk2dSprite>();
            var tiled = sprite as tk2dTiledSprite;
            string N(float v) => (Math.Round(v, 2) == 0 ? 0f : v).ToString("0.00", CultureInfo.InvariantCulture);
            return go.name + " pos " + N(t.position.x) + " " + N(t.position.y) + " " + N(t.position.z)
                + " scale " + N(t.localScale.x) + " " + N(t.localScale.y) + " rot " + N(t.angle)
                + " alpha " + (sprite == null ? "-" : N(sprite.color.a)) + " sprite " + (sprite?.spriteName ?? "-")
                + " size " + (tiled == null ? "- -" : N(tiled.dimensions.x) + " " + N(tiled.dimensions.y))
                + " parent " + (t.parent == null ? "-" : t.parent.name) + " children " + t.childCount;
        }
    }
}
