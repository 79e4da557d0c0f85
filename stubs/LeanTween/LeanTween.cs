// Stand-in for the LeanTween tweening library: value tweens of a Color or a float with an update
// callback, and colour tweens of a UI graphic. Each frame (Engine.Frame) passes the linearly
// interpolated value on, ending at the target.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject owner;
    internal float duration;
    internal float elapsed;
    internal Action<float> apply;   // takes the progress from 0 to 1
    Action<float> onUpdateFloat;
    Action<Color> onUpdateColor;
    internal float fromFloat, toFloat;
    internal Color fromColor, toColor;
    internal bool isColor;

    public LTDescr setOnUpdate(Action<float> _onUpdate)
    {
        onUpdateFloat = _onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color> _onUpdate)
    {
        onUpdateColor = _onUpdate;
        return this;
    }

    internal void Step(float _progress)
    {
        if (apply != null) apply(_progress);
        if (isColor && onUpdateColor != null) onUpdateColor(Color.Lerp(fromColor, toColor, _progress));
        if (!isColor && onUpdateFloat != null) onUpdateFloat(fromFloat + (toFloat - fromFloat) * _progress);
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject _gameObject, Color _from, Color _to, float _time)
    {
        return Add(new LTDescr { owner = _gameObject, duration = _time, isColor = true, fromColor = _from, toColor = _to });
    }

    public static LTDescr value(GameObject _gameObject, float _from, float _to, float _time)
    {
        return Add(new LTDescr { owner = _gameObject, duration = _time, fromFloat = _from, toFloat = _to });
    }

    // Tweens the colour of the graphic on that object from the colour it has now.
    public static LTDescr color(RectTransform _rectTransform, Color _to, float _time)
    {
        var graphic = _rectTransform.GetComponent<UnityEngine.UI.Graphic>();
        var from = graphic.color;
        return Add(new LTDescr { owner = _rectTransform.gameObject, duration = _time, apply = progress => graphic.color = Color.Lerp(from, _to, progress) });
    }

    static LTDescr Add(LTDescr _tween)
    {
        tweens.Add(_tween);
        return _tween;
    }

    internal static void Tick(float _deltaTime)
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.owner == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += _deltaTime;
            float progress = tween.duration <= 0f ? 1f : Mathf.Clamp01(tween.elapsed / tween.duration);
            tween.Step(progress);
            if (progress >= 1f) tweens.Remove(tween);
        }
    }

    internal static void Clear() { tweens.Clear(); }
}
