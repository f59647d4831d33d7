using System;
using System.Windows.Input;
using Commands;
using Services;
using JalsaNor.Properties;

namespace JalsaNor.ViewModel
{
    /// <summary>
    /// ViewModel Base Template for all ViewModel that interacts with a View in a dialog service
    /// </summary>
    public class ControlViewModelBase : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Kept in a field so Unregister gets the same delegate instance that was registered; a new
        /// lambda would not match.
        /// </summary>
        private Action<object> updateLanguageAction;
        #endregion Fields

        #region Events
        public event EventHandler<EventArgs> EditStarted;

        public event EventHandler<EventArgs> EditEnded;

        public event EventHandler<EventArgs> LanguageUpdated;

        public event EventHandler<ParameterEventArgs> CloseRequested;

        public event EventHandler<ParameterEventArgs> FocusRequested;

        public event EventHandler<ParameterEventArgs> OpenDialogRequested;

        public event EventHandler<ParameterEventArgs> UpdateStatusRequested;

        /// <summary>
        /// Starts with an empty delegate so RaiseDataUpdated can invoke it without a null check,
        /// unlike the other events.
        /// </summary>
        public event EventHandler<ParameterEventArgs> DataUpdated = delegate { };
        #endregion Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlViewModelBase"/> class.
        /// </summary>
        public ControlViewModelBase()
        {
            this.updateLanguageAction = obj => this.UpdateLanguage();
            // Every instance registers with the shared mediator; UnregisterEvents must be called
            // when done, or the mediator keeps the instance alive and keeps updating it.
            this.Mediator.Register(ViewModelMessages.LanguageChanged, this.updateLanguageAction);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The cancel label
        /// </summary>
        public string Cancel
        {
            get { return Resources.Cancel; } 
        }

        private string helpDescription;
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string HelpDescription
        {
            get { return helpDescription; }
            set
            {
                if (helpDescription != value)
                {
                    helpDescription = value;
                    RaisePropertyChanged("HelpDescription");
                }
            }
        }

        private ICommand okCommand;
        /// <summary>
        /// Ok command
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // Created lazily once and cached, so bindings always see the same command
                // instance.
                return this.okCommand ??
                       (this.okCommand = new RelayCommand(param => OkClick()));
            }
        }

        private ICommand cancelCommand;
        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? 
                    (this.cancelCommand = new RelayCommand(param => CancelClick()));
            }
        }

        /// <summary>
        /// Visibility of progress bar in header indicating the view is done loading data.
        /// </summary>
        private bool? progressBarVisibility;
        public virtual bool? ProgressBarVisibility
        {
            get { return progressBarVisibility; }
            set 
            {
                if (progressBarVisibility != value)
                {
                    progressBarVisibility = value;
                    RaisePropertyChanged("ProgressBarVisibility");
                }
            }
        }
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Gets the service registered in the <typeparamref name="ServiceContainer"/>typeparam>.
        /// </summary>
        /// <typeparam name="TServiceContract">The type of service to registered in the <see cref="ServiceContainer"/>.</typeparam>
        /// <returns> Service registered in <see cref="ServiceContainer"/>.</returns>
        public TServiceContract GetService<TServiceContract>() where TServiceContract : class
        {
            // Resolves from the process-wide container; what it returns for an unregistered
            // contract depends on the container.
            return ServiceContainer.Instance.GetService<TServiceContract>();
        }

        public Mediator<ViewModelMessages> Mediator
        {
            // Every view model shares the same mediator singleton, so a message sent once reaches
            // all registered instances.
            get { return Mediator<ViewModelMessages>.Instance; }
        }

        /// <summary>
        /// Raises request to close dialog
        /// </summary>
        /// <param name="dialogResult">Close dialog result parameter</param>
        protected virtual void RaiseCloseRequested(bool? dialogResult)
        {
            if (this.CloseRequested != null)
            {
                this.CloseRequested(this, new ParameterEventArgs(new object[] { dialogResult }));
            }
        }

        /// <summary>
        /// Raises request to open dialog
        /// </summary>
        /// <param name="param">Open dialog parameters</param>
        protected virtual void RaiseOpenDialog(object[] param)
        {
            if (this.OpenDialogRequested != null)
            {
                this.OpenDialogRequested(this, new ParameterEventArgs(param));
            }
        }

        /// <summary>
        /// Raises sets focus request
        /// </summary>
        /// <param name="controlName">Name of control to set focus</param>
        protected virtual void RaiseSetFocusRequested(string controlName)
        {
            if (this.FocusRequested != null)
            {
                this.FocusRequested(this, new ParameterEventArgs(new object[] { controlName }));
            }
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        public virtual void UnregisterEvents()
        {
            this.Mediator.Unregister(ViewModelMessages.LanguageChanged, this.updateLanguageAction);
        }

        /// <summary>
        /// Called when when language is changed.
        /// </summary>
        protected virtual void UpdateLanguage()
        {
            // An empty property name tells WPF that all properties changed, so every localized
            // label bound to this view model is read again.
            this.RaisePropertyChanged(string.Empty);
            this.RaiseUpdatedLanguage();
        }

        /// <summary>
        /// Raises the data updated.
        /// </summary>
        /// <param name="updated">The data updated result parameter.</param>
        protected virtual void RaiseDataUpdated(bool? updated)
        {
            this.DataUpdated(this, new ParameterEventArgs(new object[] { updated }));
        }

        /// <summary>
        /// Raises the update status request.
        /// </summary>
        /// <param name="message">The message.</param>
        protected virtual void RaiseUpdateStatus(string message)
        {
            if (this.UpdateStatusRequested != null)
            {
                this.UpdateStatusRequested(this, new ParameterEventArgs(new object[] { message }));
            }
        }

        /// <summary>
        /// Raises the start edit event.
        /// </summary>
        protected virtual void RaiseEditStarted()
        {
            if (this.EditStarted != null)
            {
                this.EditStarted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the end edit event.
        /// </summary>
        protected virtual void RaiseEditEnded()
        {
            if (this.EditEnded != null)
            {
                this.EditEnded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the updated language event.
        /// </summary>
        protected virtual void RaiseUpdatedLanguage()
        {
            if (this.LanguageUpdated != null)
            {
                this.LanguageUpdated(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// OK, Cancel and Close all just end the edit by default; subclasses override to add
        /// closing or saving.
        /// </summary>
        protected virtual void OkClick()
        {
            RaiseEditEnded();
        }

        protected virtual void CancelClick()
        {
            RaiseEditEnded();
        }

        protected virtual void CloseClick()
        {
            RaiseEditEnded();
        }

        #endregion Private Methods
    }
}
