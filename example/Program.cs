// The start program: it does the engine's part, loading the Logo scene and handing each typed line
// to the loaded scene, one frame passing after each:
//   Type.Method [args]   calls that method on the scene's active object of that type, as a button would
//   Type.Field           prints that field's value
//   wait SECONDS         runs the frames for that much game time
//   look                 prints each active object with what it shows
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.LoadNow("Logo");
        string Line;
        while ((Line = Console.ReadLine()) != null)
        {
            try { Run(Line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Engine.Report(e is TargetInvocationException ? e.InnerException : e); }
            Engine.Frame();
        }
    }

    static void Run(string[] _Words)
    {
        if (_Words.Length == 0)
            return;
        if (_Words[0] == "wait" && _Words.Length == 2)
        {
            Engine.Run(float.Parse(_Words[1], CultureInfo.InvariantCulture));
            return;
        }
        if (_Words[0] == "look" && _Words.Length == 1)
        {
            Look();
            return;
        }
        string[] Names = _Words[0].Split('.');
        Type Kind = Names.Length != 2 ? null : new[] { typeof(BoxControl).Assembly, typeof(Text).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == Names[0] && typeof(Component).IsAssignableFrom(t));
        Object Target = Kind == null ? null : Object.FindObjectOfType(Kind);
        MethodInfo Method = Kind?.GetMethods().FirstOrDefault(m => m.Name == Names[1] && m.GetParameters().Length == _Words.Length - 1);
        FieldInfo Field = _Words.Length == 1 ? Kind?.GetField(Names[1]) : null;
        if (Kind == null)
            Console.WriteLine("Unknown command: " + string.Join(" ", _Words));
        else if (Target == null)
            Console.WriteLine("No active " + Names[0] + " in this scene: " + string.Join(" ", _Words));
        else if (Method != null)
            Method.Invoke(Target, Method.GetParameters().Select((p, i) => Convert.ChangeType(_Words[i + 1], p.ParameterType)).ToArray());
        else if (Field != null)
            Console.WriteLine(Field.GetValue(Target) is Array Values ? string.Join(", ", Values.Cast<object>()) : Field.GetValue(Target));
        else
            Console.WriteLine("No such method or field: " + string.Join(" ", _Words));
    }

    static void Look()
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string Shown = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text ?? o.GetComponent<SpriteRenderer>()?.sprite?.name;
            if (o.GetComponent<Slider>() is Slider s)
                Shown = "slider " + s.value.ToString("0.##");
            if (o.GetComponent<Button>() is Button b)
                Shown = b.interactable ? "button on" : "button off";
            Console.WriteLine(o.name + " " + o.transform.position + (Shown == null ? "" : " " + Shown));
        }
    }
}
