// Stand-in for the game's Unity scenes, part of the engine stand-in: build indices 1 to 9, each
// holding its controller and the objects that its scripts look up, as plain data with no art.
// A line: NAME X Y [Z] and what the object has:
//   in=PARENT (X Y are then relative to it)  sprite  alpha=A (a sprite)  tiled=W,H (a tiled sprite)
//   audio  particles  anim (a sprite animator)  camera  tag=TAG  scale=S
//   button=MESSAGE,VALUE (a tk2dButton with a BoxCollider, sending to the controller)
//   script=CLASS  field=NAME:OBJECT (an inspector field of that script)
// NAME1..N (or NAME1a..Na) makes one object a number, each step=DX,DY further on than the one
// before; # in a value is the number. A level's first line is its controller, which its buttons
// send to; the lines shared by several levels come after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    static class Scenes
    {
        const string Common = @"
tk2dCamera 0 0 -10 camera
finalstars 0 0 particles audio
shine 0 0 particles audio
random1..5 0 0 audio
next 12 -1.44 sprite button=next,0
";
        const string Fitting = @"
task 0 0 audio
voice1..5 0 0 audio
partsFixed 0 0
";
        const string Line = @"
belt1 0 -2.49 sprite anim
chains -12 1.04 sprite
car1 0 -1.2 in=chains sprite
parts 12 -2.49
";

        static readonly Dictionary<int, string> levels = new Dictionary<int, string>
        {
            [1] = @"s1_Iron 0 0 script=s1_Iron field=ironMelt:meltiron field=Fire:fire
bowl -2.4 0.2 sprite
meltiron 0 0.4 in=bowl alpha=0
fire 0 -1 in=bowl alpha=0
arrw1..8 0 0 alpha=0
ironpc15..27 -9 -2.6 step=0.35,0 sprite tag=ironpcs
valve1 -3 -1.6 sprite button=Valves,1
valve2 -1.8 -1.6 sprite button=Valves,2
needle -2.4 -1.8 sprite
gas 0 0 audio
nicework 0 0 audio
task 0 0 audio
ironpan -11 1.12 sprite
iron 0 0 in=ironpan sprite scale=0
ironpartc 0 0 particles
flask1 12 -0.23 sprite
chem1 0 0 in=flask1 tiled=117.95,153.17
flask2 12 0.24 sprite
chem2 0 0 in=flask2 tiled=39.23,146.11
f1partc 0 0 particles
f2partc 0 0 particles
f3partc 0 0 particles
btn1 6 1 sprite button=Btns,1
btn2 7 1 sprite button=Btns,2",
            [2] = @"s2_Structure 0 0 script=s2_Structure
arrw1..4 0 0 alpha=0
valve -6 -2.5 sprite button=valve,0
f1 0 0 particles
moltenlayer -5.3 -1.6 tiled=402,0
ironpan -11 1.17 sprite
iron 0 0 in=ironpan sprite scale=0
ironpartc 0 0 particles
meltironlayer -1.3 -0.6 sprite scale=0
voice1..6 0 0 audio
chains 1.52 1.04 sprite
chain1 0 0 in=chains sprite button=chains,0
chain2 0 -0.5 in=chains sprite
car 1.52 -2.4 alpha=0",
            [3] = @"s3_Paint 0 0 script=s3_Paint
arrw1 0 0 alpha=0
chains -12 1.04 sprite
car1 0 -1.6 in=chains alpha=0
car 0 -1.6 in=chains sprite
dialog -3.82 -5 sprite
color1..4 -5.5 -2.5 step=1,0 sprite button=Colors,#
colr1part..4part 0 0 particles
colr11part 0 0 particles
colr22part 0 0 particles
colr33part 0 0 particles
colr44part 0 0 particles
spray 0 0 audio
spray1 -12 -0.79 sprite
spray2 12 -0.79 sprite",
            [4] = @"s4_Fixing 0 0 script=s4_Fixing
Flare 0 0 particles
arrw1..3 0 0 alpha=0
spark 0 0 audio
drill 0 0 audio
welder -1.35 6.14 sprite
machine 12 -1.17 sprite
part1..6 -5 0 in=parts step=1.3,0 sprite tag=parts
part1a..6a -1.6 0.5 in=car1 step=0.6,0 alpha=0",
            [5] = @"s5_Doors 0 0 script=s5_Doors
Flare 0 0 particles
arrw1..3 0 0 alpha=0
spark 0 0 audio
welder -12 -0.21 sprite
glu -1.82 -6 sprite
roller1 4.2 1.26 sprite anim
roller2 5.2 1.26 sprite anim
part1..7 -5 0 in=parts step=1.3,0 sprite tag=parts
part1a..7a -1.8 0.5 in=car1 step=0.6,0 alpha=0",
            [6] = @"s6_Lights 0 0 script=s6_Lights
part1..9 -6 0 in=parts step=1.3,0 sprite tag=parts
part1a..9a -2.4 0.5 in=car1 step=0.6,0 alpha=0",
            [7] = @"s8_Engine 0 0 script=s8_Engine
engine 0 6 sprite
part1..7 -4.5 -2.8 step=1.5,0 sprite tag=parts scale=0
part1a..7a -1.8 0.3 in=engine step=0.6,0 alpha=0",
            [8] = @"s7_Battery 0 0 script=s7_Battery field=Parts:parts
bonnet 0 0.4 in=car1 sprite
bonnetfront 0.5 0.4 in=car1 sprite
roller1 4.2 1.26 sprite anim
part1..4 -5 0 in=parts step=1.3,0 sprite tag=parts
part1a..4a -1.2 0.5 in=car1 step=0.8,0 alpha=0",
            [9] = @"s9_BackLights 0 0 script=s9_BackLights
belt1 0 -2.49 sprite anim
chains -12 0.58 sprite
car 0 -0.8 in=chains sprite
parts 12 -2.49
roller1 4.2 1.26 sprite anim
part1..10 -6.5 0 in=parts step=1.3,0 sprite tag=parts
part1a..10a -2.7 0.5 in=car step=0.6,0 alpha=0",
        };

        internal static bool Has(int level) => levels.ContainsKey(level);

        internal static void Load(int level)
        {
            string[] lines = levels[level].Split('\n', 2);
            string text = lines[0] + Common + (level >= 4 ? Fitting : "") + (level >= 4 && level != 7 && level != 9 ? Line : "") + lines[1];
            GameObject controller = null;
            var fields = new List<(Component, string, string)>();
            foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string[] word = line.Split(' ');
                var tokens = word.Skip(3).Where(w => !float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    .Select(w => (key: w.Split('=')[0], value: w.Contains('=') ? w.Substring(w.IndexOf('=') + 1) : "")).ToList();
                string Token(string key) => tokens.FirstOrDefault(t => t.key == key).value;
                float z = word.Length > 3 && float.TryParse(word[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var depth) ? depth : 0f;
                var step = Token("step")?.Split(',').Select(F).ToArray() ?? new[] { 0f, 0f };
                var range = System.Text.RegularExpressions.Regex.Match(word[0], @"^(\D+)(\d+)(\D*)\.\.(\d+)\3$");
                int first = range.Success ? int.Parse(range.Groups[2].Value) : 0, last = range.Success ? int.Parse(range.Groups[4].Value) : 0;
                for (int n = first; n <= last; n++)
                {
                    string name = range.Success ? range.Groups[1].Value + n + range.Groups[3].Value : word[0];
                    var go = new GameObject(name);
                    controller = controller ?? go;
                    if (Token("in") is string parent) go.transform.parent = GameObject.Find(parent).transform;
                    go.transform.localPosition = new Vector3(F(word[1]) + step[0] * (n - first), F(word[2]) + step[1] * (n - first), z);
                    foreach (var (key, given) in tokens)
                    {
                        string value = given.Replace("#", n.ToString());
                        switch (key)
                        {
                            case "sprite": go.AddComponent<tk2dSprite>(); break;
                            case "alpha": go.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, F(value)); break;
                            case "tiled":
                                var size = value.Split(',').Select(F).ToArray();
                                go.AddComponent<tk2dTiledSprite>().dimensions = new Vector2(size[0], size[1]);
                                break;
                            case "audio": go.AddComponent<AudioSource>(); break;
                            case "particles": go.AddComponent<ParticleSystem>(); break;
                            case "anim": go.AddComponent<tk2dSpriteAnimator>(); break;
                            case "camera": go.AddComponent<Camera>(); break;
                            case "tag": go.tag = value; break;
                            case "scale": go.transform.localScale = new Vector3(F(value), F(value), 1f); break;
                            case "button":
                                var button = go.AddComponent<tk2dButton>();
                                go.AddComponent<BoxCollider>();
                                button.targetObject = controller;
                                button.TouchDown = value.Split(',')[0];
                                button.messageValue = int.Parse(value.Split(',')[1]);
                                break;
                            case "script": go.AddComponent(Type.GetType(value)); break;
                            case "field":
                                fields.Add((go.components.Last(), value.Split(':')[0], value.Split(':')[1]));
                                break;
                        }
                    }
                }
            }
            foreach (var (script, field, target) in fields)
            {
                var info = script.GetType().GetField(field);
                var go = GameObject.Find(target);
                info.SetValue(script, info.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(info.FieldType));
            }
        }

        static float F(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    }
}
