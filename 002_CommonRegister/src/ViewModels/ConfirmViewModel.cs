/*
 * Backs a confirmation dialog through one lazily created shared instance. The view sets the
 * Cancel, Close and Sure callbacks. OKCommand runs Close and then sets the main view model's
 * registration state back to CanRegister.
 */
using CommonRegister.Models;
using System;


namespace CommonRegister.ViewModels
{
    /// <summary>
    /// confirm viewmodel
    /// </summary>
    class ConfirmViewModel:BaseModel, IViewFace
    {
        #region get instance
        private static ConfirmViewModel _instance;

        private static object _lockObj = new object();
        public static ConfirmViewModel Instance
        {
            get
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating an instance.
                if (_instance == null)
                    lock (_lockObj)
                        if (_instance == null)
                            _instance = new ConfirmViewModel();
                return _instance;
            }
        }             
        #endregion

        #region command and action parameters.
        public Action Cancel { get; set; }
        public Action Close { get; set; }
        public Action Sure { get; set; }
        private VMCommand _okCommand;
        public VMCommand OKCommand
        {
            get
            {
                // The command is built on first read, and the same command is returned after that.
                if (_okCommand == null)
                    _okCommand = new VMCommand(CloseWin);
                return _okCommand;
            }
        }

        private void CloseWin(object para)
        {
            Close?.Invoke();
            // This runs after Close, and it runs even when no Close callback is set.
            MainViewModel.Instance.RgState = RegisterState.CanRegister;
        } 
        #endregion
    }
}
