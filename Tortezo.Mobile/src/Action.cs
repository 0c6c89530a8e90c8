/*
 * Describes one user-triggered action and runs it. Execute marks the action busy on the main
 * thread, then runs a supplied async delegate, a supplied plain delegate, or the handler
 * registered for Type, in that order of preference, and afterwards clears the busy state on the
 * main thread. Handlers live in a static registry keyed by Type. Init fills it with the built-in
 * kinds and RegisterAction adds or replaces entries, so a Type-based action needs its handler
 * registered before Execute. Handlers read their settings from Parameters by key.
 */
using static Tortezo.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Tortezo.Mobile
{
    public class Action : BaseViewModel
    {
        public const string TypeNavigation = "navigation";
        public const string TypeNavigationPageIdParam = "PageId";
        public const string TypeReplaceCurrentPageParam = "ReplaceCurrentScreen";
        public const string TypeUpdateContext = "updatecontext";
        public const string TypeUpdateContextControlIdParam = "ControlId";
        public const string TypeOrder = "order";
        public const string TypeOrderControlId = "ControlId";
        public const string TypeOrderProperty = "Property";
        public const string TypeScan = "Scan";
        public const string TypeUri = "Uri";
        public const string TypeUriValue = "UriValue";
        public const string TypeGoBack = "GoBack";

        public string Type { get; set; }
        /// <summary>
        /// Handlers look up entries with First or FirstOrDefault, so when a key appears more than
        /// once, only its first entry is used.
        /// </summary>
        public List<Parameter> Parameters { get; set; }

        /// <summary>
        /// Raised by the Scan handler with the scanned text; when nothing is subscribed, the text
        /// goes to the URI handler instead.
        /// </summary>
        public event EventHandler<QRCodeScannedEventArgs> QRCodeScanned;

        bool _isExecuting;
        public bool IsExecuting
        {
            get { return _isExecuting; }
            set
            {
                _isExecuting = value;
                OnPropertyChanged();
            }
        }
        bool _canExecute;
        public bool CanExecute
        {
            get { return _canExecute; }
            set
            {
                _canExecute = value;
                OnPropertyChanged();
                // Records whether CanExecute was set while running, so the reset after execution
                // leaves that value alone. The reset's own assignment happens while IsExecuting is
                // still true, so the flag ends up true. The next Execute clears it by setting
                // CanExecute false before IsExecuting becomes true.
                _canExecuteChangedDuringExecution = _isExecuting;
            }
        }

        public Action()
        {
            CanExecute = true;
            IsExecuting = false;
            Parameters = new List<Parameter>();
        }

        public Action(System.Action<Control, object> action) : this()
        {
            _action = action;
        }
        public Action(Func<Control, object, Task> func) : this()
        {
            _func = func;
        }

        public void Execute(Control control, object context = null)
        {
            // The flags change through a queued main-thread callback. When Execute is called on
            // the main thread, they change only after Execute returns, which for a plain delegate
            // or Type handler is after it has already run.
            Device.BeginInvokeOnMainThread(() =>
            {
                CanExecute = false;
                IsExecuting = true;
            });

            if (_func != null)
            {
                // An async delegate runs on the thread pool, so Execute returns before it
                // completes. An exception from it is logged, as for a Type handler, and the
                // action is reset all the same; a plain delegate's exception still reaches the
                // caller, after the reset is queued.
                Task.Run(async () =>
                {
                    try
                    {
                        await _func(control, context);
                    }
                    catch (Exception e)
                    {
                        Logger.Log(LogLevel.Warning, "An error occured when executing the action" + "\n" + e.Message + "\n" + e.StackTrace);
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // IsExecuting is always cleared, but CanExecute is restored only if
                        // nothing changed it during the run.
                        if (!_canExecuteChangedDuringExecution)
                        {
                            CanExecute = true;
                        }
                        IsExecuting = false;
                    });
                });
            }
            else if (_action != null)
            {
                try
                {
                    _action(control, context);
                }
                finally
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (!_canExecuteChangedDuringExecution)
                        {
                            CanExecute = true;
                        }
                        IsExecuting = false;
                    });
                }
            }
            else if (Type != null)
            {
                try
                {
                    // An unknown Type throws KeyNotFoundException here, and the catch only logs
                    // it.
                    Get(Type).Invoke(control, this, context);
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Warning, "An error occured when executing the action" + "\n" + e.Message + "\n" + e.StackTrace);
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (!_canExecuteChangedDuringExecution)
                    {
                        CanExecute = true;
                    }
                    IsExecuting = false;
                });
            }
        }


        public static void Init()
        {
            RegisterAction(TypeNavigation, (Control control, Action action, object context) =>
            {
                // PageId is required. First throws when it is missing and the Guid constructor
                // throws on malformed text; Execute catches and logs either.
                Guid pageId = new Guid(action.Parameters.First(kvp => kvp.Key == TypeNavigationPageIdParam).Value);

                bool replaceCurrent = false;
                // Optional and false by default; Convert.ToBoolean accepts "True" or "false" in
                // any case and throws on other text.
                var replaceCurrentParam = action.Parameters.FirstOrDefault(kvp => kvp.Key == TypeReplaceCurrentPageParam);
                if (replaceCurrentParam != null)
                {
                    replaceCurrent = Convert.ToBoolean(replaceCurrentParam.Value);
                }

                TortezoMobile.Navigate(pageId, context, replaceCurrent);
            });

            RegisterAction(TypeOrder, (Control control, Action action, object context) =>
            {
                var controlId = new Guid(action.Parameters.First(kvp => kvp.Key == TypeOrderControlId).Value);
                var propertyName = action.Parameters.First(kvp => kvp.Key == TypeOrderProperty).Value;

                // The target is a sibling found by Id in the parent's Controls; an unknown id
                // throws, while a non-IOrderable target is skipped.
                var c = control.Parent.Controls.First(c2 => c2.Id == controlId);
                if (c is IOrderable)
                {
                    (c as IOrderable).OrderBy(propertyName);
                }
            });

            RegisterAction(TypeUpdateContext, (Control control, Action action, object context) =>
            {
            });

            RegisterAction(TypeUri, (Control control, Action action, object context) =>
            {
                // UriValue is required, but a null value does nothing. HandleUriAsync is not
                // awaited, so the action is reset before the URI is handled.
                var uri = action.Parameters.First(kvp => kvp.Key == TypeUriValue).Value;
                if (uri != null)
                {
                    UriHandler.HandleUriAsync(uri, context);
                }
            });

            RegisterAction(TypeGoBack, (Control control, Action action, object context) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    TortezoMobile.MainPage.Navigation.PopAsync(true);
                });
            });

            RegisterAction(TypeScan, (Control control, Action action, object context) =>
            {
                ZXingScannerPage scanPage = new ZXingScannerPage();
                // The scanner can report more than once before the page closes; this flag makes
                // only the first result count.
                bool handled = false;

                scanPage.OnScanResult += (result) =>
                {
                    if (handled)
                        return;

                    handled = true;

                    scanPage.IsScanning = false;

                    // A QRCodeScanned subscriber takes precedence over the URI handler, and the
                    // scan page is popped either way.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (action.QRCodeScanned != null)
                        {
                            action.QRCodeScanned(action, new QRCodeScannedEventArgs { Content = result.Text });
                        }
                        else
                        {
                            UriHandler.HandleUriAsync(result.Text, context);
                        }
                        TortezoMobile.MainPage.Navigation.PopAsync();
                    });

                };

                // The handler returns once the page is pushed, so the action is reset then, not
                // when a scan arrives.
                TortezoMobile.MainPage.Navigation.PushAsync(scanPage);
            });
        }

        /// <summary>
        /// Shared by all instances. Keys compare case-sensitively, so "Scan" and "scan" are
        /// different types.
        /// </summary>
        static Dictionary<string, System.Action<Control, Action, object>> _actions = new Dictionary<string, System.Action<Control, Action, object>>();

        public static void RegisterAction(string type, System.Action<Control, Action, object> action)
        {
            // The indexer assigns, so registering an existing type replaces its handler instead of
            // throwing.
            _actions[type] = action;
        }

        static System.Action<Control, Action, object> Get(string type)
        {
            return _actions[type];
        }

        System.Action<Control, object> _action;
        Func<Control, object, Task> _func;
        bool _canExecuteChangedDuringExecution;

        public class Parameter
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        public class QRCodeScannedEventArgs
        {
            public string Content { get; set; }
        }

        public interface IOrderable
        {
            void OrderBy(string propertyName);
        }
    }
}
