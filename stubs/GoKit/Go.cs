// Replacement for the GoKit tween library, written from the game's calls to it: tweens, chains
// and splines that move real values each frame of the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This stub computes only these six ease types; GoKit's GoEaseType has many more.
/// </summary>
public enum GoEaseType { Linear, QuadOut, SineIn, ExpoIn, ExpoOut, ExpoInOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoTweenState { Paused, Running, Complete }

// Plays every added tween by Time.deltaTime each frame, from a GameObject of its own.
public class Go : MonoBehaviour
{
    private static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
    private static Go instance;

    public static void addTween(AbstractGoTween tween)
    {
        if (instance == null) instance = new GameObject("Go").AddComponent<Go>();
        if (tweens.Contains(tween)) return;
        tweens.Add(tween);
        tween.state = GoTweenState.Running;
    }

    internal static void removeTween(AbstractGoTween tween)
    {
        tweens.Remove(tween);
    }

    private void Update()
    {
        foreach (AbstractGoTween tween in tweens.ToArray())
        {
            if (tween.state != GoTweenState.Running || tween.targetGone() || tween.update(Time.deltaTime)) tweens.Remove(tween);
        }
    }

    private void OnDestroy()
    {
        tweens.Clear();
    }
}

public abstract class AbstractGoTween
{
    public GoTweenState state { get; internal set; }

    // Moves the tween on; true once it has completed.
    internal abstract bool update(float deltaTime);

    internal abstract bool targetGone();
}

public class GoTween : AbstractGoTween
{
    public GoEaseType easeType;
    private readonly List<AbstractTweenProperty> properties;
    private Action<AbstractGoTween> onComplete;
    private float elapsed;
    private bool prepared;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        this.target = target;
        this.duration = duration;
        this.onComplete = onComplete;
        properties = new List<AbstractTweenProperty>(config.tweenProperties);
        easeType = config.easeType;
    }

    public object target { get; private set; }
    public float duration { get; private set; }

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        this.onComplete = onComplete;
    }

    // The tween still runs to its end, moving nothing.
    public void clearTweenProperties()
    {
        properties.Clear();
    }

    public void complete()
    {
        goTo(duration);
        finish();
    }

    internal override bool update(float deltaTime)
    {
        elapsed += deltaTime;
        goTo(Math.Min(elapsed, duration));
        if (elapsed < duration) return false;
        finish();
        return true;
    }

    internal override bool targetGone()
    {
        UnityEngine.Object unityTarget = target as UnityEngine.Object;
        return (object)unityTarget != null && unityTarget == null;
    }

    // Start values are read the first time the tween moves, not when it is made.
    internal void goTo(float time)
    {
        if (!prepared)
        {
            prepared = true;
            properties.ForEach(p => p.prepare(target));
        }
        float t = ease(duration > 0 ? time / duration : 1);
        properties.ForEach(p => p.apply(target, t));
    }

    private void finish()
    {
        state = GoTweenState.Complete;
        if (onComplete != null) onComplete(this);
    }

    private float ease(float t)
    {
        switch (easeType)
        {
            case GoEaseType.QuadOut: return -t * (t - 2);
            case GoEaseType.SineIn: return 1 - (float)Math.Cos(t * Math.PI / 2);
            case GoEaseType.ExpoIn: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
            case GoEaseType.ExpoOut: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case GoEaseType.ExpoInOut:
                if (t == 0 || t == 1) return t;
                return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
            default: return t;
        }
    }
}

public class GoTweenConfig
{
    internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();
    public GoEaseType easeType;

    public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
    {
        tweenProperties.Add(tweenProp);
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }
}

public class GoTweenCollectionConfig
{
    public int iterations = 1;
    public GoLoopType loopType;
}

// Plays its tweens one after another, iterations times (-1: until a target is destroyed);
// PingPong runs every second pass backwards.
public class GoTweenChain : AbstractGoTween
{
    private readonly GoTweenCollectionConfig config;
    private readonly List<GoTween> tweens = new List<GoTween>();
    private int step, pass;
    private float local;

    public GoTweenChain(GoTweenCollectionConfig config)
    {
        this.config = config;
    }

    public GoTweenChain append(AbstractGoTween tween)
    {
        Go.removeTween(tween);
        tweens.Add((GoTween)tween);
        return this;
    }

    public void play()
    {
        Go.addTween(this);
    }

    internal override bool update(float deltaTime)
    {
        while (true)
        {
            bool backwards = config.loopType == GoLoopType.PingPong && pass % 2 == 1;
            GoTween tween = tweens[backwards ? tweens.Count - 1 - step : step];
            if (local + deltaTime < tween.duration)
            {
                local += deltaTime;
                tween.goTo(backwards ? tween.duration - local : local);
                return false;
            }
            deltaTime -= tween.duration - local;
            local = 0;
            tween.goTo(backwards ? 0 : tween.duration);
            if (++step < tweens.Count) continue;
            step = 0;
            if (++pass == config.iterations)
            {
                state = GoTweenState.Complete;
                return true;
            }
        }
    }

    internal override bool targetGone()
    {
        return tweens.Any(t => t.targetGone());
    }
}

/// <summary>
/// An empty class in this stub, unlike GoKit, where a flow plays tweens from set start times.
/// </summary>
public class GoTweenFlow
{
}

public abstract class AbstractTweenProperty
{
    // Reads the start value from the target.
    internal abstract void prepare(object target);

