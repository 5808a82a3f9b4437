// Stand-in for NGUI's helper classes NGUITools and NGUIText, not NGUI itself: activation,
// child creation and lookup up the hierarchy, and removal of NGUI's inline text markup.
using System.Text;
using UnityEngine;

/// <summary>Object helpers used with the UI.</summary>
public static class NGUITools
{
    /// <summary>Shows (activates) or hides (deactivates) the object.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        SetActive(go, state);
    }

    /// <summary>Whether the object is active in the hierarchy.</summary>
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>A new empty child of the parent, at its origin.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A copy of the prefab as a child of the parent, at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null) return AddChild(parent);
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null || go == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>The first component of type T on the object or one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        return FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>Fraction of the way a spring of the given strength covers in deltaTime seconds.</summary>
    internal static float SpringFactor(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        return 1f - Mathf.Exp(-strength * deltaTime);
    }
}

/// <summary>Text helpers.</summary>
public static class NGUIText
{
    /// <summary>
    /// The text without NGUI's inline markup: colours [rrggbb], [rrggbbaa], alpha [aa], [-],
    /// [b] [i] [u] [s] [c] [sub] [sup] with their closing tags, [url=...] and [/url]. Brackets that
    /// are not markup are kept.
    /// </summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length;)
        {
            if (text[i] == '[')
            {
                int iLength = SymbolLength(text, i);
                if (iLength > 0)
                {
                    i += iLength;
                    continue;
                }
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    /// <summary>Length of the markup symbol that starts at <paramref name="index"/> (a '['), or 0.</summary>
    static int SymbolLength(string text, int index)
    {
        int iClose = text.IndexOf(']', index + 1);
        if (iClose < 0) return 0;
        string sInner = text.Substring(index + 1, iClose - index - 1);
        int iLength = iClose - index + 1;
        switch (sInner)
        {
            case "-":
            case "b":
            case "i":
            case "u":
            case "s":
            case "c":
            case "sub":
            case "sup":
            case "/b":
            case "/i":
            case "/u":
            case "/s":
            case "/c":
            case "/sub":
            case "/sup":
            case "/url":
                return iLength;
        }
        if (sInner.StartsWith("url=")) return iLength;
        if ((sInner.Length == 2 || sInner.Length == 6 || sInner.Length == 8) && IsHex(sInner)) return iLength;
        return 0;
    }

    static bool IsHex(string s)
    {
        foreach (char ch in s)
        {
            bool ok = (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
            if (!ok) return false;
        }
        return true;
    }
}
