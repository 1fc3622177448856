// Stand-in for DOTween's Tween, Tweener and Sequence (DOTween is not available here).
// Every live tween is advanced by Time.deltaTime in UnityEngine.EngineLoop.AfterUpdate, once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();

        internal float _delay;
        internal int _loops = 1;
        internal LoopType _loopType;
        internal Ease _ease = Ease.OutQuad;
        internal TweenCallback _onComplete;
        internal bool _active = true;
        private float _elapsed;

        static Tween()
        {
            EngineLoop.AfterUpdate += UpdateAll;
        }

        protected Tween()
        {
            s_tweens.Add(this);
        }

        /// <summary>
        /// Stops the tween; with complete, it first goes to its end (unless it loops forever) and its OnComplete runs.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (!_active)
            {
                return;
            }
            if (complete && _loops != -1)
            {
                Goto(float.PositiveInfinity);
            }
            _active = false;
        }

        /// <summary>
        /// Length of delay and all loops; infinite when it loops forever.
        /// </summary>
        internal abstract float FullDuration { get; }

        internal abstract bool IsTargetGone { get; }

        /// <summary>
        /// Puts the tween where it is the given time after it began; ends it (OnComplete once) at its end.
        /// </summary>
        internal abstract void Goto(float elapsed);

        internal void Complete()
        {
            _active = false;
            _onComplete?.Invoke();
        }

        internal void Nest()
        {
            s_tweens.Remove(this);
            if (_loops == -1)
            {
                _loops = 1;
            }
        }

        private static void UpdateAll()
        {
            foreach (var tween in s_tweens.ToArray())
            {
                if (tween._active && tween.IsTargetGone)
                {
                    tween._active = false;
                }
                if (tween._active)
                {
                    tween._elapsed += Time.deltaTime;
                    tween.Goto(tween._elapsed);
                }
                if (!tween._active)
                {
                    s_tweens.Remove(tween);
                }
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// Moves one value of a target from where it is when the tween begins (after its delay) to the end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Func<Action<float>> _begin;
        private Action<float> _setter;

        /// <param name="begin">reads the start value and returns the setter of the eased progress (0 = start, 1 = end)</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
        }

        internal override float FullDuration
        {
            get { return _loops == -1 ? float.PositiveInfinity : _delay + _duration * _loops; }
        }

        internal override bool IsTargetGone
        {
            get { return _target == null; }
        }

        internal override void Goto(float elapsed)
        {
            if (!_active || elapsed < _delay)
            {
                return;
            }
            if (_setter == null)
            {
                _setter = _begin();
            }
            var time = elapsed - _delay;
            if (_loops != -1 && time >= _duration * _loops)
            {
                _setter(_loopType == LoopType.Yoyo && _loops % 2 == 0 ? 0f : 1f);
                Complete();
                return;
            }
            var loop = (int)(time / _duration);
            var t = time / _duration - loop;
            if (_loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            _setter(Evaluate(_ease, t));
        }
    }

    /// <summary>
    /// Runs its tweens one after the other, in the order appended.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _parts = new List<KeyValuePair<float, Tween>>();
        private float _duration;

        internal Sequence()
        {
        }

        internal void Append(Tween tween)
        {
            tween.Nest();
            _parts.Add(new KeyValuePair<float, Tween>(_duration, tween));
            _duration += tween.FullDuration;
        }

        internal override float FullDuration
        {
            get { return _delay + _duration; }
        }

        internal override bool IsTargetGone
        {
            get { return _parts.Exists(part => part.Value.IsTargetGone); }
        }

        internal override void Goto(float elapsed)
        {
            if (!_active || elapsed < _delay)
            {
                return;
            }
            var time = elapsed - _delay;
            foreach (var part in _parts)
            {
                if (time >= part.Key)
                {
                    part.Value.Goto(time - part.Key);
                }
            }
            if (_active && time >= _duration)
            {
                Complete();
            }
        }
    }
}