    // Puts the target at the eased fraction t of the way.
    internal abstract void apply(object target, float t);
}

public class PositionTweenProperty : AbstractTweenProperty
{
    private readonly Vector3 endValue;
    private readonly bool isRelative, useLocalPosition;
    private Vector3 start, end;

    public PositionTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalPosition = false)
    {
        this.endValue = endValue;
        this.isRelative = isRelative;
        this.useLocalPosition = useLocalPosition;
    }

    internal override void prepare(object target)
    {
        Transform transform = (Transform)target;
        start = useLocalPosition ? transform.localPosition : transform.position;
        end = isRelative ? start + endValue : endValue;
    }

    internal override void apply(object target, float t)
    {
        Vector3 value = start + (end - start) * t;
        if (useLocalPosition) ((Transform)target).localPosition = value;
        else ((Transform)target).position = value;
    }
}

public class ScaleTweenProperty : AbstractTweenProperty
{
    private readonly Vector3 endValue;
    private readonly bool isRelative;
    private Vector3 start, end;

    public ScaleTweenProperty(Vector3 endValue, bool isRelative = false)
    {
        this.endValue = endValue;
        this.isRelative = isRelative;
    }

    internal override void prepare(object target)
    {
        start = ((Transform)target).localScale;
        end = isRelative ? start + endValue : endValue;
    }

    internal override void apply(object target, float t)
    {
        ((Transform)target).localScale = start + (end - start) * t;
    }
}

public class ColorTweenProperty : AbstractTweenProperty
{
    private readonly string propertyName;
    private readonly Color endValue;
    private readonly bool isRelative;
    private Color start, end;

    public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false)
    {
        this.propertyName = propertyName;
        this.endValue = endValue;
        this.isRelative = isRelative;
    }

    internal override void prepare(object target)
    {
        start = (Color)target.GetType().GetProperty(propertyName).GetValue(target);
        end = isRelative ? new Color(start.r + endValue.r, start.g + endValue.g, start.b + endValue.b, start.a + endValue.a) : endValue;
    }

    internal override void apply(object target, float t)
    {
        Color value = new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t, start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t);
        target.GetType().GetProperty(propertyName).SetValue(target, value);
    }
}

public class FloatTweenProperty : AbstractTweenProperty
{
    private readonly string propertyName;
    private readonly float endValue;
    private readonly bool isRelative;
    private float start, end;

    public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false)
    {
        this.propertyName = propertyName;
        this.endValue = endValue;
        this.isRelative = isRelative;
    }

    internal override void prepare(object target)
    {
        start = (float)target.GetType().GetProperty(propertyName).GetValue(target);
        end = isRelative ? start + endValue : endValue;
    }

    internal override void apply(object target, float t)
    {
        target.GetType().GetProperty(propertyName).SetValue(target, start + (end - start) * t);
    }
}

// Moves a transform along a spline by distance.
internal class PathTweenProperty : AbstractTweenProperty
{
    private readonly GoSpline path;

    public PathTweenProperty(GoSpline path)
    {
        this.path = path;
    }

    internal override void prepare(object target)
    {
    }

    internal override void apply(object target, float t)
    {
        ((Transform)target).position = path.getPointOnPath(t);
    }
}

// A path through its nodes, in straight lines.
public class GoSpline
{
    private readonly List<Vector3> nodes;
    private float[] distances;

    public GoSpline(List<Vector3> nodes)
    {
        this.nodes = new List<Vector3>(nodes);
    }

    public float pathLength { get; private set; }

    /// <summary>
    /// GoKit's GoSpline can curve through three or more nodes as a bezier or Catmull-Rom path; this
    /// stub builds only the straight segments.
    /// </summary>
    public void buildPath()
    {
        distances = new float[nodes.Count];
        for (int i = 1; i < nodes.Count; i++) distances[i] = distances[i - 1] + (nodes[i] - nodes[i - 1]).magnitude;
        pathLength = distances[nodes.Count - 1];
    }

    // The point at the fraction t of the path's length.
    public Vector3 getPointOnPath(float t)
    {
        float distance = t * pathLength;
        int i = 1;
        while (i < nodes.Count - 1 && distance > distances[i]) i++;
        float segment = distances[i] - distances[i - 1];
        return nodes[i - 1] + (nodes[i] - nodes[i - 1]) * (segment > 0 ? (distance - distances[i - 1]) / segment : 1);
    }
}

public class GoDummyPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();
}

public static class GoKitTweenExtensions
{
    public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue)
    {
        GoTween tween = new GoTween(self, duration, new GoTweenConfig().addTweenProperty(new PositionTweenProperty(endValue, false, true)));
        Go.addTween(tween);
        return tween;
    }

    public static GoTween scaleTo(this Transform self, float duration, float endValue)
    {
        GoTween tween = new GoTween(self, duration, new GoTweenConfig().addTweenProperty(new ScaleTweenProperty(new Vector3(endValue, endValue, endValue))));
        Go.addTween(tween);
        return tween;
    }

    public static GoTween FollowPath(this Transform self, float duration, GoSpline path)
    {
        return new GoTween(self, duration, new GoTweenConfig().addTweenProperty(new PathTweenProperty(path)));
    }

    public static GoTween Fade(this TMPro.TextMeshPro self, float duration, float alpha)
    {
        Color c = self.color;
        return new GoTween(self, duration, new GoTweenConfig().addTweenProperty(new ColorTweenProperty("color", new Color(c.r, c.g, c.b, alpha))));
    }
}
