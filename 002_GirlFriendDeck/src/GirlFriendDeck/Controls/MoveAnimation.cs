using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace GirlFriendDeck.Controls
{
    /// <summary>
    /// T picks the animation type: Thickness gets the thickness timeline and everything else gets
    /// the double timeline. The from/to values must match the chosen type.
    /// </summary>
    public sealed class MoveAnimation<T> where T : new()
    {
        private Storyboard _Storyboard = new Storyboard();
        private IKeyFrame _In;
        private IKeyFrame _Out;
        private T _to;

        public double Time
        {
            // The duration is the key time of the end frame; the start frame always stays at 0.
            get { return _Out.KeyTime.TimeSpan.TotalMilliseconds; }
            set { _Out.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(value)); }
        }
        public bool IsAnimated
        {
            // A storyboard that has not been started is not counted as animating.
            get { return _Storyboard.Children.Count > 0 && _Storyboard.GetCurrentProgress() < 1; }
        }
        public event EventHandler Completed
        {
            add { _Storyboard.Completed += value; }
            remove { _Storyboard.Completed -= value; }
        }

        public MoveAnimation(object target, object property)
        {
            var timeline = CreateAnimationUsingKeyFrames();
            _In = CreateSplineKeyFrame();
            _In.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));
            _Out = CreateSplineKeyFrame();
            _Out.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(500));

            ((IKeyFrameAnimation)timeline).KeyFrames.Add(_In);
            ((IKeyFrameAnimation)timeline).KeyFrames.Add(_Out);

            timeline.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath(property));
            timeline.SetValue(Storyboard.TargetProperty, target);
            // Stop removes the animated value when the animation ends. The Completed handler then
            // writes the final value as a local value, so the property stays there and can still
            // be set later.
            timeline.FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop;
            _Storyboard.Children.Add(timeline);
            _Storyboard.Completed += (s, e) =>
            {
                var fe = _Storyboard.Children[0].GetValue(Storyboard.TargetProperty) as DependencyObject;
                var pp = _Storyboard.Children[0].GetValue(Storyboard.TargetPropertyProperty) as PropertyPath;
                // The target property is expected as the first path parameter, which means the
                // constructor's property argument must be a DependencyProperty.
                fe.SetValue((DependencyProperty)pp.PathParameters[0], _to);
            };
        }


        private static AnimationTimeline CreateAnimationUsingKeyFrames()
        {
            var t = new T();
            if (t is double)
            {
                return new DoubleAnimationUsingKeyFrames();
            }
            else if (t is Thickness)
            {
                return new ThicknessAnimationUsingKeyFrames();
            }
            else
            {
                return new DoubleAnimationUsingKeyFrames();
            }
        }
        private static IKeyFrame CreateSplineKeyFrame()
        {
            var t = new T();
            if (t is double)
            {
                // An ease-in-out curve that starts slowly, speeds up, and slows down again at the
                // end.
                return new SplineDoubleKeyFrame { KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9) };
            }
            else if (t is Thickness)
            {
                return new SplineThicknessKeyFrame { KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9) };
            }
            else
            {
                return new SplineDoubleKeyFrame { KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9) };
            }
        }

        public void Move(T from, T to)
        {
            _In.Value = from;
            _Out.Value = to;
            _to = to;
            // Calling Begin again restarts from the new values and replaces a run that is still in
            // progress.
            _Storyboard.Begin();
        }
    }
}
