/*
 * Bindable state for a view that runs an operation: running and stopping flags, a numeric result
 * with an enum view of it, run details, and the current operation. Each setter stores its value
 * and then raises PropertyChanged under its own name.
 */
using CommonRegister.Enums;
using System.Runtime.CompilerServices;

namespace CommonRegister.Models
{
    internal class ViewDataBase : BaseModel
    {
        private bool _isStopping;
        private bool _isRunning;
        private int _resultValue;
        private RunInfo _resultInfo;
        public bool IsStopping
        {
            get
            {
                return _isStopping;
            }

            set
            {
                _isStopping = value;
                OnPropertyChanged();
            }
        }  

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }

            set
            {
                _isRunning = value;
                OnPropertyChanged();
            }
        }
        public int ResultValue
        {
            get
            {
                return _resultValue;
            }

            set
            {
                _resultValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed from _resultValue and never notified itself, so setting ResultValue does not by
        /// itself refresh bindings to ResultType.
        /// </summary>
        public EnumResultType ResultType { get { return (EnumResultType)_resultValue; } }

        public RunInfo ResultInfo { get { return _resultInfo; } set { _resultInfo = value; OnPropertyChanged(); } }

        /// <summary>
        /// Has no change notification, so bindings read it only when they are first evaluated.
        /// </summary>
        public EnumOperateType CurrentOperate { get;internal set; }
    }
}
