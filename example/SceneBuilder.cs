/*
 * Keeps every root it makes in a list, inactive from birth, so components added and fields set
 * afterwards wait for activation. Activate then enables the listed roots, skipping any passed in.
 * The static helpers each create a named child or use a target object, add one component, set it
 * up and return that component; callers keep the component or reach its object through gameObject.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds a scene from code as the editor would: roots stay inactive while objects are made and fields
/// wired, then Activate turns them on in order, which is the order of their Awake calls.
/// </summary>
class SceneBuilder
{
    readonly List<GameObject> roots = new List<GameObject>();

    public GameObject Root(string name, float x = 0, float y = 0)
    {
        GameObject root = new GameObject(name);
        // The root is deactivated before any component is added, so no script on or under it wakes
        // until Activate.
        root.SetActive(false);
        root.transform.position = new Vector3(x, y);
        roots.Add(root);
        return root;
    }

    public void Activate(params GameObject[] keptInactive)
    {
        // keptInactive is compared by reference against the roots only, so passing a child has no
        // effect.
        foreach (GameObject root in roots.Where(r => !keptInactive.Contains(r)))
            root.SetActive(true);
    }

    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        // Coordinates are local: a child at (0, 4) under a root at (0, -2) sits at world (0, 2).
        child.transform.localPosition = new Vector3(x, y);
        return child;
    }

    public static Text Text(GameObject parent, string name, string text)
    {
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Image Image(GameObject parent, string name, Sprite sprite)
    {
        Image image = Child(parent, name).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    public static Slider Slider(GameObject parent, string name, float maxValue, UnityAction<float> onValueChanged = null)
    {
        Slider slider = Child(parent, name).AddComponent<Slider>();
        slider.maxValue = maxValue;
        // The value is set to the maximum before the listener is added, so the initial value does
        // not call the listener.
        slider.value = maxValue;
        if (onValueChanged != null) slider.onValueChanged.AddListener(onValueChanged);
        return slider;
    }

    public static Toggle Toggle(GameObject parent, string name, UnityAction<bool> onValueChanged)
    {
        Toggle toggle = Child(parent, name).AddComponent<Toggle>();
        // The toggle is set on before the listener is attached, for the same reason as in Slider.
        toggle.isOn = true;
        toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    public static SpriteRenderer Sprite(GameObject target, string sprite)
    {
        SpriteRenderer renderer = target.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    public static BoxCollider2D Box(GameObject target, bool isTrigger, string tag = "Untagged")
    {
        // The tag goes on the whole object, so a second Box on the same object would replace it.
        target.tag = tag;
        BoxCollider2D box = target.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        return box;
    }

    public static Animator Animator(GameObject target, string clip, float length)
    {
        Animator animator = target.AddComponent<Animator>();
        animator.clip = new AnimationClip { name = clip, length = length };
        return animator;
    }

    /// <summary>Missing art: a blank placeholder named for its role.</summary>
    public static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>Missing sound: a blank placeholder named for its role.</summary>
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
