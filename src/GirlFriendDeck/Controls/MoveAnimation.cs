/*
 * Animates one dependency property of a target through a storyboard that holds a single key-frame
 * animation. The constructor builds two spline key frames, a start at 0 ms and an end at 500 ms,
 * and binds the animation to the target and property. Each Move sets both frame values and
 * restarts the storyboard. Because the fill behaviour is Stop, the Completed handler writes the
 * end value into the property so it persists. T picks the animation kind: Thickness gives
 * thickness frames, and any other type gives double frames.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace GirlFriendDeck.Controls
{
    public sealed class MoveAnimation<T> where T : new()
    {
        private readonly Storyboard _Storyboard = new Storyboard();

        private IKeyFrame _In;
        private IKeyFrame _Out;

        public double Time
        {
            // This is the end frame's key time, so it sets the animation's length. The start frame
            // stays at 0 ms.
            get { return _Out.KeyTime.TimeSpan.TotalMilliseconds; }
            set { _Out.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(value)); }
        }

        public bool IsAnimated
        {
            get { return _Storyboard.Children.Count > 0 && _Storyboard.GetCurrentProgress() < 1; }
        }

        public event EventHandler Completed
        {
            add { _Storyboard.Completed += value; }
            remove { _Storyboard.Completed -= value; }
        }

        public MoveAnimation(object target, object property)
        {
            var animation = CreateAnimationUsingKeyFrames();

            _In = CreateSplineKeyFrame();
            _In.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));
            _Out = CreateSplineKeyFrame();
            _Out.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(500));

            ((IKeyFrameAnimation)animation).KeyFrames.Add(_In);
            ((IKeyFrameAnimation)animation).KeyFrames.Add(_Out);

            animation.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath(property));
            animation.SetValue(Storyboard.TargetProperty, target);

            animation.FillBehavior = FillBehavior.Stop;

            _Storyboard.Children.Add(animation);

            _Storyboard.Completed += (s, e) =>
            {
                var targetObject = _Storyboard.Children[0].GetValue(Storyboard.TargetProperty) as DependencyObject;
                var targetPropertyObject =
                    _Storyboard.Children[0].GetValue(Storyboard.TargetPropertyProperty) as PropertyPath;
                // PathParameters[0] is the DependencyProperty passed in as property when the
                // PropertyPath was built. This line therefore sets the animated property to the
                // most recent Move's end value.
                targetObject.SetValue(targetPropertyObject.PathParameters[0] as DependencyProperty, _to);
            };
        }

        private static AnimationTimeline CreateAnimationUsingKeyFrames()
        {
            var z = new T();
            switch (z)
            {
                case double _:
                    return new DoubleAnimationUsingKeyFrames();
                case Thickness _:
                    return new ThicknessAnimationUsingKeyFrames();
                default:
                    // Types other than double and Thickness fall back to a double animation.
                    // CreateSplineKeyFrame uses the same switch, so the frames always match.
                    return new DoubleAnimationUsingKeyFrames();
            }
        }

        private static IKeyFrame CreateSplineKeyFrame()
        {
            var z = new T();
            switch (z)
            {
                case double _:
                    return new SplineDoubleKeyFrame
                    {
                        KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9)
                    };
                case Thickness _:
                    return new SplineThicknessKeyFrame
                    {
                        KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9)
                    };
                default:
                    return new SplineDoubleKeyFrame
                    {
                        KeySpline = new KeySpline(0.6, 0.1, 0.4, 0.9)
                    };
            }
        }

        private T _to;

        public void Move(T from, T to)
        {
            // The frame values are typed as object through IKeyFrame, so T must match the frame
            // kind chosen at construction. Both values are set before Begin restarts the
            // storyboard.
            _In.Value = from;
            _Out.Value = to;
            _to = to;
            _Storyboard.Begin();
        }
    }
}
