// Stand-in for Xamarin.Forms' gesture recognizers. With no touch screen, a gesture is raised in code:
// TapGestureRecognizer.SendTapped, PanGestureRecognizer.SendPanStarted/SendPan/SendPanCompleted (in XF the renderer calls these).
using System;

namespace Xamarin.Forms
{
	public interface IGestureRecognizer
	{
	}

	public enum GestureStatus { Started, Running, Completed }

	public class TapGestureRecognizer : Element, IGestureRecognizer
	{
		public event EventHandler Tapped;

		public void SendTapped(View sender)
		{
			// Only the Tapped event is raised; this stub has no Command or NumberOfTapsRequired,
			// which the Xamarin.Forms recognizer also has.
			Tapped?.Invoke(sender, EventArgs.Empty);
		}
	}

	public class PanUpdatedEventArgs : EventArgs
	{
		public PanUpdatedEventArgs(GestureStatus type, int gestureId, double totalx, double totaly)
		{
			StatusType = type;
			GestureId = gestureId;
			TotalX = totalx;
			TotalY = totaly;
		}

		public GestureStatus StatusType { get; }
		public int GestureId { get; }
		public double TotalX { get; }
		public double TotalY { get; }
	}

	public class PanGestureRecognizer : Element, IGestureRecognizer
	{
		public event EventHandler<PanUpdatedEventArgs> PanUpdated;

		public void SendPanStarted(Element sender, int gestureId)
		{
			PanUpdated?.Invoke(sender, new PanUpdatedEventArgs(GestureStatus.Started, gestureId, 0, 0));
		}

		public void SendPan(Element sender, double totalX, double totalY, int gestureId)
		{
			PanUpdated?.Invoke(sender, new PanUpdatedEventArgs(GestureStatus.Running, gestureId, totalX, totalY));
		}

		public void SendPanCompleted(Element sender, int gestureId)
		{
			PanUpdated?.Invoke(sender, new PanUpdatedEventArgs(GestureStatus.Completed, gestureId, 0, 0));
		}
	}
}
