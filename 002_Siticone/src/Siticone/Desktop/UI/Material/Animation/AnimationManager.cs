using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.Material.Animation
{
    /// <summary>
    /// Runs animations on a UI timer. A singular manager holds one progress that moves towards 1
    /// (In) or 0 (Out) from wherever it is, e.g. a hover fade. A non-singular manager starts a new
    /// animation from 0 on every StartNewAnimation, each with its own source point, and drops it
    /// when it reaches 1, e.g. ripples.
    /// </summary>
    public class AnimationManager
    {
        public delegate void AnimationProgress(object sender);

        public event AnimationProgress OnAnimationProgress;

        private readonly bool _singular;
        private readonly List<double> _progress = new List<double>();
        private readonly List<Point> _sources = new List<Point>();
        private readonly List<AnimationDirection> _directions = new List<AnimationDirection>();
        private readonly Timer _timer = new Timer { Interval = 5 };

        public AnimationManager(bool singular = true)
        {
            _singular = singular;
            Increment = 0.03;
            AnimationType = AnimationType.Linear;
            _timer.Tick += OnTick;
            if (_singular)
            {
                _progress.Add(0);
                _sources.Add(Point.Empty);
                _directions.Add(AnimationDirection.In);
            }
        }

        /// <summary>
        /// The linear progress added or removed on each timer tick.
        /// </summary>
        public double Increment { get; set; }

        public AnimationType AnimationType { get; set; }

        public bool IsAnimating()
        {
            return _timer.Enabled;
        }

        public void StartNewAnimation(AnimationDirection direction, Point? source = null)
        {
            if (_singular)
            {
                _directions[0] = direction;
                _sources[0] = source ?? Point.Empty;
            }
            else
            {
                _progress.Add(0);
                _sources.Add(source ?? Point.Empty);
                _directions.Add(AnimationDirection.In);
            }

            if (!_timer.Enabled)
            {
                _timer.Start();
            }
        }

        public int GetAnimationCount()
        {
            return _progress.Count;
        }

        public double GetProgress()
        {
            return _progress.Count == 0 ? 0 : GetProgress(0);
        }

        /// <summary>
        /// The eased progress of animation <paramref name="index"/>, between 0 and 1.
        /// </summary>
        public double GetProgress(int index)
        {
            double value = _progress[index];
            switch (AnimationType)
            {
                case AnimationType.EaseOut:
                    return QuadraticEasing.EaseOut(value);
                case AnimationType.EaseInOut:
                    return SineEasing.Ease(value);
                case AnimationType.CustomQuadratic:
                    return DelayedCosineEasing.Ease(value);
                default:
                    return value;
            }
        }

        public Point GetSource(int index)
        {
            return _sources[index];
        }

        private void OnTick(object sender, EventArgs e)
        {
            bool running = false;
            for (int i = _progress.Count - 1; i >= 0; i--)
            {
                double value = _progress[i] + (_directions[i] == AnimationDirection.In ? Increment : -Increment);
                value = Math.Max(0, Math.Min(1, value));
                _progress[i] = value;

                if (!_singular && value >= 1)
                {
                    _progress.RemoveAt(i);
                    _sources.RemoveAt(i);
                    _directions.RemoveAt(i);
                }
                else if (!_singular || (value > 0 && value < 1))
                {
                    running = true;
                }
            }

            if (!running)
            {
                _timer.Stop();
            }

            OnAnimationProgress?.Invoke(this);
        }
    }
}
