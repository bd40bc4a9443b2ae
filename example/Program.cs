// The host's part, as the engine would do it: loads the Cover scene, then reads one command a line
// from standard input until it ends (see README.md), printing what the game logs.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Drives the game in place of the engine. It parses text commands, finds objects and components by
/// name and type, and calls or reads their members through reflection.
/// </summary>
public static class Program
{
    /// <summary>
    /// Lets member lookups find fields, properties and methods of any visibility, whether instance
    /// or static.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        // The scene builders must be registered before the first load, or "Cover" would have no
        // builder.
        Scenes.Register();
        Host.LoadScene("Cover");
        string line;
        // Reading stops at the end of input, or once the game has asked to quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed and without
            // running a frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A member invoked by reflection throws TargetInvocationException, so the exception is
            // unwrapped to print the game's own one. The loop then goes on with the next line.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e)); }
        }
    }

    // Every command but wait and show is followed by one frame, as the engine ends the frame of a click.
    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            // Advances the host by the given amount and does not add a frame after it.
            case "wait": Host.Run(Number(words[1])); return;
            case "show":
                // Bare "show" lists the scene's texts. Otherwise, everything after "show " is the
                // object name, so names with spaces work; "show Hero 1" finds "Hero 1".
                if (words.Length == 1) ShowScene();
                else ShowObject(line.Substring(5));
                return;
            // Key names are matched case-insensitively; "key escape" presses KeyCode.Escape.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
            case "axis":
                // The axis is set on both input systems, so a script reading either one sees the
                // value.
                CrossPlatformInputManager.SetAxis(words[1], Number(words[2]));
                ETCInput.SetAxis(words[1], Number(words[2]));
                break;
            case "button":
                CrossPlatformInputManager.SetButtonDown(words[1]);
                // Holds the button for the given time, or for one frame time if none is given. It
                // then releases the button without an extra step.
                Host.Run(words.Length > 2 ? Number(words[2]) : Host.frameTime);
                CrossPlatformInputManager.SetButtonUp(words[1]);
                return;
            case "move": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
            default: Call(words); break;
        }
        Host.Step();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>
    /// Returns the first scene object whose name matches exactly; no match throws, which the main
    /// loop prints.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = Host.SceneObjects().FirstOrDefault(go => go.name == name);
        if (found == null) throw new ArgumentException("no object named " + name);
        return found;
    }

    // Type.Member [args] or Type[N].Member: calls the method, public or not, on the N-th active
    // component of the type (a context menu runs as the editor runs it), or prints the field;
    // Type.field = VALUE sets the field first, as the Inspector would.
    static void Call(string[] words)
    {
        // "CarParkUICtrl.skipButton" gives type CarParkUICtrl, no index and member skipButton.
        // "DancePeople[2].SkipWalk" gives index 2.
        Match m = Regex.Match(words[0], @"^(\w+)(?:\[(\d+)\])?\.(\w+)$");
        // The game's assembly is searched before the engine's, and the first type with a matching
        // short name wins.
        Type type = m.Success ? typeof(CarParkGameRule).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == m.Groups[1].Value) : null;
        if (type == null) throw new ArgumentException("unknown command " + words[0]);
        int index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
        // An index past the number of matching components leaves the target null. A static member
        // can still be used without a target.
        Component target = UnityEngine.Object.FindObjectsOfType<Component>().Where(type.IsInstanceOfType).ElementAtOrDefault(index);
        string member = m.Groups[3].Value;
        // An assignment needs exactly three words with "=" in the middle, as in
        // "Garage.maxSpeedValue = 120".
        bool assign = words.Length == 3 && words[1] == "=";
        // Methods are matched by name and by argument count only; among overloads with the same
        // count, the first found is taken.
        MethodInfo method = assign ? null : type.GetMethods(All).FirstOrDefault(x => x.Name == member && x.GetParameters().Length == words.Length - 1);
        MemberInfo field = type.GetMember(member, All).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
        if (method != null && method.GetBaseDefinition().DeclaringType == typeof(SDKComponent)) throw new ArgumentException(words[0] + " is called back by the billing and ad service only");
        if (method == null && field == null) throw new ArgumentException("no member " + words[0] + " taking " + (words.Length - 1) + " arguments");
        // Whether the member is static decides if a missing target is an error.
        bool isStatic = method != null ? method.IsStatic : field is FieldInfo ? ((FieldInfo)field).IsStatic : ((PropertyInfo)field).GetMethod.IsStatic;
        if (target == null && !isStatic) throw new ArgumentException("no active " + type.Name + "[" + index + "]");
        // Only a field takes the value. The code then falls through to the read below and prints
        // the new value.
        if (assign && field is FieldInfo)
        {
            ((FieldInfo)field).SetValue(target, Argument(words[2], ((FieldInfo)field).FieldType));
        }
        if (method == null)
        {
            object value = field is FieldInfo ? ((FieldInfo)field).GetValue(target) : ((PropertyInfo)field).GetValue(target);
            Console.WriteLine(words[0] + " = " + Format(value));
            return;
        }
        object[] args = method.GetParameters().Select((p, i) => Argument(words[i + 1], p.ParameterType)).ToArray();
        // Context menu methods run with isPlaying false, as they would in the editor. The finally
        // block restores true even when the call throws.
        Application.isPlaying = !method.IsDefined(typeof(ContextMenu));
        try
        {
            object result = method.Invoke(method.IsStatic ? null : target, args);
            if (method.ReturnType != typeof(void)) Console.WriteLine(words[0] + " = " + Format(result));
        }
        finally { Application.isPlaying = true; }
    }

    /// <summary>
    /// Converts one word to a parameter type. A Component is found as the first of that type on the
    /// named object or its children, inactive ones included. Anything else goes through
    /// Convert.ChangeType; for example, "3" becomes an int and "true" a bool.
    /// </summary>
    static object Argument(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type == typeof(Collision)) return new Collision { gameObject = Find(word) };
        if (type == typeof(GameObject)) return Find(word);
        if (typeof(Component).IsAssignableFrom(type)) return Find(word).GetComponentsInChildren<Component>(true).First(type.IsInstanceOfType);
        return Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The checks run in this order for a reason. Strings go first because a string is also
    /// IEnumerable. The Unity null test comes before any use of the object. A parented component
    /// prints as "Parent/Name".
    /// </summary>
    static string Format(object value)
    {
        if (value is string) return (string)value;
        if (value is UnityEngine.Object && (UnityEngine.Object)value == null) return "null";
        Component component = value as Component;
        if (component != null && component.transform.parent != null) return component.transform.parent.name + "/" + component.name;
        if (value is GameObject || value is Component) return ((UnityEngine.Object)value).name;
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        if (value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass)
        {
            // A serializable class prints its public fields as name and formatted value inside
            // braces, applied recursively.
            return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + " " + Format(f.GetValue(value)))) + "}";
        }
        return value == null ? "null" : value.ToString();
    }

    static void ShowScene()
    {
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Vector3 s = text.transform.lossyScale;
            // A zero scale on any axis makes the product zero, so that text is marked hidden.
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " ") + (s.x * s.y * s.z == 0 ? " (hidden)" : ""));
        }
    }

    static void ShowObject(string name)
    {
        GameObject go = Find(name);
        Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
    }
}
