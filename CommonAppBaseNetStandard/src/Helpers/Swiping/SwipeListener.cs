/*
 * Turns pan gestures on one view into a single swipe callback. The travel is reset when a gesture
 * starts, updated while it runs, and classified once it completes. Horizontal travel wins ties.
 * Travel under 50 units on the chosen axis reports nothing swiped. Canceled gestures give no
 * callback.
 */
using System;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Helpers.Swiping
{
    /// <summary>
    /// Watches a view for pan gestures and tells the callback in which direction the finger was swiped.
    /// </summary>
    public class SwipeListener
    {
        /// <summary>
        /// This is the minimum travel on the chosen axis; shorter pans report nothing swiped.
        /// </summary>
        private const double MinimumSwipeDistance = 50;

        private readonly View _view;
        private readonly ISwipeCallBack _callBack;
        private double _translatedX;
        private double _translatedY;

        public SwipeListener(View view, ISwipeCallBack callBack)
        {
            _view = view;
            _callBack = callBack;

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            view.GestureRecognizers.Add(panGesture);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // The reset keeps a gesture that completes without Running events from reusing
                    // the previous gesture's distance.
                    _translatedX = 0;
                    _translatedY = 0;
                    break;

                case GestureStatus.Running:
                    // TotalX and TotalY are cumulative from the start, so the last Running values
                    // hold the whole travel that Completed classifies.
                    _translatedX = e.TotalX;
                    _translatedY = e.TotalY;
                    break;

                case GestureStatus.Completed:
                    // Example: X=-80, Y=30 is a left swipe. X=40, Y=45 fails the horizontal test,
                    // and 45 is under 50 too, so nothing is swiped.
                    if (Math.Abs(_translatedX) >= Math.Abs(_translatedY) && Math.Abs(_translatedX) >= MinimumSwipeDistance)
                    {
                        if (_translatedX < 0)
                            _callBack.onLeftSwipe(_view);
                        else
                            _callBack.onRightSwipe(_view);
                    }
                    else if (Math.Abs(_translatedY) >= MinimumSwipeDistance)
                    {
                        // Negative Y means the finger moved up the screen.
                        if (_translatedY < 0)
                            _callBack.onTopSwipe(_view);
                        else
                            _callBack.onBottomSwipe(_view);
                    }
                    else
                    {
                        _callBack.onNothingSwiped(_view);
                    }
                    break;
            }
        }
    }
}
