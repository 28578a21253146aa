// What the scene builders share: objects, components filled in as Unity's Inspector leaves them (no null
// lists, arrays or strings; blank placeholders for missing art; curves that ease from 0 to 1), and the UI
// controls wired to their handlers.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects and the components on them, then sets any still-empty serialized fields the
/// way Unity's Inspector would. Obj creates a GameObject, and Add&lt;T&gt; adds a component and
/// passes it to Fill. Fill uses reflection to walk the fields of project-defined classes and
/// replace nulls with empty strings, arrays and lists, Blank placeholder assets, easing curves or
/// new nested objects. The UI helpers (Text, MenuText, Button, Slider, Toggle) are built on
/// Obj&lt;T&gt; and attach the given handlers. At, Tagged and Box return the object they change, so
/// their calls can be chained.
/// </summary>
static class Build
{
    /// <summary>
    /// Fill adds DeclaredOnly to these flags, so each class's own fields are read exactly once as
    /// it walks up the base types.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Only exact matches get a Blank, because Contains compares whole types; a subclass that is
    /// not listed keeps its null.
    /// </summary>
    static readonly Type[] art = { typeof(Material), typeof(Texture), typeof(Texture2D), typeof(Sprite), typeof(TMP_FontAsset), typeof(AudioClip), typeof(AnimationClip), typeof(Mesh), typeof(RenderTexture) };

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the default local transform, so the child starts at its parent's
        // origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Unity delays Awake on components of an inactive object until that object is activated.
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Tagged(this GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>Adds a component with the values Unity's serialization gives the fields the Inspector shows.</summary>
    public static T Add<T>(this GameObject go) where T : Component
    {
        // On an active object AddComponent already runs Awake, so Fill only sees the values left
        // after Awake.
        T c = go.AddComponent<T>();
        Fill(c);
        return c;
    }

    public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).Add<T>();
    }

    static void Fill(object o)
    {
        // The walk stops at the first base type outside Menu's assembly or inside a namespace, so
        // Unity's own classes such as MonoBehaviour are never filled.
        for (Type t = o.GetType(); t != null && t.Assembly == typeof(Menu).Assembly && t.Namespace == null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                // Unity does not serialize non-public fields unless they are marked
                // [SerializeField], so those are skipped here too.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                object v = f.GetValue(o);
                Type ft = f.FieldType;
                // The curve check comes before the null check, so an existing curve with no keys
                // is replaced as well, with a curve from (0,0) to (1,1).
                if (ft == typeof(AnimationCurve) && (v == null || ((AnimationCurve)v).length == 0)) f.SetValue(o, AnimationCurve.EaseInOut(0, 0, 1, 1));
                else if (v != null) continue;
                else if (ft == typeof(string)) f.SetValue(o, "");
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(o, Activator.CreateInstance(ft));
                else if (art.Contains(ft)) f.SetValue(o, Blank(ft, f.Name));
                else if (ft.IsClass && Attribute.IsDefined(ft, typeof(SerializableAttribute)) && ft.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(ft))
                {
                    object inner = Activator.CreateInstance(ft);
                    f.SetValue(o, inner);
                    Fill(inner);
                }
            }
    }

    /// <summary>A blank placeholder for art the project doesn't have.</summary>
    public static UnityEngine.Object Blank(Type type, string name)
    {
        // Texture and Texture2D fields both get a 1×1 Texture2D; every other type needs a
        // parameterless constructor.
        UnityEngine.Object o = type == typeof(Material) ? new Material((Shader)null)
            : type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(1, 1)
            : (UnityEngine.Object)Activator.CreateInstance(type);
        o.name = name;
        return o;
    }

    public static TextMeshProUGUI Text(string name, GameObject parent, string text = "", bool active = true)
    {
        TextMeshProUGUI t = Obj<TextMeshProUGUI>(name, parent, active);
        t.text = text;
        return t;
    }

    /// <summary>A label whose text MenuTextLocalisation reads from the menu data file.</summary>
    public static TextMeshProUGUI MenuText(string name, GameObject parent, int menuTextIndex)
    {
        TextMeshProUGUI t = Text(name, parent);
        t.gameObject.Add<MenuTextLocalisation>().menuTextIndex = menuTextIndex;
        return t;
    }

    public static Button Button(string name, GameObject parent, UnityAction onClick, int menuTextIndex = -1, bool active = true)
    {
        Button b = Obj<Button>(name, parent, active);
        b.gameObject.Add<Image>();
        b.gameObject.Add<ButtonDeselectOnPointerExit>();
        // A null handler gives a button with no click listener, and the default index of -1 adds
        // no label; any label child is named name + "Text".
        if (onClick != null) b.onClick.AddListener(onClick);
        if (menuTextIndex >= 0) MenuText(name + "Text", b.gameObject, menuTextIndex);
        return b;
    }

    public static Slider Slider(string name, GameObject parent, float min, float max, float value, UnityAction<float> onChange)
    {
        Slider s = Obj<Slider>(name, parent);
        s.minValue = min;
        s.maxValue = max;
        // Min and max are set first because Slider clamps value into its current range; with the
        // default 0–1 range, a value of 5 would become 1.
        s.value = value;
        // The listener is added after the value is set, so the handler is not called for the
        // starting value; the same holds in Toggle.
        s.onValueChanged.AddListener(onChange);
        return s;
    }

    public static Toggle Toggle(string name, GameObject parent, bool on, UnityAction<bool> onChange)
    {
        Toggle t = Obj<Toggle>(name, parent);
        t.isOn = on;
        t.onValueChanged.AddListener(onChange);
        return t;
    }

    /// <summary>A box collider of the given size, a trigger unless said otherwise.</summary>
    public static BoxCollider Box(this GameObject go, float x, float y, float z, bool trigger = true)
    {
        BoxCollider box = go.Add<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }
}
