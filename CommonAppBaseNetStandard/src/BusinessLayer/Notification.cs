/*
 * Holds a message with its type, delivery method and urgency, and shows it through the given
 * dialogs. Show picks the channel by DeliveryMethod: a custom delivery runs the callback passed to
 * the constructor, an alert waits for the user before running the tap callback, and any other
 * method becomes an error dialog for errors or a toast otherwise.
 */
using System;
using System.Threading.Tasks;
using CommonAppBaseNetStandard.UI;
using Xamarin.Forms;

namespace CommonAppBaseNetStandard.BusinessLayer
{
    /// <summary>
    /// A message a notification policy has for the user, and how it is to be delivered.
    /// </summary>
    public class Notification
    {
        public enum DeliveryMethods
        {
            /// <summary>a short message that disappears by itself</summary>
            Toast,
            /// <summary>a dialog the user has to confirm</summary>
            Alert,
            /// <summary>the notification delivers itself with its own action</summary>
            CustomDeliveryMethod
        }

        public enum NotificationType
        {
            Information, Warning, Error
        }

        private readonly Func<Notification, Task> _onDelivery;
        private readonly Action _onTapped;

        public Notification(NotificationType type, string message, DeliveryMethods deliveryMethod, int urgency, Func<Notification, Task> onDelivery, Action onTapped)
        {
            Type = type;
            Message = message;
            DeliveryMethod = deliveryMethod;
            Urgency = urgency;
            _onDelivery = onDelivery;
            _onTapped = onTapped;
        }

        public NotificationType Type { get; }

        public string Message { get; }

        public DeliveryMethods DeliveryMethod { get; }

        public int Urgency { get; }

        public async Task Show(IMyUserDialogs userDialogs, INavigation navigation)
        {
            switch (DeliveryMethod)
            {
                case DeliveryMethods.CustomDeliveryMethod:
                    // Without a delivery callback a custom notification falls back to a plain
                    // alert, and _onTapped is not run on this path.
                    if (_onDelivery != null)
                        await _onDelivery(this);
                    else
                        await userDialogs.AlertAsync(Message);
                    break;
                case DeliveryMethods.Alert:
                    await userDialogs.AlertAsync(Message);
                    // Runs only after AlertAsync completes, that is after the user has closed the
                    // alert.
                    _onTapped?.Invoke();
                    break;
                default:
                    // Toast and any value outside the enum end up here; Show does not wait on
                    // ShowError or Toast.
                    if (Type == NotificationType.Error)
                        userDialogs.ShowError(Message);
                    else
                        userDialogs.Toast(Message);
                    break;
            }
        }
    }
}
