// Stand-in for NGUI (no NGUI here): widgets, toggles, buttons, event delegates, grid, panel and tap dispatch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool hideInactive;
    public bool repositionNow;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// This stub always stacks the children in one column spaced by cellHeight. NGUI's UIGrid also
    /// uses cellWidth, arrangement, maxPerLine and sorting, and its default arrangement is
    /// horizontal.
    /// </summary>
    public virtual void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!hideInactive || t.gameObject.activeSelf)
            {
                t.localPosition = new Vector3(0f, -cellHeight * i++, 0f);
            }
        }
    }
}

public class UICamera : MonoBehaviour
{
    public static bool ignoreAllEvents;

    internal static void Tap(GameObject target)
    {
        if (ignoreAllEvents || !target || !target.activeInHierarchy || !ColliderEnabled(target))
        {
            return;
        }
        foreach (var b in target.GetComponents<MonoBehaviour>())
        {
            if (b)
            {
                Engine.Send(b, "OnClick");
            }
        }
    }

    internal static bool ColliderEnabled(GameObject g)
    {
        var c = g.GetComponent<Collider>();
        return c == null || c.enabled;
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get { return enabled && UICamera.ColliderEnabled(gameObject); }
        set
        {
            var c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIToggle : MonoBehaviour
{
    internal static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;
    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [NonSerialized] bool mIsActive = true;
    [NonSerialized] bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected virtual void OnClick()
    {
        if (enabled && UICamera.ColliderEnabled(gameObject))
        {
            value = !value;
        }
    }

    /// <summary>
    /// In this stub, Set only changes the state, turns off the others in the group and runs
    /// onChange. NGUI's UIToggle also shows or hides its activeSprite and plays its
    /// activeAnimation, which this stub lacks.
    /// </summary>
    public void Set(bool state, bool notify = true)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
        }
        else if (mIsActive != state)
        {
            if (group != 0 && state)
            {
                foreach (var t in list.ToArray())
                {
                    if (t != this && t.group == group)
                    {
                        t.Set(false);
                    }
                }
            }
            mIsActive = state;
            if (notify && current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public Object obj;
        public string field;
        [SerializeField] object mValue;

        public Parameter()
        {
        }

        public Parameter(Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        public Parameter(object val)
        {
            mValue = val;
        }

        public object value
        {
            get
            {
                if (mValue != null || !obj || string.IsNullOrEmpty(this.field))
                {
                    return mValue ?? obj;
                }
                var t = obj.GetType();
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                return t.GetField(this.field, all)?.GetValue(obj) ?? t.GetProperty(this.field, all)?.GetValue(obj);
            }
            set
            {
                mValue = value;
            }
        }
    }

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] internal Parameter[] mParameters;
    public bool oneShot;
    [NonSerialized] Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        mTarget = call?.Target as MonoBehaviour;
        mMethodName = call?.Method.Name;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (!mTarget || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        var ps = mParameters ?? new Parameter[0];
        var m = Engine.Method(mTarget.GetType(), mMethodName, ps.Length) ?? throw new MissingMethodException(mTarget.GetType().Name, mMethodName + " (" + ps.Length + " parameters)");
        var types = m.GetParameters();
        var args = new object[ps.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = Convert(ps[i]?.value, types[i].ParameterType);
        }
        try
        {
            m.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    static object Convert(object v, Type t)
    {
        if (v == null)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
        if (t.IsInstanceOfType(v))
        {
            return v;
        }
        if (v is GameObject g && typeof(Component).IsAssignableFrom(t))
        {
            return g.GetComponent(t);
        }
        if (v is Component c && t == typeof(GameObject))
        {
            return c.gameObject;
        }
        if (t.IsEnum)
        {
            return v is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, v);
        }
        return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            var d = list[i];
            if (d == null)
            {
                list.RemoveAt(i);
                continue;
            }
            d.Execute();
            if (i >= list.Count || list[i] != d)
            {
                continue;
            }
            if (d.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            i++;
        }
    }
}
